using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        public static partial class BSA_parameters
        {
            internal const int registrator_quantity = 2;// число регистраторов в обоих БСА (но они работают только в третьем антенном зале)
            internal const int modul_quantity_in_one_registrator = 6;// число модулей в одном регистраторе
            internal const int beam_quantity_in_one_modul = 8; // число лучей диаграммы направленности, формируемой одним модулем
            internal static int band_quantity_in_one_beam;// число полос регистратора (scale) в одном луче диаграммы направленности, этот элемент в последующих программах изменяется при выборе файла
            internal const int band_quantity_in_short_data = 6;// параметр, используемый при работе с малыми таблицами
            internal const int band_quantity_in_long_data = 32;// параметр, используемый при работе с большими таблицами
            internal static int full_band_quantity; // полное число полос регистратора (scale) во всех диаграммах направленности одного БСА3, этот элемент в последующих программах изменяется при выборе файла
            internal const int min_declination_sec = -28934; // абсолютный минимум склонения, на которое указывает угол какой-нибудь полосы (в секундах, конечно)
            internal const int max_declination_sec = 152167; // абсолютный максимум склонения, на которое указывает угол какой-нибудь полосы (в секундах, конечно)
            internal static Declination_diapason_and_bands[] declination_diapason_and_bands_array;
                // Диапазоны склонений диаграмм направленности БСА-3
            internal static Date_type choosed_data_type;// тип данных, с которыми работает программа
            internal const int beam_quantity_RK16 = 16; // число лучей диаграммы направленности, сформированной первым регистратором БСА2 (к работе которого предполагается привязаться при построении модели)
            internal const double sec_in_one_point_RK16 = 0.1; // число угловых секунд, соответствующих одной точке данных, записанных первым регистратором БСА2
            /// <summary>
            /// 0.1 s scaled by sin(a)/a with a = 0.08856 degrees in radians. The factor is just
            /// below 1, which gives 0.0999424.
            /// </summary>
            internal const double sec_in_one_point_typical_0_1s = 0.0999424;// число угловых секунд, соответствующих одной точке при усреднении по 0,1 секунды с учетом того, что эквивалентный потоку источника шум усредняется по 1,024 секунды (0.0999424 ~ 0,1 * sin(0.08856°) / (0.08856° / 180 * пи) )
            internal const double sec_in_one_point_typical_0_01s = 0.0124928;// число угловых секунд, соответствующих одной точке при усреднении по 0,01 секунды с учетом того, что эквивалентный потоку источника шум усредняется по 1,024 секунды (0.0124928 ~ 0,01 * sin(0.08856°) / (0.08856° / 180 * пи) )
            internal static int[] Standart_file_name_hours_contained_rectangle ()
            {
                // Returns a copy, so a caller that writes into the array leaves the stored
                // reference intact.
                return (int[])standart_file_name_hours_contained_rectangle.Clone();// создается копия нормальной длины файла в часах, чтобы древний человек, который по ошибке вызвал массив, не испортил эталон
            }
            internal const double lambda_meter = 2.7; // длина волны в метрах, на которую настроен прибор
            internal const double max_distance_for_band_confluence_sec = 1.0; // расстояние, меньше которого считается, что одна полоса (scale) приходит куда-нибудь на другую
            internal const double rectangle_lenght_sec = 5.0;
            internal const double rectangle_lenght_relative_error = 0.2;
            internal const double min_rectangle_relative_height = 100.0;
            internal const int standart_rectangle_center_short_date = 3093;
            internal const int standart_rectangle_center_long_date = 24740;
            internal const double T_rectangle = 2100.0;
            internal const double visual_error_sec = 10.0;

            /// <summary>
            /// Numbers are counted from 1. On bad input the caller gets a default BSA3_band with
            /// input_is_correct false, so the flag must be checked before the result is used.
            /// </summary>
            internal static BSA3_band BSA3_band_return (int registrator_number, int modul_number, int beam_number, int band_number, out bool input_is_correct, out string mistake_information) // регистратор, модуль, луч, полоса (значения с единицы)
            {
                input_is_correct = true;
                mistake_information = "";
                // The sum of the beam is not in the band table: it is built as Bands_from_declination builds it.
                if (band_number == band_quantity_in_one_beam + 1) return new BSA3_band(registrator_number, modul_number, beam_number, band_number, 0, out input_is_correct, out mistake_information);
                int index = BSA3_band_index(registrator_number, modul_number, beam_number, band_number, out input_is_correct, out mistake_information);
                if (input_is_correct == false) return new BSA3_band();
                return bands_sorted_by_order[index];
            }
            /// <summary>
            /// The index is counted from 0 over bands_sorted_by_order, which exists only after
            /// Reading_of_beam_declinations_BSA3 has succeeded.
            /// </summary>
            internal static BSA3_band BSA3_band_return (int index, out bool input_is_correct, out string mistake_information) // метод возвращает полосу с заданным индексом, проверяя корректность индекса
            {
                input_is_correct = true;
                mistake_information = "";
                if (index < 0 || index >= bands_sorted_by_order.Length)
                {
                    input_is_correct = false;
                    mistake_information = "Индекс должен иметь значение от 0 до " + (bands_sorted_by_order.Length - 1);
                    return new BSA3_band();
                }
                return bands_sorted_by_order[index];
            }
            private static BSA3_band[] bands_sorted_by_order; // массив полос регистратора (scale) БСА3, упорядоченный по нумерации scale в БСА
            private static BSA3_band[] bands_sorted_by_declination; // массив полос регистратора (scale) БСА3, упорядоченный в порядке возрастания призрачных склонений центров полос
            
            private static int BSA3_band_index (int registrator_number, int modul_number, int beam_number, int band_number, out bool input_is_correct, out string mistake_information)// метод высчитывает индекс полосы по её номерам в БСА, возможно, неуклюже. Номера указываются с 1. Индексы, соответственно, от 0.
            {
                input_is_correct = true;
                mistake_information = "";
                if (registrator_number < 1 || registrator_number > registrator_quantity)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка присвоить регистратору номер " + registrator_number + ". Номер регистратора должен быть от 1 до " + registrator_quantity;
                    return -1;
                }
                if (modul_number < 1 || modul_number > modul_quantity_in_one_registrator)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка присвоить модулю номер " + modul_number + ". Номер модуля должен быть от 1 до " + modul_quantity_in_one_registrator;
                    return -1;
                }
                if (beam_number < 1 || beam_number > beam_quantity_in_one_modul)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка присвоить лучу номер " + beam_number + ". Номер луча должен лежать в диапазоне от 1 до " + beam_quantity_in_one_modul;
                    return -1;
                }
                // band_quantity_in_one_beam is zero until Reading_of_beam_declinations_BSA3 sets
                // it, so before that every band number fails this check.
                if (band_number < 1 || band_number > band_quantity_in_one_beam)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка присвоить полосе номер " + band_number + ". Номер полосы должен лежать в диапазоне от 1 до " + band_quantity_in_one_beam;
                    return -1;
                }
                // Flattened index in registrator, modul, beam, band order with band varying
                // fastest. Example with 6 bands per beam: registrator 2, modul 1, beam 3, band 4
                // gives 1*6*8*6 + 0 + 2*6 + 3 = 303.
                int index = (registrator_number - 1) * modul_quantity_in_one_registrator * beam_quantity_in_one_modul * band_quantity_in_one_beam + (modul_number - 1) * beam_quantity_in_one_modul * band_quantity_in_one_beam + (beam_number - 1) * band_quantity_in_one_beam + band_number - 1;// номер индекса, по которому можно обратиться к массиву полос (scale)
                return index;
            }
            private static void BSA3_band_numbers_from_index (int index, out int registrator_number, out int modul_number, out int beam_number, out int band_number)// обратный к BSA3_band_index: по индексу (с 0) восстанавливаются номера регистратора, модуля, луча и полосы (с 1)
            {
                band_number = index % band_quantity_in_one_beam + 1;
                beam_number = index / band_quantity_in_one_beam % beam_quantity_in_one_modul + 1;
                modul_number = index / (band_quantity_in_one_beam * beam_quantity_in_one_modul) % modul_quantity_in_one_registrator + 1;
                registrator_number = index / (band_quantity_in_one_beam * beam_quantity_in_one_modul * modul_quantity_in_one_registrator) + 1;
            }

            internal static double[] Ideal_beam_declinations_BSA2 // склонения (в угловых секундах, конечно) каждого луча БСА2. Чтение из файла ideal_beam_declinations_BSA2.txt
            {
                get
                {
                    double[] ideal_beam_declinations_BSA2_return = new double[ideal_beam_declinations_BSA2.Length];
                    for (int i = 0; i < ideal_beam_declinations_BSA2.Length; i++) ideal_beam_declinations_BSA2_return[i] = ideal_beam_declinations_BSA2[i];// берется массив склонений
                    return ideal_beam_declinations_BSA2_return;
                }
            }
            internal static void Reading_of_beam_declinations_BSA2(out bool input_is_correct, out string mistake_information)// метод считывает файл с  склонениями лучей (beam_number - элементы массива ideal_beam_declinations_BSA2 , 48 + 1320 + 123) - 15 градусов в графе, 20 минут, и 3 знака в смысле секунд
            {
                input_is_correct = true;
                mistake_information = "";

                // BSA2 beams are read only when the data type is RK16, and BSA3 bands are read for
                // the other types.
                if (choosed_data_type != BSA_parameters.Date_type.RK16)
                {
                    input_is_correct = false;
                    mistake_information = "Следует считать лучи не диаграммы БСА2, а диаграммы БСА3";
                    return;
                }

                string[] bla_space;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\ideal_beam_declinations_BSA2.txt", out bla_space, out input_is_correct, out mistake_information);
                if (input_is_correct == false) return;
                // Slots 1..16 are used and slot 0 is never written. This relies on the array
                // holding at least beam_quantity_RK16 + 1 elements.
                for (int i = 1; i <= beam_quantity_RK16; i++)
                {
                    // Every beam is filled with -1000000 first, so a beam absent from the file is
                    // detected by the check below against -500000.
                    ideal_beam_declinations_BSA2[i] = -1000000;// затычка. Если на каком-нибудь луче выйдет большое отрицательное значение стоковой минуты, программа на это отреагирует
                }

                for (int i = 0; i < bla_space.Length; i++)
                {
                    string str = bla_space[i];// создается строка str
                    Regex regex_1 = new Regex(@"\s*\d{1,2}\s*\)(\s+\d{1,2}){3}");// это шаблон для поиска строки вида "  8) 12 3 45". Результат подставляется в Match, из которого потом можно выделить строку
                    Regex regex_2 = new Regex(@"\s*\d{1,2}\s*\)(\s+\d{1,2}){2}");// шаблон для поиска строки вида "3) 15 22  " или "3) 15 22"
                    Match match =null;// в match будет попадать то, что уже определено шаблонами Regex и "отфильтровано" методом Match
                    Regex regex_3 = new Regex(@"\d{1,2}");// используется при нарезании строки вида "3) 15 22 3" на элементы разделением по разделителям (слова, как принято говорить). В итоге получается массив, все элементы которого выражены строкой, но выглядят как цифры.
                    // regex_1 (with seconds) is tried before regex_2. Otherwise a line with
                    // seconds would match the shorter pattern and drop its seconds.
                    match = regex_1.Match(str); // приводим все к шаблону regex_1. Если строка имеет шаблон regex_1, то в переменную match пишется вот это самое выражение, относящееся к регулярным (regular?) выражениям.
                    if (!match.Success)
                    {
                        match = regex_2.Match(str);// приводим строку к шаблону regex_2
                        if (!match.Success) continue;// если и regex_2 не подошел, то строка пропускается
                    }
                    str = match.ToString();// получается не регулярное выражение (regular), а строка вида "3) 12 25 14". Или "3) 12 25"
                    char[] row = { ' ', ')' };// по этим вот символам нужно будет резать конструкцию вида "2) 3 5 42"
                    string[] numbers_by_char_in_row = null;// это присваивание - изящное решение потенциальной ошибки со сообщением "использование неприсвоенной локальной переменной"
                    // Example: "3) 12 25 14" gives {"3","12","25","14"}, and a line without
                    // seconds gives 3 elements.
                    numbers_by_char_in_row = str.Split(row, StringSplitOptions.RemoveEmptyEntries);// строка разделяется по разделителям ' ' и ')' , результат закидывается в массив strings. В итоге должен получится массив вида {3. 12, 25, 14} или {3, 12, 25}. в первом случае элементов 4, во втором - 3
                    int beam_number = int.Parse(numbers_by_char_in_row[0]);// парсинг элементов массива, т.к. он формально имеет тип string
                    if (beam_number < 1)
                    {
                        input_is_correct = false;
                        mistake_information = "Попытка присвоить склонение лучу номер " + beam_number + " Номер луча должен быть положительным";
                        return;
                    }
                    if (beam_number > beam_quantity_RK16)
                    {
                        input_is_correct = false;
                        mistake_information = "Попытка присвоить склонение лучу номер " + beam_number + ". Лучи БСА2 нумеруются от 1 до " + beam_quantity_RK16;
                        return;
                    }

                    double degree = 0; double min = 0; double sec = 0; double beam_declination_sec = 0;
                    NumberFormatInfo provider_neausskii = new CultureInfo("en-US", false).NumberFormat;// создается формат числа
                    provider_neausskii.NumberDecimalSeparator = ",";// теперь запятая может быть разделителем дробной и целой части

                    degree = double.Parse(numbers_by_char_in_row[1], provider_neausskii);// считывается градус на луче
                    // Minutes and seconds use the current culture while degrees use the custom
                    // provider. Since only digits are matched, the culture does not change the
                    // result.
                    min = double.Parse(numbers_by_char_in_row[2]);// считывается минута на луче
                    try
                    {
                        // When there are only 3 elements, indexing [3] throws. The empty catch
                        // keeps sec at 0.
                        sec = double.Parse(numbers_by_char_in_row[3]);// в файле может быть указано значение секунды на луче, а может и не быть. Блок try - catch это предусматривает
                    }
                    catch { };
                    // Example: 12° 25' 14" = 43200 + 1500 + 14 = 44714 arcseconds.
                    beam_declination_sec = degree * 60 * 60 + min * 60 + sec;
                    // A beam listed twice keeps the later line.
                    ideal_beam_declinations_BSA2[beam_number] = beam_declination_sec;// массивы у нас с нуля начинаются, но я не стал портить шаблоны regex из-за этого, т.к. эти массивы все равно в своих именах имеют "beam_number".
                }
                // Missing beams set input_is_correct to false, but the loop goes on and the
                // message names the last missing beam.
                for (int i = 1; i <= beam_quantity_RK16; i++)
                {
                    if (ideal_beam_declinations_BSA2[i] < -500000)
                    {
                        input_is_correct = false;
                        mistake_information = "Склонению луча номер " + i + " не присвоено значение. Это может привести к ошибкам";
                    }
                }
            }
            /// <summary>
            /// The general beam is the BSA2 beam nearest to delta_sec and the additional beam the
            /// next nearest one; both distances are in arc seconds. A declination farther than
            /// Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec from every
            /// beam is refused, and so is a table with a beam left unread.
            /// </summary>
            internal static void Nearest_beam_BSA2(double delta_sec, out int general_beam, out int additional_beam, out double distance_to_general_beam_sec, out double distance_to_additional_beam_sec, out bool input_is_correct, out string mistake_information)// ближайший к склонению луч БСА2 (основной) и следующий за ним по близости (дополнительный)
            {
                input_is_correct = true;
                mistake_information = "";
                general_beam = 0;
                additional_beam = 0;
                distance_to_general_beam_sec = 0;
                distance_to_additional_beam_sec = 0;
                for (int i = 1; i <= beam_quantity_RK16; i++)
                {
                    if (ideal_beam_declinations_BSA2[i] < -500000)// затычка из Reading_of_beam_declinations_BSA2: луч не был считан
                    {
                        input_is_correct = false;
                        mistake_information = "Склонение луча БСА2 номер " + i + " не считано из файла ideal_beam_declinations_BSA2.txt";
                        return;
                    }
                    double distance_sec = Math.Abs(ideal_beam_declinations_BSA2[i] - delta_sec);
                    if (general_beam == 0 || distance_sec < distance_to_general_beam_sec)
                    {
                        additional_beam = general_beam;// прежний ближайший становится вторым
                        distance_to_additional_beam_sec = distance_to_general_beam_sec;
                        general_beam = i;
                        distance_to_general_beam_sec = distance_sec;
                    }
                    else if (additional_beam == 0 || distance_sec < distance_to_additional_beam_sec)
                    {
                        additional_beam = i;
                        distance_to_additional_beam_sec = distance_sec;
                    }
                }
                if (distance_to_general_beam_sec > Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec)
                {
                    input_is_correct = false;
                    mistake_information = "Склонение " + Astrometry.Coordinate_for_print(delta_sec) + " отстоит от ближайшего луча БСА2 (номер " + general_beam + ") на " + Astrometry.Coordinate_for_print(distance_to_general_beam_sec) + ", т.е. больше чем на " + Astrometry.Coordinate_for_print(Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec) + ". Источник с таким склонением не наблюдается";
                }
            }
            internal static void Reading_of_beam_declinations_BSA3 (out bool input_is_correct, out string mistake_information)// метод считывает склонения центров лучей БСА 3 из файла, лежащего в одной папке с этим exe файлом
            {// информация считанного файла записывается в массив структур BSA3_band bands_sorted_by_order
                input_is_correct = true;
                mistake_information = "";
                string[] bla_space;// это совсем временный массив строк, в который будут считаны строки из файла
                string way = "";// строка, содержащая имя файла
                if (choosed_data_type == BSA_parameters.Date_type.short_data)
                {
                    way = "declination_short_data";
                    band_quantity_in_one_beam = BSA_parameters.band_quantity_in_short_data;
                }
                if (choosed_data_type == BSA_parameters.Date_type.long_data)
                {
                    way = "declination_long_data";
                    band_quantity_in_one_beam = BSA_parameters.band_quantity_in_long_data;
                }
                if (choosed_data_type == BSA_parameters.Date_type.RK16)
                {
                    input_is_correct = false;
                    mistake_information = "Должен быть вызван метод лля считывания склонений диаграммы БСА2.";
                    return;
                }
                // Short tables give 2*6*8*6 = 576 bands and long tables give 2*6*8*32 = 3072.
                full_band_quantity = registrator_quantity * modul_quantity_in_one_registrator * beam_quantity_in_one_modul * band_quantity_in_one_beam;
                bands_sorted_by_order = new BSA3_band[full_band_quantity];
                // Initialize does nothing for struct arrays, so every element keeps its default
                // value. The completeness check at the end relies on that default.
                bands_sorted_by_order.Initialize();

                // The file name has no extension, unlike the BSA2 file.
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\" + way, out bla_space, out input_is_correct, out mistake_information);
                if (input_is_correct == false) return;

                // здесь вытачиваются значимые строки, считанные из файла. На вход идет bla_space (массив строк). На выходе они распределяются по элементам массива структур BSA3_band
                char[] row = { ' ', '\t' };// по этим вот символам нужно будет резать конструкцию вида "числo2: 43 minutes 12.16 sec"
                Regex regex_register = new Regex(@"Registrator\s*\d{1,2}");// шаблон регулярного выражения (Regular expression), описывающего строки вида "Registrator 1"
                Regex regex_modul = new Regex(@"modul\s*\d{1,2}");// шаблон регулярного выражения (Regular expression), описывающего строки вида "modul 4"
                Regex regex_beam = new Regex(@"beam\s*\d{1,2}");// шаблон регулярного выражения (Regular expression), описывающего строки вида "beam 5"
                // The "-*" lets a minus sign through, and only 1 or 2 integer digits are accepted
                // before the separator.
                Regex regex_band_2 = new Regex(@"band\s*\d{1,2}\s*:\s*-*\s*\d{1,2},\d*");// шаблон регулярного выражения (Regular expression), описывающего строки вида "band 07:   26,8604034435521". Дробный разделитель - запятая
                Regex regex_band_3 = new Regex(@"band\s*\d{1,2}\s*:\s*-*\s*\d{1,2}\.\d*");// шаблон регулярного выражения (Regular expression), описывающего строки вида "band 07:   26.8604034435521". Дробный разделитель - точка
                Match match = null;// в match будет попадать то, что уже определено шаблонами Regex и "отфильтровано" методом Match
                NumberFormatInfo provider_neausskii = new CultureInfo("en-US", false).NumberFormat;// создается формат числа
                provider_neausskii.NumberDecimalSeparator = ",";// по умолчанию разделителем дробной и целой части считается запятая
                Regex band_regex = null;// нужно, чтобы вывести, наконец, шаблон для опознавания строки-склонения. Строка-склонение - та, которая отвечает band_regex
                // The decimal separator is chosen by the first band line that matches either
                // pattern, and the whole file is then read with it. A file that mixes commas and
                // dots loses the lines written the other way.
                foreach (string str in bla_space)// определяем шаблон, по которому дальше будет читаться файл:
                {
                    if (regex_band_2.IsMatch(str))
                    {
                        band_regex = regex_band_2;
                        provider_neausskii.NumberDecimalSeparator = ",";
                        break;
                    }
                    if (regex_band_3.IsMatch(str))
                    {
                        band_regex = regex_band_3;
                        provider_neausskii.NumberDecimalSeparator = ".";
                        break;
                    }
                }
                if (band_regex == null)
                {
                    input_is_correct = false;
                    mistake_information = "В файле не найдено строк типа band 01: 42,2571115996031 ни с точкой, ни с запятой в качестве десятичного разделителя.";
                    return;
                }
                // Registrator, modul and beam numbers are carried forward from the last header
                // line seen, so every band line belongs to the headers above it. Band lines before
                // any header keep the value 0, which the BSA3_band constructor has to reject.
                int current_register_number = 0, current_modul_number = 0, current_beam_number = 0;// здесь пишутся считанные с файла номера для создания упорядоченных структур BSA3_band
                for (int i = 0; i < bla_space.Length; i++)// для каждой строки проверяем, к чему она подходит
                {
                    string str = bla_space[i];// создается строка str
                    // Headers are tested before band lines, and each matched line is consumed by
                    // continue. A line matching a header pattern is therefore never read as a
                    // band.
                    match = regex_register.Match(str);// смотрим, отвечает ли очередная строка шаблону
                    if (match.Success)// если отвечает, присвоить значение регистратору
                    {
                        string[] temp = match.ToString().Split(row, StringSplitOptions.RemoveEmptyEntries);// выделяем из строки все слова, разделенные пробелами или табуляциями, для этого create temp array
                        current_register_number = int.Parse(temp[1]);
                        continue;
                    }
                    match = regex_modul.Match(str);// повторяем для каждого шаблона 
                    if (match.Success)
                    {
                        string[] temp = match.ToString().Split(row, StringSplitOptions.RemoveEmptyEntries);// выделяем из строки все слова, разделенные пробелами или табуляциями, для этого create temp array
                        current_modul_number = int.Parse(temp[1]);
                        continue;
                    }
                    match = regex_beam.Match(str);// повторяем для каждого шаблона 
                    if (match.Success)
                    {
                        string[] temp = match.ToString().Split(row, StringSplitOptions.RemoveEmptyEntries);// выделяем из строки все слова, разделенные пробелами или табуляциями, для этого create temp array
                        current_beam_number = int.Parse(temp[1]);
                        continue;
                    }
                    match = band_regex.Match(str);// повторяем для каждого шаблона 
                    if (match.Success)
                    {
                        string[] separator = { "band", ":" };// разделить выражения типа "band 7: 37.9687533507534" на полосу ("7") и склонение 
                        // Splitting from the match on "band" and ":" leaves the band number in
                        // num[0] and the declination in degrees in num[1], whatever stands before
                        // "band". The 3600 below converts degrees to arcseconds.
                        string[] num = str.Substring(match.Index).Split(separator, StringSplitOptions.RemoveEmptyEntries);// получается массив с одним или двуми элементами
                        string[] band = num[0].Split(row, StringSplitOptions.RemoveEmptyEntries);// получается массив с одним элементами. Устал придумывать нормальные названия 
                        int band_number = int.Parse(band[0]); // получился номер полосы
                        if (band_number < 1 || band_number > band_quantity_in_one_beam)
                        {
                            input_is_correct = false;
                            mistake_information = "Ошибка в строке " + str + ". Не может быть полосы номер " + band_number;
                            return;
                        }
                        BSA3_band next_band = new BSA3_band(current_register_number, current_modul_number, current_beam_number, band_number, 3600 * double.Parse(num[1], provider_neausskii), out input_is_correct, out mistake_information);// конструктор BSA3_band присваивает различные значения полям структуры
                        if (input_is_correct == false)
                        {
                            mistake_information = "Ошибка в строке " + str + " " + mistake_information;
                            return;
                        }
                        // A band given twice in the file silently overwrites the earlier value,
                        // and the last one wins.
                        bands_sorted_by_order[next_band.index] = next_band;
                    }
                }
                // Any slot left with an empty (by default null) inscription means the file missed a band. Reading
                // stops at the first gap, and BSA3_band_numbers_from_index turns the index back into numbers for the
                // message.
                for (int i = 0; i < bands_sorted_by_order.Length; i++)
                {
                    if (string.IsNullOrEmpty(bands_sorted_by_order[i].inscription))
                    {
                        input_is_correct = false;
                        int current_band_number;
                        BSA3_band_numbers_from_index(i, out current_register_number, out current_modul_number, out current_beam_number, out current_band_number);
                        mistake_information = "Не была считана следующая полоса: регистратор " + current_register_number + " модуль " + current_modul_number + " луч " + current_beam_number + ", полоса " + current_band_number;
                        return;
                    }
                }
                // The clone has the same bands in another order. Array.Sort uses ideal_declination
                // as the keys, so bands with equal declinations end up in unspecified relative
                // order.
                bands_sorted_by_declination = (BSA3_band[])bands_sorted_by_order.Clone();
                double[] ideal_declinations = new double[bands_sorted_by_declination.Length];
                for (int i = 0; i < bands_sorted_by_declination.Length; i++) ideal_declinations[i] = bands_sorted_by_declination[i].ideal_declination;
                Array.Sort(ideal_declinations, bands_sorted_by_declination);// сортировка
            }
            /// <summary>
            /// Bands of BSA3 by their distance from delta_sec (arc seconds), for the variants of
            /// Declination_diapason_and_bands: nearest - band_quantity nearest bands; next - the same
            /// counted from the begin_band_number-th nearest (from 1); distance - band_quantity
            /// nearest among those not nearer than distance_sec; location - all bands not farther
            /// than distance_sec, and band_quantity becomes their number. For the first three the
            /// bands are pairwise different: a band closer than max_distance_for_band_confluence_sec
            /// to one already counted is skipped, and band_quantity becomes the number found. The
            /// set goes from the nearest band on; distance_to_nearest_band_sec is the distance to
            /// its first band and next_beam_band the nearest band of any other beam than that one.
            /// A declination farther than Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec
            /// from every band is refused.
            /// </summary>
            internal static void Nearest_bands(Declination_diapason_and_bands.Band_set_variants band_set_variant, double delta_sec, ref int band_quantity,
                out List<BSA3_band> nearest_band_set, int? begin_band_number, double? distance_sec, out double distance_to_nearest_band_sec, out BSA3_band next_beam_band,
                out bool input_is_correct, out string mistake_information)
            {
                input_is_correct = true;
                mistake_information = "";
                nearest_band_set = new List<BSA3_band> { };
                distance_to_nearest_band_sec = 0;
                next_beam_band = new BSA3_band();

                if (band_set_variant != Declination_diapason_and_bands.Band_set_variants.nearest && band_set_variant != Declination_diapason_and_bands.Band_set_variants.next &&
                    band_set_variant != Declination_diapason_and_bands.Band_set_variants.distance && band_set_variant != Declination_diapason_and_bands.Band_set_variants.location)
                {
                    input_is_correct = false;
                    mistake_information = "Способ выбора полос '" + band_set_variant + "' не предполагает поиска ближайших полос.";
                    return;
                }
                if (band_set_variant != Declination_diapason_and_bands.Band_set_variants.location && band_quantity < 1)
                {
                    input_is_correct = false;
                    mistake_information = "Нельзя выбрать " + band_quantity + " полос.";
                    return;
                }
                if ((band_set_variant == Declination_diapason_and_bands.Band_set_variants.distance || band_set_variant == Declination_diapason_and_bands.Band_set_variants.location) && distance_sec == null)
                {
                    input_is_correct = false;
                    mistake_information = "Для выбора полос способом '" + band_set_variant + "' не задано расстояние.";
                    return;
                }
                if (bands_sorted_by_declination == null)
                {
                    input_is_correct = false;
                    mistake_information = "Склонения полос БСА3 еще не считаны.";
                    return;
                }

                // все полосы в порядке удаления от delta_sec: от места delta_sec в упорядоченном по склонению массиве идем в обе стороны
                List<BSA3_band> bands_by_distance = new List<BSA3_band>(bands_sorted_by_declination.Length);
                int right = 0;
                while (right < bands_sorted_by_declination.Length && bands_sorted_by_declination[right].ideal_declination < delta_sec) right++;
                int left = right - 1;
                while (left >= 0 || right < bands_sorted_by_declination.Length)
                {
                    if (right >= bands_sorted_by_declination.Length ||
                        (left >= 0 && delta_sec - bands_sorted_by_declination[left].ideal_declination <= bands_sorted_by_declination[right].ideal_declination - delta_sec))
                        bands_by_distance.Add(bands_sorted_by_declination[left--]);
                    else
                        bands_by_distance.Add(bands_sorted_by_declination[right++]);
                }

                double distance_to_nearest_of_all_sec = Math.Abs(bands_by_distance[0].ideal_declination - delta_sec);
                if (distance_to_nearest_of_all_sec > Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec)
                {
                    input_is_correct = false;
                    mistake_information = "Склонение " + Astrometry.Coordinate_for_print(delta_sec) + " отстоит от ближайшей полосы БСА3 на " + Astrometry.Coordinate_for_print(distance_to_nearest_of_all_sec) +
                        ", т.е. больше чем на " + Astrometry.Coordinate_for_print(Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec) + ". Источник с таким склонением не наблюдается";
                    return;
                }

                if (band_set_variant == Declination_diapason_and_bands.Band_set_variants.location)
                {
                    foreach (BSA3_band band in bands_by_distance)
                    {
                        if (Math.Abs(band.ideal_declination - delta_sec) > (double)distance_sec) break;
                        nearest_band_set.Add(band);
                    }
                }
                else
                {
                    int begin = 1;// с какой по счету (с единицы) из попарно различных ближайших полос начинается набор
                    if (begin_band_number != null) begin = (int)begin_band_number;
                    List<double> counted_declinations = new List<double> { };// склонения уже сосчитанных полос
                    foreach (BSA3_band band in bands_by_distance)
                    {
                        if (band_set_variant == Declination_diapason_and_bands.Band_set_variants.distance && Math.Abs(band.ideal_declination - delta_sec) < (double)distance_sec) continue;
                        bool confluent = false;// полоса приходит туда же, куда уже сосчитанная
                        foreach (double counted_declination in counted_declinations)
                            if (Math.Abs(band.ideal_declination - counted_declination) < max_distance_for_band_confluence_sec) confluent = true;
                        if (confluent) continue;
                        counted_declinations.Add(band.ideal_declination);
                        if (counted_declinations.Count < begin) continue;
                        nearest_band_set.Add(band);
                        if (nearest_band_set.Count == band_quantity) break;
                    }
                }

                if (nearest_band_set.Count == 0)
                {
                    input_is_correct = false;
                    mistake_information = "Для склонения " + Astrometry.Coordinate_for_print(delta_sec) + " не найдено ни одной полосы, отвечающей условию '" + band_set_variant + "'";
                    if (distance_sec != null) mistake_information += " с расстоянием " + Astrometry.Coordinate_for_print((double)distance_sec);
                    if (begin_band_number != null) mistake_information += " начиная с " + begin_band_number + "-й полосы";
                    return;
                }
                band_quantity = nearest_band_set.Count;
                distance_to_nearest_band_sec = Math.Abs(nearest_band_set[0].ideal_declination - delta_sec);

                foreach (BSA3_band band in bands_by_distance)
                    if (band.registrator_number != nearest_band_set[0].registrator_number || band.modul_number != nearest_band_set[0].modul_number || band.beam_number != nearest_band_set[0].beam_number)
                    {
                        next_beam_band = band;
                        break;
                    }
            }
            /// <summary>
            /// The band with number band_number in its beam that lies nearest to delta_sec (arc
            /// seconds). Far declinations are refused as in Nearest_bands.
            /// </summary>
            internal static void Nearest_bands_had_this_number(double delta_sec, int band_number, out BSA3_band band, out bool input_is_correct, out string mistake_information)// ближайшая к склонению полоса, имеющая в своем луче номер band_number
            {
                input_is_correct = true;
                mistake_information = "";
                band = new BSA3_band();
                if (bands_sorted_by_declination == null)
                {
                    input_is_correct = false;
                    mistake_information = "Склонения полос БСА3 еще не считаны.";
                    return;
                }
                if (band_number < 1 || band_number > band_quantity_in_one_beam)
                {
                    input_is_correct = false;
                    mistake_information = "Номер полосы должен лежать в диапазоне от 1 до " + band_quantity_in_one_beam + ", а не равняться " + band_number;
                    return;
                }
                double distance_sec = 0;
                foreach (BSA3_band current_band in bands_sorted_by_declination)
                {
                    if (current_band.band_number != band_number) continue;
                    double current_distance_sec = Math.Abs(current_band.ideal_declination - delta_sec);
                    if (band.band_number == 0 || current_distance_sec < distance_sec)// band_number == 0 - полоса еще не выбрана
                    {
                        band = current_band;
                        distance_sec = current_distance_sec;
                    }
                }
                if (distance_sec > Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec)
                {
                    input_is_correct = false;
                    mistake_information = "Склонение " + Astrometry.Coordinate_for_print(delta_sec) + " отстоит от ближайшей полосы номер " + band_number + " на " + Astrometry.Coordinate_for_print(distance_sec) +
                        ", т.е. больше чем на " + Astrometry.Coordinate_for_print(Source.max_distance_from_nearest_beam_that_source_might_be_obderved_sec) + ". Источник с таким склонением не наблюдается";
                    band = new BSA3_band();
                }
            }
            /// <summary>
            /// The registrator whose band lies nearest to delta_sec (arc seconds); it names the
            /// hourly files (_N1_, _N2_) and fills *registrator of the path template.
            /// </summary>
            internal static int Registrator_number(double delta_sec, out bool input_is_correct, out string mistake_information)// номер регистратора БСА3, полоса которого ближе всех к склонению
            {
                int band_quantity = 1;
                List<BSA3_band> nearest_band_set;
                double distance_to_nearest_band_sec;
                BSA3_band next_beam_band;
                Nearest_bands(Declination_diapason_and_bands.Band_set_variants.nearest, delta_sec, ref band_quantity, out nearest_band_set, null, null,
                    out distance_to_nearest_band_sec, out next_beam_band, out input_is_correct, out mistake_information);
                if (!input_is_correct) return 0;
                return nearest_band_set[0].registrator_number;
            }
        }// конец класса BSA_parameters
    }// конец формы Form1
}// конец пространства имен
