/*
 * Holds the scintillation analysis of one source cut from a record. The first constructor turns
 * the sampling step and settings into frequency steps and point counts for the power spectrum, and
 * the read-only properties expose results kept in fields. Elongation_count precesses the source
 * coordinates and then asks Astrometry for the elongation from the Sun. The two
 * scintillation-index methods and the asymmetry method pick the general or additional band set,
 * call Count_flux_ADC_and_sigma first, and then read the flux and zero level for that band. The
 * index methods keep a nullable flag per band set, so a second call only reports the stored
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        //Источники сигнала. Класс может генерировать исключительную ситуацию, которая ДОЛЖНА быть обработана.
        public partial class Scintillating_source : Source
        {
            //////////////////////////////Конструкторы

            //Конструктор для расчетов с записью, вырезанной из начальной обработкой
            internal Scintillating_source(double[] input_array, int? left_zero_number_in, int? right_zero_number_in, int? culmination_number_for_a_in, int? purely_source_lenght_point_in, double? d_current_year_sec, double? sec_in_one_point_in, Svertka_regime svertka_regime, bool median_filter_1_5_s_is_need)
                : base(input_array,left_zero_number_in, right_zero_number_in, culmination_number_for_a_in, purely_source_lenght_point_in, d_current_year_sec, sec_in_one_point_in, svertka_regime, median_filter_1_5_s_is_need)
            {
                lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_1s;
                point_quantity_in_power_spectrum = Point_quantity_in_power_spectrum_from_settings();
                // The number of averaged pieces is the fragment length divided by twice the
                // spectrum point count, and integer division drops any remainder. For example, a
                // length of 8192 with 1000 points gives 4, not 4.096.
                point_quantity_for_averaging_power_spectrum = lenght_of_signal_fragment_for_power_spectrum_count_point / (2 * point_quantity_in_power_spectrum);

                // The highest frequency the spectrum can hold is half the sampling rate. It is
                // taken from the step in the sec_in_one_point field, not from the
                // sec_in_one_point_in argument, so a step of 0.1 s gives 1 / 0.2 = 5 Hz.
                full_Hz_in_power_spectrum = 1 / (sec_in_one_point * 2);
                 	
                Hz_in_spectrum = full_Hz_in_power_spectrum; //Hz_in_spectrum в интерфейсе изначально ищется как 10/4096, что дает иногда не слишком хорошие результат. Вместо этого считаем с полным разрешением, а после корректируем.
                double hz_in_spectrum_from_settings;
                // A setting is taken only when it is present and lies strictly between
                // min_Hz_in_power_spectrum and the full band. With a full band of 5 Hz, a setting
                // of 5 or 7 leaves Hz_in_spectrum at 5, while 2.5 replaces it.
                if (Settings.Hz_in_power_spectrum != null)
                {
                    hz_in_spectrum_from_settings = (double)Settings.Hz_in_power_spectrum;
                    if ((hz_in_spectrum_from_settings > min_Hz_in_power_spectrum)&&(hz_in_spectrum_from_settings<full_Hz_in_power_spectrum)) Hz_in_spectrum = hz_in_spectrum_from_settings;
                }
                
                double hz_in_averaging_spectrum = 2 * full_Hz_in_power_spectrum / lenght_of_signal_fragment_for_power_spectrum_count_point;// hz в спектре мощности после усреднения. Нужно для расчета количества точек для сглаживания
                // The step after averaging equals 2 × full band / fragment length, which is one
                // over the fragment duration. With 5 Hz and 1000 points it is 0.01 Hz, so a
                // smoothing width of 0.05 Hz becomes 5 points. Math.Round uses banker's rounding
                // here, so a quotient of 2.5 becomes 2.
                moving_averaging_power_spectrum_point_quantity = (int)Math.Round(Hz_for_spectrum_moving_averaging / hz_in_averaging_spectrum);


                // From here on the step is the kept band divided by the kept point count, not the
                // averaged step above. With Hz_in_spectrum 2.5 and 500 points, each point spans
                // 0.005 Hz.
                double hz_in_one_point_of_averaged_spectrum = Hz_in_spectrum / point_quantity_in_power_spectrum; // hz в спектре мощности после первого этапа корректировки размера. Нужно для перерасчета количества точек для сглаживания

                //Ближайшее число, кратное 0,08 Гц, для нового расчета ионосферы
                ionosphere_point_quantity_in_power_spectrum = (int)Math.Round(Hz_for_ionosphere / hz_in_one_point_of_averaged_spectrum);

                // This width, like the ionosphere one above and the ones below, is converted to a
                // point count with that same step and rounded. At 0.005 Hz per point a width of
                // 0.08 Hz gives 16 points, and a width under half a step rounds to 0 points.
                point_quantity_for_average_signal_power_density = (int)Math.Round(Hz_for_average_signal_power_density / hz_in_one_point_of_averaged_spectrum);
                point_quantity_in_intermediate_zone = (int)Math.Round(Hz_intermediate_zone / hz_in_one_point_of_averaged_spectrum);

                min_point_quantity_in_slope_fragment = (int)Math.Round(Hz_min_in_slope_fragment / hz_in_one_point_of_averaged_spectrum);

                point_quantity_for_average_noise_power_density = (int)Math.Round(Hz_for_average_noise_power_density / hz_in_one_point_of_averaged_spectrum);

            }

            //Конструктор для расчетов по записи, вырезанной из начальной обработки - только прямоугольник, усреднение есть но нет отметок
            internal Scintillating_source(double[] input_array_rectangle, int point_center_rectangle, DateTime retangle_center_datetime_msk_in) : base(input_array_rectangle, point_center_rectangle, retangle_center_datetime_msk_in)
            {
            }

            /// <summary>
            /// Like the rectangle-only constructor above it, this one only forwards to the base.
            /// None of the spectral step and point-count fields set by the first constructor are
            /// assigned in its body.
            /// </summary>
            internal Scintillating_source(string general_file_name_in, double[] input_array_rectangle, int point_center_rectangle_cutting_record, int point_center_rectangle_full_record, DateTime retangle_center_datetime_msk_in) : base(general_file_name_in , input_array_rectangle, point_center_rectangle_cutting_record, point_center_rectangle_full_record, retangle_center_datetime_msk_in)
            {

            }

            //////////////////////////////Открытые свойства

            internal double Sigma_of_power_spectrum_plato_in_general_band_set
            {
                get
                {
                    return sigma_of_power_spectrum_plato_in_general_band_set;
                }
            }
        
            internal double Sigma_of_power_spectrum_plato_in_add_band_set
            {
                get
                {
                    return sigma_of_power_spectrum_plato_in_add_band_set;
                }
            }

            internal double? Multiplicator_for_theoretical_spectrum_general_band_set
            {
                get
                {
                    return multiplicator_for_theoretical_spectrum_general_band_set;
                }
            }

            internal double? Multiplicator_for_theoretical_spectrum_add_band_set
            {
                get
                {
                    return multiplicator_for_theoretical_spectrum_add_band_set;
                }
            }

            /// <summary>
            /// The four success flags are tri-state, as Count_classic_scint_index and
            /// Count_scint_index_from_partial_fragment use them: null means no attempt yet, true
            /// means a stored result, and false means a failed attempt that later calls report
            /// without retrying.
            /// </summary>
            internal bool? Classic_scint_index_in_general_band_set_is_sucessfully_counted
            {
                get
                {
                    return classic_scint_index_in_general_band_set_is_sucessfully_counted;
                }
            }

            internal bool? Classic_scint_index_in_add_band_set_is_sucessfully_counted
            {
                get
                {
                    return classic_scint_index_in_add_band_set_is_sucessfully_counted;
                }
            }

            internal bool? Partial_scint_index_in_general_band_set_is_sucessfully_counted
            {
                get
                {
                    return partial_scint_index_in_general_band_set_is_sucessfully_counted;
                }
            }

            internal bool? Partial_scint_index_in_add_band_set_is_sucessfully_counted
            {
                get
                {
                    return partial_scint_index_in_add_band_set_is_sucessfully_counted;
                }
            }

            /// <summary>
            /// Settable by callers. Elongation_count writes only elongation_sec, so this value and
            /// Elongation_sec are kept apart.
            /// </summary>
            internal double Elongation
            {
                get
                {
                    return elongation;
                }
                set
                {
                    elongation = value;
                }
            }

             /// <summary>
             /// Settable like Elongation; nothing in this file computes it.
             /// </summary>
             internal double Heliolatitude_aiming_point
            {
                get
                {
                    return heliolatitude_aiming_point;
                }
                set
                {
                    heliolatitude_aiming_point = value;
                }
            }

            /// <summary>
            /// Meaningful only when Classic_scint_index_in_general_band_set_is_sucessfully_counted
            /// is true; otherwise it holds whatever the field had before any successful run.
            /// </summary>
            internal double Classic_scint_index_in_general_band_set
            {
                get
                {
                    return classic_scint_index_in_general_band_set;
                }
            }

             internal double Classic_scint_index_in_add_band_set
            {
                get
                {
                    return classic_scint_index_in_add_band_set;
                }
            }

              /// <summary>
              /// Written by Count_scint_index_from_partial_fragment and valid when the matching
              /// partial flag is true.
              /// </summary>
              internal double Scint_index_from_partial_fragment_in_general_band_set
            {
                get
                {
                    return scint_index_from_partial_fragment_in_general_band_set;
                }
            }

               internal double Scint_index_from_partial_fragment_in_add_band_set
            {
                get
                {
                    return scint_index_from_partial_fragment_in_add_band_set;
                }
            }


            /// <summary>
            /// Written by Count_assymerty_coefficient on each successful pass. No flag records
            /// whether that happened, so a caller must check the completed result of that method.
            /// </summary>
            internal double Asymmetry_coefficient_in_general_band_set
            {
                get
                {
                    return asymmetry_coefficient_in_general_band_set;
                }
            }


            internal double Asymmetry_coefficient_in_add_band_set
            {
                get
                {
                    return asymmetry_coefficient_in_add_band_set;
                }
            }

            /// <summary>
            /// Each read returns a new copy of the stored spectrum, so changing the returned array
            /// never alters the stored one.
            /// </summary>
            internal double[] Power_spectrum_in_general_band_set_clone
            {
                get
                {
                    return (double[])(power_spectrum_in_general_band_set.Clone()); ;
                }
            }

            /// <summary>
            /// Follows the same copying rule as the general-band spectrum above.
            /// </summary>
            internal double[] Power_spectrum_in_add_band_set_clone
            {
                get
                {
                    return (double[])(power_spectrum_in_add_band_set.Clone()); ;
                }
            }


              internal double Scint_index_from_power_spectrum_in_general_band_set
            {
                get
                {
                    return scint_index_from_power_spectrum_in_general_band_set;
                }
            }

              internal double Scint_index_from_power_spectrum_in_add_band_set
            {
                get
                {
                    return scint_index_from_power_spectrum_in_add_band_set;
                }
            }

              internal double? Size_of_source_from_power_spectrum_in_general_band_set
            {
                get
                {
                    return size_of_source_from_power_spectrum_in_general_band_set;
                }
            }

              internal double? Size_of_source_from_power_spectrum_in_add_band_set
            {
                get
                {
                    return size_of_source_from_power_spectrum_in_add_band_set;
                }
            }

                internal double? Velosity_from_power_spectrum_in_general_band_set
            {
                get
                {
                    return velosity_from_power_spectrum_in_general_band_set;
                }
            }

              internal double? Velosity_from_power_spectrum_in_add_band_set
            {
                get
                {
                    return velosity_from_power_spectrum_in_add_band_set;
                }
            }

               internal int Last_point_of_signal_in_power_spectra_in_general_band_set
            {
                get
                {
                    return last_point_of_signal_in_power_spectra_in_general_band_set;
                }
            }

               internal int Last_point_of_signal_in_power_spectra_in_add_band_set
            {
                get
                {
                    return last_point_of_signal_in_power_spectra_in_add_band_set;
                }
            }


               internal double Turbulence_parameter_from_obs_in_general_band_set
            {
                get
                {
                    return turbulence_parameter_from_obs_in_general_band_set;
                }
            }

            internal double Turbulence_parameter_from_obs_in_add_band_set
            {
                get
                {
                    return turbulence_parameter_from_obs_in_add_band_set;
                }
            }


        internal double Scintillation_flux
            {
            get
                {
                    return scintillation_flux;
                }
                set
                {
                    scintillation_flux = value;
                }
            }


            /// <summary>
            /// Set by Elongation_count from the Astrometry result and left unchanged when
            /// precession fails.
            /// </summary>
            internal double? Elongation_sec
            {
                get
                {
                    return elongation_sec;
                }
            }




            /// <summary>
            /// Five read-only values per band set, in the same order for the general band set here
            /// and the additional band set from K_plato_add_band_set on.
            /// </summary>
            internal double K_plato_general_band_set
            {
                get
                {
                    return k_plato_general_band_set;
                }
            }

             internal double B_plato_general_band_set
            {
                get
                {
                    return b_plato_general_band_set;
                }
            }
          
     internal double K_slope_general_band_set
            {
                get
                {
                    return k_slope_general_band_set;
                }
            }

              internal double B_slope_general_band_set
            {
                get
                {
                    return b_slope_general_band_set;
                }
            }

                internal double Break_frequency_general_band_set
            {
                get
                {
                    return break_frequency_general_band_set;
                }
            }

                internal double K_plato_add_band_set
            {
                get
                {
                    return k_plato_add_band_set;
                }
            }

             internal double B_plato_add_band_set
            {
                get
                {
                    return b_plato_add_band_set;
                }
            }
          
     internal double K_slope_add_band_set
            {
                get
                {
                    return k_slope_add_band_set;
                }
            }

              internal double B_slope_add_band_set
            {
                get
                {
                    return b_slope_add_band_set;
                }
            }

                internal double Break_frequency_add_band_set
            {
                get
                {
                    return break_frequency_add_band_set;
                }
            }



              //////////////////////////////Открытые методы
        
              //Определение элонгации
              internal void Elongation_count(double a_Sun_sec, double d_Sun_sec, out bool input_is_correct, out string mistake_information)
            {
                // A source read from a ready array has no coordinates, so its elongation cannot be
                // found. The method then reports failure with a message and leaves elongation_sec
                // untouched.
                if (coordinates_from_catalogue_or_observation == Coordinates_from_catalogue_or_observation.none)
                {
                    input_is_correct = false;
                    mistake_information = "Источник был считан из готового массива, поэтому его координаты неизвестны";
                }
                else
                {
                    // Both start at 0; if the mode matches neither branch below, those zeros are
                    // what gets precessed.
                    double a = 0;
                    double d = 0;

                    if (coordinates_from_catalogue_or_observation == Coordinates_from_catalogue_or_observation.from_catalogue)
                    {
                        a = a_from_catalogues_sec;
                        d = d_from_catalogues_sec;
                    }

                    if (coordinates_from_catalogue_or_observation == Coordinates_from_catalogue_or_observation.from_observation)
                    {
                        a = a_from_observation_sec;
                        d = d_from_observation_sec;
                    }

                    double a2000;
                    double d2000;

                    //Определение исходных координат из условия, что наблюдения ВСЕГДА проводились в эпоху J2000
                    Astrometry.Precess(a, d, Settings.coordinate_year, observation_datetime_msk.Year,out a2000, out d2000, out input_is_correct, out mistake_information);

                    // Precess is given the year from settings and the observation year, in that
                    // order, and fills the same out parameters. On failure its message is wrapped
                    // with both years. On success, the precessed source coordinates and the Sun
                    // coordinates go to Astrometry.Elongation_sec, whose own flags overwrite the
                    // out parameters.
                    if (!input_is_correct)
                    { mistake_information = "При попытке пересчитать координаты источника с " + Settings.coordinate_year + " г. на " + observation_datetime_msk.Year + " г. произошла ошибка: " + mistake_information; }
                    else elongation_sec = Astrometry.Elongation_sec(a2000, d2000, a_Sun_sec, d_Sun_sec, out input_is_correct, out mistake_information);
                }         
            }

              //Определение классического индекса мерцаний
              internal void Count_classic_scint_index(General_or_add_band_set general_or_add_band_set, out bool completed, out List<string> log)
              {
                  completed = true;
                  // The compute branch replaces this empty list with the one that
                  // Count_flux_ADC_and_sigma returns.
                  log = new List<string>();

                  // A stored flag, true or false, ends the work: completed echoes it and a failure
                  // adds one log line. This way the sigma/flux division runs at most once per band
                  // set.
                  if ((general_or_add_band_set == General_or_add_band_set.general_band_set) && (classic_scint_index_in_general_band_set_is_sucessfully_counted != null))
                      {
                          completed = (bool)classic_scint_index_in_general_band_set_is_sucessfully_counted;
                          if (!completed) log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей.");
                      }
                      else if ((general_or_add_band_set == General_or_add_band_set.add_band_set) && (classic_scint_index_in_add_band_set_is_sucessfully_counted != null))
                      {
                          completed = (bool)classic_scint_index_in_add_band_set_is_sucessfully_counted;
                          if (!completed) log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей.");

                      }

                      else
                      {
                          double classic_scint_index;
                          double flux;
                          double sigma;

                          // This call must run before the division, because the flux and sigma
                          // below are read only after it reports completed. Its out log replaces
                          // the list created above.
                          Count_flux_ADC_and_sigma(general_or_add_band_set, out completed, out log);

                          if (!completed)
                          {
                              // The reason goes first, ahead of the entries from the flux step.
                              // The failure flag for the chosen band set is stored so that later
                              // calls don't retry.
                              log.Insert(0, "Индекс мерцаний не может быть вычислен, т.к. произошла ошибка в вычислении его потока в АЦП.");
                              if (general_or_add_band_set == General_or_add_band_set.general_band_set) classic_scint_index_in_general_band_set_is_sucessfully_counted = false; else classic_scint_index_in_add_band_set_is_sucessfully_counted = false;
                          }
                          else
                          {



                              if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                              {
                                  // The casts need these nullable values to be set; a null here
                                  // would throw InvalidOperationException.
                                  flux = (double)flux_ADC_in_general_band_set;
                                  sigma = (double)Sigma_ADC_in_culmination_point_in_general_band_set;
                              }
                              else
                              {
                                  flux = (double)flux_ADC_in_add_band_set;
                                  sigma = (double)Sigma_ADC_in_culmination_point_in_add_band_set;
                              }

                              // The index is sigma divided by flux, so sigma 2 and flux 40 ADC
                              // units give 0.05. A flux of 0 yields infinity or NaN rather than an
                              // exception, since both values are double.
                              classic_scint_index = sigma / flux;
                              if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                              {
                                  classic_scint_index_in_general_band_set = classic_scint_index;
                                  classic_scint_index_in_general_band_set_is_sucessfully_counted = true;
                              }
                              else
                              {
                                  classic_scint_index_in_add_band_set = classic_scint_index;
                                  classic_scint_index_in_add_band_set_is_sucessfully_counted = true;
                              }


                          }
                      }

                  
              }

              //Определение индекса мерцаний по записи с удаленной ионосферой
              internal void Count_scint_index_from_partial_fragment(General_or_add_band_set general_or_add_band_set, out bool completed, out List<string> log)
        {
            // These locals are filled from the fields of the chosen band set, so the rest of the
            // method works on one band without branching.
            double[] initial_signal = null;
            int culmination_number_in_cutting_record = 0;
            int left_zero_number_in_cutting_record = 0;
            int right_zero_number_in_cutting_record = 0;

            //Проверка выполнения условий
            completed = true;
            log = new List<string>();

            if (general_or_add_band_set == General_or_add_band_set.general_band_set)
            {
                // Any earlier attempt, whether it succeeded or failed, ends the call here without
                // recomputing. An earlier failure is reported again, as in the classic index.
                if (partial_scint_index_in_general_band_set_is_sucessfully_counted != null)
                {
                    completed = (bool)partial_scint_index_in_general_band_set_is_sucessfully_counted;
                    if (!completed) log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей.");
                    return;
                }
                // A source not cut from the general beam can't be measured. The message is
                // followed by every entry of Log_clone, and the failure flag is stored.
                if (!source_is_cutted_from_general_band_set)
                {
                    log.Add("Источник не вырезан из основного луча");
                    completed = false;
                    
                    foreach (string s in Log_clone) log.Add(s);
                    partial_scint_index_in_general_band_set_is_sucessfully_counted = false;
                    return;
                }
                else
                {
                    initial_signal = initial_signal_in_general_band_set;
                    culmination_number_in_cutting_record = this.culmination_number_in_cutting_record;
                    left_zero_number_in_cutting_record = this.left_zero_number_in_cutting_record;
                    right_zero_number_in_cutting_record = this.right_zero_number_in_cutting_record;
                }
            }
            else
            {
                if (partial_scint_index_in_add_band_set_is_sucessfully_counted != null)
                {
                    completed = (bool)partial_scint_index_in_add_band_set_is_sucessfully_counted;
                    if (!completed) log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей.");
                    return;
                }
                if (!source_is_cutted_from_add_band_set)
                {
                    log.Add("Источник не вырезан из дополнительного луча");
                    completed = false;
                    foreach (string s in Log_clone) log.Add(s);
                    return;
                }
                else
                {
                    // Add-band values live in fields with an _in_add_band_set suffix, while the
                    // general band uses the plain names through this.
                    initial_signal = initial_signal_in_add_band_set;
                    culmination_number_in_cutting_record = culmination_number_in_cutting_record_in_add_band_set;
                    left_zero_number_in_cutting_record = left_zero_number_in_cutting_record_in_add_band_set;
                    right_zero_number_in_cutting_record = right_zero_number_in_cutting_record_in_add_band_set;
                }
            }


            double scint_index;
            double average_local_value;
            double variance;
            double variance_sum = 0;

            double level_after_culmination=0;
            double zero_value = 0;
            double flux_ADC = 0;


            // The flux and zero level for the band must be known first. The out log replaces the
            // list built above, which holds no entries at this point.
            Count_flux_ADC_and_sigma(general_or_add_band_set, out completed, out log);
            if (!completed)
            {
                log.Insert(0, "Индекс мерцаний не может быть вычислен, т.к. произошла ошибка в вычислении его потока в АЦП.");
                // On failure the band's flag is stored as false and the method returns, so later
                // calls report this failure.
                if (general_or_add_band_set == General_or_add_band_set.general_band_set) partial_scint_index_in_general_band_set_is_sucessfully_counted = false; else partial_scint_index_in_add_band_set_is_sucessfully_counted = false; return;
            }
            else
            {
                if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                {
                    flux_ADC = (double)flux_ADC_in_general_band_set;
                    // zero_value is subtracted from every sample below, and flux_ADC is the scale
                    // that the final index is divided by.
                    zero_value = (double)zero_level_value_in_source_max_ADC_in_general_band_set;
                }
                else
                {
                    flux_ADC = (double)flux_ADC_in_add_band_set;
                    zero_value = (double)zero_level_value_in_source_max_ADC_in_add_band_set;
                }

                
                //Вычисление интервала, размер которого всегда (60/sec_in_one_point) - нечетное число
                //Всегда будем считать метод по сдвинутым интервалам длиной 3 с
           
                int count_interval = (int)(interval_for_scint_index_count_sec / sec_in_one_point);
                
                int count_interval_remainder; //контрольное галочное число
                System.Math.DivRem(count_interval, 2, out count_interval_remainder);
                // An even point count gets one more point so that the window is symmetric about
                // the culmination. A 60 s interval at 0.1 s per point gives 600, raised to 601, so
                // half_count_interval is 300; the division above truncates toward zero.
                if (count_interval_remainder == 0) count_interval = count_interval + 1;
                int half_count_interval = (count_interval - 1) / 2;
                double average_local_value_sum = 0;
                int point_count = 0;
                // This is the block length in points, truncated toward zero, so 3 s at 0.1 s per
                // point gives 30. A block interval shorter than one step makes it 0, and the
                // integer loop bound below then throws DivideByZeroException.
                int block_point_quantity = (int)(partial_interval_for_scint_index_count_on_separate_fragment_sec / sec_in_one_point);

                //На всякий случай еще раз проверяем, что вычисления не вылезли за границы массива - на случай если из-за ошибки не был определен положение источника или его границ.
                if (culmination_number_in_cutting_record - half_count_interval < 0)
                {
                    // The window, culmination ± half_count_interval, must start inside the record.
                    // Otherwise completed is false and two log lines give the centre and the
                    // half-width.
                    completed = false;
                    log.Add("индекс мерцаний (методика: подавление ионосферы)не вычислен, так как вычисления вышли за левую границу массива");
                    log.Add("положение центра: " + culmination_number_in_cutting_record.ToString() + ", интервал вычисления: " + half_count_interval.ToString());
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set) partial_scint_index_in_general_band_set_is_sucessfully_counted = false;
                }
                else if (culmination_number_in_cutting_record + half_count_interval > initial_signal.Length)
                {
                    // Makes the same check for the right end, against the record length.
                    completed = false;
                    log.Add("индекс мерцаний (методика: подавление ионосферы)не вычислен, так как вычисления вышли за правую границу массива");
                    log.Add("положение центра: " + culmination_number_in_cutting_record.ToString() + ", интервал вычисления: " + half_count_interval.ToString());
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set) partial_scint_index_in_general_band_set_is_sucessfully_counted = false;
                }
                else
                {
                    // Blocks are aligned to multiples of block_point_quantity from the start of
                    // the record, not to the window, and only blocks strictly inside the window
                    // are used. With culmination 1000, half 300 and blocks of 30, the window
                    // 700..1300 gives blocks 24 through 42: samples 720..1289, 570 points.
                    variance_sum = 0;

                    //Начинаем отсчет со следующего интервала после левой границы
                    for (int block_number = (culmination_number_in_cutting_record - half_count_interval) / block_point_quantity + 1; block_number < ((culmination_number_in_cutting_record + half_count_interval) / block_point_quantity); block_number++)
                    {
                        average_local_value_sum = 0;

                        for (int i = 0; i < block_point_quantity; i++)
                        {
                            average_local_value_sum = average_local_value_sum + initial_signal[block_number * block_point_quantity + i];
                        }

                        // Each block's mean, after removing the zero level, is the reference for
                        // that block's own points. Because of this, a change slower than one block
                        // does not add to the variance.
                        average_local_value = average_local_value_sum / (double)block_point_quantity - zero_value;

                        variance = 0;

                        for (int i = 0; i < block_point_quantity; i++)
                        {
                            level_after_culmination = initial_signal[block_number * block_point_quantity + i] - zero_value;

                            // The zero level cancels in this difference, so what is summed is each
                            // point's squared distance from its own block mean. point_count grows
                            // by one per point, which makes the later average per point, not per
                            // block.
                            variance = variance + Math.Pow((level_after_culmination - average_local_value), 2);
                            point_count++;
                        }
                        variance_sum = variance_sum + variance;

                    }
                    // If no whole block fits in the window, point_count stays 0 and the result is
                    // NaN.
                    variance_sum = variance_sum / (double)point_count;


                    // sqrt(variance / flux²) equals the standard deviation over the flux, so an
                    // average variance of 4 with flux 40 gives 2 / 40 = 0.05.
                    scint_index = Math.Sqrt(variance_sum / Math.Pow(flux_ADC, 2));

                    // The index and the flux and zero level it was based on are written back for
                    // the band. The flag turns true so that a later call returns at once.
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                    {
                        scint_index_from_partial_fragment_in_general_band_set = scint_index;
                        this.flux_ADC_in_general_band_set = flux_ADC;
                        this.zero_level_value_in_source_max_ADC_in_general_band_set = zero_value;
                        partial_scint_index_in_general_band_set_is_sucessfully_counted = true;
                    }
                    else
                    {
                        scint_index_from_partial_fragment_in_add_band_set = scint_index;
                        this.flux_ADC_in_add_band_set = flux_ADC;
                        this.zero_level_value_in_source_max_ADC_in_add_band_set = zero_value;
                        partial_scint_index_in_add_band_set_is_sucessfully_counted = true;
                    }


                }
            }

                }

              //Определение коэффициента асимметрии
              internal void Count_assymerty_coefficient(General_or_add_band_set general_or_add_band_set, out bool completed, out List<string> log)
        {
            // Unlike the index methods, this one keeps no success flag, so every successful call
            // recomputes and overwrites the stored coefficient.
            int culmination_number_in_cutting_record = 0;
            double[] initial_signal = null;
            int left_zero_number_in_cutting_record = 0;
            int right_zero_number_in_cutting_record = 0;


            //Проверка выполнения условий
            completed = true;
            log = new List<string>();

            if (general_or_add_band_set == General_or_add_band_set.general_band_set)
            {
                // The cut check mirrors the index methods: the message is followed by all of
                // Log_clone.
                if (!source_is_cutted_from_general_band_set)
                {
                    log.Add("Источник не вырезан из основного луча");
                    completed = false;
                    foreach (string s in Log_clone) log.Add(s);
                    return;
                }
                else
                {
                    initial_signal = initial_signal_in_general_band_set;
                    culmination_number_in_cutting_record = this.culmination_number_in_cutting_record;
                    left_zero_number_in_cutting_record = this.left_zero_number_in_cutting_record;
                    right_zero_number_in_cutting_record = this.right_zero_number_in_cutting_record;
                }
            }
            else
            {
                if (!source_is_cutted_from_add_band_set)
                {
                    log.Add("Источник не вырезан из дополнительного луча");
                    completed = false;
                    foreach (string s in Log_clone) log.Add(s);
                    return;
                }
                else
                {
                    initial_signal = initial_signal_in_add_band_set;
                    culmination_number_in_cutting_record = culmination_number_in_cutting_record_in_add_band_set;
                    left_zero_number_in_cutting_record = left_zero_number_in_cutting_record_in_add_band_set;
                    right_zero_number_in_cutting_record = right_zero_number_in_cutting_record_in_add_band_set;
                }
            }




          

            double flux_ADC = 0;
            double zero_value = 0;
            double variance;
            double skewness;
            double skewness_sum;

            // Flux and zero level come from this call, and its log replaces the empty list above.
            Count_flux_ADC_and_sigma(general_or_add_band_set, out completed, out log);

            if (!completed)
            {
                // The reason goes first, and the stored coefficient keeps its earlier value.
                log.Insert(0, "Индекс асимметрии не может быть вычислен, т.к. произошла ошибка в вычислении его потока в АЦП.");
            }
            else
            {
                if  (general_or_add_band_set == General_or_add_band_set.general_band_set)
                {
                   flux_ADC = (double) flux_ADC_in_general_band_set;
                   zero_value =(double) zero_level_value_in_source_max_ADC_in_general_band_set;
                }
                else
                {
                   flux_ADC = (double)flux_ADC_in_add_band_set;
                   zero_value = (double)zero_level_value_in_source_max_ADC_in_add_band_set;
                }
                

                variance = 0;
                skewness_sum = 0;

                double level_after_culmination_flux_ADC;

                int count_interval = (int)(interval_for_scint_index_count_sec / sec_in_one_point);
                int count_interval_remainder;
                System.Math.DivRem(count_interval, 2, out count_interval_remainder);
                // The window size works as in Count_scint_index_from_partial_fragment: an even
                // count gets one more point, so the window is odd.
                if (count_interval_remainder == 0) count_interval = count_interval + 1;
                int half_count_interval = (count_interval - 1) / 2;

                //На всякий случай еще раз проверяем, что вычисления не вылезли за границы массива - на случай если из-за ошибки не был определен положение источника или его границ.
                if (culmination_number_in_cutting_record - half_count_interval < 0)
                {
                    // An out-of-range window fails with the same pair of log lines as in the
                    // partial-fragment index.
                    completed = false;
                    log.Add("коэф. асимметрии (методика: нет поправки на диаграмму направленности )не вычислен, так как вычисления вышли за левую границу массива");
                    log.Add("положение центра: " + culmination_number_in_cutting_record.ToString() + ", интервал вычисления: " + half_count_interval.ToString());
                }
                else if (culmination_number_in_cutting_record + half_count_interval > initial_signal.Length)
                {
                    completed = false;
                    log.Add("коэф. асимметрии (методика: нет поправки на диаграмму направленности )не вычислен, так как вычисления вышли за правую границу массива");
                    log.Add("положение центра: " + culmination_number_in_cutting_record.ToString() + ", интервал вычисления: " + half_count_interval.ToString());
                }
                else
                {

                    // The loop takes 2 × half_count_interval points, from culmination − half up to
                    // but not including culmination + half; with half 300 that is 600 points,
                    // matching the divisor below. Deviations are measured from flux_ADC, not from
                    // the window mean.
                    for (int i = culmination_number_in_cutting_record - half_count_interval; i < culmination_number_in_cutting_record + half_count_interval; i++)
                    {
                        level_after_culmination_flux_ADC = initial_signal[i] - zero_value;
                        variance = variance + Math.Pow((level_after_culmination_flux_ADC - flux_ADC), 2);
                        skewness_sum = skewness_sum + Math.Pow((level_after_culmination_flux_ADC - flux_ADC), 3);

                    }
                    // Both sums become per-point averages: the second and third moments about the
                    // flux level. A half-width of 0 leaves both sums at 0 and makes each 0/0, so
                    // the coefficient is NaN.
                    variance = variance / (2 * half_count_interval);
                    skewness_sum = skewness_sum / (2 * half_count_interval);

                    // The third moment is normalised by the variance to the power 1.5.
                    skewness = skewness_sum / Math.Pow(variance, 1.5);
                    // A positive coefficient means large upward departures from the flux level
                    // outweigh downward ones. The value goes to the field of the chosen band set.
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set) asymmetry_coefficient_in_general_band_set = skewness; else asymmetry_coefficient_in_add_band_set = skewness;



                }

            }

        }

        }
    }
}
