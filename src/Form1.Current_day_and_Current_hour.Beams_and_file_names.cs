using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Big_and_useful_program_Windows_6
{
	public partial class Form1 : Form
	{
        /// <summary>
        /// Класс, содержащий информацию о записи одного дня наблюдений
        /// </summary>
        internal partial class Current_day
        {
            /// <summary>
            /// Возвращает копию луча. Выводит наружу boolean input_is_correct, чтобы менеджер сигналов мог сообщить, что что-то пошло не так, если это так.
            /// </summary>
            /// <param name="beam_number">Номер луча, должен быть от 1 до 16</param>
            /// <param name="input_is_correct">
            /// Истина, если флаг сообщает, что все ок - не было некорректного ввода,
            /// Ложь, если флаг сообщает, что что-то пошло не так, то есть неверный ввод
            /// </param>
            /// <param name="mistake_information"> 
            /// Если input_is_correct = ложь, то здесь будет прописана причина, по которой ввод был опознан как некорректный.
            /// в противном случае - пустая строка
            /// </param>
            /// <returns>Массив-копию луча, либо если input_is_correct = ложь, null</returns>
            internal double[] Beam_clone(int beam_number, out bool input_is_correct, out string mistake_information)
            {                                            
                // The out values are set first so that every early return leaves them defined:
                // true with an empty message means success.
                input_is_correct = true;
                mistake_information = "";

                // The valid range is 1 to 16. Outside it the method returns null and sets the
                // error flags instead of throwing.
                if(beam_number < 1 || beam_number > BSA_parameters.beam_quantity_RK16)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка обратиться к лучу номер " + beam_number + ". Лучи нумеруются от 1 до " + BSA_parameters.beam_quantity_RK16;
                    return null;
                }

                // The clone holds only real_point_quantity_in_file values, starting at index 0 of
                // the stored beam.
                double[] clone = new double[real_point_quantity_in_file];

                // Beam numbers start at 1 and array indices start at 0, so beam N is stored at
                // index N - 1.
                Array.Copy(initial_signal[beam_number - 1], clone, real_point_quantity_in_file);

                return clone;

            } //Beam_clone(int beam_number, out bool input_is_correct, out string mistake_information)
            

            /// <summary>
            /// Доступ к полю с количеством точек за день в записи
            /// </summary>
            internal int Real_point_quantity_in_file
            {
                get
                {
                    return real_point_quantity_in_file;
                }
            }


            /// <summary>
            /// Копирует из записи фрагмент луча, если input_is_correct истина, а mistake_information это пустая строка
            /// </summary>
            /// <param name="beam_number">номер луча от 1 до 16</param>
            /// <param name="center">номер центральной точки фрагмента, вычисляется из координат источника; должен быть больше 0 и меньше общей длины записи</param>
            /// <param name="lenght_in_point">Длина фрагмента в точках (четная длина увеличивается на единицу; если старт меньше 1, индекс старта будет равен единице из-за границ записи).</param>
            /// <param name="copy">Скопированный фрагмент или null, если входные данные некорректны</param>
            /// <param name="input_is_correct">Если истина и mistake_information это пустая строка, то все в порядке, иначе возникла проблема</param>
            /// <param name="source_is_on_the_edge">Истина, если фрагмент обрезан краем записи</param>
            /// <param name="mistake_information">Если input_is_correct истина и mistake_information это пустая строка, то все в порядке, иначе возникла проблема</param>
            /// <param name="start_index">индекс точки старта, если все в порядке в этом параметре будет именно он</param>
            internal void Copy_fragment_of_beam_by_center_and_lenght_of_fragment(int beam_number, int center, int lenght_in_point, out double[] copy, out bool input_is_correct, out bool source_is_on_the_edge, out string mistake_information, out int start_index)
            {
                // All out parameters get defaults before any check, so that each error return
                // leaves copy null and start_index 0.
                input_is_correct = true;
                source_is_on_the_edge = false;
                mistake_information = "";
                copy = null;
                start_index = 0;

                if (beam_number < 1 || beam_number > BSA_parameters.beam_quantity_RK16)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка обратиться к лучу номер " + beam_number + ". Лучи нумеруются от 1 до " + BSA_parameters.beam_quantity_RK16;
                    return;
                }

                // Center must lie strictly inside the record, in the range 1 to
                // real_point_quantity_in_file - 1. A center equal to the point count is rejected
                // as well.
                if(center <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "попытка вырезать источник с номером центральной точки " + center + ". Номер точки должен быть положительным";
                    return;
                }

                if(center >= real_point_quantity_in_file)
                {
                    input_is_correct = false;
                    mistake_information = "попытка вырезать источник с номером центральной точки " + center + " при общей длине записи на " + day.ToString("d2") + " " + month.ToString("d2") + " " + year +
                        " в " + real_point_quantity_in_file + " точек. Вероятно, день прописан не полностью, либо источнику задано нереальное прямое восхождение";
                    return;
                }

                // A length of zero or less is rejected before the even-length adjustment, so the
                // smallest fragment is a single point.
                if(lenght_in_point <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "попытка вырезать источник длиной " + lenght_in_point + " точек. Число точек должен быть положительным";
                    return;
                }

                int remainder;
                // An even length has no single middle point, so it is raised by one to keep the
                // center exactly in the middle. For example, a length of 10 becomes 11, with 5
                // points on each side of the center.
                int quotient = Math.DivRem(lenght_in_point, 2, out remainder);
                if ( remainder == 0)
                    lenght_in_point++;
                
                // Points are numbered from 1. For center 500 and length 11, start_index is 495 and
                // the fragment covers points 495 to 505.
                start_index = center - (lenght_in_point - 1) / 2;

                // At the left edge the start is clamped to point 1. The fragment keeps its right
                // half and ends at center + half, or at the last point of the record when that
                // lies beyond it. For example, center 3 and length 11 give start_index 1 and
                // length 8, which covers points 1 to 8.
                if (start_index <= 0)
                {
                    source_is_on_the_edge = true;
                    start_index = 1;
                    lenght_in_point = center + (lenght_in_point - 1) / 2;                    
                    if (lenght_in_point > real_point_quantity_in_file)
                        lenght_in_point = real_point_quantity_in_file;
                }
                else
                {
                    // At the right edge the fragment is cut at the last point of the record. For
                    // example, with 1000 points, center 998 and length 11, start_index is 993 and
                    // the length becomes 8, which covers points 993 to 1000.
                    if (center + (lenght_in_point - 1) / 2 > real_point_quantity_in_file)
                    {
                        source_is_on_the_edge = true;
                        lenght_in_point = real_point_quantity_in_file - start_index + 1;
                    }
                }
                
                copy = new double[lenght_in_point];
                // Because start_index is always at least 1 here, index 0 of the beam array is
                // never read by this method.
                Array.Copy(initial_signal[beam_number - 1], start_index, copy, 0, lenght_in_point);
            }
            

            /// <summary>
            /// Копирует из записи фрагмент луча
            /// </summary>
            /// <param name="beam_number">номер луча от 1 до 16</param>
            /// <param name="begin_point">Первая точка фрагмента конечной записи (индексы точек с 1)</param>
            /// <param name="end_point">Последняя точка фрагмента конечной записи. Последняя точка фрагмента должна быть больше первой.</param>
            /// <param name="copy">Скопированный фрагмент или null, если входные данные некорректны</param>
            /// <param name="input_is_correct">Если истина и mistake_information это пустая строка, то все в порядке, иначе возникла проблема</param>
            /// <param name="mistake_information">Если input_is_correct истина и mistake_information это пустая строка, то все в порядке, иначе возникла проблема</param>
            /// <param name="source_is_on_the_edge">Если параметр помечен как истина, то конец фрагмента вышел за край записи и функция скопировала только доступную часть</param>
            internal void Copy_fragment_of_beam_by_begin_and_end_of_fragment(int beam_number, int begin_point, int end_point, out double[] copy, out bool input_is_correct, out bool source_is_on_the_edge, out string mistake_information)
            {
                input_is_correct = true;
                mistake_information = "";
                source_is_on_the_edge = false;
                copy = null;

                if (beam_number < 1 || beam_number > BSA_parameters.beam_quantity_RK16)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка обратиться к лучу номер " + beam_number + ". Лучи нумеруются от 1 до " + BSA_parameters.beam_quantity_RK16;
                    return;
                }
                
                // Both points must be positive, because numbering starts at 1.
                if(begin_point <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "попытка вырезать источник начиная с точки номер " + begin_point + ". Номер точки должен быть положительным";
                    return;
                }

                if(end_point <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "попытка вырезать источник начиная с точки номер " + begin_point + " до точки номер " + end_point + ". Номер точки должен быть положительным";
                    return;
                }

                if(begin_point >= end_point)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка вырезать источник начиная с точки номер " + begin_point + " до точки номер " + end_point + ". Номер конечной точки должна быть больше номера начальной.";
                    return;
                }

                // A begin at or past the last point is rejected, because at least two points are
                // needed. The earlier check already requires end_point to be greater than
                // begin_point.
                if (begin_point >= real_point_quantity_in_file)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка вырезать источник начиная с точки номер " + begin_point + " при общей длине записи за данный день в " + real_point_quantity_in_file + " точек. Вероятно, день записан не полностью, либо номер начальной точки вычислен неверно.";
                    return;
                }

                // An end beyond the record is not treated as an error. It is clamped to the last
                // point and reported through source_is_on_the_edge, while input_is_correct stays
                // true.
                if ( end_point > real_point_quantity_in_file)
                {
                    source_is_on_the_edge = true;
                    end_point = real_point_quantity_in_file;
                }

                // Both ends are inclusive. For example, begin 10 and end 20 copy 11 points.
                int lenght_in_point = end_point - begin_point + 1;
                copy = new double[lenght_in_point];

                Array.Copy(initial_signal[beam_number - 1], begin_point, copy, 0, lenght_in_point);

            }


            /// <summary>
            /// Доступ к полю с днем, когда велась запись
            /// </summary>
            internal int Day
            {
                get
                {
                    return day;
                }
            }


            /// <summary>
            /// Доступ к полю с месяцем
            /// </summary>
            internal int Month
            {
                get
                {
                    return month;
                }
            }

            /// <summary>
            /// Доступ к полю с годом
            /// </summary>
            internal int Year
            {
                get
                {
                    return year;
                }
            }

            /// <summary>
            /// Доступ к звездному времени начала дня, выраженного в секундах. Поле begin_in_star_time_sec
            /// </summary>
            internal int Begin_in_star_time_sec
            {
                get
                {
                    return begin_in_star_time_sec;
                }
            }

            /// <summary>
            /// Доступ к полю с абсолютным значением экваториального прямого восхождения Солнца в секундах на начало текущего дня (поскольку разница за один день ощутима). Время звездное.
            /// </summary>
            internal Nullable<double> A_Sun_sec___Attebtion_being_value_check_is_necessary
            {
                // The value may be null and has to be checked before use, as the property name
                // states.
                get
                {
                    return a_Sun_sec;
                }
            }

            /// <summary>
            /// Доступ к полю с абсолютным значением экваториального склонения Солнца на начало текущего дня (поскольку разница за один день ощутима)
            /// </summary>
            internal Nullable<double> D_Sun_sec___Attebtion_being_value_check_is_necessary
            {
               // The value may be null and has to be checked before use, as the property name
               // states.
               get
               {
                   return d_Sun_sec;
               }
            }


            /// <summary>
            /// Создает имя файла для целого дня по дате наблюдений
            /// </summary>
            internal static string File_name_from_date(DateTime date)
            {
                string month_0 = date.Month.ToString("d2");

                // The month digits are separated by a dot. For example, 5 March 2021 gives "surve"
                // + "05" + "0.3" + "21" = "surve050.321".
                string month_00 = month_0[0] + "." + month_0[1];

                // The year is written as two digits after subtracting 2000.
                return "surve" + date.Day.ToString("d2") + month_00 + (date.Year - 2000).ToString("d2");
            }

        } //Current_day

        /// <summary>
        /// Класс, содержащий информацию о записи одного часа наблюдений
        /// </summary>
        internal partial class Current_hour
        {
            /// <summary>
            /// Допустимая разница между объявленной и реальной длительностью записи, секунд
            /// </summary>
            internal const int allowable_difference_of_declared_and_real_lenght_sec = 3;

            /// <summary>
            /// Тип данных в файле
            /// </summary>
            internal readonly BSA_parameters.Date_type date_type;

            /// <summary>
            /// Тип формата имени файла
            /// </summary>
            internal readonly File_name_type file_name_type;

            /// <summary>
            /// Полный путь к файлу
            /// </summary>
            internal readonly string way;

            /// <summary>
            /// Имя без пути
            /// </summary>
            internal readonly string name;

            /// <summary>
            /// Время начала наблюдения
            /// </summary>
            internal readonly DateTime begin_of_observation_DateTime;

            /// <summary>
            /// Объявленное в имени файла время окончания наблюдений
            /// </summary>
            internal readonly DateTime declared_end_of_observation;

            /// <summary>
            /// Объявленная длительность записи, секунд
            /// </summary>
            internal readonly double declared_lenght_sec;

            /// <summary>
            /// реальные секунды записи
            /// </summary>
            internal readonly double real_lenght_sec;

            /// <summary>
            /// real_lenght_sec - declared_lenght_sec
            /// </summary>
            internal readonly double real_lenght_sec_minus_declared;

            /// <summary>
            /// Номер регистратора: 1 или 2
            /// </summary>
            internal readonly int registrator_number;

            /// <summary>
            /// Количество модулей
            /// </summary>
            internal readonly int modul_quantity;

            /// <summary>
            /// Количество байт в заголовке файла
            /// </summary>
            internal readonly int byte_quantity_in_title;

            /// <summary>
            /// Метод определяет формат имени файла через Regex и проверяет дату и час в имени
            /// </summary>
            /// <param name="way">Полный путь к файлу или имя файла</param>
            /// <returns>Тип формата имени файла или none, если имя не соответствует ни одному формату</returns>
            internal static File_name_type Format_identifity(string way)
            {
                File_name_type ft = File_name_type.none;

                // An empty or null path is not a recognisable name, and is reported as none rather
                // than throwing.
                if (way == null || way == "")
                {
                    return File_name_type.none;
                }

                // Only backslash is treated as a path separator. A name with no backslash is used
                // as it is.
                string[] split = way.Split(new[] { "\\" }, StringSplitOptions.None);

                string name = split[split.Length - 1];

                Regex long_new_format = new Regex(@"\d{6}_\d{2}_N[12]_00\.pnthr");

                Regex long_old_format = new Regex(@"\d{6}_\d{2}_00\.pnthr");

                Regex short_new_format = new Regex(@"\d{6}_\d{2}_N[12]_00\.pnt");

                Regex short_old_format = new Regex(@"\d{6}_\d{2}_00\.pnt");

                // The long formats must be tried before the short ones. The short patterns end in
                // ".pnt" and would also match inside a ".pnthr" name. Such a partial match fails
                // the full-name check below and returns none immediately, so checking in a
                // different order would reject every long name.
                Match m = long_new_format.Match(name);

                if (m.Success == true)
                {
                    // The patterns are not anchored, so a match may be only part of the name.
                    // Comparing the matched text with the whole name makes sure the entire name
                    // follows the format.
                    if (m.ToString() != name)
                        return File_name_type.none;
                    ft = File_name_type.long_date_new_format;
                }

                if (ft == File_name_type.none)
                {
                    m = long_old_format.Match(name);

                    if (m.Success == true)
                    {
                        if (m.ToString() != name)
                            return File_name_type.none;
                        ft = File_name_type.long_date_old_format;
                    }
                }

                if (ft == File_name_type.none)
                {
                    m = short_new_format.Match(name);

                    if (m.Success == true)
                    {
                        if (m.ToString() != name)
                            return File_name_type.none;
                        ft = File_name_type.short_date_new_format;
                    }
                }

                if (ft == File_name_type.none)
                {
                    m = short_old_format.Match(name);
                    if (m.Success == true)
                    {
                        if (m.ToString() != name)
                            return File_name_type.none;
                        ft = File_name_type.short_date_old_format;
                    }
                    else
                        return File_name_type.none;
                }

                int day;
                int month;
                int year;

                try
                {
                    day = int.Parse(name.Substring(0, 2));
                    month = int.Parse(name.Substring(2, 2));
                    year = int.Parse(name.Substring(4, 2)) + 2000;

                    // This line is only here to validate the date. The DateTime constructor throws
                    // for an impossible day or month, such as 310221, and the catch turns that
                    // into none.
                    DateTime date = new DateTime(year, month, day);

                    // Two-digit years are read as 20yy, and anything before 2011 is rejected as
                    // not a valid recording date.
                    if (year < 2011)
                        return File_name_type.none;

                }
                catch
                {
                    return File_name_type.none;
                }

                // The second underscore-separated part is the hour. The regex has already
                // guaranteed that it is two digits, so int.Parse cannot fail here.
                string[] name_parts = name.Split('_');

                int hour = int.Parse(name_parts[1]);

                // Hours run from 00 to 23, so a two-digit value such as 24 or 99 is rejected even
                // though it matches the pattern.
                if (hour > 23)
                    return File_name_type.none;

                return ft;

            } //Format_identifity(string way)


            /// <summary>
            /// Метод создает имя файла по времени окончания наблюдения, номеру регистратора и выбранному формату; в случае некорректности входных данных input_is_correct ложь
            /// </summary>
            /// <param name="observation_end_datetime">Время окончания наблюдения (используются дата и час)</param>
            /// <param name="registrator_number">Номер регистратора от 1 до 2, нужен только для новых форматов</param>
            /// <param name="final_type">Формат имени файла</param>
            /// <param name="input_is_correct">Если истина и mistake_information это пустая строка, то все в порядке, иначе возникла проблема</param>
            /// <param name="mistake_information">В случае ложной входной информации, в нем содержится информация, почему имя не создано</param>
            /// <returns>Имя файла</returns>
            internal static string Create_file_name(DateTime observation_end_datetime, Nullable<int> registrator_number, File_name_type final_type, out bool input_is_correct, out string mistake_information)
            {
                input_is_correct = true;
                mistake_information = "";

                // A missing format is recorded in the error flags, but the method still goes on to
                // build a name.
                if (final_type == File_name_type.none)
                {
                    input_is_correct = false;
                    mistake_information = "Выберите формат имени файла.";
                }
                
                // The year is written as Year - 2000 with no padding. For example, 5 March 2021
                // gives "050321".
                string start_of_name_string = observation_end_datetime.Day.ToString("d2") + observation_end_datetime.Month.ToString("d2") + (observation_end_datetime.Year - 2000);

                string middle_of_name_string;

                middle_of_name_string = "_" + observation_end_datetime.Hour.ToString("d2") + "_";

                string registration;

                registration = "";

                // The registrator part "N1_" or "N2_" is added only for the new formats. For old
                // formats, registrator_number is ignored and may be null.
                if (final_type == File_name_type.long_date_new_format || final_type == File_name_type.short_date_new_format)
                {
                    if (registrator_number == null || registrator_number < 1 || registrator_number  > 2)
                    {
                        input_is_correct = false;
                        mistake_information = "Неверное значение номера регистратора.";
                        return "";
                    }

                    registration = "N" + registrator_number + "_";
                }

                string end_of_name_string = "00.pnt";

                if (final_type == File_name_type.long_date_old_format || final_type == File_name_type.long_date_new_format)
                    end_of_name_string += "hr";

                // For example, an end time of 5 March 2021 at 14 h with registrator 1 and the long
                // new format gives "050321_14_N1_00.pnthr". The short old format gives
                // "050321_14_00.pnt".
                return start_of_name_string + middle_of_name_string + registration + end_of_name_string;


            } //Create_file_name(DateTime observation_end_datetime, Nullable<int> registrator_number, File_name_type final_type, out bool input_is_correct, out string mistake_information)


            /// <summary>
            /// Метод меняет формат имени файла в полном пути
            /// </summary>
            /// <param name="way">Полный путь к файлу</param>
            /// <param name="final_type">Формат нового имени файла</param>
            /// <param name="file_name_has_standart_format">Ложь, если имя исходного файла не соответствует ни одному формату</param>
            /// <returns>Полный путь с именем файла в новом формате, либо пустая строка</returns>
            internal static string Format_change(string way, File_name_type final_type, out bool file_name_has_standart_format)
            {
                file_name_has_standart_format = true;

                File_name_type ft = Format_identifity(way);

                if (ft == File_name_type.none)
                {
                    file_name_has_standart_format = false;
                    return "";
                }

                // If the file is already in the requested format, the path is returned unchanged.
                if (final_type == ft) return way; 

                string[] split = way.Split(new[] { "\\" }, StringSplitOptions.None);

                string name = split[split.Length - 1];

                // This flag is true when the source name contains the "_Nx" registrator part, that
                // is, when it is in one of the new formats.
                bool initial_is_new_format = ft == File_name_type.short_date_new_format || ft == File_name_type.long_date_new_format;

                bool final_is_long = final_type == File_name_type.long_date_new_format || final_type == File_name_type.long_date_old_format;

                bool final_is_old_format = final_type == File_name_type.long_date_old_format || final_type == File_name_type.short_date_old_format;

                // Only the text before the first dot is kept. For example, "050321_14_N1_00.pnthr"
                // gives "050321_14_N1_00".
                string new_way_or_name_without_full_way = name.Split(new[] { "." }, StringSplitOptions.None)[0];


                // When going from a new format to an old one, the first 9 characters "ddmmyy_hh"
                // are kept and "_00" is appended, which drops the registrator part. For example,
                // "050321_14_N1_00" becomes "050321_14_00".
                if (initial_is_new_format == true && final_is_old_format == true)
                    new_way_or_name_without_full_way = new_way_or_name_without_full_way.Substring(0, 9) + "_00";

                // From an old format to a new one, "N1_" is put before "00", as a name without the
                // registrator part is read as registrator 1. For example, "050321_14_00" becomes
                // "050321_14_N1_00".
                if (initial_is_new_format == false && final_is_old_format == false)
                    new_way_or_name_without_full_way = new_way_or_name_without_full_way.Substring(0, 10) + "N1_00";

                string extension = ".pnt";

                // The extension depends only on the target format: long formats use ".pnthr" and
                // short ones use ".pnt".
                if (final_is_long == true)
                    extension = ".pnthr";

                name = new_way_or_name_without_full_way + extension;

                string new_way = "";

                // The directory part is rebuilt from the split pieces with backslashes, so only
                // the file name changes.
                for (int i = 0; i < split.Length - 1; i++)
                {
                    new_way = new_way + split[i] + "\\";
                }

                new_way = new_way + name;

                return new_way;


            } //Format_change(string way, File_name_type final_type, out bool file_name_has_standart_format)

        } //Current_hour

	} //class Form1

} //namespace Big_and_useful_program_Windows_6
