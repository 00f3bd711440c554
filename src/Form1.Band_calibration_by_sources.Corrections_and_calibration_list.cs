/*
 * Builds and looks up per-band calibration data for the radio telescope from text files kept
 * beside the executable. Correction_reading loads the correction table into one bucket per whole
 * degree of declination, each bucket sorted by declination. Correction_for_this_source returns the
 * band factor of the nearest entry and looks across a degree boundary when needed.
 * Calibration_list_by_bands_create uses these factors and Astrometry.Precess to spread catalogue
 * sources over bands and writes Calibration_list_by_bands.txt. Calibration_list_by_bands_reading
 * instead loads such a list from that file. Both fill the shared per-band array that
 * Calibration_sources_for_this_bands reads, so one of them must run first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        #region Блок калибровки радиотелескопа по источникам.

        #region Наиболее общие функции и методы для работы с поправками.
        internal partial class Band_calibration_by_sources
        {
            /// <summary>
            /// Sources with flux in janskys below this value are never used for calibration: create
            /// skips them band by band, and reading rejects the whole file.
            /// </summary>
            private const double min_observation_flux_Jan = 3;
            /// <summary>
            /// Within this many arcseconds of a whole-degree boundary, the nearest-entry search
            /// also checks the neighbouring degree bucket.
            /// </summary>
            private const double step_d_sec = 60;
            /// <summary>
            /// With degrees from -89 to +89 there are 179 buckets, and a degree value d goes to
            /// index d + 89.
            /// </summary>
            private const int min_degree_quantity = -89;
            private const int max_degree_quantity = +89;

            /// <summary>
            /// Holds one array per degree bucket, each sorted by ascending declination; it stays
            /// null until Correction_reading runs.
            /// </summary>
            private static Correction_string[][] All_corrections;
            /// <summary>
            /// Indexed by band index, with one slot for each of BSA_parameters.full_band_quantity
            /// bands.
            /// </summary>
            private static Calibration_list_by_bands_item[] Calibration_list_by_bands;

            internal static void Correction_reading(out bool input_is_correct, out string mistake_information)
            {
                // Создаёт коллекцию поправок, разделенных по склонениям.
                string correction_file_name = "corrections_short_data";
                // The long-data setting selects a separate correction file; any other data type
                // uses the short one.
                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.long_data) correction_file_name = "corrections_long_data";

                string[] correction_file;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\" + correction_file_name, out correction_file, out input_is_correct, out mistake_information);
                // If the file cannot be read, the method returns before All_corrections is
                // touched, so an earlier table stays in place.
                if (!input_is_correct) return;

                // Records are grouped by their whole-degree value, e.g. degrees = -12 goes to
                // bucket -12 + 89 = 77.
                var corrections = new List<Correction_string>[max_degree_quantity - min_degree_quantity + 1];
                for (int i = 0; i < corrections.Length; i++)
                    corrections[i] = new List<Correction_string>();

                foreach (string source_string in correction_file)
                {
                    bool string_is_correct;
                    Correction_string str = new Correction_string(source_string, out string_is_correct);
                    // Lines that do not form a valid record are skipped silently.
                    if (!string_is_correct)
                    {
                        continue;
                    }

                    int current_degrees = str.degrees - min_degree_quantity;
                    corrections[current_degrees].Add(str);
                }

                All_corrections = new Correction_string[corrections.Length][];
                for (int i = 0; i < All_corrections.Length; i++)
                {
                    All_corrections[i] = corrections[i].ToArray();
                    var current_declinations = new double[All_corrections[i].Length];
                    for (int j = 0; j < current_declinations.Length; j++)
                    {
                        current_declinations[j] = All_corrections[i][j].declination_current_yer_sec;
                    }
                    // The declination keys are sorted together with the records, which puts each
                    // bucket in ascending order; the binary search in Correction_for_this_source
                    // relies on this.
                    Array.Sort(current_declinations, All_corrections[i]);
                }
            }

            internal static double Correction_for_this_source(double d_current_year_sec, int band_number)
            {
                // Находит поправку ближайшей по склонению записи для заданной полосы.
                int current_degrees = (int)(d_current_year_sec / 3600);

                // The cast truncates toward zero, so -30.5 degrees (-109800 s) falls in bucket
                // -30, not -31.
                int j = current_degrees - min_degree_quantity;
                int k = 0;
                // The index named left stays on entries above the target and right on entries at
                // or below it, and the loop narrows them until they are adjacent.
                int middle = All_corrections[j].Length / 2;
                int right = 0;
                int left = All_corrections[j].Length - 1;
                while (left - right > 1)
                {
                    if (All_corrections[j][middle].declination_current_yer_sec > d_current_year_sec) left = middle;
                    else right = middle;
                    middle = right + (left - right) / 2;
                }

                // Worked case: with declinations 100, 160 and 220 s and a target of 170 s, the
                // search ends with right = 1 and left = 2. Then diff1 = 50 and diff2 = 10, so
                // entry 160 is chosen.
                double diff1 = All_corrections[j][left].declination_current_yer_sec - d_current_year_sec;
                double diff2 = d_current_year_sec - All_corrections[j][right].declination_current_yer_sec;

                // On a tie the higher entry wins.
                if (diff1 > diff2) k = right;
                else k = left;

                // Near the upper degree boundary the first entry of the next bucket is compared
                // and taken if it is closer; for example, 111570 s is 30 s below 31 degrees. The
                // top bucket and an empty next bucket are left out.
                if ((current_degrees + 1) * 3600 - d_current_year_sec < step_d_sec && current_degrees < max_degree_quantity && All_corrections[j + 1].Length != 0)
                {
                    double diff3 = Math.Abs(All_corrections[j][k].declination_current_yer_sec - d_current_year_sec);
                    double diff4 = Math.Abs(All_corrections[j + 1][0].declination_current_yer_sec - d_current_year_sec);

                    if (diff3 > diff4)
                    {
                        j++; k = 0;
                    }
                }

                else
                    if (d_current_year_sec - current_degrees * 3600 < step_d_sec && current_degrees > min_degree_quantity && All_corrections[j - 1].Length != 0)
                    {
                        // Near the lower boundary the last entry of the previous bucket is
                        // compared in the same way.
                        double diff3 = Math.Abs(All_corrections[j][k].declination_current_yer_sec - d_current_year_sec);
                        double diff4 = Math.Abs(All_corrections[j - 1][All_corrections[j - 1].Length - 1].declination_current_yer_sec - d_current_year_sec);
                        if (diff3 > diff4)
                        {
                            j--; k = All_corrections[j].Length - 1;
                        }
                    }




                // The band number selects the factor within the chosen record.
                return All_corrections[j][k].Return_correction_by_band_number(band_number);
            }

            internal static void Correction_debug(out bool input_is_correct, out string mistake_information)
            {
                // Записывает в файл поправки по полосам для склонений из файла поправок.
                string correction_file_name = "corrections_short_data";
                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.long_data) correction_file_name = "corrections_long_data";

                string[] correction_file;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\" + correction_file_name, out correction_file, out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    mistake_information = "Ошибка чтения поправок: " + mistake_information;
                    return;
                }
                // The first line of the correction file is copied to the output as its title.
                string title = correction_file[0];
                List<double> declinations_degrees = new List<double>();

                string str;

                foreach (string s in correction_file)
                {
                    str = s;
                    // Lines whose first token is not a number are dropped by the empty catch, so
                    // the title and any text lines produce no output row. The number is read with
                    // '.' whatever the system culture is, as Correction_string reads it.
                    if (str == "") continue;

                    var ps = new char[] { ' ', '\t' };
                    string[] split_str = str.Split(ps, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        declinations_degrees.Add(double.Parse(split_str[0], CultureInfo.InvariantCulture));
                    }
                    catch { }
                }

                // An existing correction_result.txt is overwritten.
                StreamWriter result_file = new StreamWriter(Settings.way_to_exe_file_directory + "\\correction_result.txt");
                result_file.WriteLine(title);

                // Correction_reading loads the same file into All_corrections, which the lookups
                // below need.
                Correction_reading(out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    mistake_information = "Ошибка чтения поправок: " + mistake_information;
                    result_file.Close();
                    return;
                }
                foreach (double declination_degrees in declinations_degrees)
                {
                    // Each row holds the declination in degrees with three decimals, then one
                    // factor per band with four decimals. The degrees are multiplied by 3600
                    // because the lookup works in arcseconds.
                    str = declination_degrees.ToString("f3");
                    for (int i = 1; i <= BSA_parameters.band_quantity_in_one_beam; i++) str += "  " + Correction_for_this_source(declination_degrees * 3600, i).ToString("f4");

                    result_file.WriteLine(str);
                }
                result_file.Close();
            }
            #endregion

            #region Функции для калибровки по полосам в рамках конкретной даты.
            internal static void Calibration_list_by_bands_reading(out bool input_is_correct, out List<string> log)
            {
                // Problems are reported as lines in log rather than as a single message.
                input_is_correct = true;
                log = new List<string>(); string mistake_information = "";
                string[] calibration_list_file; BSA_parameters.BSA3_band current_band;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\Calibration_list_by_bands.txt", out calibration_list_file, out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    log.Add("При попытке прочитать файл Calibration_list_by_bands.txt произошла ошибка:");
                    log.Add(mistake_information); return;
                }

                // Both per-band arrays are replaced before parsing, and Jan_in_ADC_per_band starts
                // as all nulls, so values from an earlier load are dropped even if this read stops
                // early.
                Calibration_list_by_bands = new Calibration_list_by_bands_item[BSA_parameters.full_band_quantity];
                Jan_in_ADC_per_band = new double?[BSA_parameters.full_band_quantity];

                // A band header must contain all four tokens, e.g. "Registrator: 1 modul: 3 beam:
                // 12 band: 4". Each number has one or two digits, and the token names are
                // case-sensitive.
                Regex register_regex = new Regex(@"Registrator\s*:\s*\d{1,2}");
                Regex modul_regex = new Regex(@"modul\s*:\s*\d{1,2}");
                Regex beam_regex = new Regex(@"beam\s*:\s*\d{1,2}");
                Regex band_regex = new Regex(@"band\s*:\s*\d{1,2}");
                Regex number_regex = new Regex(@"\d{1,2}");


                int register_number, modul_number, beam_number, number_in_beam;
                current_band = new BSA_parameters.BSA3_band();
                List<Source.Source_workpiece> current_sources = new List<Source.Source_workpiece>();

                Match register_match, modul_match, beam_match, band_match; string str_match; Match match;

                foreach (string str in calibration_list_file)
                {
                    register_match = register_regex.Match(str);
                    modul_match = modul_regex.Match(str);
                    beam_match = beam_regex.Match(str);
                    band_match = band_regex.Match(str);
                    // Any one token marks the line as a header, and a header that lacks any of the
                    // four stops the read.
                    if (register_match.Success || modul_match.Success || beam_match.Success || band_match.Success)
                    {
                        if (!register_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер регистратора.");
                            return;
                        }
                        str_match = register_match.ToString();
                        match = number_regex.Match(str_match);
                        // number_regex takes the first digit run of the matched token, so "beam :
                        // 12" yields 12.
                        register_number = int.Parse(match.ToString());

                        if (!modul_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер модуля.");
                            return;
                        }
                        str_match = modul_match.ToString();
                        match = number_regex.Match(str_match);
                        modul_number = int.Parse(match.ToString());

                        if (!beam_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер луча.");
                            return;
                        }
                        str_match = beam_match.ToString();
                        match = number_regex.Match(str_match);
                        beam_number = int.Parse(match.ToString());

                        if (!band_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер полосы.");
                            return;
                        }
                        str_match = band_match.ToString();
                        match = number_regex.Match(str_match);
                        number_in_beam = int.Parse(match.ToString());

                        // Module number 0 marks the unformed starting band, so nothing is stored
                        // before the first header. After that, the sources gathered since the
                        // previous header are stored under that band's index.
                        if (current_band.modul_number != 0)
                            Calibration_list_by_bands[current_band.index] = new Calibration_list_by_bands_item(current_band, current_sources);
                        // A new list is started so that each band keeps its own source list.
                        current_sources = new List<Source.Source_workpiece>();

                        current_band = BSA_parameters.BSA3_band_return(register_number, modul_number, beam_number, number_in_beam, out input_is_correct, out mistake_information);
                        if (!input_is_correct)
                        {
                            log.Add("Не удалось сформировать полосу по следующему описанию:");
                            log.Add(str);
                            log.Add(mistake_information);
                            return;
                        }
                        continue;
                    }

                    // Every line that is not a header is tried as a source, and lines that do not
                    // parse are skipped.
                    Source.Source_workpiece current_source = new Source.Source_workpiece(str);
                    if (!current_source.Workpiece_is_sucesfully_maked) continue;
                    // Sources listed in this file must already carry an effective flux of at least
                    // 3 Jy; otherwise the whole read fails.
                    if (current_source.flux < min_observation_flux_Jan)
                    {
                        input_is_correct = false;
                        log.Add("Ошибка в обработке строки");
                        log.Add(str);
                        log.Add("Поток равен " + current_source.flux + " Ян, но для калибровки не могут использоваться источники с эффективным потоком меньше " + min_observation_flux_Jan + " Ян.");
                        return;
                    }
                    current_sources.Add(current_source);
                }
                // The last band in the file is stored after the loop, because no later header
                // triggers its storing.
                Calibration_list_by_bands[current_band.index] = new Calibration_list_by_bands_item(current_band, current_sources);

                // Every band index must have been filled from the file; the first one still
                // holding module number 0 is reported by its inscription.
                for (int i = 0; i < Calibration_list_by_bands.Length; i++)
                    if (Calibration_list_by_bands[i].band.modul_number == 0)
                    {
                        log.Add("В файле не удалось найти следующую полосу: ");
                        current_band = BSA_parameters.BSA3_band_return(i, out input_is_correct, out mistake_information);
                        log.Add(current_band.inscription);
                        input_is_correct = false;
                        return;
                    }
            }

            internal static void Calibration_list_by_bands_create(
                int current_year,
               out bool input_is_correct, out List<string> log)
            {
                // Создает список источников по полосам для калибровки. Записывает список источников по полосам для калибровки в файл.
                input_is_correct = true;
                log = new List<string>();
                string mistake_information;

                // The correction table is loaded only if no earlier call has loaded it.
                if (All_corrections == null)
                {
                    Correction_reading(out input_is_correct, out mistake_information);
                    if (!input_is_correct)
                    {
                        log.Add("При попытке считать поправки из файла произошла ошибка:");
                        log.Add(mistake_information);
                        return;
                    }
                }

                // Every band first gets an empty list. Sources can then be added by band index in
                // any order, and bands without sources still appear in the output.
                Calibration_list_by_bands = new Calibration_list_by_bands_item[BSA_parameters.full_band_quantity];
                Jan_in_ADC_per_band = new double?[BSA_parameters.full_band_quantity];
                for (int i = 0; i < BSA_parameters.full_band_quantity; i++)
                {
                    BSA_parameters.BSA3_band current_band = BSA_parameters.BSA3_band_return(i, out input_is_correct, out mistake_information);

                    if (!input_is_correct)
                    {
                        log.Add("Не удалось найти полосу с индексом " + i); log.Add(mistake_information);
                        return;
                    }

                    Calibration_list_by_bands[i] = new Calibration_list_by_bands_item(current_band, new List<Source.Source_workpiece>());
                }

                string[] text;
                // Calibration_list.txt is the catalogue input, and only its lines that carry a
                // "BSA: flux" token are used.
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\Calibration_list.txt", out text, out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    log.Add("Не удалось прочитать файл Calibration_list.txt");
                    log.Add(mistake_information);
                    return;
                }
                else
                {
                    bool some_source_can_be_calibrate = false;
                    foreach (string str in text)
                    {
                        Regex regex = new Regex(@"BSA\s*:\s*\d+\.?\d*");
                        Match match = regex.Match(str);
                        if (!match.Success) continue;

                        // Splitting on ':' leaves the number in split[1] with any leading spaces,
                        // which double.Parse accepts; the provider fixes the decimal separator to
                        // '.'.
                        string[] split = match.ToString().Split(':');
                        var provider = new CultureInfo("en-US", false).NumberFormat;
                        provider.NumberDecimalSeparator = ".";
                        double catalog_flux_Jan = double.Parse(split[1], provider);

                        Source.Source_workpiece current_source = new Source.Source_workpiece(str);
                        if (!current_source.Workpiece_is_sucesfully_maked) continue;

                        double a_current_year, d_current_year;
                        // Coordinates are passed in seconds (time for RA, arc for declination).
                        // For example, 5h 34m 32s gives 5*3600 + 34*60 + 32 = 20072.
                        Astrometry.Precess(
                            current_source.A_h * 3600 + current_source.A_m * 60 + current_source.A_s,
                            current_source.D_degrees * 3600 + current_source.D_min * 60 + current_source.D_s,
                            Settings.coordinate_year, current_year, out a_current_year, out d_current_year, out input_is_correct, out mistake_information);

                        // A source whose precession fails is logged and skipped, and the flag is
                        // reset so that it does not fail the whole run.
                        if (!input_is_correct)
                        {
                            log.Add("При попытке пересчитать склонение источника " + current_source.Name + " на " + current_year + " г. произошла ошибка:");
                            log.Add(mistake_information);
                            input_is_correct = true;
                            continue;
                        }

                        // Each in-beam band number from 1 to band_quantity_in_one_beam is handled
                        // separately, so one source can be assigned to several bands.
                        for (int i = 1; i <= BSA_parameters.band_quantity_in_one_beam; i++)
                        {
                            // Effective flux is the catalogue flux times the band factor at the
                            // precessed declination. For example, 10 Jy with a factor of 0.5 gives
                            // 5 Jy and is kept, while a factor of 0.25 gives 2.5 Jy and is
                            // skipped.
                            double current_flux_Jan = catalog_flux_Jan * Correction_for_this_source(d_current_year, i);
                            if (current_flux_Jan < min_observation_flux_Jan) continue;
                            current_source.flux = current_flux_Jan;

                            // Among the bands with this in-beam number, the one nearest the
                            // declination receives the source.
                            BSA_parameters.Nearest_bands_had_this_number(d_current_year, i,
                                out BSA_parameters.BSA3_band current_band, out input_is_correct, out mistake_information);
                            if (!input_is_correct)
                            {
                                log.Add("При попытке найти полосу, ближайшую к склонению " + Astrometry.Coordinate_for_print(d_current_year) + " произошла ошибка:");
                                log.Add(mistake_information); input_is_correct = true;
                                continue;
                            }
                            Calibration_list_by_bands[current_band.index].sources.Add(current_source);
                            some_source_can_be_calibrate = true;
                        }
                    }
                    // The run fails if no source reached any band, and in that case the output
                    // file is not touched.
                    if (!some_source_can_be_calibrate)
                    {
                        input_is_correct = false;
                        log.Add("Не было найдено ни одного пригодного для калибровки источника.");
                        return;
                    }

                    // The old file is deleted before a new one is opened; if either step throws,
                    // the run fails and the path is logged.
                    StreamWriter result_file = null;
                    string path = Settings.way_to_exe_file_directory + "\\Calibration_list_by_bands.txt";
                    try
                    {
                        File.Delete(path);
                        result_file = new StreamWriter(path);
                    }
                    catch
                    {
                        input_is_correct = false;
                        log.Add("Не удалось создать файл по адресу " + path);
                        return;
                    }

                    result_file.WriteLine("В этом файле для каждой полосы диаграммы направленности указан список источников, по которым она калибруется.");
                    result_file.WriteLine("Указывается имя источника, координаты на " + current_year + " г. и эффективный поток в Янских.");

                    result_file.WriteLine("Эффективный поток рассчитывается следующим образом.");
                    result_file.WriteLine("Из файла Calibration_list.txt берется поток в Янских на частоте БСА, рассчитанный по данным каталогов.");
                    result_file.WriteLine("Определяется ближайшая к нему полоса, имеющая в своем луче номер 1, затем ближайшая к нему полоса, имеющая в своем луче номер 2,");
                    result_file.WriteLine("и так до номера " + BSA_parameters.band_quantity_in_one_beam + ".");
                    result_file.WriteLine("Поток умножается на поправку, зависящую от полосы, и результат умножения - эффективный поток в данной полосе.");

                    result_file.WriteLine("Источники с эффективным потоком <" + min_observation_flux_Jan + " Ян не приводятся, т.к. по ним нельзя калиброваться.");
                    // Bands are written in index order, each as its inscription, then its sources,
                    // then a blank line.
                    for (int i = 0; i < Calibration_list_by_bands.Length; i++)
                    {
                        result_file.WriteLine(Calibration_list_by_bands[i].band.inscription);
                        for (int j = 0; j < Calibration_list_by_bands[i].sources.Count; j++)
                            result_file.WriteLine(Calibration_list_by_bands[i].sources[j].Inscription);
                        result_file.WriteLine();
                    }
                    result_file.Close();
                }
            }

            internal static List<Source.Source_workpiece> Calibration_sources_for_this_bands(BSA_parameters.BSA3_band band, out bool input_is_correct, out string mistake_information)
            {
                input_is_correct = true; mistake_information = "";
                // A band with module number 0 is treated as unformed and gets a null result.
                if (band.modul_number == 0)
                {
                    input_is_correct = false;
                    mistake_information = "Методу передана несформированная полоса.";
                    return null;
                }

                // The stored list itself is returned, so a calibration list must first have been
                // built or read.
                return Calibration_list_by_bands[band.index].sources;
            }
            #endregion
        }
        #endregion
    }
}
