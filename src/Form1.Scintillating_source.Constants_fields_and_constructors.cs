using System;
using System.Collections.Generic;
using System.Linq;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        #region Описание класса работы с одним сцинтиллирующим источником - Scintillating_source

        public partial class Scintillating_source : Source
        {            
            #region Константы

            /// <summary>
            /// Размер куска сигнала, по которому считается индекс мерцаний "классическим" способом - усреднением квадратов отношения отклонения сигнала от среднего по куску данных к этому среднему, выраженное в секундах;
            /// </summary>
            internal const double interval_for_scint_index_count_sec = 60.0;

            /// <summary>
            /// Размер под-куска сигнала, по которому считатется средний квадрат отношения отклонения сигнала от среднего по куску данных, выраженное в секундах
            /// </summary>
            internal const double partial_interval_for_scint_index_count_on_separate_fragment_sec = 3.0;

            /// <summary>
            /// Минимально возможная длина спектра по Гц (по вертикали), т.е. при какой максимальной допустимой по программе длине 2048 точек начинает вылезать плато
            /// </summary>
            internal const double min_Hz_in_power_spectrum = 4.9;
            /// <summary>
            /// Число точек для считанного сигнала для расчета спектра мощности - такое число точек используется при постоянной времени 0.1 с.
            /// </summary>
            public const int lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_1s = 2048;
            /// <summary>
            /// Число точек для считанного сигнала для расчета спектра мощности - такое число точек используется при постоянной времени 0.01 с.
            /// </summary>
            public const int lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_01s = 16384;
            /// <summary>
            /// Число точек в спектре мощности по умолчанию
            /// </summary>
            public const int point_quantity_in_power_spectrum_standart = 256;
            /// <summary>
            /// При сглаживании спектра мощности на полувысоте максимума (до построения графиков спектра поже стал усредняться сам спектр) ширина полосы усреднения должна составлять 0.1 Гц
            /// </summary>
            public const double Hz_for_spectrum_moving_averaging = 0.1;
            /// <summary>
            /// В спектре мощности каждый измеренный сигнал будет объявлен ионосферным мерцанием, если он приходится на частоту ниже указанной в Гц
            /// </summary>
            private const double Hz_for_ionosphere = 0.08;
            /// <summary>
            /// Интервал в герцах от нулевой частоты, в котором будет определятся средний квадрат мощности сигнала
            /// </summary>
            private const double Hz_for_average_signal_power_density = 0.2;
            /// <summary>
            /// Если по условию задачи получается, что на плато приходится меньше 10 точек (Hz_for_average_signal_power_density = 0.2 при Hz_in_spectrum = 5) - то значит немного не так было задано количество точек или гц в спектре мощности
            /// </summary>
            private const int min_point_quantity_for_average_signal_power_density = 10;
            /// <summary>
            /// В спектре мощности граница перехода от наклона (крыльев) к промежуточной зоне между плато и наклоном - в герцах, можно менять для каждого случая
            /// </summary>
            private const double Hz_intermediate_zone = 0.78;
            /// <summary>
            /// Если по условию задачи получается, что на наклон приходится меньше 10 точек (HZ from intermediate_zone = 0.2 Hz) - то значит немного не так было задано количество точек или гц в спектре мощности
            /// </summary>
            private const double Hz_min_in_slope_fragment = 0.2;
            /// <summary>
            /// Интервал в герцах от максимального значения по Гц в спектре мощности, в котором будет определятся средний квадрат мощности шума
            /// </summary>
            private const double Hz_for_average_noise_power_density = 2.93;
            /// <summary>
            /// Минимально допустимое прикидочное отношение сигнала к шуму, при котором проводится считывание спектров мощности и определение наклона на спектре
            /// </summary>
            private const double min_log_signal_noise_ratio_to_work_with_power_spectra = 1.2;
            /// <summary>
            /// Минимально возможное отношение сигнала к шуму на конце спектра мощности
            /// </summary>
            private const double min_signal_to_noise_power_density_ratio_for_end_of_spectrum = 2.0;

            #endregion

            #region Общие для всех способов переменные

            #region Переменные size time
            /// <summary>
            /// Полный размер спектра мощности по Гц (по вертикали), определяемый по задаваемой пользователем постоянной времени 
            /// </summary>
            internal readonly double full_Hz_in_power_spectrum;
            /// <summary>
            /// Рабочая полоса по вертикали, с которой будет считываться спектр мощности линейным фиттингом
            /// </summary>
            internal readonly double Hz_in_spectrum;
            #endregion

            #region Переменные point quantity
            /// <summary>
            /// Число точек для считанного сигнала для расчета спектра мощности - такое число точек используется по умолчанию для считывания сигнала при определении спектра модности для этого источника (значение зависит от постоянной времени: при 0.1 с. это 2048 точек, при 0.01 с. - 16384 точек)
            /// </summary>
            private readonly int lenght_of_signal_fragment_for_power_spectrum_count_point;
            /// <summary>
            /// Число точек усредненного спектра мощности, число точек будет задаваться пользователем
            /// </summary>
            internal readonly int point_quantity_in_power_spectrum = point_quantity_in_power_spectrum_standart;
            /// <summary>
            /// Число точек усредняемого куска сигнала спектра мощности для его усреднения
            /// </summary>
            private readonly int point_quantity_for_averaging_power_spectrum;
            /// <summary>
            /// Ширина полосы в точках графика для усреданения спектра мощности для каждой точки
            /// </summary>
            private readonly int moving_averaging_power_spectrum_point_quantity;
            /// <summary>
            /// В спектре мощности любой измеренный сигнал будет объявлен ионосферным мерцанием, если он приходится на число указанных точек от нуля
            /// </summary>
            private readonly int ionosphere_point_quantity_in_power_spectrum;
            /// <summary>
            /// Число точек начала графика спектра мощности, по которым определяется средний квадрат спектра на плато
            /// </summary>
            private readonly int point_quantity_for_average_signal_power_density;
            /// <summary>
            /// Номер точки графика спектра мощности, которая в случае линейного фиттинга определяется как граница перехода от наклона (крыльев) к промежуточной зоне между плато и наклоном
            /// </summary>
            private readonly int point_quantity_in_intermediate_zone;
            /// <summary>
            /// Если по условию задачи получается, что на наклон приходится меньше 10 точек (10 point from 0.2 Hz) - то значит немного не так было задано количество точек или гц в спектре мощности
            /// </summary>
            private readonly int min_point_quantity_in_slope_fragment;
            /// <summary>
            /// Число точек от максимума по Гц (крайней справа точки графика спектра мощности) по которым определяется средний квадрат спектра на плато
            /// </summary>
            private readonly int point_quantity_for_average_noise_power_density;
            #endregion

            #region Переменные значений, полученные только из всплеска

            /// <summary>
            /// Момент элонгации в секундах
            /// </summary>
            internal double? elongation_sec;
            /// <summary>
            /// Момент апекса ступеньки прохождения источника на КСА-1 в элонгации, в случае расчетов с E-W от начала условного дня, заданного пользователем
            /// </summary>
            private double elongation;
            /// <summary>
            /// Гелиоширота апекса ступеньки прохождения источника на КСА-1 в элонгации, в случае расчетов с E-W и N-S
            /// </summary>
            private double heliolatitude_aiming_point;
            /// <summary>
            /// Значение классического индекса мерцаний, измеренное в одной минуте температурной ступени в источнике E-W, размах ступеньки - от и до
            /// </summary>
            private double classic_scint_index_in_general_band_set, classic_scint_index_in_add_band_set;
            /// <summary>
            /// Значение частичного индекса мерцаний, измеренное в одной минуте температурной ступени в источнике E-W, размах ступеньки - от и до
            /// </summary>
            private double scint_index_from_partial_fragment_in_general_band_set, scint_index_from_partial_fragment_in_add_band_set;
            /// <summary>
            /// Значение грубого индекса мерцаний, рассчитанного по спектру мощности в основном наборе полос, размах ступеньки - от и до
            /// </summary>
            private double scint_index_from_power_spectrum_in_general_band_set, scint_index_from_power_spectrum_in_add_band_set;
            /// <summary>
            /// Сцинтилляционный поток
            /// </summary>
            private double scintillation_flux;
            /// <summary>
            /// Спектр мощности для источника E-W
            /// </summary>
            private double[] power_spectrum_in_general_band_set, power_spectrum_in_add_band_set;
            /// <summary>
            /// Прикидочная мера точности измерения мощности в спектре мощности - прикидочное отношение сигнала к шуму из уровня на плато и уровня на краю графика из уже просчитанного графика спектра мощности
            /// </summary>
            private double signal_noise_ratio_from_power_spectrum;
            /// <summary>
            /// Зачения максимального разброса точек графика спектра мощности относительно их среднего значения на плато - для основного и дополнительного набора полос
            /// </summary>
            private double sigma_of_power_spectrum_plato_in_general_band_set, sigma_of_power_spectrum_plato_in_add_band_set;
            /// <summary>
            /// Коэффициент асимметрии, который, возможно, можно рассчитать из спектра мощности из углов крыльев наклона по отношению к плато - для основного и дополнительного набора полос
            /// </summary>
            private double asymmetry_coefficient_in_general_band_set, asymmetry_coefficient_in_add_band_set;
            /// <summary>
            /// Нулевое значение регрессии для графика спектра мощности, т.е. усредненное по нескольким его точкам значение на плато (в точках графика) - для основного и дополнительного набора полос
            /// </summary>
            private double averaging_signal_power_density_in_general_band_set, averaging_signal_power_density_in_add_band_set;
            /// <summary>
            /// Нулевое значение шума по графику спектра мощности, рассчитанного для наклона на графике спектра мощности, т.е. усредненное по нескольким его крайним справа точкам значение на плато - для основного и дополнительного набора полос
            /// </summary>
            private double averaging_noise_power_density_in_general_band_set, averaging_noise_power_density_in_add_band_set;
            /// <summary>
            /// Вычисленное значение размера источника
            /// </summary>
            private double? size_of_source_from_power_spectrum_in_general_band_set, size_of_source_from_power_spectrum_in_add_band_set;
            /// <summary>
            /// Вычисленное значение скорости источника
            /// </summary>
            private double? velosity_from_power_spectrum_in_general_band_set, velosity_from_power_spectrum_in_add_band_set;
            /// <summary>
            /// Если источник пересек наклон, который виден на графике, т.е. отношение сигнала к шуму не достигало двух и нашел точку пересечения границ плато и наклона, то выставляется единица, в противном случае - ноль
            /// </summary>
            private int last_point_of_signal_in_power_spectra_in_general_band_set, last_point_of_signal_in_power_spectra_in_add_band_set;
            /// <summary>
            /// Вычисленный параметр b из наблюдений
            /// </summary>
            private double turbulence_parameter_from_obs_in_general_band_set, turbulence_parameter_from_obs_in_add_band_set;
            /// <summary>
            /// Удалось ли рассчитать классический индекс мерцаний
            /// </summary>
            private bool? classic_scint_index_in_general_band_set_is_sucessfully_counted, classic_scint_index_in_add_band_set_is_sucessfully_counted;
            /// <summary>
            /// Если при определении классического индекса мерцания исключительно шума оказалось слишком много, то пробовать его определить не стоит
            /// </summary>
            private bool? partial_scint_index_in_general_band_set_is_sucessfully_counted, partial_scint_index_in_add_band_set_is_sucessfully_counted;
            /// <summary>
            /// Если при определении грубого индекса мерцания по спектру источник не пересек наклон, который виден на графике, т.е. отношение сигнала к шуму не достигало двух, и в этом случае не нашел точку пересечения границ плато и наклона, то выставляется значение false
            /// </summary>
            private bool? scint_index_from_spectrum_in_general_band_set_is_sucessfully_counted, scint_index_from_spectrum_in_add_band_set_is_sucessfully_counted;
            /// <summary>
            /// Множитель для сравнения полученного в наблюдениях спектра с теоретическим - для основного набора полос
            /// </summary>
            private double? multiplicator_for_theoretical_spectrum_general_band_set = null;
            /// <summary>
            /// Множитель для сравнения полученного в наблюдениях спектра с теоретическим - для дополнительного набора полос
            /// </summary>
            private double? multiplicator_for_theoretical_spectrum_add_band_set = null;
            /// <summary>
            /// Разные условия для создания нормального графика спектра мощности
            /// </summary>
            private double k_plato_general_band_set = 0, b_plato_general_band_set = 0, k_slope_general_band_set = 0, b_slope_general_band_set = 0, break_frequency_general_band_set = 0;
            /// <summary>
            /// Разные условия для создания нормального графика спектра мощности
            /// </summary>
            private double k_plato_add_band_set = 0, b_plato_add_band_set = 0, k_slope_add_band_set = 0, b_slope_add_band_set = 0, break_frequency_add_band_set = 0;

            #endregion

            #endregion

            #region Множители

            /// <summary>
            /// Для приведения модели турбулентности к нынешним координатам
            /// </summary>
            internal const double coefficient_for_velocity_count = 1.04;

            #endregion

            #region Конструкторы

            /// <summary>
            /// Конструктор, создающий объект класса, с константно заданным путем к сетке временных сечений без указания полного пути к конкретному файлу, вспомогательный для конструкторов далее по тексту
            /// </summary>
            /// <param name="way_to_data_file_directory">Путь к директории с данными</param>
            /// <param name="observation_date">Дата наблюдений, с которыми работает объект</param>
            /// <param name="current_hours">Коллекция прослоек (5, 10 или 15 мин наблюдений), которые будут обработаны при создании объекта - сцинтиллирующего источника</param>
            /// <param name="a_sec_1950">Расчетная альфа источника на 1950 год в секундах в 1/15 долях секунды - координата с улыбкой</param>
            /// <param name="d_sec_1950">Расчетная дельта источника на 1950 год в секундах в 1 долях секунды - координата с улыбкой</param>
            /// <param name="general_bands">Умолчальный набор полос для последующего обсчета</param>
            /// <param name="add_bands">Дополнительный набор полос для последующего обсчета</param>
            /// <param name="svertka_regime">Режим свертки - для расчета в зависимости от ее наличия (т.е. в зависимости от перехода от секундных к десятисекундным точкам графика) по разному строится спектр мощности</param>
            /// <param name="median_filter_is_needed">Надо ли применить к графику медианый фильтр, который обычно убирает самые широкие пилы из графика, но не воздействует или почти не воздействует на график, не содержащий широких пил</param>
            internal Scintillating_source(string way_to_data_file_directory, DateTime observation_date, List<Current_hour> current_hours, double a_sec_1950, double d_sec_1950, List<BSA_parameters.BSA3_band> general_bands, List<BSA_parameters.BSA3_band> add_bands, Svertka_regime svertka_regime, bool median_filter_is_needed)
                : base(way_to_data_file_directory, observation_date, current_hours, a_sec_1950, d_sec_1950, general_bands, add_bands, svertka_regime, median_filter_is_needed)
            {
                // The default length of the signal fragment is 16384 points. Only short_data
                // switches it to 2048 points. For these two values, one point lasts 0.01 s and 0.1
                // s respectively.
                this.lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_01s;
                if (date_type == BSA_parameters.Date_type.short_data)
                    this.lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_1s;

                this.point_quantity_in_power_spectrum = Point_quantity_in_power_spectrum_from_settings();
                // This is the number of raw spectrum bins merged into one averaged point. With
                // 2048 points and 256 output points: 2048 / (2 * 256) = 4. Integer division drops
                // any remainder, so for 2048 and 300 points the result is 3.
                this.point_quantity_for_averaging_power_spectrum = lenght_of_signal_fragment_for_power_spectrum_count_point / (2 * point_quantity_in_power_spectrum);
                // full_Hz_in_power_spectrum is the Nyquist frequency 1 / (2 * dt). For example, dt
                // = 0.1 s gives 5 Hz and dt = 0.01 s gives 50 Hz.
                this.full_Hz_in_power_spectrum = 1 / (sec_in_one_point * 2);
                this.Hz_in_spectrum = full_Hz_in_power_spectrum;
                if (Settings.Hz_in_power_spectrum != null)
                {
                    double Hz = (double)Settings.Hz_in_power_spectrum;
                    // A band below min_Hz_in_power_spectrum (4.9 Hz) is rejected. Hz_in_spectrum
                    // keeps the full Nyquist band, not the 4.9 Hz minimum, and the log message
                    // states that value.
                    if (Hz < min_Hz_in_power_spectrum)
                    {
                        there_are_problems_in_general_band_set = true;
                        there_are_problems_in_add_band_set = true;
                        log.Add("Попытка задать число герц в спектре мощности равным " + Hz);
                        log.Add("Это число не может быть меньше " + min_Hz_in_power_spectrum);
                        log.Add("Значение изменено на " + full_Hz_in_power_spectrum + " Гц  - полная длина спектра мощности при постоянной времени " + sec_in_one_point + " с.");
                        log.Add("");
                    }
                    else if (Hz > full_Hz_in_power_spectrum)
                    {
                        there_are_problems_in_general_band_set = true;
                        there_are_problems_in_add_band_set = true;
                        log.Add("Попытка задать число герц в спектре мощности равным " + Hz);
                        log.Add("При постоянной времени " + sec_in_one_point + " с. это число не может быть больше " + full_Hz_in_power_spectrum);
                        log.Add("Значение изменено на " + full_Hz_in_power_spectrum + " Гц.");
                        log.Add("");
                    }
                    else
                        this.Hz_in_spectrum = Hz;
                }

                // This is the width of one raw spectrum bin, 2 * Nyquist / N = 1 / (N * dt). For
                // example, 2 * 5 / 2048 ≈ 0.00488 Hz.
                double Hz_for_one_point_in_power_spectrum = 2 * full_Hz_in_power_spectrum / lenght_of_signal_fragment_for_power_spectrum_count_point;
                // The 0.1 Hz smoothing window is expressed in raw bins. For example, 0.1 / 0.00488
                // ≈ 20.5, which rounds to 20 points.
                this.moving_averaging_power_spectrum_point_quantity = (int)Math.Round(Hz_for_spectrum_moving_averaging / Hz_for_one_point_in_power_spectrum);

                // From here on, the bin width refers to the averaged spectrum: the working band
                // divided by its point count. For example, 5 Hz / 256 ≈ 0.0195 Hz.
                Hz_for_one_point_in_power_spectrum = Hz_in_spectrum / point_quantity_in_power_spectrum;
                // Every zone width below is a fixed frequency turned into a whole number of points
                // by rounding. With 0.0195 Hz per point: ionosphere 0.08 Hz → 4, signal plateau
                // 0.2 Hz → 10, intermediate zone 0.78 Hz → 40, minimum slope 0.2 Hz → 10, and
                // noise 2.93 Hz → 150. Narrowing Hz_in_spectrum widens each point, so every count
                // shrinks.
                this.ionosphere_point_quantity_in_power_spectrum = (int)Math.Round(Hz_for_ionosphere / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_signal_power_density = (int)Math.Round(Hz_for_average_signal_power_density / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_in_intermediate_zone = (int)Math.Round(Hz_intermediate_zone / Hz_for_one_point_in_power_spectrum);
                this.min_point_quantity_in_slope_fragment = (int)Math.Round(Hz_min_in_slope_fragment / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_noise_power_density = (int)Math.Round(Hz_for_average_noise_power_density / Hz_for_one_point_in_power_spectrum);
            }
            /// <summary>
            /// Число точек усредненного спектра мощности, заданное в настройках, с проверкой по длине куска сигнала для спектра мощности (при выходе за пределы - запись в лог)
            /// </summary>
            private int Point_quantity_in_power_spectrum_from_settings()
            {
                // The standard of 256 points stays in place unless the setting is accepted below.
                // This is why a value below the standard is only logged and needs no assignment.
                int point_quantity_in_power_spectrum = point_quantity_in_power_spectrum_standart;
                if (Settings.point_quantity_in_power_spectrum != null)
                {
                    int point_quantity = (int)Settings.point_quantity_in_power_spectrum;
                    // The spectrum of an N-point fragment has N/2 usable frequency bins, so the
                    // averaged spectrum cannot have more points than that. For example, 2048 gives
                    // at most 1024 and 16384 gives at most 8192.
                    int maximal_point_quantity = (this.lenght_of_signal_fragment_for_power_spectrum_count_point) / 2;                    
                    // A requested value below 256 is logged and replaced by the standard 256. The
                    // problem flags are set for both band sets, so the substitution is reported
                    // for each of them.
                    if (point_quantity < point_quantity_in_power_spectrum_standart)
                    {
                        there_are_problems_in_general_band_set = true;
                        there_are_problems_in_add_band_set = true;
                        log.Add("Попытка задать число точек в усредненном спектре мощности равным " + point_quantity);
                        log.Add("Это число не может быть меньше " + point_quantity_in_power_spectrum_standart);
                        log.Add("Значение изменено на " + point_quantity_in_power_spectrum_standart + " точек.");
                        log.Add("");
                    }
                    else if (point_quantity > maximal_point_quantity)
                    {
                        there_are_problems_in_general_band_set = true;
                        there_are_problems_in_add_band_set = true;
                        log.Add("Попытка задать число точек в усредненном спектре мощности равным " + point_quantity);
                        log.Add("При рсчете спектра по " + lenght_of_signal_fragment_for_power_spectrum_count_point + " точкам исходного сигнала это число не может быть больше " + maximal_point_quantity);
                        log.Add("Значение изменено на " + maximal_point_quantity + " точек.");
                        log.Add("");
                        point_quantity_in_power_spectrum = maximal_point_quantity;
                    }
                    else
                        point_quantity_in_power_spectrum = point_quantity;
                }
                return point_quantity_in_power_spectrum;
            }
            /// <summary>
            /// Конструктор, создающий объект класса, без указания полного пути к конкретному файлу и без получения информации из всплеска - он выделяется отдельно графическим интерфейсом и передается в виде листа всасов в этот метод
            /// </summary>
            /// <param name="observation_file">Файл наблюдений, для которого будет создан объект</param>
            /// <param name="current_hours">Файлы с информацией об областях на небе, подходящих для того, чтобы в них искать одиночные измерения (всплески интенсиметра)</param>
            /// <param name="point_number_in">Момент апекса или кульминации источника в точках внутри данного файла из протоколов наблюдений</param>
            /// <param name="general_bands">Умолчальный набор полос для последующего обсчета</param>
            /// <param name="add_bands">Дополнительный набор полос для последующего обсчета</param>
            /// <param name="svertka_regime">Режим свертки - для расчета в зависимости от ее наличия (т.е. в зависимости от перехода от секундных к десятисекундным точкам графика) по разному строится спектр мощности</param>
            /// <param name="median_filter_is_needed">Надо ли применить к графику медианый фильтр, который обычно убирает самые широкие пилы из графика, но не воздействует или почти не воздействует на график, не содержащий широких пил</param>
            internal Scintillating_source(System.IO.FileInfo observation_file, List<Current_hour> current_hours, int point_number_in, List<BSA_parameters.BSA3_band> general_bands, List<BSA_parameters.BSA3_band> add_bands, Svertka_regime svertka_regime, bool median_filter_is_needed)
                : base(observation_file, current_hours, point_number_in, general_bands, add_bands, svertka_regime, median_filter_is_needed)
            {
                // For short_data this constructor uses 2048 points, otherwise 16384.
                this.lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_01s;
                if (date_type == BSA_parameters.Date_type.short_data)
                    this.lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_1s;

                this.point_quantity_in_power_spectrum = Point_quantity_in_power_spectrum_from_settings();
                this.point_quantity_for_averaging_power_spectrum = lenght_of_signal_fragment_for_power_spectrum_count_point / (2 * point_quantity_in_power_spectrum);
                this.full_Hz_in_power_spectrum = 1 / (sec_in_one_point * 2);
                this.Hz_in_spectrum = full_Hz_in_power_spectrum;
                if (Settings.Hz_in_power_spectrum != null)
                {
                    double Hz = (double)Settings.Hz_in_power_spectrum;
                    // Here an out-of-range band setting is ignored silently, with no log entry and
                    // no problem flag. The bounds are strict, so values equal to 4.9 Hz or to the
                    // Nyquist frequency also fall back to the full band.
                    if (Hz > min_Hz_in_power_spectrum && Hz < full_Hz_in_power_spectrum)
                        this.Hz_in_spectrum = Hz;
                }

                double Hz_for_one_point_in_power_spectrum = 2 * full_Hz_in_power_spectrum / lenght_of_signal_fragment_for_power_spectrum_count_point;
                this.moving_averaging_power_spectrum_point_quantity = (int)Math.Round(Hz_for_spectrum_moving_averaging / Hz_for_one_point_in_power_spectrum);

                Hz_for_one_point_in_power_spectrum = Hz_in_spectrum / point_quantity_in_power_spectrum;
                this.ionosphere_point_quantity_in_power_spectrum = (int)Math.Round(Hz_for_ionosphere / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_signal_power_density = (int)Math.Round(Hz_for_average_signal_power_density / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_in_intermediate_zone = (int)Math.Round(Hz_intermediate_zone / Hz_for_one_point_in_power_spectrum);
                this.min_point_quantity_in_slope_fragment = (int)Math.Round(Hz_min_in_slope_fragment / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_noise_power_density = (int)Math.Round(Hz_for_average_noise_power_density / Hz_for_one_point_in_power_spectrum);
            }
            /// <summary>
            /// Конструктор, создающий объект класса, без обсчета с получением сигнала из всплеска, да и вообще без обсчета - только с таблицами, значениями, заданными в интерфейсе, из текущего дня наблюдений и из заранее заготовленного каталога
            /// </summary>
            /// <param name="current_day">Текущий день наблюдений, к которому будут привязаны метод построения схемы Уиппла и просчет</param>
            /// <param name="scintillating_source_for_catalogue">Класс, содержащий данные из каталога, преобразованные из указанного максимально универсального формата</param>
            internal Scintillating_source(Current_day current_day, Scintillating_source_for_catalogue scintillating_source_for_catalogue)
                : base(current_day, scintillating_source_for_catalogue)
            {
                // This constructor always uses the 2048-point fragment length, whatever the data
                // type.
                this.lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_1s;

                this.point_quantity_for_averaging_power_spectrum = lenght_of_signal_fragment_for_power_spectrum_count_point / (2 * point_quantity_in_power_spectrum);
                this.full_Hz_in_power_spectrum = 1 / (sec_in_one_point * 2);
                this.Hz_in_spectrum = full_Hz_in_power_spectrum;
                if (Settings.Hz_in_power_spectrum != null)
                {
                    double Hz = (double)Settings.Hz_in_power_spectrum;
                    // The band rule is the same as in the other constructors that read only the
                    // band: strict bounds, with a silent fallback to the full Nyquist band.
                    if (Hz > min_Hz_in_power_spectrum && Hz < full_Hz_in_power_spectrum)
                        this.Hz_in_spectrum = Hz;
                }

                double Hz_for_one_point_in_power_spectrum = 2 * full_Hz_in_power_spectrum / lenght_of_signal_fragment_for_power_spectrum_count_point;
                this.moving_averaging_power_spectrum_point_quantity = (int)Math.Round(Hz_for_spectrum_moving_averaging / Hz_for_one_point_in_power_spectrum);

                Hz_for_one_point_in_power_spectrum = Hz_in_spectrum / point_quantity_in_power_spectrum;
                this.ionosphere_point_quantity_in_power_spectrum = (int)Math.Round(Hz_for_ionosphere / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_signal_power_density = (int)Math.Round(Hz_for_average_signal_power_density / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_in_intermediate_zone = (int)Math.Round(Hz_intermediate_zone / Hz_for_one_point_in_power_spectrum);
                this.min_point_quantity_in_slope_fragment = (int)Math.Round(Hz_min_in_slope_fragment / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_noise_power_density = (int)Math.Round(Hz_for_average_noise_power_density / Hz_for_one_point_in_power_spectrum);
            }
            /// <summary>
            /// Конструктор, создающий объект класса параметрами ступеньки на графике наблюдений
            /// </summary>
            /// <param name="current_day">Текущий день наблюдений, по сетки времени которого будет построен объект</param>
            /// <param name="a_sec">Правый (!) край прямоугольника центров визирований для ступенек с E-W - он же будет являться опорной точкой</param>
            /// <param name="d_sec">Нижний край прямоугольника центров визирований для ступенек с E-W (для ступенек, ориентированных на область северного полюса, он будет зеркально отражен вверх, но так как центры визирований все равно будут использоваться для графика, это значения заполняется без каких-либо исправлений для ступенек с N-S)</param>
            /// <param name="coordinate_year">Координатный год для объекта, который может или определяться годом координатой самого обрабатываемого файла наблюдений или задаваться визуально в одном из полей графического интерфейса</param>
            /// <param name="svertka_regime">Режим свертки - для расчета в зависимости от ее наличия (т.е. в зависимости от перехода от секундных к десятисекундным точкам графика) по разному строится спектр мощности</param>
            /// <param name="median_filter_1_5_s_is_need">Надо ли применить к графику медианый фильтр, который обычно убирает самые широкие пилы из графика, но не воздействует или почти не воздействует на график, не содержащий широких пил</param>
            internal Scintillating_source(Current_day current_day, double a_sec, double d_sec, int coordinate_year, Svertka_regime svertka_regime, bool median_filter_1_5_s_is_need)
                : base(current_day, a_sec, d_sec, coordinate_year, svertka_regime, median_filter_1_5_s_is_need)
            {
                // This constructor always uses the 2048-point fragment length, whatever the data
                // type.
                this.lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_1s;

                this.point_quantity_in_power_spectrum = Point_quantity_in_power_spectrum_from_settings();
                this.point_quantity_for_averaging_power_spectrum = lenght_of_signal_fragment_for_power_spectrum_count_point / (2 * point_quantity_in_power_spectrum);
                this.full_Hz_in_power_spectrum = 1 / (sec_in_one_point * 2);
                this.Hz_in_spectrum = full_Hz_in_power_spectrum;
                if (Settings.Hz_in_power_spectrum != null)
                {
                    double Hz = (double)Settings.Hz_in_power_spectrum;
                    if (Hz > min_Hz_in_power_spectrum && Hz < full_Hz_in_power_spectrum)
                        this.Hz_in_spectrum = Hz;
                }

                double Hz_for_one_point_in_power_spectrum = 2 * full_Hz_in_power_spectrum / lenght_of_signal_fragment_for_power_spectrum_count_point;
                this.moving_averaging_power_spectrum_point_quantity = (int)Math.Round(Hz_for_spectrum_moving_averaging / Hz_for_one_point_in_power_spectrum);

                Hz_for_one_point_in_power_spectrum = Hz_in_spectrum / point_quantity_in_power_spectrum;
                this.ionosphere_point_quantity_in_power_spectrum = (int)Math.Round(Hz_for_ionosphere / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_signal_power_density = (int)Math.Round(Hz_for_average_signal_power_density / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_in_intermediate_zone = (int)Math.Round(Hz_intermediate_zone / Hz_for_one_point_in_power_spectrum);
                this.min_point_quantity_in_slope_fragment = (int)Math.Round(Hz_min_in_slope_fragment / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_noise_power_density = (int)Math.Round(Hz_for_average_noise_power_density / Hz_for_one_point_in_power_spectrum);

            }
            /// <summary>
            /// Конструктор, создающий объект класса для ступенек N-S, преобразуя данные по произошедшей из-за медленного рабочего графика кульминации в минимально возможную задержку кульминации оптимистически настроенного графика
            /// </summary>
            /// <param name="current_day">Текущий день наблюдений, в котором необходимо наити для указанного луча самую позднюю кульминацию - рабочую кульминацию на основе графиков за год</param>
            /// <param name="svertka_regime">Режим свертки - для расчета в зависимости от ее наличия (т.е. в зависимости от перехода от секундных к десятисекундным точкам графика) по разному строится спектр мощности</param>
            /// <param name="appear_culmination_number">Порядковый номер кульминации в текущем дне при условии наличия как минимум одного, самого позднего одиночного измерения</param>
            /// <param name="beam_number">Номер луча, по которому провелись наблюдения (101 или 102)</param>
            /// <param name="median_filter_1_5_s_is_need">Надо ли применить к графику медианый фильтр, который обычно убирает самые широкие пилы из графика, но не воздействует или почти не воздействует на график, не содержащий широких пил</param>
            internal Scintillating_source(Current_day current_day, Svertka_regime svertka_regime, int coordinate_year, int appear_culmination_number, int beam_number, bool median_filter_1_5_s_is_need)
                : base(current_day, svertka_regime, coordinate_year, appear_culmination_number, beam_number, median_filter_1_5_s_is_need)
            {
                // This constructor always uses the 2048-point fragment length, whatever the data
                // type.
                this.lenght_of_signal_fragment_for_power_spectrum_count_point = lenght_of_signal_fragment_for_power_spectrum_count_point_for_0_1s;

                this.point_quantity_in_power_spectrum = Point_quantity_in_power_spectrum_from_settings();
                this.point_quantity_for_averaging_power_spectrum = lenght_of_signal_fragment_for_power_spectrum_count_point / (2 * point_quantity_in_power_spectrum);
                this.full_Hz_in_power_spectrum = 1 / (sec_in_one_point * 2);
                this.Hz_in_spectrum = full_Hz_in_power_spectrum;
                if (Settings.Hz_in_power_spectrum != null)
                {
                    double Hz = (double)Settings.Hz_in_power_spectrum;
                    if (Hz > min_Hz_in_power_spectrum && Hz < full_Hz_in_power_spectrum)
                        this.Hz_in_spectrum = Hz;
                }

                double Hz_for_one_point_in_power_spectrum = 2 * full_Hz_in_power_spectrum / lenght_of_signal_fragment_for_power_spectrum_count_point;
                this.moving_averaging_power_spectrum_point_quantity = (int)Math.Round(Hz_for_spectrum_moving_averaging / Hz_for_one_point_in_power_spectrum);

                Hz_for_one_point_in_power_spectrum = Hz_in_spectrum / point_quantity_in_power_spectrum;
                this.ionosphere_point_quantity_in_power_spectrum = (int)Math.Round(Hz_for_ionosphere / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_signal_power_density = (int)Math.Round(Hz_for_average_signal_power_density / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_in_intermediate_zone = (int)Math.Round(Hz_intermediate_zone / Hz_for_one_point_in_power_spectrum);
                this.min_point_quantity_in_slope_fragment = (int)Math.Round(Hz_min_in_slope_fragment / Hz_for_one_point_in_power_spectrum);
                this.point_quantity_for_average_noise_power_density = (int)Math.Round(Hz_for_average_noise_power_density / Hz_for_one_point_in_power_spectrum);
            }            

            #endregion
        }

        #endregion
    }
}
