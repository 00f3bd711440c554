/*
 * Processes every event file in the events folder and turns each event into velocity tables,
 * spectra and pictures. For one event it reads the scintillation day, the Dst minimum and the
 * flare lines. It then loads the month's source catalogue, the Sun table, the scintillation index
 * table and the day's observation record. Each source named by a subfolder of the day's picture
 * folders is precessed, timed to its culmination, given an elongation, and sorted into those
 * culminating before or after the Dst minimum; the before group also gets a cut signal, a spectrum
 * and a picture. Event-level failures log a message and stop the whole run, while source-level
 * failures log and skip that source. The status pair bsa_OK and bsa_message is overwritten by each
 * helper call, so every check reads only the call just before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.IO;


namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Results leave the method only as files and through the two out values.
        /// there_are_problems turns true on any logged problem, including warnings that do not stop
        /// processing, and log gathers every message in the order it arose. Both are assigned
        /// before any other work, as C# requires for out parameters, and log is also written to
        /// log.txt at the end whatever happened.
        /// </summary>
        private void Velosity_map(out bool there_are_problems, out List<string> log)
        {
            // The changes list opens with a header line and a blank line. Each event then adds its
            // day label between blank lines, followed by the name of every source whose precessed
            // right ascension lies after the input time. It is saved to changes.txt only at the
            // very end and only under the conditions checked there.
            List<string> changes = new List<string>();
            changes.Add("После исправления кода результаты отличаются для:");
            changes.Add("");

            there_are_problems = false;
            log = new List<string>();
            bool bsa_OK;
            string bsa_message;
            bool declinations_OK;
            string declinations_message;
            // The declination reader is chosen by data type. Its result is checked only after the
            // day file is loaded.
            if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16) BSA_parameters.Reading_of_beam_declinations_BSA2(out declinations_OK, out declinations_message);
            else BSA_parameters.Reading_of_beam_declinations_BSA3(out declinations_OK, out declinations_message);
            // forprove spans all events. Each source that culminated before the Dst minimum adds
            // one line of event number, day label and source name, and ten random picks from it
            // later go to sources_for_prove.txt.
            List<string> forprove = new List<string>(); // для учебно-методического пособия 
            // The events folder is looked up under the process's current working directory. So are
            // the sources and Sun folders, and the relative output files written at the end.
            DirectoryInfo sobyti = new DirectoryInfo(Directory.GetCurrentDirectory() + "\\События");
            // aborted is set by every event-level failure just before the break that leaves the
            // event loop. Once it is set, the remaining events are skipped and the final sample
            // and changes files are not written, while log.txt still is.
            bool aborted = false;
            if (!sobyti.Exists)
            {
                // Without the folder no event runs, and the method goes straight to writing
                // log.txt.
                there_are_problems = true;
                log.Add("Не надена папка 'События'");
            }
            else
            {
                // Events are handled in the order GetFiles returns them, and the code applies no
                // sort. Events share only the forprove, changes and log lists.
                FileInfo[] event_files = sobyti.GetFiles();
                bool go = false;
                foreach (FileInfo item in event_files)
                {
                    char[] delimeter = { ' ' };
                    // File names are split on spaces with empty parts dropped, so a name made of
                    // the event word and "7.txt" gives exactly those two words.
                    string[] split = item.Name.Split(delimeter, StringSplitOptions.RemoveEmptyEntries);
                    // Only files whose first space-separated word is "Событие" are events. The
                    // second word must exist and hold the one- or two-digit event number.
                    if (split[0] != "Событие") continue;
                    // The event number is the first run of one or two digits in the second word.
                    // Example: a second word "7.txt" gives "7", and "123" gives "12". It appears
                    // in the velocities output path and in every forprove line.
                    Regex rgx_event = new Regex(@"\d{1,2}");
                    string event_number = rgx_event.Match(split[1]).ToString();

                    go = true;
                    string[] data;

                    // Reading_of_files fills data with the event file's lines. If it reports
                    // failure, its message is logged and the whole run stops at this event.
                    Servis.Reading_of_files(item.FullName, out data, out bsa_OK, out bsa_message);
                    if (!bsa_OK)
                    {
                        there_are_problems = true;
                        log.Add(string.Concat("Файл ", item.Name, " не был считан по следующей причине:"));
                        log.Add(bsa_message);
                        aborted = true;
                        // The break leaves the event loop at once, so events after a failing one
                        // are never read.
                        break;
                    }


                    // Each field keeps its default until a matching line is read. The checks after
                    // the line loop rely on these defaults to detect missing data.
                    string month_name = "";
                    List<string> fluers = new List<string>();
                    DateTime scintillation_datetime = new DateTime();
                    DateTime dst_datetime = new DateTime();
                    foreach (string s in data)
                    {
                        // The colon is a separator too, so a key written as "Dst:" still splits to
                        // "Dst". Example: "Scintillation: 15 03 12" gives the key, day 15, month
                        // 03 and year 12. A "Dst" line carries a fifth field, the hour in UT. A
                        // later line with the same key overwrites an earlier one.
                        char[] delimeters = { ' ', '\t', ':' };
                        string[] split1 = s.Split(delimeters, StringSplitOptions.RemoveEmptyEntries);
                        // Malformed or short lines are skipped silently. Missing fields show up
                        // only through the checks below.
                        try
                        {
                            int year = 0;
                            // month_name is the second word of its line. It is used verbatim in
                            // the day label, the day-record folder and the scintillation index
                            // folder, so its spelling must match those folder names.
                            if (split1[0] == "month_name") month_name = split1[1];
                            if (split1[0] == "Scintillation")
                            {
                                year = int.Parse(split1[3]);
                                // Two-digit years are taken as 20xx. Example: 12 becomes 2012.
                                if (year < 2000) year += 2000;
                                // Built from day, month and year only, so the time of day is
                                // midnight. The Sun-file date comparisons further on depend on
                                // that.
                                scintillation_datetime = new DateTime(year, int.Parse(split1[2]), int.Parse(split1[1]));
                            }
                            // Flare lines are kept whole and each is parsed later by the Fluer
                            // constructor. Every such line adds one flare column to the output
                            // tables.
                            if (split1[0] == "Fluer") fluers.Add(s);
                            if (split1[0] == "Dst")
                            {
                                year = int.Parse(split1[3]);
                                if (year < 2000) year += 2000;
                                // Only the hour is read for the Dst minimum, and minutes and
                                // seconds are set to zero.
                                dst_datetime = new DateTime(year, int.Parse(split1[2]), int.Parse(split1[1]), int.Parse(split1[4]), 0, 0);
                            }
                        }
                        catch { }
                    }
                    // The message is cleared first, so only the checks below decide whether the
                    // event is rejected.
                    bsa_message = "";
                    if (month_name == "") bsa_message = "Не прочитано имя месяца";
                    // A DateTime left at its default has Year 1, which marks the field as never
                    // read. The checks run in sequence, so only the last failing one sets the
                    // message.
                    if (scintillation_datetime.Year == 1) bsa_message = "Не прочитана дата всплеска мерцаний";
                    // At least one flare line is required, because the tables and statistics below
                    // are built per flare.
                    if (fluers.Count == 0) bsa_message = "Не найдена информация о вспышках";
                    if (dst_datetime.Year == 1) bsa_message = "Не прочитана дата падения Dst";
                    if (bsa_message != "")
                    {
                        // The rejection names the event file and carries only the message of the
                        // last failing check.
                        there_are_problems = true;
                        log.Add(string.Concat("При чтении события ", item.Name, " произошла ошибка: "));
                        log.Add(bsa_message);
                        aborted = true;
                        break;
                    }

                    // The day-record root folder depends only on the scintillation year. 2012 has
                    // its own folder, and every other year falls back to the default one.
                    string path_to_day = "E:\\2011_new\\";
                    if (scintillation_datetime.Year == 2012) path_to_day = "E:\\2012\\";

                    // Flares are built in file order, which fixes the order of the speed columns.
                    // The inner break stops flare parsing, and the check after the loop then
                    // leaves the event loop as well.
                    Fluer[] fluer = new Fluer[fluers.Count];
                    for (int i = 0; i < fluer.Length; i++)
                    {
                        fluer[i] = new Fluer(fluers[i], out bsa_OK);
                        if (!bsa_OK)
                        {
                            log.Add(string.Concat("При чтении события ", item.Name, " произошла ошибка: "));
                            log.Add(string.Concat("Не удалось сформировать вспышку по строке ", fluers[i]));
                            there_are_problems = true;
                            aborted = true;
                            break;
                        }
                    }
                    // Needed because the break above leaves only the flare loop.
                    if (aborted) break;

                    // Dst times are read in UT, and flare times and culminations are compared in
                    // Moscow time, so the Dst minimum is shifted by 4 hours before any
                    // subtraction.
                    DateTime dst_datetime_msk = dst_datetime.AddHours(4);
                    // day_for_read_from_file_Sun is the eve of the scintillation day. Here it is
                    // used only for the first number of the day label.
                    DateTime day_for_read_from_file_Sun = scintillation_datetime.AddDays(-1);
                    // Day label spans the eve and the observation day. Example: the 15th of a 2012
                    // month named "march" gives "14-15march 2012". Across a month boundary the
                    // first number comes from the previous month.
                    string current_day = string.Concat(day_for_read_from_file_Sun.Day.ToString("d2"), "-",
                                    scintillation_datetime.Day.ToString("d2"), month_name, " ", scintillation_datetime.Year);

                    changes.Add("");
                    changes.Add(string.Concat(current_day, ":"));
                    changes.Add("");


                    // The picture folder holds per-category subfolders whose own subfolder names
                    // are the sources to process. The velocities folder, keyed by event number and
                    // day label, receives every file written for this event. GetFullPath
                    // normalizes both paths.
                    string path_to_picture_for_maps = Path.GetFullPath(string.Concat(@"C:\pictures_for_maps\", current_day));
                    string velocities_path = Path.GetFullPath(string.Concat("C:\\velocities\\№", event_number, "\\", current_day));

                    // Fixed entry time of the beam pattern: 8 h 0 m 0 s sidereal.
                    double scintillation_input_time_h = 8;
                    double scintillation_input_time_m = 0;
                    double scintillation_input_time_s = 0;


                    // читаю файл солнца, определяю даты
                    string sources_file_path = string.Concat(Directory.GetCurrentDirectory()
                                     , "\\sources 2011-2012\\sources_", scintillation_datetime.Month.ToString("d2"), "_", scintillation_datetime.Year, ".txt");
                    // The catalogue file is chosen by month and year. Example: March 2012 reads
                    // "sources_03_2012.txt" from the sources folder.
                    string[] sources_file_lines;
                    // A missing catalogue stops the whole run, since no source of the event could
                    // be looked up.
                    Servis.Reading_of_files(sources_file_path, out sources_file_lines, out bsa_OK, out bsa_message);
                    if (!bsa_OK)
                    {
                        there_are_problems = true;
                        log.Add("При чтении файла sources.txt произошла ошибка:");
                        log.Add(bsa_message);
                        aborted = true;
                        break;
                    }

                    // Sun values are held in seconds, built from the h m s triples of the Sun
                    // file. The previous pair is for the scintillation day and the new pair is for
                    // the next day. Either pair is passed to Elongation_sec, depending on which
                    // day the culmination falls on.
                    double sun_previous_M_H = 0;
                    double sun_previous_M_M = 0;
                    double sun_new_M_H = 0;
                    double sun_new_M_M = 0;
                    string sun_file_path = string.Concat(Directory.GetCurrentDirectory()
                                    , "\\Sun 2011-2012\\Sun_", scintillation_datetime.Month.ToString("d2"), "_", scintillation_datetime.Year, ".txt");
                    string[] file_for_sun = new string[0];
                    Servis.Reading_of_files(sun_file_path, out file_for_sun, out bsa_OK, out bsa_message);
                    if (!bsa_OK)
                    {
                        there_are_problems = true;
                        log.Add("При чтении файла Sun.txt произошла ошибка:");
                        log.Add(bsa_message);
                        aborted = true;
                        break;
                    }
                    // Each flag turns true only when its own day's row parsed completely, all nine
                    // fields included, because it is set after the last parse.
                    bool previous_date_OK = false;
                    bool new_date_OK = false;

                    // Cleared because it still holds the read status; the loop sets it on the
                    // first line whose date parses.
                    bsa_OK = false;
                    foreach (string str in file_for_sun)
                    {
                        char[] separators = { ' ', '\t' };
                        string[] split_item = str.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                        // Lines with too few columns or non-numeric fields throw inside the try
                        // and are skipped. Headers and blank lines in the Sun file therefore need
                        // no special handling.
                        try
                        {
                            // Sun file columns: day, month, year, then two h m s triples. These
                            // are stored as seconds: h × 3600 + m × 60 + s.
                            DateTime date = new DateTime(int.Parse(split_item[2]), int.Parse(split_item[1]), int.Parse(split_item[0]));
                            bsa_OK = true;
                            // The same two-digit year rule as in the event file, applied after
                            // parsing. Example: year 12 becomes 2012.
                            if (date.Year < 2000) date = date.AddYears(2000);
                            // The first branch matches the scintillation day and the second the
                            // day after, so a single row can fill only one of the two pairs.
                            if (date == scintillation_datetime)
                            {
                                sun_previous_M_H = double.Parse(split_item[3]) * 3600 + double.Parse(split_item[4]) * 60 + double.Parse(split_item[5]);
                                sun_previous_M_M = double.Parse(split_item[6]) * 3600 + double.Parse(split_item[7]) * 60 + double.Parse(split_item[8]);
                                previous_date_OK = true;
                            }
                            if (date == scintillation_datetime.AddDays(1))
                            {
                                sun_new_M_H = double.Parse(split_item[3]) * 3600 + double.Parse(split_item[4]) * 60 + double.Parse(split_item[5]);
                                sun_new_M_M = double.Parse(split_item[6]) * 3600 + double.Parse(split_item[7]) * 60 + double.Parse(split_item[8]);
                                new_date_OK = true;
                            }
                            // Scanning stops once both days are found, so any later row with the
                            // same date is never read.
                            if (previous_date_OK && new_date_OK) { bsa_OK = true; break; }
                        }
                        catch { }
                    }

                    // bsa_OK here only means that at least one line parsed as a date. The two
                    // specific days are checked separately below.
                    if (!bsa_OK)
                    {
                        there_are_problems = true;
                        log.Add("Из файла Sun.txt не считано ни одной даты");
                        aborted = true;
                        break;
                    }
                    // Each missing day gets its own message naming that date, so the log shows
                    // which of the two rows the Sun file lacked.
                    if (!previous_date_OK)
                    {
                        there_are_problems = true;
                        log.Add(string.Concat("Дата ", scintillation_datetime.ToString(), "в файле Sun не найдена, или при чтении произошла ошибка"));
                        aborted = true;
                        break;
                    }
                    if (!new_date_OK)
                    {
                        there_are_problems = true;
                        log.Add(string.Concat("Дата ", scintillation_datetime.AddDays(1).ToString(), "в файле Sun не найдена, или при чтении произошла ошибка"));
                        aborted = true;
                        break;
                    }

                    // The scintillation index file sits in a folder named by month name and year.
                    // Its name carries day, month and two-digit year. Example: 15 March 2012 gives
                    // "comfortable_15 03 12.txt".
                    string twinkle_file_path = string.Concat("C:\\Source_pictures2\\", month_name, " ", scintillation_datetime.Year,
                                 "\\Исходные данные для человека (медианный фильтр 1.5 с)\\comfortable_",
                                 scintillation_datetime.Day.ToString("d2"), " ", scintillation_datetime.Month.ToString("d2"),
                                 " ", (scintillation_datetime.Year - 2000).ToString("d2"), ".txt");
                    string[] twinkles_for_split;
                    // Each line of this file starts with a source name and is searched per source
                    // further on.
                    Servis.Reading_of_files(twinkle_file_path, out twinkles_for_split, out bsa_OK, out bsa_message);
                    // A failure here also stops the run, although the file is needed only for the
                    // index tables.
                    if (!bsa_OK)
                    {
                        there_are_problems = true;
                        log.Add("Файл с изменениями индексов мерцаний не удалось считать по следующей причине:");
                        log.Add(bsa_message);
                        aborted = true;
                        break;
                    }

                    // Inserts a dot between the two month digits. Example: March 15, 2012 gives
                    // "surve" + "15" + "0.3" + "12" = "surve150.312".
                    string dm = scintillation_datetime.Month.ToString("d2")[0] + "." + scintillation_datetime.Month.ToString("d2")[1];
                    string data_currect_day = string.Concat("surve", scintillation_datetime.Day.ToString("d2"), dm,
                                                            (scintillation_datetime.Year - 2000).ToString());

                    // Current_day is built from the day-record folder plus the month name and the
                    // file name above. Its success is checked only after the declination status.
                    Current_day current_day_from_file = new Current_day(path_to_day + month_name + @"\" + data_currect_day);
                    // The declination status from the start of the method is checked per event. A
                    // failed declination read therefore stops the run at the first event that gets
                    // this far.
                    if (!declinations_OK)
                    {
                        there_are_problems = true;
                        log.Add("Склонения лучей не удалось считать по следующей причине:");
                        log.Add(declinations_message);
                        aborted = true;
                        break;
                    }
                    // When the day record fails, Log_clone supplies its own messages, which are
                    // copied into the log after a line naming the date.
                    if (!current_day_from_file.Day_is_successfully_read)
                    {
                        there_are_problems = true;
                        log.Add(string.Concat("Наблюдения за ", scintillation_datetime.ToLongDateString(), " не считаны по следующей причине:"));
                        foreach (string s in current_day_from_file.Log_clone) log.Add(s);
                        aborted = true;
                        break;
                    }
                    // Beam declinations are overwritten with the ideal BSA2 set whatever reader
                    // ran above.
                    current_day_from_file.real_beam_declinations = BSA_parameters.Ideal_beam_declinations_BSA2;

                    // soursestat lists the sources to process as name and category pairs, one per
                    // subfolder found. Folders that do not exist are skipped quietly, so an event
                    // with none of them yields no sources and is stopped after the source loop.
                    List<Source_characteristics> soursestat = new List<Source_characteristics>();


                    string characteristics = "Явные";
                    DirectoryInfo dr = new DirectoryInfo(string.Concat(path_to_picture_for_maps, "\\", characteristics));
                    DirectoryInfo[] dirs = null;
                    if (dr.Exists)
                    {
                        dirs = dr.GetDirectories();
                        // Each subfolder name is taken as the source name and must match a
                        // catalogue name exactly.
                        foreach (DirectoryInfo item_dirs in dirs) soursestat.Add(new Source_characteristics(item_dirs.Name, characteristics));
                    }

                    characteristics = "Из сомнительных в явные";
                    dr = new DirectoryInfo(string.Concat(path_to_picture_for_maps, "\\", characteristics));
                    if (dr.Exists)
                    {
                        dirs = dr.GetDirectories();
                        foreach (DirectoryInfo item_dirs in dirs) soursestat.Add(new Source_characteristics(item_dirs.Name, characteristics));
                    }

                    // This category is looked up one level deeper, under the folder of redrawn
                    // distorted records.
                    characteristics = "Из искаженных в явные";
                    dr = new DirectoryInfo(string.Concat(path_to_picture_for_maps, "\\Перерисованные искаженные\\", characteristics));
                    if (dr.Exists)
                    {
                        dirs = dr.GetDirectories();
                        foreach (DirectoryInfo item_dirs in dirs) soursestat.Add(new Source_characteristics(item_dirs.Name, characteristics));
                    }

                    characteristics = "Выделенные программой";
                    // Program-selected sources are added only when no category above already holds
                    // the same name. Sources from the other folders may repeat.
                    dr = new DirectoryInfo(string.Concat(path_to_picture_for_maps, "\\", characteristics, "\\Истинно"));
                    if (dr.Exists)
                    {
                        dirs = dr.GetDirectories();
                        foreach (DirectoryInfo item_dirs in dirs)
                        {
                            bool contains = false;
                            // The duplicate test compares names only, so a source already listed
                            // under an earlier category keeps that category.
                            for (int i = 0; i < soursestat.Count; i++)
                            {
                                if (soursestat[i].name == item_dirs.Name)
                                {
                                    contains = true;
                                    break;
                                }
                            }
                            if (!contains) soursestat.Add(new Source_characteristics(item_dirs.Name, characteristics));
                        }
                    }

                    // The folder of redrawn records with short interference reuses the two
                    // category labels used above, so its rows carry the same category text. These
                    // two lookups run after the program-selected one, so their names are not
                    // checked against it.
                    characteristics = "Явные";
                    dr = new DirectoryInfo(string.Concat(path_to_picture_for_maps, "\\С короткими помехами -перерисованные\\", characteristics));
                    if (dr.Exists)
                    {
                        dirs = dr.GetDirectories();
                        foreach (DirectoryInfo item_dirs in dirs) soursestat.Add(new Source_characteristics(item_dirs.Name, characteristics));
                    }

                    characteristics = "Из сомнительных в явные";
                    dr = new DirectoryInfo(string.Concat(path_to_picture_for_maps, "\\С короткими помехами -перерисованные\\", characteristics));
                    if (dr.Exists)
                    {
                        dirs = dr.GetDirectories();
                        foreach (DirectoryInfo item_dirs in dirs) soursestat.Add(new Source_characteristics(item_dirs.Name, characteristics));
                    }

                    // These header lines name the observation date, the Dst minimum and each flare
                    // with its own speed. They top both the before and the after tables.
                    List<string> stat_array_for_file = new List<string>();
                    stat_array_for_file.Add(string.Concat("Дата начала наблюдений: ", scintillation_datetime.ToLongDateString()));
                    stat_array_for_file.Add(string.Concat("Падение Dst: ", dst_datetime.ToLongDateString(), " ", dst_datetime.ToShortTimeString(), " UT"));
                    stat_array_for_file.Add("Выделены вспышки: ");
                    string velocities_informations_for_array = "";
                    for (int i = 0; i < fluer.Length; i++)
                    {
                        // Both times are in Moscow time. A flare after the Dst minimum gives a
                        // negative span and so a negative speed.
                        TimeSpan dtime = dst_datetime_msk.Subtract(fluer[i].Fluer_datetime_msk);
                        double distance_on_mether = dtime.TotalSeconds * 1000; //  расстояние между источником и точкой, где поймали вспышку
                        // Average speed from flare to Dst minimum. distance_on_mether is travel
                        // time in seconds times 1000, so 1.496e11 divided by it gives 1.496e8 km
                        // over the travel seconds, in km/s. Example: a travel time of 2 days
                        // (172800 s) gives about 866 km/s.
                        double velosity_mean_in_msk = 149600000000 / distance_on_mether;
                        fluer[i].average_velosity = velosity_mean_in_msk;
                        stat_array_for_file.Add(string.Concat(fluer[i].fluer_class, " ", fluer[i].Fluer_datetime_msk.ToLongDateString(), " ",
                                          fluer[i].Fluer_datetime_msk.ToShortTimeString(), " msk (время в пути ",
                                          dtime.Days, " суток ", dtime.Hours, " ч ", dtime.Minutes, " м ", dtime.Seconds,
                                          " c, средняя скорость ", Math.Round(velosity_mean_in_msk), " км/с)"));
                        // One header column per flare, in flare order, so the per-source flare
                        // speeds appended later line up under it.
                        velocities_informations_for_array = string.Concat(velocities_informations_for_array, "\tскорость по ", fluer[i].fluer_class);
                    }

                    stat_array_for_file.Add("");
                    List<double> velocities_outrunning_less_80_degrees_for_middle_from_middles = new List<double>();
                    List<double> velocities_outrunning_less_80_degrees = new List<double>();
                    // velocities_outrunning and time_of_outrunning each gain one entry for every
                    // source that culminated before the Dst minimum, so they stay the same length.
                    // The first gives the mean speed and the second the range of leads.
                    List<double> velocities_outrunning = new List<double>();
                    List<TimeSpan> time_of_outrunning = new List<TimeSpan>();
                    // Sentences for the short per-event report file.
                    List<string> stat_array_for_picture_for_population_of_cult = new List<string>();
                    List<string> stat_array_outrunning_for_picture = new List<string>();
                    List<string> stat_array_lagging_for_picture = new List<string>();
                    // Index table rows: stuff_arrays_all gets one row per processed source. The
                    // outrunning and lagging lists split the same rows by culmination before or
                    // after the Dst minimum.
                    List<string> stuff_arrays_outrunning = new List<string>();
                    List<string> stuff_arrays_lagging = new List<string>();
                    List<string> stuff_arrays_all = new List<string>();
                    // Raw catalogue lines of the sources used, saved sorted in
                    // choosed_sources.txt.
                    List<string> choosed_sources = new List<string>();
                    // Explanation lines, built for lagging sources only and saved sorted.
                    List<string> stuff_arrays_lagging_for_array_for_show = new List<string>();

                    // Every failure inside this loop logs and continues with the next source; none
                    // of them sets aborted.
                    foreach (Source_characteristics source in soursestat)
                    {
                        // there_is_change marks a lagging source. It routes the row to the lagging
                        // table and triggers the explanation line.
                        bool there_is_change = false;
                        // The dates are reset for each source because bsa_date is advanced to the
                        // entry time further on.
                        DateTime bsa_date = scintillation_datetime;
                        // bsa2_date is midnight of the day after the scintillation day. It marks
                        // the second day the culmination may fall on.
                        DateTime bsa2_date = bsa_date.AddDays(1);
                        bool spectrum_OK = true;
                        // The default workpiece is replaced on every line tried. After the loop it
                        // holds the matching source only when source_is_found is true.
                        Source.Source_workpiece source_workpiece = new Source.Source_workpiece();
                        bool source_is_found = false;
                        // The first parsable line with the matching name is used, and its raw text
                        // goes to choosed_sources.txt.
                        foreach (string s in sources_file_lines)
                        {
                            source_workpiece = new Source.Source_workpiece(s);
                            if (!source_workpiece.Workpiece_is_sucesfully_maked) continue;
                            // The comparison with == is exact and case-sensitive, so the folder
                            // name and the catalogue name must agree character for character.
                            if (source_workpiece.Name == source.name)
                            {
                                source_is_found = true;
                                choosed_sources.Add(s);
                                break;
                            }
                        }
                        // A source missing from the catalogue is logged and skipped, and it leaves
                        // no row in any table.
                        if (!source_is_found)
                        {
                            there_are_problems = true;
                            log.Add(string.Concat("При обработке данных за ", scintillation_datetime.ToLongDateString(), " возникла проблема:"));
                            log.Add(string.Concat("Источник ", source.name, " не был найден в файле sources.txt"));
                            log.Add("");
                            continue;
                        }

                        double r_ascension_change_seconds;
                        double declination_change_seconds;
                        // Right ascension goes in as seconds of time and declination as seconds of
                        // arc, both for epoch 1950, and both are carried to the observation year.
                        // The precessed right ascension is compared with sidereal seconds below,
                        // so it is used as seconds of time.
                        Astrometry.Precess(source_workpiece.A_h * 3600 + source_workpiece.A_m * 60 + source_workpiece.A_s,
                                           source_workpiece.D_degrees * 3600 + source_workpiece.D_min * 60 + source_workpiece.D_s,
                                           1950, bsa_date.Year, out r_ascension_change_seconds, out declination_change_seconds, out bsa_OK, out bsa_message);
                        // A failed precession skips this source only.
                        if (!bsa_OK)
                        {
                            there_are_problems = true;
                            log.Add(string.Concat("При вычислении координат источника ", source_workpiece.Name, " на ", bsa_date.Year, " г. произошла ошибка:"));
                            log.Add(bsa_message);
                            log.Add("Произведен переход к следующему источнику");
                            log.Add("");
                            continue;
                        }

                        double scintillation_m_h_degrees = 0;
                        double scintillation_m_m_degrees = 0;
                        double scintillation_m_s_degrees = 0;

                        bool there_is_warning;
                        double? additional_m_h_degrees;
                        double? additional_m_m_degrees;
                        double? additional_m_s_degrees;
                        // Converts the fixed sidereal entry time on bsa_date into Moscow solar
                        // time. The result comes back as hours, minutes and seconds, which are
                        // added to bsa_date further on.
                        Astrometry.Moscow_Solar_Time_From_Star_Time(bsa_date, scintillation_input_time_h, scintillation_input_time_m, scintillation_input_time_s,
                           out scintillation_m_h_degrees, out scintillation_m_m_degrees, out scintillation_m_s_degrees,
                          out there_is_warning, out additional_m_h_degrees, out additional_m_m_degrees, out additional_m_s_degrees, out bsa_OK, out bsa_message);
                        if (!bsa_OK)
                        {
                            there_are_problems = true;
                            log.Add(string.Concat("При попытке вычислить московское время в ", scintillation_input_time_h, " ", scintillation_input_time_m,
                                             " ", scintillation_input_time_s, " звездного времени ", bsa_date.Day, " ", bsa_date.Month, " ", bsa_date.Year, " произошла ошибка:"));
                            log.Add(bsa_message);
                            log.Add("Произведен переход к следующему источнику");
                            log.Add("");
                            continue;
                        }

                        // An ambiguity is only logged: the main value is used, the extra one is
                        // dropped, and the source is still processed.
                        if (there_is_warning)
                        {
                            there_are_problems = true;
                            log.Add(string.Concat("При попытке вычислить московское время в ", scintillation_input_time_h, " ", scintillation_input_time_m,
                                                  " ", scintillation_input_time_s, " звездного времени ", bsa_date.Day, " ", bsa_date.Month, " ", bsa_date.Year, " обнаружена неоднозначность, связанная с границей звездных суток"));
                            log.Add("Основным считается значение " + scintillation_m_h_degrees + " " + scintillation_m_m_degrees + " " + scintillation_m_s_degrees);
                            log.Add("Добавочное значение " + additional_m_h_degrees + " " + additional_m_m_degrees + " " + additional_m_s_degrees + " игнорируется");
                            log.Add("");
                        }

                        // With the fixed input of 8 h this is 28800 sidereal seconds.
                        double scintillation_input_time_sec = scintillation_input_time_h * 3600 + scintillation_input_time_m * 60 + scintillation_input_time_s;
                        // rotation_delta_seconds is how long after the entry moment, in sidereal
                        // seconds, the source reaches culmination. For a right ascension within
                        // one sidereal day it stays between 0 and under 86400.
                        double rotation_delta_seconds = 0;
                        // A source whose right ascension lies after the 8 h input time culminates
                        // within the same sidereal day. Its name is also recorded in the changes
                        // list.
                        if (r_ascension_change_seconds > scintillation_input_time_sec)
                        {
                            rotation_delta_seconds = r_ascension_change_seconds - scintillation_input_time_sec;
                            changes.Add(source_workpiece.Name);
                        }
                        // When the right ascension is before the input time, the source culminates
                        // on the next sidereal turn. Example: input 8 h (28800 s) and RA 5 h
                        // (18000 s) give 86400 − 28800 + 18000 = 75600 s. When the two are equal,
                        // neither branch runs and the delta stays 0.
                        if (r_ascension_change_seconds < scintillation_input_time_sec) rotation_delta_seconds = 86400 - scintillation_input_time_sec + r_ascension_change_seconds;
                        // Converts sidereal seconds to solar seconds by dividing by 1.0027379.
                        // Example: 3600 sidereal seconds become about 3590.2 solar seconds.
                        double rotation_delta_in_solar_seconds = rotation_delta_seconds / 1.0027379; // перевожу разницу во времени между источником и точкой входа диаграммы в более крупные солнечные секунды
                        // From here on bsa_date holds the Moscow time of the entry moment. Picture
                        // and file names use its date.
                        bsa_date = bsa_date.AddHours(scintillation_m_h_degrees);
                        bsa_date = bsa_date.AddMinutes(scintillation_m_m_degrees);
                        bsa_date = bsa_date.AddSeconds(scintillation_m_s_degrees);
                        // current_date is the culmination moment in Moscow time. Example: an entry
                        // moment of 20:00 on the 15th and a delta of 75600 sidereal seconds give
                        // about 75393.6 solar seconds (20 h 56 m 34 s). That puts the culmination
                        // near 16:56:34 on the 16th.
                        DateTime current_date = bsa_date.AddSeconds(rotation_delta_in_solar_seconds);

                        double sun_departure_M_H = 0;
                        double sun_departure_M_M = 0;
                        // The Sun coordinates are taken for whichever of the two observation days
                        // the culmination falls on. A culmination more than a day away skips the
                        // source.
                        if (current_date.Date == bsa_date.Date)
                        {
                            sun_departure_M_H = sun_previous_M_H;
                            sun_departure_M_M = sun_previous_M_M;
                        }
                        else
                            if (current_date.Date == bsa2_date.Date)
                            {
                                sun_departure_M_H = sun_new_M_H;
                                sun_departure_M_M = sun_new_M_M;
                            }
                            else
                            {
                                there_are_problems = true;
                                log.Add(string.Concat("При вычислении момента кульминации источника ", source_workpiece.Name, " произошла ошибка"));
                                log.Add(string.Concat("Расчетная дата кульминации ", current_date.ToString(), ", что отличается от даты начала наблюдений ",
                                                       bsa_date.Day, " ", bsa_date.Month, " ", bsa_date.Year, " более чем на сутки"));
                                // Such a source is skipped without a trailing blank log line.
                                continue;
                            }

                        // Elongation_sec returns the elongation in seconds of arc, using the
                        // precessed coordinates and the chosen day's Sun values. Dividing by 3600
                        // gives degrees.
                        double elongation_sec = Astrometry.Elongation_sec(r_ascension_change_seconds, declination_change_seconds,
                                                                                       sun_departure_M_H, sun_departure_M_M, out bsa_OK, out bsa_message);
                        double elongation_deg = elongation_sec / 3600;
                        // The status is checked after the division; on failure the value is never
                        // used.
                        if (!bsa_OK)
                        {
                            there_are_problems = true;
                            log.Add(string.Concat("При вычислении элонгации источника ", source_workpiece.Name,
                                                     " на ", current_date.ToString(), " произошла ошибка:"));
                            log.Add(bsa_message);
                            log.Add("");
                            continue;
                        }
                        // Converted to radians for Math.Sin and Math.Cos. Example: 30° gives about
                        // 0.5236 rad.
                        double elongation_rad = elongation_deg * Math.PI / 180;
                        double elongation_sinus = Math.Sin(elongation_rad);
                        // 1.496e8 km serves as the Sun–Earth distance for both path legs.
                        double sun_earth_distance_km = 149600000;
                        // The distance credited to the Earth-side path is 1.496e8 km × (1 − sin
                        // e), where e is the elongation. Example: e = 30° gives sin e = 0.5 and
                        // 7.48e7 km.
                        double distance_for_earth_scene = sun_earth_distance_km * (1 - elongation_sinus);

                        string note_for_hight_elongation = "";
                        // The "!" suffix on the rounded speed flags elongations strictly above
                        // 80°.
                        if (elongation_deg > 80) note_for_hight_elongation = "!";

                        
                        // Positive when the source culminated before the Dst minimum. This sign
                        // decides every before-or-after split below.
                        TimeSpan time_span_for_fluer_distance = dst_datetime_msk.Subtract(current_date);
                        double seconds_for_fluer_distance = time_span_for_fluer_distance.TotalSeconds;
                        // Speed from culmination to the Dst minimum in km/s. It turns negative
                        // when the source culminated after the minimum.
                        double velosity_middle_for_this_source_in_msk = distance_for_earth_scene / seconds_for_fluer_distance;

                        // Stays at the no-spectrum text when the cut or the spectrum step failed.
                        string spectrum_price = "нет спектра";

                        // A positive span means the source culminated before the Dst minimum. Only
                        // such sources get a signal cut, a spectrum, a picture and an entry in the
                        // outrunning lists.
                        if (time_span_for_fluer_distance.TotalSeconds > 0)
                        {
                            // These entries are added before the spectrum work, so a source whose
                            // cut fails still counts in the mean speed and the lead range.
                            velocities_outrunning.Add(velosity_middle_for_this_source_in_msk);
                            time_of_outrunning.Add(time_span_for_fluer_distance);
                            string spectrum_folder = "\\Кульминировавшие до падения Dst - спектры\\";
                            // The source is cut from the day record using its catalogue
                            // coordinates for epoch 1950, with convolution off. The cut's result
                            // and log are read through its properties.
                            Scintillating_source scintillating_source = new Scintillating_source(current_day_from_file,
                                       source_workpiece.A_h * 3600 + source_workpiece.A_m * 60 + source_workpiece.A_s,
                                       source_workpiece.D_degrees * 3600 + source_workpiece.D_min * 60 + source_workpiece.D_s,
                                       1950, Source.Svertka_regime.none, false);
                            // When the cut fails, spectrum_OK turns false, so the source gets no
                            // files and its spectrum column shows the no-spectrum text.
                            if (!scintillating_source.Source_is_cutted_from_general_band_set)
                            {
                                spectrum_OK = false;
                                there_are_problems = true;
                                log.Add(string.Concat("Источник ", source_workpiece.Name, " не вырезан из файла за ",
                                                      scintillation_datetime.ToLongDateString(), " по следующе причине:"));
                                foreach (string s in scintillating_source.Log_clone) log.Add(s);
                                log.Add("");
                            }
                            else
                            {
                                // The spectrum is computed only after a successful cut. Its
                                // failure is logged and blocks the files below.
                                scintillating_source.PowerSpectrum(Source.General_or_add_band_set.general_band_set, out bsa_OK, out bsa_message);
                                if (!bsa_OK)
                                {
                                    spectrum_OK = false;
                                    there_are_problems = true;
                                    log.Add(string.Concat("При вычислении спектра мощности источника ", source_workpiece.Name,
                                                          " по фалу c началом наблюдений ", scintillation_datetime.ToLongDateString(), " произошла ошибка: "));
                                    log.Add(bsa_message);
                                    log.Add("");
                                }
                            }
                            // The signal, spectrum and picture are written only for a source that was cut and
                            // whose spectrum was counted.
                            if (spectrum_OK)
                            {
                            // File names use the date of the entry moment, not the culmination,
                            // with a two-digit year. Example: source X on 15 March 2012 gives
                            // "X_15_03_12.JPG".
                            string picture_name = string.Concat(source_workpiece.Name, "_", bsa_date.Day.ToString("d2"), "_", bsa_date.Month.ToString("d2"),
                                                                "_", (bsa_date.Year - 2000).ToString("d2"), ".JPG");
                            string spectrum_path = string.Concat(velocities_path, spectrum_folder, "\\", source_workpiece.Name, "_spectrum");
                            string signal_path = string.Concat(velocities_path, "\\Кульминировавшие до падения Dst - исходный сигнал");
                            // CreateDirectory builds the whole path and does nothing when it
                            // already exists, so repeated sources and runs need no check.
                            Directory.CreateDirectory(spectrum_path);
                            Directory.CreateDirectory(signal_path);
                            // The signal file holds header lines describing the cut, then the raw
                            // samples. An existing file of the same name is overwritten.
                            StreamWriter signal_writer = new StreamWriter(string.Concat(signal_path, "\\", source_workpiece.Name, "_",
                                       bsa_date.Day.ToString("d2"), "_", bsa_date.Month.ToString("d2"), "_", (bsa_date.Year - 2000).ToString("d2"), "_signal.txt"));
                            // The first line pairs the name with the printable coordinates. The
                            // following lines record how the cut was made and where its
                            // culmination and zero points lie.
                            signal_writer.WriteLine(string.Concat(source_workpiece.Name, "    ", source_workpiece.Coordinates_for_print));
                            signal_writer.WriteLine(string.Concat("Исходный файл: ", current_day_from_file.file_name));
                            signal_writer.Write("Применялась ли свертка: ");
                            if (scintillating_source.svertka_was_applied) signal_writer.WriteLine("да"); else signal_writer.WriteLine("нет");
                            signal_writer.Write("Применялся ли медианный фильтр: ");
                            if (scintillating_source.median_filter_was_applied) signal_writer.WriteLine("да"); else signal_writer.WriteLine("нет");
                            signal_writer.WriteLine(string.Concat("Номер луча: ", scintillating_source.General_beam_number_BSA2));
                            signal_writer.WriteLine(string.Concat("Номер точки кульминации в вырезанной записи: ", scintillating_source.Culmination_number_in_cutting_record));
                            signal_writer.WriteLine(string.Concat("Номер точки кульминации в исходной записи: ", scintillating_source.Culmination_number_in_full_record));
                            signal_writer.WriteLine(string.Concat("Номер точки левого нуля в вырезанной записи: ", scintillating_source.Left_zero_number_in_cutting_record));
                            signal_writer.WriteLine(string.Concat("Номер точки правого нуля в вырезанной записи: ", scintillating_source.Right_zero_number_in_cutting_record));
                            signal_writer.WriteLine(string.Concat("Точек в чистой длине источника (425s / cos d): ", scintillating_source.purely_source_lenght_point));
                            signal_writer.WriteLine(string.Concat("Всего точек в записи: ", scintillating_source.Signal_lenght));
                            // Samples come from a copy of the signal in the general band set, one
                            // per line in record order.
                            foreach (double point in scintillating_source.Initial_signal_in_general_band_set_clone) signal_writer.WriteLine(point);
                            signal_writer.Close();

                            // Unlike the signal file, the spectrum file name ends with the
                            // four-digit year.
                            StreamWriter spectrum_writer = new StreamWriter(string.Concat(spectrum_path, "\\spectrum_", source_workpiece.Name, "_",
                                       bsa_date.Day.ToString("d2"), "_", bsa_date.Month.ToString("d2"), "_", bsa_date.Year, ".txt"));
                            double[] power_spectrum = scintillating_source.Power_spectrum_in_general_band_set_clone;
                            // period_mark counts in tenths and adds a third column only to the
                            // first ten rows.
                            double period_mark = 0.1;
                            // One row per spectrum bin, holding frequency and value tab-separated.
                            for (int i = 0; i < power_spectrum.Length; i++)
                            {
                                // Bin i maps to frequency (i + 1) × Hz_in_spectrum /
                                // point_quantity_in_power_spectrum, starting from the first
                                // nonzero bin.
                                double frequency = (i + 1) * scintillating_source.Hz_in_spectrum / scintillating_source.point_quantity_in_power_spectrum;
                                double spectrum_value = power_spectrum[i];
                                string value_string = spectrum_value.ToString("f4");
                                // Values above 10000 are written with three decimals instead of
                                // four.
                                if (spectrum_value / 10000 > 1) value_string = spectrum_value.ToString("f3");
                                string line = string.Concat(frequency.ToString("f4"), "\t", value_string);
                                // Ten additions of 0.1 give 0.9999999999999999, so the first ten
                                // rows carry a period mark (the last prints as 1.0000).
                                if (period_mark < 1) line = string.Concat(line, "\t", period_mark.ToString("f4"));
                                period_mark += 0.1;
                                // The first row also names the source and the date.
                                if (i == 0)
                                    line = string.Concat(line, "\t", source_workpiece.Name, "_", scintillation_datetime.Day.ToString("d2"), "_",
                                                         scintillation_datetime.Month.ToString("d2"), "_", scintillation_datetime.Year);
                                spectrum_writer.WriteLine(line);
                            }
                            spectrum_writer.Close();

                            // Picture problems are logged, yet the picture is still saved.
                            Scintillating_source.DrawPicture draw_picture = new Scintillating_source.DrawPicture();
                            bool there_are_picture_problems;
                            List<string> picture_problems;
                            Bitmap picture = draw_picture.Draw_Source_Picture(Scintillating_source.DrawPicture.Picture_height_regime.from_signal,
                                       Source.General_or_add_band_set.general_band_set, "", false, false, false, false, null, null,
                                       scintillation_datetime, scintillating_source, null, Scintillating_source.DrawPicture.Scint_index_in_picture.none,
                                       out there_are_picture_problems, out picture_problems);
                            if (there_are_picture_problems)
                            {
                                there_are_problems = true;
                                log.Add(string.Concat("При рисовании картинки источника ", source_workpiece.Name, ", вырезанного из файла за ",
                                                      scintillation_datetime.ToLongDateString(), ", возникли следующие проблемы:"));
                                foreach (string problem in picture_problems) log.Add(problem);
                                log.Add("");
                            }
                            // The picture goes into the source's spectrum folder as JPEG. The
                            // using block closes the stream, and the bitmap is disposed right
                            // after.
                            using (FileStream picture_file = new FileStream(string.Concat(spectrum_path, "\\", picture_name), FileMode.Create)) picture.Save(picture_file, System.Drawing.Imaging.ImageFormat.Jpeg);
                            picture.Dispose();
                            }
                        }
                        

                        // Speeds are rounded to the nearest 10 km/s for the tables. Example: 866.4
                        // becomes 870.
                        double rounded_velosity_middle_for_this_source_in_msk = Math.Round(velosity_middle_for_this_source_in_msk / 10) * 10;


                        // One rounded speed per flare is appended, tab first and in flare order,
                        // matching the flare columns in the header.
                        string velocities_informations_for_result_picture = "";
                        foreach (Fluer one_fluer in fluer)
                        {
                            // The flare-side path is the complement of the Earth-side one: 1.496e8
                            // km × sin e. At e = 30° this is 7.48e7 km, so the two legs always add
                            // up to 1.496e8 km.
                            double distance_for_fluer = sun_earth_distance_km * elongation_sinus;
                            // Flare-to-culmination span in Moscow time. Example: e = 30° gives
                            // 7.48e7 km, and a flare two days (172800 s) before culmination gives
                            // about 433 km/s.
                            TimeSpan time_span_fluer = current_date.Subtract(one_fluer.Fluer_datetime_msk);
                            double seconds_for_fluer = time_span_fluer.TotalSeconds;
                            double velosity_for_this_source_in_msk = distance_for_fluer / seconds_for_fluer;
                            // The sign test uses the source's culmination-to-Dst span, not the
                            // flare span. Only sources that culminated before the Dst minimum feed
                            // each flare's speed lists.
                            if (time_span_for_fluer_distance.TotalSeconds > 0)
                            {
                                // Each flare keeps its own lists, which are read only in the
                                // before block below.
                                one_fluer.velocities_outrunning.Add(velosity_for_this_source_in_msk);
                                // Elongations of 80° and above are kept out of the list used for
                                // the per-flare statistics. Exactly 80° is excluded here, yet it
                                // gets no "!" mark.
                                if (elongation_deg < 80)
                                    one_fluer.velocities_outrunning_less_80_degrees.Add(velosity_for_this_source_in_msk);
                            }

                            // Every flare gets a value here, including flares after the
                            // culmination, which give negative speeds.
                            double rounded_velosity_for_this_source_in_msk = Math.Round(velosity_for_this_source_in_msk / 10) * 10;
                            velocities_informations_for_result_picture = string.Concat(velocities_informations_for_result_picture, "\t", rounded_velosity_for_this_source_in_msk);
                        }
                        if (spectrum_OK)
                        {
                            // Multiplier printed for the spectrum column:
                            // sqrt(0.008482300164692442 × 1.496e8 × cos e) / 1.04. It is filled in
                            // only when the spectrum step did not fail. Sources without a spectrum
                            // attempt keep spectrum_OK true, so they get a number too.
                            double spectrum_multiplier = Math.Sqrt(0.008482300164692442 * sun_earth_distance_km * Math.Cos(elongation_rad)) / 1.04;
                            spectrum_price = spectrum_multiplier.ToString("f4");
                        }
                        // Row fields follow the header built after the loop: name, elongation with
                        // one decimal, spectrum multiplier, culmination date and time, rounded
                        // speed with its "!" mark, lead as days, hours, minutes and seconds, then
                        // the flare speeds and the category.
                        string information_for_picture = string.Concat(source_workpiece.Name, "\t", elongation_deg.ToString("f1"),
                               "\t", spectrum_price, "\t", current_date.ToShortDateString(), " ", current_date.ToLongTimeString(), "\t", rounded_velosity_middle_for_this_source_in_msk,
                               note_for_hight_elongation, "\t", time_span_for_fluer_distance.Days, " сут. ", time_span_for_fluer_distance.Hours, " ч. ",
                               time_span_for_fluer_distance.Minutes, " м ", time_span_for_fluer_distance.Seconds, " c ", velocities_informations_for_result_picture, "\t",
                               source.characteristics);


                        // ******************************************** ОПОЗДАВШИЕ
                        if (time_span_for_fluer_distance.TotalSeconds > 0)
                            stat_array_outrunning_for_picture.Add(information_for_picture);
                        else
                        {
                            // Sources that culminated at or after the Dst minimum are treated as
                            // lagging. Only these get the explanation lines and go to the lagging
                            // index table.
                            there_is_change = true;
                            stat_array_lagging_for_picture.Add(information_for_picture);
                        }

                        if (there_is_change)
                        {
                            // The precessed right ascension is split into hours, minutes and
                            // seconds. Each part is rounded to a whole number for the two-digit
                            // display below.
                            double alpha_h_exact, alpha_m_exact, alpha_s_exact;
                            Astrometry.Coordinate_reduction(r_ascension_change_seconds, out alpha_h_exact, out alpha_m_exact, out alpha_s_exact);
                            int alpha_h = (int)Math.Round(alpha_h_exact);
                            int alpha_m = (int)Math.Round(alpha_m_exact);
                            int alpha_s = (int)Math.Round(alpha_s_exact);

                            // The explanation line gives the name, the right ascension for the
                            // scintillation year, the culmination time, the Dst minimum in Moscow
                            // time, the zero or negative lead and the category.
                            stuff_arrays_lagging_for_array_for_show.Add(string.Concat(source_workpiece.Name, "\tальфа ", scintillation_datetime.Year, " ",
                                                  alpha_h.ToString("d2"), " ", alpha_m.ToString("d2"), " ", alpha_s.ToString("d2"), "   замерцал ", current_date.ToString(),
                                                  " msk \t минимум Dst ", dst_datetime_msk.ToLongDateString(), " ", dst_datetime_msk.ToShortTimeString()
                                                  , " msk\t упреждение ", time_span_for_fluer_distance.Days, " сут. ", time_span_for_fluer_distance.Hours,
                                                  " ч. ", time_span_for_fluer_distance.Minutes, " м ",
                                                  time_span_for_fluer_distance.Seconds, "\tкатегория:", source.characteristics));
                        }
                        

                        // находит строку времени мигающего с источником мигания
                        string scint_indexes_line = "";
                        foreach (string s in twinkles_for_split)
                        {
                            // Blank lines are skipped first, since splitting one would give no
                            // first token.
                            if (s == "") continue;
                            char[] separators = { ' ', '\t' };
                            string[] split_item = s.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                            // Matches on the first token only. If nothing matches, an empty string
                            // is still appended, so the table rows stay one per source.
                            if (split_item[0] == source_workpiece.Name)
                            {
                                scint_indexes_line = s;
                                break;
                            }
                        }
                        // A missing index row is logged, but the source stays in every other
                        // table.
                        if (scint_indexes_line == "")
                        {
                            there_are_problems = true;
                            log.Add(string.Concat("Источник ", source_workpiece.Name, " не найден в файле индексов мерцаний за ", scintillation_datetime.ToLongDateString()));
                            log.Add("");
                        }
                        // Empty rows for missing sources sort ahead of the named rows in every
                        // index table.
                        stuff_arrays_all.Add(scint_indexes_line);
                        if (there_is_change)
                            stuff_arrays_lagging.Add(scint_indexes_line);
                        else
                        {
                            stuff_arrays_outrunning.Add(scint_indexes_line);
                            // Only sources that culminated before the Dst minimum feed the sample
                            // pool.
                            forprove.Add(string.Concat(event_number, " ", current_day,
                                                      " ", source_workpiece.Name));
                        }
                        // ******************************************** ОПОЗДАВШИЕ
                    }

                    // An event with no processed source ends the whole run.
                    if (stat_array_outrunning_for_picture.Count == 0 && stat_array_lagging_for_picture.Count == 0)
                    {
                        there_are_problems = true;
                        log.Add(string.Concat("При обработке события ", item.Name, "произошла ошибка:"));
                        log.Add("Не обработано ни одного источника");
                        aborted = true;
                        break;
                    }

                    // One writer variable is reused for every output file of the event; each file
                    // is opened, filled and closed in turn.
                    StreamWriter culminated_before_Dst_writer = null;
                    // The header gains one column per flare from
                    // velocities_informations_for_array, so its columns match the rows built in
                    // the source loop.
                    string some_string_for_spark_stat = "Источник\tэлонг_град\tМножитель для f\tЗамерцал по msk\tскорость 'мерцания - Dst'\tупреждение" +
                                                          velocities_informations_for_array + "\tоткуда";
                    
                    // The before block writes its table and builds most of the report. It runs
                    // only when some source culminated before the Dst minimum.
                    if (stat_array_outrunning_for_picture.Count != 0)
                    {
                        #region // блок с явными статистиками для картинки

                        string[] stat_array_for_array = stat_array_outrunning_for_picture.ToArray();
                        // Rows are sorted as ordinal strings, so by source name first.
                        Array.Sort(stat_array_for_array);
                        Directory.CreateDirectory(string.Concat(velocities_path, "\\Кульминировавшие до падения Dst"));
                        // The before table starts with the event header lines, then a note on
                        // whether lagging sources exist, the column header and the sorted rows.
                        // The summary rows below follow them.
                        culminated_before_Dst_writer = new StreamWriter(string.Concat(velocities_path, "\\Кульминировавшие до падения Dst\\Кульминировавшие до падения Dst.txt"));

                        foreach (string s in stat_array_for_file) culminated_before_Dst_writer.WriteLine(s);
                        string some_string = "Все источники кульминировали до достижения минимума Dst-индексом";
                        if (stat_array_lagging_for_picture.Count != 0) some_string = "Здесь приведены только источники, кульминировавшие до достижения минимума Dst-индексом";
                        culminated_before_Dst_writer.WriteLine(some_string);
                        culminated_before_Dst_writer.WriteLine();
                        culminated_before_Dst_writer.WriteLine(some_string_for_spark_stat);
                        foreach (string s in stat_array_for_array) culminated_before_Dst_writer.WriteLine(s);

                        string std_d1 = "";
                        // Tab runs pad the summary rows so that the numbers land under the
                        // matching table columns.
                        for (int i = 0; i < 4; i++) std_d1 += "\t";
                        // Despite the label, this mean covers all outrunning sources, not only
                        // those under 80°.
                        double velocities_outrunning_mean = velocities_outrunning.Average();
                        // The mean is rounded to a whole km/s here but to the nearest 10 in the
                        // report.
                        some_string = string.Concat("Среднее (при e<80 гр.):", std_d1, Math.Round(velocities_outrunning_mean));
                        std_d1 = "";
                        for (int i = 0; i < 2; i++) std_d1 += "\t";
                        some_string += std_d1;
                        string deviations_row = "";
                        string deviations_list = "";
                        string percents_from_mean_list = "";
                        string differences_for_std_percents = "";
                        string maximums_row = "";
                        string maximums_list = "";
                        string velocities_list_in_event = "";
                        string mean_velocities_list = "";
                        string fluer_velocities_list = "";
                        string fluer_classes = "";
                        string velocities_differences_for_max_percents_list_in_event = "";
                        string percents_from_maximum_list = "";
                        // For each flare the loop extends two kinds of strings. Those named with
                        // row hold tab-separated cells for the table, and those named with list
                        // hold sentence parts joined by commas and "и".
                        for (int i = 0; i < fluer.Length; i++)
                        {
                            fluer_classes += fluer[i].fluer_class;
                            // Example: an average of 866.4 km/s prints as 870.
                            fluer_velocities_list = string.Concat(fluer_velocities_list, 10 * Math.Round(fluer[i].average_velosity / 10));
                            // Flare lists read "a, b и c": the last pair is joined by "и" and
                            // there is no trailing separator.
                            if (i == fluer.Length - 2)
                            {
                                fluer_classes += " и ";
                                fluer_velocities_list = string.Concat(fluer_velocities_list, " и ");
                            }
                            else
                                if (i != fluer.Length - 1)
                                {
                                    fluer_classes += ", ";
                                    fluer_velocities_list = string.Concat(fluer_velocities_list, ", ");
                                }

                            // Only outrunning sources under 80° feed these statistics. Their
                            // values are the flare-to-culmination speeds gathered in the source
                            // loop.
                            double[] deviation_one_fluer_velocities_array = fluer[i].velocities_outrunning_less_80_degrees.ToArray();
                            // A flare with no source under 80° gets NaN for its mean, maximum and
                            // standard deviation, as a single source gets NaN for the latter.
                            double deviation_mean = deviation_one_fluer_velocities_array.DefaultIfEmpty(double.NaN).Average(); // ср знач для скростей для событий, записанных в файл, и известных временем мигания
                            // Percent difference of the flare's own average speed from the mean
                            // source-based speed. Example: 900 against 810 gives 10%.
                            double percent_fluer_average_velocity_private_from_this_fluer_average_velocity_private = 100 * (fluer[i].average_velosity - deviation_mean) / fluer[i].average_velosity;
                            // Starting at NaN for an empty list keeps the deviation NaN. NaN
                            // carries through Math.Round and prints as NaN.
                            double deviations = deviation_one_fluer_velocities_array.Length == 0 ? double.NaN : 0; // пригодится для вычисления стандаотного для скоростей, соответствующей одной вспышке
                            foreach (double dd in fluer[i].velocities_outrunning_less_80_degrees) deviations += Math.Pow(dd - deviation_mean, 2);
                            // Sample standard deviation with an n − 1 divisor. With a single value
                            // the divisor is zero and the double result is NaN.
                            double velocity_deviation_for_this_fluer_separate = Math.Sqrt(deviations / (fluer[i].velocities_outrunning_less_80_degrees.Count - 1));
                            double deviation_maximum = deviation_one_fluer_velocities_array.DefaultIfEmpty(double.NaN).Max();
                            // Percent difference from the maximum. Example: an average of 900
                            // against a maximum of 990 gives −10%.
                            double percent_fluer_average_velocity_private_from_maxi = 100 * (fluer[i].average_velosity - deviation_maximum) / fluer[i].average_velosity;
                            // The same separator rule as for the flare classes, applied to the
                            // list strings.
                            string separator_in_string = ", ";
                            if (i == fluer.Length - 2) separator_in_string = " и ";
                            if (i == fluer.Length - 1) separator_in_string = "";

                            // Each cell gives the deviation rounded to 10 km/s and its share of
                            // the mean in percent. Example: 90 against a mean of 900 gives "90
                            // км/с (10%)".
                            deviations_row += 10 * Math.Round(velocity_deviation_for_this_fluer_separate / 10) + " км/с (" +
                                     Math.Round(100 * velocity_deviation_for_this_fluer_separate / deviation_mean) + "%)\t";
                            deviations_list += 10 * Math.Round(velocity_deviation_for_this_fluer_separate / 10) + " км/с (" +
                                     Math.Round(100 * velocity_deviation_for_this_fluer_separate / deviation_mean) + "%)" + separator_in_string;
                            velocities_list_in_event += 10 * Math.Round(deviation_mean / 10) + "\t";
                            mean_velocities_list += 10 * Math.Round(deviation_mean / 10) + separator_in_string;
                            differences_for_std_percents += Math.Round(percent_fluer_average_velocity_private_from_this_fluer_average_velocity_private) + "%\t";
                            percents_from_mean_list += Math.Round(percent_fluer_average_velocity_private_from_this_fluer_average_velocity_private) + "%" + separator_in_string;
                            maximums_row += 10 * Math.Round(deviation_maximum / 10) + "\t";
                            maximums_list += 10 * Math.Round(deviation_maximum / 10) + separator_in_string;
                            velocities_differences_for_max_percents_list_in_event += Math.Round(percent_fluer_average_velocity_private_from_maxi) + "%\t";
                            percents_from_maximum_list += Math.Round(percent_fluer_average_velocity_private_from_maxi) + "%" + separator_in_string;
                        }

                        // The mean row ends with each flare's mean source-based speed, one
                        // tab-separated cell per flare.
                        some_string += velocities_list_in_event + "\t";
                        culminated_before_Dst_writer.WriteLine(some_string);

                        std_d1 = "";
                        // Six tabs precede the per-flare cells in the remaining summary rows.
                        for (int i = 0; i < 6; i++) std_d1 += "\t";
                        some_string = "Стандартное отклонение" + std_d1 + deviations_row;
                        culminated_before_Dst_writer.WriteLine(some_string);
                        some_string = "Разница со скоростю 'рентген-Dst' в процентах от последней:";
                        some_string = string.Concat(some_string, std_d1, differences_for_std_percents);
                        culminated_before_Dst_writer.WriteLine(some_string);
                        some_string = "Максимум:" + std_d1 + maximums_row;
                        culminated_before_Dst_writer.WriteLine(some_string);
                        some_string = "Разница со скоростю 'рентген-Dst' в процентах от последней:" + std_d1 + velocities_differences_for_max_percents_list_in_event;
                        culminated_before_Dst_writer.WriteLine(some_string);
                        // Closed before the report lines are built; the lagging block reopens the
                        // variable on its own file.
                        culminated_before_Dst_writer.Close();

                        some_string = scintillation_datetime.ToLongDateString() + " найдено " + stat_array_outrunning_for_picture.Count + " явно замерцавших источников";
                        if (stat_array_lagging_for_picture.Count == 0) some_string += ". Все источники кульминировали до достижения минимума Dst-индексом.";
                        else some_string += ", кульминировавших до достижения минимума Dst-индексом.";
                        stat_array_for_picture_for_population_of_cult.Add(some_string);

                        // time_of_outrunning grows whenever a row joins the outrunning list, so it
                        // is non-empty here and Max and Min always have values.
                        TimeSpan[] time_of_outrunning_for_array = time_of_outrunning.ToArray();
                        // The largest lead is written first, as the "from" bound, and the smallest
                        // as the "to" bound.
                        TimeSpan max = time_of_outrunning_for_array.Max();
                        some_string = string.Concat(max.Days, " сут. ", max.Hours, " ч. ", max.Minutes, " м");
                        TimeSpan min = time_of_outrunning_for_array.Min();
                        string some_strings = string.Concat(min.Days, " сут. ", min.Hours, " ч. ", min.Minutes, " м.");
                        stat_array_for_picture_for_population_of_cult.Add("Упреждения составляют от " + some_string + " до " + some_strings);
                        stat_array_for_picture_for_population_of_cult.Add("Средние ('рентген-Dst') скорости по вспышкам " + fluer_classes + " составляют "
                                   + fluer_velocities_list + " км/с, соответственно.");
                        stat_array_for_picture_for_population_of_cult.Add("Скорости 'Рентген-мерцания' составляют в среднем " + mean_velocities_list + " км/с, соответственно.");
                        stat_array_for_picture_for_population_of_cult.Add("Стандартные отклонения " + deviations_list + ", соответственно.");
                        stat_array_for_picture_for_population_of_cult.Add("Разница с соответствующими скоростями 'рентген-Dst' в процентах от последних составляет "
                                   + percents_from_mean_list + ", соответственно.");
                        stat_array_for_picture_for_population_of_cult.Add("Максимальные (для элонгаций <80 градусов) скорости 'Рентген-мерцания' " + maximums_list + " км/с, соответственно.");
                        stat_array_for_picture_for_population_of_cult.Add("Разница с соответствующими скоростями 'рентген-Dst' в процентах от последних "
                                   + percents_from_maximum_list + ", соответственно.");
                        stat_array_for_picture_for_population_of_cult.Add("Скорость 'мерцания-Dst' (для элонгаций <80 градусов) в среднем "
                                        +  10 * Math.Round(velocities_outrunning_mean / 10) + " км/с.");
                        #endregion
                    }

                    // The after table has the same layout as the before table but no summary rows.
                    if (stat_array_lagging_for_picture.Count != 0)
                    {
                        #region // блок с опоздавшими до картинки
                        string[] stat_array_for_array = stat_array_lagging_for_picture.ToArray();
                        Directory.CreateDirectory(string.Concat(velocities_path, "\\Кульминировавшие после падения Dst"));
                        culminated_before_Dst_writer = new StreamWriter(string.Concat(velocities_path, "\\Кульминировавшие после падения Dst\\Кульминировавшие после падения Dst.txt"));
                        foreach (string s in stat_array_for_file) culminated_before_Dst_writer.WriteLine(s);
                        string some_string = "Все источники кульминировали после достижения минимума Dst-индексом";
                        // The note depends on whether any source culminated before the minimum.
                        if (stat_array_outrunning_for_picture.Count != 0)
                            some_string = "Здесь приведены только источники, кульминировавшие после достижения минимума Dst-индексом";
                        culminated_before_Dst_writer.WriteLine(some_string);
                        culminated_before_Dst_writer.WriteLine();
                        culminated_before_Dst_writer.WriteLine(some_string_for_spark_stat);
                        foreach (string s in stat_array_for_array) culminated_before_Dst_writer.WriteLine(s);
                        culminated_before_Dst_writer.Close();
                        // When every source lagged, this single line is the whole report.
                        if (stat_array_outrunning_for_picture.Count == 0)
                            stat_array_for_picture_for_population_of_cult.Add(string.Concat(scintillation_datetime.ToLongDateString(), " найдено ",
                                                stat_array_lagging_for_picture.Count, " явно замерцавших источников, но все они кульминировали после достижения минимума Dst-индексом."));
                        #endregion
                    }

                    // The report always has at least one line: the before block adds several, and
                    // otherwise the after block adds its single line.
                    culminated_before_Dst_writer = new StreamWriter(velocities_path + "\\Отчет.txt");
                    foreach (string s in stat_array_for_picture_for_population_of_cult) culminated_before_Dst_writer.WriteLine(s);
                    culminated_before_Dst_writer.Close(); 

                    // Catalogue lines are sorted as whole strings before saving.
                    culminated_before_Dst_writer = new StreamWriter(velocities_path + "\\choosed_sources.txt");
                    string[] choose_sources_for_save = choosed_sources.ToArray();
                    Array.Sort(choose_sources_for_save);
                    foreach (string s in choose_sources_for_save) culminated_before_Dst_writer.WriteLine(s);
                    culminated_before_Dst_writer.Close();

                    // The index table header is fixed text and is reused for the split tables
                    // below. Every row is a raw line from the scintillation index file.
                    culminated_before_Dst_writer = new StreamWriter(velocities_path + "\\csint_indexes_ration.txt");
                    string index_table_header = "Имя                     координаты 2011г. элонг_гр.      m/m_вч_спектр       m/m_вч_3с       m/m_вч_класс         m-m_вч_спектр             m-m_вч_3с             m-m_вч_класс";
                    culminated_before_Dst_writer.WriteLine(index_table_header);
                    string[] stuff_arrays_all_for_array = stuff_arrays_all.ToArray();
                    Array.Sort(stuff_arrays_all_for_array);
                    foreach (string s in stuff_arrays_all_for_array) culminated_before_Dst_writer.WriteLine(s);
                    culminated_before_Dst_writer.Close();

                    if (stat_array_outrunning_for_picture.Count != 0)
                    {
                        // This file goes into the folder created for the before table, which
                        // exists because the same condition created it above.
                        culminated_before_Dst_writer = new StreamWriter(string.Concat(velocities_path, "\\Кульминировавшие до падения Dst\\csint_indexes_ration_for_outrunning.txt"));
                        culminated_before_Dst_writer.WriteLine(index_table_header);
                        string[] stuff_arrays_outrunning_for_array = stuff_arrays_outrunning.ToArray();
                        Array.Sort(stuff_arrays_outrunning_for_array);
                        foreach (string s in stuff_arrays_outrunning_for_array) culminated_before_Dst_writer.WriteLine(s);
                        culminated_before_Dst_writer.Close();
                    }
                    // и опоздавшие
                    if (stat_array_lagging_for_picture.Count != 0)
                    {
                        // This file goes into the folder created for the after table under the
                        // same condition.
                        culminated_before_Dst_writer = new StreamWriter(string.Concat(velocities_path, "\\Кульминировавшие после падения Dst\\csint_indexes_ration_for_lagging.txt"));
                        culminated_before_Dst_writer.WriteLine(index_table_header);
                        string[] stuff_arrays_lagging_for_array = stuff_arrays_lagging.ToArray();
                        Array.Sort(stuff_arrays_lagging_for_array);
                        foreach (string s in stuff_arrays_lagging_for_array) culminated_before_Dst_writer.WriteLine(s);
                        culminated_before_Dst_writer.Close();

                        string[] show_lagging = stuff_arrays_lagging_for_array_for_show.ToArray();
                        Array.Sort(show_lagging);
                        culminated_before_Dst_writer = new StreamWriter(string.Concat(velocities_path, "\\Кульминировавшие после падения Dst\\Объяснительные от опоздавших.txt"));
                        foreach (string s in show_lagging) culminated_before_Dst_writer.WriteLine(s);
                        culminated_before_Dst_writer.Close();
                    }
                }

                // The sample file is written only when every event finished, and it is left empty
                // when no source culminated before the Dst minimum.
                if (!aborted)
                {
                    // A relative name creates or overwrites the file in the current directory.
                    StreamWriter prove_writer = new StreamWriter("sources_for_prove.txt");
                    Random rnd = new Random();
                    if (forprove.Count == 0) prove_writer.Close();
                    else
                    {
                        // Ten draws with replacement, so one line may appear more than once.
                        for (int i = 0; i < 10; i++)
                        {
                            // Next(Count) returns an index from 0 to Count − 1, so every pick is
                            // valid.
                            int f = rnd.Next(forprove.Count);
                            prove_writer.WriteLine(forprove[f]);
                        }
                        prove_writer.Close();

                        // The changes file is written only when some source was outrunning.
                        StreamWriter changes_writer = new StreamWriter("changes.txt");
                        // changes.txt holds the header, each event's day label and the names
                        // collected in the source loop, across all events.
                        foreach (string s in changes) changes_writer.WriteLine(s);
                        changes_writer.Close();
                    }
                }
            }
            // The log is written whether or not processing was aborted.
            StreamWriter log_writer = new StreamWriter("log.txt");
            // log.txt in the current directory is overwritten each run, with one message per line
            // in the order logged.
            foreach (string s in log) log_writer.WriteLine(s);
            log_writer.Close();
        } // конец метода
    }
}
