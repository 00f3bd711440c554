/*
 * Converts between sky positions, culmination moments counted in recording points, calendar dates,
 * sidereal time and angular distance from the Sun, for one value at a time or for whole lists of
 * sources. Coordinates_from_apparent_culmination_moment and
 * Apparent_culmination_moment_from_coordinates apply the same right-ascension correction in
 * opposite directions, and Precess_and_antenna_slope repeats the forward half without the point
 * count. Julian dates feed Star_Time, which Moscow_Solar_Time_From_Star_Time calls to turn a
 * sidereal time back into clock time, while Coordinate_reduction splits second counts for printing
 * and for the lists. The list methods chain Precess, the daily Sun table and Elongation_sec, and
 * report failed checks through flags, messages or logs. Where seconds are used, right ascensions
 * are time seconds and declinations are arcseconds.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Big_and_useful_program_Windows_6
{
    public
    partial class Form1
    {
        internal static
        partial class Astrometry
        {
            /// <summary>
            /// Вычисляет координаты источника на заданный год по апарентному моменту кульминации.
            /// </summary>
            ///<param name="apparent_culmination_point_number">Номер точки апарентной кульминации</param>
            ///<param name="sec_in_one_point">Количество секунд в одной точке</param>
            ///<param name="year_of_observation">Год наблюдения</param>
            ///<param name="year_of_out_coordinates">Год, на который вычисляются координаты</param>
            ///<param name="d_year_observ_sec">Склонение на год наблюдения в секундах</param>
            ///<param name="begin_of_observation_in_star_time_sec">Начало наблюдения в звездном времени в секундах</param>
            ///<param name="alpha_out_year_sec">Полученное действительное прямое восхождение</param>
            ///<param name="delta_out_year_sec">Полученное действительное склонение</param>
            ///<param name="input_is_correct">Флаг, валидны ли полученные результаты</param>
            ///<param name="mistake_information">Сообщение об отказе в случае невалидности</param>
            internal static
            void
            Coordinates_from_apparent_culmination_moment
            (
            double apparent_culmination_point_number,
            double sec_in_one_point,
            int year_of_observation,
            int year_of_out_coordinates,
            double d_year_observ_sec,
            double begin_of_observation_in_star_time_sec,

            out double alpha_out_year_sec,
            out double delta_out_year_sec,
            out bool input_is_correct,
            out string mistake_information
            )
            {
                // Turns the culmination point number into time elapsed since the start. Points
                // times seconds per point gives solar seconds, and multiplying by
                // star_second_quantity_in_1_solar_second gives sidereal seconds: 1000 points at
                // 0.5 s per point are 500 solar seconds before the factor is applied. The points
                // count at the end of Apparent_culmination_moment_from_coordinates divides by the
                // same factor, so the two methods stay inverse only while both use it.
                double delta_in_prematurely_culmination_day_rad
                    = apparent_culmination_point_number * sec_in_one_point * star_second_quantity_in_1_solar_second;
                // Time seconds become radians. One arcsecond is 4.8481368E-06 rad and one time
                // second spans 15 arcseconds, so the combined step is 7.2722052E-05 rad, which is
                // the divisor used further down to go back.
                delta_in_prematurely_culmination_day_rad
                    = delta_in_prematurely_culmination_day_rad
                    * 4.8481368E-06 // sec to radian
                    * 15.0; // time to arc
                // The sidereal start of observation is turned into an angle the same way; adding
                // the elapsed angle gives the right ascension on the meridian at the culmination
                // point, before the correction below.
                double alpha_in_source_StarTime_rad = begin_of_observation_in_star_time_sec * 4.8481368E-06 * 15.0;
                alpha_in_source_StarTime_rad = alpha_in_source_StarTime_rad + delta_in_prematurely_culmination_day_rad;
                // Declination arrives in arcseconds, so it takes only the 4.8481368E-06 factor and
                // not the 15 used for right ascension in time seconds.
                double delta_in_source_years_rad = d_year_observ_sec * 4.8481368E-06;
                // X1, X2 and X3 are the coefficients of the quadratic X1·X² − X2·X + X3 = 0, built
                // from the fixed angles 0.956829 and 0.008436 rad and the declination; X1 depends
                // only on the two constants.
                double Trigonometric_function_X1
                    = Math.Sin(0.956829) * Math.Sin(0.956829)
                    * Math.Cos(0.008436) * Math.Cos(0.008436)
                    + Math.Cos(0.956829) * Math.Cos(0.956829);
                double Trigonometric_function_X2
                    = 2.0 * Math.Sin(0.956829) * Math.Cos(0.008436)
                    * Math.Sin(delta_in_source_years_rad);
                double Trigonometric_function_X3
                    = Math.Sin(delta_in_source_years_rad) * Math.Sin(delta_in_source_years_rad)
                    - Math.Cos(0.956829) * Math.Cos(0.956829);
                // The root with the plus sign of the square root is taken. The next steps compute
                // t = X·sin(0.008436)/cos δ and then atan(t/√(1−t²)), which equals asin(t), so the
                // right ascension is shifted by asin(t). Here δ is the observation-year
                // declination and the term is added; the two other methods subtract the same term
                // built from the precessed declination, so the three copies must change together.
                double Trigonometric_function_X = (Trigonometric_function_X2 + Math.Sqrt(Trigonometric_function_X2 * Trigonometric_function_X2 - 4.0 * Trigonometric_function_X1 * Trigonometric_function_X3)) / (Trigonometric_function_X1 * 2.0);
                double delta_correctional_trigometric_function_tangens
                    = (Trigonometric_function_X * Math.Sin(0.008436)) / Math.Cos(delta_in_source_years_rad);
                double delta_correctional_trigometric_function
                    = Math.Sqrt(1.0 - delta_correctional_trigometric_function_tangens * delta_correctional_trigometric_function_tangens);
                double delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function
                    = delta_correctional_trigometric_function_tangens / delta_correctional_trigometric_function;
                double alpha_in_source_StarTime_rad_delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function
                    = alpha_in_source_StarTime_rad
                    + Math.Atan(delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function);

                // Dividing by 7.2722052E-05 turns radians back into sidereal time seconds; for
                // example 0.2617994 rad gives 3600 s, one hour.
                double alpha_in_source_StarTime_s
                    = alpha_in_source_StarTime_rad_delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function
                    / 7.2722052E-05;

                // One day is subtracted once, so a sum between 86400 and 172800 s ends in the
                // range of one day; for example 87000 s becomes 600 s.
                if (alpha_in_source_StarTime_s >= 86400.0)
                    alpha_in_source_StarTime_s = alpha_in_source_StarTime_s - 86400.0;

                Coordinate_reduction(alpha_in_source_StarTime_s, out double alpha_in_hours, out double alpha_in_min, out double alpha_in_sec_1);

                double delta_in_source_years_grad;
                double delta_in_source_years_min;
                double delta_in_source_years_sec;
                Coordinate_reduction(d_year_observ_sec, out delta_in_source_years_grad, out delta_in_source_years_min, out delta_in_source_years_sec);

                // Precess receives the corrected right ascension in time seconds and the
                // declination in arcseconds exactly as passed in. It supplies all four out
                // parameters of this method, including the validity flag and the message.
                Precess(alpha_in_source_StarTime_s,
                    d_year_observ_sec,
                    year_of_observation,
                    year_of_out_coordinates,
                    out alpha_out_year_sec,
                    out delta_out_year_sec,
                    out input_is_correct,
                    out mistake_information
                    );
                // On a failed conversion the method returns at once, and the out values are
                // whatever Precess assigned.
                if (input_is_correct == false)
                    return;

                Coordinate_reduction(alpha_out_year_sec, out double alpha_year_out_hours, out double alpha_year_out_min, out double alpha_year_out_sec_1);

                Coordinate_reduction(delta_out_year_sec, out double delta_year_out_grad, out double delta_year_out_min, out double delta_year_out_sec_1);
            }

            /// <summary>
            /// Вычисляет момент кульминации источника в точках по его координатам.
            /// </summary>
            /// <param name="secondes_quantity_in_one_point">
            /// Количество секунд в одной точке
            /// </param>
            /// <param name="alpha_in_sec">
            /// </param>
            ///<param name="year_in">
            ///</param>
            ///<param name="year_out">
            ///</param>
            ///<param name="delta_in_sec">
            ///</param>
            ///<param name="begin_in_star_time_sec">
            ///Начало наблюдения в звездном времени в секундах
            ///</param>
            ///<param name="moment_of_culmination_in_points">
            ///Момент кульминации в точках от начала наблюдения
            ///</param>
            ///<param name="alpha_true_year_out_sec">
            ///Полученное действительное прямое восхождение
            ///</param>
            ///<param name="alpha_apparent_sec">
            ///Полученное апарентное прямое восхождение
            ///</param>
            ///<param name="delta_out_sec">
            ///Полученное действительное склонение
            ///</param>
            internal static
            void
            Apparent_culmination_moment_from_coordinates
            (
            double secondes_quantity_in_one_point,
            double alpha_in_sec,
            int year_in,
            int year_out,
            double delta_in_sec,
            int begin_in_star_time_sec,

            out int moment_of_culmination_in_points,
            out double alpha_true_year_out_sec,
            out double alpha_apparent_sec,
            out double delta_out_sec
            )
            {
                // The input right ascension (time seconds) and declination (arcseconds) are
                // converted to radians; the out values come back in the same two units.
                double alpha_in_rad = alpha_in_sec * 4.8481368E-06 * 15.0;
                double alpha_true_year_out_rad = 0.0;
                double delta_in_rad = delta_in_sec * 4.8481368E-06;
                double delta_out_rad_particularly = 0.0;
                double alpha_apparent_rad = 0.0;

                // Both constants are arcseconds per year. Right ascension moves by 46.1″ +
                // 20.0″·sin α·tan δ and declination by 20.0″·cos α for each year between year_in
                // and year_out.
                double h_half_increment = 46.1;
                double min_half_increment = 20.0;

                min_half_increment *= 4.8481368E-06;// sec to radian
                h_half_increment *= 4.8481368E-06;// sec to radian

                // The year difference is a whole number taken from two integers and may be
                // negative, which runs the shift backward. From year 2000 to 2024 it is 24, so the
                // constant part alone adds 46.1·24 = 1106.4″, that is 73.76 time seconds of right
                // ascension.
                double year = (year_out - year_in);

                double alpha_calculated = alpha_in_rad;
                double delta_calculated = delta_in_rad;
                // There are two passes. The first evaluates the rates at the input position, and
                // the second evaluates them at the midpoint between the input and the first
                // result, so the whole interval uses mid-interval rates. Each pass starts again
                // from alpha_in_rad and delta_in_rad, so only the point of evaluation changes.
                for (int i = 0; i < 2; i++)
                {
                    alpha_true_year_out_rad
                        = alpha_in_rad + (h_half_increment + min_half_increment * Math.Sin(alpha_calculated) * Math.Tan(delta_calculated)) * year;

                    delta_out_rad_particularly = delta_in_rad + min_half_increment * Math.Cos(alpha_calculated) * year;

                    alpha_calculated = (alpha_true_year_out_rad + alpha_in_rad) / 2.0;
                    delta_calculated = (delta_out_rad_particularly + delta_in_rad) / 2.0;
                }

                // A right ascension above 6.28318512 rad is reduced once by that amount before it
                // is converted to time seconds.
                if (alpha_true_year_out_rad > 6.28318512)
                    alpha_true_year_out_rad = alpha_true_year_out_rad - 6.28318512;

                // 7.2722052E-05 rad per time second (4.8481368E-06 × 15) converts the precessed
                // right ascension back; the declination on the next line uses the plain arcsecond
                // factor.
                alpha_true_year_out_sec = alpha_true_year_out_rad / 7.2722052E-05; //радианы в секунды времени

                delta_out_sec = delta_out_rad_particularly / 4.8481368E-06; //радианы в угловые секунды


                // This is the same correction as in Coordinates_from_apparent_culmination_moment,
                // evaluated with the precessed declination and subtracted rather than added, which
                // turns the true right ascension into the apparent one.
                double Trigonometric_function_X1
                    = Math.Sin(0.956829) * Math.Sin(0.956829)
                    * Math.Cos(0.008436) * Math.Cos(0.008436)
                    + Math.Cos(0.956829) * Math.Cos(0.956829);
                double Trigonometric_function_X2
                    = 2.0 * Math.Sin(0.956829) * Math.Cos(0.008436)
                    * Math.Sin(delta_out_rad_particularly);
                double Trigonometric_function_X3
                    = Math.Sin(delta_out_rad_particularly) * Math.Sin(delta_out_rad_particularly)
                    - Math.Cos(0.956829) * Math.Cos(0.956829);
                double Trigonometric_function_X = (Trigonometric_function_X2 + Math.Sqrt(Trigonometric_function_X2 * Trigonometric_function_X2 - 4.0 * Trigonometric_function_X1 * Trigonometric_function_X3)) / (Trigonometric_function_X1 * 2.0);
                double delta_correctional_trigometric_function_tangens
                    = (Trigonometric_function_X * Math.Sin(0.008436)) / Math.Cos(delta_out_rad_particularly);
                double delta_correctional_trigometric_function
                    = Math.Sqrt(1.0 - delta_correctional_trigometric_function_tangens * delta_correctional_trigometric_function_tangens);
                double temp_delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function
                    = delta_correctional_trigometric_function_tangens / delta_correctional_trigometric_function;
                alpha_true_year_out_rad
                    = alpha_true_year_out_rad - Math.Atan(temp_delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function);

                // Apparent and corrected values are the same number here. alpha_true_year_out_sec
                // was stored before the subtraction, so it keeps the uncorrected precessed right
                // ascension.
                alpha_apparent_rad = alpha_true_year_out_rad;

                alpha_apparent_sec = alpha_apparent_rad / 7.2722052E-05; //радианы в секунды времени

                // begin_in_star_time_sec is an int in this method; multiplied by 15 and
                // 4.8481368E-06 it becomes the sidereal angle at the start of observation.
                double alpha_in_source_StarTime_rad = begin_in_star_time_sec * 15 * 4.8481368E-06;
                // The angle from the start to the culmination must not be negative. If the source
                // culminates at a smaller angle than the start, the difference is taken across the
                // day boundary as 6.28318512 − start + alpha, so a start at 23 h and an apparent
                // right ascension of 1 h give two hours rather than minus twenty-two.
                double delta_error_rad_1 = alpha_true_year_out_rad - alpha_in_source_StarTime_rad;
                if (alpha_true_year_out_rad < alpha_in_source_StarTime_rad)
                    delta_error_rad_1 = 6.28318512 - alpha_in_source_StarTime_rad + alpha_true_year_out_rad;
                // Dividing by star_second_quantity_in_1_solar_second reverses the multiplication
                // in Coordinates_from_apparent_culmination_moment and turns the sidereal interval
                // into solar time before it is counted in points.
                delta_error_rad_1
                    = delta_error_rad_1 / star_second_quantity_in_1_solar_second;
                // The interval in radians is divided by the radians in one point, 7.2722052E-05
                // times secondes_quantity_in_one_point. One hour (0.2617994 rad) at 0.5 s per
                // point gives 7200 points, divided by the factor applied on the line above.
                double points_from_begin_to_culmination
                    = delta_error_rad_1 / (7.2722052E-05 * secondes_quantity_in_one_point);
                // Math.Round uses .NET's default midpoint-to-even rule, so 7200.5 becomes 7200 and
                // 7201.5 becomes 7202; after rounding, the cast to int drops no fraction.
                points_from_begin_to_culmination = Math.Round(points_from_begin_to_culmination);

                moment_of_culmination_in_points = (int)points_from_begin_to_culmination;
            }

            /// <summary>
            /// Пересчитывает координаты на год year_out и вычисляет апарентное прямое восхождение.
            /// </summary>
            /// <param name="alpha_in_sec">
            /// </param>
            ///<param name="year_in">
            ///</param>
            ///<param name="year_out">
            ///</param>
            ///<param name="delta_in_sec">
            ///</param>
            ///<param name="alpha_true_year_out_sec">
            ///Полученное действительное прямое восхождение
            ///</param>
            ///<param name="alpha_apparent_sec">
            ///Полученное апарентное прямое восхождение
            ///</param>
            ///<param name="delta_out_sec">
            ///Полученное действительное склонение
            ///</param>
            internal static
            void
            Precess_and_antenna_slope
            (
            double alpha_in_sec,
            int year_in,
            int year_out,
            double delta_in_sec,

            out double alpha_true_year_out_sec,
            out double alpha_apparent_sec,
            out double delta_out_sec
            )
            {
                // Repeats the first half of Apparent_culmination_moment_from_coordinates step for
                // step: the same two-pass shift by 46.1″ and 20.0″ per year, the single wrap and
                // the same unit conversions. A change to the formulas in one method needs the same
                // change in the other and in the correction of
                // Coordinates_from_apparent_culmination_moment.
                double alpha_in_rad = alpha_in_sec * 4.8481368E-06 * 15.0;
                double alpha_true_year_out_rad = 0.0;
                double delta_in_rad = delta_in_sec * 4.8481368E-06;
                double delta_out_rad_particularly = 0.0;
                double alpha_apparent_rad = 0.0;

                double h_half_increment = 46.1;
                double min_half_increment = 20.0;

                min_half_increment *= 4.8481368E-06;// sec to radian
                h_half_increment *= 4.8481368E-06;// sec to radian

                // When year_out equals year_in the difference is zero, and the coordinates change
                // only through the wrap and the correction; a negative difference runs the shift
                // backward.
                double year = (year_out - year_in);

                double alpha_calculated = alpha_in_rad;
                double delta_calculated = delta_in_rad;
                for (int i = 0; i < 2; i++)
                {
                    alpha_true_year_out_rad
                        = alpha_in_rad + (h_half_increment + min_half_increment * Math.Sin(alpha_calculated) * Math.Tan(delta_calculated)) * year;

                    delta_out_rad_particularly = delta_in_rad + min_half_increment * Math.Cos(alpha_calculated) * year;

                    alpha_calculated = (alpha_true_year_out_rad + alpha_in_rad) / 2.0;
                    delta_calculated = (delta_out_rad_particularly + delta_in_rad) / 2.0;
                }

                // Values above 6.28318512 rad are reduced once by that amount, as in the sibling
                // method.
                if (alpha_true_year_out_rad > 6.28318512)
                    alpha_true_year_out_rad = alpha_true_year_out_rad - 6.28318512;

                alpha_true_year_out_sec = alpha_true_year_out_rad / 7.2722052E-05; //радианы в секунды времени

                delta_out_sec = delta_out_rad_particularly / 4.8481368E-06; //радианы в угловые секунды


                // The apparent value differs from the true one by asin(X·sin(0.008436)/cos δ),
                // evaluated at the precessed declination; the atan of t/√(1−t²) below is that
                // arcsine written through the tangent.
                double Trigonometric_function_X1
                    = Math.Sin(0.956829) * Math.Sin(0.956829)
                    * Math.Cos(0.008436) * Math.Cos(0.008436)
                    + Math.Cos(0.956829) * Math.Cos(0.956829);
                double Trigonometric_function_X2
                    = 2.0 * Math.Sin(0.956829) * Math.Cos(0.008436)
                    * Math.Sin(delta_out_rad_particularly);
                double Trigonometric_function_X3
                    = Math.Sin(delta_out_rad_particularly) * Math.Sin(delta_out_rad_particularly)
                    - Math.Cos(0.956829) * Math.Cos(0.956829);
                double Trigonometric_function_X = (Trigonometric_function_X2 + Math.Sqrt(Trigonometric_function_X2 * Trigonometric_function_X2 - 4.0 * Trigonometric_function_X1 * Trigonometric_function_X3)) / (Trigonometric_function_X1 * 2.0);
                double delta_correctional_trigometric_function_tangens
                    = (Trigonometric_function_X * Math.Sin(0.008436)) / Math.Cos(delta_out_rad_particularly);
                double delta_correctional_trigometric_function
                    = Math.Sqrt(1.0 - delta_correctional_trigometric_function_tangens * delta_correctional_trigometric_function_tangens);
                double temp_delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function
                    = delta_correctional_trigometric_function_tangens / delta_correctional_trigometric_function;
                alpha_true_year_out_rad
                    = alpha_true_year_out_rad - Math.Atan(temp_delta_correctional_trigometric_function_tangens_divisional_delta_correctional_trigometric_function);

                // alpha_true_year_out_sec was written before the correction, so the two out right
                // ascensions differ by exactly the subtracted term, converted to time seconds.
                alpha_apparent_rad = alpha_true_year_out_rad;

                alpha_apparent_sec = alpha_apparent_rad / 7.2722052E-05; //радианы в секунды времени
            }

            /// <summary>
            /// Переводит координату из секунд в часы (градусы), минуты и секунды
            /// </summary>
            /// <param name="coord_s">
            /// координата в секундах</param>
            ///<param name="hours_or_degrees">
            ///полные часы или градусы</param>
            ///<param name="m">
            ///минуты</param>
            ///<param name="s">
            ///секунды</param>
            internal static
            void Coordinate_reduction(
                double coord_s,
                out double hours_or_degrees,
                out double m,
                out double s
                )
            {
                // The split works on the absolute value and then puts the sign back on every part,
                // so −3725.5 s gives −1, −2 and −5.5. A negative value under one minute carries
                // its sign only on the seconds: −0.5 s gives 0, 0 and −0.5.
                bool negative = false;
                if (coord_s < 0)
                    negative = true;
                coord_s = Math.Abs(coord_s);

                // Hours (or degrees) are whole 3600-second blocks, minutes are whole 60-second
                // blocks of what is left, and the seconds keep the fraction, so 3725.5 gives 1, 2
                // and 5.5.
                hours_or_degrees = Math.Floor(coord_s / 3600);
                m = Math.Floor((coord_s - hours_or_degrees * 3600) / 60);
                s = coord_s - hours_or_degrees * 3600 - m * 60;

                if (negative)
                {
                    hours_or_degrees = 0.0 - hours_or_degrees;
                    m = 0.0 - m;
                    s = 0.0 - s;
                }
            }

            /// <summary>
            /// Переводит координату из секунд в целые часы (градусы), минуты и секунды
            /// </summary>
            /// <param name="coord_s">
            /// координата в секундах</param>
            ///<param name="hours_or_degrees">
            ///полные часы или градусы</param>
            ///<param name="m">
            ///минуты</param>
            ///<param name="s">
            ///округленные секунды</param>
            internal static
            void Coordinate_reduction(
                double coord_s,
                out int hours_or_degrees,
                out int m,
                out int s
                )
            {
                // The split matches the double overload, but the seconds are rounded with
                // Math.Round's default midpoint-to-even rule, so 12.5 s becomes 12 and 13.5 s
                // becomes 14. Hours and minutes are floored first and the rounding does not change
                // them.
                bool negative = false;
                if (coord_s < 0)
                    negative = true;
                coord_s = Math.Abs(coord_s);

                hours_or_degrees = (int)Math.Floor(coord_s / 3600);
                m = (int)Math.Floor((coord_s - hours_or_degrees * 3600) / 60);
                s = (int)Math.Round(coord_s - hours_or_degrees * 3600 - m * 60);

                if (negative)
                {
                    hours_or_degrees = 0 - hours_or_degrees;
                    m = 0 - m;
                    s = 0 - s;
                }
            }

            /// <summary>
            /// Возвращает координату в виде: "03 21 14"
            /// </summary>
            /// <param name="coord_s"></param>
            /// <returns></returns>
            internal static
            string Coordinate_for_print(double coord_s)
            {
                // Uses the int overload, so the seconds are rounded. Each part is printed with at
                // least two digits and its own sign: 12074 s gives "03 21 14" and −3725 s gives
                // "-01 -02 -05".
                Coordinate_reduction(
                    coord_s,
                    out int h, out int m, out int s
                    );
                return h.ToString("d2") + " " + m.ToString("d2") + " " + s.ToString("d2");
            }

            /// <summary>
            /// Элонгация получается от прецессированных координат.
            /// Элонгация - угловое расстояние до центра Солнца
            /// </summary>
            /// <param name="a_source_sec">решение в секундах</param>
            /// <param name="d_source_sec">решение в секундах</param>
            /// <param name="a_Sun_sec">решение в секундах</param>
            /// <param name="d_Sun_sec">решение в секундах</param>
            /// <param name="input_is_correct"></param>
            /// <param name="mistake_information"></param>
            /// <returns></returns>
            internal static
            double Elongation_sec(
                double a_source_sec,
                double d_source_sec,
                double a_Sun_sec,
                double d_Sun_sec,

                out bool input_is_correct,
                out string mistake_information
                )
            {
                // Only the source position is validated: right ascension from −0.001 to 86400 time
                // seconds and declination within ±324000 arcseconds (±90°), while the Sun's
                // coordinates are used as given. The first failed check returns 0 with the flag
                // cleared and a message that includes the bad value.
                input_is_correct = true;
                mistake_information = "";

                if (a_source_sec < -0.001)
                {
                    input_is_correct = false;
                    mistake_information = "прямому восхождению источника присвоено отрицательное значение " + a_source_sec + "s.";
                    return 0;
                }
                if (a_source_sec > 86400)
                {
                    input_is_correct = false;
                    mistake_information = "прямому восхождению источника присвоено значение больше 24 часов" + a_source_sec + "s.";
                    return 0;
                }
                if (d_source_sec > 324000)
                {
                    input_is_correct = false;
                    mistake_information = "склонению источника присвоено значение больше 90 градусов" + d_source_sec + "s.";
                    return 0;
                }
                if (d_source_sec < -324000)
                {
                    input_is_correct = false;
                    mistake_information = "склонению источника присвоено значение меньше -90 градусов" + d_source_sec + "s.";
                    return 0;
                }

                double arcsec_in_rad = 4.8481368E-06;
                // Right ascensions in time seconds take the extra factor 15, and declinations do
                // not.
                double a_source_rad = a_source_sec*arcsec_in_rad * 15.0;
                double d_source_rad = d_source_sec *arcsec_in_rad;
                double a_Sun_rad = a_Sun_sec * arcsec_in_rad * 15.0;
                double d_Sun_rad = d_Sun_sec * arcsec_in_rad;

                // This is the spherical law of cosines, cos Z = sin δ₁ sin δ₂ + cos(α₁ − α₂) cos
                // δ₁ cos δ₂, and Acos gives Z between 0 and π. A source at 0 h, 0° and the Sun at
                // 6 h, 0° make every term zero, so Z is π/2 and the result is 324000″.
                double cosZ
                    = Math.Sin(d_source_rad) * Math.Sin(d_Sun_rad)
                    + Math.Cos(a_source_rad - a_Sun_rad) * Math.Cos(d_source_rad) * Math.Cos(d_Sun_rad);
                double R_rad = Math.Acos(cosZ);

                // Radians are turned into arcseconds through degrees using Math.PI, rather than by
                // dividing by the constant used on input.
                double R_sec = 180.0 * R_rad * 3600 / Math.PI;

                return R_sec; 
            }


            /// <summary>
            /// Элонгация получается от прецессированных координат.
            /// Элонгация - угловое расстояние до центра Солнца
            /// Старый метод.
            /// </summary>
            /// <param name="a_source_sec">решение в секундах</param>
            /// <param name="d_source_sec">решение в секундах</param>
            /// <param name="a_Sun_sec">решение в секундах</param>
            /// <param name="d_Sun_sec">решение в секундах</param>
            /// <param name="input_is_correct"></param>
            /// <param name="mistake_information"></param>
            /// <returns></returns>
            internal static
            double Elongation_old(
                double a_source_sec,
                double d_source_sec,
                double a_Sun_sec,
                double d_Sun_sec,

                out bool input_is_correct,
                out string mistake_information
                )
            {
                // Only the lower bound of the source right ascension is checked here; declination
                // and the Sun's coordinates are not checked.
                input_is_correct = true;
                mistake_information = "";

                if (a_source_sec < -0.001)
                {
                    input_is_correct = false;
                    mistake_information = "прямому восхождению источника присвоено отрицательное значение " + a_source_sec + "s.";
                    return 0;
                }

                double arcsec_in_rad = 4.8481368E-06;
                double a_source_rad = a_source_sec * arcsec_in_rad * 15.0;
                double d_source_rad = d_source_sec * arcsec_in_rad;
                double a_Sun_rad = a_Sun_sec * arcsec_in_rad * 15.0;
                double d_Sun_rad = d_Sun_sec * arcsec_in_rad;

                // The cos Z value is the same as in Elongation_sec. Here the angle is recovered as
                // atan(sin Z / cos Z) with sin Z = √(1 − cos² Z), and it is converted back with
                // the 4.8481368E-06 constant.
                double cosZ
                    = Math.Sin(d_source_rad) * Math.Sin(d_Sun_rad)
                    + Math.Cos(d_source_rad) * Math.Cos(d_Sun_rad) * Math.Cos(a_source_rad - a_Sun_rad);
                double sinZ = Math.Sqrt(1 - cosZ * cosZ);
                double tgZ = sinZ / cosZ;
                double R_rad = Math.Atan(tgZ);

                double R_sec = R_rad / arcsec_in_rad;
                return R_sec; //arcsecond = to sec
            }


            /// <summary>
            /// Гелиоширота прицельной точки
            /// </summary>
            /// <param name="a_source_sec">решение в секундах</param>
            /// <param name="d_source_sec">решение в секундах</param>
            /// <param name="elongation">элонгация в угловых секундах</param>
            /// <param name="input_is_correct"></param>
            /// <param name="mistake_information"></param>
            /// <returns></returns>
            internal static
            double Heliolatitude_aiming_point_sec(
                double a_source_sec,
                double d_source_sec,
                double elongation,

                out bool input_is_correct,
                out string mistake_information
                )
            {
                // The source checks are the same as in Elongation_sec; the elongation argument is
                // not checked.
                input_is_correct = true;
                mistake_information = "";

                if (a_source_sec < -0.001)
                {
                    input_is_correct = false;
                    mistake_information = "прямому восхождению источника присвоено отрицательное значение " + a_source_sec + "s.";
                    return 0;
                }
                if (a_source_sec > 86400)
                {
                    input_is_correct = false;
                    mistake_information = "прямому восхождению источника присвоено значение больше 24 часов" + a_source_sec + "s.";
                    return 0;
                }
                if (d_source_sec > 324000)
                {
                    input_is_correct = false;
                    mistake_information = "склонению источника присвоено значение больше 90 градусов" + d_source_sec + "s.";
                    return 0;
                }
                if (d_source_sec < -324000)
                {
                    input_is_correct = false;
                    mistake_information = "склонению источника присвоено значение меньше -90 градусов" + d_source_sec + "s.";
                    return 0;
                }

                double arcsec_in_rad = 4.8481368E-06;
                double a_source_rad = a_source_sec * arcsec_in_rad * 15;
                double d_source_rad = d_source_sec * arcsec_in_rad;

                double Ecliptic_Optical_plane_Angle_rad
                    = 84360 * arcsec_in_rad; // наклон эклиптики 23°26'

                // This is the equatorial-to-ecliptic latitude β = asin(sin δ cos ε − cos δ sin ε
                // sin α), with ε the 84360″ angle above. A source at α = 6 h (21600 s) and δ =
                // 84360″ gives sin(δ − ε) = 0, so β = 0.
                double heliolatitude_aiming_point_rad
                    = Math.Asin(Math.Sin(d_source_rad) * Math.Cos(Ecliptic_Optical_plane_Angle_rad)
                    - Math.Cos(d_source_rad) * Math.Sin(Ecliptic_Optical_plane_Angle_rad) * Math.Sin(a_source_rad)
                    );
                // The returned angle is asin(sin β / tan E), where E is the elongation converted
                // from arcseconds to radians; with β = 0 it is 0 for any nonzero elongation.
                double heliolatitude_aiming_point_longtitude_rad
                    = Math.Asin(Math.Sin(heliolatitude_aiming_point_rad)
                    / Math.Tan(elongation*arcsec_in_rad));

                double heliolatitude_aiming_point_longtitude_sec = heliolatitude_aiming_point_longtitude_rad / arcsec_in_rad;
                if (heliolatitude_aiming_point_longtitude_sec < -324000)
                {
                    input_is_correct = false;
                    mistake_information = "Гелиоширота прицельной точки меньше -90 градусов";
                    return 0;
                }
                if (heliolatitude_aiming_point_longtitude_sec > 324000)
                {
                    input_is_correct = false;
                    mistake_information = "Гелиоширота прицельной точки больше 90 градусов";
                    return 0;
                }

                return heliolatitude_aiming_point_longtitude_sec; //arcsecond = to sec
            }

            /// <summary>
            /// согласен ТОЛЬКО на записи в формате B1950
            /// </summary>
            /// <param name="B1950">
            /// строка вида B0324-033
            /// где B - просто код, не надо с него брать ничего
            /// "03" после буквы - никогда больше 23 - это часы
            /// далее две цифры минут
            /// далее знак + или -
            /// далее две цифры градусов
            /// последняя цифра - десятые доли градуса
            /// </param>
            internal static
            void Coordinates_from_B1950(
                string B1950,

                out double a_ch,
                out double a_m,
                out double d_g,
                out double d_m,

                out bool input_is_correct,
                out string mistake_information
                )
            {
                // All four outputs start at zero, so every early return leaves zeros, the flag
                // cleared and the one shared message text.
                a_ch = 0.0;
                a_m = 0.0;
                d_g = 0.0;
                d_m = 0.0;

                input_is_correct = true;
                mistake_information = "";

                // The shape is checked before any parsing: exactly nine characters, 'B' first and
                // a sign at index 5. The digits at indices 1–4 and 6–8 are checked only by parsing
                // inside the try.
                if (B1950.Length != 9 || B1950[0] != 'B'
                    || (B1950[5] != '+' && B1950[5] != '-'))
                {
                    input_is_correct = false;
                    mistake_information = "Строку " + B1950 + " невозможно интерпретировать как имя в формате B1950";
                    return;
                }

                try
                {
                    // For "B0324-033" these steps read hours 03 and minutes 24 from indices 1–4,
                    // degrees 03 from 6–7, and the digit 3 at index 8, which is multiplied by 6 to
                    // give 18 minutes of arc. The minus at index 5 then turns the result into −3°
                    // −18′.
                    a_ch = Double.Parse(B1950[1].ToString() + B1950[2].ToString());
                    // The range checks use a tolerance of 0.001 around whole numbers: hours 0–23,
                    // minutes 0–59 and degrees 0–90.
                    if (a_ch < -0.001 || a_ch > 23.001)
                    {
                        input_is_correct = false;
                        mistake_information = "Строку " + B1950 + " невозможно интерпретировать как имя в формате B1950";
                        return;
                    }
                    a_m = Double.Parse(B1950[3].ToString() + B1950[4]);
                    if (a_m < -0.001 || a_m > 59.001)
                    {
                        input_is_correct = false;
                        mistake_information = "Строку " + B1950 + " невозможно интерпретировать как имя в формате B1950";
                        return;
                    }
                    d_g = Double.Parse(B1950[6].ToString() + B1950[7]);
                    if (d_g < -0.001 || d_g > 90.001)
                    {
                        input_is_correct = false;
                        mistake_information = "Строку " + B1950 + " невозможно интерпретировать как имя в формате B1950";
                        return;
                    }
                    d_m = Double.Parse(B1950[8].ToString()) * 6;
                    if (d_m < -0.001 || d_m > 59.001)
                    {
                        input_is_correct = false;
                        mistake_information = "Строку " + B1950 + " невозможно интерпретировать как имя в формате B1950";
                        return;
                    }

                    // The sign is applied to both declination parts, which matches the per-part
                    // sign convention of Coordinate_reduction.
                    if (B1950[5] == '-')
                    {
                        d_g = 0.0 - d_g;
                        d_m = 0.0 - d_m;
                    }
                }
                catch
                {
                    // Any parsing exception, such as a letter where a digit is expected, produces
                    // the same message as a failed range check.
                    input_is_correct = false;
                    mistake_information = "Строку " + B1950 + " невозможно интерпретировать как имя в формате B1950";
                    return;
                }
            }

            /// <summary>
            /// Модифицированная юлианская дата
            /// </summary>
            internal static
            decimal Modificated_Julian_Date(
                DateTime datetime
                )
            {
                int month = datetime.Month;
                int d = datetime.Day;
                int year = datetime.Year;

                // JD0 first holds the year, month and day packed as year·10000 + month·100 + day.
                // It is used only to choose the t formula below and is then overwritten with the
                // day count.
                decimal JD0 = 10000 * year + 100 * month + d;

                // January and February are counted as months 13 and 14 of the previous year, so
                // the leap day falls at the end of the counted year and the month term below stays
                // regular; January of year Y becomes month 13 of Y − 1.
                if (month <= 2)
                {
                    month += 12;
                    year -= 1;
                }

                // For packed keys up to 15821004.1, t uses the first leap-day count; otherwise it
                // uses year/4 − year/100 + year/400 in integer division. Both formulas use the
                // adjusted year.
                int t = 0;
                if (JD0 <= 15821004.1M)
                    t = -2 + (year + 4716) / 4 - 1179;
                else
                    t = (year / 400) - (year / 100) + (year / 4);

                // The day count is 365·year − 679004 + t + ⌊30.6001·(month + 1)⌋ + day, plus the
                // clock time as a decimal fraction of 86400 s; milliseconds are ignored. For
                // March, month + 1 = 4 gives ⌊122.4004⌋ = 122.
                JD0 = 365 * year - 679004;
                JD0 = JD0 + t + (int)(30.6001 * (month + 1)) + d
                    + (datetime.Hour * 3600 + datetime.Minute * 60 + datetime.Second) / 86400M;
                return JD0;
            }

            /// <summary>
            /// Полная юлианская дата
            /// </summary>
            internal static
            decimal Full_Julian_Date(
                DateTime datetime
                )
            {
                // Adds 2400000.5 to the modified value, so midnight, where the modified value is
                // whole, gives a full value ending in .5.
                return Modificated_Julian_Date(datetime) + 2400000.500M;
            }


            /// <summary>
            /// Gives sidereal time as hours, minutes and seconds for a clock reading that is first
            /// moved back four hours. The polynomial uses T in units of 36525 days from Julian date
            /// 2451545.0: T for the date alone scales the 8640184.812866 s term, T for the full
            /// time scales the small quadratic and cubic terms, and the clock seconds enter scaled
            /// by 1.0027379093. Decimal arithmetic is kept until the final conversion to double.
            /// </summary>
            internal static
            void Star_Time(
                DateTime solar_datetime_Moscow,

                out double star_h,
                out double star_m,
                out double star_s
                )
            {
                // This four-hour shift is applied to every caller, including
                // Moscow_Solar_Time_From_Star_Time, which passes midnight of its date here, so its
                // reference point is shifted too.
                DateTime datetime_Irkutsk = solar_datetime_Moscow.AddHours(-4);

                decimal DateTimeWithTime_JD = Full_Julian_Date(datetime_Irkutsk);

                // A second DateTime with the time cut off gives the Julian date of that day's
                // midnight. The 8640184.812866 term is taken at the start of the day, and the
                // clock time enters only through the third term.
                DateTime Irkutsk_date = new DateTime(datetime_Irkutsk.Year, datetime_Irkutsk.Month, datetime_Irkutsk.Day);
                decimal DateWithoutTime_in_Irkutsk_JD = Full_Julian_Date(Irkutsk_date);

                decimal T_DateWithoutTime_in_Irkutsk_JD = (DateWithoutTime_in_Irkutsk_JD - 2451545.0M) / (decimal)36525.0;

                decimal T_DateWithTime_in_Irkutsk_JD = (DateTimeWithTime_JD - 2451545.0M) / (decimal)36525.0;

                decimal first_star_time_part_decimal = 24110.54841M;
                decimal second_star_time_part_decimal = 8640184.812866M * T_DateWithoutTime_in_Irkutsk_JD;
                decimal third_star_time_part_decimal = 1.0027379093M * (decimal)(datetime_Irkutsk.Hour * 3600 + datetime_Irkutsk.Minute * 60 + datetime_Irkutsk.Second);
                decimal fourth_star_time_part_decimal = 0.093104M * T_DateWithTime_in_Irkutsk_JD * T_DateWithTime_in_Irkutsk_JD
                    - 0.0000062M * T_DateWithTime_in_Irkutsk_JD * T_DateWithTime_in_Irkutsk_JD * T_DateWithTime_in_Irkutsk_JD;

                decimal sum_of_other_star_values_decimal = first_star_time_part_decimal + second_star_time_part_decimal + third_star_time_part_decimal + fourth_star_time_part_decimal;
                double sum_of_other_star_values_double = (double)sum_of_other_star_values_decimal;

                // 9031.8 s is added as a fixed sidereal offset, and the sum is reduced to one day
                // before the hours are split off, so that dates before 2000 give no negative parts.
                double Greenwich_sidereal_time_in_sec = sum_of_other_star_values_double + 9031.8;
                Greenwich_sidereal_time_in_sec = (Greenwich_sidereal_time_in_sec % 86400 + 86400) % 86400;

                // The day-reduced seconds are split by the double overload, so star_s keeps its
                // fraction and star_m is a whole number.
                Coordinate_reduction(
                    Greenwich_sidereal_time_in_sec,
                    out double h_to_hou,
                    out star_m,
                    out star_s);
                // DivRem returns the quotient, so hou is set by its out argument to the remainder.
                // After the reduction above hou is already below 24.
                int hou = (int)h_to_hou;
                if (hou > 24)
                    Math.DivRem(hou, 24, out hou);
                star_h = hou;
            }
            

            /// <summary>
            /// Finds the solar clock time on solar_date at which the sidereal time equals the given
            /// hours, minutes and seconds. A sidereal day is shorter than a solar day by the
            /// difference between 86400 s and the 23 h 56 m 4.09 s used below, so some sidereal
            /// times occur twice in one solar day; the second moment then goes into the nullable
            /// outputs and ambiguously is set. Invalid input leaves every output at its initial
            /// zero or null, with the flag cleared.
            /// </summary>
            internal static
            void Moscow_Solar_Time_From_Star_Time(
                DateTime solar_date,
                double star_h,
                double star_m,
                double star_s,

                out double solar_h,
                out double solar_m,
                out double solar_s,

                out bool ambiguously,
                out double? solar_h_amb,
                out double? solar_m_amb,
                out double? solar_s_amb,

                out bool input_is_correct,
                out string mistake_information
                )
            {
                solar_h = 0.0;
                solar_m = 0.0;
                solar_s = 0.0;

                ambiguously = false;
                solar_h_amb = null;
                solar_m_amb = null;
                solar_s_amb = null;

                input_is_correct = true;
                mistake_information = "";

                // The checks run in the order hours, minutes, seconds, and only the first failure
                // is reported. The upper limits are 24 and 60 inclusive, with a small tolerance.
                if (star_h < -0.000001 || star_h > 24.0000001)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка присвоить числу часов значение " + star_h + ". Значение должно лежать в пределах от 0 до 24.";
                }
                else if (star_m < -0.000001 || star_m > 60.0000000000001)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка присвоить числу минут значение " + star_m + ". Значение должно лежать в пределах от 0 до 59.";
                }
                else if (star_s < -0.000001 || star_s > 60.0000000000001)
                {
                    input_is_correct = false;
                    mistake_information = "Попытка присвоить числу секунд значение " + star_s + ". Значение должно лежать в пределах от 0 до 59.";
                }
                else
                {
                    // The target sidereal time is expressed as seconds from sidereal midnight.
                    double moscow_star_time_s = star_h * 3600 + star_m * 60 + star_s;

                    DateTime solar_date_without_time = new DateTime(solar_date.Year, solar_date.Month, solar_date.Day);

                    // Star_Time is called with midnight of solar_date, so the values it returns
                    // are the sidereal time at the start of that day as Star_Time reckons it,
                    // after its own four-hour shift.
                    Star_Time(solar_date_without_time,
                        out double star_h_at_0h,
                        out double star_m_at_0h,
                        out double star_s_at_0h);

                    double moscow_star_time_s_Irkutsk_date_without_time = star_h_at_0h * 3600 + star_m_at_0h * 60 + star_s_at_0h;

                    // The sidereal interval from that start to the target is wrapped into one day
                    // when it is negative. It is then divided by
                    // star_second_quantity_in_1_solar_second to give solar seconds since midnight.
                    double moscow_solar_time_s = moscow_star_time_s - moscow_star_time_s_Irkutsk_date_without_time;
                    if (moscow_solar_time_s < -0.000001)
                        moscow_solar_time_s += 24 * 3600;

                    double moscow_solar_time_s_with_correction
                        = moscow_solar_time_s / star_second_quantity_in_1_solar_second;
                    Coordinate_reduction(moscow_solar_time_s_with_correction, out solar_h, out solar_m, out solar_s);

                    // This is a sidereal day in solar seconds, 86164.0913…; a solar time t and t
                    // plus or minus this value show the same sidereal time.
                    double sun_star_day_sidereal = 23 * 3600 + 56 * 60 + 4.09133433571;
                    double moscow_solar_time_s_forward_ambiguously = 0.0;
                    double moscow_solar_time_s_back_ambiguously = moscow_solar_time_s_with_correction + sun_star_day_sidereal;
                    double moscow_solar_time_s_forward = moscow_solar_time_s_with_correction - sun_star_day_sidereal;
                    // If t plus one sidereal day still falls within the day (up to 86401 s), the
                    // later moment is the second answer: t = 100 s gives 86264.09 s, that is
                    // 23:57:44.09. Otherwise, if t minus a sidereal day is above −1 s, the earlier
                    // moment is used, with values between −1 and 0 clamped to 0, so t = 86200 s
                    // gives 35.9 s. A t between about 237 s and 86163 s has no second moment.
                    if (moscow_solar_time_s_back_ambiguously < 3600 * 24 + 1)
                    {
                        ambiguously = true;
                        moscow_solar_time_s_forward_ambiguously = moscow_solar_time_s_back_ambiguously;
                    }
                    else if (moscow_solar_time_s_forward > -1)
                    {
                        ambiguously = true;
                        if (moscow_solar_time_s_forward < 0)
                            moscow_solar_time_s_forward_ambiguously = 0.0;
                        else
                            moscow_solar_time_s_forward_ambiguously = moscow_solar_time_s_forward;
                    }
                    if (ambiguously)
                    {
                        // The second moment is split like the first and stored in the nullable
                        // outputs, which stay null when there is only one answer.
                        Coordinate_reduction(
                        moscow_solar_time_s_forward_ambiguously,
                        out double h_to_hou_amb,
                        out double m_to_min_amb,
                        out double s_to_sec_and_microsec_amb);
                        solar_h_amb = h_to_hou_amb;
                        solar_m_amb = m_to_min_amb;
                        solar_s_amb = s_to_sec_and_microsec_amb;
                    }
                }
            }



            /// <summary>
            /// Writes one text file per source with one line for each day from begin_date to
            /// end_date, giving the elongation in degrees with two decimals. The source position is
            /// moved from coordinate_year to begin_date.Year once, and that position is used for
            /// every day. The Sun's position is looked up per day in the table built from the files
            /// of way_to_Sun_directory. A failure for one source or one day is logged and skipped,
            /// and completed becomes false only when the inputs, the result directory or the Sun
            /// table fail.
            /// </summary>
            internal static
            void Elongation_source_collection(
                List<Source.Source_workpiece> collection,

                int coordinate_year,
                DateTime begin_date,
                DateTime end_date,
                string way_to_Sun_directory,
                string way_to_result_directory,

                out bool completed,
                out List<string> log
                )
            {
                log = new List<string>();
                completed = true;
                if (collection == null || collection.Count == 0)
                {
                    completed = false;
                    log.Add("Методу передана пустая или неинициализированная коллекция заготовок источников.");
                    return;
                }
                // Year 1 is the year of DateTime's default value, so a date that was never set is
                // rejected for either bound.
                if (begin_date.Year == 1)
                {
                    completed = false;
                    log.Add("Дата, с которой следует начать расчет элонгаций, имеет вид " + begin_date.ToLongDateString()
                        + ", что является значением по умолчанию для объектов класса DateTime."
                        + " Вероятно, дата не сформирована в предшествующем коде.");
                    return;
                }
                if (end_date.Year == 1)
                {
                    completed = false;
                    log.Add("Дата, с которой следует начать расчет элонгаций, имеет вид " + end_date.ToLongDateString()
                        + ", что является значением по умолчанию для объектов класса DateTime."
                        + " Вероятно, дата не сформирована в предшествующем коде.");
                    return;
                }

                // create folder
                if (System.IO.Directory.Exists(way_to_result_directory) == false)
                {
                    try
                    {
                        // Any exception while creating the directory, such as a malformed path or
                        // a missing drive, ends the method with completed false and one log line.
                        System.IO.Directory.CreateDirectory(way_to_result_directory);
                    }
                    catch
                    {
                        completed = false;
                        log.Add("Директория с именем " + way_to_result_directory + " не может быть создана. "
                            + "Возможно, это неверный формат пути, не найден внешний диск или запрещено создание директорий в этом разделе.");
                        return;
                    }
                }
                // The Sun directory must already exist; this method reads it and does not create
                // it.
                if (System.IO.Directory.Exists(way_to_Sun_directory) == false)
                {
                    completed = false;
                    log.Add("Директория с именем " + way_to_Sun_directory + " не найдена.");
                    return;
                }

                bool input_is_correct_internal;
                string mistake_information_internal;
                DirectoryInfo di = new DirectoryInfo(way_to_Sun_directory);
                // GetFiles without a pattern returns every file directly in the directory, and
                // Sun_djuring_year receives all of them.
                FileInfo[] fi = di.GetFiles();
                
                
                bool there_are_problems = false;
                // This call replaces both completed and log; without solar coordinates no
                // elongation file is written.
                Sun_djuring_year sun_djuring_year
                   = new Sun_djuring_year(
                       fi,
                       out completed,
                       out there_are_problems,
                       out log);
                if (completed == false)
                    return;


                foreach (Source.Source_workpiece the_source in collection)
                {
                    // A source without a name is identified by Coordinates_for_print, both in the
                    // log lines and in its output file name.
                    string name_source = the_source.Name;
                    if (name_source == null || name_source == "")
                        name_source = the_source.Coordinates_for_print;

                    // The position is assembled into seconds: hours, minutes and seconds of right
                    // ascension become time seconds, and degrees, minutes and seconds of
                    // declination become arcseconds. These are the same units passed to Precess in
                    // Coordinates_from_apparent_culmination_moment.
                    double a_sec_kategor_previous_version
                        = the_source.A_h * 3600 + the_source.A_m * 60 + the_source.A_s;
                    double d_sec_kategor_previous_version
                        = the_source.D_degrees * 3600 + the_source.D_min * 60 + the_source.D_s;

                    // Precess is called once per source, targeting the year of begin_date, so a
                    // range that spans several years uses that single position for every day.
                    Precess(a_sec_kategor_previous_version, 
                        d_sec_kategor_previous_version,
                        coordinate_year,
                        begin_date.Year,

                        out double a_sec_current_date, 
                        out double d_sec_current_date, 
                        out input_is_correct_internal, out mistake_information_internal);
                    

                    // A failed conversion adds three log lines, and the source gets no output
                    // file.
                    if (input_is_correct_internal == false)
                    {
                        log.Add("При попытке пересчитать координаты источника " + name_source + " на " + begin_date.Year + " г. произошла ошибка:");
                        log.Add(mistake_information_internal);
                        log.Add("Произведен переход к следующему источнику.");
                        continue;
                    }
                    // The file name is the result directory, a backslash, the source name and
                    // "_elongations.txt". StreamWriter's path constructor overwrites an existing
                    // file with that name.
                    StreamWriter sw = new StreamWriter(way_to_result_directory + @"\" + name_source + "_elongations.txt");
                    // AddDays keeps begin_date's time of day, so end_date is included only when
                    // its time of day is not earlier than begin_date's.
                    for (DateTime check_date_full = begin_date; check_date_full <= end_date; check_date_full = check_date_full.AddDays(1))
                    {
                        // A date missing from the Sun table logs one line and skips the day, so a
                        // file can have gaps. The nullable values are cast only after the flag has
                        // confirmed them.
                        sun_djuring_year.Solar_coordinates_from_date(check_date_full, out double? a_Sun_sec_current_date, out double? d_Sun_sec_current_date, out input_is_correct_internal);

                        if (input_is_correct_internal == false)
                        {
                            log.Add("Координаты Солнца на " + check_date_full.ToLongDateString() + " не найдены.");
                            continue;
                        }
                        double elongation = Elongation_sec(a_sec_current_date, d_sec_current_date,
                                (double)a_Sun_sec_current_date, (double)d_Sun_sec_current_date,
                                out input_is_correct_internal,
                                out mistake_information_internal);
                        // An elongation failure logs the source, the date and the message, and
                        // only that day is skipped.
                        if (input_is_correct_internal == false)
                        {
                            log.Add("При попытке вычислить элонгацию источника " + name_source + " на " + check_date_full.ToLongDateString() + " произошла ошибка:");
                            log.Add(mistake_information_internal);
                            continue;
                        }
                        // Arcseconds divided by 3600 give degrees.
                        double elongation_degrees = elongation / 3600;
                        // Each line holds the date from Servis.Date_for_print, a tab, and the
                        // elongation in degrees with two decimals; 324000″ is written as 90.00.
                        sw.WriteLine(Servis.Date_for_print(check_date_full) + "\t" + elongation_degrees.ToString("f2"));
                    }
                    
                    sw.Close();
                }
            }


            /// <summary>
            /// Moves every source in collection from coordinate_year to current_year with Precess
            /// and returns text rows. The first row is a header; each following row holds a
            /// source's name, or its Coordinates_for_print, then right ascension and declination as
            /// two-digit hour, minute, second and degree, minute, second groups. Sources whose
            /// conversion fails are logged and left out while completed stays true; null is
            /// returned only for a null or empty collection.
            /// </summary>
            internal static
            List<string> Precession_source_collection(
                List<Source.Source_workpiece> collection,

                int coordinate_year,
                int current_year,

                out bool completed,
                out List<string> log
                )
            {
                completed = true;
                log = new List<string>();
                if (collection == null || collection.Count == 0)
                {
                    completed = false;
                    log.Add("Методу передана пустая или неинициализированная коллекция заготовок источников.");
                    return null;
                }

                bool input_is_correct_internal;
                string mistake_information_internal;

                List < string > return_list = new List<string>();
                // The header is always the first row, so a list holding only this row means no
                // source could be converted.
                return_list.Add("Источник \t координаты на " + current_year + " г.");

                foreach (Source.Source_workpiece the_source in collection)
                {
                    string name_source = the_source.Name;
                    if (name_source == null || name_source == "")
                        name_source = the_source.Coordinates_for_print;

                    double a_sec_kategor_previous_version
                        = the_source.A_h * 3600 + the_source.A_m * 60 + the_source.A_s;
                    double d_sec_kategor_previous_version
                        = the_source.D_degrees * 3600 + the_source.D_min * 60 + the_source.D_s;

                    Precess(a_sec_kategor_previous_version,
                        d_sec_kategor_previous_version,
                        coordinate_year,
                        current_year,

                        out double a_sec_current_date,
                        out double d_sec_current_date,
                        out input_is_correct_internal, out mistake_information_internal);

                    // As in Elongation_source_collection, a failed source adds three log lines and
                    // produces no row.
                    if (input_is_correct_internal == false)
                    {
                        log.Add("При попытке пересчитать координаты источника " + name_source + " на " + current_year + " г. произошла ошибка:");
                        log.Add(mistake_information_internal);
                        log.Add("Произведен переход к следующему источнику.");
                        continue;
                    }

                    // The int overload rounds the seconds, and a negative declination carries its
                    // sign on every part, which the d2 format prints as, for example, "-05 -30
                    // -12".
                    Coordinate_reduction(a_sec_current_date, out int h_alpha, out int m_alpha, out int s_alpha);
                    Coordinate_reduction(d_sec_current_date, out int g_delta, out int m_delta, out int s_delta);
                    
                    // Five spaces separate the name from the right ascension, and two spaces
                    // separate the right ascension from the declination.
                    return_list.Add(name_source + "     " + h_alpha.ToString("d2") + " " + m_alpha.ToString("d2") + " " + s_alpha.ToString("d2")
                    + "  " + g_delta.ToString("d2") + " " + m_delta.ToString("d2") + " " + s_delta.ToString("d2")
                    );
                }
                return return_list;
            }
        }
    }
}
