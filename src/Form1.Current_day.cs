/*
 * Loads one day of 16-beam observation records from a text file into per-beam arrays, and looks up
 * the Sun's coordinates for a day in a fixed table. The file-reading constructors first scan
 * header lines for an anchor line, which is either a "survey" match or a pattern the caller gives.
 * They take the date and the star-time start from fixed offsets below that anchor, then treat
 * every remaining line as one data point. Failures are never thrown: they clear
 * day_is_successfully_read and append messages to log, and callers read these through
 * Day_is_successfully_read and Log_clone before calling Point_of_signal. The Sun's coordinates
 * come from constructor arguments or from Solar_coordinates_input, while the two Coordinates_Sun
 * methods read Sun.txt and return the coordinates through out parameters.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        internal partial class Current_day
        {
            /// <summary>
            /// There are 16 beams with 864001 points each. Index 0 is left unused and data start at
            /// index 1, so Point_of_signal is 1-based.
            /// </summary>
            private double[][] initial_signal;

            /// <summary>
            /// This is 864000, one less than the per-beam array length, because slot 0 is unused.
            /// </summary>
            internal const int full_record_Lenght = 60 * 60 * 24 * 10;

            /// <summary>
            /// day, month and year are filled from the header date or by the three-int constructor,
            /// and the instance Coordinates_Sun builds its table key from month and day.
            /// </summary>
            private int day;
            private int month;
            private int year;
            /// <summary>
            /// Seconds since 00:00:00 of the star-time start read from the header, so 0 to 86399
            /// after the range check; it stays 0 when the header read fails before reaching that
            /// line.
            /// </summary>
            private int begin_in_star_time_sec;

            /// <summary>
            /// Assigned once by whichever file constructor runs; the three-int constructor leaves
            /// it null.
            /// </summary>
            internal readonly string file_name;
            //This variable is internal for reading the day while operating :)

            private double? a_Sun_sec;
            /// <summary>
            /// Both Sun coordinates stay null until the three-argument constructor accepts them or
            /// Solar_coordinates_input sets them; the range checks treat a_Sun_sec as seconds of
            /// time and d_Sun_sec as arcseconds.
            /// </summary>
            private double? d_Sun_sec;

            /// <summary>
            /// Starts true, and each failure path sets it false; no code in this file sets it back,
            /// so a single logged failure marks the whole read as failed.
            /// </summary>
            private bool day_is_successfully_read = true;
            /// <summary>
            /// Messages collect in the order they occur across all constructor steps, and the
            /// file-read errors and the Sun range warnings share this one list.
            /// </summary>
            private List<string> log = new List<string>();

            /// <summary>
            /// Counts the data lines whose 16 values all parsed. Point_of_signal checks against it
            /// as its upper bound, and the next good line is written to slot count + 1.
            /// </summary>
            private int real_point_quantity_in_file = 0;

            internal double[] real_beam_declinations = new double[17];

            /// <summary>
            /// Reads the header and then the data. Open errors and header errors are never thrown.
            /// They clear day_is_successfully_read, add to the log and return, leaving the arrays
            /// allocated.
            /// </summary>
            internal Current_day(string file_name_in)
            {
                file_name = file_name_in;
                // The arrays are allocated before any path check, so even a failed read leaves 16
                // zero-filled arrays in place.
                initial_signal = new double[BSA_parameters.beam_quantity_RK16][];
                for (int i = 0; i < BSA_parameters.beam_quantity_RK16; i++)
                { 
                    // 864001 is full_record_Lenght + 1; the extra slot is index 0, which no data
                    // line writes.
                    initial_signal[i] = new double[864001];
                }
            
                string line = "";

                // Stays null when the path is empty, so the Close at the end of the else branch is
                // never reached without an open reader.
                StreamReader reading_file = null;

                // An empty path is only logged. No exception is thrown and no file is opened.
                if (file_name == "")
                {
                    day_is_successfully_read = false;
                    log.Add("Чтобы прочесть файл наблюдений, нужно задать имя пути. Пустое имя пути не допускается");
                    
                }
                else
                {
                    // The specific catches must come before the bare catch. A null path is not
                    // equal to "", so it reaches here and raises ArgumentNullException, which
                    // derives from ArgumentException and is handled by that clause.
                    try
                    {
                        reading_file = new System.IO.StreamReader(file_name); //Читаем файл ... полный вариант, без альтернативы
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        day_is_successfully_read = false;
                        log.Add("Файл " + file_name + "не найден");
                        // These early returns happen before any reader exists, so there is nothing
                        // to close.
                        return;

                    }
                    catch (System.IO.DirectoryNotFoundException)
                    {
                        day_is_successfully_read = false;
                        log.Add("Не найден один из каталогов в пути " + file_name);
                        return;
                    }
                    catch (System.ArgumentException)
                    {
                        day_is_successfully_read = false;
                        log.Add("При попытке открыть файл " + file_name + " произошла ошибка. Возможно, путь содержит недопустимые знаки.");
                        return;

                    }
                    catch (System.NotSupportedException)
                    {
                        day_is_successfully_read = false;
                        log.Add("Формат пути вида " + file_name + " не поддерживается.");
                        return;

                    }
                    catch
                    {
                        // Any other exception from opening the file, such as an IOException, lands
                        // here.
                        day_is_successfully_read = false;
                        log.Add("При попытке открыть файл " + file_name + " произошла неизвестная программе ошибка. Проверьте правильность пути и имени файла ");
                        return;
                    }

                    // Zero-based index of the line just read. It counts only header lines, because
                    // the data loop below keeps no line number.
                    int line_number = 0;

                    // The sentinel lies far below any line number, so no header offset can match
                    // before a "survey" line is found. Each later line containing "survey" moves
                    // the anchor again.
                    int parasite_line = -100000;
                    // When no anchor line is ever found, this loop reads to the end of the file.
                    // The data loop then gets null at once, and the zero-point check below logs
                    // the failure.
                    while ((line = reading_file.ReadLine()) != null)
                    {
                        // Если в строке находится дата, то выделяем ее
                        Regex date_pattern = new Regex(@"\d\d \d\d \d\d");
                        // The match is case-sensitive and may occur anywhere in the line, so
                        // "Survey" does not move the anchor.
                        Regex survey_pattern = new Regex("survey");

                        // The anchor is updated before the offset tests run. If the expected date
                        // line itself contains "survey", it becomes the new anchor, and the date
                        // is looked for 5 lines further on.
                        if (survey_pattern.IsMatch(line))  
                            parasite_line = line_number;

                        // The date is read from the line 5 after the anchor, in the form "dd mm
                        // yy".
                        if (line_number == parasite_line + 6 - 1)

                        {
                            // Only the first "dd dd dd" group in the line is taken, and any text
                            // around it is ignored.
                            Match date_match = date_pattern.Match(line);
                            if (date_match.Success)
                            {
                                String s_date = date_match.ToString();
                                // The pattern allows exactly one space between groups, so
                                // splitting on a space always gives three two-digit parts.
                                string[] s1 = s_date.Split(' ');
                                try
                                { 
                                    // The two-digit year is taken as 2000 plus yy, so "05 03 21"
                                    // gives 5 March 2021.
                                    day = Int32.Parse(s1[0]); month = Int32.Parse(s1[1]); year = Int32.Parse(s1[2]) + 2000;
                                }
                                catch
                                {
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось считать дату наблюдений из паспорта файла " + file_name + ". Вероятно, дата не находится на своем месте - в " + (parasite_line + 6 - 1) + "-ой строке от начала файла");
                                    log.Add("Эта строка в данном файле имеет вид: ");
                                    log.Add(line);
                                    // Unlike the open failures, these paths close the reader
                                    // before returning, because a stream is now held open.
                                    reading_file.Close();
                                    return;
                                }
                                // Only rough ranges are checked. The day is not checked against
                                // the month's length.
                                if (day > 31 || day < 1 || month < 1 || month > 12 || year < 2006)
                                {
                                    // Because the year is 2000 plus yy, any yy below 06 fails
                                    // here; for example, "01 01 05" gives year 2005 and is
                                    // rejected.
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось корректно считать дату наблюдений из паспорта файла " + file_name + ". Возможно, дата не находится на своем месте - в " + (parasite_line + 6 - 1) + "-ой строке от начала файла");
                                    log.Add("Считано: день: " + day + ", месяц: " + month + ", год: " + year);
                                    reading_file.Close();
                                    return;
                                }
                            }
                            else
                            {
                                // Reached when the expected line has no "dd dd dd" group, which
                                // usually means the anchor is misplaced. The offending line is
                                // logged as it was read.
                                day_is_successfully_read = false;
                                log.Add("Не удалось считать дату наблюдений из паспорта файла " + file_name + ". Вероятно, дата не находится на своем месте - в " + (parasite_line + 6 - 1) + "-ой строке от начала файла");
                                log.Add("Эта строка в данном файле имеет вид: ");
                                log.Add(line);
                                reading_file.Close();
                                return;
                            }
                        }

                        // Если в строке находится время, то выделяем его
                        if (line_number == parasite_line + 7 - 1)
                        {
                            // The time is read with the same three-group pattern as the date, as
                            // hours, minutes and seconds. Two-digit uint parsing cannot overflow,
                            // so the range test below does the real checking.
                            uint begin_in_star_time_hour = 0; uint begin_in_star_time_minute = 0; uint begin_in_star_time_second = 0;
                            Match time_match = date_pattern.Match(line);
                            if (time_match.Success)
                            {
                                String s_begin_time = time_match.ToString();
                                string[] s1 = s_begin_time.Split(' ');
                                try
                                {
                                    begin_in_star_time_hour = UInt32.Parse(s1[0]);
                                    begin_in_star_time_minute = UInt32.Parse(s1[1]);
                                    begin_in_star_time_second = UInt32.Parse(s1[2]);
                                }
                                catch
                                {
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось считать момент начала наблюдений по звездному времени из паспорта файла " + file_name + ". Вероятно, он не находится на своем месте - в " + (parasite_line + 7 - 1) + "-ой строке от начала файла");
                                    log.Add("Эта строка в данном файле имеет вид: ");
                                    log.Add(line);
                                    reading_file.Close();
                                    return;
                                }
                                // Two digits allow values up to 99; for example, "24 00 00" fails
                                // here because hour 24 is out of range.
                                if (begin_in_star_time_hour > 23 || begin_in_star_time_minute > 59 || begin_in_star_time_second > 59)
                                {
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось корректно считать момент начала наблюдений по звездному времени из паспорта файла " + file_name + ". Возможно, он не находится на своем месте - в " + (parasite_line + 7 - 1) + "-ой строке от начала файла");
                                    log.Add("Считано: число часов: " + begin_in_star_time_hour + ", минут: " + begin_in_star_time_minute + ", секунд: " + begin_in_star_time_second);
                                    reading_file.Close();
                                    return;
                                }
                                // A start outside hours 7, 8, 20 or 21 with minute 0 or 59 is only
                                // logged as unusual. The read still counts as successful.
                                if (!((begin_in_star_time_hour == 8 || begin_in_star_time_hour == 7 || begin_in_star_time_hour == 20 || begin_in_star_time_hour == 21) && (begin_in_star_time_minute == 0 || begin_in_star_time_minute == 59)))
                                {
                                    // For example, "08 30 00" passes the range test but lands
                                    // here, because minute 30 is neither 0 nor 59.
                                    log.Add("Начало наблюдений по звездному времени: " + begin_in_star_time_hour + "h, " + begin_in_star_time_minute + " m, " + begin_in_star_time_second + "s");
                                    log.Add("Это значение нетипично.");
                                }
                                // For example, "07 59 30" gives 7*3600 + 59*60 + 30 = 28770 s.
                                begin_in_star_time_sec = (int)begin_in_star_time_hour * 3600 + (int)begin_in_star_time_minute * 60 + (int)begin_in_star_time_second;

                            }
                            else
                            {
                                day_is_successfully_read = false;
                                log.Add("Не удалось считать момент начала наблюдений по звездному времени из паспорта файла " + file_name + ". Вероятно, он не находится на своем месте - в " + (parasite_line + 7 - 1) + "-ой строке от начала файла");
                                log.Add("Эта строка в данном файле имеет вид: ");
                                log.Add(line);
                                reading_file.Close();
                                return;
                            }
                        }

                        // The header ends at the line 13 after the anchor. Every line after it is
                        // read as data.
                        if (line_number == parasite_line + 15 - 2)
                            break;

                        line_number = line_number + 1;

                    }

                    // A '.' decimal separator is fixed, so parsing does not depend on the
                    // machine's locale.
                    NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
                    // en-US already uses '.', and setting it again works because the
                    // NumberFormatInfo of a newly constructed CultureInfo is writable.
                    provider.NumberDecimalSeparator = ".";

                    // Reads on from the same reader, so it starts at the line after the one that
                    // ended the header loop.
                    while ((line = reading_file.ReadLine()) != null)
                    {
                        try
                        {
                            // RemoveEmptyEntries makes runs of spaces and tabs act as one
                            // separator, so "  7\t1.5  2.0 ..." splits into "7", "1.5", "2.0" and
                            // so on.
                            char[] delimiters = { ' ', '\t' };
                            // Column 0 holds the point number and is skipped. Columns 1 to 16 are
                            // the beams.
                            string[] fragments = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                            // Fields past index 16 are ignored, so a line with extra columns still
                            // counts as a data point.
                            for (int i = 1; i <= BSA_parameters.beam_quantity_RK16; i++)
                            {
                                // A line that fails to parse or has fewer than 17 fields is
                                // skipped by the empty catch and not counted. Values it wrote
                                // before failing are overwritten by the next good line.
                                initial_signal[i - 1][real_point_quantity_in_file + 1] = double.Parse(fragments[i], provider);
                            }
                            // Incremented only after all 16 beams have parsed. Once 864000 points
                            // are stored, the next write indexes past the arrays, throws and is
                            // dropped by the catch, so the count never exceeds full_record_Lenght.
                            real_point_quantity_in_file++;
                        }
                        catch { }
                    }
                    // A file with no usable data line counts as a failed read.
                    if (real_point_quantity_in_file == 0)
                    {
                        // This check runs even when no anchor was found, so a file with no anchor
                        // line and a file with no numeric rows end in the same failure.
                        day_is_successfully_read = false;
                        log.Add("В файле " + file_name + " не найдено ни одной строки, которую можно интетрпретировать как содержащую номер точки и данные в " + BSA_parameters.beam_quantity_RK16 + " каналах. Вероятно, файл имеет неверный формат.");

                    }
                    reading_file.Close();
                }
            }

            /// <summary>
            /// Works the same as the single-path constructor, but the header anchor is the last
            /// line before the data that matches source_name.
            /// </summary>
            internal Current_day(string file_name, string source_name)
            {
                // The parameter hides the readonly field, so the this. prefix is needed; without
                // it the value would go to the parameter and the field would stay null.
                this.file_name = file_name;
                initial_signal = new double[BSA_parameters.beam_quantity_RK16][];
                for (int i = 0; i < BSA_parameters.beam_quantity_RK16; i++)
                { 
                    initial_signal[i] = new double[864001];
                }
                string line = "";

                StreamReader reading_file = null;

                // As in the single-path constructor, an empty path is only logged, and the arrays
                // stay allocated.
                if (file_name == "")
                {
                    day_is_successfully_read = false;
                    log.Add("Чтобы прочесть файл наблюдений, нужно задать имя пути. Пустое имя пути не допускается");
                   
                }
                else
                {
                    try
                    {
                        reading_file = new System.IO.StreamReader(file_name); //Читаем файл ... полный вариант, без альтернативы
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        day_is_successfully_read = false;
                        log.Add("Файл " + file_name + "не найден");
                        return;
                    }
                    catch (System.IO.DirectoryNotFoundException)
                    {
                        day_is_successfully_read = false;
                        log.Add("Не найден один из каталогов в пути " + file_name);
                        return;
                    }
                    catch (System.ArgumentException)
                    {
                        day_is_successfully_read = false;
                        log.Add("При попытке открыть файл " + file_name + " произошла ошибка. Возможно, путь содержит недопустимые знаки.");
                        return;

                    }
                    catch (System.NotSupportedException)
                    {
                        day_is_successfully_read = false;
                        log.Add("Формат пути вида " + file_name + " не поддерживается.");
                        return;

                    }
                    catch
                    {
                        day_is_successfully_read = false;
                        log.Add("При попытке открыть файл " + file_name + " произошла неизвестная программе ошибка. Проверьте правильность пути и имени файла ");
                        return;
                    }
                    int line_number = 0;

                    // Same sentinel as in the single-path constructor. Here the anchor moves on
                    // every line that source_pattern matches.
                    int parasite_line = -100000;
                    while ((line = reading_file.ReadLine()) != null)
                    {
                        // Если в строке находится дата, то выделяем ее
                        Regex date_pattern = new Regex(@"\d\d \d\d \d\d");
                        // source_name is used as a regex pattern, so metacharacters in it change
                        // what matches. The log message below mentions this.
                        Regex source_pattern = new Regex(source_name);

                        // A pattern that matches every line keeps moving the anchor to the current
                        // line, so no offset test ever holds. The header loop then reads to the
                        // end, and the read fails with zero points.
                        if (source_pattern.IsMatch(line)) parasite_line = line_number;

                        // Date and time are handled exactly as in the single-path constructor: the
                        // date on anchor+5 and the time on anchor+6, each as a "dd dd dd" group.
                        if (line_number == parasite_line + 6 - 1)
                        {
                            Match date_match = date_pattern.Match(line);
                            if (date_match.Success)
                            {
                                String s_date = date_match.ToString();
                                string[] s1 = s_date.Split(' ');
                                try
                                {
                                    day = Int32.Parse(s1[0]); month = Int32.Parse(s1[1]); year = Int32.Parse(s1[2]) + 2000;
                                }
                                catch
                                {
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось считать дату наблюдений из паспорта файла " + file_name + ". Вероятно, дата не находится на своем месте - в " + (parasite_line + 6 - 1) + "-ой строке от начала файла");
                                    log.Add("Эта строка в данном файле имеет вид: ");
                                    log.Add(line);
                                    reading_file.Close();
                                    return;
                                }
                                if (day > 31 || day < 1 || month < 1 || month > 12 || year < 2006)
                                {
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось корректно считать дату наблюдений из паспорта файла " + file_name + ". Возможно, дата не находится на своем месте - в " + (parasite_line + 6 - 1) + "-ой строке от начала файла");
                                    log.Add("Считано: день: " + day + ", месяц: " + month + ", год: " + year);
                                    reading_file.Close();
                                    return;
                                }
                            }
                            else
                            {
                                day_is_successfully_read = false;
                                log.Add("Не удалось считать дату наблюдений из паспорта файла " + file_name + ". Вероятно, дата не находится на своем месте - в " + (parasite_line + 6 - 1) + "-ой строке от начала файла");
                                log.Add("Эта строка в данном файле имеет вид: ");
                                log.Add(line);
                                reading_file.Close();
                                return;
                            }
                        }

                        // Если в строке находится время, то выделяем его
                        if (line_number == parasite_line + 7 - 1)
                        {
                            uint begin_in_star_time_hour = 0; uint begin_in_star_time_minute = 0; uint begin_in_star_time_second = 0;
                            Match time_match = date_pattern.Match(line);
                            if (time_match.Success)
                            {
                                String s_begin_time = time_match.ToString();
                                string[] s1 = s_begin_time.Split(' ');
                                try
                                {
                                    begin_in_star_time_hour = UInt32.Parse(s1[0]);
                                    begin_in_star_time_minute = UInt32.Parse(s1[1]);
                                    begin_in_star_time_second = UInt32.Parse(s1[2]);
                                }
                                catch
                                {
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось считать момент начала наблюдений по звездному времени из паспорта файла " + file_name + ". Вероятно, он не находится на своем месте - в " + (parasite_line + 7 - 1) + "-ой строке от начала файла");
                                    log.Add("Эта строка в данном файле имеет вид: ");
                                    log.Add(line);
                                    reading_file.Close();
                                    return;
                                }
                                if (begin_in_star_time_hour > 23 || begin_in_star_time_minute > 59 || begin_in_star_time_second > 59)
                                {
                                    day_is_successfully_read = false;
                                    log.Add("Не удалось корректно считать момент начала наблюдений по звездному времени из паспорта файла " + file_name + ". Возможно, он не находится на своем месте - в " + (parasite_line + 7 - 1) + "-ой строке от начала файла");
                                    log.Add("Считано: число часов: " + begin_in_star_time_hour + ", минут: " + begin_in_star_time_minute + ", секунд: " + begin_in_star_time_second);
                                    reading_file.Close();
                                    return;
                                }
                                if (!((begin_in_star_time_hour == 8 || begin_in_star_time_hour == 7 || begin_in_star_time_hour == 20 || begin_in_star_time_hour == 21) && (begin_in_star_time_minute == 0 || begin_in_star_time_minute == 59)))
                                {
                                    log.Add("Начало наблюдений по звездному времени: " + begin_in_star_time_hour + "h, " + begin_in_star_time_minute + " m, " + begin_in_star_time_second + "s");
                                    log.Add("Это значение нетипично.");
                                }
                                begin_in_star_time_sec = (int)begin_in_star_time_hour * 3600 + (int)begin_in_star_time_minute * 60 + (int)begin_in_star_time_second;

                            }
                            else
                            {
                                day_is_successfully_read = false;
                                log.Add("Не удалось считать момент начала наблюдений по звездному времени из паспорта файла " + file_name + ". Вероятно, он не находится на своем месте - в " + (parasite_line + 7 - 1) + "-ой строке от начала файла");
                                log.Add("Эта строка в данном файле имеет вид: ");
                                log.Add(line);
                                reading_file.Close();
                                return;
                            }
                        }

                        // The header ends at anchor+13, so the line matching source_name must lie
                        // 14 lines above the first data row.
                        if (line_number == parasite_line + 15 - 2)
                            break;

                        line_number = line_number + 1;

                    }

                    NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
                    provider.NumberDecimalSeparator = ".";

                    // Data lines are parsed the same way as in the single-path constructor: the
                    // point number is skipped, and the 16 beam columns follow it.
                    while ((line = reading_file.ReadLine()) != null)
                    {
                        try
                        {
                            char[] delimiters = { ' ', '\t' };
                            string[] fragments = line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 1; i <= BSA_parameters.beam_quantity_RK16; i++)
                            {
                                initial_signal[i - 1][real_point_quantity_in_file + 1] = double.Parse(fragments[i], provider);
                            }
                            real_point_quantity_in_file++;
                        }
                        catch { }


                    }
                    if (real_point_quantity_in_file == 0)
                    {
                        day_is_successfully_read = false;
                        log.Add("В файле " + file_name + " не найдено ни одной строки, которую можно интетрпретировать как содержащую номер точки и данные в " + BSA_parameters.beam_quantity_RK16 + " каналах. Вероятно, файл имеет неверный формат.");
                        // This extra hint is logged only here, because only this constructor takes
                        // its anchor from a caller's pattern.
                        log.Add("Возможно, имя источника " + source_name + "содержит метасимволы, и потому не распознается при поиске посредством регулярных выражений");

                    }
                    reading_file.Close();
                }
            }

            /// <summary>
            /// The single-path constructor runs first. The Sun's coordinates are then
            /// range-checked, and a rejected value is only logged, leaving the field null. A
            /// rejected value does not mark the read as failed.
            /// </summary>
            internal Current_day(string file_name, double a_Sun_for_current_day_sec, double d_Sun_for_current_day_sec) : this(file_name)
            {
                // Right ascension is accepted in 0 to 86400 s, with 0.01 s tolerance at each end.
                if (a_Sun_for_current_day_sec < -0.01)
                {
                    // The check at -0.01 is exclusive, so -0.005 s is accepted and stored as
                    // given, not clamped to 0.
                    log.Add("Попытка присвоить прямому восхождению Солнца отрицательное значение в " + a_Sun_for_current_day_sec + "s.");
                    log.Add("Значение не присвоено");
                }
                else
                if (a_Sun_for_current_day_sec > 86400.01)
                {
                    // For example, 86400.5 s lands here, while 86400.01 itself is still accepted.
                    log.Add("Попытка присвоить прямому восхождению Солнца отрицательное значение в " + a_Sun_for_current_day_sec + "s., что превышает количество секунд в 24 h. ");
                    log.Add("Значение не присвоено");
                }
                else
                    a_Sun_sec = a_Sun_for_current_day_sec;

                // Declination is accepted within ±90000″, which is ±25°.
                if (d_Sun_for_current_day_sec < -90000)
                {
                    // For example, -90000.5″ is rejected here, while exactly -90000″ is kept.
                    log.Add("Попытка присвоить склонению Солнца значение в " + d_Sun_for_current_day_sec + " угловых секунд. Солнце на наших широтах не опускается ниже -23 с половиной градусов");
                    log.Add("Значение не присвоено");
                }
                else
                if (d_Sun_for_current_day_sec > 90000)
                {
                    // Each coordinate is checked on its own, so one can be stored while the other
                    // stays null.
                    log.Add("Попытка присвоить склонению Солнца значение в " + d_Sun_for_current_day_sec + " угловых секунд. Солнце на наших широтах не поднимается выше 23 с половиной градусов");
                    log.Add("Значение не присвоено");
                }
                else
                    d_Sun_sec = d_Sun_for_current_day_sec;
                    

            }

            /// <summary>
            /// No file is read and the signal arrays stay null, but day_is_successfully_read keeps
            /// its default true.
            /// </summary>
            internal Current_day(int d, int m, int y)//Производственный конструктор для работы с файлом излучения Солнца как с обычным объектом
            {
                // No range check is made on these values. Because real_point_quantity_in_file
                // stays 0, Point_of_signal rejects every point number before touching the null
                // arrays, while the instance Coordinates_Sun can still use month and day.
                day = d;
                month = m;
                year = y;
            }//Считываем координаты из файла излучения Солнца, который является отдельным источником


            //Чтение координат солнца в файле по имени файла
            internal static void Coordinates_Sun(string fileName, out double alfaSun_sek, out double deltaSun_sek)
            {
                // Both outputs are 0 when no table line matches. A later matching line overwrites
                // an earlier one, so the last match wins.
                alfaSun_sek = 0;
                deltaSun_sek = 0;

                // The table path is relative, so it resolves against the process's current
                // directory, and exceptions from opening it leave the method. fileName is used
                // only to build the lookup key and must be at least 10 characters long.
                StreamReader file_sun_source = new StreamReader("Sun.txt");

                string Sun;
                string hhh;
                string mms;
                string sss;
                string ddd;
                string mmd;
                string ssd;

                int c = 0;
                int n = 0;

                // If the table has fewer than seven lines, ReadLine returns null and the search
                // loop below does not run.
                for (int i = 0; i < 6; i++)
                {
                    Sun = file_sun_source.ReadLine();
                }//Пропускаем первые 6 строк, чтобы вычленить Солнце


                Sun = file_sun_source.ReadLine();

                // Every line reached here must have at least 5 characters, or Substring(0, 5)
                // throws.
                while (Sun != null)
                {
                    // The key is built from characters 7 and 9 of fileName, then a space, then
                    // characters 5 to 6, and is compared with the first 5 characters of the table
                    // line.
                    if (Sun.Substring(0, 5) == (fileName.Substring(7, 1) + fileName.Substring(9, 1) + " " + fileName.Substring(5, 2)))
                    {
                        // The columns are fixed: hours at 7–8, minutes at 10–11, seconds at 13–14,
                        // the signed degrees at 20–22, arcminutes at 24–25 and arcseconds at
                        // 27–28. A matching line therefore needs at least 29 characters.
                        hhh = Sun.Substring(7, 2);
                        mms = Sun.Substring(10, 2);
                        sss = Sun.Substring(13, 2);
                        // For example, "06 30 15" gives 6*3600 + 30*60 + 15 = 23415 s; float holds
                        // whole seconds up to 86399 exactly before the result widens to double.
                        alfaSun_sek = (float.Parse(hhh) * 3600 + float.Parse(mms) * 60 + float.Parse(sss));
                        ddd = Sun.Substring(20, 3);
                        mmd = Sun.Substring(24, 2);
                        ssd = Sun.Substring(27, 2);
                        // For a negative degree field, minutes and seconds are subtracted as well.
                        // For example, "-05 30 00" gives -5*3600 - 1800 = -19800″.
                        if (ddd.Substring(0, 1) == "-")
                        {
                            // Testing the sign character rather than the parsed number matters for
                            // "-00": float.Parse gives 0 there, yet "-00 30 00" must still give
                            // -1800″.
                            deltaSun_sek = (float.Parse(ddd) * 3600 - float.Parse(mmd) * 60 - float.Parse(ssd));
                        }
                        else
                        {
                            deltaSun_sek = (float.Parse(ddd) * 3600 + float.Parse(mmd) * 60 + float.Parse(ssd));
                        }
                        n = c;
                    }
                    Sun = file_sun_source.ReadLine();
                    c++;
                }

                file_sun_source.Close();

            }

            //Чтение координат солнца в файле по текущему дню (объекту Astrometry_and_one_input_file)
            internal void Coordinates_Sun(out double alfaSun_sek, out double deltaSun_sek)
            {
                // Uses the same Sun.txt table, skip count and column layout as the static
                // overload, and only the key differs. Outputs stay 0 when no line matches, and the
                // last matching line wins.
                alfaSun_sek = 0;
                deltaSun_sek = 0;

                StreamReader file_sun_source = new StreamReader("Sun.txt");

                string Sun;
                string hhh;
                string mms;
                string sss;
                string ddd;
                string mmd;
                string ssd;

                int c = 0;
                int n = 0;

                for (int i = 0; i < 6; i++)
                {                    
                    Sun = file_sun_source.ReadLine();
                }//Пропускаем первые 6 строк, чтобы вычленить Солнце

                
                Sun = file_sun_source.ReadLine();

                while (Sun != null)
                {
                    // The key is "MM DD" with zero padding, so 5 March gives "03 05".
                    if (Sun.Substring(0, 5) == ((month < 10 ? "0" : "") + month.ToString() + (day < 10 ? " 0" : " ") + day.ToString()))
                    {
                        // For example, month 12 and day 5 give the key "12 05". After a header
                        // read that failed before the date, day and month are still 0, so the key
                        // becomes "00 00".
                        hhh = Sun.Substring(7, 2);
                        mms = Sun.Substring(10, 2);
                        sss = Sun.Substring(13, 2);
                        alfaSun_sek = (float.Parse(hhh) * 3600 + float.Parse(mms) * 60 + float.Parse(sss));
                        ddd = Sun.Substring(20, 3);
                        mmd = Sun.Substring(24, 2);
                        ssd = Sun.Substring(27, 2);
                        if (ddd.Substring(0, 1) == "-")
                        {
                            deltaSun_sek = (float.Parse(ddd) * 3600 - float.Parse(mmd) * 60 - float.Parse(ssd));
                        }
                        else
                        {
                            deltaSun_sek = (float.Parse(ddd) * 3600 + float.Parse(mmd) * 60 + float.Parse(ssd));
                        }
                        n = c;
                    }
                    Sun = file_sun_source.ReadLine();
                    c++;
                }

                file_sun_source.Close();

            }




        /// <summary>
        /// Unlike the three-argument constructor, these values are stored with no range check, and
        /// complete is always true.
        /// </summary>
        internal void Solar_coordinates_input(double a_Sun_sec_input, double d_Sun_sec_input, 
                                out bool complete, out string mistake_information)
            { 
                complete = true;
                mistake_information = "";

                // Replaces any earlier values, including a null left by a rejected constructor
                // argument.
                a_Sun_sec = a_Sun_sec_input;
                d_Sun_sec = d_Sun_sec_input;

            }



        /// <summary>
        /// Read-only view of the flag. Nothing in this file sets it after construction, so callers
        /// can check it once, right after creating the object.
        /// </summary>
        internal bool Day_is_successfully_read
            {
                get
                {
                    return day_is_successfully_read;
                }
            }

            /// <summary>
            /// The snapshot keeps the order in which messages were added, and later additions do
            /// not appear in an array already returned.
            /// </summary>
            internal string[] Log_clone
            {
                get
                {
                    // Returns a new array, so callers cannot change the internal log through it.
                    return log.ToArray();
                }
            }


        /// <summary>
        /// Both the point number (1 to real_point_quantity_in_file) and the beam number (1 to 16)
        /// are 1-based. Out-of-range input returns 0 with input_is_correct false.
        /// </summary>
        internal double Point_of_signal(int point_number, int beam_number,
            out bool input_is_correct, out string mistake_information)
            {
                // The checks run in order: a point below 1, then a point above the stored count,
                // then the beam. For example, point 1 and beam 1 read initial_signal[0][1]: the
                // beam is shifted down to the 0-based outer index, while the point indexes
                // directly because slot 0 is unused.
                input_is_correct = true;
                mistake_information = "";

                if (point_number <= 0)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка обратиться к строке массива данных под номером " + point_number + ". Данные начинаются с 1-й строки";
                    return 0;
                }
                else
                if (point_number > real_point_quantity_in_file)
                {
                    // With real_point_quantity_in_file at 0, as after a failed or empty read,
                    // every positive point number ends here.
                    input_is_correct = false;
                    mistake_information = "Попытка обратиться к строке массива данных номер " + point_number + ". Такой строки не существует. Максимальный номер строки в массиве данных - " + real_point_quantity_in_file;
                    return 0;
                }
                else
                if (beam_number < 1 || beam_number > BSA_parameters.beam_quantity_RK16)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка обратиться к лучу номер " + beam_number + ". Нумерация лучей - с 1 по " + BSA_parameters.beam_quantity_RK16;
                    return 0;
                }
                else
                    return initial_signal[beam_number - 1][point_number];
            }

        }

    }
}
