/*
 * Parses a block of configuration lines that says which bands to use for a source, for either the
 * general or the additional band set, and stores the result in the struct's fields. Variant_choise
 * scans the lines between two indices with one regex per keyword and checks that exactly one kind
 * of instruction is present. It then validates that instruction's numbers; for an explicit
 * module/beam/band list it builds BSA3_band objects through Registrator_number, the BSA3_band
 * constructor and BSA3_band_return. Bad text does not throw: each call appends a readable
 * description to inscription, and the reasons for any failure go into its log output. It reads
 * BSA_parameters.choosed_data_type and, for the explicit list, delta_begin_sec and delta_end_sec,
 * so those must be set first; the read-only properties then expose what the last successful call
 * stored, handing out copies of the lists.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        public static partial class BSA_parameters
        {
            /// <summary>
            /// Chooses which per-beam band count Variant_choise uses: long_data selects
            /// band_quantity_in_long_data, and every other value, strange included, falls back to
            /// band_quantity_in_short_data.
            /// </summary>
            internal enum Date_type
            {
                long_data, short_data, RK16, strange
            }
            internal partial struct Declination_diapason_and_bands
            {
                /// <summary>
                /// Records which kind of instruction Variant_choise accepted for a band set.
                /// Variant_choise uses none only as its local starting value and never stores it,
                /// because every path that reaches the stores first picks one of the other five
                /// values.
                /// </summary>
                internal enum Band_set_variants
                {
                    /// <summary>
                    /// Keyword mapping in Variant_choise: "nearest:" gives nearest, "next:" gives
                    /// next, "location:" gives location, a "distance:" plus "dist_nearest:" pair
                    /// gives distance, and modul/beam/general_band_set_sum_as_set lines give
                    /// numbers.
                    /// </summary>
                    numbers, nearest, next, location, distance, none
                }
                /// <summary>
                /// Parses the band-set instruction held between start_index and end_index
                /// (inclusive, order-insensitive) for either the general or the additional set. On
                /// success it stores the chosen variant, band count, distance in arcseconds and,
                /// for explicit numbers, the band list into the matching general_ or add_ fields.
                /// Every failure sets input_is_correct to false and explains itself in log; most
                /// failures return before any field is stored.
                /// </summary>
                private void Variant_choise(List<string> input_string_collection, Source.General_or_add_band_set general_or_add_band_set,
                                            int start_index, int end_index, out bool input_is_correct, out List<string> log)
                {
                    // Starts true and is set false by the checks below. In the explicit-list
                    // branch, the Registrator_number, BSA3_band and BSA3_band_return calls also
                    // write it through their own out parameters, so there its value reflects the
                    // most recent of those calls.
                    input_is_correct = true;
                    // The log is always a fresh list, so a call that passes every check hands back
                    // an empty log.
                    log = new List<string>();
                    string message;
                    // These three locals are written into the general_ or add_ fields together at
                    // the end. A variant that does not set one of them stores its zero: location
                    // stores band quantity 0, and numbers stores both quantity and distance as 0.
                    Band_set_variants choosed_variant = Band_set_variants.none;
                    int band_quantity = 0;
                    double distance_sec = 0;
                        // Keywords are matched anywhere in a line, not only at its start; the
                        // word boundary keeps "dist_nearest: 3" out of the "nearest" pattern. Only
                        // whole-number values are recognized.
                        Regex nearest_regex = new Regex(@"\bnearest\s*:\s*\d+");
                        // Each list gathers the matched text of its regex from every scanned line.
                        // The counts decide which instruction kind is present, and the texts are
                        // echoed into log when a check fails.
                        List<string> nearest_commands = new List<string>();
                        Regex distance_regex = new Regex(@"distance\s*:\s*\d+");
                        List<string> distance_commands = new List<string>();
                        Regex dist_nearest_regex = new Regex(@"dist_nearest\s*:\s*\d+");
                        List<string> dist_nearest_commands = new List<string>();
                        Regex location_regex = new Regex(@"location\s*:\s*\d+");
                        List<string> location_commands = new List<string>();
                        Regex next_regex = new Regex(@"next\s*:\s*\d+");
                        List<string> next_commands = new List<string>();
                        Regex modul_regex = new Regex(@"modul\s*:\s*\d+");
                        List<string> modul_commands = new List<string>();
                        Regex beam_regex = new Regex(@"beam\s*:\s*\d+");
                        List<string> beam_commands = new List<string>();
                        // Accepts "all" or a comma list of numbers and dash ranges, e.g.
                        // "general_band_set_sum_as_set: 1-3, 5".
                        Regex band_set_sum_regex = new Regex(@"general_band_set_sum_as_set\s*:\s*(all|(\s*\d+\s*(-\s*\d+)*,*)+)");
                        List<string> band_set_sum_commands = new List<string>();
                    // Filled only by the explicit-list branch. For the other variants it stays
                    // empty, which leaves the previously stored band list in place.
                    List<BSA3_band> result = new List<BSA3_band>();
                    // Set-name fragment inserted into every log and inscription message, so the
                    // reader can tell whether the general or the additional instruction is meant.
                    string bset_description = " основного ";
                    if (general_or_add_band_set ==
                        Form1.Source.General_or_add_band_set.add_band_set) bset_description = " дополнительного ";
                    // Six bands per beam by default; long data uses band_quantity_in_long_data
                    // instead. Band number bcount_from_band_set + 1 stands for the whole set of
                    // bands of a beam.
                    int bcount_from_band_set = band_quantity_in_short_data;
                    // choosed_data_type is static state of BSA_parameters and must already hold
                    // the data type. The upper band number bcount_from_band_set + 1 and the
                    // nearest/next/dist_nearest limits all depend on it.
                    if (BSA_parameters.choosed_data_type == Date_type.long_data)
                        bcount_from_band_set = band_quantity_in_long_data;
                    // A null or empty collection fails here; the if/else chain then ends, so no
                    // field is changed.
                    if (input_string_collection == null || input_string_collection.Count == 0)
                    {
                        input_is_correct = false;
                        log.Add("Конструктору передана пустая или неинициализированная коллекция строк.");
                    }
                    else if (start_index >= input_string_collection.Count || end_index >= input_string_collection.Count)
                    {
                        input_is_correct = false;
                        log.Add("Границы, в которых предлагается искать предписание для" + bset_description +
                                " луча, выходят за рамки исходной коллекции.");
                        // The extra log line names the keyword that opens the block for this set,
                        // general_band_set or add_band_set.
                        message = "вероятно, возникли проблемы с поиском кодового слова ";
                        if (general_or_add_band_set ==
                            Form1.Source.General_or_add_band_set.general_band_set) message += "general_band_set";
                        else message += "add_band_set";
                        log.Add(message);
                    }
                    else
                    {
                        int temp_buf;
                        // Swapping lets callers pass the bounds in either order.
                        if (start_index > end_index)
                        {
                            temp_buf = start_index;
                            start_index = end_index;
                            end_index = temp_buf;
                        }
                        // Bounds are inclusive, so start_index equal to end_index scans exactly
                        // one line.
                        for (int i = start_index; i <= end_index; i++)
                        {
                            string str = input_string_collection[i];
                            // Null entries are skipped before TrimStart, which would throw on a
                            // null reference.
                            if (str == null) continue;
                            // Trimming first lets an indented '!' still mark a comment line.
                            str = str.TrimStart();
                            // Lines beginning with '!' after leading blanks are comments and
                            // contribute no keywords.
                            if (str == "" || str[0] == '!')
                            {
                                continue;
                            }
                            // Every regex runs on the same line independently, so one line can
                            // feed several lists. "modul: 1 beam: 2 general_band_set_sum_as_set:
                            // all" adds one entry each to modul_commands, beam_commands and
                            // band_set_sum_commands, and a line with two "beam:" adds two.
                            MatchCollection matches = nearest_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                nearest_commands.Add(match.ToString());
                            }
                            matches = distance_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                distance_commands.Add(match.ToString());
                            }
                            matches = dist_nearest_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                dist_nearest_commands.Add(match.ToString());
                            }
                            matches = location_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                location_commands.Add(match.ToString());
                            }
                            matches = next_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                next_commands.Add(match.ToString());
                            }
                            matches = modul_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                modul_commands.Add(match.ToString());
                            }
                            matches = beam_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                beam_commands.Add(match.ToString());
                            }
                            matches = band_set_sum_regex.Matches(str);
                            foreach (Match match in matches)
                            {
                                band_set_sum_commands.Add(match.ToString());
                            }
                        }
                        // 'next' means bands not already in the general set, so it only makes
                        // sense for the additional set and is rejected for the general one.
                        if (general_or_add_band_set ==
                            Form1.Source.General_or_add_band_set.general_band_set && next_commands.Count > 0)
                        {
                            input_is_correct = false;
                            log.Add("В предписании для основного набора полос присутствуют следующие строки:");
                            log.AddRange(next_commands);
                            log.Add("Предписание для основного набора полос" +
                                    " не может содержать команды 'next', она предназначена для дополнительного.");
                            return;
                        }
                        // Counts distinct instruction kinds: distance and dist_nearest together
                        // form one kind (hence Max), and modul/beam/band lines together form one.
                        // Exactly one kind is allowed; e.g. two "nearest" lines also give 2 and
                        // are rejected.
                        int regex_exemplare_in_band_set_variants = nearest_commands.Count + next_commands.Count + location_commands.Count +
                                                            Math.Max(dist_nearest_commands.Count, distance_commands.Count);
                        if (modul_commands.Count > 0 || beam_commands.Count > 0 || band_set_sum_commands.Count > 0)
                            regex_exemplare_in_band_set_variants += 1;
                        // With lines "distance: 10" and "dist_nearest: 3" the count is Max(1, 1) =
                        // 1 and passes; a second "distance: 20" raises it to Max(1, 2) = 2 and is
                        // rejected. A count of 0 logs hints but ends the method without storing
                        // anything, because the remaining branches are else-ifs.
                        if (regex_exemplare_in_band_set_variants == 0)
                        {
                            input_is_correct = false;
                            log.Add("В файле не найдено предписания для " + bset_description + " набора полос.");
                            // The hint differs by set: the general block must sit after the
                            // general_band_set line and before add_band_set, the additional block
                            // after add_band_set.
                            if (general_or_add_band_set == Source.General_or_add_band_set.general_band_set)
                            {
                                log.Add("Оно должно распологаться после строки с кодовым словом 'general_band_set',");
                                log.Add("но до строки с кодовым словом 'add_band_set'");
                            }
                            else log.Add("Оно должно распологаться после строки с кодовым словом 'add_band_set'");
                            log.Add("и не начинаться с восклицательного знака, который маркирует комментарий");
                        }
                        else if (regex_exemplare_in_band_set_variants > 1)
                        {
                            input_is_correct = false;
                            // All matched texts are logged in a fixed keyword order, whatever
                            // order they had in the file.
                            log.Add("В предписании для " + bset_description + " набора полос найдены следующие строки:");
                            log.AddRange(nearest_commands);
                            log.AddRange(dist_nearest_commands);
                            log.AddRange(distance_commands);
                            log.AddRange(location_commands);
                            log.AddRange(next_commands);
                            log.AddRange(modul_commands);
                            log.AddRange(beam_commands);
                            log.AddRange(band_set_sum_commands);
                            log.Add("Предписание не может содержать несколько разнородных команд.");
                            log.Add("Выберите один способ в соответствии с описанным в файле синтаксисом");
                            return;
                        }
                        else if (dist_nearest_commands.Count > 0 && distance_commands.Count == 0)
                        {
                            input_is_correct = false;
                            log.Add("В предписании для " + bset_description +
                                    " набора полос найдено количество полос, ближайших начиная с заданного расстояния:");
                            log.AddRange(dist_nearest_commands);
                            log.Add("Однако не найдено самого расстояния.");
                            log.Add("Задайте расстояние в угловых минутах, например 'distance: 10'");
                            log.Add("Расстояние должно быть целым числом.");
                            return;
                        }
                        else if (dist_nearest_commands.Count == 0 && distance_commands.Count > 0)
                        {
                            input_is_correct = false;
                            log.Add("В предписании для " + bset_description +
                                    " набора полос найдено расстояние, начиная с которого, нужно вырезать несколько ближайших полос:");
                            log.AddRange(distance_commands);
                            log.Add("Однако не найдено количество полос.");
                            log.Add("Задайте количество полос, например 'dist_nearest: 3'");
                            return;
                        }
                        else
                        {
                            // Explicit numbering needs at least one modul, one band list per beam,
                            // and at least one beam per modul.
                            if (modul_commands.Count > 0 || beam_commands.Count > 0 || band_set_sum_commands.Count > 0)
                            {
                                // A block of only beam and band lines fails here. Passing this
                                // check guarantees modul_commands[0], which the rest of this
                                // branch reads.
                                if (modul_commands.Count == 0)
                                {
                                    input_is_correct = false;
                                    log.Add("В предписании для " + bset_description +
                                            " набора полос найдены следущие строки, описывающие номера лучей или полос:");
                                    log.AddRange(beam_commands);
                                    log.AddRange(band_set_sum_commands);
                                    log.Add("Однако не найдено ни одной строки, задающей номер молуля.");
                                    log.Add("Введите строку, задающую номер модуля, например 'modul: 1'");
                                    return;
                                }
                                // Counts are taken over the whole block, so two "beam:" lines with
                                // a single band list fail here even if each line is well formed.
                                if (beam_commands.Count != band_set_sum_commands.Count)
                                {
                                    input_is_correct = false;
                                    log.Add("В предписании для " + bset_description +
                                            " набора полос найдены следущие строки, описывающие номера лучей:");
                                    log.AddRange(beam_commands);
                                    log.Add("и следущие строки, описывающие номера полос:");
                                    log.AddRange(band_set_sum_commands);
                                    log.Add(
                                        "Количество команд 'beam:' и  'general_band_set_sum_as_set:' должно совпадать,");
                                    log.Add(" т.к. номера полос задаются по одному разу на луч.");
                                    return;
                                }
                                // Fewer modul lines than beam lines is allowed, e.g. one modul
                                // with three beams, but two modul lines with one beam fail.
                                if (modul_commands.Count > beam_commands.Count)
                                {
                                    input_is_correct = false;
                                    log.Add("В предписании для " + bset_description +
                                            " набора полос найдены следущие строки, описывающие номера модулей:");
                                    log.AddRange(modul_commands);
                                    log.Add("и следущие строки, описывающие номера лучей:");
                                    log.AddRange(beam_commands);
                                    log.Add(
                                        "Для каждого указанного модуля должен быть указан хотя бы один луч.");
                                    return;
                                }
                            }
                            // The description header is added before the value checks, so a failed
                            // check can still leave it in inscription.
                            inscription.Add("Предписание для" + bset_description + "набора полос:");
                            // Takes the first run of digits in a matched command, e.g. "nearest:
                            // 12" yields "12". Each keyword regex ends in \d+, so a match always
                            // exists. A digit run beyond the int range makes int.Parse throw
                            // OverflowException, which this method does not catch.
                            Regex number_regex = new Regex(@"\d+");
                            // Since exactly one kind survived the checks, exactly one of these
                            // branches runs; the final else is the explicit-list case.
                            if (nearest_commands.Count > 0)
                            {
                                choosed_variant = Band_set_variants.nearest;
                                // nearest_commands holds exactly one entry here, because a second
                                // one would have raised the kind count to 2.
                                Match m = number_regex.Match(nearest_commands[0]);
                                band_quantity = int.Parse(m.ToString());
                                // The upper bound is all bands of 8 beams; with 6 bands per beam,
                                // 1–48 is accepted.
                                if (band_quantity == 0 || band_quantity > (double)bcount_from_band_set * beam_quantity_in_one_modul)
                                {
                                    input_is_correct = false;
                                    log.Add("В предписании для " + bset_description +
                                            " набора полос присутствует строка");
                                    log.Add(m.ToString());
                                    log.Add($"Источник не может быть вырезан из {band_quantity} ближайших полос.");
                                    return;
                                }
                                inscription.Add($"Считать {band_quantity} ближайших к источнику попарно различных полос.");
                            }
                            else if (next_commands.Count > 0)
                            {
                                // Reachable only for the additional set, because "next" lines in a
                                // general-set block were rejected before the kind count.
                                choosed_variant = Band_set_variants.next;
                                Match m = number_regex.Match(next_commands[0]);
                                band_quantity = int.Parse(m.ToString());
                                // Same bound as nearest: zero, or a count above the product of
                                // bands per beam and beams per modul, is rejected.
                                if (band_quantity == 0 || band_quantity > (double)bcount_from_band_set * beam_quantity_in_one_modul)
                                {
                                    input_is_correct = false;
                                    log.Add("В предписании для " + bset_description +
                                            " набора полос присутствует строка");
                                    log.Add(m.ToString());
                                    log.Add($"Источник не может быть вырезан из {band_quantity} полос.");
                                    return;
                                }
                                inscription.Add($"Считать {band_quantity}попарно различных полос, ближайших к источнику среди тех, что не вошли в основной набор.");
                            }
                            else if (distance_commands.Count > 0)
                            {
                                    // The dist_nearest_commands[0] read below always exists,
                                    // because the pair checks above rejected a distance without
                                    // dist_nearest.
                                    choosed_variant = Band_set_variants.distance;
                                    Match m = number_regex.Match(distance_commands[0]);
                                    distance_sec = int.Parse(m.ToString());
                                    // Distances are entered in whole arcminutes and must be 1–600
                                    // (up to 10°).
                                    if (distance_sec == 0 || distance_sec > 600)
                                    {
                                        input_is_correct = false;
                                        log.Add("В предписании для " + bset_description +
                                                " набора полос присутствует строка");
                                        log.Add(m.ToString());
                                        log.Add($"Минимальное расстояние не может быть равно {distance_sec} угловых минут.");
                                        return;
                                    }
                                    // The band count comes from the dist_nearest line and is
                                    // checked with the same bound as nearest.
                                    m = number_regex.Match(dist_nearest_commands[0]);
                                    band_quantity = int.Parse(m.ToString());
                                    if (band_quantity == 0 || band_quantity > (double)bcount_from_band_set * beam_quantity_in_one_modul)
                                    {
                                        input_is_correct = false;
                                        log.Add("В предписании для " + bset_description +
                                                " набора полос присутствует строка");
                                        log.Add(m.ToString());
                                        log.Add($"Источник не может быть вырезан из {band_quantity} полос.");
                                        return;
                                    }
                                    inscription.Add($"Считать {band_quantity}попарно различных полос, ближайших к источнику среди тех, что находятся от него на расстоянии не менее {distance_sec} угловых минут.");
                                    // Stored in arcseconds: e.g. 10 arcminutes become 600.
                                    distance_sec*=60.0;
                                }
                                else if (location_commands.Count > 0)
                                {
                                    // Uses the same 1–600 arcminute check as distance but reads no
                                    // band count, so band_quantity stays 0; "location: 5" is
                                    // stored as 300.
                                    choosed_variant = Band_set_variants.location;
                                    Match m = number_regex.Match(location_commands[0]);
                                    distance_sec = int.Parse(m.ToString());
                                    if (distance_sec == 0 || distance_sec > 600)
                                    {
                                        input_is_correct = false;
                                        log.Add("В предписании для " + bset_description +
                                                " набора полос присутствует строка");
                                        log.Add(m.ToString());
                                        log.Add($"Расстояние не может быть равно {distance_sec} угловых минут, это слишком много.");
                                        return;
                                    }
                                    inscription.Add($"Считать все полосы, находящиеся не дальше {distance_sec} угловых минут от источника.");
                                    distance_sec *= 60.0;
                                }
                            else
                            {
                                // Both ends of the declination range must map to the same
                                // registrator. When the lookup fails the sign of the declination
                                // picks it instead: positive gives 1, zero or negative gives 2.
                                int registrator_number = Registrator_number(delta_begin_sec, out input_is_correct, out string information);
                                if (!input_is_correct)
                                    if (delta_begin_sec > 0) registrator_number = 1;
                                    else registrator_number = 2;
                                // With both lookups failing, a negative begin and a positive end
                                // give 2 and 1, so the range is rejected just below.
                                int registrator_number2 = Registrator_number(delta_end_sec, out input_is_correct, out information);
                                if (!input_is_correct)
                                    if (delta_end_sec > 0) registrator_number2 = 1;
                                    else registrator_number2 = 2;
                                // An explicit module/beam/band list belongs to a single
                                // registrator, so a range spanning two cannot use it.
                                if (registrator_number != registrator_number2)
                                {
                                    input_is_correct = false;
                                    message = "Ближайшие регистраторы для склонений " +
                                               Form1.Astrometry.Coordinate_for_print(delta_begin_sec);
                                    message += " и " + Form1.Astrometry.Coordinate_for_print(delta_end_sec) +
                                                " имеют разные номера.";
                                    log.Add(message);
                                    log.Add("Такой широкий диапазон склонений нельзя вырезать по одному и тому же явно заданному номеру луча.");
                                    log.Add("Ограничьте этот диапазон, а для всех остальных склонений задайте другие способы вырезания.");
                                    return;
                                }
                                // Joins the whole block so modul/beam/band ordering can be checked
                                // across line breaks; comment lines are not skipped here.
                                string integrated_string = "";
                                for (int i = start_index; i <= end_index; i++)
                                    integrated_string = integrated_string + " " + input_string_collection[i];
                                // Each line is prefixed with a space, and a null entry
                                // concatenates as an empty string, so words from adjacent lines
                                // never merge.
                                char[] word_separators = { ':', ' ' };
                                // Splitting on ':' and spaces turns "modul: 1 beam: 2" into modul,
                                // 1, beam, 2, so keywords become standalone words unless glued to
                                // other text.
                                string[] words = integrated_string.Split(word_separators, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string str in words)
                                {
                                    // Words before the first "modul" are scanned for beam or band
                                    // keywords; the suffix test also catches keywords glued to
                                    // preceding text.
                                    if (str.Length > 4 && str.Substring(str.Length - 5) == "modul") break;
                                    // modul_commands[0] exists here because the modul check above
                                    // passed; it is only quoted in the log.
                                    if (str.Length > 3 && str.Substring(str.Length - 4) == "beam")
                                    {
                                        input_is_correct = false;
                                        log.Add("В предписании для " + bset_description +
                                                " набора полос слово 'beam'");
                                        log.Add("встречается раньше строки");
                                        log.Add(modul_commands[0]);
                                        log.Add("Луч не может быть задан раньше модуля.");
                                        return;
                                    }
                                    // The 27-character suffix is exactly the length of
                                    // "general_band_set_sum_as_set".
                                    if (str.Length > 26 && str.Substring(str.Length - 27) ==
                                        "general_band_set_sum_as_set")
                                    {
                                        input_is_correct = false;
                                        log.Add("В предписании для " + bset_description +
                                                " набора полос слово 'general_band_set_sum_as_set'");
                                        log.Add("встречается раньше строки");
                                        log.Add(modul_commands[0]);
                                        log.Add("Полосы не могут быть заданы раньше модуля.");
                                        return;
                                    }
                                }
                                // The pieces are paired one-to-one with modul_commands through the
                                // shift below, so each piece carries the beams and band lists for
                                // one module.
                                string[] modul_separated_rows =
                                    Servis.Split_from_regex_without_empty_strings(modul_regex, integrated_string);
                                int index_shift = 0;
                                // index_shift is 1 when the split yields a leading piece before
                                // the first "modul"; that piece is skipped, and i - index_shift
                                // maps each later piece to its modul match in modul_commands.
                                if (integrated_string.Substring(modul_commands[0].Length) != modul_commands[0]) index_shift++;
                                for (int i = index_shift; i < modul_separated_rows.Length; i++)
                                {
                                    string irow = modul_separated_rows[i];
                                    words = irow.Split(word_separators, StringSplitOptions.RemoveEmptyEntries);
                                    // Within one module piece, words up to the first one ending in
                                    // beam are scanned; a band-list keyword among them means bands
                                    // were given before any beam.
                                    foreach (string str in words)
                                    {
                                        if (str.Length > 3 && str.Substring(str.Length - 4) == "beam") break;
                                        if (str.Length > 26 && str.Substring(str.Length - 27) ==
                                            "general_band_set_sum_as_set")
                                        {
                                            input_is_correct = false;
                                            log.Add("В строке");
                                            log.Add(str);
                                            log.Add(
                                                "слово 'general_band_set_sum_as_set' встречается раньше описания луча");
                                            log.Add("Полосы не могут быть заданы раньше луча.");
                                            return;
                                        }
                                    }
                                    // A module piece without any "beam: n" fails; for example,
                                    // "modul: 1 modul: 2 beam: 3" leaves the first module with no
                                    // beam.
                                    if (!beam_regex.IsMatch(irow))
                                    {
                                        input_is_correct = false;
                                        log.Add("В строке");
                                        log.Add(modul_commands[i - index_shift] + irow);
                                        log.Add("Не найдено описание луча.");
                                        log.Add("Задайте описание луча, например 'beam: 1'.");
                                        return;
                                    }

                                    // The module's number is read from its own modul match rather
                                    // than from the piece text, then checked against
                                    // 1..modul_quantity_in_one_registrator.
                                    Match m = number_regex.Match(modul_commands[i - index_shift]);
                                    int modul_number = int.Parse(m.ToString());
                                    // Modules are numbered 1–6.
                                    if (modul_number == 0 || modul_number > modul_quantity_in_one_registrator)
                                    {
                                        input_is_correct = false;
                                        log.Add("Найдена строка");
                                        log.Add(modul_commands[i - index_shift]);
                                        log.Add($"Модуль должен иметь номер от 1 до {modul_quantity_in_one_registrator}");
                                        return;
                                    }
                                    // beam_columns keeps this piece's beam matches in file order;
                                    // beam_columns[j - beam_index_shift] is the beam whose
                                    // trailing text is beam_separated_rows[j].
                                    MatchCollection matches = beam_regex.Matches(irow);
                                    List<string> beam_columns = new List<string>(matches.Count);
                                    foreach (Match match in matches)
                                    {
                                        beam_columns.Add(match.ToString());
                                    }

                                    string[] beam_separated_rows =
                                        Servis.Split_from_regex_without_empty_strings(beam_regex, irow);
                                    int beam_index_shift = 0;
                                    // Same shift idea as for modules: a leading piece before the
                                    // first "beam" in this row is skipped so j - beam_index_shift
                                    // indexes the matching beam.
                                    if (irow.Substring(beam_commands[0].Length) != beam_commands[0]) beam_index_shift++;
                                    // A module piece such as " beam: 2
                                    // general_band_set_sum_as_set: all beam: 3
                                    // general_band_set_sum_as_set: 1-2" holds beams 2 and 3, each
                                    // followed by its own band list.
                                    for (int j = beam_index_shift;
                                         j < beam_separated_rows.Length;
                                         j++)
                                    {
                                        m = number_regex.Match(
                                            beam_columns[j - beam_index_shift]);
                                        // The beam number comes from its beam match and must lie
                                        // in 1..beam_quantity_in_one_modul.
                                        int beam_number = int.Parse(m.ToString());
                                        // Beams are numbered 1–8.
                                        if (beam_number == 0 || beam_number > beam_quantity_in_one_modul)
                                        {
                                            input_is_correct = false;
                                            log.Add("Найдена строка");
                                            log.Add(beam_columns[j - beam_index_shift]);
                                            log.Add($"Луч должен иметь номер от 1 до {beam_quantity_in_one_modul}");
                                            return;
                                        }

                                        string str = beam_separated_rows[j];
                                        matches = band_set_sum_regex.Matches(str);
                                        // The text after a beam, up to the next beam, must contain
                                        // a band list; "beam: 2 beam: 3
                                        // general_band_set_sum_as_set: all" leaves beam 2 without
                                        // one.
                                        if (matches.Count == 0)
                                        {
                                            input_is_correct = false;
                                            log.Add("В строке");
                                            log.Add(beam_columns[j - beam_index_shift] + str);
                                            log.Add("Не найдено описание полос.");
                                            return;
                                        }
                                        List<string> beam_band_set_sum_commands = new List<string>();
                                        foreach (Match match in matches)
                                        {
                                            beam_band_set_sum_commands.Add(match.ToString());
                                        }
                                        // Each beam takes exactly one band list; a second one in
                                        // the same piece is an error.
                                        if (matches.Count > 1)
                                        {
                                            input_is_correct = false;
                                            log.Add("В строке");
                                            log.Add(beam_columns[j - beam_index_shift] + str);
                                            log.Add("Найдено более одного описания полос:");
                                            log.AddRange(beam_band_set_sum_commands);
                                            return;
                                        }

                                        // Band numbers for this beam, kept in insertion order;
                                        // bcount_from_band_set + 1 serves as the whole-set marker.
                                        List<int> number_of_band_from_str = new List<int>();
                                        char[] band_separators = { ':', ',' };
                                        // Splitting on ':' and ',' leaves the keyword at index 0;
                                        // items from index 1 are plain numbers or "a-b" ranges.
                                        string[] strcolumns = beam_band_set_sum_commands[0].Split(band_separators);
                                        // "general_band_set_sum_as_set: 1-3, 5" splits into the
                                        // keyword, " 1-3" and " 5"; "all" is looked for only in
                                        // the first item.
                                        Regex general_band_set_exemplare_all = new Regex("all");
                                        if (general_band_set_exemplare_all.IsMatch(strcolumns[1]))
                                        {
                                            number_of_band_from_str = new List<int>();
                                            number_of_band_from_str.Add(bcount_from_band_set + 1);
                                        }
                                        else
                                        {
                                            List<string> dashed_band_collection = new List<string>();
                                            bool all_bands_chosen = false;
                                            for (int k = 1; k < strcolumns.Length; k++)
                                            {
                                                // Items that do not parse as one integer are assumed
                                                // to be ranges and handled after all single numbers.
                                                try
                                                {
                                                    // int.Parse allows leading and trailing white space,
                                                    // so " 5" parses as 5, while " 1-3" throws and is
                                                    // queued as a range.
                                                    int band_number = int.Parse(strcolumns[k]);
                                                    // If bcount_from_band_set is 6, band 7 marks the
                                                    // whole set and 8 is rejected.
                                                    if (band_number < 1 || band_number > bcount_from_band_set + 1)
                                                    {
                                                        input_is_correct = false;
                                                        log.Add("В строке");
                                                        log.Add(irow);
                                                        log.Add($"Найден номер полосы, равный {band_number}");
                                                        log.Add(
                                                            $"номер полосы должен иметь значение от 1 до {bcount_from_band_set + 1}");
                                                        return;
                                                    }

                                                    // Naming the whole-set number anywhere collapses the
                                                    // list to that single entry and ignores the rest.
                                                    if (band_number == bcount_from_band_set + 1)
                                                    {
                                                        number_of_band_from_str = new List<int>();
                                                        number_of_band_from_str.Add(bcount_from_band_set + 1);
                                                        all_bands_chosen = true;
                                                        break;
                                                    }
                                                    // Duplicates are dropped, so "2,2,2" yields one
                                                    // band.
                                                    if (!number_of_band_from_str.Contains(band_number))
                                                        number_of_band_from_str.Add(band_number);
                                                }
                                                catch
                                                {
                                                    // Any parse failure lands here, including an empty
                                                    // item; whether the item is a real range is decided
                                                    // only in the second pass.
                                                    dashed_band_collection.Add(strcolumns[k]);
                                                }
                                            }

                                            // Once a single number has chosen the whole set, the
                                            // queued ranges are not parsed at all, so a malformed
                                            // range after it goes unreported.
                                            if (!all_bands_chosen)
                                            foreach (string dashed_band in dashed_band_collection)
                                            {
                                                // " 1-3" splits into " 1" and "3", giving band_ot 1
                                                // and band_do 3. An item without '-' has no second
                                                // part, so reading it fails and is logged.
                                                strcolumns = dashed_band.Split(new char[] { '-' });
                                                int band_ot = 0;
                                                int band_do = 0;
                                                try
                                                {
                                                    band_ot = int.Parse(strcolumns[0]);
                                                    band_do = int.Parse(strcolumns[1]);
                                                }
                                                catch
                                                {
                                                    input_is_correct = false;
                                                    log.Add("По каким-то причинам строка ");
                                                    log.Add(dashed_band);
                                                    log.Add("была воспринята как диапазон номеров полос, но ее не удается прочитать таким образом.");
                                                    return;
                                                }
                                                // Both endpoints use the same
                                                // 1..bcount_from_band_set + 1 bound as single
                                                // numbers.
                                                if (band_ot < 1 || band_ot > bcount_from_band_set + 1 ||
                                                    band_do < 1 || band_do > bcount_from_band_set + 1)
                                                {
                                                    input_is_correct = false;
                                                    log.Add("В строке");
                                                    log.Add(irow);
                                                    log.Add("Найден диапазон полос " + dashed_band);
                                                    log.Add(
                                                        $"номер полосы должен иметь значение от 1 до {bcount_from_band_set + 1}");
                                                    return;
                                                }
                                                // A range touching the whole-set number, e.g. "3-7"
                                                // when bcount_from_band_set is 6, replaces
                                                // everything with that single number and stops
                                                // reading ranges.
                                                if (band_ot == bcount_from_band_set + 1 ||
                                                    band_do == bcount_from_band_set + 1)
                                                {
                                                    number_of_band_from_str = new List<int>();
                                                    number_of_band_from_str.Add(bcount_from_band_set + 1);
                                                    break;
                                                }

                                                // Ranges may be written backwards; "5-2" gives bands
                                                // 2 to 5.
                                                if (band_ot > band_do)
                                                {
                                                    temp_buf = band_ot;
                                                    band_ot = band_do;
                                                    band_do = temp_buf;
                                                }

                                                // Merging skips numbers already present, so "5, 1-3"
                                                // yields 5, 1, 2, 3 in that order.
                                                for (int k = band_ot; k <= band_do; k++)
                                                    if (!number_of_band_from_str.Contains(k))
                                                        number_of_band_from_str.Add(k);
                                                // Listing every band of the beam (e.g. 1-6 with six
                                                // bands) is replaced by the single whole-set number,
                                                // just like "all".
                                                if (number_of_band_from_str.Count == bcount_from_band_set)
                                                {
                                                    // The collapse check runs only after a range has
                                                    // been merged, so a list made only of single numbers
                                                    // is kept as written even if it names every band.
                                                    number_of_band_from_str = new List<int>();
                                                    number_of_band_from_str.Add(bcount_from_band_set + 1);
                                                    break;
                                                }
                                            }
                                        }
                                        // Each band number becomes one result entry, so a beam
                                        // given as the whole set contributes exactly one
                                        // BSA3_band.
                                        foreach (int band_number in number_of_band_from_str)
                                        {
                                            // Registrator, module, beam and band are combined into
                                            // a BSA3_band; the first failure stops parsing and
                                            // logs the four numbers.
                                            // The whole-set number is not in the band table, so that band is built as
                                            // Bands_from_declination builds it.
                                            if (band_number == bcount_from_band_set + 1) result.Add(new BSA3_band(registrator_number, modul_number, beam_number, band_number, 0,
                                                                out input_is_correct, out information));
                                            else result.Add(BSA3_band_return(registrator_number, modul_number, beam_number, band_number,
                                                                out input_is_correct, out information));
                                            if (!input_is_correct)
                                            {
                                                log.Add("При попытке сформировать следующую полосу:");
                                                // The log records registrator, module, beam and band
                                                // along with the callee's information text, so the
                                                // failing combination can be located.
                                                log.Add($"Регистратор: {registrator_number}, модуль: {modul_number}, луч: {beam_number}, полоса: {band_number}");
                                                log.Add("Возникли проблемы:");
                                                log.Add(information);
                                                // The partial result is dropped with the local list,
                                                // and the stored band-set fields keep their earlier
                                                // values.
                                                return;
                                            }
                                        }
                                    }
                                }
                                // Reached only after every module, beam and band list was built
                                // without failure.
                                choosed_variant = Band_set_variants.numbers;
                            }
                            // The fields are written only here, at the end of a successful path;
                            // every earlier return leaves them unchanged. Because this is a struct
                            // method, the writes land in the instance it is called on.
                            if (general_or_add_band_set == Form1.Source.General_or_add_band_set.general_band_set)
                            {
                                general_band_set_variant = choosed_variant;
                                // An empty result keeps the previously stored list, so non-numeric
                                // variants do not clear an existing band list.
                                if (result.Count > 0)
                                {
                                    general_band_set = new List<BSA3_band>();
                                    general_band_set.AddRange(result);
                                }

                                // band_quantity and distance_sec are stored even when zero, so
                                // switching to location or numbers clears an earlier band count.
                                band_quantity_general_band_set = band_quantity;
                                distance_general_band_set_sec = distance_sec;
                            }
                            else
                            {
                                add_band_set_variant = choosed_variant;
                                if (result.Count > 0)
                                {
                                    add_band_set = new List<BSA3_band>();
                                    add_band_set.AddRange(result);
                                }

                                band_quantity_add_band_set = band_quantity;
                                distance_add_band_set_sec = distance_sec;
                            }
                        }
                    }
                }

                /// <summary>
                /// Variant stored for the general set by the last Variant_choise call that reached
                /// its final stores.
                /// </summary>
                internal Band_set_variants General_band_set_variant
                {
                    get { return general_band_set_variant; }
                }
                /// <summary>
                /// General-set band count from nearest, next or dist_nearest; 0 after location or
                /// numbers.
                /// </summary>
                internal int Band_quantity_general_band_set
                {
                    get { return band_quantity_general_band_set; }
                }
                /// <summary>
                /// General-set distance, already converted to arcseconds (entered minutes times
                /// 60); 0 after nearest, next or numbers.
                /// </summary>
                internal double Distance_general_band_set_sec
                {
                    get { return distance_general_band_set_sec; }
                }
                /// <summary>
                /// Returns a new list so callers cannot alter the stored set; the BSA3_band items
                /// themselves are not duplicated.
                /// </summary>
                internal List<BSA3_band> General_band_set_clone
                {
                    // Requires general_band_set to be non-null, since List.AddRange throws
                    // ArgumentNullException on null. After a non-numeric variant the copy still
                    // reflects the last explicit list.
                    get
                    {
                        List<BSA3_band> result = new List<BSA3_band>();
                        result.AddRange(general_band_set);
                        return result;
                    }
                }
                /// <summary>
                /// Additional-set counterpart of General_band_set_variant; only this set can hold
                /// next.
                /// </summary>
                internal Band_set_variants Add_band_set_variant
                {
                    get { return add_band_set_variant; }
                }
                /// <summary>
                /// Additional-set band count from nearest, next or dist_nearest; 0 after location
                /// or numbers.
                /// </summary>
                internal int Band_quantity_add_band_set
                {
                    get { return band_quantity_add_band_set; }
                }
                /// <summary>
                /// Additional-set distance in arcseconds; 0 after nearest, next or numbers.
                /// </summary>
                internal double Distance_add_band_set_sec
                {
                    get { return distance_add_band_set_sec; }
                }
                /// <summary>
                /// Copies add_band_set the same way General_band_set_clone copies the general list,
                /// with the same non-null requirement.
                /// </summary>
                internal List<BSA3_band> Add_band_set_clone
                {
                    get
                    {
                        List<BSA3_band> result = new List<BSA3_band>();
                        result.AddRange(add_band_set);
                        return result;
                    }
                }
                /// <summary>
                /// Returns a copy of the human-readable description lines built while parsing.
                /// </summary>
                internal List<string> Inscription_clone
                {
                    // Variant_choise only appends to inscription, so after calls for both sets the
                    // copy holds both descriptions in call order.
                    get
                    {
                        List<string> result = new List<string>(inscription.Count);
                        result.AddRange(inscription);
                        return result;
                    }
                }
            }
        }
    }
}
