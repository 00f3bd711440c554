/*
 * Works out when a sky source culminates in Moscow solar time on a given date, and which receiver
 * beam and which recorded data files cover that moment. The source position is first precessed to
 * the observation year. The declination then selects either the nearest bands or the nearest BSA2
 * beams, depending on the selected data type. The right ascension is turned into a culmination
 * time of day. For non-RK16 data, that time and the beam width at the source declination decide
 * whether the observation window crosses an hour boundary and so needs a second hourly file.
 * Failures in any step come back through input_is_correct and mistake_information instead of
 * exceptions.
 */
using System;
using System.Collections.Generic;
using static Big_and_useful_program_Windows_6.Form1.BSA_parameters;

namespace Big_and_useful_program_Windows_6
{
public partial class Form1 : System.Windows.Forms.Form
{

    internal static partial class Astrometry
    {


        /// <summary>
        /// Index 0 is empty so that a month number from 1 to 12 can index its name directly.
        /// </summary>
        internal static string[] Months = { "", "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

        /// <summary>
        /// Every output is set to a default before any work, so callers get defined values even
        /// when a step fails; additional_file_name stays null unless the window spills into a
        /// neighbouring hour.
        /// </summary>
        internal static void Culmination_time_and_beam_source(double a_sec, double d_sec, int coordinate_year, DateTime date,
                         out DateTime observation_time_msk, out string general_file_name, out string additional_file_name, out BSA3_band nearest_band, out BSA3_band next_band, out BSA3_band next_beam_nearest_band,
                         out int general_beam_BSA2, out int additional_beam_BSA2, out double distance_to_nearest_band, out double distance_to_next_band, out double distance_to_next_beam_nearest_band,
                         out bool input_is_correct, out string mistake_information)
        {
            input_is_correct = true;
            mistake_information = "";
            observation_time_msk = new DateTime();
            general_file_name = "";
            additional_file_name = null;
            nearest_band = new BSA3_band();
            next_band = new BSA3_band();
            next_beam_nearest_band = new BSA3_band();
            general_beam_BSA2 = 0;
            additional_beam_BSA2 = 0;
            distance_to_nearest_band = 0;
            distance_to_next_band = 0;
            distance_to_next_beam_nearest_band = 0;

            double a, d;
            double d_0;
            // The declination d_0 returned here is in arcseconds, as the conversion to radians
            // further down assumes; the right ascension a goes on to the time calculation.
            Precess_and_antenna_slope(a_sec, coordinate_year, date.Year, d_sec, out d, out a, out d_0);

            if (choosed_data_type != Date_type.RK16)
            {
                // Passed by ref, so the band search may change this count.
                int bands_in_Telescope_range_number = 2;       //Надо превысить число лучей в диапазоне !!!
                List<BSA3_band> nearestBands;
                BSA_parameters.Nearest_bands(Declination_diapason_and_bands.Band_set_variants.nearest, d_0, ref bands_in_Telescope_range_number,
                        out nearestBands, null, null,
                        out distance_to_nearest_band, out next_beam_nearest_band,
                        out input_is_correct, out mistake_information);
                // Element 0 is the nearest band; the list is empty when the search has failed.
                if (input_is_correct) nearest_band = nearestBands[0];
                // Walks the list in order and takes the first band farther from d_0 than the
                // nearest one. If none qualifies, next_band stays the default band and
                // distance_to_next_band keeps the last element's distance; with an empty list it
                // stays 0.
                for (int i = 0; i < nearestBands.Count; i++)
                {
                    distance_to_next_band = Math.Abs(nearestBands[i].ideal_declination - d_0);
                    if (distance_to_next_band > distance_to_nearest_band)
                    {
                        next_band = nearestBands[i];
                        break;
                    }
                    
                }
                distance_to_next_beam_nearest_band = Math.Abs(d_0 - next_beam_nearest_band.ideal_declination);
            }
            else
            {
                // The RK16 path reports beam numbers instead of bands, so nearest_band, next_band
                // and their distances from the band search keep their defaults.
                BSA_parameters.Nearest_beam_BSA2(d_0,
                                        out general_beam_BSA2, out additional_beam_BSA2,
                                            out distance_to_nearest_band, out distance_to_next_band, out input_is_correct, out mistake_information);
            }            

            // A failure in either branch gets a context prefix, and the timing and file-name steps
            // are skipped.
            if (input_is_correct == false)
            { 
                mistake_information = "При попытке определить ближайший луч произошла ошибка: " + mistake_information;
            }
            else
            { 
                // In the RK16 path nearest_band is still the default band, so this is its default
                // registrator number; only the non-RK16 file names use it.
                int registrator_number = nearest_band.registrator_number;
                // Drops the time of day so the culmination time is measured from midnight of the
                // requested date.
                DateTime moscow_Csar_time_from_date = new DateTime(date.Year, date.Month, date.Day);
                //Считаем момент времени по звездному врмемени в простых абсолютных единицах (точкой на сутках будет середина суток, а не их начало, потому что
                //в тупую смешивать правила подсчета посуточных и многосуточных числе крайне неаккуратно.
                double c1, c2, c3;
                // The right ascension is reduced to three values, which are the only source input
                // to the conversion into Moscow solar time.
                Coordinate_reduction(a, out c1, out c2, out c3);

                double sec_from_midnight_to_passing_zero_meridian_under_source;
                double min_from_midnight_to_passing_zero_meridian_under_source;
                double hour_from_midnight_to_passing_zero_meridian_under_source;
                bool are_culmination_observable;
                double? star_hour_longitude_deviation_from_one_revolution_relatively_to_ideal;
                double? star_minute_longitude_deviation_from_one_revolution_relatively_to_ideal;
                double? star_second_longitude_deviation_from_one_revolution_relatively_to_ideal;
                Moscow_Solar_Time_From_Star_Time(moscow_Csar_time_from_date,
                    c1, c2, c3,
                    out hour_from_midnight_to_passing_zero_meridian_under_source, out min_from_midnight_to_passing_zero_meridian_under_source, out sec_from_midnight_to_passing_zero_meridian_under_source,
                    out are_culmination_observable,
                    out star_hour_longitude_deviation_from_one_revolution_relatively_to_ideal,
                    out star_minute_longitude_deviation_from_one_revolution_relatively_to_ideal,
                    out star_second_longitude_deviation_from_one_revolution_relatively_to_ideal,
                    out input_is_correct, out mistake_information);
                // A failure here leaves observation_time_msk at its default and no file names set.
                if (input_is_correct == false)
                { 
                    mistake_information = "При попытке рассчитать момент кульминации источника по московскому солнечному времени на основе его прямого восхождения произошла ошибка: " + mistake_information;
                }
                else
                { 
                    // Hours and minutes are rounded separately into one DateTime on the same
                    // calendar day; the rounded seconds are added, so 59.5 s and more carry over.
                    observation_time_msk = new DateTime(moscow_Csar_time_from_date.Year, moscow_Csar_time_from_date.Month, moscow_Csar_time_from_date.Day,
                        (int)Math.Round(hour_from_midnight_to_passing_zero_meridian_under_source), (int)Math.Round(min_from_midnight_to_passing_zero_meridian_under_source),
                        0).AddSeconds(Math.Round(sec_from_midnight_to_passing_zero_meridian_under_source));

                    if (choosed_data_type == Date_type.RK16)
                    { 
                        // RK16 data is named by day, so only the date is needed.
                        general_file_name = Current_day.File_name_from_date(date);
                    }
                    else
                    {
                        // The hour is truncated and one is added. For example, a culmination at
                        // hour 13 on 5 March 2024 gives 14:00, and the file name is built from
                        // that hour.
                        DateTime general_greenwich_time = moscow_Csar_time_from_date.AddHours((int)hour_from_midnight_to_passing_zero_meridian_under_source + 1);
                        String shortened_file_extension = ".pnt";
                        if (choosed_data_type == Date_type.long_data)
                            shortened_file_extension = ".pnthr";
                        // Builds ddMMyy_HH_N<registrator>_00 plus the extension; for the example
                        // above with registrator 3 this gives 050324_14_N3_00.pnt.
                        general_file_name = general_greenwich_time.Day.ToString("d2") + general_greenwich_time.Month.ToString("d2") + (general_greenwich_time.Year - 2000).ToString("d2") + "_" +
                                              general_greenwich_time.Hour.ToString("d2") + "_N" + registrator_number + "_00" + shortened_file_extension;

                        // Arcseconds to radians: 180·3600 arcseconds make π radians.
                        double d_in_rad = d_0 * Math.PI / (180 * 3600);
                        double cos_d = Math.Cos(d_in_rad);
                        // Dividing by cos d widens the window as the source moves away from the
                        // equator, so at 60° declination it is twice as wide as at 0°.
                        double diagram_width = (Source.lenght_source_coefficient_sec / cos_d);
                        double observation_interval_in_time_measure = 0;
                        observation_interval_in_time_measure = diagram_width * Source.multiplier_for_lenght_reserve_for_svertka;
                        // Half the window before culmination, truncated to whole seconds. If this
                        // start falls in the previous hour, that hour's file is also needed.
                        DateTime fisrt_cut_range_point_in_moscow_time = observation_time_msk.AddSeconds(-(int)(observation_interval_in_time_measure / 2));
                        if (fisrt_cut_range_point_in_moscow_time.Hour != observation_time_msk.Hour)
                        {
                            DateTime second_greenwich_time = general_greenwich_time.AddHours(-1);
                            additional_file_name = second_greenwich_time.Day.ToString("d2") + second_greenwich_time.Month.ToString("d2") + (second_greenwich_time.Year - 2000).ToString("d2") + "_" +
                                                    second_greenwich_time.Hour.ToString("d2") + "_N" + registrator_number + "_00" + shortened_file_extension;

                            // Repeats the check with a narrower window of beam width plus 120 s.
                            // If that window fits in the hour, the extra file is marked as needed
                            // only when cutting with convolution.
                            observation_interval_in_time_measure = diagram_width + 120;
                            fisrt_cut_range_point_in_moscow_time = observation_time_msk.AddSeconds(-(int)(observation_interval_in_time_measure / 2));
                            if (fisrt_cut_range_point_in_moscow_time.Hour == observation_time_msk.Hour)
                                additional_file_name = additional_file_name + ", но только если вырезать со сверткой.";
                        }
                        else
                        {
                            // Reached only when the start stays in the hour, so at most one
                            // additional file is named; here the end of the window is tested
                            // against the next hour.
                            DateTime end_cut_range_point_in_moscow_time = observation_time_msk.AddSeconds((int)(observation_interval_in_time_measure / 2));
                            if (end_cut_range_point_in_moscow_time.Hour != observation_time_msk.Hour)
                            {
                                DateTime second_greenwich_time = general_greenwich_time.AddHours(1);
                                additional_file_name = second_greenwich_time.Day.ToString("d2") + second_greenwich_time.Month.ToString("d2") + (second_greenwich_time.Year - 2000).ToString("d2") + "_" +
                                                        second_greenwich_time.Hour.ToString("d2") + "_N" + registrator_number + "_00" + shortened_file_extension;

                                observation_interval_in_time_measure = diagram_width + 120;
                                // The start variable is reused to hold the end of the narrower
                                // window for the same test.
                                fisrt_cut_range_point_in_moscow_time = observation_time_msk.AddSeconds((int)(observation_interval_in_time_measure / 2));
                                if (fisrt_cut_range_point_in_moscow_time.Hour == observation_time_msk.Hour)
                                    additional_file_name = additional_file_name + ", но только если вырезать со сверткой.";
                            }

                        }
                     }
                }
            }

        }

    }

}
}
