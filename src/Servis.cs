/*
 * Static helpers used across the program: reading a text file into lines or into a list of
 * doubles, with failure reported through out parameters instead of exceptions; splitting by a
 * regex without empty pieces; writing a log to the result directory set in Settings; and
 * formatting dates and sorted ranges of integers or days. String_lenght_in_Tahoma_space sums
 * per-character widths as exact Vulgar_fraction values. Vulgar_fraction keeps a reduced fraction
 * with a separate sign. Every constructor call, including those made by its + and * operators,
 * reduces through Factorization, which finds prime factors by trial division over a prime list
 * that Number_is_simple extends on demand.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Big_and_useful_program_Windows_6
{
    /// <summary>
    /// The class has no fields of its own; the only outside state it reads is
    /// Settings.way_to_result_directory, in Log_print.
    /// </summary>
    static class Servis
    {
        //Класс, отвечающий за прочие служебные функции

        internal static void Reading_of_files(string way, out string[] massiv, out bool completed, out string mistake_information)
        {
            //Считывание текстового файла
            completed = true;
            mistake_information = "";
            massiv = null;
            string buf = "";
            List<string> lines = new List<string>();
            StreamReader sr = null;
            // Each exception the StreamReader constructor throws for a bad path becomes completed
            // = false plus a message, and massiv stays null. A null path lands in the
            // ArgumentException branch too, since ArgumentNullException derives from it.
            try
            {
                sr = new StreamReader(way);
            }
            catch (FileNotFoundException) 
            {
                completed = false;
                mistake_information = "Файл " + way + " не найден";
                return;
            }
            catch (ArgumentException) 
            {
                completed = false;
                mistake_information = "Задано пустое имя пути";
                return;
            }
            catch (DirectoryNotFoundException) 
            {
                completed = false;
                mistake_information = "В пути " + way + " не найден один из каталогов";
                return;
            }
            catch (NotSupportedException) 
            {
                completed = false;
                mistake_information = "В качестве пути к файлу указано " + way + " . Данный формат пути не поддерживается";
                return;
            }
            catch 
            {
                completed = false;
                mistake_information = "Произошла неизвестная ошибка";
                return;
            }
            // Lines are read up to end of file, so an empty file gives an empty array while
            // completed stays true.
            while ((buf = sr.ReadLine()) != null) 
            {
                lines.Add(buf);
            }
            massiv = lines.ToArray();

            sr.Close();
            return;
        }

        /// <summary>
        /// Only lines that parse whole as one number are kept, and other lines are skipped without
        /// notice. completed is false only when the path cannot be opened or when no line parses
        /// under either decimal separator.
        /// </summary>
        internal static void Reading_of_files(string way, out List<double> collection, out bool completed, out string mistake_information)
        {
            //Считывание текстового файла с вещественными числами
            completed = true;
            mistake_information = "";
            collection = new List<double>();
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(way);
            }
            catch (FileNotFoundException)
            {
                completed = false;
                mistake_information = "Файл " + way + " не найден";
                return;
            }
            catch (ArgumentException)
            {
                completed = false;
                mistake_information = "Задано пустое имя пути";
                return;
            }
            catch (DirectoryNotFoundException)
            {
                completed = false;
                mistake_information = "В пути " + way + " не найден один из каталогов";
                return;
            }
            catch (NotSupportedException)
            {
                completed = false;
                mistake_information = "В качестве пути к файлу указано " + way + " . Данный формат пути не поддерживается";
                return;
            }
            catch
            {
                completed = false;
                mistake_information = "Произошла неизвестная ошибка";
                return;
            }
            string buf = "";
            while ((buf = sr.ReadLine()) != null)
            {
                try
                {
                    // The first pass parses with the current culture's decimal separator, taking no
                    // group separator, so a comma-decimal line is not read as a whole number.
                    collection.Add(Double.Parse(buf, NumberStyles.Float));
                }
                catch
                {
                    ;
                }
            }
            // The second pass runs only when the first one found nothing, so a file written with
            // the other decimal separator gets exactly one retry.
            if (collection.Count == 0)
            {
                //Если считалась сумма 0 чисел
                NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
                nfi.NumberDecimalSeparator = ".";
                // The probe shows which separator the current culture uses. Under a comma-decimal
                // culture "3,14" parses and nfi keeps '.'; otherwise Float, which allows no group
                // separator, throws and nfi switches to ','. Either way, the second pass tries the
                // separator the first pass did not.
                string probe_string = "3,14";
                try
                {
                    double probe_value = Double.Parse(probe_string, NumberStyles.Float);
                }
                catch
                {
                    nfi.NumberDecimalSeparator = ",";
                }
                // The reader is reopened because the first pass has already read the stream to its
                // end.
                sr.Close();
                sr = new StreamReader(way);
                while ((buf = sr.ReadLine()) != null)
                {
                    try
                    {
                        collection.Add(Double.Parse(buf, nfi));
                    }
                    catch
                    {
                        ;
                    }
                }
                // Reaching this point means both passes failed, so the returned collection is
                // empty and the caller gets the message.
                if (collection.Count == 0)
                {
                    completed = false;
                    mistake_information = "В файле " + way + " не найдено ни одной строки, допускающей преобразование в вещественное число, ни с десятичным разделителем 'запятая', ни с десятичным разделителем 'точка'. Возможно, файл не текстовый, либо в каждой строке есть что-либо, кроме одного числа.";
                }
            }
            sr.Close();
            return;
        }


        /// <summary>
        /// Regex.Split yields empty strings where separators lead, trail or touch. For example,
        /// splitting " a  b" on a single space gives "", "a", "", "b", and this method returns only
        /// "a" and "b".
        /// </summary>
        internal static string[] Split_from_regex_without_empty_strings(Regex regex, string s)
        {
            //Разделяет строку регуляркой на подстроки, однако внутри выходного массива нет ни одной пустой строки
            string[] strings = regex.Split(s);
            List<string> non_empty_strings = new List<string>();
            foreach (string tn in strings)
            {
                if (tn != "")
                {
                    non_empty_strings.Add(tn);
                }
            }
            strings = non_empty_strings.ToArray();
            return strings;
        }

        /// <summary>
        /// Writes each entry of log as one line of log.txt in the result directory, replacing any
        /// earlier file. If that fails, one name with a random number is tried, and a message box
        /// tells the user which file was used or that none could be made.
        /// </summary>
        internal static void Log_print(List<string> log)
        {
            string log_file_name = Settings.way_to_result_directory + "\\log.txt";
            StreamWriter sw = null;
            try
            {
                //Это записано в try потому, что существует редкая ситуация: первая удалось удалить файл лога, но не открыть для записи - файл заблокирован другим процессом
                File.Delete(log_file_name);
                // Deleting first and then opening are in one try, so a file that is deleted but
                // still cannot be opened also takes the fallback path.
                sw = new StreamWriter(log_file_name);
            }
            catch
            {
                Random rnd = new Random();
                int rnd_num = rnd.Next();
                string new_log_file_name = Settings.way_to_result_directory + "\\log_new_" + rnd_num + ".txt";
                try
                {
                    File.Delete(new_log_file_name);
                    sw = new StreamWriter(new_log_file_name);
                } 
                catch
                {
                    MessageBox.Show("Не удается создать файл лога по адресу " + log_file_name + ". Возможно, файл занят другим процессом или неверно указан путь.");
                    return;
                }
                MessageBox.Show("Не удается создать файл лога по адресу " + log_file_name + ". Возможно, файл занят другим процессом. Новый файл лога будет создан по адресу " + new_log_file_name);
            }
            // sw is not null here, because every branch that failed to open a writer has already
            // returned.
            foreach (string ts in log)
            {
                sw.WriteLine(ts);
            }
            sw.Close();
        }

        /// <summary>
        /// Estimates a string's width as an exact fraction by adding one fixed weight per character
        /// class. For example, "Ab-" gives 11/6 + 5/3 + 7/6 = 28/6, which is returned reduced as
        /// 14/3.
        /// </summary>
        internal static Vulgar_fraction String_lenght_in_Tahoma_space(string s)
        {
            bool input_is_correct;
            string mistake_information;
            Vulgar_fraction length = new Vulgar_fraction(0, 1, out input_is_correct, out mistake_information);
            // A null or empty string gives 0/1.
            if (s == null || s == "")
            {
                return length;
            }
            Vulgar_fraction small_letter = new Vulgar_fraction(5, 3, out input_is_correct, out mistake_information);
            Vulgar_fraction capital_letter = new Vulgar_fraction(11, 6, out input_is_correct, out mistake_information);
            Vulgar_fraction slash = new Vulgar_fraction(7, 6, out input_is_correct, out mistake_information);
            Vulgar_fraction math_sign = new Vulgar_fraction(14, 6, out input_is_correct, out mistake_information);
            Vulgar_fraction other = new Vulgar_fraction(1, 1, out input_is_correct, out mistake_information);
            foreach (char tc in s)
            {
                if ((tc >= '0' && tc <= '9') || (tc >= 'a' && tc <= 'z') || (tc >= '\u0430' && tc <= '\u044F') || tc == '_')
                {
                    length += small_letter;
                }
                else if ((tc >= 'A' && tc <= 'Z') || (tc >= '\u0410' && tc <= '\u042F'))
                {
                    length += capital_letter;
                }
                else if (tc == '-' || tc == '/' || tc == '\\')
                {
                    length += slash;
                }
                else if (tc == '+' || (tc >= '<' && tc <= '?'))
                {
                    // The range '<' to '?' covers the characters <, =, > and ?, so the math weight
                    // goes to five characters in all.
                    length += math_sign;
                }
                else
                {
                    length += other;
                }
            }
            return length;
        }

        /// <summary>
        /// A value type whose fields are set only by the constructor. default(Vulgar_fraction) has
        /// denominator 0, the same state a zero-denominator constructor call leaves.
        /// </summary>
        public struct Vulgar_fraction
        {
            //Обыкновенная несократимая дробь с одним знаменателем и одним множителем при дроби - "знак"
            internal enum Sign { Plus, Minus };

            /// <summary>
            /// After a valid construction both fields are non-negative, the denominator is at least
            /// 1, and the two share no prime factor; negativity is kept only in sign.
            /// </summary>
            internal readonly int numerator, denominator;
            /// <summary>
            /// Plus is the first enum member, so it is also the sign of default and
            /// zero-denominator values.
            /// </summary>
            internal readonly Sign sign;

            /// <summary>
            /// Reduction uses the prime factors of both parts, so each call factorizes. The + and *
            /// operators both build their result through this constructor and discard its error
            /// outputs.
            /// </summary>
            public Vulgar_fraction(int numerator_in, int denominator_in, out bool input_is_correct, out string mistake_information)
            {
                //Создать дробь
                input_is_correct = true;
                mistake_information = "";
                numerator = 0;
                denominator = 0;
                sign = Sign.Plus;
                // The error is returned through the out parameters and the fraction stays 0/0,
                // with no exception thrown.
                if (denominator_in == 0)
                {
                    input_is_correct = false;
                    mistake_information = "Знаменатель дроби не может быть равен нулю";
                    return;
                }
                // Both parts are made non-negative here, so the reduction below works on positive
                // numbers only. The fraction is negative when exactly one part is.
                if (numerator_in < 0 || denominator_in < 0)
                {
                    if ((numerator_in < 0) != (denominator_in < 0)) sign = Sign.Minus;
                    numerator_in = Math.Abs(numerator_in);
                    denominator_in = Math.Abs(denominator_in);
                }
                // 1/x cannot be reduced, so the factorization is skipped; 1/1 stays 1/1.
                if (numerator_in == 1)
                {
                    //Дроби вида 1/x возвращаются без доп. вычислений
                    numerator = numerator_in;
                    denominator = denominator_in;
                    return;
                }
                int remainder;
                // A zero numerator also ends here, because 0 divided by any nonzero denominator
                // leaves remainder 0 and gives 0/1. For example, 12/4 gives 3/1.
                Math.DivRem(numerator_in, denominator_in, out remainder);
                if (remainder == 0)
                {
                    //Дроби с нулевым остатком от деления числителя на знаменатель возвращаются как целые числа
                    numerator = numerator_in / denominator_in;
                    denominator = 1;
                    return;
                }
                //Простые множители числителя
                List<int> num = Factorization(numerator_in, true);
                //Простые множители знаменателя
                List<int> den = Factorization(denominator_in, true);

                //Вычеркиваем одинаковые простые множители
                int ins, ind;
                // The loop cancels common primes pairwise. The early break when den[ind] >
                // num[ins] relies on Factorization returning factors in ascending order. Example:
                // 12/18 gives num [2,2,3] and den [2,3,3]; one 2 and one 3 cancel, leaving 2/3.
                for (ins = 0; ins < num.Count; ins++)
                {
                    for (ind = 0; ind < den.Count; ind++)
                    {
                        if (num[ins] == den[ind])
                        {
                            num.RemoveAt(ins);
                            den.RemoveAt(ind);
                            // After removal the next factor shifts into index ins, and the
                            // decrement makes the for loop look at that index again.
                            ins--;
                            break;
                        }
                        else if (den[ind] > num[ins]) { break; }
                    }
                }

                //Домножаем числитель и знаменатель получившейся дроби
                numerator = 1;
                foreach (int tn in num)
                {
                    numerator *= tn;
                }
                denominator = 1;
                foreach (int tn in den)
                {
                    denominator *= tn;
                }
            }

            /// <summary>
            /// Cross-multiplies with signs applied and lets the constructor reduce the result and
            /// restore the sign. Example: 1/2 + (−1/3) gives denominator 6 and numerator 3 − 2 = 1,
            /// so 1/6.
            /// </summary>
            public static Vulgar_fraction operator +(Vulgar_fraction frac1, Vulgar_fraction frac2)
            {
                //Сложить дроби
                int new_denominator = frac1.denominator * frac2.denominator;
                int new_numerator = (frac1.sign == Sign.Minus ? -1 : 1) * frac1.numerator * frac2.denominator + (frac2.sign == Sign.Minus ? -1 : 1) * frac2.numerator * frac1.denominator;
                bool input_is_correct;
                string mistake_information;
                return new Vulgar_fraction(new_numerator, new_denominator, out input_is_correct, out mistake_information);
            }

            /// <summary>
            /// The result is negative when the two signs differ; the constructor then reduces it,
            /// so 2/3 * 3/4 = 6/12 becomes 1/2.
            /// </summary>
            public static Vulgar_fraction operator *(Vulgar_fraction frac1, Vulgar_fraction frac2)
            {
                //Перемножить дроби
                int new_denominator = frac1.denominator * frac2.denominator;
                int new_numerator = (frac1.sign == frac2.sign ? 1 : -1) * frac1.numerator * frac2.numerator;
                bool input_is_correct;
                string mistake_information;
                return new Vulgar_fraction(new_numerator, new_denominator, out input_is_correct, out mistake_information);
            }

            /// <summary>
            /// Trial division by the collection in its stored order, which must be ascending
            /// primes. Example with {2,3}: 3 gives true, since 2² &gt; 3; 4 gives false with factor
            /// 2 at index 0; 25 passes both primes without a square exceeding it, so
            /// there_is_result becomes false.
            /// </summary>
            internal static bool Number_is_simple_only_from_collection(int number, List<int> simple_number_collection, out bool there_is_result, out int? first_prime_factor, out int? first_prime_factor_index)
            {
                //Является ли число number простым, если проверять делимость только на простые числа из коллекции simple_number_collection
                //there_is_result == false, если известных простых чисел не хватило для ответа
                //first_prime_factor - найденный наименьший простой множитель (либо само number, если оно простое)
                number = Math.Abs(number);
                there_is_result = true;
                first_prime_factor = null;
                first_prime_factor_index = null;

                // Negative input has already been made positive, so 0 and 1 give false, with
                // there_is_result true and no factor.
                if (number < 2) { return false; }
                if (simple_number_collection == null) { simple_number_collection = new List<int>(); }
                for (int ine = 0; ine < simple_number_collection.Count; ine++)
                {
                    // Once p² > number, any factor of number would need a partner below p, and
                    // every prime below p has already failed to divide it.
                    if (Math.Pow(simple_number_collection[ine], 2) > number)
                    {
                        //Если квадрат нынешнего простого множителя больше number, то number - отнюдь не составное по определению, на этом алгоритм заканчивается
                        first_prime_factor = number;
                        return true;
                    }
                    int remainder;
                    Math.DivRem(number, simple_number_collection[ine], out remainder);
                    if (remainder == 0)
                    {
                        //В этом случае number отнюдь не простое - оказалось, что number делится без остатка на наименьший из известных простых множителей
                        first_prime_factor = simple_number_collection[ine];
                        first_prime_factor_index = ine;
                        return false;
                    }
                }
                //В этом случае неизвестно - простое ли number либо составное заведомо - из-за отсутствия известного простого множителя
                there_is_result = false;
                return false;
            }

            /// <summary>
            /// Settles the cases the first check leaves open by appending new primes to the
            /// caller's list, which therefore grows across calls. Example: 25 with {2,3} tests
            /// candidate 5, finds it prime, appends it, and returns false with factor 5 at index 2.
            /// </summary>
            internal static bool Number_is_simple(int number, List<int> simple_number_collection, out int? first_prime_factor, out int? first_prime_factor_index)
            {
                //Является ли число number простым; коллекция простых чисел simple_number_collection при необходимости дополняется
                bool there_is_result;

                bool result = Number_is_simple_only_from_collection(number, simple_number_collection, out there_is_result, out first_prime_factor, out first_prime_factor_index);
                if (there_is_result) { return result; }
                // Candidates step by 2 from the last listed prime, which is why the list must end
                // in an odd prime, as Factorization's {2, 3} does.
                for (int ine = 2; ine < 10000; ine+=2)
                {
                    int potential_next_prime_factor = simple_number_collection[simple_number_collection.Count - 1] + ine;
                    // The candidate itself is tested only against primes already in the list, so
                    // only primes are appended.
                    if (Number_is_simple_only_from_collection(potential_next_prime_factor, simple_number_collection, out there_is_result, out first_prime_factor, out first_prime_factor_index))
                    {
                        simple_number_collection.Add(potential_next_prime_factor);
                        int remainder;
                        Math.DivRem(number, potential_next_prime_factor, out remainder);
                        if (remainder == 0)
                        {
                            first_prime_factor = potential_next_prime_factor; 
                            first_prime_factor_index = simple_number_collection.Count - 1;
                            return false;
                        }
                        //Поиск общих множителей можно проводить по дополненному списку простых множителей вплоть до квадратного корня
                        if (potential_next_prime_factor * potential_next_prime_factor > number) { return true; }
                        // Setting ine to 0 makes the loop's += 2 restart the offset at 2 from the
                        // newly appended prime.
                        ine = 0;
                    }
                }
                return false;
            }


            /// <summary>
            /// Repeatedly takes the smallest prime factor of what remains and divides it out, so
            /// factors come out in ascending order. Example: 12 gives [2,2,3] with repetition and
            /// [2,3] without.
            /// </summary>
            internal static List<int> Factorization(int number, bool repetition)
            {
                //Определение простых множителей для number
                List<int> factors = new List<int>();
                number = Math.Abs(number);
                // 0, 1 and −1 have no prime factors and give an empty list.
                if (number < 2) { return factors; }
                if (number < 4)
                {
                    factors.Add(number);
                    return factors;
                }
                // One prime list is shared by every Number_is_simple call for this number, so
                // primes found for one quotient are reused for the next.
                List<int> simple_number_collection = new List<int>() { 2, 3 };
                int? first_prime_factor, first_prime_factor_index;
                int new_number = number;
                for (int ins = 0; ins < 10000; ins++)
                {
                    if (Number_is_simple(new_number, simple_number_collection, out first_prime_factor, out first_prime_factor_index))
                    {
                        //Если new_number - простое, то этот цикл окончен
                        if (repetition)
                        {
                            factors.Add(new_number);
                        }
                        else
                        {
                            bool there_is_the_same_variable = false;
                            foreach (int tn in factors)
                            {
                                if (tn == new_number)
                                {
                                    there_is_the_same_variable = true;
                                    break;
                                }
                            }
                            if (!there_is_the_same_variable) { factors.Add(new_number); }
                        }
                        return factors;
                    }
                    //Добавление найденного простого множителя в список множителей и деление числа на множитель
                    int fpf = (int)first_prime_factor;
                    // For a composite value first_prime_factor is always set, so the cast succeeds
                    // and the quotient keeps shrinking until a prime is left.
                    new_number /= fpf;
                    if (repetition)
                    {
                        factors.Add(fpf);
                    }
                    else
                    {
                        //Если режим без повторений, в список простых множителей заносится только отсутствующий в нём множитель
                        bool there_is_the_same_variable = false;
                        foreach (int tn in factors)
                        {
                            if (tn == fpf)
                            {
                                there_is_the_same_variable = true;
                                break;
                            }
                        }
                        if (!there_is_the_same_variable) { factors.Add(fpf); }
                    }
                }
                return factors;
            }
        }




        /// <summary>
        /// Day and month are zero-padded to two digits, the year is written as is, and underscores
        /// join the parts; day 5, month 3 gives "05_03_" followed by the year.
        /// </summary>
        internal static string Date_for_print(DateTime date)
        {
            //Возвращает дату типа 03_01_2549
            string date_for_print = "";
            date_for_print = date.Day.ToString("d2") + "_" + date.Month.ToString("d2") + "_" + date.Year;
            return date_for_print;
        }

        /// <summary>
        /// Sorts the caller's array in place and writes runs of consecutive integers as "first -
        /// last". The array must hold at least one element, since the first one is read before any
        /// length check. Example: {8,4,6,5} gives "4 - 6, 8", and {1,2} gives "1 - 2".
        /// </summary>
        internal static string Diapason_print(int[] numbers)
        {
            //Создает строку типа 4 - 10, 11, 17, 18, 20
            string s = "";
            Array.Sort(numbers);
            s += numbers[0];
            if (numbers.Length == 1) 
            {
                return s;
            }
            bool diapason = false;
            // The loop stops before the last element, which is written after it so that a run
            // reaching the end closes with that element.
            for (int i = 1; i < numbers.Length - 1; i++)
            {
                if (numbers[i] - numbers[i - 1] == 1)
                {
                    diapason = true;
                    continue;
                }
                else
                {
                    if (diapason) { s += " - " + numbers[i - 1]; }
                    s += ", ";
                    s += numbers[i];
                    diapason = false;
                    continue;
                }
            }
            // A run is still open. If the last step is also 1 it simply continues; otherwise the
            // run closes at the second-to-last number and the last one follows after a comma.
            if (diapason)
            {
                if (numbers[numbers.Length - 1] - numbers[numbers.Length - 2] == 1) { s += " - "; }
                else { s += " - " + numbers[numbers.Length - 2] + ", "; }
            }
            else { s += numbers[numbers.Length - 1] - numbers[numbers.Length - 2] == 1 ? " - " : ", "; }
            s += numbers[numbers.Length - 1];
            return s;
        }

        /// <summary>
        /// Same run logic as Diapason_print, applied to dates one day apart and written with
        /// ToLongDateString in the current culture.
        /// </summary>
        internal static string Date_diapason_print(List<DateTime> input_dates)
        {
            //Создает строку из дат
            //Диапазоны записываются, если дата идет после предыдущей на 1 день
            string s = "";
            // ToArray makes a new array, so sorting it leaves the caller's list order unchanged.
            DateTime[] dates = input_dates.ToArray();
            Array.Sort(dates);
            s += dates[0].ToLongDateString();
            if (dates.Length == 1)
            {
                return s;
            }
            bool diapason = false;
            for (int i = 1; i < dates.Length - 1; i++)
            {
                // TimeSpan.Days counts whole days of the difference, so a time of day can decide
                // whether neighbouring dates count as one day apart.
                if ((dates[i] - dates[i - 1]).Days == 1)
                {
                    diapason = true;
                    continue;
                }
                else
                {
                    if (diapason) { s += " - " + dates[i - 1].ToLongDateString(); }
                    s += ", ";
                    s += dates[i].ToLongDateString();
                    diapason = false;
                    continue;
                }
            }
            if (diapason)
            {
                if ((dates[dates.Length - 1] - dates[dates.Length - 2]).Days == 1) { s += " - "; }
                else { s += " - " + dates[dates.Length - 2].ToLongDateString() + ", "; }
            }
            else { s += (dates[dates.Length - 1] - dates[dates.Length - 2]).Days == 1 ? " - " : ", "; }
            s += dates[dates.Length - 1].ToLongDateString();
            return s;
        }
    }
}
