/*
 * Builds RK16 Source objects and formats captions for BSA3 band sets. Both constructors check
 * their inputs, find the beam declination and the source width in record points, and then, unless
 * the convolution regime is none, refine the culmination point. To refine it they cut a wide
 * fragment around an initial point, shift it to non-negative values, median-filter it, turn it
 * into an averaged or absolute-difference signal, and convolve it to find the peak, which becomes
 * a full-record index and observed coordinates. Both then cut the final record around the chosen
 * culmination, optionally median-filter it, and set the culmination and edge indexes inside that
 * cut. The first constructor starts from catalogue coordinates and picks the nearest beam; the
 * second starts from a given culmination point and beam number, and both build a B1950-style name.
 * Failures are written to log and to the problem and cut flags, and usually end the constructor
 * early.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;


namespace Big_and_useful_program_Windows_6
    {
    public partial class Form1 : Form
        {
        public partial class Source
            {
            #region Services
            /// <summary>
            /// Builds the caption for the general or the additional BSA3 band set and stores it in
            /// the matching inscription field. Bands are grouped by equal registrator, modul and
            /// beam numbers, and the groups are written in ascending order of their first band's
            /// index. The set must hold at least one band, because its first element seeds the
            /// first group.
            /// </summary>
            private void Band_set_inscription_BSA3(General_or_add_band_set general_or_add_band_set)
                {
                string band_set_inscription = "";

                // Only short_data and long_data records carry BSA3 band sets. For any other date
                // type, including the RK16 type set by the constructors below, the inscription
                // fields are left as they are.
                if (this.date_type != BSA_parameters.Date_type.short_data && this.date_type != BSA_parameters.Date_type.long_data)
                    return;

                // The grouping below works on a new list filled from the chosen set, so it runs
                // the same way for either set.
                List<BSA_parameters.BSA3_band> current_BSA3_band_set = new List<BSA_parameters.BSA3_band>();
                if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                    current_BSA3_band_set.AddRange(this.general_band_set);
                else
                    current_BSA3_band_set.AddRange(this.add_band_set);


                //формируем лучи, которым принадлежат полосы
                List<List<BSA_parameters.BSA3_band>> beam_set = new List<List<BSA_parameters.BSA3_band>>();
                // The first band opens group 0. Each later band joins the first group whose
                // leading band has the same registrator, modul and beam numbers, or else starts a
                // new group at the end. Example: bands numbered (1,1,2), (1,1,3), (1,1,2) give two
                // groups, holding the first and third bands and the second band.
                beam_set.Add(new List<BSA_parameters.BSA3_band>());
                beam_set[0].Add(current_BSA3_band_set[0]);
                for (int band_number = 1; band_number < current_BSA3_band_set.Count; band_number++)
                    {
                    bool here_is_a_place_for_this_band = false;
                    for (int beam_list_number = 0; beam_list_number < beam_set.Count; beam_list_number++)
                        {
                        // Comparing with element 0 alone is enough, because every member of a
                        // group shares the three numbers of the group's first band.
                        if (current_BSA3_band_set[band_number].registrator_number == beam_set[beam_list_number][0].registrator_number
                            && current_BSA3_band_set[band_number].modul_number == beam_set[beam_list_number][0].modul_number
                            && current_BSA3_band_set[band_number].beam_number == beam_set[beam_list_number][0].beam_number)
                            {
                            here_is_a_place_for_this_band = true;
                            beam_set[beam_list_number].Add(current_BSA3_band_set[band_number]);
                            break;
                            }
                        }

                    if (here_is_a_place_for_this_band)
                        continue;
                    else
                        {
                        beam_set.Add(new List<BSA_parameters.BSA3_band>());
                        beam_set[beam_set.Count - 1].Add(current_BSA3_band_set[band_number]);
                        }
                    }

                //номера лучей в том порядке, в котором анализировался отводной файл
                int[] indexes = new int[beam_set.Count];
                // Group positions in indexes are paired with the index field of each group's first
                // band, to be reordered by that index.
                int[] indexes_from_file = new int[beam_set.Count];
                for (int i = 0; i < indexes.Length; i++)
                    {
                    indexes[i] = i;
                    indexes_from_file[i] = beam_set[i][0].index;
                    }
                // Array.Sort with two arrays sorts the keys in indexes_from_file and applies the
                // same permutation to indexes. Example: first-band indexes {7, 2, 5} turn indexes
                // into {1, 2, 0}.
                Array.Sort(indexes_from_file, indexes);

                //полученные номера лучей теперь надо упорядочить по порядку появления в главном файле,
                //чтобы печатать неймы из лучей в той же последовательности, что и файл
                int previous_registr_number = 0;
                // The previous numbers start at 0, so the first group prints every level whose
                // number isn't 0. Each level is compared only with its own previous value: if the
                // registrator changes but the modul number stays the same, the modul isn't written
                // again.
                int previous_modul_number = 0;
                int previous_beam_number = 0;

                for (int i = 0; i < indexes.Length; i++)
                    {

                    if (beam_set[indexes[i]][0].registrator_number != previous_registr_number)
                        {
                        previous_registr_number = beam_set[indexes[i]][0].registrator_number;
                        band_set_inscription = band_set_inscription + previous_registr_number + "-th registrator, ";
                        }

                    if (beam_set[indexes[i]][0].modul_number != previous_modul_number)
                        {
                        previous_modul_number = beam_set[indexes[i]][0].modul_number;
                        band_set_inscription = band_set_inscription + previous_modul_number + "-th modul, ";
                        }

                    if (beam_set[indexes[i]][0].beam_number != previous_beam_number)
                        {
                        previous_beam_number = beam_set[indexes[i]][0].beam_number;
                        band_set_inscription = band_set_inscription + previous_beam_number + "-th beam, ";
                        }

                    // Example trace: groups (1,1,2) with bands 3,4,5 and (1,1,4) with band 7 give
                    // "1-th registrator, 1-th modul, 2-th beam, bands: " plus the Diapason_print
                    // result and a space, then "4-th beam, bands: 7".
                    band_set_inscription = band_set_inscription + "bands: ";
                    int[] interim_band_numbers = new int[beam_set[indexes[i]].Count];
                    for (int j = 0; j < interim_band_numbers.Length; j++)
                        interim_band_numbers[j] = beam_set[indexes[i]][j].band_number;
                    if (interim_band_numbers.Length == 1)
                        {
                        // A lone band number one past band_quantity_in_one_beam stands for the
                        // whole beam and is written as "all ". Any other lone number is appended
                        // without a trailing space, and two or more numbers go through
                        // Servis.Diapason_print.
                        if (interim_band_numbers[0] == BSA_parameters.band_quantity_in_one_beam + 1)
                            band_set_inscription = band_set_inscription + "all ";
                        else
                            band_set_inscription = band_set_inscription + interim_band_numbers[0];
                        }
                    else
                        band_set_inscription = band_set_inscription + Servis.Diapason_print(interim_band_numbers) + " ";
                    }

                // The finished text goes to the inscription of the same set that was read above.
                if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                    this.general_band_set_inscription = band_set_inscription;
                else
                    this.add_band_set_inscription = band_set_inscription;
                }
            #endregion

            #region Constructors
            /// <summary>
            /// Creates a source from a catalogue right ascension and declination in seconds, given
            /// for coordinate_year, and cuts it from the nearest RK16 beam of current_day.
            /// svertka_regime chooses how the culmination point is refined, with none keeping the
            /// catalogue point, and median_filter_1_5_s_is_need adds median filtering of the final
            /// cut. On failure it logs the reason, sets the flags and returns with later fields
            /// unset.
            /// </summary>
            internal Source(Current_day current_day,

                            double a_sec, double d_sec, int coordinate_year,

                            Svertka_regime svertka_regime, bool median_filter_1_5_s_is_need)
                {
                // The regime and filter flags are set before any check, so they hold even on a
                // source whose construction stopped early.
                this.coordinates_from_catalogue_or_observation = Coordinates_from_catalogue_or_observation.from_catalogue;

                this.svertka_was_applied = true;
                if (svertka_regime == Svertka_regime.none)
                    this.svertka_was_applied = false;

                this.median_filter_was_applied = median_filter_1_5_s_is_need;

                // A null or unread day ends construction with only the general cut flag cleared;
                // the problem flags are not set on these two paths.
                if (current_day == null)
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    log.Add("Перед вырезанием источника нужно считать из файла день наблюдений");
                    return;
                    }

                if (!current_day.Day_is_successfully_read)
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    log.Add("Соответствующий день наблюдений не прочитан из файла");
                    return;
                    }

                this.general_file_name = current_day.file_name;
                // Only the calendar date of the day is kept, with the time of day at zero.
                this.observation_datetime_msk = new DateTime(current_day.Year, current_day.Month, current_day.Day);

                this.sec_in_one_point = BSA_parameters.sec_in_one_point_RK16;
                this.date_type = BSA_parameters.Date_type.RK16;

                this.d_from_catalogues_sec = d_sec;
                this.a_from_catalogues_sec = a_sec;
                // 1296000 arcseconds is a full circle, so the limit is 324000 arcseconds, which is
                // 90 degrees. Exactly ±90 degrees passes, and a value beyond it fails both band
                // sets.
                if (Math.Abs(this.d_from_catalogues_sec) > 1296000 / 4)
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    this.source_is_cutted_from_add_band_set = false;

                    this.there_are_problems_in_general_band_set = true;
                    this.there_are_problems_in_add_band_set = true;

                    this.log.Add("Попытка присвоить источнику склонение, равное " + this.d_from_catalogues_sec / 3600.0 + " градусов. Склонение не может превышать по модулю 90 градусов");
                    return;
                    }

                // Right ascension in seconds of time must lie in 0 to 86400 inclusive; a value
                // outside that range fails both band sets.
                if (this.a_from_catalogues_sec > 3600 * 24 || this.a_from_catalogues_sec < 0)
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    this.source_is_cutted_from_add_band_set = false;

                    this.there_are_problems_in_general_band_set = true;
                    this.there_are_problems_in_add_band_set = true;

                    this.log.Add("Попытка присвоить источнику прямое восхождение, равное " + this.a_from_catalogues_sec / 3600.0 + " часов. Прямое восхождение должно быть больше нуля и меньше 24 ч.");
                    return;
                    }

                // A non-positive year marks the general set as failed but doesn't return, so the
                // steps below still run with that year.
                if (coordinate_year <= 0)
                    {
                    this.there_are_problems_in_general_band_set = true;
                    this.source_is_cutted_from_general_band_set = false;
                    log.Add("Год, на который приведены координаты, не может иметь значение ' " + coordinate_year + " '");
                    }

                // These start as the input coordinates, so for coordinate_year 1950 the name is
                // built without precession.
                double date_1950_year_a_from_catalogues_sec = this.a_from_catalogues_sec;
                double date_1950_year_d_from_catalogues_sec = this.d_from_catalogues_sec;
                string error_report;

                if (coordinate_year != 1950)
                    {
                    bool success_precess = false;

                    // The 1950 values are used only for name_B1950; culmination and beam lookup
                    // below use the catalogue coordinates with coordinate_year. A failed
                    // precession is logged and processing goes on.
                    Astrometry.Precess(this.a_from_catalogues_sec, this.d_from_catalogues_sec, coordinate_year, 1950
                                            , out date_1950_year_a_from_catalogues_sec, out date_1950_year_d_from_catalogues_sec
                                            , out success_precess, out error_report);
                    if (!success_precess)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("Попытка рассчитать координаты источника на 1950 г. не удалась по следующей причине:");
                        this.log.Add(error_report);
                        }
                    }

                double hours, minutes, seconds;
                Astrometry.Coordinate_reduction(date_1950_year_a_from_catalogues_sec, out hours, out minutes, out seconds);
                // The name is "B" followed by the integer first and second components of the right
                // ascension from Coordinate_reduction, each padded to two digits.
                this.name_B1950 = "B" + ((int)hours).ToString("d2") + ((int)minutes).ToString("d2");

                string sign = "+";
                // The sign is taken first and the absolute value is reduced afterwards. A negative
                // value within 1e-8 of zero still counts as "+".
                if (date_1950_year_d_from_catalogues_sec < -0.00000001)
                    {
                    sign = "-";
                    date_1950_year_d_from_catalogues_sec = Math.Abs(date_1950_year_d_from_catalogues_sec);
                    }


                Astrometry.Coordinate_reduction(date_1950_year_d_from_catalogues_sec, out hours, out minutes, out seconds);
                // The declination part keeps the first component as two padded digits and one
                // digit from the second component divided by 6 and truncated. Example: a second
                // component of 59 gives 9, and 5 gives 0.
                this.name_B1950 = this.name_B1950 + sign + ((int)hours).ToString("d2") + ((int)(minutes / 6)).ToString("d1");

                double culmination_moment_from_a_sec; double from_a_culmination_moment_returned_by_a_sec;
                // Gives the culmination point number in the full record, counted from the day's
                // start in sidereal time, and delta_current_year_sec, the declination used for the
                // beam choice and the source width.
                Astrometry.Apparent_culmination_moment_from_coordinates(this.sec_in_one_point, this.a_from_catalogues_sec,
                    coordinate_year, current_day.Year, this.d_from_catalogues_sec, current_day.Begin_in_star_time_sec,

                    out this.culmination_moment_number_from_a, out culmination_moment_from_a_sec, out from_a_culmination_moment_returned_by_a_sec,
                    out this.delta_current_year_sec);


                // Picks the general and additional beams for that declination; the two delta
                // outputs aren't used here. A failure clears both cut flags and ends construction.
                BSA_parameters.Nearest_beam_BSA2(this.delta_current_year_sec, out this.general_beam_number_BSA2, out this.additional_beam_number_BSA2, 
                    out double general_delta_year_decl, out double add_delta_year_decl, out bool Nearest_BSA2_beam_was, out string Nearest_BSA2_beam_error);
                if (!Nearest_BSA2_beam_was)
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    this.source_is_cutted_from_add_band_set = false;

                    this.there_are_problems_in_general_band_set = true;
                    this.there_are_problems_in_add_band_set = true;

                    this.log.Add("При попытке определить луч, из которого должен быть вырезан источник, произошла ошибка:");
                    this.log.Add(Nearest_BSA2_beam_error);
                    return;
                    }


                // 648000 is the number of arcseconds in π radians, so this converts the
                // declination to radians.
                double delta_year_in_radian = (this.delta_current_year_sec * Math.PI / 648000.0);
                // The width grows as 1/cos(declination). At 60 degrees cos is 0.5, so the width in
                // points is twice the width at zero declination.
                this.purely_source_lenght_point = (int)Math.Round(Source.lenght_source_coefficient_sec / (this.sec_in_one_point * Math.Cos(delta_year_in_radian)));//чистая длина источника


                int cutting_delta_for_median_filter = 0;
                // The margin on each side is 0.75 of the width, so the first cut is about 2.5
                // widths long. Example: a width of 100 gives a margin of 75 and a length of 250.
                cutting_delta_for_median_filter = (int)Math.Round(1.5 * purely_source_lenght_point / 2d);             
                int source_lenght_with_cutting_delta_for_median_filter = this.purely_source_lenght_point + 2 * cutting_delta_for_median_filter;//длина (точек), которая понадобится при вырезании под медианную фильтрацию


                //Из-за медианного фильтра вырезаемая запись для получения заборного участка и  вырезаемым источником становится 
                //отличной от исходной. Так как будет изменяться всего лишь интервал, с
                //которого берутся заборные участки, то по декумпенсированной исходной записи впоследствии надо будет 
                //вычислить небольшое число переменных
                double[] cutted_signal_for_median_filter = new double[0];
                int fragment_begin_number_in_full_record = 0;//нужен, чтобы сделать правильную коррекцию времененных точек 
                double[] median_filtered_signal = new double[0];
                double[] signal_for_svertka = new double[0];
                bool cutting_from_beam_is_correct;
                // The window in points is truncated and then made odd, so the median has a centre
                // sample. Example: 12 becomes 13, and 0 becomes 1.
                int median_window_in_point = (int)(median_filter_window_sec / this.sec_in_one_point);
                int remainder = 0;
                Math.DivRem(median_window_in_point, 2, out remainder);
                if (remainder == 0)
                    median_window_in_point = median_window_in_point + 1;
                int culmination_moment_number_in_filtred_record = 0;
                // The final cut adds round(120 / sec_in_one_point) points, that is 120 seconds of
                // record, to the source width.
                int cutting_lenght_for_source_and_signal_svertka = this.purely_source_lenght_point + (int)Math.Round(120 / this.sec_in_one_point);//длина (точек), которая понадобится при вырезании суммарной записи и источника для свертки

                int time_shift = 0;
                if (svertka_regime != Svertka_regime.none)
                    {
                    // The first cut is centred on the catalogue culmination point.
                    // fragment_begin_number_in_full_record receives the start of the fragment in the full
                    // record, which is used later to map the found peak back to the full record.
                    current_day.Copy_fragment_of_beam_by_center_and_lenght_of_fragment(this.general_beam_number_BSA2, this.culmination_moment_number_from_a, source_lenght_with_cutting_delta_for_median_filter, out cutted_signal_for_median_filter, out this.source_is_cutted_from_general_band_set, out this.source_is_on_the_edge_in_general_band_set, out error_report, out fragment_begin_number_in_full_record);

                    if (!this.source_is_cutted_from_general_band_set)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("При предварительном (до свертки) вырезании источника из исходной записи в основном луче по заданной точке кульминации произошла ошибка: ");
                        this.log.Add(error_report);
                        return;
                        }

                    if (this.source_is_on_the_edge_in_general_band_set)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("Внимание! Источник в основном луче находится слишком близко к концу или началу записи. Это может привести к ошибкам в его обработке.");
                        }


                    // Example: with a minimum of −3 every sample gets +3 and the lowest becomes 0;
                    // a fragment with no negative values is left unchanged.
                    double min_cutted_initial_sigmal_SDD = cutted_signal_for_median_filter.Min();
                    if (min_cutted_initial_sigmal_SDD < 0)
                        {
                        for (int i = 0; i < cutted_signal_for_median_filter.Length; i++)//на всякий случай поднимаем весь источник над минимальным значением
                            cutted_signal_for_median_filter[i] = cutted_signal_for_median_filter[i] + -1.0 * min_cutted_initial_sigmal_SDD;
                        }



                    // A failed filter is logged and the unfiltered fragment is used instead, so
                    // the peak search still runs.
                    median_filtered_signal = Data_processing.Median_filter(cutted_signal_for_median_filter, median_window_in_point, 1, out cutting_from_beam_is_correct, out error_report);
                    if (!cutting_from_beam_is_correct)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("При попытке медианной фильтрации в основном луче произошла ошибка: ");
                        this.log.Add(error_report);
                        this.log.Add("Медианная фильтрация не произведена");
                        median_filtered_signal = cutted_signal_for_median_filter;
                        }

                    cutted_signal_for_median_filter = null;//экономим память
                    // The variable is reused here as the margin passed to Svertka: twice round(30
                    // / sec_in_one_point), about 60 seconds of points. The kernel width is the
                    // source width in points.
                    cutting_delta_for_median_filter = (int)(2 * Math.Round(30 / this.sec_in_one_point));
                    int size_of_svertka_function_points = (int)Math.Round(Source.lenght_source_coefficient_sec / (Math.Cos(delta_year_in_radian) * this.sec_in_one_point));
                    if (svertka_regime == Svertka_regime.initial_signal)
                        {
                        // Averaging over round(averaging_interval_before_svertka_sec /
                        // sec_in_one_point) points shortens the signal by that factor. A failure
                        // here ends construction.
                        signal_for_svertka = Data_processing.Averaging(median_filtered_signal, (int)Math.Round(averaging_interval_before_svertka_sec / this.sec_in_one_point), out cutting_from_beam_is_correct, out error_report);
                        if (!cutting_from_beam_is_correct)
                            {
                            this.source_is_cutted_from_general_band_set = false;
                            this.there_are_problems_in_general_band_set = true;
                            this.log.Add("При попытке усреднить сигнал перед сверткой произошла ошибка: ");
                            this.log.Add(error_report);
                            return;
                            }
                        // For the averaged signal both Svertka parameters are recomputed with a
                        // step of one second per sample: a margin of 60 samples and a kernel of
                        // lenght_source_coefficient_sec / cos(declination) samples.
                        cutting_delta_for_median_filter = (int)(2 * Math.Round(30d));
                        size_of_svertka_function_points = (int)Math.Round(Source.lenght_source_coefficient_sec / (Math.Cos(delta_year_in_radian) * 1));

                        }

                    if (svertka_regime == Svertka_regime.scintillations)
                        {
                        // In the scintillation mode the difference filter runs with a step of
                        // difference_filter_step_before_svertka_sec in points, and its absolute
                        // value is taken, so rises and falls both add to the peak.
                        signal_for_svertka = Data_processing.Difference_filter(median_filtered_signal, (int)Math.Round(difference_filter_step_before_svertka_sec / this.sec_in_one_point));
                        for (int i = 0; i < signal_for_svertka.Length; i++)
                            signal_for_svertka[i] = Math.Abs(signal_for_svertka[i]);
                        }

                    median_filtered_signal = null;//экономим память
                    // Svertka returns the index of the convolution peak in the processed signal,
                    // which the next steps map back to the full record.
                    culmination_moment_number_in_filtred_record = Data_processing.Svertka(signal_for_svertka, cutting_delta_for_median_filter, size_of_svertka_function_points, out cutting_from_beam_is_correct, out error_report);
                    signal_for_svertka = null;//экономим память
                    
                    if (!cutting_from_beam_is_correct)
                        {
                        this.source_is_cutted_from_general_band_set = false;
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("При попытке свернуть сигнал с диаграммой направленности произошла ошибка: ");
                        this.log.Add(error_report);
                        this.log.Add("Источник из основного луча не вырезан");
                        return;
                        }

                    // Example for the averaged case: a peak at 40 with an averaging factor of 10
                    // and a fragment start of 3000 gives 40*10+3000 = 3400. The scintillation case
                    // adds only the fragment start, counting each difference sample as one
                    // full-record point.
                    if (svertka_regime == Svertka_regime.initial_signal)
                        this.culmination_moment_number_in_full_record = (int)(culmination_moment_number_in_filtred_record * Math.Round(averaging_interval_before_svertka_sec / this.sec_in_one_point)) + fragment_begin_number_in_full_record;//так как взяли и сделали среднее по 1 сек интервалу, то уменьшили исходный массив данных в количество раз кратное 1 секунде
                    if (svertka_regime == Svertka_regime.scintillations)
                        this.culmination_moment_number_in_full_record = culmination_moment_number_in_filtred_record + fragment_begin_number_in_full_record;

                    cutted_signal_for_median_filter = null;//экономим память
                    // Observed coordinates are computed for Settings.coordinate_year from the
                    // refined point and the declination found above. A failure clears the general
                    // cut flag and ends construction.
                    Astrometry.Coordinates_from_apparent_culmination_moment(this.culmination_moment_number_in_full_record, 
                        this.sec_in_one_point, current_day.Year, Settings.coordinate_year, this.delta_current_year_sec, current_day.Begin_in_star_time_sec,

                        out this.a_from_observation_sec, out this.d_from_observation_sec, out cutting_from_beam_is_correct, out error_report);

                    if (!cutting_from_beam_is_correct)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.source_is_cutted_from_general_band_set = false;

                        this.log.Add("При попытке рассчитать координаты источника на " + Settings.coordinate_year + " г. по точке кульминации в основном луче и склонению этого луча произошла ошибка: ");
                        this.log.Add(error_report);
                        this.log.Add("Источник из основного луча не вырезан");
                        return;
                        }

                    // Stores the right-ascension offset, observed minus catalogue, in seconds.
                    differense_a_from_observ_a_from_cat_sec = this.a_from_observation_sec - this.a_from_catalogues_sec;
                    }
                else
                    {
                    // Without convolution the final cut is centred on the catalogue culmination
                    // point.
                    this.culmination_moment_number_in_full_record = this.culmination_moment_number_from_a;
                    }


                bool edge_of_general_file_is_sharpened;
                // This second cut is centred on the chosen culmination, and time_shift receives
                // the fragment's start index in the full record. The edge flag from this call is
                // received and not used.
                current_day.Copy_fragment_of_beam_by_center_and_lenght_of_fragment(this.general_beam_number_BSA2, this.culmination_moment_number_in_full_record,
                    cutting_lenght_for_source_and_signal_svertka, out this.initial_signal_in_general_band_set,
                    out this.source_is_cutted_from_general_band_set, out edge_of_general_file_is_sharpened, out error_report, out time_shift);

                if (!this.source_is_cutted_from_general_band_set)
                    {
                    this.there_are_problems_in_general_band_set = true;
                    this.log.Add("При окончательном вырезании (после свертки) источника из основного луча по моменту кульминации произошла ошибка: ");
                    this.log.Add(error_report);
                    this.log.Add("Источник из основного луча не вырезан");
                    return;
                    }


                // As with the first cut, a negative minimum is subtracted from every sample so the
                // lowest becomes 0.
                double min_cutted_initial_sigmal = initial_signal_in_general_band_set.Min();
                if (min_cutted_initial_sigmal < 0)
                    {
                    for (int i = 0; i < this.initial_signal_in_general_band_set.Length; i++)//на всякий случай поднимаем весь источник над минимальным значением
                        this.initial_signal_in_general_band_set[i] = this.initial_signal_in_general_band_set[i] - min_cutted_initial_sigmal;
                    }



                // If this filter fails, only the log records it; no flag is changed.
                if (median_filter_1_5_s_is_need)
                    {
                    this.initial_signal_in_general_band_set = Data_processing.Median_filter(this.initial_signal_in_general_band_set, median_window_in_point, 1, 
                        out cutting_from_beam_is_correct, out error_report);
                    if (!cutting_from_beam_is_correct)
                        {
                        this.log.Add("При попытке медианной фильтрации вырезанного сигнала произошла ошибка:");
                        this.log.Add(error_report);
                        }
                    }


                // Converts the culmination to an index inside the final cut and sets the source
                // edges half a width on each side. Example: culmination 5000, start 4800 and width
                // 101 give 200; Math.Round(50.5) rounds to the even 50, so the edges are 150 and
                // 250.
                this.culmination_number_in_cutting_record = this.culmination_moment_number_in_full_record - time_shift;
                this.left_zero_number_in_cutting_record = this.culmination_number_in_cutting_record - (int)Math.Round(this.purely_source_lenght_point / 2d);
                this.right_zero_number_in_cutting_record = this.culmination_number_in_cutting_record + (int)Math.Round(this.purely_source_lenght_point / 2d);

                // Band captions name the RK16 beam; the additional caption is set only when
                // there_is_add_band_set holds.
                this.general_band_set_inscription = this.general_beam_number_BSA2 + "-th beam";
                if (this.there_is_add_band_set)
                    this.add_band_set_inscription = this.additional_beam_number_BSA2 + "-th beam";
                }

            /// <summary>
            /// Creates a source from a culmination point number in the full record and a 1-based
            /// RK16 beam number. It takes the declination from that beam and derives coordinates
            /// for coordinate_year, then refines the point and cuts the record with the same steps
            /// as the catalogue constructor. Finally it builds the name from the observed
            /// coordinates precessed to 1950.
            /// </summary>
            internal Source(Current_day current_day, Svertka_regime svertka_regime,

                            int coordinate_year, int appear_culmination_number, int beam_number, bool median_filter_1_5_s_is_need)
                {
                this.svertka_was_applied = true;
                if (svertka_regime == Svertka_regime.none)
                    this.svertka_was_applied = false;

                // The regime and filter flags are set first, so they hold even if a check below
                // ends construction.
                this.coordinates_from_catalogue_or_observation = Coordinates_from_catalogue_or_observation.from_observation;
                this.median_filter_was_applied = median_filter_1_5_s_is_need;

                if (!current_day.Day_is_successfully_read)//старое условие - если день не был прочитан
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    log.Add("Соответствующий день наблюдений не прочитан из файла");
                    return;
                    }

                this.observation_datetime_msk = new DateTime(current_day.Year, current_day.Month, current_day.Day);

                // Point numbers must be positive; zero and negative values end construction.
                if (appear_culmination_number <= 0)
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    this.there_are_problems_in_general_band_set = true;
                    this.log.Add("Попытка вырезать источник с точкой кульминации " + appear_culmination_number);
                    return;
                    }

                // Beam numbers run from 1 to BSA_parameters.beam_quantity_RK16.
                // The same number then indexes real_beam_declinations.
                if (beam_number <= 0 || beam_number > BSA_parameters.beam_quantity_RK16)
                    {
                    this.source_is_cutted_from_general_band_set = false;
                    this.there_are_problems_in_general_band_set = true;
                    this.log.Add("Попытка обратиться к лучу номер " + beam_number + "Диаграмма, использованная с приемником RK16, имеет " + BSA_parameters.beam_quantity_RK16 + " лучей.");
                    return;
                    }

                // Only the general beam is set here, from the caller's number.
                this.general_beam_number_BSA2 = beam_number;

                if (coordinate_year <= 0)
                    {
                    this.there_are_problems_in_general_band_set = true;
                    this.source_is_cutted_from_general_band_set = false;
                    log.Add("Год, на который приведены координаты, не может иметь значение ' " + coordinate_year + " '");
                    }

                bool cutting_from_beam_is_correct;
                string error_report;

                this.sec_in_one_point = BSA_parameters.sec_in_one_point_RK16;
                this.date_type = BSA_parameters.Date_type.RK16;

                // The declination comes from the chosen beam, with real_beam_declinations indexed
                // directly by the 1-based number.
                this.delta_current_year_sec = current_day.real_beam_declinations[beam_number];
                this.culmination_moment_number_from_a = appear_culmination_number;
                // The catalogue fields receive coordinates derived from the given point for
                // coordinate_year. A failure is logged with a blank separator line, but
                // construction goes on.
                Astrometry.Coordinates_from_apparent_culmination_moment(
                    this.culmination_moment_number_from_a, this.sec_in_one_point, current_day.Year, coordinate_year,  this.delta_current_year_sec, current_day.Begin_in_star_time_sec,

                    out this.a_from_catalogues_sec, out this.d_from_catalogues_sec, out cutting_from_beam_is_correct, out error_report);
                if (!cutting_from_beam_is_correct)
                    {
                    this.there_are_problems_in_general_band_set = true;
                    this.log.Add("При попытке определить прямое восхождение по введенному номеру точки кульминации, равному " + this.culmination_moment_number_from_a + ", произошла ошибка:");
                    this.log.Add(error_report);
                    this.log.Add("");
                    }

                // The observed coordinates start equal to those values and are replaced below only
                // if convolution runs.
                this.a_from_observation_sec = a_from_catalogues_sec;
                this.d_from_observation_sec = d_from_catalogues_sec;

                double delta_year_in_radian = (this.delta_current_year_sec * Math.PI / 648000.0);
                this.purely_source_lenght_point = (int)Math.Round(Source.lenght_source_coefficient_sec / (this.sec_in_one_point * Math.Cos(delta_year_in_radian)));//чистая длина источника

                int cutting_delta_for_median_filter = 0;
                // As in the catalogue constructor, the margin is 0.75 of the width on each side,
                // giving a first cut of about 2.5 widths.
                cutting_delta_for_median_filter = (int)Math.Round(1.5 * this.purely_source_lenght_point / 2d);
                int source_lenght_with_cutting_delta_for_median_filter = this.purely_source_lenght_point + 2 * cutting_delta_for_median_filter;

                //Из-за медианного фильтра вырезаемая запись для получения заборного участка и  вырезаемым источником становится 
                //отличной от исходной. Так как будет изменяться всего лишь интервал, с
                //которого берутся заборные участки, то по декумпенсированной исходной записи впоследствии надо будет 
                //вычислить небольшое число переменных
                double[] cutted_signal_for_median_filter = new double[0];
                int fragment_begin_number_in_full_record = 0;//нужен, чтобы сделать правильную коррекцию времененных точек 
                double[] median_filtered_signal = new double[0];
                bool edge_of_cutting_signal_is_sharpened;
                int median_window_in_point = (int)(median_filter_window_sec / this.sec_in_one_point);
                int remainder = 0;
                Math.DivRem(median_window_in_point, 2, out remainder);
                if (remainder == 0)
                    median_window_in_point = median_window_in_point + 1;
                int culmination_moment_number_in_filtred_record = 0;
                double[] signal_for_svertka = new double[0];
                int cutting_lenght_for_source_and_signal_svertka = this.purely_source_lenght_point + (int)Math.Round(120 / this.sec_in_one_point);

                int time_shift = 0;
                if (svertka_regime != Svertka_regime.none)
                    {
                    // The first cut is centred on the given point, and
                    // fragment_begin_number_in_full_record receives its start for mapping the peak
                    // back.
                    current_day.Copy_fragment_of_beam_by_center_and_lenght_of_fragment(this.general_beam_number_BSA2, this.culmination_moment_number_from_a,
                        source_lenght_with_cutting_delta_for_median_filter, out cutted_signal_for_median_filter, out this.source_is_cutted_from_general_band_set,
                        out this.source_is_on_the_edge_in_general_band_set, out error_report, out fragment_begin_number_in_full_record);

                    if (!this.source_is_cutted_from_general_band_set)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("При предварительном (до свертки) вырезании источника из исходной записи в основном луче по заданной точке кульминации произошла ошибка: ");
                        this.log.Add(error_report);
                        return;
                        }

                    if (this.source_is_on_the_edge_in_general_band_set)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("Внимание! Источник в основном луче находится слишком близко к концу или началу записи. Это может привести к ошибкам в его обработке.");
                        }


                    // A negative minimum is subtracted from every sample so the lowest becomes 0
                    // before filtering.
                    double min_cutted_initial_sigmal_SDD = cutted_signal_for_median_filter.Min();
                    if (min_cutted_initial_sigmal_SDD < 0)
                        {
                        for (int i = 0; i < cutted_signal_for_median_filter.Length; i++)//на всякий случай поднимаем весь источник над минимальным значением
                            cutted_signal_for_median_filter[i] = cutted_signal_for_median_filter[i] + -1.0 * min_cutted_initial_sigmal_SDD;
                        }


                    // On failure the unfiltered fragment is used and the search still runs.
                    median_filtered_signal = Data_processing.Median_filter(cutted_signal_for_median_filter, median_window_in_point, 1, out cutting_from_beam_is_correct, out error_report);
                    if (!cutting_from_beam_is_correct)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("При попытке медианной фильтрации в основном луче произошла ошибка: ");
                        this.log.Add(error_report);
                        this.log.Add("Медианная фильтрация не произведена");
                        median_filtered_signal = cutted_signal_for_median_filter;
                        }

                    cutted_signal_for_median_filter = null;//экономим память
                    // As above, the margin passed to Svertka is about 60 seconds of points and the
                    // kernel is the source width in points.
                    cutting_delta_for_median_filter = (int)(2 * Math.Round(30 / this.sec_in_one_point));
                    int size_of_svertka_function_points = (int)Math.Round(Source.lenght_source_coefficient_sec / (Math.Cos(delta_year_in_radian) * this.sec_in_one_point));
                    if (svertka_regime == Svertka_regime.initial_signal)
                        {
                        signal_for_svertka = Data_processing.Averaging(median_filtered_signal, (int)Math.Round(averaging_interval_before_svertka_sec / this.sec_in_one_point), out cutting_from_beam_is_correct, out error_report);
                        if (!cutting_from_beam_is_correct)
                            {
                            this.source_is_cutted_from_general_band_set = false;
                            this.there_are_problems_in_general_band_set = true;
                            this.log.Add("При попытке усреднить сигнал перед сверткой произошла ошибка: ");
                            this.log.Add(error_report);
                            return;
                            }
                        // For the averaged signal the parameters count one second per sample: 60
                        // samples of margin and the width computed with a one-second step.
                        cutting_delta_for_median_filter = (int)(2 * Math.Round(30d));
                        size_of_svertka_function_points = (int)Math.Round(Source.lenght_source_coefficient_sec / (Math.Cos(delta_year_in_radian) * 1));
                        }

                    if (svertka_regime == Svertka_regime.scintillations)
                        {
                        signal_for_svertka = Data_processing.Difference_filter(median_filtered_signal, (int)Math.Round(difference_filter_step_before_svertka_sec / this.sec_in_one_point));
                        for (int i = 0; i < signal_for_svertka.Length; i++)
                            signal_for_svertka[i] = Math.Abs(signal_for_svertka[i]);
                        }

                    median_filtered_signal = null;//экономим память
                    // The peak index returned here is in the processed signal and is mapped to the
                    // full record just below.
                    culmination_moment_number_in_filtred_record = Data_processing.Svertka(signal_for_svertka, cutting_delta_for_median_filter
                        , size_of_svertka_function_points, out cutting_from_beam_is_correct, out error_report);
                    signal_for_svertka = null;//экономим память

                    if (!cutting_from_beam_is_correct)
                        {
                        this.source_is_cutted_from_general_band_set = false;
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("При попытке свернуть сигнал с диаграммой направленности произошла ошибка: ");
                        this.log.Add(error_report);
                        this.log.Add("Источник из основного луча не вырезан");
                        return;
                        }

                    // The averaged case scales the peak index by the averaging factor before
                    // adding the fragment start; the scintillation case adds the start directly.
                    if (svertka_regime == Svertka_regime.initial_signal)
                        this.culmination_moment_number_in_full_record = (int)(culmination_moment_number_in_filtred_record * Math.Round(averaging_interval_before_svertka_sec / this.sec_in_one_point)) + fragment_begin_number_in_full_record;//так как взяли и сделали среднее по 1 сек интервалу, то уменьшили исходный массив данных в количество раз кратное 1 секунде

                    if (svertka_regime == Svertka_regime.scintillations)
                        this.culmination_moment_number_in_full_record = culmination_moment_number_in_filtred_record + fragment_begin_number_in_full_record;

                    cutted_signal_for_median_filter = null;//экономим память

                    // The refined coordinates are computed for Settings.coordinate_year; a failure
                    // clears the general cut flag and ends construction.
                    Astrometry.Coordinates_from_apparent_culmination_moment(this.culmination_moment_number_in_full_record, this.sec_in_one_point, 
                        current_day.Year, Settings.coordinate_year, this.delta_current_year_sec, current_day.Begin_in_star_time_sec, 

                        out this.a_from_observation_sec, out this.d_from_observation_sec, out cutting_from_beam_is_correct, out error_report);

                    if (!cutting_from_beam_is_correct)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.source_is_cutted_from_general_band_set = false;

                        this.log.Add("При попытке рассчитать координаты источника на " + Settings.coordinate_year + " г. по точке кульминации в основном луче и склонению этого луча произошла ошибка: ");
                        this.log.Add(error_report);
                        this.log.Add("Источник из основного луча не вырезан");
                        return;
                        }

                    differense_a_from_observ_a_from_cat_sec = this.a_from_observation_sec - this.a_from_catalogues_sec;
                    }
                else
                    {
                    // Without convolution the given point is used as the culmination.
                    this.culmination_moment_number_in_full_record = this.culmination_moment_number_from_a;
                    }


                
                // The final cut is centred on the chosen culmination, with time_shift receiving
                // its start; the edge flag from this call isn't used.
                current_day.Copy_fragment_of_beam_by_center_and_lenght_of_fragment(this.general_beam_number_BSA2, this.culmination_moment_number_in_full_record,
                    cutting_lenght_for_source_and_signal_svertka, out this.initial_signal_in_general_band_set, out this.source_is_cutted_from_general_band_set, out edge_of_cutting_signal_is_sharpened, 
                    out error_report, out time_shift);

                if (!this.source_is_cutted_from_general_band_set)
                    {
                    this.there_are_problems_in_general_band_set = true;
                    this.log.Add("При окончательном вырезании (после свертки) источника из основного луча по моменту кульминации произошла ошибка: ");
                    this.log.Add(error_report);
                    this.log.Add("Источник из основного луча не вырезан");
                    return;
                    }

                double min_cutted_initial_sigmal = initial_signal_in_general_band_set.Min();
                if (min_cutted_initial_sigmal < 0)
                    {
                    for (int i = 0; i < this.initial_signal_in_general_band_set.Length; i++)//на всякий случай поднимаем весь источник над минимальным значением
                        this.initial_signal_in_general_band_set[i] = this.initial_signal_in_general_band_set[i] + -1.0 * min_cutted_initial_sigmal;
                    }



                // A failed filter here is only logged.
                if (median_filter_1_5_s_is_need)
                    {
                    this.initial_signal_in_general_band_set = Data_processing.Median_filter(this.initial_signal_in_general_band_set, median_window_in_point, 1, 
                        out cutting_from_beam_is_correct, out error_report);
                    if (!cutting_from_beam_is_correct)
                        {
                        this.log.Add("При попытке медианной фильтрации вырезанного сигнала произошла ошибка:");
                        this.log.Add(error_report);
                        }
                    }

                // Same mapping as in the catalogue constructor: culmination minus cut start, with
                // edges round(width/2) on each side.
                this.culmination_number_in_cutting_record = this.culmination_moment_number_in_full_record - time_shift;
                this.left_zero_number_in_cutting_record = this.culmination_number_in_cutting_record - (int)Math.Round(this.purely_source_lenght_point / 2d);
                this.right_zero_number_in_cutting_record = this.culmination_number_in_cutting_record + (int)Math.Round(this.purely_source_lenght_point / 2d);


                // The name is built from these copies, so precession for the name leaves the
                // stored observed coordinates unchanged.
                double interim_a_from_observation_sec = this.a_from_observation_sec;
                double interim_d_from_observation_sec = this.d_from_observation_sec;                

                //Для формирования В-шного имени пересчитывыаем обратно на 1950 год, если мы считали координаты с любым другим 
                if (coordinate_year != 1950)
                    {
                    // A failed precession is logged and marks the general set, but the name is
                    // still built.
                    Astrometry.Precess(this.a_from_observation_sec, this.d_from_observation_sec, coordinate_year, 1950, 
                        out interim_a_from_observation_sec, out interim_d_from_observation_sec, out cutting_from_beam_is_correct, out error_report);

                    if (!cutting_from_beam_is_correct)
                        {
                        this.there_are_problems_in_general_band_set = true;
                        this.log.Add("При попытке пересчитать координаты источника на 1950 г. для формирования имени В1950 произошла ошибка:");
                        this.log.Add(error_report);
                        }
                    }

                double hours, minutes, seconds;
                // The name uses the same format as in the catalogue constructor: two padded digits
                // each for the first and second right-ascension components.
                Astrometry.Coordinate_reduction(interim_a_from_observation_sec, out hours, out minutes, out seconds);
                this.name_B1950 = "B" + ((int)hours).ToString("d2") + ((int)minutes).ToString("d2");

                string sign = "+";
                // As before, the sign is taken first and the absolute value is reduced, so values
                // within 1e-8 below zero count as "+".
                if (interim_d_from_observation_sec < -0.00000001)
                    {
                    sign = "-";
                    interim_d_from_observation_sec = Math.Abs(interim_d_from_observation_sec);
                    }

                Astrometry.Coordinate_reduction(interim_d_from_observation_sec, out hours, out minutes, out seconds);
                // The second declination component is divided by 6 and truncated to one digit.
                this.name_B1950 = this.name_B1950 + sign + ((int)hours).ToString("d2") + ((int)(minutes / 6)).ToString("d1");

                // The general caption names the caller's beam; the additional caption is set only
                // when there_is_add_band_set holds.
                this.general_band_set_inscription = this.general_beam_number_BSA2 + "-th beam";
                if (this.there_is_add_band_set)
                    this.add_band_set_inscription = this.additional_beam_number_BSA2 + "-th beam";
                }
            #endregion
            }
        }
    } 
