using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        /// <summary>
        /// A scintillating radio source found in one day's record. The nested class builds its
        /// catalogue entry.
        /// </summary>
        public partial class Scintillating_source : Source
        {
            /// <summary>
            /// здесь представлен класс, который соответствует одному источнику, 
            /// описанному в виде строки из каталога
            /// Built once by the constructor. Every property is read-only, and the log is exposed
            /// only as a copy.
            /// </summary>
            internal partial class Scintillating_source_for_catalogue
            {
                /// <summary>
                /// Filter and averaging settings, with time-based values given in seconds.
                /// </summary>
                const double difference_filter_step_by_VS_SA_sec = 1.5;
                const double averaging_step_by_VS_SA_sec = 0.5;
                const int quantity_point_in_median_filter_window_by_VS_SA = 3;
                const double step_for_median_filter_window_creating_by_VS_SA_sec = 10;
                /// <summary>
                /// The sigma noise estimate is scaled by this coefficient when sigma was counted
                /// before filtering.
                /// </summary>
                const double coefficient_near_filtered_sigma_noise_in_case_sigma_count_before_filtration = 2.88;
                /// <summary>
                /// Длина зоны в которой считается, что уровень шума постоянен
                /// длина зоны, в которой параметры шума считаются идентичными для даной длины волны
                /// нужно для того, чтобы выделить зоны, относительно малых длинн волн.
                /// Установлено значение в полчаса. Зона для данного луча по склоению будет составлять
                /// 17 градусов. Принимая, что минимальное склонение в 10 градусов 21 минут,
                /// имеем минимальную длину волны, относящеюся к одному шуму 1.55 метра 
                /// </summary>
                const double lenght_of_zone_which_use_same_sigma_noise_value_sec = 1800;
                /// <summary>
                /// Длина примыкающих зон в которых для расчетов используется тащ же уровень шума что и в соответствующей основной зоне
                /// Adjacent constant-noise zones overlap by this many seconds.
                /// </summary>
                const double lehght_of_adjacent_zone_overlaping_sec = 300;
                const double coefficient_within_sigma_and_R0 = 0.5;
                /// <summary>
                /// Результирующий коэффициент бегущего среднего снижения частоты при первом и втором усреднении спектрограммы
                /// </summary>
                const int coefficient_of_final_averaging_by_VS_SA_sec = 21;
                /// <summary>
                /// Диапазон превышения точки кульмпинации источника над серединной зоны, при котором я ее считаю считанной,  сек
                /// </summary>
                const double max_acceptable_source_lenght_exceeding_sec = 30;

                const int x_screen = 1625;
                const int y_screen = 500;

                //собственные атрибуты
                /// <summary>
                /// Имя источника в каталоге
                /// название по каталогу B1950
                /// </summary>
                string name_B1950;
                /// <summary>
                /// Координата А источника в эпохе наблюдения и в системе времени, с
                /// прямое восхождение в секундах
                /// </summary>
                double a_from_observation_sec;
                /// <summary>
                /// Координата D источника в эпохе наблюдения и в системе времени, с
                /// склонение секакдах вида 90'30\30 - здесь только секунды 
                /// от начала градуса
                /// </summary>
                double d_from_observation_sec;
                /// <summary>
                /// Номер луча, в котором наблюдался источник
                /// </summary>
                int beam_number;
                /// <summary>
                /// Точка кульминации источника в единицах точек после первого и второго бегущих средних
                /// </summary>
                double culmination_point_in_R;
                /// <summary>
                /// Момент кульминации в исходной записи с точностью до отсчета
                /// </summary>
                int culmination_point_in_initial_record;
                /// <summary>
                /// Номер зоны в которой найден источник
                /// </summary>
                int zone_number;
                /// <summary>
                /// Уровень источника в единицах sigma 
                /// </summary>
                double R_norm_on_noise_sigma;
                /// <summary>
                /// Строка в формате Macomb Catalogue_1996
                /// </summary>
                string catalogue_string;

                internal bool Source_is_sucesfully_formed
                {
                    get
                    {
                        return source_is_sucesfully_formed;
                    }
                }
                /// <summary>
                /// Starts true. Each failed check below sets it to false and also raises the
                /// problem flag.
                /// </summary>
                private bool source_is_sucesfully_formed = true;
                internal bool There_are_problems_with_source
                {
                    get
                    {
                        return there_are_problems_with_source;
                    }
                }
                /// <summary>
                /// May come in already true from the caller. Later code only ever sets it to true.
                /// </summary>
                private bool there_are_problems_with_source = false;
                internal string Name_B1950
                {
                    get
                    {
                        return name_B1950;
                    }
                }
                internal double A_from_observation_sec
                {
                    get
                    {
                        return a_from_observation_sec;
                    }
                }
                internal double D_from_observation_sec
                {
                    get
                    {
                        return d_from_observation_sec;
                    }
                }
                internal int Beam_number
                {
                    get
                    {
                        return beam_number;
                    }
                }
                internal double Culmination_point_in_R
                {
                    get
                    {
                        return culmination_point_in_R;
                    }
                }
                internal int Culmination_point_in_initial_record
                {
                    get
                    {
                        return culmination_point_in_initial_record;
                    }
                }
                internal int Zone_number
                {
                    get
                    {
                        return zone_number;
                    }
                }
                internal double R_Norm_on_noise_sigma
                {
                    get
                    {
                        return R_norm_on_noise_sigma;
                    }
                }
                internal string Catalogue_string
                {
                    get
                    {
                        return catalogue_string;
                    }
                }
                List<string> log = new List<string>();
                /// <summary>
                /// Returns a new array each time, so callers cannot change the internal log.
                /// </summary>
                internal string[] Log_clone
                {
                    get
                    {
                        return log.ToArray();
                    }
                }

                /// <summary>
                /// The checks run in a fixed order: day read, beam, zone, point, level. The first
                /// failure stops the computation, so coordinates, name and catalogue string stay
                /// null or zero.
                /// </summary>
                private Scintillating_source_for_catalogue(Current_day current_day, int beam_number_in, double culmination_point_in_R_in, int zone_number_in, double R_norm_on_noise_sigma_in, bool there_are_problems_with_source_in, List<String> input_log)
                {
                    //входные параметры
                    this.beam_number = beam_number_in;//номер луча, имя источника, яркость и флаг проблемы по нему 
                    // The point is measured in averaged points inside its zone, not from the start
                    // of the record.
                    this.culmination_point_in_R = culmination_point_in_R_in;//и дни наблюдений
                    this.zone_number = zone_number_in;
                    this.R_norm_on_noise_sigma = R_norm_on_noise_sigma_in;
                    // Copied before the checks. A failing check can only turn it on.
                    this.there_are_problems_with_source = there_are_problems_with_source_in;
                    //пробежка по параметрам - проверка на их корректность
                    #region проверяющая пробежка
                    if (current_day.Day_is_successfully_read == false)
                    {
                        this.source_is_sucesfully_formed = false;
                        this.there_are_problems_with_source = true;
                        // Day, month and year go into the log so the failed day can be identified.
                        // Then the day's own read log is appended.
                        log.Add("Попытка сформировать источник из дня наблюдений " + current_day.Day + " " + current_day.Month + " " + current_day.Year);
                        log.Add("Этот день не считан.");
                        log.Add("Причины: ");
                        foreach (String line in current_day.Log_clone) log.Add(line);
                    }
                    else
                    {
                        // Beams are valid from 1 to 16. The number is then used directly as the
                        // index into real_beam_declinations.
                        if ((beam_number <= 0) || (beam_number > BSA_parameters.beam_quantity_RK16))
                        {
                            this.source_is_sucesfully_formed = false;
                            this.there_are_problems_with_source = true;
                            log.Add("Попытка обратиться к лучу номер " + beam_number + ". Лучи нумеруются от 1 до " + BSA_parameters.beam_quantity_RK16);
                        }
                        #region
                        else
                        {
                            // A non-positive zone is logged here and ends the run below, where
                            // only a positive zone goes on to the later checks.
                            if (zone_number <= 0)
                            {
                                this.source_is_sucesfully_formed = false;
                                this.there_are_problems_with_source = true;
                                log.Add("Попытка обратиться к зоне номер " + zone_number + ". Зоны нумеруются от 1.");
                            }
                            //количество точек после первого сглаживания 
                            double number_of_points_in_record_moved_average = current_day.Real_point_quantity_in_file * BSA_parameters.sec_in_one_point_RK16;
                            //количество зон по lenght_of_zone_which_use_same_sigma_noise_value_sec
                            double zone_count_in_record_T_length = number_of_points_in_record_moved_average / lenght_of_zone_which_use_same_sigma_noise_value_sec;
                            // Zone count: the nominal count of 1800 s zones, plus the 300 s
                            // overlaps on both sides of all but two zones, plus a third, rounded
                            // up. For 10 nominal zones: 10 + 8·2·300/1800 + 1/3 = 10 + 2.667 +
                            // 0.333 = 13.
                            int zone_count_in_record = (int)Math.Ceiling(zone_count_in_record_T_length + (zone_count_in_record_T_length - 2) * 2 * lehght_of_adjacent_zone_overlaping_sec / lenght_of_zone_which_use_same_sigma_noise_value_sec + 1D / 3D);
                            // Zone numbers above the computed count cannot be placed in this
                            // record.
                            if (zone_number > zone_count_in_record)
                            {
                                this.source_is_sucesfully_formed = false;
                                this.there_are_problems_with_source = true;
                                log.Add("Попытка обратиться к зоне номер " + zone_number);
                                log.Add("При заданной длине зоны " + 30d.ToString("f2") + " мин. с перекрытием на " + 5d.ToString("f2") + " мин и реальной длине записи " + (current_day.Real_point_quantity_in_file * BSA_parameters.sec_in_one_point_RK16 / 3600).ToString("f2") + "ч. количество зон составляет " + zone_count_in_record);
                            }
                            else if (zone_number > 0)
                            {
                                // Negative points are rejected. Zero is allowed.
                                if (culmination_point_in_R < 0)
                                {
                                    this.source_is_sucesfully_formed = false;
                                    this.there_are_problems_with_source = true;
                                    log.Add("Попытка обратиться к точке зоны номер " + culmination_point_in_R);
                                }
                                else
                                {
                                    //инверсия отклонения в градусы
                                    double beam_declination_sec = current_day.real_beam_declinations[beam_number];
                                    // The beam declination is in arc seconds. Math.Cos, used below, takes this value in radians.
                                    double beam_declination_rad = beam_declination_sec * Math.PI / (180d * 3600d);
                                    //длина зоны
                                    int zone_length = (int)Math.Round(1500d * Math.Cos(beam_declination_rad) / (coefficient_of_final_averaging_by_VS_SA_sec));//делим, ибо так выражения упрощаются
                                    // The point may equal the zone length. Only larger values are
                                    // rejected.
                                    if (culmination_point_in_R > zone_length)
                                    {
                                        this.source_is_sucesfully_formed = false;
                                        this.there_are_problems_with_source = true;
                                        log.Add("Попытка обратиться к точке зоны номер " + culmination_point_in_R + " при длине зоны в " + zone_length + " точек");
                                    }
                                    else
                                    {
                                        //Проверка на корректность R
                                        if (R_norm_on_noise_sigma <= 0)
                                        {
                                            this.source_is_sucesfully_formed = false;
                                            this.there_are_problems_with_source = true;
                                            log.Add("Заявленный уровень R источника в нормировании на сигма составляет " + R_norm_on_noise_sigma);
                                            log.Add("Значение должно быть положительным");
                                        }
                                        #region непосредственный расчет ИСТ-а
                                        else
                                        {
                                            // Absolute position in the averaged record: whole
                                            // preceding zones plus the point inside this zone.
                                            // Zone 3, length 71, point 10 gives 2·71 + 10 = 152.
                                            double x_in_R = (zone_number - 1) * zone_length + culmination_point_in_R;
                                            //переход к количеству точек в исходном файле
                                            double x_in_initial_file = x_in_R * coefficient_of_final_averaging_by_VS_SA_sec + (zone_number - 1) * coefficient_of_final_averaging_by_VS_SA_sec / 2;
                                            //пересчет в секунды
                                            this.culmination_point_in_initial_record = (int)(x_in_initial_file / ((BSA_parameters.sec_in_one_point_RK16)*Math.Cos(beam_declination_rad)));

                                            #region расчет и пересчет 
                                            // This call writes source_is_sucesfully_formed through
                                            // its out parameter. Its result replaces the value set
                                            // so far, and the next check reads it.
                                            Astrometry.Coordinates_from_apparent_culmination_moment(this.culmination_point_in_initial_record, BSA_parameters.sec_in_one_point_RK16, current_day.Year, Settings.coordinate_year, beam_declination_sec, current_day.Begin_in_star_time_sec, out a_from_observation_sec, out d_from_observation_sec, out this.source_is_sucesfully_formed, out string compute_and_reduce_local_log);
                                            if (!source_is_sucesfully_formed)
                                            {
                                                there_are_problems_with_source = true;
                                                log.Add("При попытке рассчитать координаты по точке кульминации в исходном файле " + culmination_point_in_initial_record + " произошла ошибка: ");
                                                log.Add(compute_and_reduce_local_log);
                                            }
                                            else
                                            {
                                                //зануление трех координат для свойства name_B1950
                                                Astrometry.Coordinate_reduction(a_from_observation_sec, out double hrs, out double min, out double sec);
                                                // The name starts with "B" and the two-digit hours
                                                // and minutes of A. The "+" sign is fixed.
                                                this.name_B1950 = "B" + ((int)hrs).ToString("d2") + ((int)min).ToString("d2") + "+";
                                                //заносим в каталог
                                                this.catalogue_string = ((int)hrs).ToString("d2") + " " + ((int)min).ToString("d2") + " " + ((int)sec).ToString("d2") + "   ";

                                                //зануление трех координат для каталога
                                                Astrometry.Coordinate_reduction(1 * d_from_observation_sec, out hrs, out min, out sec);
                                                // The name gets the whole degrees of D, then one
                                                // digit of tenths of a degree, from minutes/6. 47
                                                // minutes gives 7, and 59 gives 9.
                                                this.name_B1950 += ((int)hrs).ToString("d2") + ((int)Math.Floor(min / 6)).ToString("d1");//делим чтобы по десятым (из шести) погоды сделать

                                                // The catalogue string is rebuilt with the name in
                                                // front. The name is complete only now, after the D
                                                // digits were appended.
                                                this.catalogue_string = Name_B1950 + "   " + catalogue_string + ((int)hrs).ToString("d2") + " " + ((int)min).ToString("d2") + " " + ((int)sec).ToString("d2") + "   ";
                                                //заносим номер луча 
                                                this.catalogue_string += beam_number.ToString("d2") + "                 ";
                                                //CULM YN
                                                int symbols_in_this_parameter = (int)Math.Ceiling(Math.Log10(zone_length));
                                                this.catalogue_string += ((int)Math.Round(culmination_point_in_R)).ToString("d" + symbols_in_this_parameter) + "                       ";
                                                //NO
                                                symbols_in_this_parameter = (int)Math.Ceiling(Math.Log10(zone_count_in_record));
                                                this.catalogue_string += zone_number.ToString("d" + symbols_in_this_parameter) + "                 ";
                                                //TC
                                                symbols_in_this_parameter = (int)Math.Ceiling(Math.Log10(864000));//примерная длин максимальной записи
                                                this.catalogue_string += culmination_point_in_initial_record.ToString("d" + symbols_in_this_parameter) + "                               ";
                                                //уровень
                                                this.catalogue_string += R_norm_on_noise_sigma.ToString("f3");

                                                // The incoming log is copied only when the caller,
                                                // or the coordinate step, marked the source as
                                                // problematic.
                                                if (there_are_problems_with_source)
                                                {
                                                    #region добавление проблемных логов по дню в лог источника
                                                    //прибавляем лог считки дня
                                                    try
                                                    {
                                                        // Any exception while copying input_log, including a
                                                        // null list, is swallowed. The source still counts
                                                        // as formed.
                                                        foreach (string s in input_log) log.Add(s);
                                                    }
                                                    catch { };
                                                    #endregion
                                                }
                                            }
                                            #endregion

                                        }
                                        #endregion
                                    }
                                }
                            }

                        }
                        #endregion
                    }
                    #endregion
                }
                /// <summary>
                /// Converts a y value to a screen y by subtracting it from 500. 0 maps to 500, and
                /// 500 maps to 0.
                /// </summary>
                static private int Y_for_imaging(int my_y)
                {
                    return y_screen - my_y;
                    //до этого обьекта мы инвертируем
                }

                /// <summary>
                /// Поиск мерцающих источников в записи одного дня по методу VS и SA.
                /// Each beam from first_beam to last_beam is filtered as a whole: the difference over
                /// 1.5 s is squared (scintillations stay, the slow background and the passage of a
                /// source through the beam go), averaged over 0.5 s and passed through the median
                /// filter of 3 points 10 s apart (short interference goes). Then the beam is cut into
                /// zones: zone k starts where the constructor puts point 0 of zone k and holds
                /// zone_length + 1 points of R, one point per 21 s / cos(d) of running average. The
                /// noise sigma of the zone is counted over 1800 s centred on its points, so that
                /// neighbouring zones share 300 s. R is taken above its median in the zone and
                /// divided by that sigma. A run of R/sigma at or above 0.5 that lasts no longer than a
                /// source passage plus 30 s is a source; its culmination is the top of the run. The
                /// third out holds, for each beam number, the R/sigma arrays of its zones in order
                /// (culmination_point_in_R indexes them); beams not searched stay null.
                /// </summary>
                internal static void Search_of_sources_by_VS_and_SA_method(Mode_of_sigma_count mode_of_sigma_count, bool pictures_are_needed, Current_day day,
                    int first_beam, int last_beam, out Scintillating_source_for_catalogue[] catalogue_structure, out string[] catalogue_lines,
                    out List<double[]>[] found_arrays, out bool mistakes_exist, out List<string> log)
                {
                    log = new List<string>();
                    mistakes_exist = false;
                    found_arrays = new List<double[]>[17];
                    List<Scintillating_source_for_catalogue> catalogue = new List<Scintillating_source_for_catalogue>();
                    List<string> lines = new List<string>();

                    if (day.Day_is_successfully_read == false)
                    {
                        mistakes_exist = true;
                        log.Add("Поиск источников в дне наблюдений " + day.Day + " " + day.Month + " " + day.Year + " не проводился: день не считан.");
                        log.Add("Причины: ");
                        foreach (string line in day.Log_clone) log.Add(line);
                        catalogue_structure = catalogue.ToArray();
                        catalogue_lines = lines.ToArray();
                        return;
                    }

                    // В записи RK16 0.1 с в точке; конструктор считает так же.
                    double sec_in_one_point = BSA_parameters.sec_in_one_point_RK16;
                    int point_quantity = day.Real_point_quantity_in_file;
                    int difference_step_point = (int)Math.Round(difference_filter_step_by_VS_SA_sec / sec_in_one_point);
                    int averaging_step_point = (int)Math.Round(averaging_step_by_VS_SA_sec / sec_in_one_point);
                    // шаг окна медианного фильтра в точках усредненного массива
                    int median_step_point = (int)Math.Round(step_for_median_filter_window_creating_by_VS_SA_sec / averaging_step_by_VS_SA_sec);
                    // A point of the averaged array is centred this many points after the start of
                    // its block in the record: the difference looks forward, the block is averaged.
                    double averaged_point_shift = (difference_step_point + averaging_step_point - 1) / 2d;
                    double zone_window_point = lenght_of_zone_which_use_same_sigma_noise_value_sec / sec_in_one_point;
                    // Количество зон - по тому же правилу, что и в конструкторе.
                    double zone_count_in_record_T_length = point_quantity * sec_in_one_point / lenght_of_zone_which_use_same_sigma_noise_value_sec;
                    int zone_count_in_record = (int)Math.Ceiling(zone_count_in_record_T_length + (zone_count_in_record_T_length - 2) * 2 * lehght_of_adjacent_zone_overlaping_sec / lenght_of_zone_which_use_same_sigma_noise_value_sec + 1D / 3D);

                    for (int beam = first_beam; beam <= last_beam; beam++)
                    {
                        day.Copy_fragment_of_beam_by_begin_and_end_of_fragment(beam, 1, point_quantity, out double[] signal, out bool input_is_correct, out bool source_is_on_the_edge, out string mistake_information);
                        if (!input_is_correct)
                        {
                            mistakes_exist = true;
                            log.Add("Луч " + beam + " не обработан: ");
                            log.Add(mistake_information);
                            continue;
                        }

                        #region фильтрация луча
                        double[] difference = Data_processing.Difference_filter(signal, difference_step_point);
                        // The last difference_step_point values of the filter are empty and are left out.
                        double[] squared_difference = new double[Math.Max(signal.Length - difference_step_point, 0)];
                        for (int i = 0; i < squared_difference.Length; i++) squared_difference[i] = difference[i] * difference[i];
                        double[] averaged = Data_processing.Averaging(squared_difference, averaging_step_point, out input_is_correct, out mistake_information);
                        if (!input_is_correct)
                        {
                            mistakes_exist = true;
                            log.Add("Луч " + beam + " не обработан: при усреднении по " + averaging_step_by_VS_SA_sec + " с произошла ошибка: ");
                            log.Add(mistake_information);
                            continue;
                        }
                        double[] median_filtered = Data_processing.Median_filter(averaged, quantity_point_in_median_filter_window_by_VS_SA, median_step_point, out input_is_correct, out mistake_information);
                        if (!input_is_correct)
                        {
                            mistakes_exist = true;
                            log.Add("Луч " + beam + " не обработан: при медианной фильтрации произошла ошибка: ");
                            log.Add(mistake_information);
                            continue;
                        }
                        #endregion

                        #region массивы R по зонам
                        double declination_rad = day.real_beam_declinations[beam] * Math.PI / (180d * 3600d);
                        double cos_declination = Math.Cos(declination_rad);
                        // длина зоны в точках R - как в конструкторе
                        int zone_length = (int)Math.Round((lenght_of_zone_which_use_same_sigma_noise_value_sec - lehght_of_adjacent_zone_overlaping_sec) * cos_declination / coefficient_of_final_averaging_by_VS_SA_sec);
                        // шаг массива R в точках исходной записи
                        double R_step_point = coefficient_of_final_averaging_by_VS_SA_sec / (sec_in_one_point * cos_declination);

                        found_arrays[beam] = new List<double[]>();
                        // zone number and point of R for every point of the beam, zone after zone
                        List<int> zone_of_point = new List<int>();
                        List<int> R_point_of_point = new List<int>();
                        List<double> R_norm_of_point = new List<double>();
                        for (int zone_number = 1; zone_number <= zone_count_in_record; zone_number++)
                        {
                            // The inverse of the constructor's step from (zone, point in R) to the
                            // point of the initial record.
                            double zone_begin_point = (zone_number - 1) * (zone_length + 0.5) * R_step_point;
                            if (zone_begin_point > point_quantity - 1) break;
                            int R_quantity = Math.Min(zone_length, (int)Math.Floor((point_quantity - 1 - zone_begin_point) / R_step_point)) + 1;
                            double[] R = new double[R_quantity];
                            for (int p = 0; p < R_quantity; p++)
                            {
                                double center_point = zone_begin_point + p * R_step_point;
                                int first = (int)Math.Ceiling((center_point - R_step_point / 2 - averaged_point_shift) / averaging_step_point);
                                int last = (int)Math.Floor((center_point + R_step_point / 2 - averaged_point_shift) / averaging_step_point);
                                if (first < 0) first = 0;
                                if (last > median_filtered.Length - 1) last = median_filtered.Length - 1;
                                if (first > last) first = last = Math.Min(Math.Max((int)Math.Round((center_point - averaged_point_shift) / averaging_step_point), 0), median_filtered.Length - 1);
                                double sum = 0;
                                for (int j = first; j <= last; j++) sum += median_filtered[j];
                                R[p] = sum / (last - first + 1);
                            }

                            // шум зоны: 1800 с с центром в середине зоны
                            int window_begin = (int)Math.Round(zone_begin_point + (zone_length + 0.5) * R_step_point / 2 - zone_window_point / 2);
                            int window_end = (int)Math.Round(window_begin + zone_window_point);
                            if (window_begin < 0) window_begin = 0;
                            double sigma = 0;
                            if (mode_of_sigma_count == Mode_of_sigma_count.after_filtration)
                            {
                                // standard deviation of the squared difference in the zone
                                if (window_end > squared_difference.Length) window_end = squared_difference.Length;
                                double mean = 0;
                                for (int i = window_begin; i < window_end; i++) mean += squared_difference[i];
                                mean /= Math.Max(window_end - window_begin, 1);
                                for (int i = window_begin; i < window_end; i++) sigma += (squared_difference[i] - mean) * (squared_difference[i] - mean);
                                sigma = Math.Sqrt(sigma / Math.Max(window_end - window_begin, 1));
                            }
                            else
                            {
                                // Dispersion of the record in the zone. For white noise the standard
                                // deviation of the squared difference is 2·sqrt(2) = 2.83 times the
                                // dispersion; the method takes 2.88.
                                if (window_end > signal.Length) window_end = signal.Length;
                                double mean = 0;
                                for (int i = window_begin; i < window_end; i++) mean += signal[i];
                                mean /= Math.Max(window_end - window_begin, 1);
                                for (int i = window_begin; i < window_end; i++) sigma += (signal[i] - mean) * (signal[i] - mean);
                                sigma = coefficient_near_filtered_sigma_noise_in_case_sigma_count_before_filtration * sigma / Math.Max(window_end - window_begin, 1);
                            }

                            // Data_processing.Median sorts its array, so it gets a copy.
                            double R_median = Data_processing.Median((double[])R.Clone());
                            double[] R_norm = new double[R_quantity];
                            if (sigma > 0)
                                for (int p = 0; p < R_quantity; p++) R_norm[p] = (R[p] - R_median) / sigma;
                            else
                            {
                                mistakes_exist = true;
                                log.Add("Луч " + beam + ", зона " + zone_number + ": уровень шума равен нулю, поиск источников в зоне не проводился.");
                            }
                            found_arrays[beam].Add(R_norm);
                            for (int p = 0; p < R_quantity; p++)
                            {
                                zone_of_point.Add(zone_number);
                                R_point_of_point.Add(p);
                                R_norm_of_point.Add(R_norm[p]);
                            }
                        }
                        #endregion

                        #region поиск источников
                        int sources_in_beam = 0;
                        List<int> culmination_points_for_picture = new List<int>();
                        // наибольшая допустимая длительность области превышения, с
                        double max_source_lenght_sec = lenght_source_coefficient_sec / cos_declination + max_acceptable_source_lenght_exceeding_sec;
                        int run_begin = -1;
                        for (int i = 0; i <= R_norm_of_point.Count; i++)
                        {
                            bool above = i < R_norm_of_point.Count && R_norm_of_point[i] >= coefficient_within_sigma_and_R0;
                            if (above)
                            {
                                if (run_begin < 0) run_begin = i;
                                continue;
                            }
                            if (run_begin < 0) continue;
                            int run_end = i - 1;
                            int top = run_begin;
                            for (int j = run_begin; j <= run_end; j++) if (R_norm_of_point[j] > R_norm_of_point[top]) top = j;
                            int zone = zone_of_point[top];
                            int point_in_R = R_point_of_point[top];
                            double run_lenght_sec = (run_end - run_begin + 1) * R_step_point * sec_in_one_point;
                            bool run_is_on_the_edge = run_begin == 0 || run_end == R_norm_of_point.Count - 1;
                            run_begin = -1;

                            if (run_lenght_sec > max_source_lenght_sec)
                            {
                                log.Add("Луч " + beam + ", зона " + zone + ", точка R " + point_in_R + ": область превышения уровня отсечения длится " + run_lenght_sec.ToString("f0") + " с, что больше длины источника " +
                                    (lenght_source_coefficient_sec / cos_declination).ToString("f0") + " с более чем на " + max_acceptable_source_lenght_exceeding_sec + " с. Источником не считается.");
                                continue;
                            }

                            // The top is refined by the parabola through its neighbours in the same zone.
                            double[] zone_R_norm = found_arrays[beam][zone - 1];
                            double culmination_point_in_R = point_in_R;
                            if (point_in_R > 0 && point_in_R < zone_R_norm.Length - 1 && 2 * zone_R_norm[point_in_R] - zone_R_norm[point_in_R - 1] - zone_R_norm[point_in_R + 1] > 0)
                                culmination_point_in_R = Data_processing.Parabola(point_in_R - 1, point_in_R, point_in_R + 1, zone_R_norm[point_in_R - 1], zone_R_norm[point_in_R], zone_R_norm[point_in_R + 1]);

                            List<string> source_log = new List<string>();
                            if (run_is_on_the_edge)
                                source_log.Add("Область превышения уровня отсечения на луче " + beam + " доходит до края записи, точка кульминации может быть определена неверно.");
                            Scintillating_source_for_catalogue source = new Scintillating_source_for_catalogue(day, beam, culmination_point_in_R, zone, zone_R_norm[point_in_R], run_is_on_the_edge, source_log);
                            if (!source.Source_is_sucesfully_formed)
                            {
                                mistakes_exist = true;
                                log.Add("Источник на луче " + beam + " в зоне " + zone + " (точка R " + culmination_point_in_R.ToString("f2") + ") не сформирован: ");
                                foreach (string line in source.Log_clone) log.Add(line);
                                continue;
                            }
                            if (source.There_are_problems_with_source)
                            {
                                mistakes_exist = true;
                                log.Add("С источником " + source.Name_B1950 + " на луче " + beam + " существуют проблемы: ");
                                foreach (string line in source.Log_clone) log.Add(line);
                            }
                            catalogue.Add(source);
                            lines.Add(catalogue.Count + "   " + source.Catalogue_string);
                            culmination_points_for_picture.Add(top);
                            sources_in_beam++;
                        }
                        log.Add("Луч " + beam + ": зон " + found_arrays[beam].Count + ", найдено источников " + sources_in_beam + ".");
                        #endregion

                        #region картинка луча
                        if (pictures_are_needed && R_norm_of_point.Count > 0)
                        {
                            // The whole beam, zone after zone, is stretched over x_screen; R/sigma from
                            // its minimum (or 0) to its maximum (or the cut-off) over y_screen.
                            double max = Math.Max(coefficient_within_sigma_and_R0, R_norm_of_point.Max());
                            double min = Math.Min(0, R_norm_of_point.Min());
                            Func<int, int> x_for_imaging = i => (int)Math.Round(i * (x_screen - 1d) / Math.Max(R_norm_of_point.Count - 1, 1));
                            Func<double, int> y_for_imaging = value => Y_for_imaging(1 + (int)Math.Round((value - min) / (max - min) * (y_screen - 1)));
                            try
                            {
                                using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(x_screen, y_screen, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(picture))
                                using (System.Drawing.Font font = new System.Drawing.Font("Times New Roman", 12, System.Drawing.FontStyle.Bold))
                                {
                                    g.FillRectangle(System.Drawing.Brushes.White, 0, 0, x_screen, y_screen);
                                    g.DrawLine(System.Drawing.Pens.Red, 0, y_for_imaging(coefficient_within_sigma_and_R0), x_screen - 1, y_for_imaging(coefficient_within_sigma_and_R0));
                                    foreach (int top in culmination_points_for_picture)
                                        g.DrawLine(System.Drawing.Pens.Blue, x_for_imaging(top), 0, x_for_imaging(top), y_screen - 1);
                                    if (R_norm_of_point.Count > 1)
                                    {
                                        System.Drawing.Point[] curve = new System.Drawing.Point[R_norm_of_point.Count];
                                        for (int i = 0; i < curve.Length; i++) curve[i] = new System.Drawing.Point(x_for_imaging(i), y_for_imaging(R_norm_of_point[i]));
                                        g.DrawLines(System.Drawing.Pens.Black, curve);
                                    }
                                    g.DrawString("Луч " + beam + ", " + day.Day.ToString("d2") + "." + day.Month.ToString("d2") + "." + day.Year + ", R/sigma от " + min.ToString("f2") + " до " + max.ToString("f2") +
                                        ", уровень отсечения " + coefficient_within_sigma_and_R0.ToString("f2"), font, System.Drawing.Brushes.Black, 5, 5);
                                    string pictures_directory = System.IO.Directory.GetCurrentDirectory() + @"\VS_SA_pictures";
                                    if (!System.IO.Directory.Exists(pictures_directory)) System.IO.Directory.CreateDirectory(pictures_directory);
                                    // saved through a stream, so that the path goes the way of the other file paths
                                    using (System.IO.FileStream picture_file = new System.IO.FileStream(pictures_directory + @"\beam_" + beam.ToString("d2") + "_" + day.Day.ToString("d2") + "_" + day.Month.ToString("d2") + "_" + day.Year + ".JPG", System.IO.FileMode.Create))
                                        picture.Save(picture_file, System.Drawing.Imaging.ImageFormat.Jpeg);
                                }
                            }
                            catch (Exception exception)
                            {
                                mistakes_exist = true;
                                log.Add("Картинка луча " + beam + " не сохранена: " + exception.Message);
                            }
                        }
                        #endregion
                    }

                    catalogue_structure = catalogue.ToArray();
                    catalogue_lines = lines.ToArray();
                }
            }
        }
    }
}
