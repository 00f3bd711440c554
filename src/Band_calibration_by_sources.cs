/*
 * Calibrates one band of the observations against known radio sources and yields a single
 * Jy-per-ADC factor for it. Band_calibration gets the calibration sources for the band and cuts
 * each one out of the observation records through Scintillating_source. It measures each source's
 * flux in ADC units and turns catalogue flux over ADC flux into a ratio. The ratios are combined
 * into one value, which is stored in Jan_in_ADC_per_band so a later call for the same band takes
 * the stored value. Source_print_static can write a text report per processed source, and problems
 * are gathered as log messages rather than thrown.
 */
namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        internal partial class Band_calibration_by_sources
        {
            /// <summary>
            /// Per-band cache of the Jy-per-ADC ratio, indexed by band.index. It is filled by
            /// Band_calibration and emptied, at the size of the current band table, whenever the
            /// calibration list is read or built.
            /// </summary>
            private static System.Nullable<double>[] Jan_in_ADC_per_band = new System.Nullable<double>[BSA_parameters.full_band_quantity];


            /// <summary>
            /// Writes a text report of one cut source to the path way, reading every value from
            /// either the general or the additional band set as general_or_add_band_set selects.
            /// The report holds the names, file, culmination number, three coordinates, peak and
            /// zero levels, standard deviations, the averaging windows around the culmination and
            /// zero points, and finally the signal values one per line.
            /// </summary>
            internal static void Source_print_static(
                Source.General_or_add_band_set general_or_add_band_set,
                Scintillating_source source,
                string way,
                string name)
            {
                // Deleting a file that does not exist does nothing, so a first report at a new
                // path goes on, and the StreamWriter then always starts an empty file.
                System.IO.File.Delete(way);
                System.IO.StreamWriter stream_writer = new System.IO.StreamWriter(way);

                string add = "";
                // The B1950 name is added in parentheses only when the given name differs from it;
                // Band_calibration passes Name_B1950 itself, so its reports carry no suffix.
                if (name != source.Name_B1950) add = " (" + source.Name_B1950 + ")";
                stream_writer.WriteLine("The source_workpiece: " + name + add);

                stream_writer.WriteLine("The general file: " + source.general_file_name);

                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set) stream_writer.WriteLine(source.General_band_set_inscription);
                else stream_writer.WriteLine(source.Add_band_set_inscription);
                // Each value below first takes the general band set field and is replaced only for
                // the additional set.
                int culmination_number = source.Culmination_number_in_full_record;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) culmination_number = source.Culmination_number_in_full_record_in_add_band_set;
                stream_writer.WriteLine("The culmination point number in the observation file: " + culmination_number);



                stream_writer.WriteLine("The coordinates for " + Settings.coordinate_year);
                stream_writer.WriteLine("The right acsention: ");
                int hours_or_degrees, minutes, seconds;
                // The three out parts are printed zero-padded with d2, so 5 prints as 05.
                Astrometry.Coordinate_reduction(source.A_from_catalogues_sec, out hours_or_degrees, out minutes, out seconds);
                stream_writer.WriteLine("From the file 'sources.txt': " + hours_or_degrees.ToString("d2") + " " + minutes.ToString("d2") + " " + seconds.ToString("d2"));

                Astrometry.Coordinate_reduction(source.A_from_observation_sec, out hours_or_degrees, out minutes, out seconds);
                stream_writer.WriteLine("From an apparent culmination point (maybe it was moved by the ionosphere): " + hours_or_degrees.ToString("d2") + " " + minutes.ToString("d2") + " " + seconds.ToString("d2"));

                Astrometry.Coordinate_reduction(source.D_from_catalogues_sec, out hours_or_degrees, out minutes, out seconds);
                stream_writer.WriteLine("The declination_current_yer_sec: " + hours_or_degrees.ToString("d2") + " " + minutes.ToString("d2") + " " + seconds.ToString("d2"));


                // Lifted nullable addition gives null if either flux or zero level is null; the
                // text "not counted" is then printed and the detail block below is skipped.
                double? peak_level = source.Flux_ADC_in_general_band_set + source.Zero_level_value_in_source_max_ADC_in_general_band_set;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) peak_level = source.Flux_ADC_in_add_band_set + source.Zero_level_value_in_source_max_ADC_in_add_band_set;
                string peak_level_string = peak_level.ToString(); if (peak_level == null) peak_level_string = "not counted";
                stream_writer.WriteLine("The processed_signal value in the culmination point: " + peak_level_string);
                if (peak_level != null)
                {


                    double? zero_level = source.Zero_level_value_in_source_max_ADC_in_general_band_set;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) zero_level = source.Zero_level_value_in_source_max_ADC_in_add_band_set;
                    stream_writer.WriteLine("The zero level in the culmination point: " + (zero_level));


                    double? flux_ADC = source.Flux_ADC_in_general_band_set;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) flux_ADC = source.Flux_ADC_in_add_band_set;
                    stream_writer.WriteLine("So the flux density (ADC): " + (flux_ADC));
                    double? sigma_peak = source.Sigma_ADC_in_culmination_point_in_general_band_set;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) sigma_peak = source.Sigma_ADC_in_culmination_point_in_add_band_set;
                    stream_writer.WriteLine("The processed_signal standard deviation in the culmination point: " + (sigma_peak));
                    sigma_peak = source.Sigma_ADC_in_left_zero_in_general_band_set;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) sigma_peak = source.Sigma_ADC_in_left_zero_in_add_band_set;
                    stream_writer.WriteLine("The processed_signal standard deviation in the left zero point: " + (sigma_peak));
                    sigma_peak = source.Sigma_ADC_in_right_zero_in_general_band_set;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) sigma_peak = source.Sigma_ADC_in_right_zero_in_add_band_set;
                    stream_writer.WriteLine("The processed_signal standard deviation in the right zero point: " + (sigma_peak));
                }

                stream_writer.WriteLine("The general point general_beam_bands_numbers in the cutting fragment: ");
                int culmination_index = source.Culmination_number_in_cutting_record;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) culmination_index = source.Culmination_number_in_cutting_record_in_add_band_set;
                stream_writer.WriteLine("The culmination point number: " + culmination_index);
                // Half-width of the averaging window in points, truncated: with step_d_sec 60 and
                // 0.5 s per point, step is 60 / 1 = 60, so the printed range is culmination_index
                // - 60 to culmination_index + 60.
                int step = (int)(step_d_sec / (source.sec_in_one_point * 2));
                stream_writer.WriteLine("About the culmination point the averaging processed_signal for the flux density estimate and the standard deviation count were from " + (culmination_index - step) + "-th point to " + (culmination_index + step) + "-th point");

                int left_zero_index = source.Left_zero_number_in_cutting_record;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) left_zero_index = source.Left_zero_number_in_cutting_record_in_add_band_set;
                stream_writer.WriteLine("The left zero point number: " + left_zero_index);
                // Zero-point windows use a fixed 30 seconds instead of step_d_sec; at 0.5 s per
                // point this is 30 points each side, and the same step is reused for the right
                // zero point.
                step = (int)(30d / (source.sec_in_one_point * 2));
                stream_writer.WriteLine("About the left zero point the averaging processed_signal for the flux density estimate and the standard deviation count were from " + (left_zero_index - step) + "-th point to " + (left_zero_index + step) + "-th point");

                int right_zero_index = source.Right_zero_number_in_cutting_record;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set) right_zero_index = source.Right_zero_number_in_cutting_record_in_add_band_set;
                stream_writer.WriteLine("The right zero point number: " + right_zero_index);
                stream_writer.WriteLine("About the right zero point the averaging processed_signal for the flux density estimate and the standard deviation count were from " + (right_zero_index - step) + "-th point to " + (right_zero_index + step) + "-th point");

                // The general set is printed through the source indexer up to Signal_lenght; the
                // additional set prints a copy of its initial signal array.
                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set) for (int k = 0; k < source.Signal_lenght; k++) stream_writer.WriteLine(source[k]);
                else
                {
                    double[] mass = source.Initial_signal_in_add_band_set_clone();
                    foreach (double elem in mass) stream_writer.WriteLine(elem);
                }

                // Close flushes the buffered lines; without it the end of the report could be
                // missing from the file.
                stream_writer.Close();
            }


            /// <summary>
            /// Holds one parsed text line: a declination in decimal degrees followed by one
            /// correction value for each band of a beam.
            /// </summary>
            internal struct Correction_string
            {
                /// <summary>
                /// Declination in arc seconds, 3600 times the decimal degrees, so 12.5 gives 45000.
                /// </summary>
                internal readonly double declination_current_yer_sec;

                /// <summary>
                /// One entry per band of a beam, read by band number minus one.
                /// </summary>
                private double[] corrections;

                /// <summary>
                /// Whole degrees truncated toward zero, so -12.7 gives -12.
                /// </summary>
                internal readonly int degrees;
                

                /// <summary>
                /// Sets input_is_correct false when s is null, has fewer than one plus the band
                /// count fields, or a field fails to parse. Extra fields are ignored. A parse
                /// failure after the first field leaves the declination, degrees and earlier
                /// corrections already set.
                /// </summary>
                internal Correction_string(
                    string s,

                    out bool input_is_correct)
                {
                    input_is_correct = true;

                    // Every field must be assigned before the first return of the struct
                    // constructor, so defaults are set ahead of all checks.
                    corrections = new double[BSA_parameters.band_quantity_in_one_beam];
                    declination_current_yer_sec = 0;
                    degrees = 0;


                    if (s == null)
                    {
                        input_is_correct = false; return;
                    }

                    char[] chars = { ' ', '\t' };



                    string[] words = s.Split(chars, System.StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length < BSA_parameters.band_quantity_in_one_beam + 1) { input_is_correct = false; return; }

                    // Parsing uses a fixed en-US format with a point decimal separator, so the
                    // line reads the same whatever the machine culture is.
                    System.Globalization.NumberFormatInfo provider = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
                    provider.NumberDecimalSeparator = ".";

                    try
                    {
                        double declination_degrees = double.Parse(words[0], provider);
                        degrees = (int)declination_degrees;
                        declination_current_yer_sec = 3600 * declination_degrees;
                        for (int f = 0; f < corrections.Length; f++) corrections[f] = double.Parse(words[f + 1], provider);
                    }
                    catch { input_is_correct = false; return; }
                }

                /// <summary>
                /// band_number is 1-based; 0 or a number above the band count throws
                /// IndexOutOfRangeException.
                /// </summary>
                internal double Return_correction_by_band_number(int band_number)
                {
                    return corrections[band_number - 1];
                }
            }


            /// <summary>
            /// Pairs one band with the list of source workpieces that calibrate it; the band is
            /// fixed, but the list reference can be replaced.
            /// </summary>
            internal struct Calibration_list_by_bands_item
            {
                internal readonly BSA_parameters.BSA3_band band;

                internal System.Collections.Generic.List<Source.Source_workpiece> sources;

                internal Calibration_list_by_bands_item(
                    BSA_parameters.BSA3_band band_in,

                    System.Collections.Generic.List<Source.Source_workpiece> sources_in)
                {
                    band = band_in;
                    sources = sources_in;
                }
            }

            /// <summary>
            /// Returns the band's Jy-per-ADC factor in Jan_in_ADC. It rejects the summed and
            /// unformed bands, fetches the calibration sources, and returns any stored factor.
            /// Otherwise it cuts, optionally draws, measures and optionally prints each source,
            /// combines the ratios and stores the result. input_is_correct false means no factor
            /// was found. there_are_problems can be true alongside a valid factor when only some
            /// sources failed.
            /// </summary>
            internal static void Band_calibration(
                System.Collections.Generic.List<Current_hour> current_hours,
                string way_to_obserwation_file_directory,
                System.DateTime observation_date,
                BSA_parameters.BSA3_band band,

                bool calibration_source_drowing,
                bool calibration_source_print,
                string way_to_pictures_directory,

                out double Jan_in_ADC,
                out System.Collections.Generic.List<Source.Source_workpiece> sources,

                out bool input_is_correct,
                out bool there_are_problems,
                out System.Collections.Generic.List<string> log)
            {
                // Outputs are set first so every early return leaves them defined, with Jan_in_ADC
                // 0 and sources null.
                there_are_problems = false;
                log = new System.Collections.Generic.List<string>();
                sources = null;
                Jan_in_ADC = 0;



                // The band numbered one past the per-beam band count is the summed band, for
                // example 7 with 6 bands per beam, as the message says, and it is refused.
                if (band.band_number == BSA_parameters.band_quantity_in_one_beam + 1) { input_is_correct = false; there_are_problems = true; log.Add("Нельзя откалибровать 'суммарную' (т.е. 7-ю для коротких данных и 33-ю для длинных) полосу. Вызывайте метод отдельно для каждой полосы."); return; }
                // A modul_number of 0 marks a band that was not filled in.
                if (band.modul_number == 0) { input_is_correct = false; there_are_problems = true; log.Add("Методу передана несформированная полоса"); return; }
                string info;
                sources = Calibration_sources_for_this_bands(band, out input_is_correct, out info);
                if (input_is_correct == false) { there_are_problems = true; log.Add("Произошла ошибка при попытке считать список источников, по которым калибруется полоса со следующими параметрами:"); log.Add(band.inscription); log.Add("Вид ошибки:"); log.Add(info); return; }
                // A null or empty source list is also a failure, logged with the band inscription.
                if (sources == null || sources.Count == 0) { input_is_correct = false; there_are_problems = true; log.Add("Не найдено калибровочных источников для полосы со следующими параметрами:"); log.Add(band.inscription); return; }
                // The stored factor is used only after the source list is fetched, so sources is
                // filled on this path too, while nothing is drawn, printed or logged.
                if (Jan_in_ADC_per_band[band.index] != null) { Jan_in_ADC = (double)Jan_in_ADC_per_band[band.index]; return; }
                System.Collections.Generic.List<double> Jan_in_ADC_ratios = new System.Collections.Generic.List<double>();
                for (int k = 0; k < sources.Count; k++)
                { 
                    // A one-band list is passed and the additional band list is null, so only the
                    // general band set is cut.
                    System.Collections.Generic.List<BSA_parameters.BSA3_band> band_list = new System.Collections.Generic.List<BSA_parameters.BSA3_band>(); band_list.Add(band);
                    System.Collections.Generic.List<BSA_parameters.BSA3_band> add_bands_list = null;
                    // Right ascension and declination are turned into seconds.
                    Scintillating_source source = new Scintillating_source(way_to_obserwation_file_directory, observation_date, current_hours, sources[k].A_h * 3600 + sources[k].A_m * 60 + sources[k].A_s, sources[k].D_degrees * 3600 + sources[k].D_min * 60 + sources[k].D_s, band_list, add_bands_list, Source.Svertka_regime.initial_signal, Settings.median_filter_is_needed);

                    // A source that could not be cut, or was cut with problems, is logged with its
                    // own log and adds no ratio; the loop moves on to the next source.
                    if (source.Source_is_cutted_from_general_band_set == false) { there_are_problems = true; log.Add("Калибровочный источник " + sources[k].Name + " не удалось вырезать из полосы с параметрами "); log.Add(band.inscription); log.Add("Из файла " + source.general_file_name + " за " + source.observation_datetime_msk.ToLongDateString()); log.AddRange(source.Log_clone); }
                    else if (source.There_are_problems_in_general_band_set == true) { there_are_problems = true; log.Add("При вырезании калибровочного источника " + sources[k].Name + " из полосы с параметрами "); log.Add(band.inscription); log.Add("Из файла " + source.general_file_name + " за " + source.observation_datetime_msk.ToLongDateString()); log.Add("возникли проблемы:"); log.AddRange(source.Log_clone); }
                    else
                    {
                        bool key;
                        System.Collections.Generic.List<string> messages;
                        // A drawing failure, signalled by key true, is logged but does not stop
                        // the flux measurement.
                        if (calibration_source_drowing)
                        {
                            Calibration_source_drowing(source, sources[k].Name, way_to_pictures_directory, out key, out messages);
                            if (key == true)
                            {
                                there_are_problems = true;
                                log.Add("При рисовании калибровочного источка " + sources[k].Name + " за " + source.observation_datetime_msk.ToLongDateString() + " возникли проблемы:");
                                log.AddRange(messages);
                                log.Add("");

                            }
                        }
                        // Here key false means failure, the opposite sense to the drawing call; on
                        // success the ratio is catalogue flux over ADC flux, so 10 Jy over 2000
                        // ADC gives 0.005.
                        source.Count_flux_ADC_and_sigma(Source.General_or_add_band_set.general_band_set, out key, out messages);
                        if (key == false) { there_are_problems = true; log.Add("Не удалось вычислить плотность потока в АЦП калибровочного источка " + sources[k].Name + " за " + source.observation_datetime_msk.ToLongDateString()); log.AddRange(messages); log.Add(""); }
                        else Jan_in_ADC_ratios.Add(sources[k].flux / (double)source.Flux_ADC_in_general_band_set);
                        // The report file is named by the catalogue name, the observation date and
                        // the band (registrator, modul, beam, band), so every band keeps its own file.
                        if (calibration_source_print) Source_print_static(Source.General_or_add_band_set.general_band_set, source, way_to_pictures_directory + "\\" + source.Name_B1950 + "_" + Servis.Date_for_print(observation_date) + "_" + band.registrator_number + "_" + band.modul_number + "_" + band.beam_number.ToString("d2") + "_" + band.band_number.ToString("d2") + ".txt", source.Name_B1950);
                    }
                }
                // No ratio is a failure. One ratio is used as is, and two are averaged. Three or
                // four give the median. Five or more give the mean of ratios within a factor 1.5
                // of the median: for 1.0, 1.1, 1.2, 1.3 and 3.0 the median is 1.2, 3.0 is dropped,
                // and the mean is 1.15.
                if (Jan_in_ADC_ratios.Count == 0) { input_is_correct = false; there_are_problems = true; log.Add("Ни для одного источника полосы не удалось определить отношение АЦП/Ян"); return; }
                if (Jan_in_ADC_ratios.Count == 1) Jan_in_ADC = Jan_in_ADC_ratios[0];
                else if (Jan_in_ADC_ratios.Count == 2) Jan_in_ADC = (Jan_in_ADC_ratios[0] + Jan_in_ADC_ratios[1]) / 2;
                else
                {
                    double Jan_in_ADC_median = Data_processing.Median(Jan_in_ADC_ratios.ToArray());
                    Jan_in_ADC = Jan_in_ADC_median;
                    if (Jan_in_ADC_ratios.Count >= 5)
                    {
                        double sum = 0;
                        int count = 0;
                        for (int k = 0; k < Jan_in_ADC_ratios.Count; k++)
                        {
                            // The test works both ways, skipping ratios above 1.5 times the median
                            // and those below the median divided by 1.5.
                            if (Jan_in_ADC_ratios[k] / Jan_in_ADC_median > 1.5 || Jan_in_ADC_median / Jan_in_ADC_ratios[k] > 1.5) continue;
                            sum += Jan_in_ADC_ratios[k]; count++;
                        }
                        // If every ratio were skipped, count stays 0 and the median is kept.
                        if (count > 0) Jan_in_ADC = sum / count;
                    }
                }

                // The factor is stored only on success; failed calls leave the slot null, so the
                // next call for the band computes again.
                Jan_in_ADC_per_band[band.index] = Jan_in_ADC;
            }
        }
    }
}
