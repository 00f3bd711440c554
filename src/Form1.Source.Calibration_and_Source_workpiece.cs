/*
 * Turns a source's height in ADC units into calibrated per-band values. It does so either in
 * kelvin, by scaling with one or two calibration steps recorded near the observation time, or in
 * jansky, with a caller-given factor divided by a per-band correction. Both methods find the
 * band's slot by its position in general_band_set_sum_as_set and write flux and sigma values into
 * the per-band arrays at that slot, reusing an ADC value already stored there. Cut steps and read
 * hours are kept in caller-owned lists, so repeated calls reuse them. A value type holding a
 * catalog source's name, coordinates and flux is also defined here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    /// <summary>
    /// Основной класс, в нем весь функционал.
    /// </summary>
    public partial class Form1 : Form
    {
        public partial class Source
        {
            /// <summary>
            /// Выбирает из массива First_rectangle_workpiece и — если ступены оказалась не одна, а фронт и спад — 
            /// Second_rectangle_workpiece одну ступеньку или две, по которым будет происходить калибровка.
            /// Если источник удалось вырезать из этой ступеньки, вычисляет в соответсвии с высотой ступеньки
            /// поток источника в этом модуле.
            /// </summary>
            /// <param name="rectangle_workpieces">Массив, по которому искать ступеньки.</param>
            /// <param name="rectangles">Метод добавляет в этот лист ступеньки, если раньше их здесь не было.</param>
            /// <param name="current_hours">Записи из списка содержат считанные и возможно распарсенные текущие часы.
            /// Если обнаруживается текущий час, которого нет в списке, он туда добавляется.</param>
            /// <param name="band">Полоса, в ней будет происходить калибровка. Рекомендуется передавать здесь полосу из General_BSA_band_max_count,
            /// хотя возможно любая сформированная полоса (BSA3_band со значениями modul, band_in_bluck, beam и telescope отличными от 0).</param>
            /// <param name="rectangle_drowing">Будет ли отображаться график ступеньки.</param>
            /// <param name="way_to_pictures_directory">Путь к каталогу, в который будут выводиться графики.</param>
            /// <param name="there_are_problems">Была ли ошибка, после которой из метода можно будет разве что напечатать log</param>
            /// <param name="log">Информация о процессе выполнения метода (обо всех его неочевидных с помощью результата шагах), а также ошибки.</param>
            internal void Calibration_by_rectangles(List<Rectangle_workpiece> rectangle_workpieces, List<Scintillating_source> rectangles,
                List<Current_hour> current_hours, BSA_parameters.BSA3_band band, bool rectangle_drowing,
                string way_to_pictures_directory, out bool single_rectangle, out Rectangle_workpiece First_rectangle_workpiece, out Rectangle_workpiece Second_rectangle_workpiece,
                out bool there_are_problems, out List<string> log)
            {
                // Every out parameter gets a value before any check, so each early return below
                // hands the caller a defined state. That state is no single step, no problems, an
                // empty log and default workpieces, unless a later step has already changed them.
                single_rectangle = false;
                there_are_problems = false;
                log = new List<string>();
                First_rectangle_workpiece = default(Rectangle_workpiece);
                Second_rectangle_workpiece = default(Rectangle_workpiece);
                // The checks are chained with else-if, so only the first failing one is logged. A
                // null or empty list, the summed band and a band whose module number is zero each
                // end the method with there_are_problems set and no per-band array touched.
                if (rectangle_workpieces == null || rectangle_workpieces.Count == 0)
                {
                    there_are_problems = true;
                    log.Add("Методу не передано никакой информации, в каких файлах можно найти ступеньки.");
                }
                else if (band.band_number == BSA_parameters.band_quantity_in_one_beam + 1)
                {
                    there_are_problems = true;
                    log.Add($"Нельзя передавать 'суммарную' (т.е. {BSA_parameters.band_quantity_in_one_beam + 1}-ю " +
                        $"для коротких данных и {BSA_parameters.band_quantity_in_long_data + 1}-ю для длинных) полосу. " +
                        $"Вызывайте метод отдельно для каждой полосы.");
                }
                else if (band.modul_number == 0)
                {
                    // A module number of zero is what a default, unfilled band carries, so it is
                    // taken as a band that was never formed.
                    there_are_problems = true;
                    log.Add("Методу передана несформированная полоса.");
                }
                else
                {
                    // These locals are shared out targets for several calls below. Each call
                    // overwrites them, so they are read only right after the call that set them.
                    bool iis_succesfully_complited;
                    string mistake_message;
                    List<string> method_log;
                    bool drowing_has_problems;
                    // Slot of the band in general_band_set_sum_as_set. The same index addresses
                    // every per-band array of this source (ADC, kelvin, the three sigmas), and -1
                    // means the source was not cut from this band.
                    int index_of_rectangle_band_in_General_BSA_band_max_count = -1;
                    // Linear search with the band equality operator. The first equal entry wins,
                    // so a duplicate further down the list is never addressed.
                    for (int i = 0; i < general_band_set_sum_as_set.Count; i++)
                        if (general_band_set_sum_as_set[i] == band)
                        {
                            index_of_rectangle_band_in_General_BSA_band_max_count = i;
                            break;
                        }
                    // Without a slot there is nowhere to store a result, so the method stops here
                    // and logs the band's inscription.
                    if (index_of_rectangle_band_in_General_BSA_band_max_count < 0)
                    {
                        there_are_problems = true;
                        log.Add("Невозможно осуществить калибровку в следующей полосе:");
                        log.Add(band.inscription);
                        log.Add("т.к. источник не был вырезан из этой полосы.");
                    }
                    else
                    {
                        // A non-null kelvin value marks a calibration already finished for this
                        // band. The method returns at once with an empty log and the default out
                        // values, and does not recompute it, even if the workpiece list passed now
                        // is different.
                        if (flux_KELVIN_per_band[index_of_rectangle_band_in_General_BSA_band_max_count] != null)
                            return; //Расчет уже проводился и был удачным.
                        // For a null slot the lifted < comparison is already false, so only a
                        // stored ADC value below -1 enters this branch, which is read as an
                        // earlier failed attempt.
                        if (flux_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count] < -1
                            && flux_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count] != null) //Расчет уже проводился и был неудачным.
                        {
                            log.Add("Ранее уже предпринималась попытка вычислить поток в АЦП в полосе " +
                                "со следующими параметрами:");
                            log.Add(band.inscription);
                            log.Add("Она закончилась неудачей.");
                            // The kelvin slot is marked failed to match the ADC slot. The method
                            // returns with there_are_problems still false, so the caller learns of
                            // the earlier failure only from the log.
                            flux_KELVIN_per_band_is_failed(index_of_rectangle_band_in_General_BSA_band_max_count);
                            return;
                        }
                        // Both limits start at the allowed distance. A workpiece qualifies on its
                        // side only when it is closer than this limit, and then narrows it, so the
                        // nearest workpiece of each side wins.
                        double distance_sec_1 = max_distance_source_to_rectangle_to_calibration_sec,
                            distance_sec_2 = max_distance_source_to_rectangle_to_calibration_sec;
                        // -1 on a side means no workpiece on that side lies within the allowed
                        // distance.
                        int id_left_rectangle_workpiece = -1, id_right_rectangle_workpiece = -1;
                        // Each workpiece is sorted by the sign of its centre time minus the
                        // observation time. With an illustrative limit of 3600 s and workpieces at
                        // -3000, -1000, +500 and +4000 s, the left index ends at the -1000 one and
                        // the right at the +500 one; +4000 is rejected. On equal distances the
                        // strict < keeps the earlier index.
                        for (int i = 0; i < rectangle_workpieces.Count; i++)
                        {
                            double delta = (rectangle_workpieces[i].rectangle_center_datetime_msk
                                - observation_datetime_msk).TotalSeconds;
                            // A delta of exactly zero falls to the right side, together with the
                            // later steps.
                            if (delta < 0) //Ступенька слева.
                            {
                                delta = -delta;
                                if (delta < distance_sec_1)
                                {
                                    id_left_rectangle_workpiece = i;
                                    distance_sec_1 = delta;
                                }
                            }
                            else
                            {
                                if (delta < distance_sec_2)
                                {
                                    id_right_rectangle_workpiece = i;
                                    distance_sec_2 = delta;
                                }
                            }
                        }
                        // Neither side found anything. The message gives the limit converted from
                        // seconds to hours by dividing by 3600.
                        if (id_left_rectangle_workpiece < 0 && id_right_rectangle_workpiece < 0)
                        {
                            there_are_problems = true;
                            log.Add($"Для калибровки требуется, чтбы ступенька была не дальше чем в " +
                                $"{max_distance_source_to_rectangle_to_calibration_sec / 3600} часах от источника. " +
                                $"В списке переданных методу ступенек  таких ступенек не найдено.");
                        }
                        else
                        {
                            Scintillating_source source = null;
                            Scintillating_source rectangle2 = null;//Если калибровка идет сразу по двум ступенькам (по фронту и спаду), используется этот объект.
                            // The case choice: only a right step makes First the right one,
                            // single. Only a left step makes First the left one, single. Both make
                            // First the left and Second the right, with single_rectangle false, so
                            // First is always the earlier step when there are two.
                            single_rectangle = true;
                            if (id_left_rectangle_workpiece < 0)
                                First_rectangle_workpiece = rectangle_workpieces[id_right_rectangle_workpiece];
                            else
                            {
                                First_rectangle_workpiece = rectangle_workpieces[id_left_rectangle_workpiece];
                                if (id_right_rectangle_workpiece >= 0)
                                {
                                    single_rectangle = false;
                                    Second_rectangle_workpiece = rectangle_workpieces[id_right_rectangle_workpiece];
                                }
                            }
                            // The window half-width is converted from seconds to record points.
                            // For example, with 30 s and 0.1 s per point it is 300 points, so the
                            // search covers the centre point ±300. Math.Round rounds halves to
                            // even by default.
                            int half_window_width = (int)Math.Round(allowable_deficit_of_reserve_sec / sec_in_one_point);   //Половина ширины окна (окно - запас времени, 
                                                   //которым гарантированно должен обладать прибор между уходом из ДН телескопа источника и 
                                                   //включением соответствующего модуля), в интересующих временах.
                            /* Нужно узнать, был ли уже объект ранее вырезан из того файла, из которого нужно — по информации о ступеньке — вырезать его сейчас.
                            Если бы нужно было вырезать ступеньку одну, можно было бы искать ее сразу через метод Rectangle_search. А здесь лучше сначала поискать в списке. Можно было
                            бы набрать таким образом сразу и обе ступеньки,однако если только одной начинает не хватать, когда вырезается вторая, фиг ее вырежешь,
                            поэтому лучше явно сосчитать, что нужно больше: одна или две.*/
                            for (int i = 0; i < rectangles.Count; i++)
                            {
                                // A cached step is reused when it comes from the same file name
                                // and its culmination point lies near the workpiece centre, the
                                // point difference divided by sec_in_one_point being under 5. The
                                // first such entry in the list is taken.
                                if (rectangles[i].general_file_name == First_rectangle_workpiece.file_name
                                    && Math.Abs(rectangles[i].culmination_moment_number_in_full_record
                                    - First_rectangle_workpiece.center_point_in_file) / sec_in_one_point < 5) //5 - какая-то заведомо слишком широкая разница, 
                                    //чтобы различные источники записались одинаково.
                                {
                                    source = rectangles[i];
                                    break;
                                }
                            }
                            // Nothing cached matched, so the step is cut from the hour file named
                            // by the workpiece, inside the window around its centre point.
                            if (source == null)
                            {
                                int first_bound_of_window_1 = First_rectangle_workpiece.center_point_in_file - half_window_width,
                                second_bound_of_window_1 = First_rectangle_workpiece.center_point_in_file + half_window_width;
                                Current_hour current_hour = null;
                                // Hours are matched by full path (way_to_file against way), while
                                // cached steps above are matched by file name. A hour not yet in
                                // the list is created and added to the caller's list, so later
                                // calls find this same object.
                                for (int i = 0; i < current_hours.Count; i++)
                                {
                                    if (First_rectangle_workpiece.way_to_file == current_hours[i].way)
                                    {
                                        current_hour = current_hours[i];
                                        break;
                                    }
                                }
                                if (current_hour == null)
                                {
                                    current_hour = new Current_hour(First_rectangle_workpiece.way_to_file);
                                    current_hours.Add(current_hour);
                                }
                                // A reading error ends the method, with a header line followed by
                                // a copy of the hour's own log. The failed hour stays in
                                // current_hours, so later calls for this path get this same object
                                // from the list.
                                if (!current_hour.input_is_correct)
                                {
                                    there_are_problems = true;
                                    log.Add("При попытке считать данные наблюдений из файла " + First_rectangle_workpiece.way_to_file + " произошла ошибка:");
                                    string[] log_1 = current_hour.Log_clone();
                                    foreach (string s in log_1)
                                        log.Add(s);
                                    return;
                                }
                                // Problems short of a reading error are copied to the log and
                                // raise the flag, but the step search still goes on.
                                if (current_hour.there_are_problems)
                                {
                                    there_are_problems = true;
                                    log.Add("При попытке считать данные наблюдений из файла " + First_rectangle_workpiece.way_to_file + " возникли проблемы:");
                                    string[] log_1 = current_hour.Log_clone();
                                    foreach (string s in log_1)
                                        log.Add(s);
                                }

                                // The search is limited to the window and to the band's module,
                                // beam and band numbers. Exactly one cut step is accepted; an
                                // unsuccessful search, an empty result or more than one step each
                                // end the method with an error.
                                List<Scintillating_source> Rectangle_search_1 = current_hour.Rectangle_search(first_bound_of_window_1, second_bound_of_window_1,
                                band.modul_number, band.beam_number, band.band_number, out iis_succesfully_complited, out mistake_message);
                                if (!iis_succesfully_complited)
                                {
                                    there_are_problems = true;
                                    log.Add("При попытке найти в фале " + current_hour.name + " ступеньку с центром в точке " +
                                        First_rectangle_workpiece.center_point_in_file + " произошла ошибка:");
                                    log.Add(mistake_message);
                                    return;
                                }
                                if (Rectangle_search_1.Count == 0)
                                {
                                    there_are_problems = true;
                                    log.Add("При попытке найти в фале " + current_hour.name + " ступеньку с центром в точке " +
                                        First_rectangle_workpiece.center_point_in_file + " произошла неизвестная ошибка.");
                                    return;
                                }
                                if (Rectangle_search_1.Count > 1)
                                {
                                    there_are_problems = true;
                                    log.Add("При попытке найти в фале " + current_hour.name + " ступеньку с центром в точке " +
                                        First_rectangle_workpiece.center_point_in_file + " произошла ошибка:");
                                    log.Add("Вырезано больше одной ступеньки. Похоже, метод работает неправильно.");
                                    return;
                                }
                                source = Rectangle_search_1[0];
                                // The new step is added to the caller's list so that later calls
                                // for this band can find it with the lookup above.
                                rectangles.Add(source);
                            }

                            // The step height in ADC is computed on every call, even for a step
                            // taken from the cache. Its result is what
                            // Flux_ADC_in_general_band_set holds when read on the next line.
                            source.Count_rectangle_height_ADC(out iis_succesfully_complited, out method_log);
                            if (!iis_succesfully_complited)
                            {
                                there_are_problems = true;
                                mistake_message = "При попытке определить высоту в АЦП ступеньки с центром в точке " +
                                First_rectangle_workpiece.center_point_in_file + ", вырезанной из файла " +
                                First_rectangle_workpiece.file_name + ", произошла ошибка:";
                                log.Add(mistake_message);
                                log.AddRange(method_log);
                                return;
                            }
                            // Kelvin per ADC from the first step: T_rectangle divided by the step
                            // height. For example, with T_rectangle 120 and a height of 40 ADC the
                            // factor is 3 kelvin per ADC. Value is read directly, relying on the
                            // height being set once the height computation reports success.
                            double rectangle_flux_1 = BSA_parameters.T_rectangle / source.Flux_ADC_in_general_band_set.Value,
                                rectangle_flux_2 = rectangle_flux_1; //Нужно, если single_rectangle рано скажет true.
                            /* Теперь нужно: 
                             * Вырезать собственно источник
                             * Если объекта два, вырезать второй и вычислить из первой и второй высоты высоту источника через весь его диапазон.
                             * В противном случае сосчитать высоту так же, как сосчитана высота всей ступеньки. */
                            if (rectangle_drowing)
                            {
                                // The first step is drawn before the second one is sought. A
                                // drawing problem raises the flag and adds its messages plus an
                                // empty separator line, but the calibration continues.
                                Rectangle_drowing(source, way_to_pictures_directory, out drowing_has_problems, out method_log);
                                if (drowing_has_problems)
                                {
                                    there_are_problems = true;
                                    log.AddRange(method_log);
                                    log.Add("");
                                }
                            }
                            // With two steps, the second one goes through the same cache lookup,
                            // hour lookup, window cut and height computation as the first.
                            if (!single_rectangle)
                            {
                                for (int i = 0; i < rectangles.Count; i++)
                                {
                                    if (rectangles[i].general_file_name == Second_rectangle_workpiece.file_name
                                        && Math.Abs(rectangles[i].culmination_moment_number_in_full_record
                                        - Second_rectangle_workpiece.center_point_in_file) / sec_in_one_point < 5) //5 - какая-то заведомо слишком широкая разница, 
                                    //чтобы различные источники записались одинаково.
                                    {
                                        rectangle2 = rectangles[i];
                                        break;
                                    }
                                }
                                // The window for the second step uses the same half-width, centred
                                // on the second workpiece's point.
                                if (rectangle2 == null)
                                {
                                    int first_bound_of_window_2 = Second_rectangle_workpiece.center_point_in_file - half_window_width, //Зона поиска будет такая же, как для первой ступеньки.
                                    second_bound_of_window_2 = Second_rectangle_workpiece.center_point_in_file + half_window_width;
                                    // When both steps lie in one file, this lookup returns the
                                    // same hour object already used for the first step.
                                    Current_hour current_hour = null;
                                    for (int i = 0; i < current_hours.Count; i++)
                                    {
                                        if (Second_rectangle_workpiece.way_to_file == current_hours[i].way)
                                        {
                                            current_hour = current_hours[i];
                                            break;
                                        }
                                    }
                                    if (current_hour == null)
                                    {
                                        current_hour = new Current_hour(Second_rectangle_workpiece.way_to_file);
                                        current_hours.Add(current_hour);
                                    }
                                    if (!current_hour.input_is_correct)
                                    {
                                        there_are_problems = true;
                                        log.Add("При попытке считать данные наблюдений из файла " + Second_rectangle_workpiece.way_to_file + " произошла ошибка:");
                                        string[] log_1 = current_hour.Log_clone();
                                        foreach (string s in log_1)
                                            log.Add(s);
                                        return;
                                    }
                                    // For the second step, reading problems are logged here, but
                                    // there_are_problems is left as it is.
                                    if (current_hour.there_are_problems)
                                    {
                                        log.Add("При попытке считать данные наблюдений из файла " + Second_rectangle_workpiece.way_to_file + " возникли проблемы:");
                                        string[] log_1 = current_hour.Log_clone();
                                        foreach (string s in log_1)
                                            log.Add(s);
                                    }
                                    // The same checks apply as for the first search: exactly one
                                    // cut step, otherwise the method ends.
                                    List<Scintillating_source> Rectangle_search_2 = current_hour.Rectangle_search(first_bound_of_window_2, second_bound_of_window_2,
                                        band.modul_number, band.beam_number, band.band_number, out iis_succesfully_complited, out mistake_message);
                                    if (!iis_succesfully_complited)
                                    {
                                        there_are_problems = true;
                                        log.Add("При попытке найти в фале " + current_hour.name + "ступеньку с центром в точке " +
                                            Second_rectangle_workpiece.center_point_in_file + " произошла ошибка:");
                                        log.Add(mistake_message);
                                        return;
                                    }
                                    if (Rectangle_search_2.Count == 0)
                                    {
                                        there_are_problems = true;
                                        log.Add("При попытке найти в фале " + current_hour.name + "ступеньку с центром в точке " +
                                            Second_rectangle_workpiece.center_point_in_file + " произошла неизвестная ошибка.");
                                        return;
                                    }
                                    if (Rectangle_search_2.Count > 1)
                                    {
                                        there_are_problems = true;
                                        log.Add("При попытке найти в фале " + current_hour.name + "ступеньку с центром в точке " +
                                            Second_rectangle_workpiece.center_point_in_file + " произошла ошибка:");
                                        log.Add("Вырезано больше одной ступеньки. Похоже, метод работает неправильно.");
                                        return;
                                    }
                                    rectangle2 = Rectangle_search_2[0];
                                    // The second step is cached in the caller's list just like the
                                    // first.
                                    rectangles.Add(rectangle2);
                                }

                                // If the second step's height fails, the method ends before any
                                // per-band slot is written. The first step stays cached in
                                // rectangles.
                                rectangle2.Count_rectangle_height_ADC(out iis_succesfully_complited, out method_log);
                                if (!iis_succesfully_complited)
                                {
                                    there_are_problems = true;
                                    mistake_message = "При попытке определить высоту в АЦП ступеньки с центром в точке " +
                                        Second_rectangle_workpiece.center_point_in_file + ", вырезанной из файла " +
                                        Second_rectangle_workpiece.file_name + ", произошла ошибка:";
                                    log.Add(mistake_message);
                                    log.AddRange(method_log);
                                    return;
                                }
                                // Second kelvin-per-ADC factor, computed the same way from the
                                // second step's height.
                                rectangle_flux_2 = BSA_parameters.T_rectangle / rectangle2.Flux_ADC_in_general_band_set.Value;
                                // Linear interpolation in time between the two factors, with the
                                // coefficient (observation − first step) / (second step − first
                                // step). The times are those of the cut step objects, not the
                                // workpiece centre times used for the choice. Example: factors 2
                                // and 4, first step at 0 s, observation at 250 s, second step at
                                // 1000 s give a coefficient of 0.25 and a factor of 2.5.
                                double delta_datetime_1 = (rectangle2.observation_datetime_msk
                                    - source.observation_datetime_msk).TotalSeconds,
                                    delta_datetime_2 = (observation_datetime_msk - source.observation_datetime_msk).TotalSeconds,
                                    time_interpolating_coefficient = delta_datetime_2 / delta_datetime_1;
                                // Only rectangle_flux_1 is read by the kelvin lines below, so the
                                // interpolated value replaces the first step's factor in place.
                                rectangle_flux_1 = rectangle_flux_1 + (rectangle_flux_2
                                    - rectangle_flux_1) * time_interpolating_coefficient;
                                if (rectangle_drowing)
                                {
                                    // The second step is drawn only after its factor is in, so a
                                    // drawing problem never blocks the interpolation.
                                    Rectangle_drowing(rectangle2, way_to_pictures_directory, out drowing_has_problems, out method_log);
                                    if (drowing_has_problems)
                                    {
                                        there_are_problems = true;
                                        log.AddRange(method_log);
                                        log.Add("");
                                    }
                                }
                            }
                            /* Рассчитаем в процессе на каждом шаге свои значения flux_ADC_in_general_band_set, sigma_ADC... и т.д. для источника (прямую
                            формулу выводить необязательно, т.к. и так хватает констант, параметризующих пропорциональность между ADC и KELVIN и
                            между KELVIN и JAN)*/
                            if (flux_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count] == null)
                            {
                                // If the source was cut from this band alone, its own
                                // general-band-set values already belong to this band. Otherwise
                                // it is cut again with only this band. A stored ADC value skips
                                // both branches, so only the step factor is recomputed.
                                if (general_band_set.Count == 1 && general_band_set[0] == band)
                                {
                                    // The messages of this call follow those gathered above,
                                    // after the context line.
                                    Count_flux_ADC_and_sigma(General_or_add_band_set.general_band_set, out iis_succesfully_complited, out method_log);
                                    // On failure, both the ADC slot and the kelvin slot are marked
                                    // failed, so both record the outcome of this attempt.
                                    if (!iis_succesfully_complited)
                                    {
                                        there_are_problems = true;

                                        log.Add($"При попытке определить высоту источника в АЦП произошла ошибка:");
                                        log.AddRange(method_log);
                                        flux_ADC_per_band_is_failed(index_of_rectangle_band_in_General_BSA_band_max_count);
                                        flux_KELVIN_per_band_is_failed(index_of_rectangle_band_in_General_BSA_band_max_count);
                                        return;
                                    }
                                    // The ADC flux and the sigmas at the left zero, the right zero
                                    // and the culmination point are copied into this band's slot.
                                    // The kelvin lines below read them from there.
                                    flux_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = flux_ADC_in_general_band_set;
                                    sigma_in_left_zero_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = sigma_ADC_in_left_zero_in_general_band_set;
                                    sigma_in_right_zero_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = sigma_ADC_in_right_zero_in_general_band_set;
                                    sigma_in_center_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = sigma_ADC_in_culmination_point_in_general_band_set;
                                }
                                else
                                {
                                    // A separate source object is cut from the same general file.
                                    // It uses the shared hours, the same culmination point, a
                                    // one-band list, no second band set, Svertka_regime.none and
                                    // the same median-filter flag, so its general-band-set values
                                    // refer to this band only.
                                    FileInfo general_file = new FileInfo(general_file_way);
                                    List<BSA_parameters.BSA3_band> BSA_band_set = new List<BSA_parameters.BSA3_band>(1);
                                    BSA_band_set.Add(band);
                                    Scintillating_source cutted_source = new Scintillating_source(general_file, current_hours,
                                        culmination_moment_number_in_full_record, BSA_band_set, null, Svertka_regime.none, median_filter_was_applied);
                                    // If the cut fails, the cut object's log goes after a header
                                    // naming the band. Both slots are marked failed before
                                    // returning.
                                    if (!cutted_source.Source_is_cutted_from_general_band_set)
                                    {
                                        there_are_problems = true;
                                        string[] cutted_source_log = cutted_source.Log_clone;
                                        log.Add("При попытке вырезать источник из полосы со следующими параметрами: ");
                                        log.Add(band.inscription);
                                        log.Add("произошла ошибка:");
                                        foreach (string s in cutted_source_log)
                                            log.Add(s);
                                        flux_ADC_per_band_is_failed(index_of_rectangle_band_in_General_BSA_band_max_count);
                                        flux_KELVIN_per_band_is_failed(index_of_rectangle_band_in_General_BSA_band_max_count);
                                        return;
                                    }
                                    // The three context lines come ahead of the method's own
                                    // messages, after those gathered above.
                                    cutted_source.Count_flux_ADC_and_sigma(General_or_add_band_set.general_band_set,
                                        out iis_succesfully_complited, out method_log);
                                    // A failed ADC computation on the cut object also marks both
                                    // slots failed. Its messages follow the three context lines.
                                    if (!iis_succesfully_complited)
                                    {
                                        there_are_problems = true;
                                        log.Add($"При попытке вычислить поток источника в АЦП в полосе со следующими параметрами: ");
                                        log.Add(band.inscription);
                                        log.Add("произошла ошибка:");
                                        log.AddRange(method_log);
                                        flux_ADC_per_band_is_failed(index_of_rectangle_band_in_General_BSA_band_max_count);
                                        flux_KELVIN_per_band_is_failed(index_of_rectangle_band_in_General_BSA_band_max_count);
                                        return;
                                    }
                                    // The cut object's values fill the slot the same way as in the
                                    // single-band branch above.
                                    flux_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = cutted_source.Flux_ADC_in_general_band_set;
                                    sigma_in_left_zero_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = cutted_source.Sigma_ADC_in_left_zero_in_general_band_set;
                                    sigma_in_right_zero_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = cutted_source.Sigma_ADC_in_right_zero_in_general_band_set;
                                    sigma_in_center_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                        = cutted_source.Sigma_ADC_in_culmination_point_in_general_band_set;
                                }
                            }

                            // Kelvin flux and sigmas are the ADC values times the step factor. For
                            // example, 30 ADC × 2.5 kelvin per ADC gives 75. A non-null value here
                            // also makes later calls return at the early check above.
                            flux_KELVIN_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                = flux_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                * rectangle_flux_1;
                            sigma_in_left_zero_KELVIN_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                = sigma_in_left_zero_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                * rectangle_flux_1;
                            sigma_in_right_zero_KELVIN_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                = sigma_in_right_zero_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                * rectangle_flux_1;
                            sigma_in_center_KELVIN_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                = sigma_in_center_ADC_per_band[index_of_rectangle_band_in_General_BSA_band_max_count]
                                * rectangle_flux_1;
                        }
                    }
                }
            }

            /// <summary>
            /// Вычисляет поток источника в Янских в заданной полосе.
            /// </summary>
            /// <param name="current_hours">Считывания и (если осуществлял) парсинг текущего часа, из которого вырезается объект.</param>
            /// <param name="band">Полоса, в которой вычислять поток. Рекомендуется передавать извне,
            /// чтобы можно было передать объект из General_BSA_band_max_count (полосы, в которых объект входит полностью, то есть)
            /// и вычислять потом дисперсию и поток на объекте в этих полосах.</param>
            /// <param name="Jan_in_ADC">Число Янских, которым соответствует разница в 1 АЦП в этой полосе.</param>
            /// <param name="input_is_correct">Была ли ошибка, из-за которой остальную часть работы метода завершать не имеет смысла
            /// (на результаты частичной работы все равно можно будет посмотреть с помощью log, которая выводится всегда).</param>
            /// <param name="log">Всегда выводится.</param>
            internal void Calibration_by_sources(List<Current_hour> current_hours, BSA_parameters.BSA3_band band, double Jan_in_ADC,
                out bool input_is_correct, out List<string> log)
            {
                // Both outputs are set first, so each early return leaves a defined state.
                input_is_correct = true;
                log = new List<string>();
                // Same guards as the step calibration, in the same order: the summed band first,
                // then a band with module number zero.
                if (band.band_number == BSA_parameters.band_quantity_in_one_beam + 1)
                {
                    input_is_correct = false;
                    log.Add($"Нельзя откалибровать 'суммарную' (т.е. {BSA_parameters.band_quantity_in_one_beam + 1}-ю для коротких данных и " +
                        $"{(BSA_parameters.band_quantity_in_long_data + 1)}-ю для длинных) полосу. " +
                        $"Вызывайте метод отдельно для каждой полосы.");
                }
                else if (band.modul_number == 0)
                {
                    input_is_correct = false;
                    log.Add("Методу передана несформированная полоса.");
                }
                else
                {
                    // The band's slot in general_band_set_sum_as_set addresses the ADC, jansky and
                    // sigma arrays alike. The first equal entry wins.
                    int index_of_correct_band_in_General_BSA_band_max_count = -1;
                    for (int i = 0; i < general_band_set_sum_as_set.Count; i++)
                        if (general_band_set_sum_as_set[i] == band)
                        {
                            index_of_correct_band_in_General_BSA_band_max_count = i;
                            break;
                        }
                    if (index_of_correct_band_in_General_BSA_band_max_count < 0)
                    {
                        input_is_correct = false;
                        log.Add("Невозможно осуществить калибровку в следующей полосе:");
                        log.Add(band.inscription);
                        log.Add("т.к. источник не был вырезан из этой полосы.");
                    }
                    else
                    {
                        // The ADC values are computed only when the slot is still null, so a value
                        // stored by an earlier call is reused as it is.
                        if (flux_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count] == null)
                        {
                            //Если вырезано ровно одно окно (более вероятный случай), то потоки, вычисленные далее — это и есть потоки в полосе на этом окне. Если больше - нет.
                            if (general_band_set.Count == 1 && general_band_set[0] == band)
                            {
                                // The method's log is replaced by the list this call returns.
                                // Nothing had been logged before on this path, so no messages are
                                // lost, and on failure the header is inserted at the front.
                                Count_flux_ADC_and_sigma(General_or_add_band_set.general_band_set, out input_is_correct, out log);
                                if (!input_is_correct)
                                {
                                    input_is_correct = false;

                                    log.Insert(0, $"При попытке определить высоту источника в АЦП произошла ошибка:");
                                    flux_ADC_per_band_is_failed(index_of_correct_band_in_General_BSA_band_max_count);
                                    flux_KELVIN_per_band_is_failed(index_of_correct_band_in_General_BSA_band_max_count);
                                    return;
                                }
                                flux_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = flux_ADC_in_general_band_set;
                                sigma_in_left_zero_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = sigma_ADC_in_left_zero_in_general_band_set;
                                sigma_in_right_zero_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = sigma_ADC_in_right_zero_in_general_band_set;
                                sigma_in_center_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = sigma_ADC_in_culmination_point_in_general_band_set;
                            }
                            else
                            {
                                // Cut again with only this band, using the same arguments as in
                                // the step calibration, so the resulting values refer to this band
                                // alone.
                                FileInfo general_file = new FileInfo(general_file_way);
                                List<BSA_parameters.BSA3_band> BSA_band_set = new List<BSA_parameters.BSA3_band>(1);
                                BSA_band_set.Add(band);
                                Scintillating_source cutted_source = new Scintillating_source(general_file, current_hours,
                                    culmination_moment_number_in_full_record, BSA_band_set, null, Svertka_regime.none, median_filter_was_applied);
                                // On a failed cut, the ADC slot and the jansky slot are marked
                                // failed and the cut object's log follows a header naming the
                                // band.
                                if (!cutted_source.Source_is_cutted_from_general_band_set)
                                {
                                    input_is_correct = false;
                                    string[] cutted_source_log = cutted_source.Log_clone;
                                    log.Add("При попытке вырезать источник из полосы со следующими параметрами: ");
                                    log.Add(band.inscription);
                                    log.Add("произошла ошибка:");
                                    foreach (string s in cutted_source_log)
                                        log.Add(s);
                                    flux_ADC_per_band_is_failed(index_of_correct_band_in_General_BSA_band_max_count);
                                    flux_JAN_per_band_is_failed(index_of_correct_band_in_General_BSA_band_max_count);
                                    return;
                                }
                                // The log is again replaced by the returned list. On failure, the
                                // three context lines are inserted at indexes 0 to 2 so they come
                                // before the method's own messages.
                                cutted_source.Count_flux_ADC_and_sigma(General_or_add_band_set.general_band_set, out input_is_correct, out log);
                                if (!input_is_correct)
                                {
                                    log.Insert(0, $"При попытке вычислить поток источника в АЦП в полосе со следующими параметрами: ");
                                    log.Insert(1, band.inscription);
                                    log.Insert(2, "произошла ошибка:");
                                    flux_ADC_per_band_is_failed(index_of_correct_band_in_General_BSA_band_max_count);
                                    flux_JAN_per_band_is_failed(index_of_correct_band_in_General_BSA_band_max_count);
                                    return;
                                }
                                // The cut object's flux and sigmas are copied into this band's
                                // slot, for use by the jansky lines below.
                                flux_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = cutted_source.Flux_ADC_in_general_band_set;
                                sigma_in_left_zero_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = cutted_source.Sigma_ADC_in_left_zero_in_general_band_set;
                                sigma_in_right_zero_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = cutted_source.Sigma_ADC_in_right_zero_in_general_band_set;
                                sigma_in_center_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                                    = cutted_source.Sigma_ADC_in_culmination_point_in_general_band_set;
                            }
                        }

                        // The correction depends on delta_current_year_sec and the band number. It
                        // is applied every time, even when the ADC values came from the cache.
                        double correction = Band_calibration_by_sources
                .Correction_for_this_source(delta_current_year_sec, band.band_number);

                        // Jansky flux is the ADC flux times Jan_in_ADC divided by the correction.
                        // For example, 30 ADC × 0.5 / 1.2 gives 12.5. The three sigmas are scaled
                        // by the same factor.
                        flux_JAN_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                            = flux_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count] * Jan_in_ADC
                            / correction;
                        sigma_in_left_zero_JAN_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                            = sigma_in_left_zero_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                            * Jan_in_ADC / correction;
                        sigma_in_right_zero_JAN_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                            = sigma_in_right_zero_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                            * Jan_in_ADC / correction;
                        sigma_in_center_JAN_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                            = sigma_in_center_ADC_per_band[index_of_correct_band_in_General_BSA_band_max_count]
                            * Jan_in_ADC / correction;
                    }
                }
            }

            #region Заготовка источника

            /// <summary>
            /// Заготовка радиоисточника: имя, координаты и поток. Создается в том числе из строчки каталога.
            /// </summary>
            internal partial struct Source_workpiece
            {
                /// <summary>
                /// Часы прямого восхождения.
                /// </summary>
                private double a_h;

                /// <summary>
                /// Минуты прямого восхождения.
                /// </summary>
                private double a_m;

                /// <summary>
                /// Секунды прямого восхождения.
                /// </summary>
                private double a_s;

                /// <summary>
                /// Градусы склонения.
                /// </summary>
                private double d_degree;

                /// <summary>
                /// Минуты склонения.
                /// </summary>
                private double d_m;

                /// <summary>
                /// Секунды склонения.
                /// </summary>
                private double d_s;

                /// <summary>
                /// Номер среза памяти прибора по секунде, в которою радиоисточник оказывается в центре СН по склонению.
                /// </summary>
                internal readonly int culmination_point;

                /// <summary>
                /// Номер регистратора.
                /// </summary>
                internal readonly int registrator_number;

                /// <summary>
                /// Номер модуля.
                /// </summary>
                internal readonly int modul_number;

                /// <summary>
                /// В настоящее время не используется и может содержать любое число.
                /// </summary>
                internal readonly int general_beam_number;

                /// <summary>
                /// Номер первой полосы в общем луче. 
                /// В настоящее время не используется и может содержать любое число.
                /// </summary>
                internal readonly int first_band_number_general_beam;

                /// <summary>
                /// Номер последней полосы в общем луче. 
                /// В настоящее время не используется и может содержать любое число.
                /// </summary>
                internal readonly int last_band_number_general_beam;

                /// <summary>
                /// Номер доп. луча.
                /// В настоящее время не используется и может содержать любое число.
                /// </summary>
                internal readonly int? add_beam_number;

                /// <summary>
                /// Номер первой полосы доп. луча.
                /// В настоящее время не используется и может содержать любое число.
                /// </summary>
                internal readonly int? first_band_number_add_beam;

                /// <summary>
                /// Номер последней полосы доп. луча.
                /// В настоящее время не используется и может содержать любое число.
                /// </summary>
                internal readonly int? last_band_number_add_beam;

                /// <summary>
                /// Поток радиоисточника.
                /// </summary>
                internal double flux;

                /// <summary>
                /// Имя источника.
                /// </summary>
                private string name;

                /// <summary>
                /// Если какие-то величины parsились с ошибками, сюда записывается их точное значение.
                /// </summary>
                internal readonly string mistake_information;

                /// <summary>
                /// Была ли корректно распаршена строчка.
                /// </summary>
                private bool workpiece_is_sucesfully_maked;

                /// <summary>
                /// Создает Source_workpiece "твердый источник" из строчки.
                /// </summary>
                /// <param name="s">строчка соответствующая одному из основных радиоинтерферометрических источников radiosourse</param>
                internal Source_workpiece(string s)
                {
                    // This constructor does not chain to this(), so every field is assigned first.
                    // A failed parse later on then leaves zeros, nulls and empty strings instead
                    // of unset fields.
                    flux = 0;
                    culmination_point = 0;
                    registrator_number = 0;
                    modul_number = 0;
                    general_beam_number = 0;
                    first_band_number_general_beam = 0;
                    last_band_number_general_beam = 0;
                    add_beam_number = null;
                    first_band_number_add_beam = null;
                    last_band_number_add_beam = null;
                    mistake_information = "";
                    a_h = 0; a_m = 0; a_s = 0; d_degree = 0; d_m = 0; d_s = 0;
                    name = "";
                    workpiece_is_sucesfully_maked = true; //Будет закидано всеми возможными ошибками.
                    // Splitting on spaces and tabs with empty entries removed treats runs of
                    // whitespace as one separator. Tokens are read as a name, three
                    // right-ascension parts, three declination parts and an optional flux.
                    char[] delimiters = new char[] { ' ', '\t' };

                    string[] separating_s = s.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        // Coordinates are parsed with the current culture. A missing token raises
                        // IndexOutOfRangeException and a bad number FormatException; both are
                        // caught and clear the flag, keeping the values parsed before the failure.
                        // Example: "X 1 2" gives name X, a_h 1, a_m 2, the rest 0 and the flag
                        // false.
                        name = separating_s[0];
                        a_h = double.Parse(separating_s[1]);
                        a_m = double.Parse(separating_s[2]);
                        a_s = double.Parse(separating_s[3]);
                        d_degree = double.Parse(separating_s[4]);
                        d_m = double.Parse(separating_s[5]);
                        d_s = double.Parse(separating_s[6]);
                    }
                    catch
                    {
                        workpiece_is_sucesfully_maked = false;
                    }
                    // With seven tokens or fewer there is no flux and flux stays 0. This check
                    // also runs after a failed coordinate parse.
                    if (separating_s.Length < 8)
                    {
                        return;
                    }
                    // A culture created with useUserOverride false gives a writable
                    // NumberFormatInfo, so the decimal separator can be changed. A comma is tried
                    // first, then a dot.
                    NumberFormatInfo numberFormatInfo = new CultureInfo("en-US", false).NumberFormat;
                    numberFormatInfo.NumberDecimalSeparator = ",";
                    try
                    {
                        flux = double.Parse(separating_s[7], numberFormatInfo);
                    }
                    catch
                    {
                        // If the dot attempt also fails, flux stays 0. A flux error changes
                        // neither the flag nor mistake_information.
                        numberFormatInfo.NumberDecimalSeparator = ".";
                        try
                        {
                            flux = double.Parse(separating_s[7], numberFormatInfo);
                        }
                        catch { return; }
                    }
                }

                /// <summary>
                /// Создает Source_workpiece "твердый источник" из строчки и потока.
                /// </summary>
                /// <param name="s">Строчка соответствующая одному из основных радиоинтерферометрических источников radiosourse</param>
                /// <param name="flux_in">Поток в Янских соответствующий источнику</param>
                internal Source_workpiece(string s, double flux_in) : this(s)
                {
                    // Runs after the string constructor has finished, so the given flux replaces
                    // any parsed one, including the 0 left by a missing flux token.
                    flux = flux_in;
                }

                /// <summary>
                /// Создает Source_workpiece "твердый источник" из имени и координат.
                /// </summary>
                internal Source_workpiece(string name_in, double a_h_in, double a_m_in, double a_s_in,
                    double d_degree_in, double d_m_in, double d_s_in) : this()
                {
                    // this() has already zeroed every field, and the assignments restore the same
                    // defaults around the given name and coordinates. Nothing is parsed here, so
                    // the flag is simply true.
                    mistake_information = "";
                    workpiece_is_sucesfully_maked = true;
                    name = name_in;
                    flux = 0;
                    culmination_point = 0;
                    registrator_number = 0;
                    modul_number = 0;
                    general_beam_number = 0;
                    first_band_number_general_beam = 0;
                    last_band_number_general_beam = 0;
                    add_beam_number = null;
                    first_band_number_add_beam = null;
                    last_band_number_add_beam = null;
                    a_h = a_h_in;
                    a_m = a_m_in;
                    a_s = a_s_in;
                    d_degree = d_degree_in;
                    d_m = d_m_in;
                    d_s = d_s_in;
                }

                /// <summary>
                /// Создает Source_workpiece "твердый источник" из имени, координат и потока.
                /// </summary>
                /// <param name="flux_in">Поток в Янских соответствующий источнику</param>
                internal Source_workpiece(string name_in, double a_h_in, double a_m_in, double a_s_in,
                    double d_degree_in, double d_m_in, double d_s_in, double flux_in) : this()
                {
                    // Same as the coordinate constructor above, except that the flux comes from
                    // flux_in instead of staying 0.
                    mistake_information = "";
                    workpiece_is_sucesfully_maked = true;
                    name = name_in;
                    flux = flux_in;
                    culmination_point = 0;
                    registrator_number = 0;
                    modul_number = 0;
                    general_beam_number = 0;
                    first_band_number_general_beam = 0;
                    last_band_number_general_beam = 0;
                    add_beam_number = null;
                    first_band_number_add_beam = null;
                    last_band_number_add_beam = null;
                    a_h = a_h_in;
                    a_m = a_m_in;
                    a_s = a_s_in;
                    d_degree = d_degree_in;
                    d_m = d_m_in;
                    d_s = d_s_in;
                }
            }

            #endregion
        }

    }
}
