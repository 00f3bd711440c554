/*
 * Describes BSA3 bands, chooses the bands to process for a source's declination, and expands
 * folder-path templates. BSA3_band checks registrator, module, beam and band numbers against the
 * class limits, and Declination_diapason_and_bands holds one declination range from the
 * declination_and_bands file with its band instructions. Bands_from_declination precesses the
 * source to the observation year. It then either calls Nearest_bands directly, per the Settings
 * band choice regime, or finds the file range holding the declination, reading the file into
 * declination_diapason_and_bands_array on first need. All_exist_ways_from_standart_way, Subway and
 * Fragments list existing folders matching *year, *month, *registrator, *dd and *mm templates, and
 * Way_from_standart_way fills those templates for one date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        public static partial class BSA_parameters
        {
            private static int[] standart_file_name_hours_contained_rectangle = { 1, 5, 9, 13, 17, 21 };

            private static double[] ideal_beam_declinations_BSA2 = new double[17];

            /// <summary>
            /// Identifies one band by its registrator, module, beam and band number and carries its
            /// ideal declination in arc seconds. A default instance has all numbers and index 0,
            /// while a constructed one starts from index -1.
            /// </summary>
            public struct BSA3_band
            {
                //номер регитстратора в БСА3-2
                internal readonly int registrator_number;
                //номер модуля в регитсраторе
                internal readonly int modul_number;
                //номер луча в модуле
                internal readonly int beam_number;

                //номер полосы в луче в одной реализации
                internal readonly int band_number;
                /// <summary>
                /// Set to text such as 'Registrator: 1, modul: 2, beam: 05, band: 03', but only
                /// when every check, the declination range included, passes; otherwise it stays
                /// empty.
                /// </summary>
                internal readonly string inscription;

                /// <summary>
                /// In arc seconds; stays 0 for the extra band number band_quantity_in_one_beam + 1
                /// and whenever a check fails.
                /// </summary>
                internal readonly double ideal_declination;

                /// <summary>
                /// Stays -1 for the extra band number and when a check before BSA3_band_index
                /// fails; otherwise it holds what BSA3_band_index returned.
                /// </summary>
                internal readonly int index;

                /// <summary>
                /// Checks run as one chain in the order registrator, module, beam, band, so only
                /// the first bad number is reported; the declination range is checked after the
                /// numbers are stored. The constructor does not throw on bad input: the caller must
                /// test input_is_correct and read mistake_information.
                /// </summary>
                internal BSA3_band(int registrator_number_in, int modul_number_in, int beam_number_in, int band_number_in, double declination_sec_in, out bool input_is_correct, out string mistake_information)
                {
                    input_is_correct = true;
                    mistake_information = "";

                    // A struct constructor has to assign every field before it may return, which
                    // is also what allows the early return after BSA3_band_index; these defaults
                    // are what a rejected band keeps.
                    this.registrator_number = 0;
                    this.modul_number = 0;
                    this.beam_number = 0;
                    this.band_number = 0;
                    this.ideal_declination = 0;
                    this.inscription = "";
                    this.index = -1;

                    // Valid numbers start at 1, so 0 or any value above registrator_quantity fails
                    // here, and the same holds for the module and beam limits below.
                    if (registrator_number_in < 1 || registrator_number_in > registrator_quantity)
                    {
                        input_is_correct = false;
                        mistake_information = "Попытка присвоить регистратору номер " + registrator_number_in +
                        ". Номер регистратора должен быть от 1 до " + registrator_quantity;
                    }
                    else
                        if (modul_number_in < 1 || modul_number_in > modul_quantity_in_one_registrator)
                        {
                            input_is_correct = false;
                            mistake_information = "Попытка присвоить модулю номер " + modul_number_in +
                            ". Номер модуля должен быть от 1 до " + modul_quantity_in_one_registrator;
                        }
                        else
                            if (beam_number_in < 1 || beam_number_in > beam_quantity_in_one_modul)
                            {
                                input_is_correct = false;
                                mistake_information = "Попытка присвоить лучу номер " + beam_number_in +
                                ". Номер луча должен лежать в диапазоне от 1 до " + beam_quantity_in_one_modul;
                            }
                            else
                                if (band_number_in < 1 || band_number_in > BSA_parameters.band_quantity_in_one_beam + 1)
                                {
                                    input_is_correct = false;
                                    mistake_information = "Попытка присвоить полосе номер " + band_number_in +
                                    ". Номер полосы должен лежать в диапазоне от 1 до " +
                                    (BSA_parameters.band_quantity_in_one_beam + 1);
                                }
                                else
                                {
                                    if (band_number_in < BSA_parameters.band_quantity_in_one_beam + 1)
                                    {
                                        // The index is computed before the numbers are stored, so
                                        // if BSA3_band_index fails the band keeps zero numbers and
                                        // carries its message out.
                                        index = BSA3_band_index(registrator_number_in, modul_number_in, beam_number_in, band_number_in, out input_is_correct, out mistake_information);
                                        if (!input_is_correct) { return; }
                                    }

                                    this.registrator_number = registrator_number_in;
                                    this.modul_number = modul_number_in;
                                    this.beam_number = beam_number_in;
                                    this.band_number = band_number_in;

                                    // Even the extra band must pass this range check, though its
                                    // declination is not stored; a band failing here keeps its
                                    // numbers but has no inscription and a zero ideal declination.
                                    if (declination_sec_in < min_declination_sec || declination_sec_in > max_declination_sec)
                                    {
                                        input_is_correct = false;
                                        mistake_information = "Полоса не может иметь склонение " +
                                        Astrometry.Coordinate_for_print(declination_sec_in) +
                                        ", т.к. минимальное склонение диаграммы БСА3 равно " + Astrometry.Coordinate_for_print(min_declination_sec) +
                                        ", а максимальное равно " + Astrometry.Coordinate_for_print(max_declination_sec);
                                    }
                                    else
                                    {
                                        if (band_number_in < BSA_parameters.band_quantity_in_one_beam + 1)
                                        {
                                            this.ideal_declination = declination_sec_in;
                                        }
                                        // d2 pads beam and band to two digits, so beam 5, band 3
                                        // prints as 'beam: 05, band: 03'.
                                        this.inscription = "Registrator: " + registrator_number + ", modul: " + modul_number + ", beam: " + beam_number.ToString("d2") + ", band: " + band_number.ToString("d2");
                                    }
                                }
                }

                /// <summary>
                /// Compares only the four numbers; ideal declination, index and inscription are
                /// ignored, so two bands rejected before their numbers were stored compare equal.
                /// </summary>
                public static bool operator ==(BSA3_band first, BSA3_band second)
                {
                    if (first.registrator_number == second.registrator_number &&
                        first.modul_number == second.modul_number &&
                        first.beam_number == second.beam_number &&
                        first.band_number == second.band_number)
                        return true;
                    else
                        return false;
                }
                /// <summary>
                /// Defined through == so the two operators cannot disagree.
                /// </summary>
                public static bool operator !=(BSA3_band first, BSA3_band second)
                {
                    if (first == second)
                        return false;
                    else
                        return true;
                }
            }

            internal partial struct Declination_diapason_and_bands
            {
                /// <summary>
                /// How each set is formed; both stay none until Variant_choise runs, and a general
                /// variant still none after parsing is treated as an error.
                /// </summary>
                private Band_set_variants general_band_set_variant;
                private Band_set_variants add_band_set_variant;

                /// <summary>
                /// The constructor leaves these lists null and the counts and arc-second distances
                /// zero before the instruction lines are read.
                /// </summary>
                private List<BSA3_band> general_band_set;
                private int band_quantity_general_band_set;
                private double distance_general_band_set_sec;

                /// <summary>
                /// True only when a non-comment line matching add_band_set follows the
                /// general_band_set line.
                /// </summary>
                internal readonly bool there_is_add_band_set;
                private List<BSA3_band> add_band_set;
                private int band_quantity_add_band_set;
                private double distance_add_band_set_sec;

                /// <summary>
                /// Range bounds in arc seconds, each within ±90 degrees and stored so that begin
                /// &lt; end; Bands_from_declination treats both as inclusive.
                /// </summary>
                internal readonly int delta_begin_sec;
                internal readonly int delta_end_sec;
                /// <summary>
                /// Text that Bands_from_declination copies into its error log; its first line
                /// states the range in degrees, minutes and seconds.
                /// </summary>
                private List<string> inscription;

                /// <summary>
                /// Parses one range: validates and orders the bounds, finds the general_band_set
                /// line and an optional later add_band_set line, and hands each block of lines to
                /// Variant_choise. Results come back through input_is_correct and log, and on
                /// failure the instance is left partly filled.
                /// </summary>
                internal Declination_diapason_and_bands(int delta_begin_sec_in, int delta_end_sec_in, List<string> input_string_collection, out bool input_is_correct, out List<string> log)
                {
                    // Every field is assigned first because a struct constructor must assign all
                    // of them before any return.
                    input_is_correct = true;
                    log = new List<string> { };
                    general_band_set_variant = Band_set_variants.none;
                    general_band_set = null;
                    band_quantity_general_band_set = 0;
                    distance_general_band_set_sec = 0;
                    add_band_set_variant = Band_set_variants.none;
                    add_band_set = null;
                    band_quantity_add_band_set = 0;
                    distance_add_band_set_sec = 0;
                    there_is_add_band_set = false;
                    delta_begin_sec = 0;
                    delta_end_sec = 0;
                    inscription = new List<string> { };
                    if (input_string_collection == null || input_string_collection.Count == 0)
                    {
                        input_is_correct = false;
                        log.Add("Конструктору передана пустая или неинициализированная коллекция строк.");
                        return;
                    }
                    // 90 * 3600 = 324000 arc seconds, and exactly ±90 degrees is allowed. The
                    // message divides in integers, so 330000 prints as 91 degrees.
                    if (Math.Abs(delta_begin_sec_in) > 90 * 3600)// градусов
                    {
                        input_is_correct = false;
                        log.Add("Начало диапазона склонений не может быть равно " + (delta_begin_sec_in / 3600) + " градусов.");
                        return;
                    }
                    else
                    {
                        this.delta_begin_sec = delta_begin_sec_in;
                    }
                    if (Math.Abs(delta_end_sec_in) > 90 * 3600)// градусов
                    {
                        input_is_correct = false;
                        log.Add("Конец диапазона склонений не может быть равен " + (delta_end_sec_in / 3600) + " градусов.");
                        return;
                    }
                    else
                    {
                        this.delta_end_sec = delta_end_sec_in;
                    }
                    // Equal ends are refused.
                    if (this.delta_begin_sec == this.delta_end_sec)
                    {
                        input_is_correct = false;
                        log.Add("Начало диапазона склонений не может быть равно его концу.");
                        return;
                    }
                    // Reversed bounds are swapped rather than refused: (54000, -32400) is stored
                    // as begin -32400, end 54000.
                    if (this.delta_end_sec < this.delta_begin_sec)
                    {
                        int buffer = this.delta_begin_sec;
                        this.delta_begin_sec = this.delta_end_sec;
                        this.delta_end_sec = buffer;
                    }

                    string diapason_inscription = "";

                    int degree, minute, second;

                    diapason_inscription = "Диапазон склонений от ";
                    // The text is built after the swap, so it always reads from the lower bound to
                    // the upper one.
                    Astrometry.Coordinate_reduction(delta_begin_sec, out degree, out minute, out second);
                    diapason_inscription = diapason_inscription + degree + " " + minute + " " + second + " до ";

                    Astrometry.Coordinate_reduction(delta_end_sec, out degree, out minute, out second);
                    diapason_inscription = diapason_inscription + degree + " " + minute + " " + second;

                    inscription.Add(diapason_inscription);

                    bool beginning_of_declination_diapazon_found = false;
                    Regex is_general_band_set, is_add_band_set;
                    is_general_band_set = new Regex("general_band_set");
                    is_add_band_set = new Regex("add_band_set");
                    int i;
                    string first_string_analyzed;
                    // Blank, null and '!' entries are skipped; the loop breaks on the first
                    // general_band_set entry, leaving i on it, or gives up at an add_band_set
                    // entry that comes first.
                    for (i = 0; i < input_string_collection.Count; i++)
                    {
                        first_string_analyzed = input_string_collection[i];
                        if (first_string_analyzed == null) { continue; }
                        first_string_analyzed = first_string_analyzed.TrimStart();
                        if (first_string_analyzed == "" || first_string_analyzed[0] == '!') { continue; }

                        // The regexes match anywhere in the line, so the key word may follow other
                        // text.
                        if (is_general_band_set.IsMatch(first_string_analyzed))
                        {
                            beginning_of_declination_diapazon_found = true;
                            break;
                        }
                        // An add_band_set line before any general_band_set line ends the search
                        // unfound, which leads to the error below.
                        if (is_add_band_set.IsMatch(first_string_analyzed))
                        {
                            break;
                        }
                    };

                    if (!beginning_of_declination_diapazon_found)
                    {
                        input_is_correct = false;
                        log.Add("Не надено кодовое слово 'general_band_set'");
                        log.Add("С него должно начинаться предписание, какие полосы включать в основной набор.");
                        log.Add("Оно должно встретиться раньше кодового слова 'add_band_set'");
                        return;
                    }

                    // break skips the increment, so i still points at the general_band_set entry
                    // and that entry itself opens the general block.
                    int instruction_of_general_band_set_begins = i;
                    // Without an add_band_set line the general block runs to the last entry.
                    int instruction_of_general_band_set_ends = input_string_collection.Count - 1;
                    while (i < input_string_collection.Count)
                    {

                        first_string_analyzed = input_string_collection[i];
                        i++;

                        if (first_string_analyzed == null) { continue; }
                        first_string_analyzed = first_string_analyzed.TrimStart();
                        if (first_string_analyzed == "" || first_string_analyzed[0] == '!') { continue; }

                        if (is_add_band_set.IsMatch(first_string_analyzed))
                        {
                            // i was advanced before the test, so with add_band_set at entry p, i
                            // is p + 1 and the general block ends at p - 1. With general_band_set
                            // at 0 and add_band_set at 4, the blocks are entries 0 to 3 and 4 to
                            // the end.
                            instruction_of_general_band_set_ends = i - 2;

                            this.there_is_add_band_set = true;

                            break;
                        }
                    }

                    // Variant_choise reads the entries from begin to end inclusive for the named
                    // set; its log replaces the one built so far, which is still empty at this
                    // point.
                    Variant_choise(input_string_collection, Source.General_or_add_band_set.general_band_set,
                    instruction_of_general_band_set_begins, instruction_of_general_band_set_ends, out input_is_correct, out log);
                    if (!input_is_correct) { return; }

                    // A none variant after a successful parse is still an error, since
                    // Bands_from_declination needs a general set.
                    if (general_band_set_variant == Band_set_variants.none)
                    {
                        input_is_correct = false;
                        log.Add("По неизвестной причине не было считано предписание для основного набора полос.");
                        return;
                    }

                    if (there_is_add_band_set)
                    {
                        // The add block starts at the add_band_set entry itself and runs to the
                        // last entry.
                        Variant_choise(input_string_collection, Source.General_or_add_band_set.add_band_set,
                        instruction_of_general_band_set_ends + 1, input_string_collection.Count - 1, out input_is_correct, out log);
                        if (add_band_set_variant == Band_set_variants.none)
                        {
                            input_is_correct = false;
                            log.Add("По неизвестной причине не было считано предписание для дополнительного набора полос.");
                            return;
                        }


                    }
                }
            }

            /// <summary>
            /// Fills general_band_set and add_band_set for a source whose right ascension and
            /// declination in arc seconds are given for Settings.coordinate_year. After precessing
            /// to observation_year, the all and number regimes ask Nearest_bands for the nearest
            /// beam and use one band number on it. Every other regime follows the instruction for
            /// the declination range read from the declination_and_bands file.
            /// </summary>
            internal static void Bands_from_declination(double a_coordinate_year_sec, double d_coordinate_year_sec, int observation_year, out List<BSA3_band> general_band_set, out List<BSA3_band> add_band_set,
            out bool input_is_correct, out List<string> log)
            {
                general_band_set = null;
                add_band_set = null;
                input_is_correct = true;
                string mistake_information = "";
                log = new List<string> { };

                // Both lists are created up front, so a return before any band is added gives
                // empty lists, not null.
                general_band_set = new List<BSA3_band> { };
                add_band_set = new List<BSA3_band> { };

                double a_sec, delta_sec;
                // From here on the declination used is delta_sec for the observation year, not the
                // catalogue value.
                Astrometry.Precess(a_coordinate_year_sec, d_coordinate_year_sec, Settings.coordinate_year, observation_year, out a_sec, out delta_sec, out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    log.Add("При попытке пересчитать координаты на " + observation_year + " г. произошла ошибка:");
                    log.Add(mistake_information);
                    return;
                }

                if (Settings.band_choice_regime == Settings.Band_choice_regime.all ||
                Settings.band_choice_regime == Settings.Band_choice_regime.number)
                {
                    BSA3_band next_band;
                    List<BSA3_band> nearest_band_set;
                    double distance_to_nearest_band_sec;
                    BSA3_band disposable_band;

                    // Passed by ref as the wanted number of nearest bands; only element 0 of the
                    // returned set is used below.
                    int near_band_set_size = 1;
                    Nearest_bands(Declination_diapason_and_bands.Band_set_variants.nearest, delta_sec, ref near_band_set_size, out nearest_band_set, null, null,
                    out distance_to_nearest_band_sec,
                    out next_band,
                    out input_is_correct, out mistake_information);

                    if (!input_is_correct)
                    {
                        log.Add("При попытке определить ближайшую полосу произошла ошибка: ");
                        log.Add(mistake_information);
                        return;
                    }

                    // Only its registrator, module and beam are kept; the band number is replaced
                    // below.
                    disposable_band = nearest_band_set[0];

                    int band_number = 0;

                    // In the ordinary mode there are 7 bands per beam; with long_data there are
                    // 33. In "all" mode the highest band number is used.
                    int max_band_number = 7;//обычный режим.
                    // choosed_data_type is a class-level field, so the limit follows the data mode
                    // currently chosen.
                    if (choosed_data_type == BSA_parameters.Date_type.long_data)
                        max_band_number = 33;//полный режим 
                    if (Settings.band_choice_regime == Settings.Band_choice_regime.number)
                    {
                        // The chosen number must fit the current data mode: 8 is refused in the
                        // ordinary mode but accepted with long_data.
                        band_number = Settings.chosen_band_number;

                        if (band_number < 1 || band_number > max_band_number)
                        {
                            input_is_correct = false;
                            log.Add("Номер полосы не может быть равен " + band_number);
                            return;
                        }
                    }
                    else
                    {
                        band_number = max_band_number;
                    }

                    BSA3_band band_real = new BSA3_band();
                    // In number mode BSA3_band_return gives the band for that registrator, module,
                    // beam and number; in all mode the band is built with declination 0 passed in,
                    // so its ideal_declination is 0.
                    if (Settings.band_choice_regime == Settings.Band_choice_regime.number)
                        band_real = BSA3_band_return(disposable_band.registrator_number, disposable_band.modul_number, disposable_band.beam_number, band_number,
                        out input_is_correct, out mistake_information);
                    else
                        band_real = new BSA3_band(disposable_band.registrator_number, disposable_band.modul_number, disposable_band.beam_number, band_number, 0,
                        out input_is_correct, out mistake_information);

                    if (!input_is_correct)
                    {
                        log.Add("При попытке сконструировать полосу с номером " + band_number + " произошла ошибка: ");
                        log.Add(mistake_information);
                        return;
                    }


                    // In these two regimes the general set holds exactly one band.
                    general_band_set.Add(band_real);

                    //если не добавляем на луч
                    if (Settings.add_beam_cutting_regime == Settings.Add_beam_cutting_regimes.never) { return; }

                    // In "all" mode the additional beam is the next_band reported by the first
                    // search. In "number" mode a second search with start band 2 replaces it.
                    BSA3_band not_nearest = next_band;

                    // The second search asks for the next variant starting from band 2, and its
                    // whole result becomes the additional set at the end.
                    if (Settings.band_choice_regime == Settings.Band_choice_regime.number)
                    {
                        //->nearest_band_set
                        Nearest_bands(Declination_diapason_and_bands.Band_set_variants.next, delta_sec, ref near_band_set_size,
                        out nearest_band_set, 2, null,
                        //<-nearest_band_set
                        out distance_to_nearest_band_sec, out next_band,
                        out input_is_correct, out mistake_information);
                        if (!input_is_correct)
                        {
                            log.Add("При попытке определить следующую полосу произошла ошибка: ");
                            log.Add(mistake_information);
                            return;
                        }

                        // Only element 0 stands in for the distance test; the whole set is used as
                        // the additional set below.
                        not_nearest = nearest_band_set[0];
                    }


                    // In "all" mode not_nearest is the nearest band of another beam, which
                    // Nearest_bands returned as next_band.
                    double distance_to_ideal_declination = Math.Abs(delta_sec - not_nearest.ideal_declination);
                    if (Settings.add_beam_cutting_regime == Settings.Add_beam_cutting_regimes.by_distance &&
                        distance_to_ideal_declination > Settings.min_distanse_to_add_beam_sec)
                    {
                        return;
                    }
                    else
                    {
                        if (Settings.band_choice_regime == Settings.Band_choice_regime.all)
                        {
                            // The additional band sits on not_nearest's beam with the same band
                            // number as the general band and is again built with declination 0.
                            add_band_set.Add(new BSA3_band
                            (not_nearest.registrator_number, not_nearest.modul_number, not_nearest.beam_number, band_number,
                            0, out input_is_correct, out mistake_information));

                            if (!input_is_correct)
                                log.Add("При попытке сконструировать полосу с номером " + band_number + " произошла ошибка: ");
                            log.Add(mistake_information);
                        }
                        // In number mode the additional set is the full result of the second
                        // search, not a single band.
                        if (Settings.band_choice_regime == Settings.Band_choice_regime.number)
                            add_band_set = nearest_band_set;
                    }
                }
                else
                {
                    // The file is read only when the cached array is null or empty, and the result
                    // is kept for later calls.
                    if (declination_diapason_and_bands_array == null || declination_diapason_and_bands_array.Length == 0)
                    {
                        declination_diapason_and_bands_array = Declination_and_bands_file_reading(out input_is_correct, out log);
                        if (!input_is_correct)
                        {
                            log.Insert(0, "При попытке прочитать файл declination_and_bands произошла ошибка:");
                            return;
                        }
                    }

                    //ищем значения склонения входящая в диапазон, начиная с которого определяются параметры
                    Declination_diapason_and_bands our_declination_diapazon_with_instruction = new Declination_diapason_and_bands();
                    // The bounds are whole seconds, so the declination is rounded first: 54000.4
                    // becomes 54000.
                    int delta_sec_rounded = (int)Math.Round(delta_sec);

                    input_is_correct = false;
                    // Bounds are inclusive and the first match wins, so where two ranges share a
                    // value the one earlier in the file is used.
                    for (int j = 0; j < declination_diapason_and_bands_array.Length; j++)
                        if (delta_sec_rounded >= declination_diapason_and_bands_array[j].delta_begin_sec && delta_sec_rounded <= declination_diapason_and_bands_array[j].delta_end_sec)
                        {
                            our_declination_diapazon_with_instruction = declination_diapason_and_bands_array[j];
                            input_is_correct = true;
                            break;
                        };
                    if (!input_is_correct)
                    {
                        log.Add("В файле не найден диапазон, содержащий склонение в " + delta_sec_rounded + " секунд.");
                        return;
                    }

                    // band_quantity goes to Nearest_bands by ref and afterwards fixes where a next
                    // additional set starts.
                    int band_quantity = our_declination_diapazon_with_instruction.Band_quantity_general_band_set;
                    double distance_to_nearest_band_sec;
                    BSA3_band disposable_band;
                    // A numbers variant takes the fixed list given by General_band_set_clone; any
                    // other variant computes the bands from the declination.
                    if (our_declination_diapazon_with_instruction.General_band_set_variant != Declination_diapason_and_bands.Band_set_variants.numbers)
                        Nearest_bands(our_declination_diapazon_with_instruction.General_band_set_variant, delta_sec,
                        ref band_quantity, out general_band_set, null, our_declination_diapazon_with_instruction.Distance_general_band_set_sec,
                        out distance_to_nearest_band_sec, out disposable_band,
                        out input_is_correct, out mistake_information);
                    else
                        general_band_set = our_declination_diapazon_with_instruction.General_band_set_clone;

                    if (!input_is_correct)
                    {
                        log.Add("При попытке сформировать полосы основного набора согласно предписанию:");
                        log.AddRange(our_declination_diapazon_with_instruction.Inscription_clone);
                        log.Add("произошла ошибка:");
                        log.Add(mistake_information);
                        return;
                    }

                    //если выключен режим добавления полос или файл declination_and_bands не содержит предписания для add_band_set, на этом процесс заканчивается
                    if (Settings.add_beam_cutting_regime == Settings.Add_beam_cutting_regimes.never || !our_declination_diapazon_with_instruction.there_is_add_band_set) { return; }

                    // With by_distance, a fixed additional list is dropped as a whole only when
                    // even its closest band is farther than Settings.min_distanse_to_add_beam_sec:
                    // distances 400 and 900 with a limit of 500 keep both bands.
                    if (our_declination_diapazon_with_instruction.Add_band_set_variant == Declination_diapason_and_bands.Band_set_variants.numbers)
                    {
                        add_band_set = our_declination_diapazon_with_instruction.Add_band_set_clone;

                        //if вставлять по расстоянию до центра луча + через Settings.add_beam_cutting_regime == Settings.Add_beam_cutting_regime.by_distance
                        if (Settings.add_beam_cutting_regime == Settings.Add_beam_cutting_regimes.by_distance)
                        {
                            double[] distance_to_add_set_bands = new double[add_band_set.Count];
                            for (int j = 0; j < distance_to_add_set_bands.Length; j++)
                                distance_to_add_set_bands[j] = Math.Abs(add_band_set[j].ideal_declination - delta_sec);
                            if (distance_to_add_set_bands.Min() > Settings.min_distanse_to_add_beam_sec)
                                add_band_set.Clear();
                        }
                    }
                    else
                    {
                        // For the next variant the additional bands start right after the general
                        // ones, so three general bands make the additional set start at band 4;
                        // other variants start at band 1.
                        int begin_band_number = 1;
                        if (our_declination_diapazon_with_instruction.Add_band_set_variant == Declination_diapason_and_bands.Band_set_variants.next)
                            begin_band_number = band_quantity + 1;
                        // band_quantity is switched to the additional set's own count only after
                        // begin_band_number has been taken from it.
                        band_quantity = our_declination_diapazon_with_instruction.Band_quantity_add_band_set;
                        Nearest_bands(our_declination_diapazon_with_instruction.Add_band_set_variant, delta_sec,
                        ref band_quantity, out add_band_set, begin_band_number, our_declination_diapazon_with_instruction.Distance_add_band_set_sec,
                        out distance_to_nearest_band_sec, out disposable_band,
                        out input_is_correct, out mistake_information);

                        if (!input_is_correct)
                        {
                            log.Add("При попытке сформировать полосы дополнительного набора согласно предписанию:");
                            log.AddRange(our_declination_diapazon_with_instruction.Inscription_clone);
                            log.Add("произошла ошибка:");
                            log.Add(mistake_information);
                            return;
                        }

                        // Here the test uses the distance that Nearest_bands reported for the
                        // additional search.
                        if (Settings.add_beam_cutting_regime == Settings.Add_beam_cutting_regimes.by_distance &&
                            distance_to_nearest_band_sec > Settings.min_distanse_to_add_beam_sec)
                            add_band_set.Clear();
                    }
                }
            }

            /// <summary>
            /// Reads the band-choice file declination_and_bands from the program folder. A line
            /// "declination: begin end" (degrees, fraction after '.' or ',') opens a declination
            /// range; the lines after it up to the next such line are its instruction, parsed by
            /// Declination_diapason_and_bands (general_band_set ... add_band_set ...). Lines
            /// starting with '!' are comments, and lines before the first range are not read.
            /// </summary>
            internal static Declination_diapason_and_bands[] Declination_and_bands_file_reading(out bool input_is_correct, out List<string> log)
            {
                input_is_correct = true;
                log = new List<string> { };
                List<Declination_diapason_and_bands> result = new List<Declination_diapason_and_bands> { };

                // The file has no extension and sits in the program folder given by Settings.
                string way = Settings.way_to_exe_file_directory + "\\declination_and_bands";
                string[] file_lines;
                string mistake_information;
                // On a failed read its message goes to the log and an empty array is returned.
                Servis.Reading_of_files(way, out file_lines, out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    log.Add(mistake_information);
                    return result.ToArray();
                }

                // Groups 1 and 2 are the two bounds in degrees, each an optional minus sign,
                // digits and an optional fraction after '.' or ','.
                Regex is_declination_diapason = new Regex(@"declination\s*:\s*(-?\d+(?:[.,]\d+)?)\s+(-?\d+(?:[.,]\d+)?)");
                // номера строк, с которых начинаются диапазоны склонений
                List<int> diapason_begin_lines = new List<int> { };
                // The first pass only records the entry index of each range line; the second pass
                // cuts the instructions between these indices.
                for (int i = 0; i < file_lines.Length; i++)
                {
                    string str = file_lines[i].TrimStart();
                    if (str == "" || str[0] == '!') continue;
                    if (is_declination_diapason.IsMatch(str)) diapason_begin_lines.Add(i);
                }
                if (diapason_begin_lines.Count == 0)
                {
                    input_is_correct = false;
                    log.Add("В файле " + way + " не найдено ни одной строки, задающей диапазон склонений в градусах, например 'declination: -9 15,5'");
                    return result.ToArray();
                }

                for (int k = 0; k < diapason_begin_lines.Count; k++)
                {
                    string diapason_line = file_lines[diapason_begin_lines[k]];
                    Match match = is_declination_diapason.Match(diapason_line);
                    // The comma becomes a point and InvariantCulture is used, so '15,5' parses as
                    // 15.5 on any system locale and gives 55800 arc seconds, while '-9' gives
                    // -32400.
                    int delta_begin_sec = (int)Math.Round(3600 * double.Parse(match.Groups[1].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                    int delta_end_sec = (int)Math.Round(3600 * double.Parse(match.Groups[2].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));

                    // предписание диапазона - строки до следующей строки 'declination:'
                    int end_line = file_lines.Length;
                    // The last range's instruction runs to the end of the file.
                    if (k + 1 < diapason_begin_lines.Count) end_line = diapason_begin_lines[k + 1];
                    List<string> instruction = new List<string> { };
                    for (int i = diapason_begin_lines[k] + 1; i < end_line; i++) instruction.Add(file_lines[i]);

                    List<string> diapason_log;
                    Declination_diapason_and_bands diapason = new Declination_diapason_and_bands(delta_begin_sec, delta_end_sec, instruction, out input_is_correct, out diapason_log);
                    // The first faulty range stops reading; ranges parsed before it are still
                    // returned, with input_is_correct false.
                    if (!input_is_correct || diapason.General_band_set_variant == Declination_diapason_and_bands.Band_set_variants.none)
                    {
                        input_is_correct = false;
                        log.Add("Ошибка в предписании для диапазона склонений, заданного строкой " + diapason_line.Trim() + ":");
                        log.AddRange(diapason_log);
                        return result.ToArray();
                    }
                    result.Add(diapason);
                }
                return result.ToArray();
            }

            //в каждом фрагменте первое вхождение разделителя заменяется по очереди на каждое из значений
            internal static List<string> Fragments(List<string> fragments, string separator, string[] values)
            {
                List<string> result = new List<string> { };
                string[] separators = new string[] { separator };
                foreach (string fragment in fragments)
                {
                    // Splitting on every occurrence and joining parts 1 onward back with the
                    // separator means only the first occurrence is replaced: 'a*ddb*dd' with
                    // values 01 and 02 gives 'a01b*dd' and 'a02b*dd'.
                    string[] parts = fragment.Split(separators, StringSplitOptions.None);
                    string tail = "";
                    for (int k = 1; k < parts.Length - 1; k++)
                        tail = tail + parts[k] + separator;
                    // The last part is added without a trailing separator; with a single part it
                    // is the whole fragment.
                    tail += parts[parts.Length - 1];

                    // A fragment without the separator splits into one part and passes on
                    // unchanged; one with it turns into values.Length fragments.
                    if (parts.Length > 1)
                    {
                        foreach (string value in values)
                            result.Add(parts[0] + value + tail);
                    }
                    else
                        result.Add(tail);
                }
                return result;
            }

            //раскрывает шаблоны *year, *month, *registrator, *dd, *mm и оставляет только существующие директории
            internal static List<string> Subway(List<string> previous_ways, string fragment)
            {
                // Candidate values are fixed lists: years 2000 to 2049, days 01 to 31, months 01
                // to 12, registrators 1 and 2, and every entry of Astrometry.Months for *month.
                string[] years = new string[50];
                for (int j = 0; j < years.Length; j++)
                    years[j] = (2000 + j).ToString();

                string[] days = new string[31];
                for (int j = 0; j < days.Length; j++)
                    days[j] = (j + 1).ToString("d2");

                string[] month_numbers = new string[12];
                for (int j = 0; j < month_numbers.Length; j++)
                    month_numbers[j] = (j + 1).ToString("d2");

                string[] templates = new string[] { "*year", "*month", "*registrator", "*dd", "*mm" };
                // Each values array lines up by index with its template.
                string[][] template_values = new string[][] { years, Astrometry.Months, new string[] { "1", "2" }, days, month_numbers };

                List<string> fragments = new List<string> { fragment };
                for (int j = 0; j < templates.Length; j++)
                {
                    // The backslash escapes '*', so the regex looks for the literal template text.
                    Regex template_found = new Regex("\\" + templates[j]);
                    bool template_remains;
                    // The loop repeats while any fragment still holds the template, so every
                    // occurrence is expanded: two *dd in one segment give 31 × 31 = 961 fragments.
                    do
                    {
                        fragments = Fragments(fragments, templates[j], template_values[j]);
                        template_remains = false;
                        foreach (string analyzed in fragments)
                            if (template_found.IsMatch(analyzed))
                                template_remains = true;
                    } while (template_remains);
                }

                // Every combination is joined to every previous path and kept only if that folder
                // exists, so *year*dd in one segment costs 1550 existence checks per previous
                // path.
                List<string> ways = new List<string> { };
                foreach (string previous_way in previous_ways)
                    foreach (string analyzed in fragments)
                        if (Directory.Exists(previous_way + "\\" + analyzed))
                            ways.Add(previous_way + "\\" + analyzed);
                return ways;
            }

            /// <summary>
            /// Lists the existing folders that match a template path, returning null with an error
            /// when the part before the first templated segment does not exist.
            /// </summary>
            internal static List<string> All_exist_ways_from_standart_way(string standart_way, out bool input_is_correct, out string mistake_information)
            {
                input_is_correct = true;
                mistake_information = "";

                // Splitting on "\\" with RemoveEmptyEntries drops doubled and trailing
                // backslashes. A leading "\\\\" of a network path is put back in front of the
                // constant part.
                string[] folders = standart_way.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                int folder_index = 0;
                string constant_part = standart_way.StartsWith("\\\\") ? "\\\\" : "";
                // The constant part is every segment before the first one containing '*', each
                // followed by a backslash: D:\data\*year\*month gives D:\data\ and leaves *year
                // and *month to expand.
                for (; folder_index < folders.Length; folder_index++)
                {
                    Regex is_template = new Regex("\\*");
                    if (is_template.IsMatch(folders[folder_index]))
                        break;
                    constant_part = constant_part + folders[folder_index] + "\\";
                }

                // Only the constant part is checked here; later segments are checked inside
                // Subway, template or not.
                if (!Directory.Exists(constant_part))
                {
                    input_is_correct = false;
                    mistake_information = "Не существует директории с адресом " + constant_part;
                    return null;
                }

                List<string> previous_ways = new List<string> { constant_part };
                List<string> ways = new List<string> { };
                // Each template segment expands the paths found for the previous segment and keeps
                // only folders that exist. If a segment matches nothing, every later segment
                // starts from an empty list and the result is empty. A path without templates
                // gives its constant part alone.
                for (; folder_index < folders.Length; folder_index++)
                {
                    // previous_ways is rebuilt from Subway's result before the next segment, so
                    // each segment expands only the paths that survived the one before.
                    ways = Subway(previous_ways, folders[folder_index]);
                    previous_ways = new List<string> { };
                    foreach (string way in ways)
                        previous_ways.Add(way);
                }
                return previous_ways;
            }

            //путь к папке с записями за дату date: в шаблоне standart_way заполняются *year, *month, *registrator, *dd, *mm
            internal static string Way_from_standart_way(string standart_way, double? delta_sec, DateTime date, out bool input_is_correct, out string mistake_information)
            {
                input_is_correct = true;
                mistake_information = "";
                // Unlike All_exist_ways_from_standart_way, no folder is checked for existence
                // here; the filled text is returned as it is.
                if (standart_way == null || standart_way == "")
                {
                    input_is_correct = false;
                    mistake_information = "Шаблон пути не задан.";
                    return "";
                }

                // Templates are filled in the order Subway expands them; *month goes before *mm.
                string way = standart_way.Replace("*year", date.Year.ToString());
                // Astrometry.Months is indexed by date.Month, which runs from 1 to 12.
                way = way.Replace("*month", Astrometry.Months[date.Month]);
                // A declination is needed only when the template contains *registrator; other
                // templates are filled without one.
                if (way.Contains("*registrator"))
                {
                    // Without a declination (RK16 records) there is no registrator to put in.
                    if (delta_sec == null)
                    {
                        input_is_correct = false;
                        mistake_information = "Шаблон " + standart_way + " содержит *registrator, но склонение не задано, и номер регистратора определить нельзя.";
                    }
                    else
                    {
                        string registrator_mistake;
                        // The registrator comes from Registrator_number for the declination, so
                        // one template can lead to different folders for different sources.
                        int registrator_number = Registrator_number((double)delta_sec, out input_is_correct, out registrator_mistake);
                        if (input_is_correct) way = way.Replace("*registrator", registrator_number.ToString());
                        else mistake_information = "Не удалось определить номер регистратора: " + registrator_mistake;
                    }
                }
                // Even after a registrator failure the remaining templates are filled and the
                // partial path returned, so callers must check input_is_correct; day 7 and month 3
                // become '07' and '03'.
                way = way.Replace("*dd", date.Day.ToString("d2"));
                way = way.Replace("*mm", date.Month.ToString("d2"));
                return way;
            }
        }
    }
}
