/*
 * Precess moves equatorial coordinates from one epoch to another, and the class also holds the
 * site's time and longitude constants. Precess takes right ascension in seconds of time and
 * declination in arcseconds. It reports bad years or coordinates through the out flag and a
 * message. Otherwise it applies fixed annual rates, in radians, evaluated at the mean of the old
 * and new positions over two passes, then converts back to seconds and wraps right ascension into
 * one day.
 */
using System;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        internal static partial class Astrometry
        {
            // внесение поправки в среднесолнечное время
            // для пересчета Гринвичского времени в Пущинское.
            internal const int addition_to_UT_hour = 4;
            // долгота высокочастотного антенного комплекса в Пущино, измеренная в градусах
            internal const double Pushchino_longitude_degree = 37.6325;
            // количество звездных секунд в 1 солнечной секунде
            internal const double star_second_quantity_in_1_solar_second = 1.0027379;
            // одна астрономическая единица, в метрах
            internal const double AU_meter = 1.496E11;
            // переход к экваториальной системе координат для заданного момента наблюдения, без учета параллакса
            internal static void Precess(double alpha_in_sec, double delta_in_sec,
                                         int year_in, int year_out,
                                         out double alpha_out_sec, out double delta_out_sec,
                                         out bool input_is_correct, out string mistake_information)
            {
                // The outputs are set first, so each early return leaves defined values: zero
                // coordinates and either an empty message or the reason for rejection.
                input_is_correct = true;
                mistake_information = "";
                alpha_out_sec = 0;
                delta_out_sec = 0;
                // Only epochs from 1900 to 2100 inclusive are accepted, for both the input and the
                // output year.
                if (year_in < 1900 || year_in > 2100)
                {
                    input_is_correct = false;
                    mistake_information = "В качестве входного года предложен " + year_in +
                                          "-й год. Проверьте корректность введенных данных";
                    return;
                }
                if (year_out < 1900 || year_out > 2100)
                {
                    input_is_correct = false;
                    mistake_information = "В качестве выходного года предложен " + year_out +
                                          "-й год. Проверьте корректность введенных данных";
                    return;
                }
                // The bounds allow a slight overshoot, from -0.0001 s up to 86401 s, so a rounded
                // 0 h or 24 h passes.
                if (alpha_in_sec < -0.0001)
                {
                    input_is_correct = false;
                    mistake_information = "На вход подано отрицательное значение прямого восхождения, равное " +
                                          alpha_in_sec + " секунд";
                    return;
                }
                if (alpha_in_sec > 86401)
                {
                    input_is_correct = false;
                    mistake_information = "На вход подано значение прямого восхождения, равное " + alpha_in_sec +
                                          " секунд, что превышает количество секунд в 24 h";
                    return;
                }
                // Declination may exceed 90 degrees (324000 arcseconds) by one arcsecond in
                // magnitude.
                if (Math.Abs(delta_in_sec) > 324001)
                {
                    input_is_correct = false;
                    mistake_information = "На вход подано значение склонения, равное " + delta_in_sec +
                                          " секунд, что превышает по модулю количество секунд в 90 градусах";
                    return;
                }
                // Equal epochs return the input unchanged.
                if (year_in == year_out)
                {
                    alpha_out_sec = alpha_in_sec;
                    delta_out_sec = delta_in_sec;
                    return;
                }
                // общая прецессия в год, в угловых секундах
                double general_precession = 46.10;
                // прецессия, проистекающая из-за наклона оси Земли, в год, в угловых секундах
                double precession_due_inclination = 20.0;
                precession_due_inclination *= 4.8481368E-6;
                general_precession *= 4.8481368E-6;
                // Multiplying by 15 turns seconds of time into arcseconds before the radian factor
                // is applied.
                double alpha_in_rad = alpha_in_sec * 15.0 * 4.8481368E-6;
                double delta_in_rad = delta_in_sec * 4.8481368E-6;
                double alpha_out_rad = 0;
                double delta_out_rad = 0;
                double difference = year_out - year_in;
                double alpha_medium = alpha_in_rad;
                double delta_medium = delta_in_rad;
                //  2 итерации учитывают возможное изменение alpha и delta 
                // при переносе из старой эпохи в новую
                for (int i = 0; i < 2; i++)
                {
                    // Worked case: alpha 0 and delta 0, from 2000 to 2010. The first pass gives
                    // 46.10*10 = 461 arcseconds in right ascension and 20.0*cos 0*10 = 200
                    // arcseconds in declination. The midpoint pass changes these only in far
                    // decimals, so the result is about 30.7 s and 200 arcseconds.
                    alpha_out_rad = alpha_in_rad +
                                    (general_precession + precession_due_inclination *
                                     Math.Sin(alpha_medium) * Math.Tan(delta_medium)) * difference;
                    delta_out_rad = delta_in_rad +
                                    precession_due_inclination * Math.Cos(alpha_medium) * difference;
                    // Each pass starts again from the input values and uses this midpoint only to
                    // evaluate the rates, so the passes refine the estimate rather than add up.
                    alpha_medium = (alpha_out_rad + alpha_in_rad) / 2;
                    delta_medium = (delta_out_rad + delta_in_rad) / 2;
                }
                // The divisor equals 15 times the arcsecond factor, so right ascension returns to
                // seconds of time.
                alpha_out_sec = alpha_out_rad / 7.2722052E-5;
                delta_out_sec = delta_out_rad / 4.8481368E-6;
                // Wrapping with a 0.1 s tolerance: 86390 s moved forward by 30.7 s becomes 20.7 s,
                // and 10 s moved back by 30.7 s becomes 86379.3 s.
                if (alpha_out_sec < -0.1) alpha_out_sec = 86400 + alpha_out_sec;
                if (alpha_out_sec > 86400.1) alpha_out_sec = alpha_out_sec - 86400;
            }
        }
    }
}
