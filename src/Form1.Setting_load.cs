/*
 * Reads the settings file into the main form's controls and into the static Settings class, then
 * fills in defaults when the form loads, and handles the buttons that pick the theoretical-spectra
 * folder, one theoretical spectrum file and the result folder. Setting_load gets the file's lines
 * from Servis.Reading_of_files and tests each line against fixed key words by substring match;
 * most keys set a control, and a few set a Settings field. Form1_Load calls Setting_load first and
 * only then fills the theoretical-spectra list, because that list depends on both the loaded
 * folder path and the Angle_size radio button. It then checks a default radio button in groups
 * left with none checked, copies the loaded observation dates into the date text boxes, and sets
 * Settings.general_form_is_loaded as its final step.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Parses the lines of the "settings" file in two passes: the first finds only the
        /// theoretical-spectra directory, and the second tests every other key against every line.
        /// Keys are found by unanchored substring match, so a key can sit anywhere in a line and
        /// the rest of the line is read as its value. Values are taken either as the field after
        /// the first separator or by searching the line for a word such as "yes". A key that is
        /// absent leaves its control or Settings field as it was.
        /// </summary>
        internal void Setting_load()
        {
            // Tab or space separator, used for numbers, dates and short text values, so
            // "manual_center_number 120" and "manual_center_number\t120" both give "120" as field
            // 1.
            char[] razdelit = { '\t', ' ' };
            // Tab-only separator, used for paths so that spaces inside a path survive the split:
            // "standart_way\tC:\My data" gives "C:\My data" as field 1, where razdelit would cut
            // it at "My".
            char[] razdelit_tab = { '\t' };

            bool completed;
            string mistake_information;
            string[] setting;
            // Reading_of_files returns the file's lines in setting, and reports through completed
            // and mistake_information whether the read worked.
            Servis.Reading_of_files("settings", out setting, out completed, out mistake_information);
            // The message is only informative; execution goes on into both loops with whatever
            // setting holds.
            if (completed == false)
                MessageBox.Show("Не обнаружен файл настроек settings");
            // Shared by many checkbox keys below: it matches "yes" anywhere in the line, so the
            // value needs no fixed position, and any line with that key but without "yes" counts
            // as "no".
            Regex num_yes = new Regex("yes");
            Regex directory = new Regex("way_to_theoretical_spectra_directory");
            // First pass, kept apart from the main loop: it stops at the first line that carries
            // the directory key.
            for (int i = 0; i < setting.Length; i++)
            {
                if (directory.IsMatch(setting[i]))
                {
                    // Only a tab splits this line, so a path with spaces stays in one piece as
                    // field 1.
                    string[] way = setting[i].Split(razdelit_tab, StringSplitOptions.RemoveEmptyEntries);
                    string dir = "";
                    try
                    {
                        // A key line with no value after a tab leaves way with one element, and
                        // indexing way[1] throws.
                        dir = way[1];
                    }
                    catch
                    {
                        // A key line without a value ends the search at once rather than going on
                        // to later lines with the same key.
                        break;
                    }

                    // Only a folder that exists on disk replaces the stored path; otherwise
                    // Settings keeps the path it held before this method ran.
                    if (Directory.Exists(dir))
                        Settings.way_to_theoretical_spectra_directory = dir;
                    // The search ends at the first key line whether or not its folder exists, so a
                    // later line with the same key is never read.
                    break;
                }
            }

            // Second pass: every block below is tested against every line and none of them stops
            // the others, so one line can set several things if it holds several key words, and a
            // later line with the same key overwrites what an earlier line set.
            for (int i = 0; i < setting.Length; i++)
            {
                // Every Regex in this loop is built again for each line; none keeps state between
                // lines, and none is anchored unless its pattern says so.
                Regex manual_left_zero_number = new Regex("manual_left_zero_number");
                if (manual_left_zero_number.IsMatch(setting[i]))
                {
                    string[] buf = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        // A missing field 1 or a value int.Parse rejects (such as "12.5" or "abc")
                        // throws, and the empty catch keeps the value Settings had before.
                        Settings.manual_left_zero_number = int.Parse(buf[1]);
                    }
                    catch { }
                }

                Regex manual_right_zero_number = new Regex("manual_right_zero_number");
                if (manual_right_zero_number.IsMatch(setting[i]))
                {
                    string[] buf = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        // Same rule as the left value: a line whose field 1 does not parse leaves
                        // the stored number unchanged.
                        Settings.manual_right_zero_number = int.Parse(buf[1]);
                    }
                    catch { }
                }

                Regex manual_center_number = new Regex("manual_center_number");
                if (manual_center_number.IsMatch(setting[i]))
                {
                    string[] buf = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        Settings.manual_center_number = int.Parse(buf[1]);
                    }
                    catch { }
                }

                Regex manual_source_lenght_point = new Regex("manual_source_lenght_point");
                if (manual_source_lenght_point.IsMatch(setting[i]))
                {
                    string[] buf = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        // The key spelling "lenght" must match the file exactly, since the match
                        // is literal text.
                        Settings.manual_source_lenght_point = int.Parse(buf[1]);
                    }
                    catch { }
                }




                Regex standart_dir = new Regex("standart_way");
                if (standart_dir.IsMatch(setting[i]))
                {
                    // A path value, so the split is on tabs only.
                    string[] way = setting[i].Split(razdelit_tab, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        // A key line with no tab-separated value throws on way[1] and is ignored
                        // by the empty catch; the stored path is not checked for existence, unlike
                        // the theoretical-spectra folder.
                        Settings.standart_way = way[1];
                    }
                    catch { }
                }

                // Uses the full key text, so the line must contain the whole phrase, not just
                // "initial_directory".
                Regex initial_directory_for_file_open_dialog = new Regex("initial_directory_for_data_file_open_file_dialog");
                if (initial_directory_for_file_open_dialog.IsMatch(setting[i]))
                {
                    string[] way = setting[i].Split(razdelit_tab, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        Settings.initial_directory_for_data_file_open_file_dialog = way[1];
                    }
                    catch { }
                }



                Regex result_dir = new Regex("way_to_result_directory");
                if (result_dir.IsMatch(setting[i]))
                {
                    // Tab-only split again, so a result folder path with spaces is kept whole.
                    string[] way = setting[i].Split(razdelit_tab, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        Settings.way_to_result_directory = way[1];
                    }
                    catch { }
                }

                Regex first_date = new Regex("first_observation_date");
                if (first_date.IsMatch(setting[i]))
                {
                    // The date is read as three separate fields in day, month, year order after
                    // the key.
                    string[] date = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        int day = int.Parse(date[1]);
                        int month = int.Parse(date[2]);
                        int year = int.Parse(date[3]);
                        // The DateTime constructor throws for an impossible date, such as month 13
                        // or day 31 in a 30-day month, and a missing field throws on the index;
                        // both cases are swallowed and the stored date stays as it was.
                        Settings.first_observation_date = new DateTime(year, month, day);
                    }
                    catch { }
                }

                Regex last_date = new Regex("last_observation_date");
                if (last_date.IsMatch(setting[i]))
                {
                    // Same day, month, year layout as the first date.
                    string[] date = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        int day = int.Parse(date[1]);
                        int month = int.Parse(date[2]);
                        int year = int.Parse(date[3]);
                        Settings.last_observation_date = new DateTime(year, month, day);
                    }
                    catch { }
                }

                //режим загрузки данных
                Regex data_regime_settings = new Regex("Data_type_groupBox");
                // The three data radio buttons form one group, so checking one of them unchecks
                // the others in the same container.
                if (data_regime_settings.IsMatch(setting[i]))
                {
                    // "RK16" is tested first and wins over "long_data" when a line contains both.
                    bool RK16_check_in_data_regime = new Regex("RK16").IsMatch(setting[i]);
                    if (RK16_check_in_data_regime)
                        RK16_radioButton.Checked = true;
                    else
                    {
                        // Any value other than RK16 or long_data, including none at all, falls
                        // through to the short-data button.
                        bool long_data_regime_is = new Regex("long_data").IsMatch(setting[i]);
                        if (long_data_regime_is)
                            Long_data_radioButton.Checked = true;
                        else
                            Short_data_radiobutton.Checked = true;
                    }
                }

                //режим работы
                Regex regime_settings = new Regex("Regime_groupBox");
                if (regime_settings.IsMatch(setting[i]))
                {
                    // Checked in order: tracing, then velocity, then other actions; the first that
                    // matches is selected.
                    Regex CME_tracing_is_ok = new Regex("CME_tracing");
                    Regex CME_speed_determination_is_ok = new Regex("CME_velocity");
                    // The key word is spelled "Othets_actions" and must appear exactly so in the
                    // file.
                    Regex others_is_ok = new Regex("Othets_actions");
                    if (CME_tracing_is_ok.IsMatch(setting[i]))
                        CME_tracing_radioButton.Checked = true;
                    else
                    {
                        if (CME_speed_determination_is_ok.IsMatch(setting[i]))
                            CME_velocity_radioButton.Checked = true;
                        else
                        {
                            // Cutting-and-processing is the fallback when the line names none of
                            // the three modes.
                            if (others_is_ok.IsMatch(setting[i]))
                                Others_radioButton.Checked = true;
                            else
                                Cutting_and_processing_sourse_radioButton.Checked = true;
                        }
                    }
                }

                //способ выделения вырезки по координатам или по номеру
                Regex source_cutting_mode_selector_string = new Regex("source_cutting_mode_selector");
                if (source_cutting_mode_selector_string.IsMatch(setting[i]))
                {
                    // Culmination point is tested before the ready-array mode; if neither word is
                    // present the alpha-and-delta mode is selected.
                    Regex from_source_culmination_point = new Regex("cutting_from_culmination_point_and_beam_number");
                    Regex from_ready_array = new Regex("cutting_from_ready_array");
                    if (from_source_culmination_point.IsMatch(setting[i]))
                        cutting_from_culmination_point_and_beam_number_radioButton.Checked = true;
                    else
                    {
                        if (from_ready_array.IsMatch(setting[i]))
                            cutting_from_ready_array_radioButton.Checked = true;
                        else
                            cutting_from_alpha_and_delta_radioButton.Checked = true;

                    }
                }

                //содержит ли список источников названия
                Regex source_list_containts_string = new Regex("source_list_containts_names");
                if (source_list_containts_string.IsMatch(setting[i]))
                {
                    // Unlike most checkbox keys below, this one sets the box in both directions,
                    // so the file can also clear it.
                    if (num_yes.IsMatch(setting[i]))
                        source_name_checkBox.Checked = true;
                    else
                        source_name_checkBox.Checked = false;
                }

                //год из которого берутся координаты
                Regex Coordinate_year = new Regex("coordinate_year");
                if (Coordinate_year.IsMatch(setting[i]))
                {
                    // Takes the first run of four digits in the line as the year:
                    // "coordinate_year\t1950" gives "1950", and "12345" would give "1234". A line
                    // with no four-digit run leaves the text box as it was.
                    Regex Year_from_coordinate_year = new Regex(@"\d\d\d\d");
                    Match buf = Year_from_coordinate_year.Match(setting[i]);
                    if (buf.Success)
                        coordinate_year_textBox.Text = buf.ToString();
                }

                //номер полосового фильтра
                Regex Band_number_listBox_SelectedIndex = new Regex("Band_number_ListBox_SelectedIndex");
                if (Band_number_listBox_SelectedIndex.IsMatch(setting[i]))
                {
                    // Matches a single digit, the first one anywhere in the line, so the stored
                    // index is always 0 to 9; a value of 12 would be read as 1.
                    Regex reg_num = new Regex(@"\d");
                    Match number = reg_num.Match(setting[i]);
                    if (number.Success)
                    {
                        // The index is only stored here; it is applied to the list box after the
                        // loop, where a value out of the list's range falls back to 0.
                        Settings.Band_number_ListBox_SelectedIndex = int.Parse(number.ToString());
                    }
                }

                //величина свертки
                Regex Svertka_regime = new Regex("Svertka_regime");
                if (Svertka_regime.IsMatch(setting[i]))
                {
                    // Same single-digit reading as the band index: the first digit in the line is
                    // taken.
                    Regex reg_num = new Regex(@"\d");
                    Match number = reg_num.Match(setting[i]);
                    if (number.Success)
                    {
                        // Unlike the band index, this value goes straight to the list box's
                        // SelectedIndex.
                        Svertka_regime_listBox.SelectedIndex = int.Parse(number.ToString());
                    }
                }

                Regex Way_selector = new Regex("Way_selector");
                if (Way_selector.IsMatch(setting[i]))
                {
                    // "Standart_way" selects the standard-path button; any other value selects
                    // manual file choice.
                    Regex Standart_way = new Regex("Standart_way");
                    if (Standart_way.IsMatch(setting[i]))
                        Standart_way_radioButton.Checked = true;
                    else
                        Manual_file_selector_radioButton.Checked = true;
                }

                Regex Data_selector = new Regex("Data_selector");
                if (Data_selector.IsMatch(setting[i]))
                {
                    // Searching all files is tested first, then dates from a file, then the
                    // date-from-form button as fallback; Form1_Load later checks the
                    // date-from-form button regardless of what is set here.
                    Regex Search_of_source_in_all_files = new Regex("Search_of_source_in_all_files");
                    if (Search_of_source_in_all_files.IsMatch(setting[i]))
                        Search_of_source_in_all_files_radioButton.Checked = true;
                    else
                    {
                        Regex Dates_from_file = new Regex("Dates_from_file");
                        if (Dates_from_file.IsMatch(setting[i]))
                            Dates_from_file_radioButton.Checked = true;
                        else
                            File_selector_by_date_from_form_radioButton.Checked = true;
                    }
                }


                //счет флуктуаций
                Regex Count_flux = new Regex("Count_flux");
                // Only sets the box on "yes"; a "no" leaves it in whatever state it already had,
                // so this key can turn the option on but never off.
                if (Count_flux.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Flux_checkBox.Checked = true;

                //счет классического индекса мерцаний
                Regex Count_Classic_scint_index = new Regex("Count_Classic_scint_index");
                if (Count_Classic_scint_index.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Classic_scint_index_checkBox.Checked = true;

                //счет индекса мерцаний по фрагментам ?
                Regex Count_Scint_index_from_partial_fragment = new Regex("Count_Scint_index_from_partial_fragment");
                // Same one-way rule: the line can check the box but not clear it.
                if (Count_Scint_index_from_partial_fragment.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Scint_index_from_partial_fragment_checkBox.Checked = true;

                //счет индекса мерцаний на основе спектра ?
                Regex Count_Scint_index_from_power_spectrum = new Regex("Count_Scint_index_from_power_spectrum");
                if (Count_Scint_index_from_power_spectrum.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Scint_index_from_power_spectrum_checkBox.Checked = true;

                //счет коэффициента асимметрии ?
                Regex Count_Assimetry_coefficient = new Regex("Count_Assimetry_coefficient");
                if (Count_Assimetry_coefficient.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Assimetry_coefficient_checkBox.Checked = true;

                //счет углового размера и индекса турбулентности
                Regex Count_Size_and_turbulence_index = new Regex("Count_Size_and_turbulence_index");
                // Same one-way rule as the other Count_ keys.
                if (Count_Size_and_turbulence_index.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Size_and_turbulence_index_checkBox.Checked = true;

                Regex Size_and_turbulence_index_groupBox = new Regex("Size_and_turbulence_index_groupBox");
                if (Size_and_turbulence_index_groupBox.IsMatch(setting[i]))
                {
                    // "Angle_size" selects the angle-size button; any other value selects
                    // turbulence index. This choice also decides which folder prefix the
                    // theoretical-spectra list uses.
                    Regex Angle_size = new Regex("Angle_size");
                    if (Angle_size.IsMatch(setting[i]))
                        Angle_size_radioButton.Checked = true;
                    else
                        Turbulence_index_radioButton.Checked = true;
                }

                //вывод в файл auto_source ?
                Regex Writing_of_source = new Regex("Writing_of_source");
                // One-way rule: only "yes" changes the box.
                if (Writing_of_source.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Writing_of_source_checkBox.Checked = true;

                //вывод в файл спектра
                Regex Spectr_to_file = new Regex("Spectr_to_file");
                if (Spectr_to_file.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Spectr_to_file_checkBox.Checked = true;

                //построить картинку источника
                Regex Picture_of_sourse = new Regex("Picture_of_source");
                // The pattern "Picture_of_source" does not match the group key
                // "Picture_of_sourse_groupBox", whose spelling differs, so the two blocks do not
                // catch each other's lines.
                if (Picture_of_sourse.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Picture_of_source_checkBox.Checked = true;

                Regex Picture_of_sourse_groupBox = new Regex("Picture_of_sourse_groupBox");
                if (Picture_of_sourse_groupBox.IsMatch(setting[i]))
                {
                    Regex Picture_height_from_sourcse = new Regex("Picture_height_from_sourcse");
                    // The word "Picture_height_from_sourcse" is matched with its spelling as it
                    // stands; anything else selects height from signal.
                    if (Picture_height_from_sourcse.IsMatch(setting[i]))
                        Picture_height_from_sourcse_radioButton.Checked = true;
                    else
                        Picture_height_from_signal_radioButton.Checked = true;
                }

                //часть картинки, в которой лежит источник ?
                Regex Source_part_in_picture = new Regex("Source_part_in_picture");
                if (Source_part_in_picture.IsMatch(setting[i]))
                {
                    // The Length check replaces a try/catch: a key line with no value leaves the
                    // text box unchanged.
                    string[] source_part = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (source_part.Length > 1)
                        Source_part_in_picture_textBox.Text = source_part[1];
                }


                // нужно ли отмечать источник на карте ?
                Regex Marking = new Regex(@"^Marking\b");
                if (Marking.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Marking_checkBox.Checked = true;

                //нужно ли рисоват спектр
                Regex Spectr_drowing = new Regex("Spectr_drowing");
                if (Spectr_drowing.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Spectr_drowing_checkBox.Checked = true;

                Regex Type_parameter = new Regex("Type_parameter_groupBox");
                if (Type_parameter.IsMatch(setting[i]))
                {
                    // The five value words are tested in the order written and the first match
                    // wins; a line naming none of them falls back to the classic index button.
                    Regex Classic_scint_index = new Regex("Classic_scint_index");
                    Regex Scint_index_from_fragments = new Regex("Scint_index_from_fragments");
                    Regex Scint_index_from_spectrum = new Regex("Scint_index_from_spectrum");
                    Regex Jan = new Regex("Jan");
                    Regex Kelvin = new Regex("Kelvin");
                    // "Classic_scint_index" is tested before the fragment and spectrum forms, so a
                    // line holding several of these words selects the classic button.
                    if (Classic_scint_index.IsMatch(setting[i]))
                        Classic_scint_index_radioButton.Checked = true;
                    else
                    if (Scint_index_from_fragments.IsMatch(setting[i]))
                        Scint_index_from_fragments_radioButton.Checked = true;
                    else
                    if (Scint_index_from_spectrum.IsMatch(setting[i]))
                        Scint_index_from_spectrum_radioButton.Checked = true;
                    else
                    if (Jan.IsMatch(setting[i]))
                        Jan_radioButton.Checked = true;
                    else
                    if (Kelvin.IsMatch(setting[i]))
                        Kelvin_radioButton.Checked = true;
                    else
                        Classic_scint_index_radioButton.Checked = true;
                }

                Regex Type_relationt = new Regex("Type_relation_groupBox");
                if (Type_relationt.IsMatch(setting[i]))
                {
                    // "Ratio" wins over "Difference" if both appear, and is also the fallback when
                    // neither does.
                    Regex Ratio = new Regex("Ratio");
                    Regex Difference = new Regex("Difference");
                    if (Ratio.IsMatch(setting[i]))
                        Ratio_radioButton.Checked = true;
                    else
                    if (Difference.IsMatch(setting[i]))
                        Difference_radioButton.Checked = true;
                    else
                        Ratio_radioButton.Checked = true;
                }


                //нужно ли строить карту параметра ?
                Regex Paraneter_count = new Regex("Paraneter_count");
                // From here on many checkbox keys assign the match result, so the file can both
                // set and clear them, unlike the one-way keys above.
                if (Paraneter_count.IsMatch(setting[i]))
                    Paraneter_count_checkBox.Checked = Regex.IsMatch(setting[i], "yes");


                //нужно ли строить карту в виде рисунка
                Regex Map_drawing = new Regex("Map_drawing");
                if (Map_drawing.IsMatch(setting[i]))
                    Map_drawing_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                //нужно ли определять события
                Regex Event_marking = new Regex("Event_marking");
                if (Event_marking.IsMatch(setting[i]))
                    Event_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Min_source_in_event = new Regex("Min_source_quantity_for_event");
                // The event threshold is copied as text; it is not checked as a number here.
                if (Min_source_in_event.IsMatch(setting[i]))
                {
                    // The value is field 1 after splitting on tab or space; a key line with
                    // nothing after it is skipped by the Length check.
                    string[] source_part = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (source_part.Length > 1)
                        Min_source_quantity_for_event_textBox.Text = source_part[1];
                }

                //нужно ли разрешить выбор источника
                Regex Manual_source_choise = new Regex("Manual_source_choise");
                if (Manual_source_choise.IsMatch(setting[i]))
                    Manual_source_choise_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Automatic_source_select = new Regex("Automatic_source_select");
                if (Automatic_source_select.IsMatch(setting[i]))
                    Automatic_source_select_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Elong_limit = new Regex("Elong_limit");
                // "Elong_limit" does not occur inside "Elongation", so the two keys do not trigger
                // each other.
                if (Elong_limit.IsMatch(setting[i]))
                    Elong_limit_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Min_elong = new Regex("Min_elong");
                // Case-sensitive, so this block reacts only to "Min_elong" and not to keys such as
                // "Others_elong_count".
                if (Min_elong.IsMatch(setting[i]))
                {
                    string[] Min_elong_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (Min_elong_temp.Length > 1)
                        Min_elong_textBox.Text = Min_elong_temp[1];
                }

                Regex Max_elong = new Regex("Max_elong");
                if (Max_elong.IsMatch(setting[i]))
                {
                    string[] Max_elong_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    // The upper limit is copied as text, with the same Length guard as the lower
                    // one; the two are not compared here.
                    if (Max_elong_temp.Length > 1)
                        Max_elong_textBox.Text = Max_elong_temp[1];
                }

                Regex Red_checkBox_regex = new Regex("Red_checkBox");
                // Each colour has its own enable box, limit text box or boxes, and marker box; all
                // are read independently, and each colour's text values are copied without
                // checking.
                if (Red_checkBox_regex.IsMatch(setting[i]))
                    Red_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Red_textBox_regex = new Regex("Red_textBox");
                if (Red_textBox_regex.IsMatch(setting[i]))
                {
                    string[] Red_textBox_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (Red_textBox_temp.Length > 1)
                        Red_textBox.Text = Red_textBox_temp[1];
                }

                Regex Red_is_marker = new Regex("Red_is_marker");
                // Sets the box in both directions like the other "is_marker" keys.
                if (Red_is_marker.IsMatch(setting[i]))
                    Red_is_marker_checkBox.Checked = Regex.IsMatch(setting[i], "yes");



                Regex Black_checkBox_regex = new Regex("Black_checkBox");
                if (Black_checkBox_regex.IsMatch(setting[i]))
                    Black_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Black_textBox_regex = new Regex("Black_textBox");
                if (Black_textBox_regex.IsMatch(setting[i]))
                {
                    string[] Black_textBox_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (Black_textBox_temp.Length > 1)
                        Black_textBox.Text = Black_textBox_temp[1];
                }

                Regex Black_is_marker = new Regex("Black_is_marker");
                if (Black_is_marker.IsMatch(setting[i]))
                    Black_is_marker_checkBox.Checked = Regex.IsMatch(setting[i], "yes");


                Regex Green_checkBox_regex = new Regex("Green_checkBox");
                if (Green_checkBox_regex.IsMatch(setting[i]))
                    Green_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Green_min_textBox_regex = new Regex("Green_min_textBox");
                if (Green_min_textBox_regex.IsMatch(setting[i]))
                {
                    string[] Green_min_textBox_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    // Green and blue each have a minimum and a maximum field; red and black have
                    // one field each.
                    if (Green_min_textBox_temp.Length > 1)
                        Green_min_textBox.Text = Green_min_textBox_temp[1];
                }

                Regex Green_max_textBox_regex = new Regex("Green_max_textBox");
                if (Green_max_textBox_regex.IsMatch(setting[i]))
                {
                    string[] Green_max_textBox_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (Green_max_textBox_temp.Length > 1)
                        Green_max_textBox.Text = Green_max_textBox_temp[1];
                }

                Regex Green_is_marker = new Regex("Green_is_marker");
                if (Green_is_marker.IsMatch(setting[i]))
                    Green_is_marker_checkBox.Checked = Regex.IsMatch(setting[i], "yes");


                Regex Blue_checkBox_regex = new Regex("Blue_checkBox");
                if (Blue_checkBox_regex.IsMatch(setting[i]))
                    Blue_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Blue_min_textBox_regex = new Regex("Blue_min_textBox");
                if (Blue_min_textBox_regex.IsMatch(setting[i]))
                {
                    string[] Blue_min_textBox_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (Blue_min_textBox_temp.Length > 1)
                        Blue_min_textBox.Text = Blue_min_textBox_temp[1];
                }

                Regex Blue_max_textBox_regex = new Regex("Blue_max_textBox");
                if (Blue_max_textBox_regex.IsMatch(setting[i]))
                {
                    string[] Blue_max_textBox_temp = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (Blue_max_textBox_temp.Length > 1)
                        Blue_max_textBox.Text = Blue_max_textBox_temp[1];
                }

                Regex Blue_is_marker = new Regex("Blue_is_marker");
                if (Blue_is_marker.IsMatch(setting[i]))
                    Blue_is_marker_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Elongation = new Regex("Elongation");
                if (Elongation.IsMatch(setting[i]))
                    Elongation_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex median_filter = new Regex("median_filter");
                if (median_filter.IsMatch(setting[i]))
                    median_filter_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex directory_per_month = new Regex("directory_per_month");
                // This flag goes to Settings rather than to a control, and it is set to true or
                // false from the same "yes" test.
                if (directory_per_month.IsMatch(setting[i]))
                    Settings.directory_per_month = Regex.IsMatch(setting[i], "yes");


                Regex Others_elong_count = new Regex("Others_elong_count");
                // The key is "Others_elong_count" while the control is named
                // Others_elongation_count_checkBox; the file must use the key text.
                if (Others_elong_count.IsMatch(setting[i]))
                    Others_elongation_count_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Others_precess_count = new Regex("Others_precess_count");
                if (Others_precess_count.IsMatch(setting[i]))
                    Others_precess_count_checkBox.Checked = Regex.IsMatch(setting[i], "yes");

                Regex Culmination_time_and_beam_count = new Regex("Culmination_time_and_beam_count");
                if (Culmination_time_and_beam_count.IsMatch(setting[i]))
                    Count_culmination_and_beam_checkBox.Checked = Regex.IsMatch(setting[i], "yes");
                

                // Substring match, so any line containing "Others_radioButton" reaches this block.
                Regex Others_radioButtons = new Regex("Others_radioButton");
                if (Others_radioButtons.IsMatch(setting[i]))
                {
                    Regex others_mode = new Regex("by_sources");
                    // "by_sources" is tested first.
                    if (others_mode.IsMatch(setting[i]))
                        Others_by_sources_radioButton.Checked = true;
                    else
                    {
                        others_mode = new Regex("by_dates");
                        // When "by_dates" is missing too, the dates button is set to false and no
                        // button in this pair is checked by this block.
                        Others_by_dates_radioButton.Checked = others_mode.IsMatch(setting[i]);
                    }
                }

                Regex Scint_index_in_picture_groupBox = new Regex("Scint_index_in_picture_groupBox");
                if (Scint_index_in_picture_groupBox.IsMatch(setting[i]))
                {
                    // The picture index mode is picked from lowercase words in the value:
                    // "classic", then "fragments", then "spectrum", with the no-index button as
                    // fallback.
                    Regex picture_index_mode = new Regex("classic");
                    if (picture_index_mode.IsMatch(setting[i]))
                        Classic_scint_index_in_picture_radioButton.Checked = true;
                    else
                    {
                        picture_index_mode = new Regex("fragments");
                        if (picture_index_mode.IsMatch(setting[i]))
                            Scint_index_form_fragment_in_picture_radioButton.Checked = true;
                        else if (new Regex("spectrum").IsMatch(setting[i]))
                            Scint_index_from_power_spectrum_in_picture_radioButton.Checked = true;
                        else
                            None_scint_index_in_picture_radioButton.Checked = true;
                    }
                }
                Regex Averaging_in_picture_checkBox_regex = new Regex("Averaging_in_picture_checkBox");
                // One-way rule: only "yes" checks the box.
                if (Averaging_in_picture_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Averaging_in_picture_checkBox.Checked = true;
                Regex Averaging_in_picture_textBox_regex = new Regex("Averaging_in_picture_textBox");
                if (Averaging_in_picture_textBox_regex.IsMatch(setting[i]))
                {
                    // Unlike the other splits, empty entries are kept here, so two separators in a
                    // row make field 1 an empty string, and the text box is cleared.
                    string[] massive = setting[i].Split(razdelit);
                    try
                    {
                        // A key line with no separator at all has one field; the index throws and
                        // the empty catch leaves the text box as it was.
                        Averaging_in_picture_textBox.Text = massive[1];
                    }
                    catch { }
                }

                //выбор результата моделирования для расчета скорости выбросов
                Regex theoretical_spectra = new Regex("Theoretical_spectra_groupBox");
                if (theoretical_spectra.IsMatch(setting[i]))
                {
                    Regex theoretical_spectra_modeling_result_optimal_is_ok = new Regex("optimal");
                    // "optimal" is tested before "any"; a line with neither selects the
                    // no-theoretical-spectrum button.
                    if (theoretical_spectra_modeling_result_optimal_is_ok.IsMatch(setting[i]))
                        Optimal_theoretical_spectr_radioButton.Checked = true;
                    else
                    {
                        Regex theoretical_spectra_modeling_result_any_is_ok = new Regex("any");
                        if (theoretical_spectra_modeling_result_any_is_ok.IsMatch(setting[i]))
                            Any_theoretical_spectr_radiobutton.Checked = true;
                        else
                            None_theoretical_spectr_radioButton.Checked = true;
                    }
                }
                


                

                Regex Break_frequency_checkBox_regex = new Regex("Break_frequency_checkBox");
                // The following velocity and spectrum keys all use the one-way rule: "yes" checks
                // the box and nothing clears it.
                if (Break_frequency_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Break_frequency_checkBox.Checked = true;

                Regex Velocity_by_break_frequency_checkBox_regex = new Regex("Velocity_by_break_frequency_checkBox");
                if (Velocity_by_break_frequency_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Velocity_by_break_frequency_checkBox.Checked = true;

                Regex Velocity_from_theoretical_spectrum_checkBox_regex = new Regex("Velocity_from_theoretical_spectrum_checkBox");
                if (Velocity_from_theoretical_spectrum_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Velocity_from_theoretical_spectrum_checkBox.Checked = true;

                Regex Break_freaquency_drowing_checkBox_regex = new Regex("Break_freaquency_drowing_checkBox");
                if (Break_freaquency_drowing_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Break_freaquency_drowing_checkBox.Checked = true;

                Regex Heliolatitude_of_source_checkBox_regex = new Regex("Heliolatitude_of_source_checkBox");
                if (Heliolatitude_of_source_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Heliolatitude_of_source_checkBox.Checked = true;

                Regex Heliolatitude_of_aim_point_checkBox_regex = new Regex("Heliolatitude_of_aim_point_checkBox");
                if (Heliolatitude_of_aim_point_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Heliolatitude_of_aim_point_checkBox.Checked = true;

                Regex Theoretical_spectrum_to_file_checkBox_regex = new Regex("Theoretical_spectrum_to_file_checkBox");
                if (Theoretical_spectrum_to_file_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Theoretical_spectrum_to_file_checkBox.Checked = true;

                Regex Marking_spectrum_fragment_checkBox_regex = new Regex("Marking_spectrum_fragment_checkBox");
                if (Marking_spectrum_fragment_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Marking_spectrum_fragment_checkBox.Checked = true;

                Regex Spectrum_cut_checkBox_regex = new Regex("Spectrum_cut_checkBox");
                if (Spectrum_cut_checkBox_regex.IsMatch(setting[i]))
                    if (num_yes.IsMatch(setting[i]))
                        Spectrum_cut_checkBox.Checked = true;


                Regex Hz_textBox_regex = new Regex("Hz_textBox");
                if (Hz_textBox_regex.IsMatch(setting[i]))
                {
                    try
                    {
                        string[] massive = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                        // The split sits inside the try, so a missing value is caught by the empty
                        // catch and the text box keeps its old text.
                        Hz_textBox.Text = massive[1];
                    }
                    catch { }
                }

                Regex Spectrum_point_quantity_textBox_regex = new Regex("Spectrum_point_quantity_textBox");
                if (Spectrum_point_quantity_textBox_regex.IsMatch(setting[i]))
                {
                    try
                    {
                        string[] massive = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                        // Point count is copied as text; it is not parsed or range-checked here.
                        Spectrum_point_quantity_textBox.Text = massive[1];
                    }
                    catch { }
                }


                Regex Add_beam_groupBox = new Regex("Add_beam_groupBox");
                if (Add_beam_groupBox.IsMatch(setting[i]))
                {
                    // "always" is tested before "by_distance", and "never" is the fallback, so any
                    // unknown value selects never.
                    Regex Always_add_beam_cutting = new Regex("always");
                    if (Always_add_beam_cutting.IsMatch(setting[i]))
                        Always_add_beam_cutting_radioButton.Checked = true;
                    else
                    {
                        Regex By_distance_add_beam_cutting = new Regex("by_distance");
                        if (By_distance_add_beam_cutting.IsMatch(setting[i]))
                            By_distance_add_beam_cutting_radioButton.Checked = true;
                        else
                            Never_add_beam_cutting_radioButton.Checked = true;
                    }
                }
                Regex Add_beam_distance_textBox_regex = new Regex("Add_beam_distance_textBox");
                if (Add_beam_distance_textBox_regex.IsMatch(setting[i]))
                {
                    // The distance value is field 1, taken only when present.
                    string[] split_massive = setting[i].Split(razdelit, StringSplitOptions.RemoveEmptyEntries);
                    if (split_massive.Length > 1)
                        Add_beam_distance_textBox.Text = split_massive[1];
                }

                Regex Sigma_in_left_zero_checkBox_regex = new Regex("Sigma_in_left_zero_checkBox");
                if (Sigma_in_left_zero_checkBox_regex.IsMatch(setting[i]))
                {
                    // The three Sigma keys set their boxes in both directions.
                    if (num_yes.IsMatch(setting[i]))
                        Sigma_in_left_zero_checkBox.Checked = true;
                    else
                        Sigma_in_left_zero_checkBox.Checked = false;
                }
                Regex Sigma_in_right_zero_checkBox_regex = new Regex("Sigma_in_right_zero_checkBox");
                if (Sigma_in_right_zero_checkBox_regex.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Sigma_in_right_zero_checkBox.Checked = true;
                    else
                        Sigma_in_right_zero_checkBox.Checked = false;
                }

                Regex Sigma_in_center_checkBox_regex = new Regex("Sigma_in_center_checkBox");
                if (Sigma_in_center_checkBox_regex.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Sigma_in_center_checkBox.Checked = true;
                    else
                        Sigma_in_center_checkBox.Checked = false;
                }




                //калибровка
                Regex Calibration_groupBox = new Regex("Calibration_groupBox");
                if (Calibration_groupBox.IsMatch(setting[i]))
                {
                    // "yes" selects the calibration-on button and any other value the
                    // calibration-off button, so the line always selects one of the pair.
                    if (num_yes.IsMatch(setting[i]))
                        Calibration_yes_radioButton.Checked = true;
                    else
                        Calibration_no_radioButton.Checked = true;
                }
                Regex Calibration_by_rectancle_checkBox_regex = new Regex("Calibration_by_rectancle_checkBox");
                if (Calibration_by_rectancle_checkBox_regex.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Calibration_by_rectancle_checkBox.Checked = true;
                    else
                        Calibration_by_rectancle_checkBox.Checked = false;
                }
                Regex Calibration_by_sources_checkBox_regex = new Regex("Calibration_by_sources_checkBox");
                if (Calibration_by_sources_checkBox_regex.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Calibration_by_sources_checkBox.Checked = true;
                    else
                        Calibration_by_sources_checkBox.Checked = false;
                }
                Regex Calibration_rectangles_groupBox = new Regex("Calibration_rectangles_groupBox");
                if (Calibration_rectangles_groupBox.IsMatch(setting[i]))
                {
                    // "standart" selects the standard rectangle button; anything else selects
                    // rectangles from a file.
                    Regex Standart_rectangle = new Regex("standart");
                    if (Standart_rectangle.IsMatch(setting[i]))
                        Standart_rectangle_radioButton.Checked = true;
                    else
                        Rectangle_by_file_radioButton.Checked = true;
                }
                Regex Rectangle_search_groupBox = new Regex("Rectangle_search_groupBox");
                if (Rectangle_search_groupBox.IsMatch(setting[i]))
                {
                    // Plain substring "all": any value containing those three letters selects the
                    // all-rectangles button before "only_not_standart" is tried; none-search is
                    // the fallback.
                    Regex All_rectangle = new Regex("all");
                    if (All_rectangle.IsMatch(setting[i]))
                        All_rectangle_radioButton.Checked = true;
                    else
                    {
                        Regex Only_not_standart_rectangle = new Regex("only_not_standart");
                        if (Only_not_standart_rectangle.IsMatch(setting[i]))
                            Only_not_standart_rectangle_radioButton.Checked = true;
                        else

                            None_rectangle_search_radioButton.Checked = true;
                    }
                }



                Regex Rectangle_drowing_checkBox_regex = new Regex("Rectangle_drowing_checkBox");
                if (Rectangle_drowing_checkBox_regex.IsMatch(setting[i]))
                {
                    // The remaining calibration checkbox keys set their boxes in both directions
                    // from the "yes" test.
                    if (num_yes.IsMatch(setting[i]))
                        Rectangle_drowing_checkBox.Checked = true;
                    else
                        Rectangle_drowing_checkBox.Checked = false;
                }
                Regex Calibration_list_reading_checkBox_regex = new Regex("Calibration_list_reading_checkBox");
                if (Calibration_list_reading_checkBox_regex.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Calibration_list_reading_checkBox.Checked = true;
                    else
                        Calibration_list_reading_checkBox.Checked = false;
                }
                // The key text is "Calibration_source_drowing_checkBox"; the name of the regex
                // variable does not affect what it matches.
                Regex Calibration_souce_drowing_checkBox = new Regex("Calibration_source_drowing_checkBox");
                if (Calibration_souce_drowing_checkBox.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Calibration_source_drowing_checkBox.Checked = true;
                    else
                        Calibration_source_drowing_checkBox.Checked = false;
                }
                Regex Calibration_source_info_checkBox_regex = new Regex("Calibration_source_info_checkBox");
                if (Calibration_source_info_checkBox_regex.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Calibration_source_info_checkBox.Checked = true;
                    else
                        Calibration_source_info_checkBox.Checked = false;
                }
                Regex Calibration_sources_print_checkBox_regex = new Regex("Calibration_sources_print_checkBox");
                if (Calibration_sources_print_checkBox_regex.IsMatch(setting[i]))
                {
                    if (num_yes.IsMatch(setting[i]))
                        Calibration_sources_print_checkBox.Checked = true;
                    else
                        Calibration_sources_print_checkBox.Checked = false;
                }
            }

            //такой странный способ писать "select" нужен для того, чтобы если сейчас длина
            //списка не достаточна, то не вылетала ошибка, а просто засталяся на последний элемент
            if (Settings.Band_number_ListBox_SelectedIndex < 0 || Settings.Band_number_ListBox_SelectedIndex >=
                Band_number_listBox.Items.Count)
                Band_number_listBox.SelectedIndex = 0;
            else
                Band_number_listBox.SelectedIndex = Settings.Band_number_ListBox_SelectedIndex;


        }
        /// <summary>
        /// Runs when the form loads: applies the stored settings, builds the theoretical-spectra
        /// list, fills gaps the settings file left, copies the observation dates into the form and
        /// marks the form as loaded.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

            // Must come first: the list filling below reads
            // Settings.way_to_theoretical_spectra_directory and Angle_size_radioButton, both of
            // which this call may change.
            Setting_load();
            // Rebuilds the list from the loaded folder and the loaded angle-size or turbulence
            // choice.
            Theoretical_spectra_list_filling();






            // A settings file without a data-type line leaves the whole group unchecked, so short
            // data is chosen as the default here.
            if (!RK16_radioButton.Checked && !Short_data_radiobutton.Checked && !Long_data_radioButton.Checked)
                Short_data_radiobutton.Checked = true;
            // Same fallback for the work-mode group: cutting and processing is checked when no
            // mode came from the file.
            if (!Cutting_and_processing_sourse_radioButton.Checked && !CME_tracing_radioButton.Checked &&
                !CME_velocity_radioButton.Checked && !Others_radioButton.Checked)
                Cutting_and_processing_sourse_radioButton.Checked = true;

            // Alpha-and-delta cutting is the default when the file set no cutting mode.
            if (!cutting_from_alpha_and_delta_radioButton.Checked && !cutting_from_culmination_point_and_beam_number_radioButton.Checked
                && !cutting_from_ready_array_radioButton.Checked)
                cutting_from_alpha_and_delta_radioButton.Checked = true;

            // Set without any check, so this overrides the Data_selector value read from the
            // settings file.
            File_selector_by_date_from_form_radioButton.Checked = true;

            // Never adding a beam cut is the default when the file set none of the three options.
            if (!Never_add_beam_cutting_radioButton.Checked && !Always_add_beam_cutting_radioButton.Checked
                && !By_distance_add_beam_cutting_radioButton.Checked)
                Never_add_beam_cutting_radioButton.Checked = true;

            // Year 1 is the year of default(DateTime), so a date still at that value is treated as
            // not set and the text boxes are left alone.
            if (Settings.first_observation_date.Year != 1)
            {
                // "d2" pads to two digits, so day 5 is shown as "05"; the year is written as plain
                // digits.
                begin_day_textBox.Text = Settings.first_observation_date.Day.ToString("d2");
                begin_month_textBox.Text = Settings.first_observation_date.Month.ToString("d2");
                begin_year_textBox.Text = Settings.first_observation_date.Year.ToString();

            }

            if (Settings.last_observation_date.Year != 1)
            {
                // The end date fills its own three boxes in the same day, month, year layout.
                end_day_textBox.Text = Settings.last_observation_date.Day.ToString("d2");
                end_month_textBox.Text = Settings.last_observation_date.Month.ToString("d2");
                end_year_textBox.Text = Settings.last_observation_date.Year.ToString();

            }


            // Set only after every control has been filled, so code reading this flag sees true
            // only once loading has finished.
            Settings.general_form_is_loaded = true;
        }

        //выбор папки с теоретическими спектрами: в ней лежат папки n=... (угловой размер) и theta=... (индекс турбулентности)
        private void Theoretical_spectra_button_Click(object sender, EventArgs e)
        {
            // Asks for a folder, stores it in Settings and rebuilds the list from it; cancelling
            // leaves both the path and the list unchanged.
            FolderBrowserDialog folder_dialog = new FolderBrowserDialog();
            folder_dialog.Description = "Выберите папку с теоретическими спектрами";
            // The dialog opens at the stored folder path.
            folder_dialog.SelectedPath = Settings.way_to_theoretical_spectra_directory;
            if (folder_dialog.ShowDialog() != DialogResult.OK) return;
            Settings.way_to_theoretical_spectra_directory = folder_dialog.SelectedPath;
            // The list must be rebuilt because its items come from the subfolders of the chosen
            // folder.
            Theoretical_spectra_list_filling();
        }

        private void Angle_size_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Switching between angle size and turbulence index changes the folder-name prefix, so
            // the list is rebuilt.
            Theoretical_spectra_list_filling();
        }

        //в список попадают значения параметра из имен папок n=... или theta=..., как их ищет SizeSource_from_power_spectrum
        private void Theoretical_spectra_list_filling()
        {
            // Cleared first, so when the folder is missing the list ends up empty rather than
            // showing old values.
            Angle_size_or_turbulence_parameter_listBox.Items.Clear();
            if (!Directory.Exists(Settings.way_to_theoretical_spectra_directory)) return;
            string Name_of_catalogue = "theta=";
            // The turbulence prefix "theta=" is used unless the angle-size button is checked, in
            // which case "n=" is used.
            if (Angle_size_radioButton.Checked) Name_of_catalogue = "n=";
            // Lists only subfolders whose names start with the prefix and adds the part after it:
            // with the angle-size button checked, a folder "n=0.5" adds "0.5"; otherwise "theta=3"
            // adds "3".
            foreach (DirectoryInfo directory in new DirectoryInfo(Settings.way_to_theoretical_spectra_directory).GetDirectories(Name_of_catalogue + "*"))
                Angle_size_or_turbulence_parameter_listBox.Items.Add(directory.Name.Substring(Name_of_catalogue.Length));
            // The first item is selected only when at least one folder matched, since setting
            // index 0 on an empty list throws.
            if (Angle_size_or_turbulence_parameter_listBox.Items.Count > 0) Angle_size_or_turbulence_parameter_listBox.SelectedIndex = 0;
        }

        private void Any_theoretical_spectr_button_Click(object sender, EventArgs e)
        {
            // Stores the chosen file path in Settings; cancelling leaves the previous path as it
            // was.
            OpenFileDialog file_dialog = new OpenFileDialog();
            file_dialog.Title = "Выберите файл теоретического спектра";
            if (file_dialog.ShowDialog() != DialogResult.OK) return;
            // The path is kept only in Settings; nothing in this method writes it back to the
            // settings file.
            Settings.way_to_curved_theoretical_spectr_file = file_dialog.FileName;
        }

        private void Way_to_result_directory_button_Click(object sender, EventArgs e)
        {
            // Unlike the theoretical-spectra dialog, this one does not open at the stored path.
            FolderBrowserDialog folder_dialog = new FolderBrowserDialog();
            folder_dialog.Description = "Выберите папку для результатов";
            if (folder_dialog.ShowDialog() != DialogResult.OK) return;
            Settings.way_to_result_directory = folder_dialog.SelectedPath;
            // Passes the new folder to Setting_change as one key/value row; the key is the same
            // text that Setting_load searches for when it reads the result folder.
            Settings.Setting_change(new string[,] { { "way_to_result_directory", Settings.way_to_result_directory } });
        }

    }
}
