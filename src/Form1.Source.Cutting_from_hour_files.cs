/*
 * Cuts a window of samples around one point of an hour-long binary record, summing the float
 * samples of every general_band_set entry into one amplitude series and, separately, those of
 * add_band_set into a second series. When the window runs past the start or end of the hour, the
 * neighbouring hour file is looked up in current_hours, then in the same directory, then under
 * BSA_parameters.Way_from_standart_way. It is checked for point duration, active modules and band
 * count, and its samples are spliced on. Each series is shifted to be non-negative and, unless the
 * Svertka regime is none, is filtered and passed to Data_processing.Svertka to find the
 * culmination index, around which a narrower record is copied out. Outputs, problem flags and log
 * lines go to fields of the enclosing Source, and the culmination point is turned into observed
 * coordinates through Astrometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        public partial class Source
        {
            /// <summary>
            /// Reads from general_hour's file and possibly one neighbouring hour, and writes only
            /// to fields of this Source; nothing is returned. point_number_in is a 1-based point
            /// number in general_hour, since the window start is clamped to 1. current_hours is
            /// both searched for already-read neighbours and appended to. delta_current_year_sec is
            /// an angle in arc seconds, used through its cosine to scale the expected source
            /// length. Several failure paths return early after setting the problem flags and
            /// logging, so later fields such as initial_signal_in_general_band_set keep whatever
            /// values they held before the call.
            /// </summary>
            private void Service_contructor(Current_hour general_hour, List<Current_hour> current_hours, double delta_current_year_sec, int point_number_in, Svertka_regime svertka_regime, bool median_filter_is_needed)
            {
                // Shared by every call below that reports through out parameters; each check reads
                // them right after its own call, so their earlier values never matter.
                bool success;
                // Holds the error text of the last failing Data_processing or Astrometry call, and
                // is also reused to build one log line about the reserve.
                string message;

                // Used only near the end, to get the sidereal time of the hour's start for the
                // coordinate conversion.
                DateTime start_hour = general_hour.begin_of_observation_DateTime;
                FileInfo general_hour_file_info = new FileInfo(general_hour.way);
                // Neighbouring hour files are first looked for in this same directory, and a path
                // from the standard way is tried only when it differs from it.
                string directory = general_hour_file_info.DirectoryName;

                // Arc seconds to radians: 3600 arc seconds gives PI / 180, about 0.01745 rad,
                // whose cosine is about 0.99985.
                double delta_current_year_rad = delta_current_year_sec * Math.PI / (180 * 3600);
                // Filled either directly when the window fits inside the hour, or after splicing
                // in a neighbour's samples; the later processing works only on these two arrays.
                double[] ampl_source_full_set = null, ampl_use_add_band_set_full_set = null;

                // Reserve in points kept on each side of the pure source length, so that the
                // culmination search or the final cut has data beyond the source itself.
                int reserve_for_svertka_point = 0;
                // With a Svertka regime the reserve is 1.5 times half the pure length:
                // purely_source_lenght_point 400 gives 400 / 2 = 200 and a reserve of 300 points.
                // The division is integer, so 401 gives the same 300. Without Svertka the reserve
                // is the final-cutting reserve in seconds converted to points.
                if (svertka_regime != Svertka_regime.none) reserve_for_svertka_point = (int)Math.Round(1.5 * purely_source_lenght_point / 2);
                else reserve_for_svertka_point = (int)Math.Round(lenght_reserve_for_final_cutting_sec / sec_in_one_point);

                // Half-width of the window around point_number_in; with 400 and 300 from the
                // example above it is 200 + 300 = 500 points on each side.
                int full_lenght_source_point = purely_source_lenght_point / 2 + reserve_for_svertka_point;

                // Window start before clamping; the stored points are numbered from 1.
                int lower_point_number = point_number_in - full_lenght_source_point;
                int deficit_of_reserve_lower = 0;
                // When the window starts before point 1 it is clamped to 1 and the shortfall is
                // kept: point_number_in 120 with half-width 500 gives -380, so the deficit is 380
                // and reading starts at point 1.
                if (lower_point_number < 1) { deficit_of_reserve_lower = -lower_point_number; lower_point_number = 1; }

                // Window end before clamping, counted the same way as the start.
                int upper_point_number = point_number_in + full_lenght_source_point;
                int deficit_of_reserve_upper = 0;
                // When the window ends past the last point it is clamped there: point_quantity
                // 3600, point_number_in 3400 and half-width 500 give 3900, so the deficit is 300
                // and reading stops at point 3600.
                if (upper_point_number > general_hour.point_quantity) { deficit_of_reserve_upper = upper_point_number - general_hour.point_quantity; upper_point_number = general_hour.point_quantity; }


                // Name and hour object of the preceding file, used only when the window is short
                // at its start.
                string file_name = null;
                Current_hour current_hour_in_question = null;
                // Name and hour object of the following file, used only when the window is short
                // at its end.
                string file_name_up = null;
                Current_hour current_hour_in_question_up = null;

                // Opened read-only and closed again before any neighbouring file is opened, so at
                // most one hour file is open at a time.
                FileStream fs_um = new FileStream(general_hour.way, FileMode.Open, FileAccess.Read);
                BinaryReader br_um = new BinaryReader(fs_um);

                // Each beam stores one more value per point than band_quantity, so the byte
                // offsets below are counted in band_quantity + 1 values of 4 bytes each.
                int band_quantity_in_record = general_hour.band_quantity + 1;
                // Bytes per time point over all modules, beams and bands: with 2 modules, 8 beams
                // per module and 7 values per beam this is 2 * 8 * 7 * 4 = 448 bytes. Consecutive
                // samples of one channel are exactly this far apart.
                int bytes_in_one_band_set = general_hour.modul_quantity * BSA_parameters.beam_quantity_in_one_modul * band_quantity_in_record * 4;


                // One element per point of the clamped window, all starting at zero, so the loop
                // below can add the samples of every entry into the same slot.
                double[] ampl_source = new double[upper_point_number - lower_point_number + 1];


                //считывания сигналов из основного набора лучей
                for (int band_set_number = 0; band_set_number < general_band_set.Count; band_set_number++)
                {
                    // Module, beam and band numbers are 1-based, since the offset formula
                    // subtracts 1 from each of them.
                    int band_number_use = general_band_set[band_set_number].band_number;
                    int modul_number_use = general_band_set[band_set_number].modul_number;
                    int beam_number_use = general_band_set[band_set_number].beam_number;

                    //позиция первой точки
                    long byte_quantity_number_in_title_one_point_to_read = general_hour.byte_quantity_in_title + ((modul_number_use - 1) * BSA_parameters.beam_quantity_in_one_modul * band_quantity_in_record + (beam_number_use - 1) * band_quantity_in_record + band_number_use - 1) * 4;
                    // переходим на необходимую start_point
                    long byte_quantity_for_hour_cut_one_point_to_read = byte_quantity_number_in_title_one_point_to_read + (lower_point_number - 1) * bytes_in_one_band_set;
                    // The target is the header length plus the channel's offset inside one point
                    // plus (lower_point_number - 1) whole points. With header 1024, channel offset
                    // 40, stride 448 and lower point 3, that is 1024 + 40 + 2 * 448 = 1960 bytes.
                    br_um.BaseStream.Seek(byte_quantity_for_hour_cut_one_point_to_read, SeekOrigin.Begin);
                    // ReadSingle advances 4 bytes, and the following seek skips the remaining
                    // stride - 4 bytes, which lands on the same channel one point later.
                    for (int point_number = lower_point_number; point_number <= upper_point_number; point_number++)
                    {
                        // Samples of every entry are added into one slot, so the series is the
                        // plain sum over the set; an entry listed twice is counted twice.
                        ampl_source[point_number - lower_point_number] = ampl_source[point_number - lower_point_number] + br_um.ReadSingle();
                        br_um.BaseStream.Seek(bytes_in_one_band_set - 4, SeekOrigin.Current);
                    }
                }

                //считывания сигналов из дополнительного луча
                double[] ampl_source_add_band_set = null;
                // The additional set is optional; when it is null or empty,
                // ampl_source_add_band_set stays null and the whole additional-beam stage further
                // down is skipped.
                if (add_band_set != null && add_band_set.Count > 0)
                {
                    // Sized to the same clamped window as the main series, so both series stay
                    // aligned point by point.
                    ampl_source_add_band_set = new double[upper_point_number - lower_point_number + 1];

                    for (int i = 0; i < add_band_set.Count; i++)
                    {
                        int band_number_use = add_band_set[i].band_number;
                        int modul_number_use = add_band_set[i].modul_number;

                        //позиция первой точки
                        long byte_quantity_number_in_title_one_point_to_read = general_hour.byte_quantity_in_title + ((modul_number_use - 1) * BSA_parameters.beam_quantity_in_one_modul * band_quantity_in_record + (add_band_set[i].beam_number - 1) * band_quantity_in_record + band_number_use - 1) * 4;
                        // переходим на необходимую start_point
                        long byte_quantity_for_hour_cut_one_point_to_read = byte_quantity_number_in_title_one_point_to_read + (lower_point_number - 1) * bytes_in_one_band_set;
                        // Same offset formula as for the main set, taking the beam number straight
                        // from the list entry.
                        br_um.BaseStream.Seek(byte_quantity_for_hour_cut_one_point_to_read, SeekOrigin.Begin);

                        // Reads the same points as the main set, with the same read-then-skip
                        // stride.
                        for (int point_number = lower_point_number; point_number <= upper_point_number; point_number++)
                        {
                            ampl_source_add_band_set[point_number - lower_point_number] = ampl_source_add_band_set[point_number - lower_point_number] + br_um.ReadSingle();
                            br_um.BaseStream.Seek(bytes_in_one_band_set - 4, SeekOrigin.Current);
                        }
                    }

                }

                // The reader is closed before the stream, and both before any neighbour file is
                // opened.
                br_um.Close();
                fs_um.Close();

                // When neither side was clamped, the window is complete and the read arrays become
                // the full series directly; the local references are cleared so the later splice
                // code cannot reach them.
                if (deficit_of_reserve_lower == 0 && deficit_of_reserve_upper == 0)
                {
                    ampl_source_full_set = ampl_source;
                    ampl_source = null;
                    ampl_use_add_band_set_full_set = ampl_source_add_band_set;
                    ampl_source_add_band_set = null;
                }


                // считывания данных за предыдущий час
                if (deficit_of_reserve_lower > 0)
                {
                    //формируем имя в соответствии с форматом
                    DateTime last_hour = general_hour.begin_of_observation_DateTime;
                    // Runs only when the window was clamped at its start. The name is built from
                    // general_hour's begin_of_observation_DateTime: day, month and year minus
                    // 2000, each as two digits, then "_", the hour as two digits, "_N",
                    // registrator_number and "_00.pnt".
                    file_name = last_hour.Day.ToString("d2") + last_hour.Month.ToString("d2") + (last_hour.Year - 2000).ToString("d2") + "_" + last_hour.Hour.ToString("d2") + "_" + "N" + registrator_number + "_" + "00" + ".pnt";
                    // Format_change rewrites the name into general_hour's file_name_type and
                    // reports through source_is_cutted_from_general_band_set, so that field holds
                    // the result of the name check until the processing further down sets it
                    // again.
                    file_name = Current_hour.Format_change(file_name, general_hour.file_name_type, out source_is_cutted_from_general_band_set);

                    // проверка формата имени файла
                    if (source_is_cutted_from_general_band_set == false)
                    {
                        // An unknown name format marks both sets as failed and returns before any
                        // output signal is assigned.
                        there_are_problems_in_general_band_set = true;
                        source_is_cutted_from_add_band_set = false;
                        there_are_problems_in_add_band_set = true;
                        log.Add("Имя файла " + general_file_name + " не принадлежит к стандартным форматам");
                        return;
                    }

                    // на случай когда отстутсвует часть под средних океанов для поиска по шаблону
                    left_file_name = file_name;

                    // поиск в списке 
                    for (int i = 0; i < current_hours.Count; i++)
                        if (current_hours[i] != null && current_hours[i].input_is_correct == true)
                            if (current_hours[i].name == file_name) { current_hour_in_question = current_hours[i]; break; }

                    // если не обнаружено, создаем и проверяем 
                    if (current_hour_in_question == null) current_hour_in_question = new Current_hour(directory + "\\" + file_name);


                    // Reached with a cached hour from current_hours or with a freshly created one;
                    // only the fresh one can have input_is_correct false, because the cache search
                    // accepts only correct entries.
                    if (current_hour_in_question.input_is_correct == false)
                    // если у него некорректный ввод, то это только если мы рассматриваем чистку по шаблону
                    {
                        // Only when the standard way is enabled is a second directory, derived
                        // from the hour's time, tried.
                        if (Settings.standart_way_is_used)
                        {
                            //проверяем, нет ли этого часа по стандартному пути
                            string dir_full_path_from_standart_way;
                            string error_inscription;
                            // Builds a directory from Settings.standart_way for this time; success
                            // and error_inscription report whether a path could be formed.
                            dir_full_path_from_standart_way = BSA_parameters.Way_from_standart_way(Settings.standart_way, delta_current_year_sec, last_hour, out success, out error_inscription);

                            // A failure to form the path is only logged; the check below still
                            // decides whether to give up.
                            if (success == false)
                            {
                                log.Add("При попытке сформировать путь по шаблону на " + last_hour.ToLongDateString() + " произошла ошибка: ");
                                log.Add(error_inscription);
                                log.Add("");
                            }
                            else if (dir_full_path_from_standart_way != directory) current_hour_in_question = new Current_hour(dir_full_path_from_standart_way + "\\" + file_name);
                        }

                        // если не помогло:
                        if (current_hour_in_question.input_is_correct == false)
                        {
                            // Neither location gave a correct file, so both sets are marked
                            // failed, the hour's own log is appended, and the method returns with
                            // no output signals.
                            source_is_cutted_from_general_band_set = false;
                            source_is_cutted_from_add_band_set = false;

                            there_are_problems_in_general_band_set = true;
                            there_are_problems_in_add_band_set = true;

                            log.Add("Источник не помещается полностью в одном файле наблюдений и требует привлечения данных из предыдущего часа.");
                            log.Add("Не удалось правильно считать файл с предыдущим часом наблюдений.");

                            log.AddRange(current_hour_in_question.Log_clone());

                            return;
                        }
                    }

                    // если файл корректный - время записи
                    double sec_in_one_point_differ_between_current_and_additional_hour_sec = 0;
                    // Stays true unless the relative difference in point duration exceeds the
                    // allowed multiplier.
                    bool sec_in_one_point_the_same_for_current_and_additional_hour = true;

                    //набор модулей
                    bool modul_set_the_same_for_current_and_additional_band_set = false;
                    // Modules used by either set that are not active in the neighbour hour; a
                    // module shared by several entries is added once per entry.
                    List<int> module_numbers_absent = new List<int>();

                    // Always true at this point, because an incorrect hour returned in the block
                    // above.
                    if (current_hour_in_question.input_is_correct == true)
                    {
                        sec_in_one_point_differ_between_current_and_additional_hour_sec = Math.Abs(general_hour.sec_in_one_point - current_hour_in_question.sec_in_one_point);
                        // Relative difference over the smaller duration: 0.1 s and 0.1003 s differ
                        // by 0.0003 s, which is 0.003 of 0.1 s and passes a multiplier of 0.01.
                        if (sec_in_one_point_differ_between_current_and_additional_hour_sec / Math.Min(general_hour.sec_in_one_point, current_hour_in_question.sec_in_one_point) > multiplier_allowable_differ_within_sec_in_one_point_for_current_and_additional_hour_sec)
                            sec_in_one_point_the_same_for_current_and_additional_hour = false;


                        // Module numbers active in the neighbour hour, compared below against
                        // every entry of both sets.
                        int[] modul_numbers = current_hour_in_question.Modul_numbers_clone();
                        var modul_number_list = modul_numbers.ToList();


                        for (int i = 0; i < general_band_set.Count; i++)
                            if (modul_number_list.Contains(general_band_set[i].modul_number) == false) module_numbers_absent.Add(general_band_set[i].modul_number);

                        if (add_band_set != null && add_band_set.Count > 0)
                        {
                            for (int i = 0; i < add_band_set.Count; i++)
                                if (modul_number_list.Contains(add_band_set[i].modul_number) == false) module_numbers_absent.Add(add_band_set[i].modul_number);
                        }

                        // Despite its name, this flag only records whether the two hours have the
                        // same band_quantity, which keeps the same record layout and stride.
                        if (current_hour_in_question.band_quantity == general_hour.band_quantity)
                            modul_set_the_same_for_current_and_additional_band_set = true;

                    }



                    // проверка полноценности
                    if (!current_hour_in_question.input_is_correct ||
                       sec_in_one_point_the_same_for_current_and_additional_hour == false ||
                       module_numbers_absent.Count > 0 ||
                       modul_set_the_same_for_current_and_additional_band_set == false)
                    {
                        // A failed check is reported only when the missing part is longer than
                        // allowable_deficit_of_reserve_sec: 380 points of 0.1 s give 38 s.
                        // Otherwise the method continues silently with the clamped series.
                        if (deficit_of_reserve_lower * sec_in_one_point > allowable_deficit_of_reserve_sec)
                        {

                            // Marks the source as lying on the edge of the record, alongside the
                            // general problem flag.
                            there_are_problems_in_general_band_set = true;
                            source_is_on_the_edge_in_general_band_set = true;

                            log.Add("При вырезании источника " + name_B1950 + "не считаны данные за предыдуший час, в котором находятся первые " + deficit_of_reserve_lower * sec_in_one_point + "секунд записи");
                            // Reserve length in seconds: 300 points of 0.1 s are logged as 30 s.
                            message = "с учетом, что с каждой стороны от источника положено иметь " + (reserve_for_svertka_point * sec_in_one_point) + " c. запаса";
                            if (svertka_regime != Svertka_regime.none) message = message + " (для предварительной свертки).";
                            log.Add(message);
                            log.Add("Это может привести к проблемам в обработке источника");
                            log.Add("Причины, по которым данные не считаны:");

                            // Each failed check adds its own reason line under the header logged
                            // above.
                            if (current_hour_in_question.input_is_correct == false)
                            { string[] clone = current_hour_in_question.Log_clone(); foreach (string p in clone) log.Add(p); }
                            if (sec_in_one_point_the_same_for_current_and_additional_hour == false)
                            {
                                // Logs both point durations so the mismatch can be seen without
                                // opening the files.
                                log.Add("В файле " + general_file_name + " в 1 точке " + general_hour.sec_in_one_point + " с., а в файле " + file_name + " " + current_hour_in_question.sec_in_one_point + " c.");
                                log.Add("Разница составляет " + sec_in_one_point_differ_between_current_and_additional_hour_sec + " с., что превышает допустимые " + multiplier_allowable_differ_within_sec_in_one_point_for_current_and_additional_hour_sec * 100 + "% от минимального из этих двух значений");
                            }
                            if (module_numbers_absent.Count > 0)
                            {
                                int[] numbers = module_numbers_absent.ToArray();
                                // Diapason_print formats the absent module numbers into one
                                // string.
                                log.Add("В файле " + file_name + " не активны некоторые модули, в которых наблюдался источник. Список таких модулей: " + Servis.Diapason_print(numbers));
                            }
                            if (modul_set_the_same_for_current_and_additional_band_set == false)
                            {
                                // Logs both band counts when they differ.
                                log.Add("В файле " + general_file_name + " " + general_hour.band_quantity + " частотных полос, а в файле " + file_name + " - " + current_hour_in_question.band_quantity);
                            }
                            log.Add("");

                        }

                    }
                    else // если все хорошо, 
                    {

                        // Added to current_hours so a later call can find this hour by name
                        // instead of creating and checking it again.
                        current_hours.Add(current_hour_in_question);

                        // The previous hour uses the same stride, which holds because its band
                        // count was checked against general_hour's just above.
                        FileStream fs_telescope_number_down = new FileStream(current_hour_in_question.way, FileMode.Open, FileAccess.Read);
                        BinaryReader br_telescope_number_down = new BinaryReader(fs_telescope_number_down);

                        // Exactly the missing number of points, summed over all main-set entries
                        // as for the current hour.
                        double[] ampl_source_from_previous_hour = new double[deficit_of_reserve_lower];
                        double[] ampl_source_from_previous_hour_add_band_set = null;

                        //чтение из основного набора лучей
                        for (int i = 0; i < general_band_set.Count; i++)
                        {
                            int modul_number_use = general_band_set[i].modul_number;
                            int band_number_use = general_band_set[i].band_number;
                            int beam_number_use = general_band_set[i].beam_number;

                            //позиция первой точки
                            long byte_quantity_number_in_title_one_point_to_read = current_hour_in_question.byte_quantity_in_title + ((modul_number_use - 1) * BSA_parameters.beam_quantity_in_one_modul * band_quantity_in_record + (beam_number_use - 1) * band_quantity_in_record + band_number_use - 1) * 4;
                            // переходим на необходимую start_point
                            long byte_quantity_for_hour_cut_one_point_to_read = byte_quantity_number_in_title_one_point_to_read + (current_hour_in_question.point_quantity - deficit_of_reserve_lower - 1) * bytes_in_one_band_set;
                            // Starts at zero-based point point_quantity - deficit - 1 of the
                            // previous file: with point_quantity 3600 and deficit 380 the first
                            // sample read is at point 3220 counted from 1, and 380 consecutive
                            // points follow.
                            br_telescope_number_down.BaseStream.Seek(byte_quantity_for_hour_cut_one_point_to_read, SeekOrigin.Begin);
                            for (int point_number = 0; point_number < deficit_of_reserve_lower; point_number++)
                            {
                                // Accumulates across entries in the same way as the reading loop
                                // for the current hour.
                                ampl_source_from_previous_hour[point_number] = ampl_source_from_previous_hour[point_number] + br_telescope_number_down.ReadSingle();
                                br_telescope_number_down.BaseStream.Seek(bytes_in_one_band_set - 4, SeekOrigin.Current);
                            }
                        }

                        // The previous-hour part comes first and the current-hour part after it,
                        // so index 0 is the earliest point of the joined series.
                        ampl_source_full_set = new double[ampl_source.Length + ampl_source_from_previous_hour.Length];
                        Array.Copy(ampl_source_from_previous_hour, ampl_source_full_set, ampl_source_from_previous_hour.Length);
                        Array.Copy(ampl_source, 0, ampl_source_full_set, ampl_source_from_previous_hour.Length, ampl_source.Length);
                        // Clears the local references so the joined array is the only remaining
                        // series.
                        ampl_source_from_previous_hour = null;
                        ampl_source = null;


                        // чтение из дополнительного луча
                        if (add_band_set != null && add_band_set.Count > 0)
                        {
                            // The additional set is read from the same position of the previous
                            // hour as the main set.
                            ampl_source_from_previous_hour_add_band_set = new double[deficit_of_reserve_lower];

                            for (int i = 0; i < add_band_set.Count; i++)
                            {
                                int modul_number_use = add_band_set[i].modul_number;
                                int band_number_use = add_band_set[i].band_number;

                                //позиция первой точки
                                long byte_quantity_number_in_title_one_point_to_read = current_hour_in_question.byte_quantity_in_title + ((modul_number_use - 1) * BSA_parameters.beam_quantity_in_one_modul * band_quantity_in_record + (add_band_set[i].beam_number - 1) * band_quantity_in_record + band_number_use - 1) * 4;
                                // переходим на необходимую start_point
                                long byte_quantity_for_hour_cut_one_point_to_read = byte_quantity_number_in_title_one_point_to_read + (current_hour_in_question.point_quantity - deficit_of_reserve_lower - 1) * bytes_in_one_band_set;
                                br_telescope_number_down.BaseStream.Seek(byte_quantity_for_hour_cut_one_point_to_read, SeekOrigin.Begin);
                                for (int point_number = 0; point_number < deficit_of_reserve_lower; point_number++)
                                {
                                    ampl_source_from_previous_hour_add_band_set[point_number] = ampl_source_from_previous_hour_add_band_set[point_number] + br_telescope_number_down.ReadSingle();
                                    br_telescope_number_down.BaseStream.Seek(bytes_in_one_band_set - 4, SeekOrigin.Current);
                                }
                            }

                            // Joined in the same order as the main series, so both full series
                            // stay aligned.
                            ampl_use_add_band_set_full_set = new double[ampl_source_add_band_set.Length + ampl_source_from_previous_hour_add_band_set.Length];
                            Array.Copy(ampl_source_from_previous_hour_add_band_set, ampl_use_add_band_set_full_set, ampl_source_from_previous_hour_add_band_set.Length);
                            Array.Copy(ampl_source_add_band_set, 0, ampl_use_add_band_set_full_set, ampl_source_from_previous_hour_add_band_set.Length, ampl_source_add_band_set.Length);

                        }

                        // Reset because the missing points are now filled; the culmination index
                        // computed further down then equals the full half-width.
                        deficit_of_reserve_lower = 0;

                        // Closes the neighbour file before the length check below, which only
                        // reads fields of the hour object.
                        br_telescope_number_down.Close();
                        fs_telescope_number_down.Close();

                        // Real and declared lengths of the neighbour file differ; the signal is
                        // marked as glued and the log states whether a stretch was duplicated or
                        // dropped.
                        if (current_hour_in_question.there_is_disparity_of_real_and_declared_lenght)
                        {
                            there_are_problems_in_general_band_set = true;
                            source_is_glued = true;

                            string message1 = "";
                            string message2 = "";

                            // A positive difference means the file is longer than declared, a
                            // negative one that it is shorter.
                            if (current_hour_in_question.real_lenght_sec_minus_declared > 0)
                            {
                                message1 = " превышает декларированную на " + current_hour_in_question.real_lenght_sec_minus_declared + " c.";
                                message2 = " в вырезанной записи продублирован участок этой длины.";
                            }
                            else
                            {
                                message1 = " отстает от декларированной на " + Math.Abs(current_hour_in_question.real_lenght_sec_minus_declared) + " с.";
                                message2 = " из записи выпал участок этой длины. Недостающие точки замещены ближайшими к ним точками.";
                            }

                            // Logs the file name with the reason, then the effect on the cut
                            // record.
                            log.Add("Реальная длина файла " + file_name + message1);
                            log.Add("В связи с этим" + message2);
                            log.Add("");
                        }
                    }


                }



                // значит не хватает данных в правой части наблюдений, считаем
                else if (deficit_of_reserve_upper > 0)
                {
                    // формируем имя в соответствии с форматом
                    DateTime next_hour = general_hour.begin_of_observation_DateTime.AddHours(2);
                    // Runs only when the window was not clamped at its start, since this is the
                    // else branch of the previous-hour block. The name is built from
                    // begin_of_observation_DateTime plus two hours in the same format as the
                    // previous-hour name.
                    file_name_up = next_hour.Day.ToString("d2") + next_hour.Month.ToString("d2") + (next_hour.Year - 2000).ToString("d2") + "_" + next_hour.Hour.ToString("d2") + "_" + "N" + registrator_number + "_" + "00" + ".pnt";
                    // As above, the name check result goes into
                    // source_is_cutted_from_general_band_set.
                    file_name_up = Current_hour.Format_change(file_name_up, general_hour.file_name_type, out source_is_cutted_from_general_band_set);

                    // проверка формата имени файла
                    if (source_is_cutted_from_general_band_set == false)
                    {
                        // Same early exit as for the previous hour, but the log names
                        // general_hour.name.
                        there_are_problems_in_general_band_set = true;
                        there_are_problems_in_add_band_set = true;
                        source_is_cutted_from_add_band_set = false;
                        log.Add("Имя " + general_hour.name + " не принадлежит ни одному из стандартных форматов.");
                        return;
                    }

                    // поиск в списке  данных за следующий час
                    for (int i = 0; i < current_hours.Count; i++)
                        if (current_hours[i] != null && current_hours[i].input_is_correct == true)
                            if (current_hours[i].name == file_name_up) { current_hour_in_question_up = current_hours[i]; break; }

                    // если не обнаружено, создаем и проверяем 
                    if (current_hour_in_question_up == null) current_hour_in_question_up = new Current_hour(directory + "\\" + file_name_up);


                    // Same lookup order as for the previous hour: cache, same directory, then the
                    // standard way.
                    if (current_hour_in_question_up.input_is_correct == false)
                    // если у него некорректный ввод, то это только если мы рассматриваем чистку по шаблону
                    {
                        if (Settings.standart_way_is_used)
                        {
                            //проверяем, нет ли этого часа по стандартному пути
                            string dir_full_path_from_standart_way;
                            string error_inscription;
                            // The directory is formed from the following hour's time, next_hour.
                            dir_full_path_from_standart_way = BSA_parameters.Way_from_standart_way(Settings.standart_way, delta_current_year_sec, next_hour, out success, out error_inscription);

                            if (success == false)
                            {
                                log.Add("При попытке сформировать путь по шаблону на " + next_hour.ToLongDateString() + " произошла ошибка: ");
                                log.Add(error_inscription);
                                log.Add("");
                            }
                            else if (dir_full_path_from_standart_way != directory) current_hour_in_question_up = new Current_hour(dir_full_path_from_standart_way + "\\" + file_name_up);
                        }

                        // если не помогло:
                        if (current_hour_in_question_up.input_is_correct == false)
                        {
                            // No correct following hour was found: both sets fail and the method
                            // returns without output signals.
                            source_is_cutted_from_general_band_set = false;
                            source_is_cutted_from_add_band_set = false;

                            there_are_problems_in_general_band_set = true;
                            there_are_problems_in_add_band_set = true;

                            log.Add("Источник не помещается полностью в одном файле наблюдений и требует привлечения данных из следующего часа.");
                            log.Add("Не удалось правильно считать файл со следующим часом наблюдений.");

                            log.AddRange(current_hour_in_question_up.Log_clone());

                            return;
                        }
                    }

                    // если файл корректный
                    double sec_in_one_point_differ_between_current_and_additional_hour_sec = 0;
                    // Same point-duration tolerance check as for the previous hour.
                    bool sec_in_one_point_the_same_for_current_and_additional_hour = true;

                    //набор модулей
                    bool modul_set_the_same_for_current_and_additional_band_set = false;
                    // Collects modules of both sets that are not active in the following hour.
                    List<int> module_numbers_absent = new List<int>();

                    if (current_hour_in_question_up.input_is_correct == true)
                    {
                        sec_in_one_point_differ_between_current_and_additional_hour_sec = Math.Abs(general_hour.sec_in_one_point - current_hour_in_question_up.sec_in_one_point);
                        // Same relative test: the difference divided by the smaller duration must
                        // not exceed the multiplier.
                        if (sec_in_one_point_differ_between_current_and_additional_hour_sec / Math.Min(general_hour.sec_in_one_point, current_hour_in_question_up.sec_in_one_point) > multiplier_allowable_differ_within_sec_in_one_point_for_current_and_additional_hour_sec)
                            sec_in_one_point_the_same_for_current_and_additional_hour = false;

                        int[] modul_numbers = current_hour_in_question_up.Modul_numbers_clone();
                        var modul_number_list = modul_numbers.ToList();

                        for (int i = 0; i < general_band_set.Count; i++)
                            if (modul_number_list.Contains(general_band_set[i].modul_number) == false) module_numbers_absent.Add(general_band_set[i].modul_number);

                        // Here add_band_set is checked only for null; an empty list adds nothing
                        // anyway.
                        if (add_band_set != null)
                        {
                            for (int i = 0; i < add_band_set.Count; i++)
                                if (modul_number_list.Contains(add_band_set[i].modul_number) == false) module_numbers_absent.Add(add_band_set[i].modul_number);
                        }

                        // Matching band counts keep the record layout and stride the same in both
                        // files.
                        if (current_hour_in_question_up.band_quantity == general_hour.band_quantity)
                            modul_set_the_same_for_current_and_additional_band_set = true;

                    }



                    // проверка полноценности
                    if (!current_hour_in_question_up.input_is_correct ||
                       sec_in_one_point_the_same_for_current_and_additional_hour == false ||
                       module_numbers_absent.Count > 0 ||
                       modul_set_the_same_for_current_and_additional_band_set == false)
                    {
                        // As on the lower side, a failed check is reported only when the missing
                        // part exceeds the allowed deficit in seconds.
                        if (deficit_of_reserve_upper * sec_in_one_point > allowable_deficit_of_reserve_sec)
                        {

                            // Marks the main set as having a problem and the source as lying on
                            // the edge of the record.
                            there_are_problems_in_general_band_set = true;
                            source_is_on_the_edge_in_general_band_set = true;

                            log.Add("При вырезании источника " + name_B1950 + "не считаны данные за следующий час, в котором находятся первые " + deficit_of_reserve_upper * sec_in_one_point + "секунд записи");
                            // The reserve in seconds is the same value as in the previous-hour
                            // message.
                            message = "с учетом, что с каждой стороны от источника положено иметь " + (reserve_for_svertka_point * sec_in_one_point) + " c. запаса";
                            if (svertka_regime != Svertka_regime.none) message = message + " (для предварительной свертки).";
                            log.Add(message);
                            log.Add("Это может привести к проблемам в обработке источника");
                            log.Add("Причины, по которым данные не считаны:");

                            // Copies the following hour's own log lines as the reasons.
                            if (current_hour_in_question_up.input_is_correct == false)
                            { string[] clone = current_hour_in_question_up.Log_clone(); foreach (string p in clone) log.Add(p); }
                            if (sec_in_one_point_the_same_for_current_and_additional_hour == false)
                            {
                                log.Add("В файле " + general_file_name + " в 1 точке " + general_hour.sec_in_one_point + " с., а в файле " + file_name_up + " " + current_hour_in_question_up.sec_in_one_point + " c.");
                                log.Add("Разница составляет " + sec_in_one_point_differ_between_current_and_additional_hour_sec + " с., что превышает допустимые " + multiplier_allowable_differ_within_sec_in_one_point_for_current_and_additional_hour_sec * 100 + "% от минимального из этих двух значений");
                            }
                            if (module_numbers_absent.Count > 0)
                            {
                                int[] numbers = module_numbers_absent.ToArray();
                                log.Add("В файле " + file_name_up + " не активны некоторые модули, в которых наблюдался источник. Список таких модулей: " + Servis.Diapason_print(numbers));
                            }
                            if (modul_set_the_same_for_current_and_additional_band_set == false)
                            {
                                log.Add("В файле " + general_file_name + " " + general_hour.band_quantity + " частотных полос, а в файле " + file_name_up + " - " + current_hour_in_question_up.band_quantity);
                            }
                            log.Add("");

                        }

                    }
                    else // если все хорошо, 
                    {

                        // Cached for later calls, as with the previous hour.
                        current_hours.Add(current_hour_in_question_up);

                        // The following hour is read with the same stride as general_hour, since
                        // its band count has been checked.
                        FileStream fs_telescope_number_up = new FileStream(current_hour_in_question_up.way, FileMode.Open, FileAccess.Read);
                        BinaryReader br_telescope_number_up = new BinaryReader(fs_telescope_number_up);

                        // Exactly the missing points at the end of the window.
                        double[] ampl_source_from_next_hour = new double[deficit_of_reserve_upper];
                        double[] ampl_source_from_next_hour_add_band_set = null;

                        //чтение из основного набора лучей
                        for (int band_set_number = 0; band_set_number < general_band_set.Count; band_set_number++)
                        {
                            int band_number_use = general_band_set[band_set_number].band_number;
                            int modul_number_use = general_band_set[band_set_number].modul_number;
                            int beam_number_use = general_band_set[band_set_number].beam_number;

                            //позиция первой точки
                            long byte_quantity_number_in_title_one_point_to_read = current_hour_in_question_up.byte_quantity_in_title + ((modul_number_use - 1) * BSA_parameters.beam_quantity_in_one_modul * band_quantity_in_record + (beam_number_use - 1) * band_quantity_in_record + band_number_use - 1) * 4;
                            // переходим на необходимую start_point
                            long byte_quantity_for_hour_cut_one_point_to_read = byte_quantity_number_in_title_one_point_to_read;
                            // No point offset is added, so reading starts at the first point of
                            // the following file.
                            br_telescope_number_up.BaseStream.Seek(byte_quantity_for_hour_cut_one_point_to_read, SeekOrigin.Begin);

                            // Reads deficit_of_reserve_upper consecutive points, e.g. 300, from
                            // the file's start.
                            for (int point_number = 0; point_number < deficit_of_reserve_upper; point_number++)
                            {
                                ampl_source_from_next_hour[point_number] = ampl_source_from_next_hour[point_number] + br_telescope_number_up.ReadSingle();
                                br_telescope_number_up.BaseStream.Seek(bytes_in_one_band_set - 4, SeekOrigin.Current);
                            }
                        }

                        // The current-hour part comes first and the following-hour part is
                        // appended, keeping time order.
                        ampl_source_full_set = new double[ampl_source.Length + ampl_source_from_next_hour.Length];
                        Array.Copy(ampl_source, ampl_source_full_set, ampl_source.Length);
                        Array.Copy(ampl_source_from_next_hour, 0, ampl_source_full_set, ampl_source.Length, ampl_source_from_next_hour.Length);

                        // Clears the local parts so only the joined series remains.
                        ampl_source_from_next_hour = null;
                        ampl_source = null;


                        // чтение из дополнительного луча
                        if (add_band_set != null && add_band_set.Count > 0)
                        {
                            // The additional set is read from the start of the following file,
                            // like the main set.
                            ampl_source_from_next_hour_add_band_set = new double[deficit_of_reserve_upper];

                            for (int i = 0; i < add_band_set.Count; i++)
                            {
                                int modul_number_use = add_band_set[i].modul_number;
                                int band_number_use = add_band_set[i].band_number;

                                //позиция первой точки
                                long byte_quantity_number_in_title_one_point_to_read = current_hour_in_question_up.byte_quantity_in_title + ((modul_number_use - 1) * BSA_parameters.beam_quantity_in_one_modul * band_quantity_in_record + (add_band_set[i].beam_number - 1) * band_quantity_in_record + band_number_use - 1) * 4;
                                // переходим на необходимую start_point
                                long byte_quantity_for_hour_cut_one_point_to_read = byte_quantity_number_in_title_one_point_to_read;
                                // Same position as for the main set: the channel's offset in the
                                // first point.
                                br_telescope_number_up.BaseStream.Seek(byte_quantity_for_hour_cut_one_point_to_read, SeekOrigin.Begin);
                                for (int point_number = 0; point_number < deficit_of_reserve_upper; point_number++)
                                {
                                    ampl_source_from_next_hour_add_band_set[point_number] = ampl_source_from_next_hour_add_band_set[point_number] + br_telescope_number_up.ReadSingle();
                                    br_telescope_number_up.BaseStream.Seek(bytes_in_one_band_set - 4, SeekOrigin.Current);
                                }
                            }

                            // Joined in the same order as the main series, so the two stay
                            // aligned.
                            ampl_use_add_band_set_full_set = new double[ampl_source_add_band_set.Length + ampl_source_from_next_hour_add_band_set.Length];
                            Array.Copy(ampl_source_add_band_set, ampl_use_add_band_set_full_set, ampl_source_add_band_set.Length);
                            Array.Copy(ampl_source_from_next_hour_add_band_set, 0, ampl_use_add_band_set_full_set, ampl_source_add_band_set.Length, ampl_source_from_next_hour_add_band_set.Length);

                            ampl_source_from_next_hour_add_band_set = null;
                            ampl_source_add_band_set = null;

                        }

                        // Reset because the end of the window is now filled.
                        deficit_of_reserve_upper = 0;

                        // Closes the following-hour file before the length check.
                        br_telescope_number_up.Close();
                        fs_telescope_number_up.Close();

                        // Same glued-record report as for the previous hour.
                        if (current_hour_in_question_up.there_is_disparity_of_real_and_declared_lenght)
                        {
                            there_are_problems_in_general_band_set = true;
                            source_is_glued = true;

                            string message1 = "";
                            string message2 = "";

                            if (current_hour_in_question_up.real_lenght_sec_minus_declared > 0)
                            {
                                message1 = " превышает декларированную на " + current_hour_in_question_up.real_lenght_sec_minus_declared + " c.";
                                message2 = " в вырезанной записи продублирован участок этой длины.";
                            }
                            else
                            {
                                message1 = " отстает от декларированной на " + Math.Abs(current_hour_in_question_up.real_lenght_sec_minus_declared) + " с.";
                                message2 = " из записи выпал участок этой длины. Недостающие точки замещены ближайшими к ним точками.";
                            }

                            log.Add("Реальная длина файла " + file_name_up + message1);
                            log.Add("В связи с этим" + message2);
                            log.Add("");
                        }
                    }


                }

                // general_hour is added after all reading, so the list also holds the hour this
                // call was built on.
                current_hours.Add(general_hour);


                // обработка сигнала
                int median_filter_size = (int)(median_filter_window_sec / sec_in_one_point);
                int remainder;
                int number_lower;
                int number_upper;

                // Only the remainder is used; it shows whether the window size is even.
                Math.DivRem(median_filter_size, 2, out remainder);
                // An even size is made odd so the window has a centre point: 50 becomes 51.
                if (remainder == 0) median_filter_size++;

                // Shifts the series only when its minimum is negative: with a minimum of -2.5,
                // every value gets 2.5 added and the minimum becomes 0.
                double min_power = ampl_source_full_set.Min();
                if (min_power < 0) for (int i = 0; i < ampl_source_full_set.Length; i++) ampl_source_full_set[i] = ampl_source_full_set[i] - min_power;



                // Zero-based index of the culmination in the full series: half-width minus the
                // unfilled lower deficit. With no deficit, 500 points into a series starting at
                // point_number_in - 500 is point_number_in itself. With a deficit of 380 left
                // unfilled, the index is 120.
                int culmination_number_in_whole_record_in_general_set = (full_lenght_source_point - deficit_of_reserve_lower);

                ///////////////основной набор лучей как луч обзора
                if (svertka_regime != Svertka_regime.none)
                {
                    //сначала вычищаем от всего лишнего
                    int culmination_number_after_svertka = 0;
                    // The median-filtered copy is used only to find the culmination; the cut
                    // output is later copied from the unfiltered ampl_source_full_set.
                    double[] ampl_source_full_set_after_median_filter = Data_processing.Median_filter(ampl_source_full_set, median_filter_size, 1, out success, out message);
                    if (success == false)
                    {
                        // A failed filter does not stop the search; the unfiltered series is
                        // cloned in its place.
                        there_are_problems_in_general_band_set = true;

                        log.Add("При попытке медианной фильтрации перед сверткой произошла ошибка: ");
                        log.Add(message);
                        log.Add("Свертка будет произведена без медианной фильтрации");

                        // A clone, so the filtering steps below cannot change
                        // ampl_source_full_set.
                        ampl_source_full_set_after_median_filter = (double[])ampl_source_full_set.Clone();
                    }

                    // Twice 30 seconds rounded to points: at 0.1 s per point, 2 * 300 = 600
                    // points.
                    int lenght_of_superposition_filter_point = (int)(2 * Math.Round(30 / sec_in_one_point));

                    // Expected source length in points grows as the cosine of the angle falls:
                    // coefficient 8 s, cosine 0.5 and 0.1 s per point give 8 / 0.05 = 160 points.
                    int lenght_of_source_point = (int)Math.Round(lenght_source_coefficient_sec / (Math.Cos(delta_current_year_rad) * sec_in_one_point));

                    double[] ampl_for_svertka = null;


                    if (svertka_regime == Svertka_regime.initial_signal)
                    {
                        // Averages over averaging_interval_before_svertka_sec converted to points,
                        // e.g. 1 s at 0.1 s gives 10.
                        ampl_for_svertka = Data_processing.Averaging(ampl_source_full_set_after_median_filter, (int)Math.Round(averaging_interval_before_svertka_sec / sec_in_one_point), out success, out message);
                        // On failure the flags are set and the error logged, but the method goes
                        // on to call Svertka.
                        if (success == false)
                        {
                            source_is_cutted_from_general_band_set = false;

                            there_are_problems_in_general_band_set = true;

                            log.Add("При попытке усреднить сигнал перед сверткой произошла ошибка: ");
                            log.Add(message);

                        }

                        // In this regime both lengths are recomputed as if one point lasted 1 s:
                        // the filter length becomes 60.
                        lenght_of_superposition_filter_point = (int)(2 * Math.Round(30.0));

                        // The source length uses the same coefficient and cosine but divides by
                        // 1.0 instead of sec_in_one_point.
                        lenght_of_source_point = (int)Math.Round(lenght_source_coefficient_sec / (Math.Cos(delta_current_year_rad) * 1.0));
                    }

                    if (svertka_regime == Svertka_regime.scintillations)
                    {
                        // The difference step in seconds is converted to points; the absolute
                        // values taken below make falls count like rises.
                        ampl_for_svertka = Data_processing.Difference_filter(ampl_source_full_set_after_median_filter, (int)(Math.Round(difference_filter_step_before_svertka_sec / sec_in_one_point)));
                        for (int i = 0; i < ampl_for_svertka.Length; i++) ampl_for_svertka[i] = Math.Abs(ampl_for_svertka[i]);
                    }
                    // Clears the intermediate reference; only ampl_for_svertka is passed on.
                    ampl_source_full_set_after_median_filter = null;

                    // Returns the culmination index within ampl_for_svertka, which is in averaged
                    // points in the initial_signal regime.
                    culmination_number_after_svertka = Data_processing.Svertka(ampl_for_svertka, lenght_of_superposition_filter_point, lenght_of_source_point, out success, out message);
                    ampl_for_svertka = null;

                    // Without a culmination no record can be cut, so the main set is marked failed
                    // and the method returns; the additional set is not processed.
                    if (success == false)
                    {
                        source_is_cutted_from_general_band_set = false;

                        there_are_problems_in_general_band_set = true;

                        log.Add("При попытке свернуть сигнал с диаграммой направленности произошла ошибка: ");
                        log.Add(message);
                        log.Add("Источник из основного луча не вырезан");
                        return;
                    }

                    // Converts an averaged index back to full-series points: index 42 with 10
                    // points per average gives 420.
                    if (svertka_regime == Svertka_regime.initial_signal) culmination_number_in_whole_record_in_general_set = culmination_number_after_svertka * (int)Math.Round(averaging_interval_before_svertka_sec / sec_in_one_point);
                    // Difference filtering keeps the point scale, so the index is used as it is.
                    if (svertka_regime == Svertka_regime.scintillations) culmination_number_in_whole_record_in_general_set = culmination_number_after_svertka;

                    // After the culmination is found, the half-width shrinks to half the pure
                    // length plus the final-cutting reserve: 200 + 20 / 0.1 = 400 points.
                    full_lenght_source_point = (int)(purely_source_lenght_point / 2 + lenght_reserve_for_final_cutting_sec / sec_in_one_point);

                    int deficit_of_reserve_after_svertka = 0;
                    // Start of the cut around the found culmination, clamped at 0 with the
                    // shortfall kept.
                    number_lower = culmination_number_in_whole_record_in_general_set - full_lenght_source_point;

                    if (number_lower < 0)
                    {
                        // Culmination 350 with half-width 400 gives -50, so the deficit is 50 and
                        // the cut starts at 0.
                        deficit_of_reserve_after_svertka = -number_lower;
                        number_lower = 0;
                    }


                    // The end is clamped to the last index without tracking a deficit, so the cut
                    // can be shorter on the right.
                    number_upper = culmination_number_in_whole_record_in_general_set + full_lenght_source_point;

                    if (number_upper >= ampl_source_full_set.Length) number_upper = ampl_source_full_set.Length - 1;

                    // Copies the cut into a new array, which becomes the output record of the main
                    // set.
                    initial_signal_in_general_band_set = new double[number_upper - number_lower + 1];
                    Array.Copy(ampl_source_full_set, number_lower, initial_signal_in_general_band_set, 0, initial_signal_in_general_band_set.Length);
                    // With the example above, 400 - 50 = 350, the same index the culmination had
                    // in the full series.
                    culmination_number_in_cutting_record = full_lenght_source_point - deficit_of_reserve_after_svertka;


                }
                else // если нужно не делать процедуру поиска кульминации по спектру
                {
                    // Without a Svertka regime the whole full series is the output record, and the
                    // culmination index stays the one computed from the window geometry.
                    initial_signal_in_general_band_set = ampl_source_full_set;
                    culmination_number_in_cutting_record = culmination_number_in_whole_record_in_general_set;
                }

                // Adds the window's first 1-based point to the index: index 500 with
                // lower_point_number 2901 gives 3401, which is point_number_in when there was no
                // deficit.
                culmination_moment_number_in_full_record = culmination_number_in_whole_record_in_general_set + lower_point_number;

                // формирование нулей
                left_zero_number_in_cutting_record = culmination_number_in_cutting_record - (int)Math.Round(purely_source_lenght_point / 2.0);
                // Zeros lie half the pure length either side of the culmination; 401 / 2.0 = 200.5
                // rounds to 200, because Math.Round rounds halves to the even neighbour by
                // default.
                right_zero_number_in_cutting_record = culmination_number_in_cutting_record + (int)Math.Round(purely_source_lenght_point / 2.0);

                //Это условная квадратурная поправка, которая требует задания диапазона времени
                Astrometry.Star_Time(start_hour, out double star_time_hour, out double star_time_minute, out double star_time_second);
                // Sidereal time of the start hour in seconds of time: hours times 3600 plus
                // minutes times 60 plus seconds. It is passed on to the coordinate conversion.
                double star_time_sec = star_time_hour * 3600.0 + star_time_minute * 60.0 + star_time_second;

                //пересчет к прямому восхождению наблюдения в секундах от 0."0
                Astrometry.Coordinates_from_apparent_culmination_moment(culmination_moment_number_in_full_record, sec_in_one_point, general_hour.begin_of_observation_DateTime.Year, Settings.coordinate_year, delta_current_year_sec, star_time_sec,
                                                                        out a_from_observation_sec, out d_from_observation_sec, out success, out message);
                // A failed conversion is logged and flagged, but the method continues and uses the
                // out values below.
                if (success == false)
                {
                    there_are_problems_in_general_band_set = true;
                    log.Add("Не удалось рассчитать прямое восхождения источника по наблюдениям. Причина: ");
                    log.Add(message);
                }

                // Difference in seconds between a_from_observation_sec and a_from_catalogues_sec.
                differense_a_from_observ_a_from_cat_sec = a_from_observation_sec - a_from_catalogues_sec;

                // The optional filter is applied to the output record itself, after the
                // culmination and zeros have been fixed, so they do not move.
                if (median_filter_is_needed == true)
                {
                    // при необходимости оценки источника используем медианную фильтрацию, чтобы хвост сигнала не мешал
                    initial_signal_in_general_band_set = Data_processing.Median_filter(initial_signal_in_general_band_set, median_filter_size, 1, out success, out message);
                    // Only logged; the main-set problem flag is not set here.
                    if (success == false)
                    {
                        log.Add("При попытке медианной фильтрации вырезанного сигнала произошла ошибка:");
                        log.Add(message);
                    }

                }

                //обработка по дополнительном лучу

                if (ampl_use_add_band_set_full_set != null)
                {
                    // Same odd-size median window as for the main set: 50 becomes 51.
                    median_filter_size = (int)(median_filter_window_sec / sec_in_one_point);
                    Math.DivRem(median_filter_size, 2, out remainder);
                    if (remainder == 0) median_filter_size++;

                    // The additional series is shifted by its own minimum, independently of the
                    // main series.
                    min_power = ampl_use_add_band_set_full_set.Min();
                    if (min_power < 0) for (int i = 0; i < ampl_use_add_band_set_full_set.Length; i++) ampl_use_add_band_set_full_set[i] = ampl_use_add_band_set_full_set[i] - min_power;



                    // In the none regime this equals the main-set index, since
                    // full_lenght_source_point and deficit_of_reserve_lower still hold the window
                    // values; with a Svertka regime it is replaced below.
                    int culmination_number_in_whole_record_in_add_band_set = (full_lenght_source_point - deficit_of_reserve_lower);

                    if (svertka_regime != Svertka_regime.none)
                    {
                        //сначала вычищаем от всего лишнего
                        int culmination_number_after_svertka = 0;
                        // Same culmination search as for the main set, run on the additional
                        // series, with failures reported through the add-set flags.
                        double[] ampl_use_add_band_set_full_set_after_median_filter = Data_processing.Median_filter(ampl_use_add_band_set_full_set, median_filter_size, 1, out success, out message);
                        if (success == false)
                        {
                            there_are_problems_in_add_band_set = true;

                            log.Add("При попытке медианной фильтрации в дополнительном луче перед сверткой произошла ошибка: ");
                            log.Add(message);
                            log.Add("Свертка будет произведена без медианной фильтрации");
                            // A clone, so the filtering below cannot change
                            // ampl_use_add_band_set_full_set.
                            ampl_use_add_band_set_full_set_after_median_filter = (double[])ampl_use_add_band_set_full_set.Clone();
                        }

                        // The same filter and source lengths in points as for the main set.
                        int lenght_of_superposition_filter_point = (int)(2 * Math.Round(30 / sec_in_one_point));
                        int lenght_of_source_point = (int)Math.Round(lenght_source_coefficient_sec / (Math.Cos(delta_current_year_rad) * sec_in_one_point));

                        double[] ampl_for_svertka =null;

                        if (svertka_regime == Svertka_regime.initial_signal)
                        {
                            // Averaging interval in points, as for the main set.
                            ampl_for_svertka = Data_processing.Averaging(ampl_use_add_band_set_full_set_after_median_filter, (int)Math.Round(averaging_interval_before_svertka_sec / sec_in_one_point), out success, out message);
                            // A failure is flagged for the add set, but the method still goes on
                            // to call Svertka.
                            if (success == false)
                            {
                                source_is_cutted_from_add_band_set = false;

                                there_are_problems_in_add_band_set = true;

                                log.Add("При попытке усреднить сигнал в дополнительном луче перед сверткой произошла ошибка: ");
                                log.Add(message);

                            }

                            // Recomputed as if one point lasted 1 s, as in the main set.
                            lenght_of_superposition_filter_point = (int)(2 * Math.Round(30.0));
                            lenght_of_source_point = (int)Math.Round(lenght_source_coefficient_sec / (Math.Cos(delta_current_year_rad) * 1.0));
                        }

                        if (svertka_regime == Svertka_regime.scintillations)
                        {
                            // Difference filter followed by absolute values, as for the main set.
                            ampl_for_svertka = Data_processing.Difference_filter(ampl_use_add_band_set_full_set_after_median_filter, (int)(Math.Round(difference_filter_step_before_svertka_sec / sec_in_one_point)));
                            for (int i = 0; i < ampl_for_svertka.Length; i++) ampl_for_svertka[i] = Math.Abs(ampl_for_svertka[i]);
                        }
                        ampl_use_add_band_set_full_set_after_median_filter = null;

                        // Culmination index within the filtered additional series.
                        culmination_number_after_svertka = Data_processing.Svertka(ampl_for_svertka, lenght_of_superposition_filter_point, lenght_of_source_point, out success, out message);
                        ampl_for_svertka = null;

                        // A failure marks the add set as not cut and returns, so the beam set
                        // descriptions at the end are not written.
                        if (success == false)
                        {
                            source_is_cutted_from_add_band_set = false;

                            there_are_problems_in_add_band_set = true;

                            log.Add("При попытке свернуть сигнал в дополнительном луче с диаграммой направленности произошла ошибка: ");
                            log.Add(message);
                            log.Add("Источник из основного луча не вырезан");
                            return;
                        }

                        // Scales an averaged index back to full-series points, as for the main
                        // set.
                        if (svertka_regime == Svertka_regime.initial_signal) culmination_number_in_whole_record_in_add_band_set = culmination_number_after_svertka * (int)Math.Round(averaging_interval_before_svertka_sec / sec_in_one_point);
                        if (svertka_regime == Svertka_regime.scintillations) culmination_number_in_whole_record_in_add_band_set = culmination_number_after_svertka;

                        // Same narrower half-width as computed for the main set.
                        full_lenght_source_point = (int)(purely_source_lenght_point / 2 + lenght_reserve_for_final_cutting_sec / sec_in_one_point);

                        // deficit_of_reserve_lower is reused here as the left shortfall of the
                        // additional cut.
                        deficit_of_reserve_lower = 0;
                        number_lower = culmination_number_in_whole_record_in_add_band_set - full_lenght_source_point;

                        // Clamps the cut's start at 0 and keeps the shortfall, as for the main
                        // set.
                        if (number_lower < 0)
                        {
                            deficit_of_reserve_lower = -number_lower;
                            number_lower = 0;
                        }


                        number_upper = culmination_number_in_whole_record_in_add_band_set + full_lenght_source_point;

                        // Clamped to the last index of the additional series.
                        if (number_upper >= ampl_use_add_band_set_full_set.Length) number_upper = ampl_use_add_band_set_full_set.Length - 1;

                        // Copies the cut into a new array, which becomes the output record of the
                        // additional set.
                        initial_signal_in_add_band_set = new double[number_upper - number_lower + 1];
                        Array.Copy(ampl_use_add_band_set_full_set, number_lower, initial_signal_in_add_band_set, 0, initial_signal_in_add_band_set.Length);
                        // Half-width minus the left shortfall gives the culmination index inside
                        // the cut.
                        culmination_number_in_cutting_record_in_add_band_set = full_lenght_source_point - deficit_of_reserve_lower;

                    }
                    else
                    {
                        // Without a Svertka regime the whole additional series is kept, and its
                        // culmination index comes from the window geometry.
                        initial_signal_in_add_band_set = ampl_use_add_band_set_full_set;
                        culmination_number_in_cutting_record_in_add_band_set = culmination_number_in_whole_record_in_add_band_set;
                    }

                    // Converted to a point number in the record the same way as for the main set.
                    culmination_moment_number_in_full_record_in_add_band_set = culmination_number_in_whole_record_in_add_band_set + lower_point_number;

                    // формирование нулей
                    left_zero_number_in_cutting_record_in_add_band_set = culmination_number_in_cutting_record_in_add_band_set - (int)Math.Round(purely_source_lenght_point / 2.0);
                    // Zeros are placed half the pure length either side of the culmination, with
                    // the same rounding.
                    right_zero_number_in_cutting_record_in_add_band_set = culmination_number_in_cutting_record_in_add_band_set + (int)Math.Round(purely_source_lenght_point / 2.0);

                    //Это условная квадратурная поправка, которая требует задания диапазона времени
                    Astrometry.Star_Time(start_hour, out star_time_hour, out star_time_minute, out star_time_second);
                    // Same start_hour as for the main set, so the sidereal time matches.
                    star_time_sec = star_time_hour * 3600.0 + star_time_minute * 60.0 + star_time_second;

                    //пересчет к прямому восхождению наблюдения в секундах от 0."0
                    Astrometry.Coordinates_from_apparent_culmination_moment(culmination_moment_number_in_full_record_in_add_band_set, sec_in_one_point, general_hour.begin_of_observation_DateTime.Year, Settings.coordinate_year, delta_current_year_sec, star_time_sec,
                                                                            out a_from_observation_in_add_band_set_sec, out double d_from_observation_in_add_band_set, out success, out message);
                    // A failure is flagged for the add set only, and the method continues.
                    if (success == false)
                    {
                        there_are_problems_in_add_band_set = true;
                        log.Add("Не удалось рассчитать прямое восхождения источника по наблюдениям в дополнительном луче. Причина: ");
                        log.Add(message);
                    }

                    differense_a_from_observ_a_from_cat_sec = a_from_observation_sec - a_from_catalogues_sec;

                    // Filters the additional output record after its culmination and zeros are
                    // fixed, so they do not move.
                    if (median_filter_is_needed == true)
                    {
                        // при необходимости оценки источника используем медианную фильтрацию, чтобы хвост сигнала не мешал
                        initial_signal_in_add_band_set = Data_processing.Median_filter(initial_signal_in_add_band_set, median_filter_size, 1, out success, out message);
                        if (success == false)
                        {
                            log.Add("При попытке медианной фильтрации вырезанного сигнала произошла ошибка:");
                            // Unlike the main set, a failure here also sets the add-set problem
                            // flag.
                            there_are_problems_in_add_band_set = true;
                            log.Add(message);
                        }

                    }

                    //ставим флаг на формирование опорного сигнала с использованием дополнительного набора
                    source_is_cutted_from_add_band_set = true;
                }






                // The beam set descriptions are written at the end, and the additional set only
                // when it has been cut.
                Band_set_inscription_BSA3(General_or_add_band_set.general_band_set);
                if (source_is_cutted_from_add_band_set == true) Band_set_inscription_BSA3(General_or_add_band_set.add_band_set);
            }
        }
    }
}
