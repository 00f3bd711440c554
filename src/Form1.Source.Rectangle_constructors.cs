/*
 * Builds a Source that holds a short "step" segment cut from a longer signal array, along with the
 * indices that mark its centre and the zero-signal points on either side. The first constructor
 * picks the seconds-per-point value from BSA_parameters.choosed_data_type. It then checks the
 * array length and the requested centre index against half-widths derived from that value. If
 * every check passes, it copies a widened window around the centre into
 * initial_signal_in_general_band_set. Each failed check sets
 * there_are_problems_in_general_band_set, writes messages to log and leaves the remaining fields
 * unassigned. The second constructor chains to the first, then records the file name and the
 * centre index in the full record.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        //Описание источника
        public partial class Source
        {
            /// <summary>
            /// Works in points rather than seconds, so every length in seconds is divided by
            /// sec_in_one_point before it is compared with array indices.
            /// </summary>
            internal Source(double[] input_array_rectangle,
                          int point_center_rectangle_cutting_record,
                          DateTime retangle_center_datetime_msk_in)
            {
                //Записываем значение секунд, заключенных в одной точке
                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.short_data)
                    sec_in_one_point = BSA_parameters.sec_in_one_point_typical_0_1s;
                else
                    if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.long_data)
                    sec_in_one_point = BSA_parameters.sec_in_one_point_typical_0_01s;
                else
                {
                    // Any data type other than short or long stops construction here, before the
                    // array is even looked at, so sec_in_one_point and all the cut fields keep
                    // their defaults.
                    there_are_problems_in_general_band_set = true;
                    source_is_cutted_from_general_band_set = false;
                    log.Add("Ступенька может быть вырезана из длинных или коротких данных, иные типы данных не допускаются.");
                    return;
                }
                // With a null array nothing is copied and no centre, zero or date fields are
                // assigned.
                if (input_array_rectangle == null)
                {
                    source_is_cutted_from_general_band_set = true;
                    there_are_problems_in_general_band_set = true;
                    log.Add("Незможно вырезать ступеньку из неинициализированного массива.");
                }
                else
                {
                    // Four seconds before the step, converted to points and truncated by the int
                    // cast; if sec_in_one_point were 0.1, this gives 40 points.
                    int half_lenght_rectangle_in_points = (int)(4 /*перед ступенькой*/ / sec_in_one_point);
                    // The array must hold at least three half-lengths: 120 points in the 0.1 s
                    // example.
                    if (input_array_rectangle.Length < 3 * half_lenght_rectangle_in_points)
                    {
                        source_is_cutted_from_general_band_set = true;
                        there_are_problems_in_general_band_set = true;
                        log.Add("Длина переданного массива составляет " + input_array_rectangle.Length + " точек.");
                        log.Add("При постоянной времени " + sec_in_one_point + 
                                " секунд для вырезания ступеньки требуется не менее " + (3*half_lenght_rectangle_in_points) + " точек.");
                    }
                    else
                    {
                        // A centre index of zero is rejected along with negative ones, so the
                        // smallest accepted value is 1 before the stricter margin check below.
                        if (point_center_rectangle_cutting_record <= 0)
                        {
                            there_are_problems_in_general_band_set = true;
                            source_is_cutted_from_general_band_set = false;
                            log.Add("В качестве номера центральной точки ступеньки в массиве передано число "
                                                          + point_center_rectangle_cutting_record);
                            log.Add("Значение должно быть положительным");
                        }
                        else
                        if (point_center_rectangle_cutting_record >= input_array_rectangle.Length)
                        {
                            there_are_problems_in_general_band_set = true;
                            source_is_cutted_from_general_band_set = false;
                            log.Add("В качестве номера центральной точки ступеньки в массиве передано число "
                                                          + point_center_rectangle_cutting_record);
                            log.Add("Значение должно быть меньше длины массива, равной " + input_array_rectangle.Length + " точек.");
                        }
                        else
                        {
                            // The control half-length is one and a half step half-lengths, 60
                            // points in the 0.1 s example, and the centre needs at least that many
                            // points on each side.
                            int half_lenght_control_record_in_points = 
                                (int)(1.5 * half_lenght_rectangle_in_points);
                            if (point_center_rectangle_cutting_record < half_lenght_control_record_in_points)
                            {
                                there_are_problems_in_general_band_set = true;
                                source_is_cutted_from_general_band_set = false;
                                log.Add("В качестве номера центральной точки ступеньки в массиве передано число "
                                                           + point_center_rectangle_cutting_record);
                                log.Add("Между началом массива и заданным центром ступеньки должен поместиться участок нулевого сигнала и половина самой ступеньки,");
                                log.Add("так что значение не должно быть меньше " + half_lenght_control_record_in_points + " точек.");
                            }
                            else
                                if (input_array_rectangle.Length - point_center_rectangle_cutting_record
                                                                   < half_lenght_control_record_in_points)
                            {
                                there_are_problems_in_general_band_set = true;
                                source_is_cutted_from_general_band_set = false;
                                log.Add("В качестве номера центральной точки ступеньки в массиве передано число "
                                              + point_center_rectangle_cutting_record + " при длине массива " + input_array_rectangle.Length);
                                log.Add("Между концом массива и заданным центром ступеньки должен поместиться участок нулевого сигнала и половина самой ступеньки,");
                                log.Add("так что расстояние не должно быть меньше " + half_lenght_control_record_in_points + " точек.");
                            }
                            else
                            {
                                // The observation time is stored only when every check has passed.
                                observation_datetime_msk = retangle_center_datetime_msk_in;
                                // Widens the copied window by the reserve, converted to points and
                                // truncated, so later cutting has room beyond the checked margins.
                                half_lenght_control_record_in_points += (int)(lenght_reserve_for_final_cutting_sec /
                                                                                                     sec_in_one_point);
                                // The widened window can run past either end of the array, so both
                                // ends are clamped and the copied segment may be shorter on one
                                // side than the other.
                                int window_begin_index = Math.Max(0, point_center_rectangle_cutting_record
                                                                                - half_lenght_control_record_in_points);
                                int window_end_index = Math.Min(
                                                         point_center_rectangle_cutting_record
                                                         + half_lenght_control_record_in_points,
                                                         input_array_rectangle.Length - 1);

                                // Both window ends are inclusive, hence the +1.
                                initial_signal_in_general_band_set = new double[window_end_index - window_begin_index + 1];

                                Array.Copy(input_array_rectangle, window_begin_index, initial_signal_in_general_band_set, 0,
                                                                  initial_signal_in_general_band_set.Length);

                                // The culmination index is kept in the coordinates of
                                // input_array_rectangle; it is not shifted by window_begin_index.
                                culmination_number_in_cutting_record = point_center_rectangle_cutting_record;

                                // Reuses the variable for a 5-second half-width, rounded rather
                                // than truncated this time: 50 points in the 0.1 s example.
                                half_lenght_control_record_in_points = (int)Math.Round(5 /*перед ступенькой*/ / sec_in_one_point);

                                // The zero points sit the same distance on each side of the
                                // culmination; with a centre of 60 and 50 points, they are 10 and
                                // 110.
                                left_zero_number_in_cutting_record = culmination_number_in_cutting_record
                                                                      - half_lenght_control_record_in_points;
                                right_zero_number_in_cutting_record = culmination_number_in_cutting_record
                                                                       + half_lenght_control_record_in_points;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Runs the array-cutting constructor first, then adds the file name and the
            /// culmination index in the full record.
            /// </summary>
            internal Source(
                            string general_file_name_in,
                            double[] input_array_rectangle,
                            int point_center_rectangle_cutting_record,
                            int point_center_rectangle_full_record,
                            DateTime retangle_center_datetime_msk_in) :
                      this(input_array_rectangle, point_center_rectangle_cutting_record, retangle_center_datetime_msk_in)
            {
                // Assigned whatever the chained constructor did, so the file name is present even
                // on a source that logged problems.
                general_file_name = general_file_name_in;
                //Записываем кульминационную точку
                if (point_center_rectangle_full_record <= 0)
                {
                    // A non-positive full-record index only adds a problem; flags set by the
                    // chained constructor are not cleared when it is valid.
                    there_are_problems_in_general_band_set = true;
                    source_is_cutted_from_general_band_set = false;
                    log.Add("В качестве номера центральной точки ступеньки в файле передано число "
                                                  + point_center_rectangle_full_record);
                    log.Add("Значение должно быть положительным");
                }
                else
                    culmination_moment_number_in_full_record = point_center_rectangle_full_record;
            }
        }
    }
}
