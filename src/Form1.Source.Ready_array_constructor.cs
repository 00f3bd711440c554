/*
 * Builds a source from one recorded signal array. It checks or derives the left and right zero
 * indices, the source length in points and the culmination index, and can refine the culmination
 * by convolution. It then cuts the signal into initial_signal_in_general_band_set with a limited
 * margin on each side. A rejected input writes a message to log and returns early, usually after
 * flagging the general band set as having problems and as not cut. A recoverable input is clamped,
 * logged, and processing continues. The steps run in a fixed order: zeros, length, the missing
 * zero, culmination, optional convolution and re-centering, then the cut. Any time limit in
 * seconds becomes a point count by dividing by sec_in_one_point, so that value is set before any
 * check uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {



        public partial class Source
        {





            /// <summary>
            /// Parameters ending in _in and the nullable ones are optional hints. Any zero, length
            /// or culmination that is not given is derived from the others, from the declination or
            /// from the array length. input_array is edited in place when its minimum is negative.
            /// The outcome shows up in the cut-array fields, the status flags and log, not in an
            /// exception.
            /// </summary>
            internal Source
            (
                double[] input_array,
                int? left_zero_number_in,
                int? right_zero_number_in,
                int? culmination_number_for_a_in,
                int? purely_source_lenght_point_in,
                double? d_current_year_sec,
                double? sec_in_one_point_in,
                Svertka_regime svertka_regime,
                bool median_filter_1_5_s_is_need
            )
            {

                // The position comes from this array alone, not from a catalogue or an
                // observation, so the coordinate source is marked as none.
                coordinates_from_catalogue_or_observation = Coordinates_from_catalogue_or_observation.none;


                // Records whether a convolution regime was asked for. The flag is set before any
                // early return, so it holds even when the input is later rejected.
                svertka_was_applied = true;
                if (svertka_regime == Svertka_regime.none) svertka_was_applied = false;

                median_filter_was_applied = median_filter_1_5_s_is_need;


                // The zeros are worked on in local copies. left_zero_number_in and
                // right_zero_number_in keep what the caller passed, and the re-centering step
                // later checks them to tell given zeros from derived ones.
                int? left_zero_number = left_zero_number_in;
                int? right_zero_number = right_zero_number_in;

                // Resets both values so that an early return, or a missing declination, leaves
                // zero in them rather than a stale value.
                delta_current_year_sec = 0;
                purely_source_lenght_point = 0;
                string msg = "";




                // A null array ends construction at once. Only the general band flags are set, and
                // no cut array is produced.
                if (input_array == null)
                {
                    source_is_cutted_from_general_band_set = false;
                    there_are_problems_in_general_band_set = true;
                    log.Add("Массиву сигнала, переданному в констуктор источника, не присвоено значения");

                    return;
                }



                // When no seconds-per-point value is given, the RK16 default applies, and the date
                // type is fixed to RK16 either way.
                if (sec_in_one_point_in.HasValue) sec_in_one_point = sec_in_one_point_in.Value;
                else sec_in_one_point = BSA_parameters.sec_in_one_point_RK16;

                date_type = BSA_parameters.Date_type.RK16;

                if (d_current_year_sec.HasValue) delta_current_year_sec = d_current_year_sec.Value;




                // Declinations are in arcseconds, so 90 * 3600 is 90 degrees. A larger magnitude
                // flags both the general and the additional band sets as failed.
                if (Math.Abs(d_from_catalogues_sec) > 90 * 3600)
                {
                    source_is_cutted_from_general_band_set = false;
                    source_is_cutted_from_add_band_set = false;
                    there_are_problems_in_general_band_set = true;
                    there_are_problems_in_add_band_set = true;
                    log.Add("Попытка присвоить источнику склонение, равное " + ((d_from_catalogues_sec / 3600)).ToString() + " градусов. Склонение не может превышать по модулю 90 градусов");
                    return;
                }


                // The array must hold more than 120 s of data. At 0.5 s per point that means more
                // than 240 points, so an array of exactly 240 points is rejected.
                if (input_array.Length <= 120 / (sec_in_one_point))
                {
                    source_is_cutted_from_general_band_set = false;
                    there_are_problems_in_general_band_set = true;
                    log.Add("В массиве сигнала, переданного в констуктор источника, всего " + input_array.Length.ToString() + " точек,");
                    log.Add("то есть, при заданном значении в " + sec_in_one_point.ToString() + " секунд в точке, " + ((input_array.Length / sec_in_one_point)).ToString() + " с.");
                    log.Add("Для оценки потока сигнал должен усредняться в нулях источника по " + (2 * 15).ToString() + " с., а на вершине источника по " + lenght_reserve_for_final_cutting_sec.ToString() + " с.");
                    log.Add("Либо конструктору передан не тот массив, либо неправильно установлено количество секунд в точке");

                    return;
                }



                // These comparisons on nullable ints give false when either zero is null, so the
                // ordering and gap checks only act when both zeros were given.
                if (right_zero_number < left_zero_number)
                {
                    source_is_cutted_from_general_band_set = false;
                    there_are_problems_in_general_band_set = true;
                    log.Add("Конструктору источника передан номер левого нуля, равный " + left_zero_number + ", и номер правого нуля, равный " + right_zero_number);
                    log.Add("Номер правого нуля должен быть больше номера левого.");
                    return;
                }
                // The zeros must be more than 90 s apart. At 0.5 s per point with left = 100, any
                // right ≤ 280 is rejected.
                if (right_zero_number <= left_zero_number + (90 / sec_in_one_point))
                {
                    source_is_cutted_from_general_band_set = false;
                    there_are_problems_in_general_band_set = true;
                    log.Add("Конструктору источника передан номер левого нуля, равный " + left_zero_number + ", и номер правого нуля, равный " + right_zero_number);
                    log.Add("Разница между ними слишком мала.");
                    log.Add("Для оценки потока сигнал должен усредняться в нулях источника по " + (2 * 15).ToString() + " с., а на вершине источника по " + lenght_reserve_for_final_cutting_sec.ToString() + " с.");
                    return;
                }






                if (left_zero_number < 0)
                {
                    source_is_cutted_from_general_band_set = false;
                    there_are_problems_in_general_band_set = true;
                    log.Add("Конструктору источника передан номер левого нуля, равный " + left_zero_number);
                    log.Add("Номер левого нуля не может быть отрицательным");
                    return;
                }

                if (right_zero_number >= input_array.Length)
                {
                    source_is_cutted_from_general_band_set = false;
                    there_are_problems_in_general_band_set = true;
                    log.Add("Конструктору источника передан номер правого нуля, равный " + right_zero_number);
                    log.Add("В массиве источника всего " + input_array.Length + " точек.");
                    return;
                }

                // A left zero within 15 s of the start leaves no room to average around it. It is
                // moved to the first index past that limit instead of being rejected. At 0.5 s per
                // point, any left ≤ 30 becomes 31.
                if (left_zero_number <= (15 / (sec_in_one_point)))
                {
                    there_are_problems_in_general_band_set = true;
                    log.Add("Констуктору передан номер левого нуля, равный " + left_zero_number + ",");
                    log.Add("Что слишком мало для усреднения сигнала в нуле по " + (2 * 15).ToString() + "c. (при заданном количестве секунд в точке, равном " + (sec_in_one_point).ToString() + ").");
                    left_zero_number = ((int)((15) / (sec_in_one_point)) + 1);
                    log.Add("Номер левого нуля исправлен на " + left_zero_number + ", что является минимальным допустимым значением.");
                }
                // This mirrors the left-zero clamp at the end of the array. At 0.5 s per point
                // with 1000 points, any right ≥ 970 becomes 1000 - 31 = 969.
                if (right_zero_number != null && right_zero_number >= input_array.Length - (15 / (sec_in_one_point)))
                {
                    there_are_problems_in_general_band_set = true;
                    log.Add("Констуктору передан номер правого нуля, равный " + right_zero_number + ",");
                    log.Add("Что при длине массива в " + input_array.Length + " точек слишком много (точка правого нуля должна умещаться в массиве и еще проходить усреднение сигнала  по " + (2 * 15).ToString() + "c. при заданном количестве секунд в точке, равном " + (sec_in_one_point).ToString() + ").");
                    right_zero_number = (input_array.Length - ((int)((15) / (sec_in_one_point)) + 1));
                    log.Add("Номер правого нуля исправлен на " + right_zero_number + ", что является минимальным допустимым значением.");
                }


                // The length comes from the zeros only when both are known. Otherwise it stays 0,
                // and the next block takes it from another source.
                if (left_zero_number != null && right_zero_number != null)
                {
                    purely_source_lenght_point = (int)(right_zero_number - left_zero_number);
                }



                // The length falls back in this order: an explicit length, then a length from the
                // declination, then the whole array minus 30 s. msg keeps the reason so the checks
                // below can log it.
                if (purely_source_lenght_point == 0)
                {
                    if (purely_source_lenght_point_in.HasValue)
                    {
                        purely_source_lenght_point = purely_source_lenght_point_in.Value;
                        msg = "Конструктору передана длина источника, равная " + purely_source_lenght_point_in;
                    }
                    else
                    {
                        if (d_current_year_sec.HasValue)
                        {
                            // Converts the declination from arcseconds to radians. The length
                            // grows as 1/cos(d): at 60° the cosine is 0.5, so the source lasts
                            // twice as many points as at declination 0.
                            double d = delta_current_year_sec * Math.PI / (180 * 3600);

                            purely_source_lenght_point = (int)Math.Round((lenght_source_coefficient_sec) / (sec_in_one_point * Math.Cos(d)));

                            int deg; int min; int sec;
                            Astrometry.Coordinate_reduction(d_current_year_sec.Value, out deg, out min, out sec);
                            msg = "Конструктору передано склонение источника, равное " +
                            deg.ToString("d2") + " " + min.ToString("d2") + " " + sec.ToString("d2") + ", что при " + (sec_in_one_point).ToString() + " секунд в точке означает длину источника в " + purely_source_lenght_point + " точек.";
                        }
                        else purely_source_lenght_point = input_array.Length - (int)(30 / sec_in_one_point);
                    }


                    // The explicit length was already stored above. Here a negative value is
                    // rejected after the fact, with msg naming where it came from.
                    if (purely_source_lenght_point_in.HasValue && purely_source_lenght_point_in < 0)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add(msg);
                        log.Add("Длина не может быть отрицательной");
                        return;
                    }
                    // This applies the same 90 s minimum that the zero-gap check uses, now to a
                    // length that was given or derived.
                    if (purely_source_lenght_point < 90 / sec_in_one_point)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add(msg);
                        log.Add("При заданном значении в " + sec_in_one_point + " секунд в точке это слишком мало.");
                        log.Add("Для оценки потока сигнал должен усредняться в нулях источника по " + (2 * 15).ToString() + " с., а на вершине источника по " + lenght_reserve_for_final_cutting_sec.ToString() + " с.");
                        return;
                    }
                    if (purely_source_lenght_point > input_array.Length)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add(msg);
                        log.Add("Что при длине пассива в " + input_array.Length + " точек слишком много.");
                        return;
                    }
                    // The length plus 30 points does not fit, but the source itself does. The
                    // zeros are set to the widest span that leaves (int)(15 s in points) + 1 at
                    // each end. At 0.5 s per point with 1000 points, left = 31, right = 969 and
                    // the length becomes 938.
                    if (purely_source_lenght_point + 30 > input_array.Length)
                    {
                        there_are_problems_in_general_band_set = true;
                        log.Add(msg);
                        log.Add("Эта длина слишком велика, чтобы в массиве уместился источник + " + (2 * 7.5).ToString() + " c. с каждой стороны на усреднение в нулях.");
                        left_zero_number = ((int)(30 / (2 * sec_in_one_point))) + 1;
                        right_zero_number = (input_array.Length - ((int)(30 / (2 * sec_in_one_point))) - 1);
                        purely_source_lenght_point = (int)(right_zero_number - left_zero_number);
                        log.Add("Она автоматически исправлена на " + purely_source_lenght_point + ", что при " + sec_in_one_point + " секунд в точке и длине массива в " + input_array.Length + " точек является максимально возможным значением");
                    }
                }

                // Only the left zero is known, so the right zero is found by adding the length. An
                // overflow past the array is fatal, while landing inside the last 15 s is clamped.
                if (left_zero_number != null && right_zero_number == null)
                {
                    right_zero_number = left_zero_number + purely_source_lenght_point;
                    if (right_zero_number >= input_array.Length)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add("По номеру левого нуля " + left_zero_number + " и длине источника в " + purely_source_lenght_point + " точек вычислен номер правого нуля, равный " + right_zero_number + ",");
                        log.Add("Что при длине массива в " + input_array.Length + " точек слишком много");
                        return;
                    }
                    if (right_zero_number >= input_array.Length - (15 / (sec_in_one_point)))
                    {
                        there_are_problems_in_general_band_set = true;
                        log.Add("По номеру левого нуля " + left_zero_number + " и длине источника в " + purely_source_lenght_point + " точек вычислен номер правого нуля, равный " + right_zero_number + ",");
                        log.Add("Что при длине массива в " + input_array.Length + " точек слишком много (точка правого нуля должна умещаться в массиве и еще проходить усреднение сигнала  по " + (2 * 15).ToString() + "c. при заданном количестве секунд в точке, равном " + (sec_in_one_point).ToString() + ").");
                        // The clamp gives Length - (int)(15 / sec_in_one_point) - 1, which at 0.5
                        // s per point and 1000 points is 969.
                        right_zero_number = (input_array.Length - ((int)(15 / (sec_in_one_point))) - 1);
                        log.Add("Номер правого нуля исправлен на " + right_zero_number + ", что является минимальным допустимым значением.");
                    }
                }

                // Only the right zero is known, so the left zero is found by subtracting the
                // length, and a negative result stops construction.
                if (right_zero_number != null && left_zero_number == null)
                {
                    left_zero_number = right_zero_number - purely_source_lenght_point;
                    if (left_zero_number < 0)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_add_band_set = true;
                        log.Add("По номеру правого нуля " + right_zero_number + " и длине источника в " + purely_source_lenght_point + " точек вычислен номер левого нуля, равный " + left_zero_number + ".");
                        log.Add("Номер левого нуля не может быть отрицательным.");
                        return;
                    }
                }



                //Вычисление (или оценка) средней точки источника -- кульминации a-нуля в объединенном диапазоне
                if (culmination_number_for_a_in.HasValue)
                {
                    // A given culmination index is used as is. Otherwise it is derived: from the
                    // left zero, or from the middle of the array when no zero is known.
                    culmination_moment_number_from_a = culmination_number_for_a_in.Value;
                    msg = "Конструктору источника передан номер точки кульминации, равный " + culmination_number_for_a_in;
                }
                else
                {
                    if (left_zero_number != null)
                    {
                        // The midpoint uses integer division, so left = 1000 with length 1001
                        // gives 1000 + 500 = 1500.
                        culmination_moment_number_from_a = (int)(left_zero_number + purely_source_lenght_point / 2);
                        msg = "По номеру левого нуля, равному " + left_zero_number + ", и длине источника, равной " + purely_source_lenght_point + " точек, восстановлен номер точки кульминации, равный " + culmination_moment_number_from_a;
                    }
                    else
                    {
                        // With no zero known, the source is centered in the array, and both zeros
                        // are placed half the length on each side of it.
                        culmination_moment_number_from_a = input_array.Length / 2;
                        left_zero_number = culmination_moment_number_from_a - purely_source_lenght_point / 2;
                        right_zero_number = culmination_moment_number_from_a + purely_source_lenght_point / 2;
                    }
                }



                // The culmination must lie more than the final-cutting reserve from both ends of
                // the array. These checks log msg and stop, but leave the status flags unchanged.
                if (culmination_moment_number_from_a <= 0)
                {
                    log.Add(msg);
                    log.Add("Момент кульминации должен быть положительным");
                    return;
                }
                if (culmination_moment_number_from_a <= (lenght_reserve_for_final_cutting_sec / sec_in_one_point))
                {
                    log.Add(msg);
                    log.Add("При заданном значении в " + sec_in_one_point + " секунд в точке это слишком мало.");
                    log.Add("Для оценки потока сигнал должен усредняться в нулях источника по " + (2 * 15).ToString() + " с., а на вершине источника по " + lenght_reserve_for_final_cutting_sec.ToString() + " с.");
                    return;
                }
                if (culmination_moment_number_from_a >= input_array.Length)
                {
                    log.Add(msg);
                    log.Add("В то время как длина входного массива " + input_array.Length + " точек");
                    log.Add("Номер точки кульминации не может быть больше длины массива");
                    return;
                }
                if (culmination_moment_number_from_a >= input_array.Length - lenght_reserve_for_final_cutting_sec / sec_in_one_point)
                {
                    log.Add(msg);
                    log.Add("В то время как длина входного массива " + input_array.Length + " точек");
                    log.Add("Расстояние от точки кульминации до конца массива слишком мало");
                    return;
                }


                double[] array_for_median_filter_1_5_s = null;
                double[] array_for_svertka;
                bool check_bool = true;
                // The median window in points is made odd so that it has a center point. For
                // example, a window of 14 points becomes 15.
                int median_window_in_point = (int)(median_filter_window_sec / sec_in_one_point);
                int remainder;
                Math.DivRem(median_window_in_point, 2, out remainder);
                if (remainder == 0) median_window_in_point++;
                int culmination_moment_number_for_info_drift = 0;
                double min_value = 0;
                // A negative minimum shifts the whole input up so that its minimum becomes 0. With
                // a minimum of -3, every value gains 3. The array passed by the caller is changed,
                // not a copy.
                min_value = input_array.Min();
                if (min_value < 0)
                {
                    for (int i = 0; i < input_array.Length; i++) input_array[i] -= min_value;
                }


                if (svertka_regime != Svertka_regime.none)
                {
                    // The median-filtered copy is only fed to the convolution. The cut further
                    // down always comes from the shifted, unfiltered input_array. If filtering
                    // fails, the unfiltered array is used instead and the run goes on.
                    array_for_median_filter_1_5_s = Data_processing.Median_filter(input_array, median_window_in_point, 1, out check_bool, out msg);
                    if (check_bool == false)
                    {
                        there_are_problems_in_general_band_set = true;
                        log.Add("При попытке медианной фильтрации в основном луче произошла ошибка: ");
                        log.Add(msg);
                        log.Add("Медианная фильтрация не произведена");
                        array_for_median_filter_1_5_s = input_array;
                    }

                    array_for_svertka = null;


                    // These are the defaults in raw points: the half-width is twice 30 s rounded
                    // to points, so 120 at 0.5 s per point, and the size is the source length in
                    // points.
                    int half_lenght_of_svertka_function_points = (int)(2 * Math.Round(30 / sec_in_one_point)),
                    size_of_svertka_function_points = purely_source_lenght_point;

                    if (svertka_regime == Svertka_regime.initial_signal)
                    {
                        // The averaging step groups round(averaging_interval_before_svertka_sec /
                        // sec_in_one_point) points into one value. The index the convolution
                        // returns is later scaled back by that same factor.
                        array_for_svertka = Data_processing.Averaging(array_for_median_filter_1_5_s, (int)Math.Round(averaging_interval_before_svertka_sec / sec_in_one_point), out check_bool, out msg);
                        if (check_bool == false)
                        {
                            source_is_cutted_from_general_band_set = false;
                            there_are_problems_in_general_band_set = true;
                            log.Add("При попытке усреднить сигнал перед сверткой произошла ошибка: ");
                            log.Add(msg);
                            return;
                        }
                        // Here the window constants are in averaged 1 s blocks rather than points:
                        // 60 blocks is 2 × 30 s, and the size is the source length in blocks.
                        half_lenght_of_svertka_function_points = (int)(2 * Math.Round(30.0));
                        // At 0.5 s per point with a block of 2 points, a 1200-point source gives a
                        // convolution size of 600 blocks.
                        size_of_svertka_function_points = (int)(Math.Round(purely_source_lenght_point / Math.Round(averaging_interval_before_svertka_sec / sec_in_one_point)));
                    }
                    if (svertka_regime == Svertka_regime.scintillations)
                    {
                        // In the scintillations regime, the step difference is taken in absolute
                        // value, so the convolution sees how large the changes are and not their
                        // sign. No averaging is done, so the indices stay in raw points.
                        array_for_svertka = Data_processing.Difference_filter(array_for_median_filter_1_5_s, (int)Math.Round(difference_filter_step_before_svertka_sec / sec_in_one_point));
                        for (int i = 0; i < array_for_svertka.Length; i++) array_for_svertka[i] = Math.Abs(array_for_svertka[i]);
                    }


                    // Dropping the intermediate arrays once they are used releases their
                    // references before the next large allocation.
                    array_for_median_filter_1_5_s = null;

                    // The index the convolution returns becomes the refined culmination. In the
                    // averaged regime it is counted in blocks, in the scintillations regime in
                    // points.
                    culmination_moment_number_for_info_drift = Data_processing.Svertka
                    (array_for_svertka, half_lenght_of_svertka_function_points, size_of_svertka_function_points, out check_bool, out msg);


                    array_for_svertka = null;
                    if (check_bool == false)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add("При попытке свернуть сигнал с диаграммой направленности произошла ошибка: ");
                        log.Add(msg);
                        return;
                    }

                    // Scales a block index back to a point index. With a 2-point block, block 750
                    // becomes point 1500 of the full record.
                    if (svertka_regime == Svertka_regime.initial_signal) culmination_moment_number_in_full_record = culmination_moment_number_for_info_drift * (int)Math.Round(averaging_interval_before_svertka_sec / sec_in_one_point);
                    if (svertka_regime == Svertka_regime.scintillations) culmination_moment_number_in_full_record = culmination_moment_number_for_info_drift;
                }
                else
                {
                    // Without convolution, the culmination found from the hints stands for the
                    // full record.
                    culmination_moment_number_in_full_record = culmination_moment_number_from_a;
                }



                int excess_points_at_left_side = 0;
                // Zeros are built around the refined (or, without convolution, the given)
                // culmination only when the caller gave neither zero. Given zeros are kept even
                // if the convolution moves the culmination.
                if ((svertka_regime != Svertka_regime.none || left_zero_number == null) && left_zero_number_in == null && right_zero_number_in == null)
                {
                    // Symmetric zeros use integer halves, so an odd length loses one point: length
                    // 1001 around 1500 gives 1000 and 2000, a span of 1000.
                    left_zero_number = culmination_moment_number_in_full_record - purely_source_lenght_point / 2;
                    right_zero_number = culmination_moment_number_in_full_record + purely_source_lenght_point / 2;

                    // The re-centered zeros go through the same tests as the given ones. Zeros
                    // outside the array are fatal, while zeros inside the 15 s margin are clamped
                    // and flagged.
                    if (left_zero_number < 0)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add("После уточнения сверткой момент кульминации оказался равен " + culmination_moment_number_in_full_record);
                        log.Add("С учетом длины источника в " + purely_source_lenght_point + " точек номер левого нуля оказался равен " + left_zero_number + ",");
                        log.Add("Номер левого нуля не может быть отрицательным");
                        return;
                    }
                    if (right_zero_number >= input_array.Length)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add("После уточнения сверткой момент кульминации оказался равен " + culmination_moment_number_in_full_record);
                        log.Add("С учетом длины источника в " + purely_source_lenght_point + " точек номер правого нуля оказался равен " + right_zero_number + ",");
                        log.Add("В массиве источника всего " + input_array.Length + " точек.");
                        return;
                    }


                    if (left_zero_number <= (15 / (sec_in_one_point)))
                    {
                        there_are_problems_in_general_band_set = true;
                        log.Add("После уточнения сверткой момент кульминации оказался равен " + culmination_moment_number_in_full_record);
                        log.Add("С учетом длины источника в " + purely_source_lenght_point + " точек номер левого нуля оказался равен " + left_zero_number + ",");
                        log.Add("Что слишком мало для усреднения сигнала в нуле по " + (2 * 15).ToString() + "c. (при заданном количестве секунд в точке, равном " + (sec_in_one_point).ToString() + ").");
                        left_zero_number = (int)((15) / (sec_in_one_point)) + 1;
                        log.Add("Номер левого нуля исправлен на " + left_zero_number + ", что является минимальным допустимым значением.");
                    }

                    if (right_zero_number >= input_array.Length - (15 / (sec_in_one_point)))
                    {
                        there_are_problems_in_general_band_set = true;
                        log.Add("После уточнения сверткой момент кульминации оказался равен " + culmination_moment_number_in_full_record);
                        log.Add("С учетом длины источника в " + purely_source_lenght_point + " точек номер правого нуля оказался равен " + right_zero_number + ",");
                        log.Add("Что при длине массива в " + input_array.Length + " точек слишком много (точка правого нуля должна умещаться в массиве и еще проходить усреднение сигнала  по " + (2 * 15).ToString() + "c. при заданном количестве секунд в точке, равном " + (sec_in_one_point).ToString() + ").");
                        right_zero_number = (input_array.Length - (int)(15 / (sec_in_one_point)) - 1);
                        log.Add("Номер правого нуля исправлен на " + right_zero_number + ", что является минимальным допустимым значением.");


                    }
                }



                // The left margin kept before the left zero is capped at the final-cutting reserve
                // in points, R. At 0.5 s per point with a 60 s reserve, R = 120, so a left zero at
                // 1000 gives an excess of 880 and a margin of 120.
                int invalid_source_points_at_left_side = left_zero_number.Value;
                if (invalid_source_points_at_left_side > lenght_reserve_for_final_cutting_sec / sec_in_one_point)
                {
                    // Был запас "Вырезаемих сигналов". Он учитывается здесь
                    excess_points_at_left_side = invalid_source_points_at_left_side - (int)(lenght_reserve_for_final_cutting_sec / sec_in_one_point);
                    invalid_source_points_at_left_side = (int)(lenght_reserve_for_final_cutting_sec / sec_in_one_point);
                }

                // The right margin is whatever is left after the right zero, capped at R. With
                // 5000 points and a right zero at 3000, it is 2000, capped to 120.
                int invalid_source_points_at_right_side = input_array.Length - right_zero_number.Value;
                if (right_zero_number < input_array.Length - (int)(lenght_reserve_for_final_cutting_sec / sec_in_one_point)) invalid_source_points_at_right_side = (int)(lenght_reserve_for_final_cutting_sec / sec_in_one_point);

                // The cut array holds the left margin, the source length and the right margin in
                // that order. Array.Copy below fills as much of it as input_array has past the
                // excess.
                initial_signal_in_general_band_set = new double[invalid_source_points_at_left_side + purely_source_lenght_point + invalid_source_points_at_right_side];

                // Copies from excess_points_at_left_side, i.e. the excess left margin
                // beyond 60 s, so the cut keeps at most 60 s before the left zero, and fills the
                // target (left margin, source and right margin) as far as the record reaches.
                Array.Copy(input_array, excess_points_at_left_side, initial_signal_in_general_band_set, 0, Math.Min(initial_signal_in_general_band_set.Length, input_array.Length - excess_points_at_left_side));

                // Rebases the left zero into the cut array: 1000 - 880 = 120, which equals the
                // capped margin whenever an excess was removed.
                invalid_source_points_at_left_side = left_zero_number.Value - excess_points_at_left_side;

                left_zero_number_in_cutting_record = invalid_source_points_at_left_side;
                // The culmination and the right zero keep their distances from the left zero. A
                // culmination at 1500 and a right zero at 2000 become 620 and 1120 in the cut
                // array when its left zero is 120.
                int left_side_of_source_is_far_than_culmination_for_a = culmination_moment_number_in_full_record - left_zero_number.Value;

                culmination_number_in_cutting_record = left_zero_number_in_cutting_record + left_side_of_source_is_far_than_culmination_for_a;


                int right_side_of_source_is_far_than_culmination_for_a = right_zero_number.Value - culmination_moment_number_in_full_record;
                right_zero_number_in_cutting_record = culmination_number_in_cutting_record + right_side_of_source_is_far_than_culmination_for_a;

                // An optional second median filter runs on the cut signal with the same odd
                // window. A failure is only logged, and the problem flags are left unchanged.
                if (median_filter_1_5_s_is_need)
                {
                    initial_signal_in_general_band_set = Data_processing.Median_filter(initial_signal_in_general_band_set, median_window_in_point, 1, out check_bool, out msg);
                    if (check_bool == false)
                    {
                        log.Add("При попытке медианной фильтрации вырезанного сигнала произошла ошибка:");
                        log.Add(msg);
                    }
                }

            }/*public Source*/




        }/*class Source*/

    }/*class Form1*/

}/*namespace Big_and_useful_program_Windows_6*/
