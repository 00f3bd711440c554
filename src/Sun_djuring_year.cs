/*
 * Loads one year of daily solar coordinates from text files named by month and year. The
 * constructor stores the year in two-digit and four-digit forms and reads each .txt file whose
 * name carries that year. Each parsed line becomes a Solar_coordinates_in_this_day with right
 * ascension in hours and declination in degrees. Failures are logged, and completed is false when
 * no file name is readable, no file is of the year, or no line parses.
 */
namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
//__КЛАССЫ___________________________________________________

        internal partial class Sun_djuring_year
        {
//__Поля_________________________
            internal readonly int year_00;
            /// <summary>
            /// Holds the same year as year_00 in full form, for example 2011 against 11; file names
            /// may use either.
            /// </summary>
            internal readonly int year_2000;

            /// <summary>
            /// Stays null when the constructor returns early on a year of 0 or less.
            /// </summary>
            internal readonly System.Collections.Generic.List<Solar_coordinates_in_this_day> Solar_coordinates_in_this_day_collection;
//________________________________

//__Конструктор__________________
            internal Sun_djuring_year(
                int year,
                System.IO.FileInfo[] files,

                out bool completed,
                out bool there_are_problems,
                out System.Collections.Generic.List<string> log)
            {
                completed = true;
                there_are_problems = false;
                log = new System.Collections.Generic.List<string>();

                // A year of 0 or less is refused. Any value below 2000 is read as an offset from
                // 2000, so 11 gives 2011.
                if (year <= 0)
                {
                    there_are_problems = true;
                    completed = false;
                    log.Add("В конструктор введен номер года, равный " + year);
                    return;
                }
                else if (year >= 2000) { year_2000 = year; year_00 = year_2000 - 2000; }
                else { year_00 = year; year_2000 = 2000 + year; }

                Solar_coordinates_in_this_day_collection = new System.Collections.Generic.List<Solar_coordinates_in_this_day>();

                bool file_name_was_read = false;
                bool file_of_this_year_found = false;

                foreach (System.IO.FileInfo file in files)
                {
                    // The extension check is case-sensitive, so a .TXT file is skipped.
                    if (file.Extension != ".txt") continue;
                    bool exists_in_this_year = false;
                    string file_name = file.Name;
                    char[] chars = { ' ', '_', '.' };
                    string[] words = file_name.Split(chars, System.StringSplitOptions.RemoveEmptyEntries);
                    int month = 0;
                    int day = 0;
                    int file_year = 0;
                    // First tries month then year, as in 01_2011.txt, and then a prefix before
                    // them, as in Sun_01_2011.txt.
                    try { month = int.Parse(words[0]); file_year = int.Parse(words[1]); }
                    catch
                    {
                        try { month = int.Parse(words[1]); file_year = int.Parse(words[2]); }
                        catch { there_are_problems = true; log.Add("имя файла " + file_name + " невозможно интерпретировать как содержащее месяц и год. Поддерживаются имена вида 01_2011.txt, Sun_01_2011.txt или с пробелами вместо знаков подчеркивания"); continue; }
                    }

                    // file_name_was_read means some file name had a readable month and year.
                    // file_of_this_year_found means one of them matched the requested year.
                    // Together they choose the final log message.
                    file_name_was_read = true;
                    if (file_year != year_00 && file_year != year_2000) continue;
                    file_of_this_year_found = true;


                    string[] file_strings;
                    bool correct;
                    string info;
                    // A file that cannot be read is logged and skipped.
                    Servis.Reading_of_files(file.FullName, out file_strings, out correct, out info);
                    if (correct == false)
                    {
                        there_are_problems = true;
                        log.Add("При считывании файла " + file_name + " произошла ошибка:");
                        log.Add(info);
                        continue;
                    }

                    char[] chars2 = { ' ', '\t' };

                    // Each line holds day, month, year, right ascension in h/min/sec, then
                    // declination in three parts. Lines that do not parse are skipped with no log
                    // entry.
                    foreach (string file_string in file_strings)
                    {


                        string[] helio_string = file_string.Split(chars2, System.StringSplitOptions.RemoveEmptyEntries);

                        // Right ascension becomes decimal hours, so 5 h 30 min 0 s gives 5.5.
                        double d_deg = 0;
                        double d_min = 0;
                        double d_sec = 0;
                        double a_h = 0;
                        double a_m = 0;
                        double a_s = 0;
                        try
                        {
                            // The date comes from each line, not from the file name, so every line
                            // that parses is added whatever its month; the year parameter is
                            // reused here, and the later log uses year_2000 instead.
                            day = int.Parse(helio_string[0]);
                            month = int.Parse(helio_string[1]);
                            year = int.Parse(helio_string[2]);
                            a_h = double.Parse(helio_string[3]);
                            a_m = double.Parse(helio_string[4]);
                            a_s = double.Parse(helio_string[5]);
                            d_deg = double.Parse(helio_string[6]);
                            d_min = double.Parse(helio_string[7]);
                            d_sec = double.Parse(helio_string[8]);

                        }
                        catch { continue; }



                        //коорд.солнца
                        double rightAscensionSun = a_h + a_m / 60 + a_s / 3600;

                        // The sum of absolute values is negated if any part is negative, so -1 30
                        // 0 gives -1.5. The minus of the degrees is read from the text, as -0 30 0
                        // parses to a zero that is not below 0 and must give -0.5.
                        double declinationSun = System.Math.Abs(d_deg) + System.Math.Abs(d_min) / 60 + System.Math.Abs(d_sec) / 3600;
                        if (helio_string[6].StartsWith("-") || d_min < 0 || d_sec < 0) declinationSun = -declinationSun;

                        System.DateTime date = new System.DateTime(year, month, day);


                            Solar_coordinates_in_this_day point = new Solar_coordinates_in_this_day(date, rightAscensionSun, declinationSun);
                            Solar_coordinates_in_this_day_collection.Add(point);
                            exists_in_this_year = true;
                    }
                    // A file of the right year with no parsable line is logged, and the search
                    // goes on with other files.
                    if (exists_in_this_year == false)
                    {
                        there_are_problems = true;
                        log.Add("В файле " + file_name + " не найдено ни одной строки, которую можно интерпретировать как дату и координаты Солнца");
                    }
                }
                // Only one of these three messages is logged, chosen in the order shown.
                if (file_name_was_read == false)
                {
                    completed = false;
                    there_are_problems = true;
                    log.Add("Не найдено ни одного файла Sun");
                    
                }
                else if (file_of_this_year_found == false)
                {
                    completed = false;
                    there_are_problems = true;
                    log.Add("Файлы Sun найдены, однако не найдено ни одного за " + year_2000 + " год.");

                }
                else if (Solar_coordinates_in_this_day_collection.Count == 0)
                {
                    completed = false;
                    there_are_problems = true;
                    log.Add("Во всем массиве файлов не найдено ни одной строки, которую можно интерпретировать как дату и координаты Солнца");
                }
            }
//________________________________
        }
//___________________________________________________________
    }
}
