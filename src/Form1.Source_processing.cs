/*
 * Turns one observed scintillating source into a row of the results table and, depending on which
 * boxes are ticked on the form, into signal, picture and spectrum files. Source_processing goes
 * through the form's checkboxes in a fixed order and calls the matching computations on the source
 * for the main or extra beam. Each value it gets, or the word "error", is appended to the caller's
 * resulted_string, and each failure is added to the returned log. Later steps are gated on the
 * success flags of earlier ones: the flux and sigma count, then the power spectrum. After the text
 * is built, the word "error" anywhere in it decides whether files go to a "normal" or an "error"
 * subfolder. Source_print writes one source's header, coordinates, averaging windows and raw
 * signal to a text file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Appends this source's values for the chosen beam to resulted_string, which is passed by
        /// ref and keeps everything earlier calls appended, and writes any requested files.
        /// there_are_problems is set on any failure but processing goes on, so one failed step
        /// leaves "error" in its column while the later columns are still filled where they can be.
        /// A null source only logs a message and leaves resulted_string unchanged.
        /// </summary>
        private void Source_processing(Source.General_or_add_band_set general_or_add_band_set,
     Scintillating_source source, string name, double? a_Sun_sec, double? d_Sun_sec,
     ref string resulted_string, string way_to_txt_file_directory, string way_to_picture_file_directory,
     out bool there_are_problems, out List<string> log)
        {
            // Out parameters are set first, so the caller gets a valid flag and an empty log even
            // when the source is null.
            there_are_problems = false;
            log = new List<string>();

            // The beam phrase is inserted into log messages so that errors from the two beams of
            // one source can be told apart.
            string beam_s = " в основном луче ";

            if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                beam_s = " в дополнительном луче ";

            if (source == null)
            {
                there_are_problems = true;
                log.Add("Методу обработки источников передан несформированный источник.");
            }
            else
            {
                // An empty or missing display name falls back to the source's B1950 name, which is
                // also used for the file names below.
                if (name == null || name == "") name = source.Name_B1950;
                // The row starts with a beam tag, and each enabled column is then appended in the
                // order of the checks below. That order is the column order of the output table.
                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                    resulted_string += "   gen      ";
                else
                    resulted_string += "   add      ";

                // Shared success flag. Each step overwrites it, and later steps read the value
                // left by whichever step ran last.
                bool everything_is_ok = true;
                string result = "";
                // Base file name for every output file of this source, for example a name, then
                // "___" and the printed date, then "_add_beam" for the extra beam.
                string coordinate_name_and_time = name;
                // An unset DateTime has year 1, so the date suffix is added only when an
                // observation time was assigned.
                if (source.observation_datetime_msk.Year != 1)
                    coordinate_name_and_time += "___" + Servis.Date_for_print(source.observation_datetime_msk);
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                    coordinate_name_and_time += "_add_beam";
                //- Создать культурный NumberFormatInfo и установить NumberDecimalSeparator
                NumberFormatInfo provider = new NumberFormatInfo();
                provider = new CultureInfo("en-US", false).NumberFormat;
                provider.NumberDecimalSeparator = ".";


                //Считать теоретический спектр из файла

                List<string> worck_log;
                double[] theoretical_spectra = null;
                string way_to_spectrum = "";
                bool it_is_necessary_to_read_theoretical_spectrum = false;
                // Set when the elongation could not be found. The velocity column below also
                // depends on it, because it needs the elongation.
                bool elongation_or_break_frequency_are_not_defined = false;

                // The elongation is computed when its own column is wanted and also when the
                // velocity from the break frequency is wanted. The velocity column only needs it
                // as an input.
                if (Elongation_checkBox.Checked == true || Velocity_by_break_frequency_checkBox.Checked)
                {
                    //проверяем, заданы ли координаты и вычисляем Солнца 
                    if (a_Sun_sec == null || d_Sun_sec == null)
                    {
                        log.Add("При попытке вычислить элонгацию источника " + name + " за " + source.observation_datetime_msk + " возникли проблемы:");
                        log.Add("Координатам Солнца не присвоено значение");
                        log.Add("");
                        there_are_problems = true;
                        elongation_or_break_frequency_are_not_defined = true;
                    }
                    else
                    {
                        // Elongation_count fills source.elongation_sec from the Sun coordinates
                        // given in seconds. It also sets everything_is_ok, which the flux step
                        // below overwrites when that step runs.
                        source.Elongation_count((double)a_Sun_sec, (double)d_Sun_sec, out everything_is_ok, out result);

                        if (everything_is_ok == false)
                        {
                            log.Add("При попытке вычислить элонгацию источника " + name + " за " + source.observation_datetime_msk.ToLongDateString() +
                                " возникли проблемы:");
                            log.Add(result);
                            log.Add("");
                            there_are_problems = true;
                            elongation_or_break_frequency_are_not_defined = true;
                        }
                    }

                    // The elongation column is written only for its own checkbox. If it could not
                    // be computed, the column holds "error", which later sends the files to the
                    // error folder.
                    if (Elongation_checkBox.Checked == true)
                    {
                        result = "error";

                        if (elongation_or_break_frequency_are_not_defined != true)
                        {
                            // Seconds of arc are turned into whole degrees by truncation, for
                            // example 163800 / 3600 = 45.5 gives 45, and "d2" pads single digits,
                            // for example 7 gives "07".
                            int elongation_degree = (int)(source.elongation_sec / 3600);
                            result = " " + elongation_degree.ToString("d2");
                        }

                        resulted_string += result + "             ";
                    }
                }

                // The flux and the three sigma values all come from one Count_flux_ADC_and_sigma
                // call, so the call is made when any of these columns, or the signal file, is
                // wanted.
                if (Flux_checkBox.Checked == true || Classic_scint_index_checkBox.Checked == true ||
                    Scint_index_from_partial_fragment_checkBox.Checked == true || Scint_index_from_power_spectrum_checkBox.Checked == true ||
                    Assimetry_coefficient_checkBox.Checked == true || Writing_of_source_checkBox.Checked == true ||
                    Sigma_in_left_zero_checkBox.Checked == true || Sigma_in_right_zero_checkBox.Checked == true || Sigma_in_center_checkBox.Checked == true)
                {
                    //Вычисляем поток и сигму в АЦП
                    source.Count_flux_ADC_and_sigma(general_or_add_band_set, out everything_is_ok, out worck_log);

                    if (everything_is_ok == false)
                    {
                        there_are_problems = true;
                        log.Add("При вычислении потока в АЦП источника " + name + " за " + source.observation_datetime_msk.ToLongDateString() + beam_s + " произошла ошибка: ");
                        log.Add("");
                        foreach (string log_string in worck_log) log.Add(log_string);
                        log.Add("");
                        resulted_string += "error";
                    }
                }

                // The flux is cast from a nullable without a check, so it is read only after the
                // flux count above reported success.
                if (Flux_checkBox.Checked == true && everything_is_ok == true)
                {
                    double? flux_ADC = source.Flux_ADC_in_general_band_set;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                        flux_ADC = source.Flux_ADC_in_add_band_set;
                    resulted_string += ((double)flux_ADC).ToString("f2") + "     ";
                }


                bool here_it_is_necessary_to_count_spectrum;

                // Holds the current value of everything_is_ok: the flux result when the flux block
                // ran, otherwise the value left by the elongation step, or true when that step was
                // skipped. The scintillation index, asymmetry and sigma columns are gated on it,
                // and the steps below keep overwriting everything_is_ok.
                here_it_is_necessary_to_count_spectrum = everything_is_ok;

                // Each index step below follows the same pattern: call the computation for the
                // beam, log and write "error" on failure, or else write the property for the
                // chosen beam with two decimals.
                if (Classic_scint_index_checkBox.Checked == true && here_it_is_necessary_to_count_spectrum == true)
                {
                    //Вычисляем индекс классический мерцаний
                    source.Count_classic_scint_index(general_or_add_band_set, out everything_is_ok, out worck_log);

                    if (everything_is_ok == false)
                    {
                        there_are_problems = true;
                        log.Add("При вычислении классического индекса мерцаний источника " + source.Name_B1950 + " за " +
                            source.observation_datetime_msk.ToLongDateString() + beam_s + " произошла ошибка: ");
                        foreach (string log_string in worck_log) log.Add(log_string);
                        log.Add("");
                        resulted_string += "error ";
                    }
                    else
                    {
                        double result_1 = source.Classic_scint_index_in_general_band_set;
                        if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                            result_1 = source.Classic_scint_index_in_add_band_set;
                        resulted_string += result_1.ToString("f2") + "     ";
                    }
                }

                if (Scint_index_from_partial_fragment_checkBox.Checked == true && here_it_is_necessary_to_count_spectrum == true)
                {
                    //Вычисляем по фрагментам индекс мерцаний
                    source.Count_scint_index_from_partial_fragment(general_or_add_band_set, out everything_is_ok, out worck_log);

                    if (everything_is_ok == false)
                    {
                        there_are_problems = true;
                        log.Add("При вычислении индекса мерцаний по разбиению на фрагменты источника " + source.Name_B1950 + " за " +
                            source.observation_datetime_msk.ToLongDateString() + beam_s + " произошла ошибка: ");
                        foreach (string log_string in worck_log) log.Add(log_string);
                        log.Add("");
                        resulted_string += "error ";
                    }
                    else
                    {
                        double result_1 = source.Scint_index_from_partial_fragment_in_general_band_set;
                        if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                            result_1 = source.Scint_index_from_partial_fragment_in_add_band_set;
                        resulted_string += result_1.ToString("f2") + "     ";
                    }
                }


                // Starts as true, so a spectrum that was not requested, or was already computed,
                // counts as available. In the condition below, && binds tighter than ||, so
                // drawing a spectrum needs both the picture box and the spectrum-drawing box. The
                // nested checks call PowerSpectrum only when the is_counted property of the chosen
                // beam is null, so an earlier computation for that beam is not repeated.
                bool it_s_OK = true;

                //Вычисляем спектр мощности источника
                if (Scint_index_from_power_spectrum_checkBox.Checked == true || Size_and_turbulence_index_checkBox.Checked == true ||
                    Spectr_to_file_checkBox.Checked == true ||
                    Break_frequency_checkBox.Checked == true || Velocity_by_break_frequency_checkBox.Checked == true ||
                    Picture_of_source_checkBox.Checked && Spectr_drowing_checkBox.Checked)
                    if (general_or_add_band_set != Source.General_or_add_band_set.general_band_set || source.Power_spectrum_in_general_band_set_is_counted == null)
                        if (general_or_add_band_set != Source.General_or_add_band_set.add_band_set || source.Power_spectrum_in_add_band_set_is_counted == null)
                            source.PowerSpectrum(general_or_add_band_set, out it_s_OK, out result);

                // A spectrum failure is logged here, once. The break frequency, velocity and
                // spectrum-file outputs check it_s_OK themselves, and the spectrum-based index
                // also needs the flux gate.
                if (it_s_OK == false)
                {
                    there_are_problems = true;
                    log.Add("При вычислении спектра мощности источника " + source.Name_B1950 + " за " +
                        source.observation_datetime_msk.ToLongDateString() + beam_s + " произошла ошибка: ");
                    log.Add(result);
                    log.Add("");
                }


                //Вычисляем индекс мерцаний по спектру мощности
                if (Scint_index_from_power_spectrum_checkBox.Checked == true && here_it_is_necessary_to_count_spectrum == true && it_s_OK == true)
                {
                    //Вычисляем
                    source.Count_scint_index_from_spectrum(general_or_add_band_set, out everything_is_ok, out worck_log);

                    // Count_scint_index_from_spectrum works on the power spectrum computed above,
                    // which is why this block also requires it_s_OK.
                    if (everything_is_ok == false)
                    {
                        there_are_problems = true;
                        log.Add("При вычислении индекса мерцаний по спектру мощности источника " + source.Name_B1950 + " за " +
                        source.observation_datetime_msk.ToLongDateString() + beam_s + " произошла ошибка: ");
                        foreach (string log_string in worck_log) log.Add(log_string);
                        log.Add("");

                        resulted_string += "error ";
                    }
                    else
                    {
                        double result_1 = source.Scint_index_from_power_spectrum_in_general_band_set;
                        if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                            result_1 = source.Scint_index_from_power_spectrum_in_add_band_set;
                        resulted_string += result_1.ToString("f2") + "     ";
                    }
                }

                // The asymmetry step is gated only on the flux result and not on the spectrum
                // flag.
                if (Assimetry_coefficient_checkBox.Checked == true && here_it_is_necessary_to_count_spectrum == true)
                {
                    //Вычисляем коэффициент ассиметрии мерцаний
                    source.Count_assymerty_coefficient(general_or_add_band_set, out everything_is_ok, out worck_log);

                    if (everything_is_ok == false)
                    {
                        there_are_problems = true;
                        log.Add("При вычислении коэффициента асимметрии мерцаний источника " + source.Name_B1950 + " за " +
                            source.observation_datetime_msk.ToLongDateString() + beam_s + " произошла ошибка: ");
                        foreach (string log_string in worck_log) log.Add(log_string);
                        log.Add("");
                        resulted_string += "error ";
                    }
                    else
                    {
                        double result_1 = source.Asymmetry_coefficient_in_general_band_set;
                        if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                            result_1 = source.Asymmetry_coefficient_in_add_band_set;
                        resulted_string += result_1.ToString("f2") + "    ";
                    }
                }

                // The break frequency is read straight from the source's property for the chosen
                // beam. The spectrum step above runs whenever this box is ticked, so it_s_OK tells
                // whether that value is usable.
                if (Break_frequency_checkBox.Checked == true)
                {
                    string result_string = "error ";
                    if (it_s_OK == true)
                    {
                        double break_frequency = source.Break_frequency_general_band_set;
                        if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                            break_frequency = source.Break_frequency_add_band_set;

                        result_string = break_frequency.ToString("f2") + "    ";
                    }
                    resulted_string += result_string;
                }
                // The velocity needs both the elongation and the break frequency, so it shows
                // "error" when either one is missing.
                if (Velocity_by_break_frequency_checkBox.Checked == true)
                {
                    string result_string = "error ";

                    if (elongation_or_break_frequency_are_not_defined != true && it_s_OK == true)
                    {
                        double break_frequency = source.Break_frequency_general_band_set;
                        if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                            break_frequency = source.Break_frequency_add_band_set;

                        // Seconds of arc are converted to radians by multiplying by pi / (3600 *
                        // 180), for example 162000 seconds gives 45 degrees, which is about 0.785
                        // rad.
                        double elongation_rad = (double)source.elongation_sec * Math.PI / (3600 * 180);
                        // Velocity = break frequency * sqrt(constant * cos(elongation)) / 1.04,
                        // then divided by 1000. An elongation above 90 degrees makes the cosine
                        // negative and the square root NaN.
                        double velosity = break_frequency * Math.Sqrt(1.2689521046379893e+12 * Math.Cos(elongation_rad)) / 1.04;
                        velosity /= 1000;

                        // Rounded to the nearest 10. Math.Round uses banker's rounding by default,
                        // so 437.2 gives 43.72, then 44, then 440, while 445 gives 44.5, then 44,
                        // then 440.
                        int result_velosity = ((int)Math.Round(velosity / 10)) * 10;
                        result_string = result_velosity + "     ";
                    }
                    resulted_string += result_string;
                }
                //Вычисляем размер источника и индекс турбулентности плазмы
                string Turbulence_index_numbers = "";
                if (Size_and_turbulence_index_checkBox.Checked == true)
                {
                    // Angular size is the default parameter. The turbulence radio button switches
                    // the same call to the turbulence index.
                    Scintillating_source.Size_or_turbulence_parameter_count parametr_size_or_turbulence_need = Scintillating_source.Size_or_turbulence_parameter_count.size_count;

                    if (Turbulence_index_radioButton.Checked == true) parametr_size_or_turbulence_need = Scintillating_source.Size_or_turbulence_parameter_count.turbulence_parameter_count;



                    // When no item is selected the message is shown and the count goes on
                    // without a value, so it finds no folder and the column gets "err".
                    if (Angle_size_or_turbulence_parameter_listBox.SelectedIndex == -1) MessageBox.Show("Выберите папку с теоретическими спектрами!");
                    //Теоретический спектр определяется по спектру мощности

                    source.SizeSource_from_power_spectrum(general_or_add_band_set, parametr_size_or_turbulence_need,
                    (String)Angle_size_or_turbulence_parameter_listBox.SelectedItem,
                        out Turbulence_index_numbers, out everything_is_ok, out worck_log);


                    // Holds either "err", the size, or the turbulence value, with the velocity
                    // optionally appended. "err" does not contain the text "error", so a failure
                    // in this column alone does not move files to the error folder.
                    string result_2 = "";

                    if (everything_is_ok == false)
                    {
                        there_are_problems = true;
                        string parametr_size_or_turbulence = "угловой размер источника";
                        if (Turbulence_index_radioButton.Checked == true) parametr_size_or_turbulence = "индекс турбулентности плазмы";
                        log.Add("При попытке оценить " + parametr_size_or_turbulence + " по наблюдениям источника " + name + " за " +
                            source.observation_datetime_msk.ToLongDateString() + beam_s + " произошла ошибка: ");
                        foreach (string log_string in worck_log) log.Add(log_string);
                        log.Add("");
                        result_2 = "err";
                    }
                    else
                        if (Angle_size_radioButton.Checked == true)
                    {
                        // The size properties are nullable and are cast without a check, so they
                        // are read only on the success branch.
                        if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                        {
                            result_2 = ((double)source.Size_of_source_from_power_spectrum_in_general_band_set).ToString("f2");
                        }
                        else
                        {
                            result_2 = ((double)source.Size_of_source_from_power_spectrum_in_add_band_set).ToString("f2");
                        }
                    }
                    else
                    {
                        result_2 = source.Turbulence_parameter_from_obs_in_general_band_set.ToString("f2");
                        if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                            result_2 = source.Turbulence_parameter_from_obs_in_add_band_set.ToString("f2");
                    }
                    // The velocity found from the theoretical spectrum is appended next to the
                    // size or turbulence value, in the same column.
                    if (Velocity_from_theoretical_spectrum_checkBox.Checked == true)
                    {
                        if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                            result_2 += "   " + source.Velosity_from_power_spectrum_in_general_band_set;
                        else
                            result_2 += "   " + source.Velosity_from_power_spectrum_in_add_band_set;
                    }
                    // Three spaces on each side separate this column from its neighbours.
                    resulted_string += "   " + result_2 + "   ";
                }

                //Читаем спектр, если нужно выводить его в файл
                if (Theoretical_spectrum_to_file_checkBox.Checked == true)
                {
                    // The optimal spectrum file from Settings is preferred, and the curved
                    // spectrum file is the fallback. When both are empty the user is told how to
                    // pick one, and nothing is read.
                    way_to_spectrum = Settings.way_to_optimal_theoretical_spectr_file;
                    if (way_to_spectrum == null || way_to_spectrum == "") way_to_spectrum = Settings.way_to_curved_theoretical_spectr_file;

                    if (way_to_spectrum == null || way_to_spectrum == "")
                    {
                        MessageBox.Show("Вы хотите вывести в файл теоретический спектр, но не указали, какой. Либо задайте оценку углового " +
                            "размера/индекса турбулентности (тогда будет выводится спектр, самый похожий на реальный), либо используйте кнопку" +
                            " \"Выбрать файл со спектром\" на вкладке \"Рисование источника\" (рисовать при этом не обязательно)");
                        it_is_necessary_to_read_theoretical_spectrum = false;
                    }
                    else
                        //читаем спектр
                        theoretical_spectra = Scintillating_source.Theoretical_spectra_reading(way_to_spectrum, out it_is_necessary_to_read_theoretical_spectrum, out result);
                    // The flag returned by Theoretical_spectra_reading decides whether the
                    // theoretical spectrum file is written further down. A failed or skipped read
                    // is logged only, and there_are_problems is not set.
                    if (it_is_necessary_to_read_theoretical_spectrum == false)
                    {
                        log.Add("Не удалось прочитать теоретический спектр из файла по адресу " + way_to_spectrum);
                        log.Add(result);
                        log.Add("");
                    }
                }


                // The sigma values come from the flux step, which runs whenever a sigma box is
                // ticked. The flux gate therefore guarantees they were computed before the
                // nullable cast, and each is printed with four decimals.
                if (Sigma_in_left_zero_checkBox.Checked == true && here_it_is_necessary_to_count_spectrum == true)
                {
                    //Сигма в левом нуле

                    if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                        resulted_string += ((double)source.Sigma_ADC_in_left_zero_in_general_band_set).ToString("f4") + "                   ";
                    else
                        resulted_string += ((double)source.Sigma_ADC_in_left_zero_in_add_band_set).ToString("f4") + "                   ";
                }

                if (Sigma_in_right_zero_checkBox.Checked == true && here_it_is_necessary_to_count_spectrum == true)
                {
                    //Сигма в правом нуле
                    if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                        resulted_string += ((double)source.Sigma_ADC_in_right_zero_in_general_band_set).ToString("f4") + "                      ";
                    else
                        resulted_string += ((double)source.Sigma_ADC_in_right_zero_in_add_band_set).ToString("f4") + "                      ";
                }

                if (Sigma_in_center_checkBox.Checked == true && here_it_is_necessary_to_count_spectrum == true)
                {
                    //Сигма в кульминации
                    if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                        resulted_string += ((double)source.Sigma_ADC_in_culmination_point_in_general_band_set).ToString("f4") + "             ";
                    else
                        resulted_string += ((double)source.Sigma_ADC_in_culmination_point_in_add_band_set).ToString("f4") + "             ";
                }

                //Вывод файла с обработанными данными источника

                string way_to_file_and_picture_subdirectory_year = "";
                // With per-month folders, files go into a month-and-year subfolder built from
                // Astrometry.Months, indexed by the month number 1 to 12.
                if (Settings.directory_per_month)
                    way_to_file_and_picture_subdirectory_year = Astrometry.Months[source.observation_datetime_msk.Month] + "_" + source.observation_datetime_msk.Year + @"\";


                // The day folder is "normal" unless "error" is found below. It sits under the
                // month folder when that option is on.
                String way_to_file_and_picture_subdirectory_day_normal_or_error = way_to_file_and_picture_subdirectory_year + @"normal";

                //Если хоть один источник отработан с ошибкой, то папка "день" должна называться "error"

                Regex error_regex = new System.Text.RegularExpressions.Regex("error");
                // The search covers the whole accumulated resulted_string, including text appended
                // by earlier calls for other sources or the other beam. Once any earlier column
                // failed, every later source of the same string also goes to "error".
                if (error_regex.IsMatch(resulted_string)) way_to_file_and_picture_subdirectory_day_normal_or_error = way_to_file_and_picture_subdirectory_year + @"error";

                // One variable is reused in turn for the picture path, the signal file path and
                // the spectrum folder.
                String way_to_file_subdirectory = "";
                // Pictures go to their own directory tree. The extra beam gets an "add_beam"
                // subfolder, and missing folders are created before the .jpg path is built.
                if (Picture_of_source_checkBox.Checked == true)
                {
                    way_to_file_subdirectory = way_to_picture_file_directory + @"\" + way_to_file_and_picture_subdirectory_day_normal_or_error;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                        way_to_file_subdirectory += @"\add_beam";
                    if (!System.IO.Directory.Exists(way_to_file_subdirectory)) System.IO.Directory.CreateDirectory(way_to_file_subdirectory);
                    way_to_file_subdirectory = way_to_file_subdirectory + @"\" + coordinate_name_and_time + ".jpg";
                    // Problems while drawing are merged into this call's flag and log, so the
                    // caller sees them the same way as computation errors.
                    Source_drowing(general_or_add_band_set, source, way_to_file_subdirectory, name, out bool there_are_picture_problems, out worck_log);
                    if (there_are_picture_problems) there_are_problems = true;
                    log.AddRange(worck_log);
                }

                // The signal text file follows the same folder layout as the picture, but under
                // the text directory.
                if (Writing_of_source_checkBox.Checked == true)
                {
                    way_to_file_subdirectory = way_to_txt_file_directory + @"\" + way_to_file_and_picture_subdirectory_day_normal_or_error;
                    if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                        way_to_file_subdirectory += @"\add_beam";
                    if (!System.IO.Directory.Exists(way_to_file_subdirectory)) System.IO.Directory.CreateDirectory(way_to_file_subdirectory);
                    way_to_file_subdirectory = way_to_file_subdirectory + @"\" + coordinate_name_and_time + "_signal.txt";
                    Source_print(general_or_add_band_set, source, way_to_file_subdirectory, name);
                }

                // The spectrum file has no "add_beam" subfolder. The extra beam is told apart by
                // the "_add_beam" part of coordinate_name_and_time.
                if (Spectr_to_file_checkBox.Checked == true && it_s_OK == true)
                {
                    double[] spectrum = null;
                    // The clone properties are used, so writing the file works on the array they
                    // return for the chosen beam.
                    if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                        spectrum = source.Power_spectrum_in_general_band_set_clone;
                    else
                        spectrum = source.Power_spectrum_in_add_band_set_clone;

                    way_to_file_subdirectory = way_to_txt_file_directory + @"\" + way_to_file_and_picture_subdirectory_day_normal_or_error;
                    if (!System.IO.Directory.Exists(way_to_file_subdirectory)) System.IO.Directory.CreateDirectory(way_to_file_subdirectory);

                    String way_to_source_in_output = way_to_file_subdirectory + @"\" + coordinate_name_and_time + "_spectrum.txt";

                    // The old file is removed first. File.Delete does not throw when the file is
                    // absent.
                    File.Delete(way_to_source_in_output);
                    StreamWriter Vyvod_Spectra = new StreamWriter(way_to_source_in_output);

                    // k runs from 1 to the spectrum length and the value at k - 1 is written, so
                    // the first line is the first nonzero frequency step and not zero.
                    for (int k = 1; k <= spectrum.Length; k++)
                    {
                        // Frequency of point k is k * Hz_in_spectrum /
                        // point_quantity_in_power_spectrum, for example k = 1, Hz_in_spectrum = 5
                        // and 256 points give about 0.0195. The value is written with the current
                        // culture's number format.
                        double Hz = k * source.Hz_in_spectrum;
                        Hz /= source.point_quantity_in_power_spectrum;
                        Vyvod_Spectra.WriteLine(Hz + "\t" + spectrum[k - 1]);
                    }
                    Vyvod_Spectra.Close();
                }
                // Written only when the read above succeeded, so theoretical_spectra is filled
                // here.
                if (Theoretical_spectrum_to_file_checkBox.Checked == true && it_is_necessary_to_read_theoretical_spectrum == true)
                {
                    way_to_file_subdirectory = way_to_txt_file_directory + @"\" + way_to_file_and_picture_subdirectory_day_normal_or_error;
                    if (!System.IO.Directory.Exists(way_to_file_subdirectory)) System.IO.Directory.CreateDirectory(way_to_file_subdirectory);

                    // The file name is the base name joined directly to
                    // "theoretical_spectrum.txt", without an underscore between them.
                    String way_theoretical_spectrum = way_to_file_subdirectory + @"\" + coordinate_name_and_time + "theoretical_spectrum.txt";


                    File.Delete(way_theoretical_spectrum);
                    StreamWriter Vyvod_Spectra = new StreamWriter(way_theoretical_spectrum);

                    // Each line holds the 1-based point number and the spectrum value, separated
                    // by a tab.
                    for (int k = 0; k < theoretical_spectra.Length; k++)
                    {
                        Vyvod_Spectra.WriteLine((k + 1) + "\t" + theoretical_spectra[k]);
                    }
                    Vyvod_Spectra.Close();
                }

                // For RK16 data a label naming the beam is added before the band-set inscription
                // at the end of the row.
                if (source.date_type == BSA_parameters.Date_type.RK16)
                {
                    if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                        resulted_string += "   general_band_set: ";
                    else
                        resulted_string += "   add_band_set: ";
                }
                // The row always ends with the inscription of the chosen band set, whatever
                // columns came before it.
                if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                    resulted_string += source.General_band_set_inscription;
                else
                    resulted_string += source.Add_band_set_inscription;
            }
        }

        /// <summary>
        /// Writes one source's signal file at the given path. The text is a header, the catalogue
        /// and observed coordinates, the processed values at the culmination and zero points with
        /// their averaging windows, and then one line per signal sample. Band-dependent values are
        /// picked for the chosen beam in the same way as in Source_processing.
        /// </summary>
        internal void Source_print(Source.General_or_add_band_set general_or_add_band_set,
    Scintillating_source source, string way, string name)
        {
            // Any existing file is removed before a new writer is opened on the path.
            File.Delete(way);
            System.IO.StreamWriter stream_writer_string = new System.IO.StreamWriter(way);
            string name_B1950_in_brackets = "";
            // The B1950 name is added in brackets only when the display name differs from it, so
            // it is not printed twice.
            if (name != source.Name_B1950) name_B1950_in_brackets = " (" + source.Name_B1950 + ")";
            stream_writer_string.WriteLine("The source_workpiece: " + name + name_B1950_in_brackets);
            stream_writer_string.WriteLine("The general file: " + source.general_file_name);
            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                stream_writer_string.WriteLine(source.General_band_set_inscription);
            else
                stream_writer_string.WriteLine(source.Add_band_set_inscription);
            // The culmination index in the full record is stored separately for each beam. The
            // extra beam's index replaces the default here.
            int Culmination_number_in_full_record = source.Culmination_number_in_full_record;
            if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                Culmination_number_in_full_record = source.Culmination_number_in_full_record_in_add_band_set;
            stream_writer_string.WriteLine("The culmination point number in the observation file: " +
                Culmination_number_in_full_record);
            stream_writer_string.WriteLine("The coordinates for " + coordinate_year_textBox.Text);
            stream_writer_string.WriteLine("The right acsention: ");
            // Coordinate_reduction splits the catalogue right ascension in seconds into three
            // integers, which are printed two digits each and separated by spaces.
            Astrometry.Coordinate_reduction(source.A_from_catalogues_sec, out int hours, out int minutes,
                out int seconds);
            stream_writer_string.WriteLine("From the file 'sources.txt': " + hours.ToString("d2") + " " +
                minutes.ToString("d2") + " " + seconds.ToString("d2"));
            Astrometry.Coordinate_reduction(source.A_from_observation_sec, out hours, out minutes, out seconds);
            stream_writer_string.WriteLine("From an apparent culmination point (maybe it was moved by the ionosphere): " +
                hours.ToString("d2") + " " + minutes.ToString("d2") + " " + seconds.ToString("d2"));
            Astrometry.Coordinate_reduction(source.D_from_catalogues_sec, out hours, out minutes, out seconds);
            stream_writer_string.WriteLine("The declination_current_yer_sec: " + hours.ToString("d2") + " " +
                minutes.ToString("d2") + " " + seconds.ToString("d2"));
            // Nullable addition gives null when either the flux or the zero level is missing, and
            // that is reported as "not counted".
            double? processed_signal_in_culmination_point =
                source.Flux_ADC_in_general_band_set + source.Zero_level_value_in_source_max_ADC_in_general_band_set;
            if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                processed_signal_in_culmination_point = source.Flux_ADC_in_add_band_set +
                    source.Zero_level_value_in_source_max_ADC_in_add_band_set;
            // ToString on a nullable with no value gives an empty string, which is why it is
            // replaced with a text just below.
            string processed_signal_in_culmination_point_text = processed_signal_in_culmination_point.ToString();
            if (processed_signal_in_culmination_point == null)
                processed_signal_in_culmination_point_text = "not counted";
            stream_writer_string.WriteLine("The processed_signal value in the culmination point: " +
                processed_signal_in_culmination_point_text);
            // The detailed zero level, flux and sigma lines are written only when the culmination
            // signal was counted. A nullable sigma that is null prints as empty text.
            if (processed_signal_in_culmination_point != null)
            {
                double? zero_level_ADC =
                    source.Zero_level_value_in_source_max_ADC_in_general_band_set;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                    zero_level_ADC =
                        source.Zero_level_value_in_source_max_ADC_in_add_band_set;
                stream_writer_string.WriteLine("The zero level in the culmination point: " +
                    zero_level_ADC);
                double? flux_ADC = source.Flux_ADC_in_general_band_set;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                    flux_ADC = source.Flux_ADC_in_add_band_set;
                stream_writer_string.WriteLine("So the flux density (ADC): " +
                    flux_ADC);
                double? sigma_ADC =
                    source.Sigma_ADC_in_culmination_point_in_general_band_set;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                    sigma_ADC =
                        source.Sigma_ADC_in_culmination_point_in_add_band_set;
                stream_writer_string.WriteLine("The processed_signal standard deviation in the culmination point: " +
                    sigma_ADC);
                sigma_ADC =
                    source.Sigma_ADC_in_left_zero_in_general_band_set;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                    sigma_ADC =
                        source.Sigma_ADC_in_left_zero_in_add_band_set;
                stream_writer_string.WriteLine("The processed_signal standard deviation in the left zero point: " +
                    sigma_ADC);
                sigma_ADC =
                    source.Sigma_ADC_in_right_zero_in_general_band_set;
                if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                    sigma_ADC =
                        source.Sigma_ADC_in_right_zero_in_add_band_set;
                stream_writer_string.WriteLine("The processed_signal standard deviation in the right zero point: " +
                    sigma_ADC);
            }
            stream_writer_string.WriteLine("The general point general_beam_bands_numbers in the cutting fragment: ");
            // Indices from here on refer to the cut fragment and not to the full record. The extra
            // beam again has its own values.
            int Culmination_number_in_cutting_record = source.Culmination_number_in_cutting_record;
            if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                Culmination_number_in_cutting_record = source.Culmination_number_in_cutting_record_in_add_band_set;
            stream_writer_string.WriteLine("The culmination point number: " + Culmination_number_in_cutting_record);
            // Half-width in points of a 60 second window; for example with 0.5 s per point, half_window_points =
            // 60 / 1 = 60, giving the range from 60 points before to 60 points after.
            int half_window_points = (int)(Source.lenght_reserve_for_final_cutting_sec / (source.sec_in_one_point * 2.0));
            stream_writer_string.WriteLine("About the culmination point the averaging processed_signal for the flux density estimate and the standard deviation count were from " +
                (Culmination_number_in_cutting_record - half_window_points) + "-th point to " +
                (Culmination_number_in_cutting_record + half_window_points) + "-th point");
            // The left and right zero windows share one half-width, computed once and then used
            // for both ranges.
            int Left_zero_number_in_cutting_record = source.Left_zero_number_in_cutting_record;
            if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                Left_zero_number_in_cutting_record = source.Left_zero_number_in_cutting_record_in_add_band_set;
            stream_writer_string.WriteLine("The left zero point number: " + Left_zero_number_in_cutting_record);
            // The zero point windows are 30 seconds wide; half_window_points is reused for both the left and
            // right zero ranges.
            half_window_points = (int)(Source.interval_for_average_and_sigma_count_in_zero_sec / (source.sec_in_one_point * 2.0));
            stream_writer_string.WriteLine("About the left zero point the averaging processed_signal for the flux density estimate and the standard deviation count were from " +
                (Left_zero_number_in_cutting_record - half_window_points) + "-th point to " +
                (Left_zero_number_in_cutting_record + half_window_points) + "-th point");
            int Right_zero_number_in_cutting_record = source.Right_zero_number_in_cutting_record;
            if (general_or_add_band_set == Source.General_or_add_band_set.add_band_set)
                Right_zero_number_in_cutting_record = source.Right_zero_number_in_cutting_record_in_add_band_set;
            stream_writer_string.WriteLine("The right zero point number: " + Right_zero_number_in_cutting_record);
            stream_writer_string.WriteLine("About the right zero point the averaging processed_signal for the flux density estimate and the standard deviation count were from " +
                (Right_zero_number_in_cutting_record - half_window_points) + "-th point to " +
                (Right_zero_number_in_cutting_record + half_window_points) + "-th point");
            // The main beam's samples are read through the source indexer up to Signal_lenght. The
            // extra beam is written from its clone array, for its full length.
            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
            {
                for (int i = 0; i < source.Signal_lenght; i++) stream_writer_string.WriteLine(source[i]);
            }
            else
            {
                double[] Initial_signal_in_add_band_set_clone = source.Initial_signal_in_add_band_set_clone();
                for (int j = 0; j < Initial_signal_in_add_band_set_clone.Length; j++)
                {
                    stream_writer_string.WriteLine(Initial_signal_in_add_band_set_clone[j]);
                }
            }
            // Closing the writer flushes the buffered lines. If an exception is thrown before this
            // line, the file is left open.
            stream_writer_string.Close();
        }
    }
}
