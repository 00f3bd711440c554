/*
 * Computes a smoothed spectrum for a scintillating source cut from either the main or the
 * additional beam, from an FFT of the record around culmination. From that spectrum it derives
 * plateau and noise levels, a two-line log-log fit with its break frequency, a source size and
 * turbulence parameter found by matching stored theoretical spectra, and a scintillation index.
 * Each result is kept in per-beam fields of the class together with a nullable success flag, so
 * PowerSpectrum does the work once per beam and later calls return the cached outcome.
 * SizeSource_from_power_spectrum and Count_scint_index_from_spectrum call PowerSpectrum when
 * needed and then read the fields it stored. The static Theoretical_spectra_reading reads
 * theoretical spectra line by line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        public partial class Scintillating_source : Source
        {
            /// <summary>
            /// Вычисляет и записывает в спектр мощности
            /// </summary>
            internal void PowerSpectrum(Source.General_or_add_band_set general_or_add_band_set, out bool input_is_correct, out string mistake_information)
            {
                // The outcome is reported through input_is_correct and mistake_information and is
                // also recorded in a nullable flag per beam. Null means no attempt has been made
                // yet, true means the fields for that beam hold a finished result, and false means
                // an earlier attempt failed; a non-null flag skips all the work below.
                input_is_correct = true;
                mistake_information = "";
                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set && power_spectrum_in_general_band_set_is_sucessfully_counted != null)
                {
                    // A cached true leaves input_is_correct true and recomputes nothing, so the
                    // fields stored by the first successful run stay in use.
                    input_is_correct = power_spectrum_in_general_band_set_is_sucessfully_counted.Value;
                    if (!input_is_correct)
                        mistake_information = "Попытка вычисления уже предпринималась ранее и закончилась неудачей.";
                }
                else if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set && power_spectrum_in_add_band_set_is_sucessfully_counted != null)
                {
                    input_is_correct = power_spectrum_in_add_band_set_is_sucessfully_counted.Value;
                    if (!input_is_correct)
                        mistake_information = "Попытка вычисления уже предпринималась ранее и закончилась неудачей.";
                }
                else
                {
                    // dirty_signal and culmination_number are filled from the selected beam
                    // further down, only once the settings checks have passed.
                    double[] dirty_signal = null;
                    int culmination_number = 0;
                    // An unusual time constant, or too few spectrum points in the ionosphere or
                    // plateau zones, depends on the settings rather than on the beam, so these
                    // failures mark both beams as failed at once.
                    if (date_type == BSA_parameters.Date_type.strange)
                    {
                        input_is_correct = false;
                        mistake_information = "Постоянная времени составляет " + sec_in_one_point +
                            " секунд. Это значение нетипично. Спектр мощности не может быть вычислен.";
                        power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                        power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                    }
                    else
                    {
                        // The ionosphere zone must hold at least one spectrum point, because the
                        // plateau and slope ranges below are counted from its end.
                        if (ionosphere_point_quantity_in_power_spectrum < 1)
                        {
                            input_is_correct = false;
                            mistake_information = "При заданной длине спектра в " + Hz_in_spectrum.ToString("f2")
                                + " Гц и заданном числе точек в нем " + point_quantity_in_power_spectrum
                                + " на участок влияния ионосферы, равный " + Hz_for_ionosphere.ToString("f2")
                               + " Гц, приходится меньше одной точки. Нужно уменьшить длину спектра или увеличить число точек в нем.";
                            power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                            power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                        }
                        else if (point_quantity_for_average_signal_power_density < 2)
                        {
                            // The plateau must hold at least two points, because its mean, spread
                            // and straight-line fit below are all taken over those points.
                            input_is_correct = false;
                            mistake_information = "При заданной длине спектра в " + Hz_in_spectrum.ToString("f2")
                                + " Гц и заданном числе точек в нем " + point_quantity_in_power_spectrum
                                + " на плато, равное " + Hz_for_average_signal_power_density.ToString("f2")
                               + " Гц, приходится всего " + point_quantity_for_average_signal_power_density
                               + " точек, а нужно как минимум " + min_point_quantity_for_average_signal_power_density
                               + ". Нужно уменьшить длину спектра или увеличить число точек в нем.";
                            power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                            power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                        }
                        else
                        {
                       
                            // The beam selects which cut record and which culmination index feed
                            // the fragment. A beam that has not been cut fails only its own flag
                            // and returns before any array is read.
                            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                            {
                                culmination_number = culmination_number_in_cutting_record;
                                dirty_signal = initial_signal_in_general_band_set;

                                if (!source_is_cutted_from_general_band_set)
                                {
                                    input_is_correct = false;
                                    mistake_information = "Источник из основного луча не вырезан";
                                    power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                                    return;
                                }
                            }
                            else
                            {
                                if (!source_is_cutted_from_add_band_set)
                                {
                                    mistake_information = "Источник не вырезан из дополнительного луча";
                                    input_is_correct = false;
                                    power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                                    return;
                                }
                                culmination_number = culmination_number_in_cutting_record_in_add_band_set;
                                dirty_signal = initial_signal_in_add_band_set;
                            }
                            // Being marked as cut does not ensure that the record array exists. A
                            // null record fails only this beam, and the message is also added to
                            // the class log.
                            if (dirty_signal == null)
                            {
                                input_is_correct = false;
                                mistake_information = "в качестве сигнала передан неинициализированный массив. Вероятно, источник не вырезан";
                                log.Add(mistake_information);
                                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                                    power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                                else
                                    power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                                return;
                            }
                            // The fragment length fixes the FFT size. With 1000 points and
                            // culmination 2000, the copy below takes indices 1499 to 2498, so the
                            // culmination sits at the middle of the fragment.
                            double[] signal_fragment = new double[lenght_of_signal_fragment_for_power_spectrum_count_point];

                            // This guard rejects fragments that would reach past either end of
                            // the signal. For a fragment of 1000 points the culmination must be
                            // at index 501 or later, which gives a copy start of 0 or more.
                            if (culmination_number < signal_fragment.Length / 2 + 1 || culmination_number + signal_fragment.Length / 2 - 1 > dirty_signal.Length)
                            {
                                input_is_correct = false;
                                mistake_information = "В качестве сигнала источника передан массив длиной " + dirty_signal.Length
                                    + " точек, а в качестве точки кульминации - " + culmination_number
                                    + "-точка этого массива. Центр не может находиться так близко к краю записи. Вероятно, источник вырезан неправильно";
                                log.Add(mistake_information);
                                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                                    power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                                else
                                    power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                                return;
                            }

                            /// так как вырезание источника было произведено несколько раньше,
                            /// то смело можно копировать
                            Array.Copy(dirty_signal, culmination_number - lenght_of_signal_fragment_for_power_spectrum_count_point / 2 - 1,
                                signal_fragment, 0, lenght_of_signal_fragment_for_power_spectrum_count_point);

                            alglib.complex[] a_complex;
                            // For a real input, alglib.fftr1d returns a complex spectrum of the
                            // same length. Its upper half mirrors the lower half, so only the
                            // first half is kept below.
                            alglib.fftr1d(signal_fragment, out a_complex);

                            // Half the FFT length: a 1000-point fragment gives 500 bins.
                            double[] complex_array_real = new double[a_complex.Length / 2];

                            double[] complex_array = new double[a_complex.Length];

                            for (int i = 0; i < a_complex.Length; i++)
                            {
                                complex_array[i] = Math.Sqrt(a_complex[i].x * a_complex[i].x + a_complex[i].y * a_complex[i].y);
                            }
                            // Each kept bin is the magnitude sqrt(x² + y²) of its complex
                            // coefficient.
                            for (int i = 0; i < a_complex.Length / 2; i++) complex_array_real[i] = Math.Sqrt(a_complex[i].x * a_complex[i].x + a_complex[i].y * a_complex[i].y);

                            // Bin 0 is the zero-frequency term and is dominated by the mean level
                            // of the record. Copying bin 1 over it removes that offset from the
                            // spectrum while keeping the array length.
                            complex_array_real[0] = complex_array_real[1];



                            // The kept half spans full_Hz_in_power_spectrum, so each bin covers
                            // that width divided by the number of bins. For example, 25 Hz over
                            // 500 bins gives 0.05 Hz per bin.
                            double Hz_in_one_point_in_spectrum = full_Hz_in_power_spectrum / complex_array_real.Length;



                            // Number of bins that fall within the requested Hz_in_spectrum: at
                            // 0.05 Hz per bin, 5 Hz gives 100. A result above the available bins,
                            // or a negative one, falls back to the whole half spectrum.
                            int point_quantity_in_cutted_spectrum = (int)Math.Round(Hz_in_spectrum / Hz_in_one_point_in_spectrum);
                            if (point_quantity_in_cutted_spectrum > complex_array_real.Length || point_quantity_in_cutted_spectrum < 0) point_quantity_in_cutted_spectrum = complex_array_real.Length;


                            double[] complex_array_short = new double[point_quantity_in_cutted_spectrum];

                            Array.Copy(complex_array_real, 0, complex_array_short, 0, point_quantity_in_cutted_spectrum);
                            // The local reference is set to null once its contents have been
                            // copied; nothing later reads it.
                            complex_array_real = null;


                            // Moving_averaging and Averaging share the same out parameters. A
                            // failure in the first call skips the second, so the check below
                            // reports it.
                            double[] smoothed_power_spectrum = Data_processing.Moving_averaging(
                                complex_array_short, moving_averaging_power_spectrum_point_quantity, out input_is_correct, out mistake_information);
                            
                            // The unsmoothed copy is no longer read after smoothing.
                            complex_array_short = null;

                            double[] power_spectrum = null;
                            if (input_is_correct) power_spectrum = Data_processing.Averaging(smoothed_power_spectrum,
                                point_quantity_for_averaging_power_spectrum, out input_is_correct, out mistake_information);

                            // If Moving_averaging fails, power_spectrum stays null, so this check
                            // must come before any indexing of it.
                            if (!input_is_correct)
                            {
                                // The error text from whichever averaging step failed gets a
                                // prefix here, and only the flag of the current beam is set to
                                // false.
                                mistake_information = "При попытке усреднения произошла ошибка: " + mistake_information;
                                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                                    power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                                else
                                    power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                                return;
                            }

                            smoothed_power_spectrum = null;

                            // The first point must be at least 1E-6 because the loop below
                            // replaces each too-small point with its predecessor. With a valid
                            // first point, every point ends up at or above 1E-6, which keeps every
                            // Log10 taken later finite.
                            if (power_spectrum[0] < 1E-6)
                            {
                                input_is_correct = false;
                                mistake_information = "Уже первая точка спектра оказалась равна " + power_spectrum[0];
                                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                                    power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                                else
                                    power_spectrum_in_add_band_set_is_sucessfully_counted = false;
                                return;

                            }
                            // Example of the fill: values 5, 0, 0, 3 become 5, 5, 5, 3.
                            for (int i = 1; i < power_spectrum.Length; i++)
                                if (power_spectrum[i] < 1E-6)
                                    power_spectrum[i] = power_spectrum[i - 1];

                            // The plateau level is the mean of the
                            // point_quantity_for_average_signal_power_density points just after
                            // the ionosphere zone. For example, 3 ionosphere points and 5 plateau
                            // points average indices 3 to 7.
                            double average_signal_power_density = 0;
                            for (int i = 0; i < point_quantity_for_average_signal_power_density; i++)
                            {
                                average_signal_power_density += power_spectrum[ionosphere_point_quantity_in_power_spectrum + i];
                            }
                            average_signal_power_density /= point_quantity_for_average_signal_power_density;

                            /// вычисление noise

                            double average_noise_power_density = 0;
                            // The noise level is the mean of the last
                            // point_quantity_for_average_noise_power_density points, which form
                            // the high-frequency tail of the spectrum.
                            for (int i = power_spectrum.Length - point_quantity_for_average_noise_power_density; i < power_spectrum.Length; i++)
                            {
                                average_noise_power_density += power_spectrum[i];
                            }
                            average_noise_power_density /= point_quantity_for_average_noise_power_density;

                            /// сигнал не могжет быть слабее двух определенных ранее средних шумов
                            int last_point_of_signal_in_power_spectra = 0;
                            // The scan starts at index 0 and stops at the first point that is not
                            // above twice the noise mean; the result is the index of the point
                            // just before that one. For example, values 9, 8, 7, 1 with a noise
                            // mean of 2 stop at index 3 and leave 2. If point 0 is already not
                            // above the threshold, the result stays 0.
                            for (int i = 0; i < power_spectrum.Length; i++)
                            {
                                if (power_spectrum[i] > 2.0 * average_noise_power_density)
                                    last_point_of_signal_in_power_spectra = i;
                                else
                                    break;
                            }

                            // The signal must reach past the ionosphere zone, the plateau, the
                            // intermediate zone and at least min_point_quantity_in_slope_fragment
                            // further points, so that the slope fit below gets at least that many
                            // points.
                            if (last_point_of_signal_in_power_spectra < ionosphere_point_quantity_in_power_spectrum +
                                point_quantity_for_average_signal_power_density + point_quantity_in_intermediate_zone +
                                min_point_quantity_in_slope_fragment)
                            {
                                input_is_correct = false;
                                mistake_information = "Уже " + (last_point_of_signal_in_power_spectra + 1) +
                                    "-я (считая с нуля)точка спектра оказалась ниже среднего уровня шумов. Вероятно, используется некачественная запись";
                                log.Add(mistake_information);
                                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                                    power_spectrum_in_general_band_set_is_sucessfully_counted = false;
                                else
                                    power_spectrum_in_add_band_set_is_sucessfully_counted = false;

                                return;

                            }



                            /// sigma_of_power_spectrum_plato

                            double sigma_of_power_spectrum_plato = 0;
                            // Population standard deviation of the plateau points about their
                            // mean; the sum is divided by N, not N − 1.
                            for (int i = 0; i < point_quantity_for_average_signal_power_density; i++)
                            {
                                sigma_of_power_spectrum_plato += (
                                    power_spectrum[ionosphere_point_quantity_in_power_spectrum + i] - average_signal_power_density) *
                                    (power_spectrum[ionosphere_point_quantity_in_power_spectrum + i] - average_signal_power_density);
                            }
                            sigma_of_power_spectrum_plato /= point_quantity_for_average_signal_power_density;
                            sigma_of_power_spectrum_plato = Math.Sqrt(sigma_of_power_spectrum_plato);

                            /// теперь вычисляем точку частоты излома
                            double Hz_in_one_point_in_power_spectrum = Hz_in_spectrum / point_quantity_in_power_spectrum;
                            // The frequency of point i is (i + 1) steps of Hz_in_spectrum /
                            // point_quantity_in_power_spectrum, so the first point sits at one
                            // step rather than 0 Hz and its Log10 is finite. For example, 5 Hz
                            // over 100 points puts index 0 at 0.05 Hz and index 99 at 5 Hz. The
                            // grid is indexed in step with power_spectrum.
                            double[] list_of_Hz_in_power_spectrum_points = new double[point_quantity_in_power_spectrum];
                            for (int i = 0; i < list_of_Hz_in_power_spectrum_points.Length; i++)
                                list_of_Hz_in_power_spectrum_points[i] = (i + 1) * Hz_in_one_point_in_power_spectrum;

                            List<double> list_desired_for_approximation_plato_value_of_Hz = new List<double>();
                            List<double> list_desired_for_approximation_plato_value_of_power_spectrum = new List<double>();
                            // The plateau fit is a straight line through log10 frequency against
                            // log10 spectrum over the plateau points; it gives slope k_plato and
                            // intercept b_plato.
                            for (int i = 0; i < point_quantity_for_average_signal_power_density; i++)
                            {
                                list_desired_for_approximation_plato_value_of_Hz.Add(Math.Log10(list_of_Hz_in_power_spectrum_points[ionosphere_point_quantity_in_power_spectrum + i]));
                                list_desired_for_approximation_plato_value_of_power_spectrum.Add(Math.Log10(power_spectrum[ionosphere_point_quantity_in_power_spectrum + i]));
                            }

                            Data_processing.Least_squares_method(list_desired_for_approximation_plato_value_of_Hz,
                list_desired_for_approximation_plato_value_of_power_spectrum, out double k_plato,
                    out double b_plato, out input_is_correct, out mistake_information);

                            // The same two lists are cleared and refilled for the slope fit.
                            list_desired_for_approximation_plato_value_of_Hz.Clear();
                            list_desired_for_approximation_plato_value_of_power_spectrum.Clear();

                            // The slope range starts after the ionosphere zone, the plateau and
                            // the intermediate zone, and stops just before
                            // last_point_of_signal_in_power_spectra. The check above ensures it
                            // holds at least min_point_quantity_in_slope_fragment points.
                            for (int i = ionosphere_point_quantity_in_power_spectrum + point_quantity_for_average_signal_power_density +
                                point_quantity_in_intermediate_zone; i < last_point_of_signal_in_power_spectra; i++)
                            {
                                list_desired_for_approximation_plato_value_of_Hz.Add(Math.Log10(list_of_Hz_in_power_spectrum_points[i]));
                                list_desired_for_approximation_plato_value_of_power_spectrum.Add(Math.Log10(power_spectrum[i]));
                            }

                            // After this call, input_is_correct and mistake_information hold the
                            // outcome of this second fit.
                            Data_processing.Least_squares_method(list_desired_for_approximation_plato_value_of_Hz,
    list_desired_for_approximation_plato_value_of_power_spectrum, out double k_slope,
                                   out double b_slope, out input_is_correct, out mistake_information);


                            // The break frequency is where the two fitted lines meet. Solving
                            // k_plato·x + b_plato = k_slope·x + b_slope for x gives this log10
                            // value. For example, k_plato 0, b_plato 2, k_slope −3 and b_slope 5
                            // give x = 1, which is 10 Hz.
                            double log_break_frequency = (b_slope - b_plato) / (k_plato - k_slope);

                            double break_frequency = Math.Pow(10, log_break_frequency);


                            /// в этом месте сформированы слежующие данные, ответ помещается в специальные переменные класса
                            /// power_spectrum - массив с параметрами спектра
                            /// average_signal_power_density - средняя мощность плато
                            /// average_noise_power_density - средняя мощность шума
                            /// last_point_of_signal_in_power_spectra - последняя точка, в которой шум по мощности 
                            /// слабее сигнала
                            /// sigma_of_power_spectrum_plato - сигма плато
                            /// параметры аппроксимирующего спектра

                            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                            {
                                // Results are stored per beam, and the success flag is set last,
                                // after every field of that beam has been filled.
                                power_spectrum_in_general_band_set = power_spectrum;
                                averaging_signal_power_density_in_general_band_set = average_signal_power_density;
                                averaging_noise_power_density_in_general_band_set = average_noise_power_density;
                                last_point_of_signal_in_power_spectra_in_general_band_set = last_point_of_signal_in_power_spectra;
                                sigma_of_power_spectrum_plato_in_general_band_set = sigma_of_power_spectrum_plato;

                                /// параметры аппроксимирующия ломаной
                                k_plato_general_band_set = k_plato;
                                k_slope_general_band_set = k_slope;
                                b_plato_general_band_set = b_plato;
                                b_slope_general_band_set = b_slope;
                                break_frequency_general_band_set = break_frequency;
                                power_spectrum_in_general_band_set_is_sucessfully_counted = true;
                            }
                            else
                            {
                                power_spectrum_in_add_band_set = power_spectrum;
                                averaging_signal_power_density_in_add_band_set = average_signal_power_density;
                                averaging_noise_power_density_in_add_band_set = average_noise_power_density;
                                last_point_of_signal_in_power_spectra_in_add_band_set = last_point_of_signal_in_power_spectra;
                                sigma_of_power_spectrum_plato_in_add_band_set = sigma_of_power_spectrum_plato;
                                k_plato_add_band_set = k_plato;
                                k_slope_add_band_set = k_slope;
                                b_plato_add_band_set = b_plato;
                                b_slope_add_band_set = b_slope;
                                break_frequency_add_band_set = break_frequency;
                                power_spectrum_in_add_band_set_is_sucessfully_counted = true;
                            }


                        }
                    }
                }


            }

            /// <summary>
            /// Вычисляет размер источника по спектру мощности
            /// </summary>
            internal void SizeSource_from_power_spectrum(Source.General_or_add_band_set general_or_add_band_set,
                Scintillating_source.Size_or_turbulence_parameter_count size_or_turbulence_parameter_count,
                string fixed_parameter_value, out string fileTheorySpectr, out bool input_is_correct, out List<string> log)
            {
                // These locals receive the chosen beam's stored spectrum fields, which are read
                // only once that beam's success flag is true.
                double[] power_spectrum = null;
                double averaging_signal_power_density = 0;
                double averaging_noise_power_density = 0;
                int last_point_of_signal_in_power_spectra = 0;
                double sigma_of_power_spectrum_plato = 0;
                input_is_correct = true;

                string mistake_information = "";
                // The log returned to the caller is created here, separate from the class log.
                log = new List<string>();
                fileTheorySpectr = "";
                double size_in_degree = 0, multiplicator_for_theoretical_spectrum = 0;
                double turbulence_parameter = 0, velocity_from_power_spectrum = 0;

                // A dot decimal separator makes parsing of values from file names independent of
                // the machine's culture settings.
                NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
                nfi.NumberDecimalSeparator = ".";

                // Each pattern takes the first matching fragment of a file name: the key, optional
                // spaces, then digits. For theta and n, optional dots and more digits follow;
                // velocity takes digits only. A file name that lacks any of the three fragments is
                // skipped.
                Regex theta_regex = new Regex(@"theta= *\d+\.*\d*");
                Regex n_regex = new Regex(@"n= *\d+\.*\d*");
                Regex velocity_regex = new Regex(@"velocity= *\d+");
                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                {
                    if (!source_is_cutted_from_general_band_set)
                    {
                        log.Add("Источник не вырезан из основного луча");
                        input_is_correct = false;
                        // On this failure, the entries of Log_clone are copied into the returned
                        // log.
                        foreach (string str in Log_clone) log.Add(str);
                        return;
                    }
                    // PowerSpectrum runs only when no attempt has been made for this beam.
                    // Afterwards the flag is non-null, so .Value below reads either this run's
                    // result or an earlier cached one.
                    if (power_spectrum_in_general_band_set_is_sucessfully_counted == null)
                        PowerSpectrum(Source.General_or_add_band_set.general_band_set, out input_is_correct, out mistake_information);

                    if (!power_spectrum_in_general_band_set_is_sucessfully_counted.Value)
                    {
                        input_is_correct = false;
                        log.Add("Не удалось вычислить спектр мощности");
                        log.Add(mistake_information);

                        return;
                    }

                    power_spectrum = power_spectrum_in_general_band_set;
                    averaging_signal_power_density = averaging_signal_power_density_in_general_band_set;
                    averaging_noise_power_density = averaging_noise_power_density_in_general_band_set;
                    last_point_of_signal_in_power_spectra = last_point_of_signal_in_power_spectra_in_general_band_set;
                    sigma_of_power_spectrum_plato = sigma_of_power_spectrum_plato_in_general_band_set;
                  

                }
                else
                {
                    if (!source_is_cutted_from_add_band_set)
                    {
                        log.Add("Источник не вырезан из дополнительного луча");
                        input_is_correct = false;
                        foreach (string str in Log_clone) log.Add(str);

                        return;
                    }
                    // Same order as for the main beam: compute only if never attempted, then read
                    // the flag.
                    if (power_spectrum_in_add_band_set_is_sucessfully_counted == null)
                        PowerSpectrum(Source.General_or_add_band_set.add_band_set, out input_is_correct, out mistake_information);

                    if (!power_spectrum_in_add_band_set_is_sucessfully_counted.Value)
                    {
                        log.Add("Не удалось вычислить спектр мощности");
                        input_is_correct = false;
                        log.Add(mistake_information);
                        return;
                    }

                    power_spectrum = power_spectrum_in_add_band_set;
                    averaging_signal_power_density = averaging_signal_power_density_in_add_band_set;
                    averaging_noise_power_density = averaging_noise_power_density_in_add_band_set;
                    last_point_of_signal_in_power_spectra = last_point_of_signal_in_power_spectra_in_add_band_set;
                    sigma_of_power_spectrum_plato = sigma_of_power_spectrum_plato_in_add_band_set;
                }

                // The signal-to-noise ratio is stored in a class field as log10 of the plateau
                // mean over the noise mean; for example, 1000 over 10 gives 2. It is stored before
                // the threshold check, so a rejected value is still kept.
                signal_noise_ratio_from_power_spectrum = Math.Log10(averaging_signal_power_density / averaging_noise_power_density);

                if (signal_noise_ratio_from_power_spectrum < min_log_signal_noise_ratio_to_work_with_power_spectra)
                {
                    input_is_correct = false;
                    log.Add("логарифм отношения сигнал/шум составляет" +
                        Math.Log10(averaging_signal_power_density/averaging_noise_power_density).ToString()
                        + " Минимальное значение для обраюотки спектра составляет "
                        +min_log_signal_noise_ratio_to_work_with_power_spectra);
                    return;
                }

                // The signal must reach at least past the plateau length; otherwise the method
                // returns with this message.
                if (last_point_of_signal_in_power_spectra <point_quantity_for_average_signal_power_density)
                {
                    input_is_correct = false;
                    log.Add("Уже " + (last_point_of_signal_in_power_spectra + 1) +
                        "-я (считая с нуля)точка спектра оказалась ниже среднего уровня шумов. Вероятно, используется некачественная запись");
                    return;
                }

                /// считывать директорию с теоретическим спектром
                string Name_of_catalogue;
                // The catalogue name holds the parameter kept fixed. Counting the size fixes n and
                // varies theta; counting the turbulence parameter fixes theta. For example, size
                // counting with "3.5" looks in the folder "n=3.5" under
                // Settings.way_to_theoretical_spectra_directory.
                if (size_or_turbulence_parameter_count == Scintillating_source.Size_or_turbulence_parameter_count.size_count)
                    Name_of_catalogue = "n=";
                else
                    Name_of_catalogue = "theta=";

                string way_to_theoretical_spectra_catalogue = Settings.way_to_theoretical_spectra_directory +
                    "\\" + Name_of_catalogue + fixed_parameter_value;
                if (!Directory.Exists(way_to_theoretical_spectra_catalogue))
                {
                    input_is_correct = false;
                    log.Add("Директории " + way_to_theoretical_spectra_catalogue + " не существует.");
                    return;
                }


                /// после чего вычисить все имена файлов
                DirectoryInfo dirInf_for_spectra = new DirectoryInfo(way_to_theoretical_spectra_catalogue);
                // GetFiles lists only the top level of the catalogue; subfolders are not searched.
                FileInfo[] list_of_files_in_directory = dirInf_for_spectra.GetFiles();

                // 1e42 is a starting residual above any expected sum. If it is unchanged after the
                // loop, no file produced a candidate.
                double smallest_resid_dif = 1e42;
                /// эти переменные нужны для того, чтобы запомнить параметры и путь
                /// к файлу ближайшего теоретического спектра

                string optimal_theta_string = "", optimal_n_string = "", optimal_velocity_string = "",
                    way_to_optimal_theoretical_spectr_file = "";


                /// цикл по файлам с теоретическими спектрами
                foreach (var theorySpectrum in list_of_files_in_directory)
                {
                    String file_name = theorySpectrum.Name;
                    Match theta_match = theta_regex.Match(file_name);
                    if (!theta_match.Success) continue;
                    Match n_match = n_regex.Match(file_name);
                    if (!n_match.Success) continue;
                    Match velocity_match = velocity_regex.Match(file_name);
                    if (!velocity_match.Success) continue;
                    string fixed_parameter_match = "";
                    // The fragment of the fixed parameter is the one checked against
                    // fixed_parameter_value; the other two fragments are only recorded for the
                    // winner.
                    if (size_or_turbulence_parameter_count == Scintillating_source.Size_or_turbulence_parameter_count.size_count)
                        fixed_parameter_match = n_match.ToString();
                    else
                        fixed_parameter_match = theta_match.ToString();

                    // The fixed parameter's value in the file name must equal fixed_parameter_value
                    // exactly as a string, so "1.0" does not match "1".
                    string[] fixed_parameter_parts = fixed_parameter_match.Split('=');

                    // Split('=')[1] keeps any spaces the pattern allowed after '=', so "n= 2"
                    // yields " 2" and matches only a value given with that leading space.
                    if (fixed_parameter_parts[1] == fixed_parameter_value)
                    {
                        double[] theory_spectr = Theoretical_spectra_reading(
                          theorySpectrum.FullName, out bool spectra_reading_is_correct, out mistake_information);
                        // A file that cannot be read is logged and skipped, and the search goes on
                        // with the next file.
                        if (!spectra_reading_is_correct)
                        {
                            log.Add("При попытке прочитать теоретический спектр из файла " + theorySpectrum.FullName + " произошла ошибка:");
                            log.Add(mistake_information);
                            log.Add("Совершен переход к следующему файлу с теоретическим спектром");
                            continue;
                        }

                        /// считываю спектр, вычисленный теоретически

                        if (theory_spectr.Length != power_spectrum.Length)
                        {
                            log.Add("В теоретическом спектре по адресу " + theorySpectrum.FullName + " " + theory_spectr.Length
                                + " точек, в то время как в наблюдательном спектре источника "
                               + power_spectrum.Length
                               + " точек.");
                            // A length mismatch aborts the whole search, not just this file.
                            input_is_correct = false;
                            return;
                        }

                        /// до этого идет формальная информация, начиная с этого момента определяется
                        /// ближайший теоретический спектр
                        double average_theory_power_spectrum = 0;
                        // The theoretical spectrum is normalised by its own mean over the same
                        // plateau indices as the observed one, so both spectra are compared as
                        // shapes relative to their plateaus.
                        for (int j = ionosphere_point_quantity_in_power_spectrum; j <
                            ionosphere_point_quantity_in_power_spectrum + point_quantity_for_average_signal_power_density; j++)
                            average_theory_power_spectrum += theory_spectr[j];
                        average_theory_power_spectrum /= point_quantity_for_average_signal_power_density;
                               
                            // The observed plateau level is shifted by offsets from about −3 to +3
                            // times sigma_of_power_spectrum_plato, in steps of
                            // Hz_for_spectrum_moving_averaging times sigma. The (int) cast
                            // truncates toward zero: a step of 0.5 gives indices −6 to 6 (−3σ to
                            // 3σ), while a step of 0.4 gives 3 / 0.4 = 7.5, so indices −7 to 7 and
                            // ±2.8σ.
                            double step_for_difference_filter = Hz_for_spectrum_moving_averaging;
                            int sigma_index_corellation;
                            for (sigma_index_corellation = (int)(-3 / step_for_difference_filter); sigma_index_corellation <=
                                (int)(3 / step_for_difference_filter); sigma_index_corellation++)
                            {
                                double filtered_sigma_noise_of_power_spectrum = sigma_index_corellation * step_for_difference_filter *
                              sigma_of_power_spectrum_plato;


                                // The residual is the sum of squared differences between the two
                                // log10-normalised spectra, from the point after the ionosphere
                                // zone up to and including last_point_of_signal_in_power_spectra.
                                double current_resid_dif = 0;
                                /// вычисление невязки
                                for (int np = ionosphere_point_quantity_in_power_spectrum + 1; np <= last_point_of_signal_in_power_spectra; np++)
                                {
                                    double point_residual = Math.Abs(Math.Log10(theory_spectr[np] / average_theory_power_spectrum)-
                                        Math.Log10(power_spectrum[np] / (averaging_signal_power_density + filtered_sigma_noise_of_power_spectrum)));
                                    current_resid_dif += Math.Pow(point_residual,2);
                                }

                                /// вычисление минимума невязки
                                if (smallest_resid_dif > current_resid_dif)
                                {
                                    // The strict comparison keeps the first of equal residuals, in
                                    // the order that GetFiles and the offset loop produce them.
                                    // For the winner, the matched fragments, path and name are
                                    // kept, and the multiplicator scales the theoretical spectrum
                                    // so that its plateau mean equals the shifted observed plateau
                                    // level.
                                    smallest_resid_dif = current_resid_dif;

                                    optimal_theta_string = theta_match.ToString();
                                    optimal_n_string = n_match.ToString();
                                    optimal_velocity_string = velocity_match.ToString();
                                    way_to_optimal_theoretical_spectr_file = theorySpectrum.FullName;
                                    fileTheorySpectr = theorySpectrum.Name;
                                    multiplicator_for_theoretical_spectrum = (averaging_signal_power_density + filtered_sigma_noise_of_power_spectrum) / 
                                        average_theory_power_spectrum;
                                }
                            }
                        }
                
                }

                /// диагностические сообщения
                if (smallest_resid_dif == 1e42)
                {
                    // Reached when the catalogue has no file with all three fragments and the
                    // fixed value, or when every such file failed to read.
                    input_is_correct = false;
                    log.Add("В директории " + way_to_theoretical_spectra_catalogue + " не найдено ни одного подходящего теоретического спектра мощности");
                    return;
                }

                // Each stored fragment is split at '=' and its value parsed with the dot
                // separator. double.Parse with only a format provider accepts leading white space,
                // so spaces after '=' do not stop parsing.
                size_in_degree = double.Parse(optimal_theta_string.Split('=')[1], nfi);
                turbulence_parameter = double.Parse(optimal_n_string.Split('=')[1], nfi);
                velocity_from_power_spectrum = double.Parse(optimal_velocity_string.Split('=')[1], nfi);
                // The chosen file's path is also published through Settings.
                Settings.way_to_optimal_theoretical_spectr_file = way_to_optimal_theoretical_spectr_file;

                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                {
                    // Only the fields of the selected beam are overwritten; the other beam keeps
                    // its earlier values.
                    size_of_source_from_power_spectrum_in_general_band_set = size_in_degree;
                    turbulence_parameter_from_obs_in_general_band_set = turbulence_parameter;
                    velosity_from_power_spectrum_in_general_band_set = velocity_from_power_spectrum; 
                    multiplicator_for_theoretical_spectrum_general_band_set = multiplicator_for_theoretical_spectrum;
                }
                else
                {
                    size_of_source_from_power_spectrum_in_add_band_set = size_in_degree;
                    turbulence_parameter_from_obs_in_add_band_set = turbulence_parameter;
                    velosity_from_power_spectrum_in_add_band_set = velocity_from_power_spectrum; 
                    multiplicator_for_theoretical_spectrum_add_band_set = multiplicator_for_theoretical_spectrum;
                }
            }

            /// <summary>
            /// Вычисляет индекс мерцаний из спектра мощности
            /// </summary>
            internal void Count_scint_index_from_spectrum(Source.General_or_add_band_set general_or_add_band_set, out bool completed, out List<string> local_log)
            {
                // The same per-beam caching as in PowerSpectrum applies: a non-null flag returns
                // the earlier outcome without recomputing anything.
                double averaging_signal_power_density = 0;
                double averaging_noise_power_density = 0;
                double[] power_spectrum = null;
                int last_point_of_signal_in_power_spectra = 0;
                double? flux_ADC = null;
                completed = true;
                local_log = new List<string>();
                string mistake_information = "";

                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set && scint_index_from_spectrum_in_general_band_set_is_sucessfully_counted != null)
                {
                    completed = scint_index_from_spectrum_in_general_band_set_is_sucessfully_counted.Value;
                    if (!completed)
                        local_log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей.");
                }
                else if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set && scint_index_from_spectrum_in_add_band_set_is_sucessfully_counted != null)
                {
                    completed = scint_index_from_spectrum_in_add_band_set_is_sucessfully_counted.Value;
                    if (!completed)
                        local_log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей.");
                }
                else
                {
                    // Count_flux_ADC_and_sigma assigns local_log its own list, so its messages
                    // come first and the failure note is inserted in front of them.
                    Count_flux_ADC_and_sigma(general_or_add_band_set, out completed, out local_log);
                    if (!completed)
                    {
                        local_log.Insert(0, "Индекс мерцаний не может быть вычислен, т.к. произошла ошибка в вычислении его потока в АЦП.");
                        if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                            scint_index_from_spectrum_in_general_band_set_is_sucessfully_counted = false;
                        else
                            scint_index_from_spectrum_in_add_band_set_is_sucessfully_counted = false;
                    }
                    else
                    {
                        // PowerSpectrum returns at once with its cached result when this beam was
                        // handled before; on failure, its error text is copied into the log.
                        PowerSpectrum(general_or_add_band_set, out completed, out mistake_information);
                        if (!completed)
                        {
                            local_log.Add("Не удалось вычислить спектр мощности");
                            local_log.Add(mistake_information);
                            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                                scint_index_from_spectrum_in_general_band_set_is_sucessfully_counted = false;
                            else
                                scint_index_from_spectrum_in_add_band_set_is_sucessfully_counted = false;
                        }
                        else
                        {


                            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                            {
                                power_spectrum = power_spectrum_in_general_band_set;
                                averaging_signal_power_density = averaging_signal_power_density_in_general_band_set;
                                averaging_noise_power_density = averaging_noise_power_density_in_general_band_set;
                                last_point_of_signal_in_power_spectra = last_point_of_signal_in_power_spectra_in_general_band_set;
                                flux_ADC = flux_ADC_in_general_band_set;
                            }
                            else
                            {
                                power_spectrum = power_spectrum_in_add_band_set;
                                averaging_signal_power_density = averaging_signal_power_density_in_add_band_set;
                                averaging_noise_power_density = averaging_noise_power_density_in_add_band_set;
                                last_point_of_signal_in_power_spectra = last_point_of_signal_in_power_spectra_in_add_band_set;
                                flux_ADC = flux_ADC_in_add_band_set;
                            }

                            double signal_power = 0;
                            /// полная мощность из спектра
                            /// вычисление мощности от ионосферы
                            signal_power = (averaging_signal_power_density - averaging_noise_power_density) * ionosphere_point_quantity_in_power_spectrum;
                            // The remaining points, up to last_point_of_signal_in_power_spectra
                            // exclusive, add their own excess over the noise mean.
                            for (int i = ionosphere_point_quantity_in_power_spectrum; i < last_point_of_signal_in_power_spectra; i++)
                            {
                                signal_power += power_spectrum[i] - averaging_noise_power_density;
                            }

                            // The index is sqrt(signal_power / 2π) divided by the flux in ADC
                            // units. For example, signal_power 100 gives about 3.99, and a flux of
                            // 40 gives an index of about 0.0997.
                            double scint_index_from_power_spectrum = Math.Sqrt(signal_power / (2 * Math.PI)) / flux_ADC.Value;

                            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                            {
                                this.scint_index_from_power_spectrum_in_general_band_set = scint_index_from_power_spectrum;
                                scint_index_from_spectrum_in_general_band_set_is_sucessfully_counted = true;
                            }
                            else
                            {
                                this.scint_index_from_power_spectrum_in_add_band_set = scint_index_from_power_spectrum;
                                scint_index_from_spectrum_in_add_band_set_is_sucessfully_counted = true;
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Reads a theoretical spectrum file holding one value per line, without touching
            /// instance state. On any failure it returns null with input_is_correct false and a
            /// message.
            /// </summary>
            internal static double[] Theoretical_spectra_reading(string way_to_theoretical_spectra_file, out bool input_is_correct, out string mistake_information)
            {
                Servis.Reading_of_files(way_to_theoretical_spectra_file, out string[] theory_spectrum_lst_temp,
                                    out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    mistake_information = "При попытке прочитать теоретический спектр из файла " + way_to_theoretical_spectra_file + " произошла ошибка: " + mistake_information;
                    return null;
                }

                double[] theory_spectrum = new double[theory_spectrum_lst_temp.Length];
                NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
                nfi.NumberDecimalSeparator = ".";

                for (int n = 0; n < theory_spectrum_lst_temp.Length; n++)
                {
                    string Str = theory_spectrum_lst_temp[n];
                    /// взять подстроку без индекса
                    try
                    {
                        // The first 10 characters of each line are dropped as an index column, and
                        // the rest is parsed with a dot decimal separator. A shorter line or an
                        // unparsable number throws, and any exception rejects the whole file.
                        Str = Str.Substring(10);
                        theory_spectrum[n] = double.Parse(Str, nfi);
                    }
                    catch
                    {
                        input_is_correct = false;
                        mistake_information = @"Ошибка при чтении файла " + way_to_theoretical_spectra_file +
                            @". Примененный метод записи и чтения чувствителен к изменениям в файле. " +
                              @"Пожалуйста, используйте файлы, сформированные специальной программой, не изменяя их.";
                        return null;
                    }
                }

                // The same rules apply as for the observed spectrum: the first point must be at
                // least 1E-6, and later small points copy their predecessor, so the Log10 of
                // ratios in the residual stays finite.
                if (theory_spectrum[0] < 1E-6)
                {
                    input_is_correct = false;
                    mistake_information = "Уже первая точка теоретического спектра оказалась равна " + theory_spectrum[0];
                    return null;
                }
                for (int i = 1; i < theory_spectrum.Length; i++)
                    if (theory_spectrum[i] < 1E-6)
                        theory_spectrum[i] = theory_spectrum[i - 1];
                return theory_spectrum;
            }
        }
    }
}
