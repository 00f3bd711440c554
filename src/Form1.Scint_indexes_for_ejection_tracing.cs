/*
 * Walks every date from the first to the last observation date, cuts each source of the month's
 * source list out of that day's survey data, and computes its scintillation indices through
 * Source_processing. It then compares those indices with the ones the same source had on the
 * previous processed day. Day comparison tables go into a month folder under the result directory.
 * Per-source lines gather in About_source_data and are written to per-month source files when a
 * month ends or the last date is reached. A source list is read from sources_MM_YYYY.txt at the
 * first date and at each month start, and each month's first day is visited twice: once to close
 * the old month, once to open the new one. Problems with single days or sources only go to the
 * log; a missing list folder or a failed beam-declination read stops the run with completed set to
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the whole date range in one call. completed turns false only when the method stops
        /// early; per-day and per-source problems are only appended to log. sun_djuring_year
        /// supplies the Sun's coordinates for each date.
        /// </summary>
        private void Scint_indexes_for_ejection_tracing_3(Form1.Sun_djuring_year sun_djuring_year, out bool completed, out System.Collections.Generic.List<string> log)
        {
            completed = true;

            log = new System.Collections.Generic.List<string>();

            // Reused to copy the internal log of a failed day or source into log.
            string[] Log_clone2 = null;

            // Source lists are looked for in a fixed subfolder beside the executable, one file per
            // month and year.
            string way_to_source_lists = Settings.way_to_exe_file_directory + "\\sources_for_CME_tracing";

            // Without this folder no month can get a source list, so the user is told, the form is
            // closed and the method returns with completed false.
            if (!System.IO.Directory.Exists(way_to_source_lists))
            {
                MessageBox.Show("В той же директории, что исполняемый файл программы, должна находиться папка sources_for_CME_tracing, содержащая списки источников для отслеживания СМЕ");
                this.Close();
                completed = false;
                log.Add("Не найдена папка " + way_to_source_lists);
                return;
            }

            string[] source_lines;

            bool it_is_ok;

            string error_message;

            // Header row that opens every per-source file; a column name is appended for each
            // quantity whose checkbox is set, always in this order.
            string Date_and_quality_string = "source_workpiece                date         ";

            if (Elongation_checkBox.Checked == true) Date_and_quality_string += "elong   ";

            if (Flux_checkBox.Checked == true) Date_and_quality_string += "flux_ADC   ";

            if (Classic_scint_index_checkBox.Checked == true) Date_and_quality_string += "m_class   ";

            // The partial-fragment column name carries the fragment length in seconds taken from
            // Scintillating_source.
            if (Scint_index_from_partial_fragment_checkBox.Checked == true) Date_and_quality_string += "m_" + Scintillating_source.partial_interval_for_scint_index_count_on_separate_fragment_sec + "s    ";

            if (Scint_index_from_power_spectrum_checkBox.Checked == true) Date_and_quality_string += "m_spectr   ";

            if (Assimetry_coefficient_checkBox.Checked == true) Date_and_quality_string += "asmm   ";

            // Size and turbulence share one checkbox; the radio buttons decide which of the two
            // column names is added.
            if (Size_and_turbulence_index_checkBox.Checked == true)
            {
                if (Angle_size_radioButton.Checked == true) Date_and_quality_string += "size   ";

                if (Turbulence_index_radioButton.Checked == true) Date_and_quality_string += "turb   ";
            }

            List<Source.Source_workpiece> workpiece_box;



            bool completed2;

            // Starts empty and is replaced each time a month's source list is read.
            workpiece_box = new List<Source.Source_workpiece>();

            // Beam declinations are read once for the whole run, with the reader chosen by data
            // type; failure ends the method before any day is processed.
            if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16) BSA_parameters.Reading_of_beam_declinations_BSA2(out completed2, out error_message);
            else BSA_parameters.Reading_of_beam_declinations_BSA3(out completed2, out error_message);

            if (completed2 == false)
            {
                completed = false;
                log.Add("При попытке считать склонения лучей произошла ошибка: ");
                log.Add(error_message);
                return;
            }



            // Indexed directly with DateTime.Month, which runs from 1 to 12.
            string[] Months_box = Astrometry.Months;

            // Indices of the sources that succeeded on the last day that was read; each day's
            // values are compared with these and then replace them.
            List<Scint_indexes_of_given_source_for_given_day> Scint_indexes_from_previous_day = new List<Scint_indexes_of_given_source_for_given_day>();

            // List position 1 selects initial_signal and 2 selects none; any other position,
            // including no selection, keeps scintillations.
            Form1.Source.Svertka_regime svertka_regime = Source.Svertka_regime.scintillations;

            if (Svertka_regime_listBox.SelectedIndex == 1) svertka_regime = Source.Svertka_regime.initial_signal;

            if (Svertka_regime_listBox.SelectedIndex == 2) svertka_regime = Source.Svertka_regime.none;



            // Lines for the current month's per-source files, one About_source per source name,
            // rebuilt whenever a new list is read.
            List<About_source> About_source_data = new List<About_source>();
            // True on the second visit to a month's first day, and on the first day of the month
            // after a failed list read; on such a day the new list is loaded and no comparison
            // rows or file are produced.
            bool previous_day_is_first2 = false;


            DateTime date2 = Settings.first_observation_date;

            // Days counts whole days, so the last observation date is still processed; date2 is
            // also moved inside the body, and the increment builds on that.
            for (; Settings.last_observation_date.Subtract(date2).Days >= 0; date2 = date2.AddDays(1))
            {
                List<string> Scint_indexes_for_given_day = new List<string>();

                string Month_current2 = Months_box[date2.Month];

                // AddMonths(-1) wraps January back to the previous December.
                string Month_previous2 = Months_box[date2.AddMonths(-1).Month];

                string way_from_sourse_fluxes = null;


                //если дата начала  - первое число месяца, то в результирующей папке придется переходить к предыдущему месяцу

                string Month_current_for_result_folder = Month_current2;

                // On the first visit to a month's first day (other than the start date) the day
                // still belongs to the previous month's result folder, because that visit closes
                // the old month: on 1 March the folder is February's, and on 1 January the year
                // below also steps back by one.
                if (date2.Day == 1 && date2 != Settings.first_observation_date && previous_day_is_first2 == false) Month_current_for_result_folder = Month_previous2;

                int Year_for_result_folder = Month_current_for_result_folder == Month_current2 ? date2.Year : date2.AddMonths(-1).Year;

                // Folder that receives the per-source subfolders and files for this date.
                string way_to_result_folder_for_date2 = Settings.way_to_result_directory + "\\" + Month_current_for_result_folder + " " + Year_for_result_folder + "\\Об источниках";



                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                {
                    // For RK16 one directory per date holds the day's file, so the path is built
                    // once per day. On failure the day is skipped with continue, which also skips
                    // the month flush and the flag update at the end of the loop.
                    way_from_sourse_fluxes = BSA_parameters.Way_from_standart_way(Settings.standart_way, null, date2, out it_is_ok, out error_message);

                    if (it_is_ok == false)
                    {
                        log.Add("Путь не cформирован по введенному шаблону");
                        log.Add(error_message);
                        log.Add("");
                        continue;
                    }
                }



                int f_Year = date2.Year;

                // Day comparison files always go to the folder of the date's own month, unlike the
                // per-source files.
                string way_to_folder_year = Settings.way_to_result_directory + "\\" + Month_current2 + " " + f_Year;



                if (Directory.Exists(way_to_folder_year) == false) Directory.CreateDirectory(way_to_folder_year);

                way_to_folder_year += "\\";

                // Two-digit year for file names, e.g. 2015 gives 15.
                string f_Year2 = (f_Year - 2000).ToString("d2");




                //считываем файл с именами
                if (date2 == Settings.first_observation_date || (date2.Day == 1 && previous_day_is_first2 == true))
                {


                    //пытаемся считать файл с именами источников
                    Servis.Reading_of_files(way_to_source_lists + "\\sources_" + date2.Month.ToString("d2") + "_" + f_Year + ".txt", out source_lines, out it_is_ok, out error_message);

                    // A missing or unreadable list skips the rest of that month. date2 is moved to
                    // the month's last day: 15 March becomes 15 April, then 1 April, then 31
                    // March. The loop increment then lands on 1 April, where the set flag makes
                    // that month's list be read.
                    if (it_is_ok == false)
                    {
                        log.Add(error_message);

                        date2 = date2.AddMonths(1);

                        date2 = new DateTime(date2.Year, date2.Month, 1).AddDays(-1);

                        previous_day_is_first2 = true;

                        continue;
                    }


                    // When this follows a month end, the old month's lines were already written
                    // out on the first visit to this day.
                    workpiece_box = Workpiece_collection_from_string_array(source_lines);



                    About_source_data = new List<About_source>();
                }



                //пытаемся считать день наблюдений из файла

                Current_day current_day2 = null;



                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                {
                    string Month2 = date2.Month.ToString("d2");

                    string Month_new2 = Month2.Insert(1, ".");

                    int Day2 = date2.Day;

                    // For 5 March 2015 Month2 is 03 and the dot goes after its first character,
                    // giving the name surve050.315.
                    string RK16_name = "surve" + Day2.ToString("d2") + Month_new2 + f_Year2;


                    string way_to_RK_16 = way_from_sourse_fluxes + "\\" + RK16_name;

                    current_day2 = new Current_day(way_to_RK_16);

                    // An unreadable day jumps to end_of_day, so it can still close a month and
                    // update the flag. The previous-day indices are not replaced, so the next day
                    // is compared with the last day that was read.
                    if (current_day2.Day_is_successfully_read == false)
                    {
                        log.Add("При попытке считать день наблюдений из файла по адресу " + RK16_name + " произошла ошибка: ");

                        Log_clone2 = current_day2.Log_clone;

                        foreach (string cell in Log_clone2)
                        {
                            log.Add(cell);
                        }

                        log.Add("Произведен переход к следующему дню наблюдений");
                        log.Add("");
                        goto end_of_day;
                    }


                    // The ideal beam declinations read at the start serve as the day's real ones.
                    current_day2.real_beam_declinations = BSA_parameters.Ideal_beam_declinations_BSA2;
                }




                //считываем источники за текущий день



                List<Current_hour> Hours_of_day = new List<Current_hour>();



                // Today's indices of the sources that succeed; after the loop they become the
                // previous-day set.
                List<Scint_indexes_of_given_source_for_given_day> Scint_indices_of_the_source_box;

                Scint_indices_of_the_source_box = new List<Scint_indexes_of_given_source_for_given_day>();
                // Each source gets a row in today's comparison list, even when marked failed,
                // unless it is skipped with continue because its path or bands cannot be found. A
                // skipped source also leaves no indices for tomorrow.
                for (int w = 0; w < workpiece_box.Count; w++)
                {
                    bool source_failed = false;

                    Scintillating_source scintillating_source = null;

                    string Name = workpiece_box[w].Name;

                    double a_current_year = 0;

                    double d_current_year = 0;

                    string coordinates_string = "";



                    // In alpha/delta mode the catalogue coordinates, converted to seconds, are
                    // precessed from the catalogue epoch to the date's year. A failure marks the
                    // source failed, but it still gets a row.
                    if (cutting_from_alpha_and_delta_radioButton.Checked == true)
                    {
                        Astrometry.Precess(workpiece_box[w].A_h * 3600 + workpiece_box[w].A_m * 60 + workpiece_box[w].A_s, workpiece_box[w].D_degrees * 3600 + workpiece_box[w].D_min * 60 + workpiece_box[w].D_s, Settings.coordinate_year, date2.Year, out a_current_year, out d_current_year, out it_is_ok, out error_message);

                        if (it_is_ok == false)
                        {
                            source_failed = true;

                            log.Add("При попытке пересчитать координаты источника " + Name + " на " + date2.Year + "г. произошла ошибка: ");

                            log.Add(error_message);

                            log.Add("");

                            //переход к следующему гипотетическому источнику при этом не совершается
                        }
                        else
                        {

                            double hour;

                            double minute;

                            double second;

                            // Coordinate_reduction splits the seconds into three parts; each is
                            // cast to int and written with two digits, giving hh mm ss followed by
                            // dd mm ss.
                            Astrometry.Coordinate_reduction(a_current_year, out hour, out minute, out second);

                            coordinates_string += ((int)hour).ToString("d2") + " " + ((int)minute).ToString("d2") + " " + ( (int)second).ToString("d2") + "  ";



                            Astrometry.Coordinate_reduction(d_current_year, out hour, out minute, out second);

                            coordinates_string += ((int)hour).ToString("d2") + " " + ((int)minute).ToString("d2") + " " + ((int)second).ToString("d2");
                        }
                    }



                    if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                    {
                        // RK16 sources are cut from the day read above, given catalogue
                        // coordinates in seconds and the catalogue epoch.
                        scintillating_source = new Form1.Scintillating_source(current_day2, workpiece_box[w].A_h * 3600 + workpiece_box[w].A_m * 60 + workpiece_box[w].A_s, workpiece_box[w].D_degrees * 3600 + workpiece_box[w].D_min * 60 + workpiece_box[w].D_s, Settings.coordinate_year, svertka_regime, median_filter_checkBox.Checked);
                    }
                    else
                    {


                        Double? way_declination = null;

                        // A declination goes into the path template only for sources with
                        // general_beam_number 0. It is the precessed value, which stays 0 unless
                        // the alpha/delta precession above ran and succeeded.
                        if (workpiece_box[w].general_beam_number == 0) way_declination = d_current_year;

                        way_from_sourse_fluxes = BSA_parameters.Way_from_standart_way(Settings.standart_way, way_declination, date2, out completed2, out error_message);

                        if (completed2 == false)
                        {
                            log.Add("Путь не может быть сформирован по введенному шаблону. Причина:");
                            log.Add(error_message);
                            log.Add("");
                            continue;
                        }



                        double a_sec = workpiece_box[w].A_h * 3600 + workpiece_box[w].A_m * 60 + workpiece_box[w].A_s;

                        double d_sec = workpiece_box[w].D_degrees * 3600 + workpiece_box[w].D_min * 60 + workpiece_box[w].D_s;

                        List<BSA_parameters.BSA3_band> bands_of_general_band_set;

                        List<BSA_parameters.BSA3_band> bands_of_add_band_set;

                        List<string> bands_log;

                        // Finds which bands of the general and the additional band set hold the
                        // source for that year; failure skips the source.
                        BSA_parameters.Bands_from_declination(a_sec, d_sec, date2.Year, out bands_of_general_band_set, out bands_of_add_band_set, out completed2, out bands_log);

                        if (completed2 == false)
                        {
                            log.Add("При попытке определить, из каких полос вырезать источник " + workpiece_box[w].Name + " за " + date2.ToLongDateString() + " произошла ошибка:");
                            log.AddRange(bands_log);
                            log.Add("");
                            continue;
                        }



                        // The same Hours_of_day list is passed for every source of the day.
                        scintillating_source = new Form1.Scintillating_source(way_from_sourse_fluxes, date2, Hours_of_day, a_sec, d_sec, bands_of_general_band_set, bands_of_add_band_set, svertka_regime, median_filter_checkBox.Checked);
                    }



                    // Failing to cut from the general band set marks the source failed. Lesser
                    // problems are only logged, and the source is still processed.
                    if (scintillating_source.Source_is_cutted_from_general_band_set == false)
                    {
                        log.Add("Источник " + Name + " не удалось вырезать из файла за " + date2.ToLongDateString() + " по следующей причине:");

                        Log_clone2 = scintillating_source.Log_clone;

                        foreach (string cell in Log_clone2)
                        {
                            log.Add(cell);
                        }

                        log.Add("");

                        source_failed = true;
                    }


                    else if (scintillating_source.There_are_problems_in_general_band_set == true)
                    {
                        log.Add("При вырезании источника " + Name + " из файла за " + date2.ToLongDateString() + " возникли следующие проблемы:");

                        Log_clone2 = scintillating_source.Log_clone;

                        foreach (string cell in Log_clone2)
                        {
                            log.Add(cell);
                        }

                        log.Add("");
                    }



                    string Source_properties_string = "";

                    bool sun_coordinates_found = true;

                    double? sun_alpha = null;

                    double? sun_delta = null;



                    // Only a source that was cut is processed, written to its result folder and
                    // kept for tomorrow's comparison.
                    if (source_failed == false)
                    {

                        string source_name;

                        source_name = Name;

                        // With the checkbox cleared, folder and file names use the source's B1950
                        // name, while comparison rows and carried indices keep the list name.
                        if (source_name_checkBox.Checked == false) source_name = scintillating_source.Name_B1950;

                        string source_directory = way_to_result_folder_for_date2 + "\\" + source_name;

                        if (Directory.Exists(source_directory) == false) Directory.CreateDirectory(source_directory);


                        Source_properties_string = source_name;

                        // Pads the name to ten characters so the date column lines up, e.g. 3C48
                        // gets six spaces; longer names get none.
                        for (int j = 10 - source_name.Length; j > 0; j--)
                        {
                            Source_properties_string += " ";
                        }



                        Source_properties_string += date2.ToLongDateString() + "  ";



                        // If the Sun's coordinates are not found, the null values are passed on to
                        // Source_processing unchanged.
                        sun_djuring_year.Solar_coordinates_from_date(date2, out sun_alpha, out sun_delta, out sun_coordinates_found);

                        if (sun_coordinates_found == false)
                        {
                            log.Add("Координаты Солнца за " + date2.ToLongDateString() + " не найдены.");
                            log.Add("");
                        }



                        // Source_processing appends the chosen quantities to
                        // Source_properties_string through ref and writes into source_directory;
                        // its problems are copied into log.
                        Source_processing(Form1.Source.General_or_add_band_set.general_band_set, scintillating_source, source_name, sun_alpha, sun_delta, ref Source_properties_string, source_directory, source_directory, out bool there_are_processing_problems, out List<string> processing_log);



                        if (there_are_processing_problems == true)
                        {
                            log.Add("При обработке источника " + source_name + " за " + date2.ToLongDateString() + " возникли проблемы:");

                            foreach (string cell in processing_log)
                            {
                                log.Add(cell);
                            }

                            log.Add("");
                        }





                        // Linear search by name: an existing entry gets one more line, while a new
                        // entry starts with the header row.
                        bool source_is_listed = false;

                        for (int j = 0; j < About_source_data.Count; j++)
                        {
                            if (About_source_data[j].name == source_name)
                            {
                                source_is_listed = true;

                                About_source_data[j].information.Add(Source_properties_string);

                                break;
                            }
                        }

                        if (source_is_listed == false)
                        {
                            About_source about_source = new Form1.About_source(source_name);

                            about_source.information.Add(Date_and_quality_string);

                            about_source.information.Add(Source_properties_string);

                            About_source_data.Add(about_source);
                        }



                        // Only the general band set indices are kept for tomorrow, under the list
                        // name that the comparison lookup matches.
                        Scint_indexes_of_given_source_for_given_day indexes_of_source = new Scint_indexes_of_given_source_for_given_day();

                        indexes_of_source.source_name = Name;

                        indexes_of_source.classic_scint_index_yesterday = scintillating_source.Classic_scint_index_in_general_band_set;

                        indexes_of_source.scint_index_from_partial_fragment_yesterday = scintillating_source.Scint_index_from_partial_fragment_in_general_band_set;

                        indexes_of_source.scint_index_from_power_spectrum_yesterday = scintillating_source.Scint_index_from_power_spectrum_in_general_band_set;

                        Scint_indices_of_the_source_box.Add(indexes_of_source);

                    }



                    // Comparison rows are built on every day except those where the flag is set,
                    // because those days write no comparison file.
                    if (previous_day_is_first2 == false)
                    {

                        string fragment_ratio = "-";

                        string fragment_difference = "-";

                        string classic_ratio = "-";

                        string classic_difference = "-";

                        string spectrum_ratio = "-";

                        string spectrum_difference = "-";

                        // In culmination-point mode the printed coordinates come from the observed
                        // right ascension and the catalogue declination, precessed to the date's
                        // year; a failed source gets dashes instead.
                        if (cutting_from_culmination_point_and_beam_number_radioButton.Checked == true)
                        {



                            if (source_failed == true)
                            {
                                coordinates_string = "-- -- --  -- -- --";
                            }
                            else
                            {

                                Astrometry.Precess(scintillating_source.A_from_observation_sec, scintillating_source.D_from_catalogues_sec, Settings.coordinate_year, date2.Year, out a_current_year, out d_current_year, out completed2, out error_message);

                                if (completed2 == false)
                                {
                                    source_failed = true;


                                    log.Add("При попытке пересчитать координаты источника " + Name + " на " + date2.Year + "г. произошла ошибка: ");

                                    log.Add(error_message);

                                    log.Add("");


                                    //переход к следующему гипотетическому источнику не совершается
                                }
                                else
                                {

                                    double hour;

                                    double minute;

                                    double second;



                                    Astrometry.Coordinate_reduction(a_current_year, out hour, out minute, out second);

                                    coordinates_string = ((int)hour).ToString("d2") + " " + ((int)minute).ToString("d2") + " " + ((int)second).ToString("d2") + "  ";



                                    Astrometry.Coordinate_reduction(d_current_year, out hour, out minute, out second);

                                    coordinates_string += ((int)hour).ToString("d2") + " " + ((int)minute).ToString("d2") + " " + ((int)second).ToString("d2");
                                }


                            }
                        }



                        // Elongation is printed in whole degrees: 162000 seconds gives 45, written
                        // as four spaces then 45. A negative value is printed as >90, and with no
                        // value the column stays --.
                        string elongation_in_degrees_string = "--";

                        double elongation_in_degrees = 0;

                        // With the checkbox set, the elongation already computed for the source is
                        // used.
                        if (Elongation_checkBox.Checked == true && scintillating_source.elongation_sec.HasValue)
                        {
                            elongation_in_degrees = scintillating_source.elongation_sec.Value;

                            elongation_in_degrees /= 3600;

                            elongation_in_degrees_string = "    " + ((int)Math.Round(elongation_in_degrees)).ToString("d2");

                            if (elongation_in_degrees < 0) elongation_in_degrees_string = "   >90";
                        }

                        // Otherwise it is computed here from the current-year coordinates and the
                        // Sun's position, provided the Sun was found.
                        if (Elongation_checkBox.Checked == false && sun_coordinates_found == true && sun_alpha.HasValue && sun_delta.HasValue)
                        {
                            elongation_in_degrees = Astrometry.Elongation_sec(a_current_year, d_current_year, sun_alpha.Value, sun_delta.Value, out completed2, out error_message);

                            if (completed2 == false)
                            {
                                log.Add("Элонгацию истоника " + Name + " за " + date2.ToLongDateString() + " не удалось вычислить по следующей причине:");

                                log.Add(error_message);

                                log.Add("");
                            }
                            else
                            {
                                elongation_in_degrees /= 3600;

                                elongation_in_degrees_string = "    " + ((int)Math.Round(elongation_in_degrees)).ToString("d2");

                                if (elongation_in_degrees < 0) elongation_in_degrees_string = "   >90";
                            }
                        }





                        // A source that failed today keeps dashes in every comparison column.
                        if (source_failed == false)
                        {
                            for (int j = 0; j < Scint_indexes_from_previous_day.Count; j++)
                            {
                                if (Scint_indexes_from_previous_day[j].source_name == Name)
                                {
                                    // Each index pair is compared only when both days' values lie
                                    // strictly between 0.01 and 1.001. For example, 0.30 today and
                                    // 0.25 yesterday give ratio 1.2000 and difference 0.0500,
                                    // while 1.2 on either day leaves dashes.
                                    if (Scint_indexes_from_previous_day[j].classic_scint_index_yesterday > 0.01 && Scint_indexes_from_previous_day[j].classic_scint_index_yesterday < 1.001 && scintillating_source.Classic_scint_index_in_general_band_set > 0.01 && scintillating_source.Classic_scint_index_in_general_band_set < 1.001)
                                    {
                                        classic_ratio = (scintillating_source.Classic_scint_index_in_general_band_set / Scint_indexes_from_previous_day[j].classic_scint_index_yesterday).ToString("f4");

                                        classic_difference = (scintillating_source.Classic_scint_index_in_general_band_set - Scint_indexes_from_previous_day[j].classic_scint_index_yesterday).ToString("f4");
                                    }

                                    if (Scint_indexes_from_previous_day[j].scint_index_from_partial_fragment_yesterday > 0.01 && Scint_indexes_from_previous_day[j].scint_index_from_partial_fragment_yesterday < 1.001 && scintillating_source.Scint_index_from_partial_fragment_in_general_band_set > 0.01 && scintillating_source.Scint_index_from_partial_fragment_in_general_band_set < 1.001)
                                    {
                                        fragment_ratio = (scintillating_source.Scint_index_from_partial_fragment_in_general_band_set / Scint_indexes_from_previous_day[j].scint_index_from_partial_fragment_yesterday).ToString("f4");

                                        fragment_difference = (scintillating_source.Scint_index_from_partial_fragment_in_general_band_set - Scint_indexes_from_previous_day[j].scint_index_from_partial_fragment_yesterday).ToString("f4");
                                    }

                                    if (Scint_indexes_from_previous_day[j].scint_index_from_power_spectrum_yesterday > 0.01 && Scint_indexes_from_previous_day[j].scint_index_from_power_spectrum_yesterday < 1.001 && scintillating_source.Scint_index_from_power_spectrum_in_general_band_set > 0.01 && scintillating_source.Scint_index_from_power_spectrum_in_general_band_set < 1.001)
                                    {
                                        spectrum_ratio = (scintillating_source.Scint_index_from_power_spectrum_in_general_band_set / Scint_indexes_from_previous_day[j].scint_index_from_power_spectrum_yesterday).ToString("f4");

                                        spectrum_difference = (scintillating_source.Scint_index_from_power_spectrum_in_general_band_set - Scint_indexes_from_previous_day[j].scint_index_from_power_spectrum_yesterday).ToString("f4");
                                    }

                                    // The first entry with a matching name ends the search.
                                    break;
                                }
                            }
                        }



                        // The order matches the day file header: ratios, then differences, each as
                        // spectrum, three-second fragment, classic.
                        string[] index_columns = new string[6] { spectrum_ratio, fragment_ratio, classic_ratio, spectrum_difference, fragment_difference, classic_difference };

                        for (int j = 0; j < index_columns.Length; j++)
                        {
                            // A dash becomes a fixed ten-character cell. Numbers without a minus
                            // sign get a leading space so they line up with negative ones.
                            if (index_columns[j] == "-") index_columns[j] = "     -    ";

                            else
                            {
                                if (index_columns[j][0] != '-') index_columns[j] = " " + index_columns[j];
                            }

                            // Ten spaces on each side separate the columns.
                            index_columns[j] = "          " + index_columns[j] + "          ";
                        }




                        // Row layout: list name, tab, coordinates (empty if none were computed),
                        // elongation, then the six cells.
                        string indication_string = Name + "\t" + coordinates_string + elongation_in_degrees_string + "      " + index_columns[0] + index_columns[1] + index_columns[2] + index_columns[3] + index_columns[4] + index_columns[5];

                        Scint_indexes_for_given_day.Add(indication_string);
                    }




                }



                // Today's successful sources replace yesterday's set, so a source missing today
                // has no partner tomorrow.
                Scint_indexes_from_previous_day.Clear();

                foreach (var cell in Scint_indices_of_the_source_box)
                {
                    Scint_indexes_from_previous_day.Add(cell);
                }



                Scint_indices_of_the_source_box.Clear();



                // No file is written while the flag is set. On the second visit to a month's first
                // day the same file name would be reused, and an empty table would replace the
                // first visit's rows.
                if (previous_day_is_first2 == false)
                {



                    // The file is named dd MM yy.txt and placed in the folder of the date's own
                    // month.
                    StreamWriter day_writer = new StreamWriter(way_to_folder_year + date2.Day.ToString("d2") + " " + date2.Month.ToString("d2") + " " + f_Year2 + ".txt");

                    day_writer.WriteLine("Пожалуйста, читайте файлы в блокноте шрифтом Tahoma!");

                    day_writer.WriteLine("Здесь приводятся результаты сравнения индексов мерцаний источников за текущий день с теми же индексами за предыдущий день");

                    day_writer.WriteLine("m/m_вч_спектр - отношение индексов, вычисленных по спектру мощности");

                    day_writer.WriteLine("m/m_вч_3с - отношение индексов, вычисленных по трехсекундным интервалам");

                    day_writer.WriteLine("m/m_вч_класс - отношение классических индексов, смешивающих МПП с ионосферой");

                    day_writer.WriteLine("m-m_вч_спектр,  m-m_вч_3с,  m-m_вч_класс - разности соответствующих индексов");

                    day_writer.WriteLine("Перед вычислением индексов данные проходили медианную фильтрацию с шагом 1.5 с.");

                    day_writer.WriteLine("Проверка качества наблюдений перед вычислением индексов мерцаний не проводилась, так что возможны коллизии");

                    day_writer.WriteLine("Если индекс мерцаний за текущий или предыдущий день неизвестен или явно неправилен (больше единицы или меньше нуля),");

                    day_writer.WriteLine("вместо отношения или разности ставится прочерк");

                    // Header columns follow the order of index_columns.
                    day_writer.WriteLine("Имя                     координаты " + date2.Year + "г. элонг_гр.      m/m_вч_спектр       m/m_вч_3с       m/m_вч_класс         m-m_вч_спектр             m-m_вч_3с             m-m_вч_класс");



                    foreach (var cell in Scint_indexes_for_given_day)
                    {
                        day_writer.WriteLine(cell);
                    }



                    day_writer.Close();
                }



                // Per-source files are written when a month ends, on the first visit to its first
                // day, or at the last date. At a month end the previous month's name and year were
                // chosen above, so the finished month's lines go to its own folder.
                end_of_day:
                if ((date2.Day == 1 && date2 != Settings.first_observation_date && previous_day_is_first2 == false) || date2 == Settings.last_observation_date)
                {
                    for (int j = 0; j < About_source_data.Count; j++)
                    {
                        string path = way_to_result_folder_for_date2 + "\\" + About_source_data[j].name;

                        if (Directory.Exists(path) == false) Directory.CreateDirectory(path);



                        // One file per source per month, named after source, month and year; it is
                        // rewritten from that source's whole line list.
                        StreamWriter source_writer = new StreamWriter(path + "\\" + About_source_data[j].name + " " + Month_current_for_result_folder + " " + Year_for_result_folder + ".txt");

                        foreach (var cell in About_source_data[j].information)
                        {
                            source_writer.WriteLine(cell);
                        }

                        source_writer.Close();
                    }
                }



                // After a second visit the flag is cleared. After the first visit to a month's
                // first day the flag is set and date2 steps back one day, so the loop increment
                // returns to that same day, which then reads the new month's list.
                if (previous_day_is_first2 == true)
                {
                    previous_day_is_first2 = false;
                }
                else if (date2.Day == 1 && date2 != Settings.first_observation_date)
                {
                    previous_day_is_first2 = true;

                    date2 = date2.AddDays(-1);
                }
            }

        }

    }
}
