using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Start button handler that runs the whole job. It gathers every option into an 86-row
        /// key/value table and stores it through Settings.Setting_change. It then reads beam
        /// declinations and optionally solar coordinates. It runs the selected regime (source
        /// cutting, CME tracing or other calculations) and writes the log. Some failures return
        /// early and some call Close, so the method stops at several points.
        /// </summary>
        private void Start_button_Click(object sender, EventArgs e)
        {
            // This flag is only ever set to true here and never reset. Once the standard-path
            // option has been used, switching back to manual selection within the same session
            // leaves it true.
            if (Standart_way_radioButton.Checked) Settings.standart_way_is_used = true;
            // The table holds 86 rows, indices 0 to 85, of [key, value]. Adding an option means
            // enlarging this size and appending a row. Rows whose radio group matches no branch
            // keep a null value.
            string[,] setting_mass = new string[86, 2];
            // Row 0 records the data type. Anything that is neither short nor long data is saved
            // as "RK16", so the third radio button never needs an explicit check here.
            setting_mass[0, 0] = "Data_type_groupBox";
            if (Short_data_radiobutton.Checked) setting_mass[0, 1] = "short_data";
            else if (Long_data_radioButton.Checked) setting_mass[0, 1] = "long_data";
            else setting_mass[0, 1] = "RK16";
            // The same choice is copied into BSA_parameters.choosed_data_type. Every later branch
            // compares that field with RK16 to pick the declination reader, the file layout (one
            // file per day or per hour) and the cutting loop, so it must be set before any of them
            // run.
            if (Short_data_radiobutton.Checked) BSA_parameters.choosed_data_type = BSA_parameters.Date_type.short_data;
            else if (Long_data_radioButton.Checked) BSA_parameters.choosed_data_type = BSA_parameters.Date_type.long_data;
            else BSA_parameters.choosed_data_type = BSA_parameters.Date_type.RK16;
            // Only the saved text is set in this row. The regime itself is read straight from the
            // radio buttons later in this method, so the stored word affects only what is loaded
            // next time.
            setting_mass[1, 0] = "Regime_groupBox";
            if (Cutting_and_processing_sourse_radioButton.Checked) setting_mass[1, 1] = "Cutting_and_processing_sourse";
            else if (CME_tracing_radioButton.Checked) setting_mass[1, 1] = "CME_tracing";
            else if (CME_velocity_radioButton.Checked) setting_mass[1, 1] = "CME_velocity";
            else if (Others_radioButton.Checked) setting_mass[1, 1] = "Othets_actions";
            // Ready-array cutting is the fallback value when neither of the first two cutting
            // buttons is checked. The later branches test those same buttons directly and do not
            // read this row.
            setting_mass[2, 0] = "source_cutting_mode_selector";
            if (cutting_from_alpha_and_delta_radioButton.Checked) setting_mass[2, 1] = "cutting_from_alpha_and_delta";
            else if (cutting_from_culmination_point_and_beam_number_radioButton.Checked) setting_mass[2, 1] = "cutting_from_culmination_point_and_beam_number";
            else setting_mass[2, 1] = "cutting_from_ready_array";
            // The year is saved exactly as typed. It is converted to an integer and checked for
            // being positive only further down, and only in the modes that use it, so an invalid
            // year can still reach the saved settings.
            setting_mass[3, 0] = "coordinate_year";
            setting_mass[3, 1] = coordinate_year_textBox.Text;
            // The list index, not the item text, is saved. Reordering the list items would change
            // what a stored index means when settings are loaded back.
            setting_mass[4, 0] = "Band_number_ListBox_SelectedIndex";
            setting_mass[4, 1] = Band_number_listBox.SelectedIndex.ToString();
            // Index 0 means all bands and index 1 means bands from file. Higher indices select a
            // single band whose number is the index minus one. For example, index 3 gives band 2.
            if (Band_number_listBox.SelectedIndex == 0) Settings.band_choice_regime = Settings.Band_choice_regime.all;
            else if (Band_number_listBox.SelectedIndex == 1) Settings.band_choice_regime = Settings.Band_choice_regime.by_file;
            else
            {
                Settings.band_choice_regime = Settings.Band_choice_regime.number;
                Settings.band_number = Band_number_listBox.SelectedIndex - 1;
            }
            // The convolution regime is saved as its list index. If nothing is selected the index
            // is -1. The mapping further down tests only 1 and 2, so -1 also ends up as
            // scintillations.
            setting_mass[5, 0] = "Svertka_regime";
            setting_mass[5, 1] = Svertka_regime_listBox.SelectedIndex.ToString();
            // The index is stored raw. It is mapped to Source.Svertka_regime further down: 0 gives
            // scintillations, 1 gives initial_signal, 2 gives none.
            Settings.svertka_regime_index = Svertka_regime_listBox.SelectedIndex;
            // Anything other than manual file selection is saved as the standard way. Only the
            // manual button is tested.
            setting_mass[6, 0] = "Way_selector";
            if (Manual_file_selector_radioButton.Checked) setting_mass[6, 1] = "Manual_file_selector";
            else setting_mass[6, 1] = "Standart_way";
            // The three date sources are typed dates, dates.txt, or searching every chosen file.
            // The last one is the fallback value and leaves the date list empty.
            setting_mass[7, 0] = "Data_selector";
            if (File_selector_by_date_from_form_radioButton.Checked) setting_mass[7, 1] = "File_selector_by_date";
            else if (Dates_from_file_radioButton.Checked) setting_mass[7, 1] = "Dates_from_file";
            else setting_mass[7, 1] = "Search_of_source_in_all_files";
            // Check box rows are stored as the words "yes" or "no". The same two-line pattern
            // repeats for every check box further down.
            setting_mass[8, 0] = "Count_flux";
            if (Flux_checkBox.Checked) setting_mass[8, 1] = "yes";
            else setting_mass[8, 1] = "no";
            setting_mass[9, 0] = "Count_Classic_scint_index";
            if (Classic_scint_index_checkBox.Checked) setting_mass[9, 1] = "yes";
            else setting_mass[9, 1] = "no";
            setting_mass[10, 0] = "Count_Scint_index_from_partial_fragment";
            if (Scint_index_from_partial_fragment_checkBox.Checked) setting_mass[10, 1] = "yes";
            else setting_mass[10, 1] = "no";
            setting_mass[11, 0] = "Count_Scint_index_from_power_spectrum";
            if (Scint_index_from_power_spectrum_checkBox.Checked) setting_mass[11, 1] = "yes";
            else setting_mass[11, 1] = "no";
            setting_mass[12, 0] = "Count_Assimetry_coefficient";
            if (Assimetry_coefficient_checkBox.Checked) setting_mass[12, 1] = "yes";
            else setting_mass[12, 1] = "no";
            setting_mass[13, 0] = "Count_Size_and_turbulence_index";
            if (Size_and_turbulence_index_checkBox.Checked) setting_mass[13, 1] = "yes";
            else setting_mass[13, 1] = "no";
            // Only the angle-size button is tested, so any other state of this group is saved as
            // turbulence index.
            setting_mass[14, 0] = "Size_and_turbulence_index_groupBox";
            if (Angle_size_radioButton.Checked) setting_mass[14, 1] = "Angle_size";
            else setting_mass[14, 1] = "Turbulence_index";
            // This path is taken from Settings rather than from a control, so it is written back
            // with whatever value was loaded or chosen elsewhere.
            setting_mass[15, 0] = "way_to_theoretical_spectra_directory";
            setting_mass[15, 1] = Settings.way_to_theoretical_spectra_directory;
            setting_mass[16, 0] = "Writing_of_source";
            if (Writing_of_source_checkBox.Checked) setting_mass[16, 1] = "yes";
            else setting_mass[16, 1] = "no";
            setting_mass[17, 0] = "Spectr_to_file";
            if (Spectr_to_file_checkBox.Checked) setting_mass[17, 1] = "yes";
            else setting_mass[17, 1] = "no";
            setting_mass[18, 0] = "Picture_of_source";
            if (Picture_of_source_checkBox.Checked) setting_mass[18, 1] = "yes";
            else setting_mass[18, 1] = "no";
            // Picture height follows either the signal or the source. Only the signal button is
            // tested; the other value is the fallback.
            setting_mass[19, 0] = "Picture_of_sourse_groupBox";
            if (Picture_height_from_signal_radioButton.Checked) setting_mass[19, 1] = "Picture_height_from_signal";
            else setting_mass[19, 1] = "Picture_height_from_sourcse";
            // The fraction of the picture given to the source is saved as raw text. This method
            // never parses it.
            setting_mass[20, 0] = "Source_part_in_picture";
            setting_mass[20, 1] = Source_part_in_picture_textBox.Text;
            setting_mass[21, 0] = "Marking";
            if (Marking_checkBox.Checked) setting_mass[21, 1] = "yes";
            else setting_mass[21, 1] = "no";
            setting_mass[22, 0] = "Spectr_drowing";
            if (Spectr_drowing_checkBox.Checked) setting_mass[22, 1] = "yes";
            else setting_mass[22, 1] = "no";
            setting_mass[23, 0] = "source_list_containts_names";
            if (source_name_checkBox.Checked) setting_mass[23, 1] = "yes";
            else setting_mass[23, 1] = "no";
            // The five parameter types have no fallback branch. If none is checked, the value
            // stays null.
            setting_mass[24, 0] = "Type_parameter_groupBox";
            if (Classic_scint_index_radioButton.Checked) setting_mass[24, 1] = "Classic_scint_index";
            else if (Scint_index_from_fragments_radioButton.Checked) setting_mass[24, 1] = "Scint_index_from_fragments";
            else if (Scint_index_from_spectrum_radioButton.Checked) setting_mass[24, 1] = "Scint_index_from_spectrum";
            else if (Jan_radioButton.Checked) setting_mass[24, 1] = "Jan";
            else if (Kelvin_radioButton.Checked) setting_mass[24, 1] = "Kelvin";
            // Ratio or difference. There is no fallback, so if neither is checked the value stays
            // null.
            setting_mass[25, 0] = "Type_relation_groupBox";
            if (Ratio_radioButton.Checked) setting_mass[25, 1] = "Ratio";
            else if (Difference_radioButton.Checked) setting_mass[25, 1] = "Difference";
            setting_mass[26, 0] = "Paraneter_count";
            if (Paraneter_count_checkBox.Checked) setting_mass[26, 1] = "yes";
            else setting_mass[26, 1] = "no";
            setting_mass[27, 0] = "Map_drawing";
            if (Map_drawing_checkBox.Checked) setting_mass[27, 1] = "yes";
            else setting_mass[27, 1] = "no";
            setting_mass[28, 0] = "Event_marking";
            if (Event_checkBox.Checked) setting_mass[28, 1] = "yes";
            else setting_mass[28, 1] = "no";
            // The minimum number of sources for an event is stored as text and is not validated
            // here.
            setting_mass[29, 0] = "Min_source_quantity_for_event";
            setting_mass[29, 1] = Min_source_quantity_for_event_textBox.Text;
            setting_mass[30, 0] = "Manual_source_choise";
            if (Manual_source_choise_checkBox.Checked) setting_mass[30, 1] = "yes";
            else setting_mass[30, 1] = "no";
            setting_mass[31, 0] = "Automatic_source_select";
            if (Automatic_source_select_checkBox.Checked) setting_mass[31, 1] = "yes";
            else setting_mass[31, 1] = "no";
            // The elongation limit flag and its two bounds are kept in separate rows. The bounds
            // are stored as typed even when the limit is switched off.
            setting_mass[32, 0] = "Elong_limit";
            if (Elong_limit_checkBox.Checked) setting_mass[32, 1] = "yes";
            else setting_mass[32, 1] = "no";
            setting_mass[33, 0] = "Min_elong";
            setting_mass[33, 1] = Min_elong_textBox.Text;
            setting_mass[34, 0] = "Max_elong";
            setting_mass[34, 1] = Max_elong_textBox.Text;
            // Each colour filter is saved as a group: an enable flag, threshold text and a marker
            // flag. Green and blue also have maximum texts, stored further down in rows 47 and 48.
            setting_mass[35, 0] = "Red_checkBox";
            if (Red_checkBox.Checked) setting_mass[35, 1] = "yes";
            else setting_mass[35, 1] = "no";
            setting_mass[36, 0] = "Red_textBox";
            setting_mass[36, 1] = Red_textBox.Text;
            setting_mass[37, 0] = "Red_is_marker";
            if (Red_is_marker_checkBox.Checked) setting_mass[37, 1] = "yes";
            else setting_mass[37, 1] = "no";
            setting_mass[38, 0] = "Green_checkBox";
            if (Green_checkBox.Checked) setting_mass[38, 1] = "yes";
            else setting_mass[38, 1] = "no";
            setting_mass[39, 0] = "Green_min_textBox";
            setting_mass[39, 1] = Green_min_textBox.Text;
            setting_mass[40, 0] = "Green_is_marker";
            if (Green_is_marker_checkBox.Checked) setting_mass[40, 1] = "yes";
            else setting_mass[40, 1] = "no";
            setting_mass[41, 0] = "Blue_checkBox";
            if (Blue_checkBox.Checked) setting_mass[41, 1] = "yes";
            else setting_mass[41, 1] = "no";
            setting_mass[42, 0] = "Blue_min_textBox";
            setting_mass[42, 1] = Blue_min_textBox.Text;
            setting_mass[43, 0] = "Blue_is_marker";
            if (Blue_is_marker_checkBox.Checked) setting_mass[43, 1] = "yes";
            else setting_mass[43, 1] = "no";
            setting_mass[44, 0] = "Black_checkBox";
            if (Black_checkBox.Checked) setting_mass[44, 1] = "yes";
            else setting_mass[44, 1] = "no";
            setting_mass[45, 0] = "Black_textBox";
            setting_mass[45, 1] = Black_textBox.Text;
            setting_mass[46, 0] = "Black_is_marker";
            if (Black_is_marker_checkBox.Checked) setting_mass[46, 1] = "yes";
            else setting_mass[46, 1] = "no";
            // The green and blue maximums come after the black group, not next to their minimums.
            // Row order therefore does not follow colour, and a loader must go by key rather than
            // position.
            setting_mass[47, 0] = "Green_max_textBox";
            setting_mass[47, 1] = Green_max_textBox.Text;
            setting_mass[48, 0] = "Blue_max_textBox";
            setting_mass[48, 1] = Blue_max_textBox.Text;
            setting_mass[49, 0] = "Elongation";
            if (Elongation_checkBox.Checked) setting_mass[49, 1] = "yes";
            else setting_mass[49, 1] = "no";
            // The median filter flag goes both into the table and into Settings. The cutting
            // branch also reads the check box into a local value that is passed to every
            // Scintillating_source.
            setting_mass[50, 0] = "median_filter";
            if (median_filter_checkBox.Checked) setting_mass[50, 1] = "yes";
            else setting_mass[50, 1] = "no";
            Settings.median_filter_is_needed = median_filter_checkBox.Checked;
            setting_mass[51, 0] = "directory_per_month";
            // This value comes from Settings, not from a control on the form, so it is written
            // back as it was loaded.
            if (Settings.directory_per_month) setting_mass[51, 1] = "yes";
            else setting_mass[51, 1] = "no";
            setting_mass[52, 0] = "Others_elong_count";
            if (Others_elongation_count_checkBox.Checked) setting_mass[52, 1] = "yes";
            else setting_mass[52, 1] = "no";
            setting_mass[53, 0] = "Others_precess_count";
            if (Others_precess_count_checkBox.Checked) setting_mass[53, 1] = "yes";
            else setting_mass[53, 1] = "no";
            setting_mass[54, 0] = "Culmination_time_and_beam_count";
            if (Count_culmination_and_beam_checkBox.Checked) setting_mass[54, 1] = "yes";
            else setting_mass[54, 1] = "no";
            // The key names the whole radio group, while the value is "by_dates" or "by_sources".
            // If neither is checked, the value stays null.
            setting_mass[55, 0] = "Others_radioButton";
            if (Others_by_dates_radioButton.Checked) setting_mass[55, 1] = "by_dates";
            else if (Others_by_sources_radioButton.Checked) setting_mass[55, 1] = "by_sources";
            // This row selects which scintillation index is drawn in the picture. "nothing" is the
            // fallback when none of the three buttons is checked.
            setting_mass[56, 0] = "Scint_index_in_picture_groupBox";
            if (Classic_scint_index_in_picture_radioButton.Checked) setting_mass[56, 1] = "classic";
            else if (Scint_index_form_fragment_in_picture_radioButton.Checked) setting_mass[56, 1] = "fragments";
            else if (Scint_index_from_power_spectrum_in_picture_radioButton.Checked) setting_mass[56, 1] = "spectrum";
            else setting_mass[56, 1] = "nothing";
            setting_mass[57, 0] = "Averaging_in_picture_checkBox";
            if (Averaging_in_picture_checkBox.Checked) setting_mass[57, 1] = "yes";
            else setting_mass[57, 1] = "no";
            setting_mass[58, 0] = "Averaging_in_picture_textBox";
            // Numbers are parsed with "." first and then with ",". Either decimal separator is
            // accepted regardless of the Windows regional settings.
            NumberFormatInfo provider = new CultureInfo("en-US", false).NumberFormat;
            // The en-US culture is built with user overrides off, so its separators do not depend
            // on the machine's regional settings. The decimal separator is then set explicitly,
            // and later blocks switch it between attempts.
            provider.NumberDecimalSeparator = ".";
            double chosen_interval;
            try
            {
                // On success the text is saved as typed. If both parses fail, row 58 keeps a null
                // value and the previous Settings value is kept. The user is warned only when
                // averaging is enabled.
                chosen_interval = double.Parse(Averaging_in_picture_textBox.Text, NumberStyles.Float, provider);
                // Row 58 receives the text only after it has parsed, so the saved table never
                // holds an unreadable interval from this run.
                setting_mass[58, 1] = Averaging_in_picture_textBox.Text;
                Settings.interval_for_averaging_in_picture_sec = chosen_interval;
            }
            catch
            {
                try
                {
                    // The second attempt switches the shared provider to a comma. The provider
                    // keeps that separator afterwards, which is why each later parsing block sets
                    // "." again before its first try.
                    provider.NumberDecimalSeparator = ",";
                    chosen_interval = double.Parse(Averaging_in_picture_textBox.Text, provider);
                    setting_mass[58, 1] = Averaging_in_picture_textBox.Text;
                    Settings.interval_for_averaging_in_picture_sec = chosen_interval;
                }
                catch
                {
                    if (Averaging_in_picture_checkBox.Checked) MessageBox.Show("Значение поля 'Усреднить на экране по' не удается интерпретировать как число");
                }
            }
            // The theoretical spectrum choice is optimal, any, or the fallback "nothing".
            setting_mass[59, 0] = "Theoretical_spectra_groupBox";
            if (Optimal_theoretical_spectr_radioButton.Checked) setting_mass[59, 1] = "optimal";
            else if (Any_theoretical_spectr_radiobutton.Checked) setting_mass[59, 1] = "any";
            else setting_mass[59, 1] = "nothing";
            setting_mass[60, 0] = "Break_frequency_checkBox";
            if (Break_frequency_checkBox.Checked) setting_mass[60, 1] = "yes";
            else setting_mass[60, 1] = "no";
            setting_mass[61, 0] = "Velocity_by_break_frequency_checkBox";
            if (Velocity_by_break_frequency_checkBox.Checked) setting_mass[61, 1] = "yes";
            else setting_mass[61, 1] = "no";
            setting_mass[62, 0] = "Velocity_from_theoretical_spectrum_checkBox";
            if (Velocity_from_theoretical_spectrum_checkBox.Checked) setting_mass[62, 1] = "yes";
            else setting_mass[62, 1] = "no";
            setting_mass[63, 0] = "Break_freaquency_drowing_checkBox";
            if (Break_freaquency_drowing_checkBox.Checked) setting_mass[63, 1] = "yes";
            else setting_mass[63, 1] = "no";
            setting_mass[64, 0] = "Heliolatitude_of_source_checkBox";
            if (Heliolatitude_of_source_checkBox.Checked) setting_mass[64, 1] = "yes";
            else setting_mass[64, 1] = "no";
            setting_mass[65, 0] = "Heliolatitude_of_aim_point_checkBox";
            if (Heliolatitude_of_aim_point_checkBox.Checked) setting_mass[65, 1] = "yes";
            else setting_mass[65, 1] = "no";
            setting_mass[66, 0] = "Theoretical_spectrum_to_file_checkBox";
            if (Theoretical_spectrum_to_file_checkBox.Checked) setting_mass[66, 1] = "yes";
            else setting_mass[66, 1] = "no";
            setting_mass[67, 0] = "Marking_spectrum_fragment_checkBox";
            if (Marking_spectrum_fragment_checkBox.Checked) setting_mass[67, 1] = "yes";
            else setting_mass[67, 1] = "no";
            setting_mass[68, 0] = "Spectrum_cut_checkBox";
            if (Spectrum_cut_checkBox.Checked) setting_mass[68, 1] = "yes";
            else setting_mass[68, 1] = "no";
            // The value is an empty string unless spectrum cutting is enabled and the text parses.
            setting_mass[69, 0] = "Hz_textBox";
            setting_mass[69, 1] = "";
            // The cut limit is cleared before the check box is read. A run with spectrum cutting
            // disabled therefore never keeps a limit left from an earlier run.
            Settings.Hz_in_power_spectrum = null;
            if (Spectrum_cut_checkBox.Checked)
            {
                // The separator is set back to "." because the averaging block above may have left
                // it as ",".
                provider.NumberDecimalSeparator = ".";
                // Null marks text that could not be parsed. In that case the spectrum is not cut
                // and row 69 stays empty.
                double? typed_Hz = 0.0;
                try
                {
                    typed_Hz = double.Parse(Hz_textBox.Text, NumberStyles.Float, provider);
                }
                catch
                {
                    provider.NumberDecimalSeparator = ",";
                    try
                    {
                        typed_Hz = double.Parse(Hz_textBox.Text, provider);
                    }
                    catch
                    {
                        typed_Hz = null;
                        MessageBox.Show(string.Concat("Строку ", Hz_textBox.Text, "В поле \"Обрезать спектр до\" не удается интерпретировать как число. Спектр не будет обрезан."));
                    }
                }
                // Only a parsed value reaches Settings and row 69. An unreadable value leaves the
                // null set above in place.
                if (typed_Hz.HasValue)
                {
                    double Hz = typed_Hz.Value;
                    // Values below 4.9 Hz are raised to 5.0 and written back into the text box.
                    // The composed message is built but never shown. For example, an input of 3
                    // becomes 5.0.
                    if (Hz < Scintillating_source.min_Hz_in_power_spectrum)
                    {
                        string Hz_message = string.Concat("Спектр не может быть обрезан до ", Hz_textBox.Text, " Гц. ");
                        Hz_message = string.Concat(Hz_message, "Минимальное значение составляет ", Scintillating_source.min_Hz_in_power_spectrum.ToString("f1"), "Гц. ");
                        Hz = 5.0;
                        Hz_message = string.Concat(Hz_message, "Значение изменено на ", Hz.ToString("f1"), " Гц.");
                        // The text box is rewritten before row 69 is filled, so the corrected
                        // value, for example "5.0" instead of "3", is the one saved.
                        Hz_textBox.Text = Hz.ToString("f1");
                    }
                    // The limit is kept as a nullable double. A value is set here only when
                    // cutting is enabled and the text parsed.
                    Settings.Hz_in_power_spectrum = Hz;
                    setting_mass[69, 1] = Hz_textBox.Text;
                }
            }
            setting_mass[70, 0] = "Spectrum_point_quantity_textBox";
            // The point count has a floor of 256. Text that cannot be parsed, or any smaller
            // value, is replaced by 256 and written back to the text box.
            int cut_spektr_point_quantity = 0;
            try
            {
                // int.Parse uses the current culture with the integer style. Surrounding spaces
                // and a leading sign pass, but a decimal point or letters fall into the catch.
                cut_spektr_point_quantity = int.Parse(Spectrum_point_quantity_textBox.Text);
            }
            catch
            {
                MessageBox.Show(string.Concat("Строку ", Spectrum_point_quantity_textBox.Text, "В поле ", Spectrum_point_quantity_label.Text, " не удается интерпретировать как целое число. Будет установлено стандартное значение ", Scintillating_source.point_quantity_in_power_spectrum_standart, " точек."));
                cut_spektr_point_quantity = Scintillating_source.point_quantity_in_power_spectrum_standart;
                Spectrum_point_quantity_textBox.Text = Scintillating_source.point_quantity_in_power_spectrum_standart.ToString();
            }
            // After a parse failure the count already equals the standard, so this check fires
            // only for parsed values that are too small, including zero and negative numbers.
            if (cut_spektr_point_quantity < Scintillating_source.point_quantity_in_power_spectrum_standart)
            {
                // This message text is built but not displayed. The value is only corrected
                // silently.
                string point_quantity_message = string.Concat("Попытка задать число точек в усредненном спектре мощности равным ", cut_spektr_point_quantity);
                point_quantity_message = string.Concat(point_quantity_message, " Это число не может быть меньше ", Scintillating_source.point_quantity_in_power_spectrum_standart);
                point_quantity_message = string.Concat(point_quantity_message, " Значение изменено на ", Scintillating_source.point_quantity_in_power_spectrum_standart);
                cut_spektr_point_quantity = Scintillating_source.point_quantity_in_power_spectrum_standart;
                Spectrum_point_quantity_textBox.Text = cut_spektr_point_quantity.ToString();
            }
            // Settings receives the corrected count and row 70 the corrected text, so the value
            // used in this run and the value saved always agree.
            Settings.point_quantity_in_power_spectrum = cut_spektr_point_quantity;
            setting_mass[70, 1] = Spectrum_point_quantity_textBox.Text;
            // If none of the three buttons is checked, neither row 71 nor
            // Settings.add_beam_cutting_regime is assigned, and the regime from before the click
            // stays in effect.
            setting_mass[71, 0] = "Add_beam_groupBox";
            if (Always_add_beam_cutting_radioButton.Checked)
            {
                setting_mass[71, 1] = "always";
                Settings.add_beam_cutting_regime = Settings.Add_beam_cutting_regimes.always;
            }
            else if (Never_add_beam_cutting_radioButton.Checked)
            {
                setting_mass[71, 1] = "never";
                Settings.add_beam_cutting_regime = Settings.Add_beam_cutting_regimes.never;
            }
            else if (By_distance_add_beam_cutting_radioButton.Checked)
            {
                setting_mass[71, 1] = "by_distance";
                Settings.add_beam_cutting_regime = Settings.Add_beam_cutting_regimes.by_distance;
            }
            // The distance text is saved even when it is invalid or when the chosen regime does
            // not use it.
            setting_mass[72, 0] = "Add_beam_distance_textBox";
            setting_mass[72, 1] = Add_beam_distance_textBox.Text;
            // The distance is parsed only in the by-distance regime. In the other regimes
            // Settings.min_distanse_to_add_beam_sec keeps its previous value.
            if (By_distance_add_beam_cutting_radioButton.Checked)
            {
                provider.NumberDecimalSeparator = ".";
                try
                {
                    // The field is read in minutes and stored in seconds. For example, 2.5 becomes
                    // 150 s.
                    Settings.min_distanse_to_add_beam_sec = double.Parse(Add_beam_distance_textBox.Text, NumberStyles.Float, provider) * 60.0;
                }
                catch
                {
                    // The comma attempt works like the other fallbacks. The "* 60.0" conversion to
                    // seconds is applied in both attempts.
                    provider.NumberDecimalSeparator = ",";
                    try
                    {
                        Settings.min_distanse_to_add_beam_sec = double.Parse(Add_beam_distance_textBox.Text, provider) * 60.0;
                    }
                    catch
                    {
                        MessageBox.Show(string.Concat("Строку ", Add_beam_distance_textBox.Text, " в поле, указывающем минимальное расстояние до дополнительного луча, не удается прочитать как число. Измените значение и перезапустите программу."));
                        // An unreadable distance aborts the run before the settings are saved
                        // again or any files are touched. The earlier Setting_change call has
                        // already stored the table, though.
                        return;
                    }
                }
                // A negative distance is also rejected. Zero is allowed.
                if (Settings.min_distanse_to_add_beam_sec < 0.0)
                {
                    MessageBox.Show(string.Concat("Значение ", Add_beam_distance_textBox.Text, " в поле, указывающем минимальное расстояние до дополнительного луча, не должно быть меньше нуля. Измените значение и перезапустите программу."));
                    return;
                }
            }
            // Three flags choose which standard-deviation columns, at the left zero, right zero
            // and centre, are added to the results table further down.
            setting_mass[73, 0] = "Sigma_in_left_zero_checkBox";
            if (Sigma_in_left_zero_checkBox.Checked) setting_mass[73, 1] = "yes";
            else setting_mass[73, 1] = "no";
            setting_mass[74, 0] = "Sigma_in_right_zero_checkBox";
            if (Sigma_in_right_zero_checkBox.Checked) setting_mass[74, 1] = "yes";
            else setting_mass[74, 1] = "no";
            setting_mass[75, 0] = "Sigma_in_center_checkBox";
            if (Sigma_in_center_checkBox.Checked) setting_mass[75, 1] = "yes";
            else setting_mass[75, 1] = "no";
            // Only the "yes" button is tested. Calibration by rectangle or by sources happens only
            // when this is "yes" and the matching check box is also set.
            setting_mass[76, 0] = "Calibration_groupBox";
            if (Calibration_yes_radioButton.Checked) setting_mass[76, 1] = "yes";
            else setting_mass[76, 1] = "no";
            setting_mass[77, 0] = "Calibration_by_rectancle_checkBox";
            if (Calibration_by_rectancle_checkBox.Checked) setting_mass[77, 1] = "yes";
            else setting_mass[77, 1] = "no";
            setting_mass[78, 0] = "Calibration_by_sources_checkBox";
            if (Calibration_by_sources_checkBox.Checked) setting_mass[78, 1] = "yes";
            else setting_mass[78, 1] = "no";
            // Calibration steps come either from the standard hours and centre or from
            // Rectangles.txt; "by_file" is the fallback.
            setting_mass[79, 0] = "Calibration_rectangles_groupBox";
            if (Standart_rectangle_radioButton.Checked) setting_mass[79, 1] = "standart";
            else setting_mass[79, 1] = "by_file";
            // Step search is skipped only for "none". Any other state, including "all", runs
            // Rectangle_Search before cutting.
            setting_mass[80, 0] = "Rectangle_search_groupBox";
            if (None_rectangle_search_radioButton.Checked) setting_mass[80, 1] = "none";
            else if (Only_not_standart_rectangle_radioButton.Checked) setting_mass[80, 1] = "only_not_standart";
            else setting_mass[80, 1] = "all";
            setting_mass[81, 0] = "Rectangle_drowing_checkBox";
            if (Rectangle_drowing_checkBox.Checked) setting_mass[81, 1] = "yes";
            else setting_mass[81, 1] = "no";
            setting_mass[82, 0] = "Calibration_list_reading_checkBox";
            if (Calibration_list_reading_checkBox.Checked) setting_mass[82, 1] = "yes";
            else setting_mass[82, 1] = "no";
            setting_mass[83, 0] = "Calibration_source_drowing_checkBox";
            if (Calibration_source_drowing_checkBox.Checked) setting_mass[83, 1] = "yes";
            else setting_mass[83, 1] = "no";
            setting_mass[84, 0] = "Calibration_source_info_checkBox";
            if (Calibration_source_info_checkBox.Checked) setting_mass[84, 1] = "yes";
            else setting_mass[84, 1] = "no";
            setting_mass[85, 0] = "Calibration_sources_print_checkBox";
            if (Calibration_sources_print_checkBox.Checked) setting_mass[85, 1] = "yes";
            else setting_mass[85, 1] = "no";
            // The options are saved before any validation below. Invalid dates or years entered
            // later still end up stored.
            Settings.Setting_change(setting_mass);


            // These two variables are reused as the success flag and error text of almost every
            // call below. Always read them right after the call they belong to.
            bool completed = true; string bad_result = "";

            // If the result directory cannot be created, the window closes and the run stops.
            if (!Directory.Exists(Settings.way_to_result_directory))
            {
                // CreateDirectory also creates any missing parent folders, so a deep result path
                // needs only one call.
                try
                {
                    Directory.CreateDirectory(Settings.way_to_result_directory);
                }
                catch
                {
                    MessageBox.Show(string.Concat("Не удалось создать директорию по адресу ", Settings.way_to_result_directory, ". Введите другой путь к папке с результатами."));
                    // Close is called before return, so after this failure the form is closed and
                    // no later step runs, including printing the log.
                    Close();
                    return;
                }
            }
            //считывание склонений лучей и проверка их корректного считывания
            if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16) BSA_parameters.Reading_of_beam_declinations_BSA2(out completed, out bad_result);
            else BSA_parameters.Reading_of_beam_declinations_BSA3(out completed, out bad_result);
            // Without the declinations the window closes and the run stops.
            if (!completed)
            {
                // bad_result holds the reader's own error text, and it is shown to the user
                // together with the message.
                MessageBox.Show(String.Concat("Не удалось считать склонения лучей: ", bad_result));
                Close();
                return;
            }
            // technik_log collects problems from every stage. Several later calls return a log
            // through an out parameter into this same variable and so replace it, which discards
            // entries added before such a call.
            List<string> technik_log = new List<string>();
            // This single flag is reassigned by the Sun reader and by Rectangle_Search, and it is
            // set to true by any later logged problem. It does not decide the final message; the
            // log count does.
            bool there_are_problems = false;
            // log_clone receives a copy of a reader's log each time one is merged into
            // technik_log.
            string[] log_clone = null;

            // The coordinate year is read for both cuttings from the record (by alpha and delta
            // and by culmination point): both constructors use Settings.coordinate_year, as do
            // the other calculations.
            if (cutting_from_alpha_and_delta_radioButton.Checked || cutting_from_culmination_point_and_beam_number_radioButton.Checked || Others_radioButton.Checked)
            {
                try
                {
                    // A negative number such as "-5" parses successfully and is then rejected by
                    // the check that follows.
                    Settings.coordinate_year = int.Parse(coordinate_year_textBox.Text);
                }
                catch
                {
                    MessageBox.Show(string.Concat("В поле 'координаты вводятся на ' введено ", coordinate_year_textBox.Text, ", что не может быть интерпретировано как год. Отредактируйте год на вкладке 'вырезание источника'."));
                    return;
                }
                // Zero and negative years are rejected.
                if (Settings.coordinate_year <= 0)
                {
                    MessageBox.Show(string.Concat("В поле 'координаты вводятся на ' введено ", coordinate_year_textBox.Text, ". Год должен быть положительным. Отредактируйте год на вкладке 'вырезание источника'."));
                    return;
                }
            }

            // Typed dates are parsed into the begin and end dates, checked for order, and saved
            // separately from the main table under their own keys.
            if (File_selector_by_date_from_form_radioButton.Checked)
            {
                // Both dates start as DateTime.MinValue. They are only used after the try block
                // has assigned both, because the catch returns.
                DateTime begin_date = new DateTime();
                DateTime end_date = new DateTime();
                try
                {
                    var day = int.Parse(begin_day_textBox.Text);
                    var month = int.Parse(begin_month_textBox.Text);
                    var year = int.Parse(begin_year_textBox.Text);
                    // A DateTime constructor that receives an invalid day for its month, such as
                    // 31 April, throws. That exception lands in the catch below together with
                    // parse errors.
                    begin_date = new DateTime(year, month, day);
                    day = int.Parse(end_day_textBox.Text);
                    month = int.Parse(end_month_textBox.Text);
                    year = int.Parse(end_year_textBox.Text);
                    end_date = new DateTime(year, month, day);
                }
                catch
                {
                    MessageBox.Show(String.Concat("Введенные в качестве дат строки ", begin_day_textBox.Text, " ",
                        begin_month_textBox.Text, " ", begin_year_textBox.Text, " - ", end_day_textBox.Text, " ",
                        end_month_textBox.Text, " ", end_year_textBox.Text,
                        " не удается прочесть как даты. Возможно, Вы ошиблись с количеством дней одного из месяцев (написали 31 вместо 30), или напечатали в датах посторонние символы. Отредактируйте даты на вкладке 'Вырезание источника'."));
                    return;
                }
                // The span is end minus begin. For example, 1 to 3 March gives 2 days, and the
                // reverse order gives -2 and stops the run.
                var date_span = end_date.Subtract(begin_date);
                // A range of a single day, with begin equal to end, is allowed.
                if (date_span.TotalDays < 0)
                {
                    MessageBox.Show(
                        "Наблюдения не могут закончиться раньше, чем они начались. Отредактируйте даты наблюдений на вкладке 'Вырезание источника'");
                    return;
                }
                // These Settings dates drive the date loop below and also give the years used for
                // calibration lists and precession later in this method.
                Settings.first_observation_date = begin_date;
                Settings.last_observation_date = end_date;
                // The dates are stored as day, month and year separated by tabs, copied from the
                // text boxes as typed.
                Settings.Setting_change("first_observation_date",
                    String.Concat(begin_day_textBox.Text, "\t", begin_month_textBox.Text, "\t", begin_year_textBox.Text));
                // Each date is stored as day, month and year separated by tabs, exactly as typed
                // in the text boxes.
                Settings.Setting_change("last_observation_date",
                    String.Concat(end_day_textBox.Text, "\t", end_month_textBox.Text, "\t", end_year_textBox.Text));
            }

            // Index 0 (all bands) forces band number 7. Otherwise this repeats the index-minus-one
            // mapping set above.
            if (Band_number_listBox.SelectedIndex == 0) Settings.band_number = 7;
            else Settings.band_number = Band_number_listBox.SelectedIndex - 1;

            //отбираем файлы наблюдений, если они выбираются кнопкой, или вбиваются вручную
            Sun_djuring_year sun_background = null;
            // This list stays empty when sources are searched for in all files. It is still passed
            // to Rectangle_Search in that case.
            List<DateTime> dates = new List<DateTime>();
            // Only the two date-driven selectors fill the list. In the search-in-all-files mode,
            // dates come from the chosen files instead.
            if (File_selector_by_date_from_form_radioButton.Checked || Dates_from_file_radioButton.Checked)
            {
                if (File_selector_by_date_from_form_radioButton.Checked)
                {
                    // Settings.first_observation_date was assigned a few steps above in this same
                    // click, so the loop uses the dates currently typed on the form.
                    DateTime temp_date = Settings.first_observation_date;
                    // The loop stops on exact equality with the day after the end date. This
                    // relies on both dates having the same time of day, here midnight from the
                    // DateTime(y, m, d) constructor. For example, 1 to 3 March adds three dates.
                    while (temp_date != Settings.last_observation_date.AddDays(1))
                    {
                        dates.Add(temp_date);
                        temp_date = temp_date.AddDays(1);
                    }
                }
                else
                {
                    // The reader returns one string per line. A missing or unreadable file sets
                    // completed to false, and the run stops with the reader's message.
                    string[] date_array;
                    // dates.txt is read from the executable's directory. Each line holds "dd mm
                    // yyyy" or "dd mm yyyy - dd mm yyyy", with spaces or tabs inside a date.
                    Servis.Reading_of_files(
                            String.Concat(Settings.way_to_exe_file_directory,
                                "\\dates.txt"), out date_array, out completed, out bad_result);
                    if (!completed)
                    {
                        MessageBox.Show(bad_result);
                        return;
                    }

                    // This stays false only if every line was empty or unreadable. A single
                    // readable date is enough to go on.
                    bool any_date_was_written = false;

                    // Spaces and tabs both separate day, month and year within one date.
                    char[] mass_of_separator = { ' ', '\t' };
                    foreach (string date_line in date_array)
                    { 
                        // Empty lines are skipped. Lines with too few fields or non-numeric fields
                        // fall into the catch below and are skipped as well.
                        if (Equals(date_line,  ""))
                            continue;

                        // Splitting on "-" separates a range into its start and end parts. Parts
                        // after the second are ignored.
                        var dates_two_and_more = date_line.Split('-');
                        // RemoveEmptyEntries lets the fields be separated by several spaces or
                        // tabs in a row.
                        var date_parts = dates_two_and_more[0].Split(mass_of_separator, StringSplitOptions.RemoveEmptyEntries);
                        int day = 0, month = 0, year = 0;
                        try
                        {
                            // Only the first three fields are read. Fewer than three fields throw
                            // IndexOutOfRange, and the line is skipped by the catch.
                            day = int.Parse(date_parts[0]);
                            month = int.Parse(date_parts[1]);
                            year = int.Parse(date_parts[2]);
                            // Years given in two digits are moved into the 2000s. For example, 15
                            // becomes 2015. Any year below 2000 gets the same treatment, so 1999
                            // becomes 3999.
                            if (year < 2000)
                                year += 2000;
                        }
                        catch
                        {
                            continue;
                        }

                        // all_data_date is the start date of the line. It is reused as the only
                        // date when the line has no valid end part.
                        DateTime all_data_date = new DateTime();
                        try
                        {
                            all_data_date = new DateTime(year, month, day);
                        }
                        catch
                        {
                            try
                            {
                                // If the day is one too large for its month, the previous day is
                                // tried. For example, 31 April becomes 30 April. Any other invalid
                                // date skips the line.
                                all_data_date = new DateTime(year, month, day - 1);
                            }
                            catch
                            {
                                continue;
                            }
                        }


                        try
                        {
                            // Lines without a "-" throw IndexOutOfRange here. The catch then
                            // treats the line as a single date.
                            date_parts = dates_two_and_more[1].Split(mass_of_separator,
                                StringSplitOptions.RemoveEmptyEntries);
                            // The end part is parsed with the same rules as the start, including
                            // the move of short years into the 2000s.
                            day = int.Parse(date_parts[0]);
                            month = int.Parse(date_parts[1]);
                            year = int.Parse(date_parts[2]);
                            if (year < 2000)
                                year += 2000;
                            // The end date is built the same way as the start. If the
                            // day-minus-one retry also fails, control moves to the outer catch.
                            DateTime last_date = new DateTime();
                            try
                            {
                                last_date = new DateTime(year, month, day);
                            }
                            catch
                            {
                                // This retry has no catch of its own. A failure here moves to the
                                // outer catch, which adds only the start date.
                                last_date = new DateTime(year, month, day - 1);
                            }

                            // A range is expanded only when the end date is strictly later. When
                            // the end equals or precedes the start, nothing is added, yet the line
                            // still counts as written.
                            if (last_date > all_data_date)
                            {
                                DateTime temp_date = all_data_date;
                                // The walk includes both ends. For example, 30 April - 2 May adds
                                // 30 April, 1 May and 2 May.
                                while (temp_date <= last_date)
                                {
                                    bool date_is_in_dates = false;
                                    // Duplicates are checked with a linear scan. Overlapping
                                    // ranges and repeated lines each yield a date only once, in
                                    // the order they first appear.
                                    foreach (DateTime listed_date in dates)
                                    {
                                        if (listed_date == temp_date)
                                        {
                                            date_is_in_dates = true;
                                            break;
                                        }
                                    }
                                    if (!date_is_in_dates)
                                        dates.Add(temp_date);
                                    // AddDays returns a new value, so the loop variable is
                                    // advanced one day at a time until it passes the end date.
                                    temp_date = temp_date.AddDays(1);
                                }
                            }
                            // The line counts as read even when its range added no new dates
                            // because they were already listed.
                            any_date_was_written = true;
                        }

                        catch
                        {
                            // Single dates go through the same duplicate scan as range dates, so
                            // the list never holds the same day twice.
                            bool date_is_in_dates = false;
                            foreach (DateTime listed_date in dates)
                            {
                                if (listed_date == all_data_date)
                                {
                                    date_is_in_dates = true;
                                    break;
                                }
                            }
                            if (!date_is_in_dates)
                                dates.Add(all_data_date);
                            // A line whose end part failed still counts as read, with only its
                            // start date kept.
                            any_date_was_written = true;
                        }
                    }
                    // The run stops only if no line was parsed at all. Partly bad files go on with
                    // the dates that were readable.
                    if (!any_date_was_written)
                    {
                        MessageBox.Show("В файле dates.txt не найдено ни одной даты. Даты должны быть в формате дд мм ггггг или дд мм ггггг - дд мм ггггг (для диапазона), каждая с новой строки");
                        return;
                    }
                }
            }




            // technik_log_2 receives the sub-log of each helper call and is merged into
            // technik_log right after that call.
            List<string> technik_log_2;
            //считывание координат Солнца и проверка корректности считывания
            if ((CME_tracing_radioButton.Checked || (Cutting_and_processing_sourse_radioButton.Checked) && (Elongation_checkBox.Checked || Velocity_by_break_frequency_checkBox.Checked)))
            {
                // The Sun folder is expected inside the executable's directory. Its absence stops
                // the run before any observation file is opened.
                DirectoryInfo sun_directory = new DirectoryInfo(String.Concat(Settings.way_to_exe_file_directory, "\\Sun"));
                if (!sun_directory.Exists)
                {
                    MessageBox.Show(String.Concat("В директории ", Settings.way_to_exe_file_directory, " должна быть поддиректория Sun, содержащая файлы с координатами Солнца"));
                    return;
                }
                // Every file in the Sun folder is passed, whatever its name. The constructor's out
                // flags report whether any were usable and whether problems occurred.
                FileInfo[] sun_directory_mass = sun_directory.GetFiles();
                bool there_are_any_actual_sun_files;
                // Partial failures are logged but allowed. Only having no usable Sun file at all
                // stops the run.
                sun_background = new Sun_djuring_year(sun_directory_mass, out there_are_any_actual_sun_files, out there_are_problems, out technik_log_2);
                // Sun problems are copied into technik_log under a heading, followed by a blank
                // separator line.
                if (there_are_problems)
                {
                    technik_log.Add("При считывании файлов Sun возникли проблемы:");
                    foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                    technik_log.Add("");

                    if (there_are_any_actual_sun_files == false)
                    {
                        MessageBox.Show("Не прочитано ни одного файла Sun");
                        foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                        return;
                    }
                }
            }



            // Rectangle_Search runs before cutting. Its log heading refers to filling
            // Rectangles.txt, the file that the by-file calibration branch reads later.
            if (!None_rectangle_search_radioButton.Checked)
            {
                // This out parameter replaces technik_log with a new list, dropping anything
                // logged so far, such as the Sun file problems.
                Rectangle_Search(dates, Only_not_standart_rectangle_radioButton.Checked, out there_are_problems, out technik_log);
                if (there_are_problems)
                {
                    // Insert at index 0 puts the heading above the lines Rectangle_Search
                    // returned.
                    technik_log.Insert(0,
                        "При поиске ступенек и заполнении файла Rectangles.txt возникли проблемы:");
                    technik_log.Add("");
                }
            }

            //вырезание и обработка источников
            if (Cutting_and_processing_sourse_radioButton.Checked)
            {
                // The provider is reset to "." because earlier parsing may have left it set to
                // ",".
                provider.NumberDecimalSeparator = ".";
                // These flags only choose the warnings at the end of cutting: no day read (for
                // RK16) and no source cut.
                bool any_day_was_read = false;
                bool any_source_was_cutted = false;
                // Each enabled column adds one or more description lines. They are written above
                // the header in both result files.
                List<string> column_descriptions = new List<string>();
                // The band regime is set again here. For index 1, the band file is also read at
                // this point.
                if (Band_number_listBox.SelectedIndex == 0) Settings.band_choice_regime = Settings.Band_choice_regime.all;
                if (Band_number_listBox.SelectedIndex == 1)
                {
                    Settings.band_choice_regime = Settings.Band_choice_regime.by_file;
                    // A failed read is logged and reported, but processing continues.
                    BSA_parameters.declination_diapason_and_bands_array = BSA_parameters.Declination_and_bands_file_reading(out completed, out technik_log);
                    if (!completed)
                    {
                        Servis.Log_print(technik_log);
                        MessageBox.Show("Ошибка при чтении файла declination_current_yer_sec and general_band_set_sum_as_set. См. лог.");
                    }
                }
                if (Band_number_listBox.SelectedIndex > 1)
                {
                    Settings.band_choice_regime = Settings.Band_choice_regime.number;
                    // Here the index-minus-one band goes into Settings.chosen_band_number. This is
                    // a separate field from Settings.band_number, which was set earlier.
                    Settings.chosen_band_number = Band_number_listBox.SelectedIndex - 1;
                }
                // Scintillations is the default. Only indices 1 and 2 change it, so any other
                // index, including -1, keeps scintillations.
                Source.Svertka_regime svertka_regime = Source.Svertka_regime.scintillations;
                if (Svertka_regime_listBox.SelectedIndex == 1) svertka_regime = Source.Svertka_regime.initial_signal;
                if (Svertka_regime_listBox.SelectedIndex == 2) svertka_regime = Source.Svertka_regime.none;
                // The filter flag is captured once and passed unchanged to every
                // Scintillating_source built in this branch.
                bool median_filter = median_filter_checkBox.Checked;
                // initial_directory stays empty unless the condition below uses chosen files. The
                // RK16 manual lookup and the per-date manual branch build paths from it.
                string initial_directory = "";
                // The header gains one column per enabled parameter, in this fixed order.
                // Source_processing must append its values in the same order, or the columns will
                // not line up.
                string out_file_header = "date           source_workpiece    beam   ";
                // Every optional column adds both a header word and a description line, so header
                // and descriptions always list the same set.
                if (Elongation_checkBox.Checked)
                {
                    out_file_header += "elong   ";
                    column_descriptions.Add("elong is the source_workpiece elongation (degrees);");
                }
                if (Flux_checkBox.Checked)
                {
                    out_file_header += "flux_ADC   ";
                    column_descriptions.Add("flux_ADC is the source_workpiece flux density (ADS units);");
                }
                if (Classic_scint_index_checkBox.Checked)
                {
                    out_file_header += "m_class   ";
                    column_descriptions.Add("m_class is the classic scintillation index;");
                }
                if (Scint_index_from_partial_fragment_checkBox.Checked)
                {
                    // Concatenating the double 3.0 prints "3" in the invariant-style default
                    // format, giving "m_3s".
                    out_file_header = string.Concat(out_file_header, "m_", Scintillating_source.partial_interval_for_scint_index_count_on_separate_fragment_sec, "s    ");
                    column_descriptions.Add(string.Concat("m_", Scintillating_source.partial_interval_for_scint_index_count_on_separate_fragment_sec, "s is the scintillation index, counted by ", Scintillating_source.partial_interval_for_scint_index_count_on_separate_fragment_sec, "s fragments;"));
                }
                if (Scint_index_from_power_spectrum_checkBox.Checked)
                {
                    out_file_header += "m_spectr   ";
                    column_descriptions.Add("m_spectr is the classic scintillation index counted by the power spectrum;");
                }
                if (Assimetry_coefficient_checkBox.Checked)
                {
                    out_file_header += "asmm   ";
                    column_descriptions.Add("asmm is the asymmetry coefficient;");
                }
                if (Break_frequency_checkBox.Checked)
                {
                    out_file_header += "break_f   ";
                    column_descriptions.Add("break_f is the power spectrum break frequency (Hz);");
                }
                if (Velocity_by_break_frequency_checkBox.Checked)
                {
                    out_file_header += "velocity_break   ";
                    column_descriptions.Add("velocity_break is the solar wind velocity counted by the the power spectrum break frequency (km/s);");
                }
                // The size or turbulence column depends on the radio choice. The velocity column
                // from the theoretical spectrum sits inside this block, so it needs both this
                // check box and its own.
                if (Size_and_turbulence_index_checkBox.Checked)
                {
                    if (Angle_size_radioButton.Checked)
                    {
                        out_file_header += "size   ";
                        column_descriptions.Add("size is the source_workpiece angle size counted by the observed and theoretical spectra comparison (angle seconds);");
                    }
                    if (Turbulence_index_radioButton.Checked)
                    {
                        out_file_header += "turb   ";
                        column_descriptions.Add("turb is the plasma turbulence index counted by the observed and theoretical spectra comparison;");
                    }
                    if (Velocity_from_theoretical_spectrum_checkBox.Checked)
                    {
                        out_file_header += "velocity_th   ";
                        column_descriptions.Add("velocity_th is the solar wind velocity counted by the observed and theoretical spectra comparison (km/s);");
                    }
                }
                if (Sigma_in_left_zero_checkBox.Checked)
                {
                    out_file_header += "sigma_in_left_zero   ";
                    column_descriptions.Add("sigma_in_left_zero is the initial processed_signal standart devation in the source_workpiece left zero (ADS units).");
                    // Each sigma column adds two description lines. The second names the interval
                    // length in seconds around the zero point.
                    column_descriptions.Add(string.Concat("It is counted in ", Source.interval_for_average_and_sigma_count_in_zero_sec, " seconds interval (the source_workpiece left zero is this interval center).  It contains noise and interferences;"));
                }
                if (Sigma_in_right_zero_checkBox.Checked)
                {
                    out_file_header += "sigma_in_right_zero   ";
                    column_descriptions.Add("sigma_in_right_zero is the initial processed_signal standart devation in the source_workpiece right zero (ADS units).");
                    column_descriptions.Add(string.Concat("It is counted in ", Source.interval_for_average_and_sigma_count_in_zero_sec, " seconds interval (the source_workpiece right zero is this interval center).  It contains noise and interferences;"));
                }
                if (Sigma_in_center_checkBox.Checked)
                {
                    out_file_header += "sigma_in_center   ";
                    column_descriptions.Add("sigma_in_center is the initial processed_signal standart devation in the source_workpiece culmination point (ADS units).");
                    // The centre sigma description takes its interval from
                    // Source.lenght_reserve_for_final_cutting_sec, not from the zero interval used
                    // above.
                    column_descriptions.Add(string.Concat("It is counted in ", Source.lenght_reserve_for_final_cutting_sec, " seconds interval (the source_workpiece culmination point is this interval center).  It contains noise, interplanetary and ionosphere scintillations and interferences."));
                }
                // BSA-3 cutting by culmination point cuts from the first chosen file whatever the
                // way selector: the line gives a point of one hour file, not its hour. A ready
                // array is always a chosen file.
                if (Manual_file_selector_radioButton.Checked || cutting_from_ready_array_radioButton.Checked || (cutting_from_culmination_point_and_beam_number_radioButton.Checked && BSA_parameters.choosed_data_type != BSA_parameters.Date_type.RK16))
                {
                    // A null array means no observation files are known. The run stops here before
                    // any file is opened.
                    if (Settings.way_to_initial_file_mass == null)
                    {
                        MessageBox.Show("Перед нажатием кнопки 'Начать работу' выберите файлы наблюдений на вкладке 'Вырезание источника'.");
                        return;
                    }
                    // Only the directory of the first selected file is used. All the other
                    // selected files are assumed to sit in that same directory when file paths are
                    // rebuilt later.
                    FileInfo first_file = new FileInfo(Settings.way_to_initial_file_mass[0]);
                    // DirectoryName gives the full folder path of the first chosen file, without a
                    // trailing separator, so "\\" plus a file name can be appended.
                    initial_directory = first_file.DirectoryName;
                }

                //ступеньки для калибровки
                List<Source.Rectangle_workpiece> rectangles = new List<Source.Rectangle_workpiece>();
                if (Calibration_by_rectancle_checkBox.Checked)
                {
                    if (Standart_rectangle_radioButton.Checked)
                    {
                        // Standard step centres are 3093 points for short data and RK16, and 24740
                        // points for long data. One step is created for each hour returned.
                        int rectangle_center = BSA_parameters.standart_rectangle_center_short_date;
                        if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.long_data) rectangle_center = BSA_parameters.standart_rectangle_center_long_date;
                        int[] hours = BSA_parameters.Standart_file_name_hours_contained_rectangle();
                        foreach (int hour in hours)
                        {
                            // The step is added to the list before its completed flag is checked.
                            // A step that failed to form is kept, and only a message is shown.
                            rectangles.Add(new Source.Rectangle_workpiece(hour, rectangle_center, out completed, out bad_result));
                            if (!completed)
                                MessageBox.Show(string.Concat("При попытке сформировать ступеньку с номером часа ", hour, " и центром ", rectangle_center, " произошла ошибка."));
                        }
                    }
                    else
                    {
                        string[] rectangle_lines;
                        // Rectangles.txt is read from the executable's directory. A failed read is
                        // logged, printed and stops the run.
                        Servis.Reading_of_files(string.Concat(Settings.way_to_exe_file_directory, "\\Rectangles.txt"), out rectangle_lines, out completed, out bad_result);
                        string rectangles_error = "При попытке прочитать файл Rectangles.txt произошла ошибка.";
                        if (!completed)
                        {
                            technik_log.Add(rectangles_error);
                            technik_log.Add(bad_result);
                            Servis.Log_print(technik_log);
                            MessageBox.Show(string.Concat(rectangles_error, " См. лог."));
                            return;
                        }
                        foreach (string rectangle_line in rectangle_lines)
                        {
                            // Null entries from the reader are skipped without a message.
                            if (rectangle_line == null) continue;
                            // Only leading whitespace is trimmed, so "!" must be the first
                            // non-blank character for a line to count as a comment.
                            string trimmed_line = rectangle_line.TrimStart();
                            // Blank lines and lines starting with "!" are comments. The remaining
                            // lines have the form "hour,hour,...:center".
                            if (trimmed_line == "" || trimmed_line[0] == '!') continue;
                            // Splitting on ":" gives hours before and the centre after. Extra
                            // colons create more parts, and only the first two are used.
                            string[] line_parts = trimmed_line.Split(':');
                            // Lines without a ":" are skipped silently. Any number that cannot be
                            // parsed aborts the whole run.
                            if (line_parts.Length < 2) continue;
                            int center = 0;
                            try
                            {
                                // int.Parse accepts spaces around the number, so " 500" after the
                                // colon still parses.
                                center = int.Parse(line_parts[1]);
                            }
                            catch
                            {
                                technik_log.Add(rectangles_error);
                                technik_log.Add(string.Concat("Подстроку '", line_parts[1], "' не удается преобразовать в целое число."));
                                Servis.Log_print(technik_log);
                                MessageBox.Show(string.Concat(rectangles_error, " См. лог."));
                                return;
                            }
                            // For example, "1,2:500" gives two steps, hours 1 and 2, both centred
                            // at 500. A trailing comma produces an empty string, which fails to
                            // parse and stops the run.
                            foreach (string hour_string in line_parts[0].Split(','))
                            {
                                int hour_number = 0;
                                try
                                {
                                    hour_number = int.Parse(hour_string);
                                }
                                catch
                                {
                                    technik_log.Add(rectangles_error);
                                    technik_log.Add(string.Concat("Подстроку '", hour_string, "' не удается преобразовать в целое число."));
                                    Servis.Log_print(technik_log);
                                    MessageBox.Show(string.Concat(rectangles_error, " См. лог."));
                                    return;
                                }
                                // The step centre after the colon applies to every hour listed
                                // before it.
                                rectangles.Add(new Source.Rectangle_workpiece(hour_number, center, out completed, out bad_result));
                                if (!completed)
                                {
                                    technik_log.Add(rectangles_error);
                                    technik_log.Add("При попытке прочитать строку");
                                    technik_log.Add(trimmed_line);
                                    technik_log.Add("как описание ступеньки произошла ошибка:");
                                    technik_log.Add(bad_result);
                                    Servis.Log_print(technik_log);
                                    MessageBox.Show(string.Concat(rectangles_error, " См. лог."));
                                    return;
                                }
                            }
                        }
                    }
                }

                // Corrections and calibration lists are loaded once here, before any source is
                // cut, because every source calibrated later uses them.
                if (Calibration_yes_radioButton.Checked && Calibration_by_sources_checkBox.Checked)
                {
                    // The corrections are read from a file, and bad_result holds the error text
                    // when reading fails.
                    Band_calibration_by_sources.Correction_reading(out completed, out bad_result);
                    if (!completed)
                    {
                        MessageBox.Show("При попытке считать поправки из файла произошла ошибка. См. лог.");
                        technik_log.Add("При попытке считать поправки из файла произошла ошибка:");
                        technik_log.Add(bad_result);
                        Servis.Log_print(technik_log);
                        // The window closes, and the run stops here: without corrections no band
                        // can be calibrated.
                        Close();
                        return;
                    }
                    // The list is either built anew for the year of the first observation date or
                    // read from file. Both calls return their log into technik_log, replacing
                    // earlier entries.
                    if (Calibration_list_reading_checkBox.Checked) Band_calibration_by_sources.Calibration_list_by_bands_create(Settings.first_observation_date.Year, out completed, out technik_log);
                    else Band_calibration_by_sources.Calibration_list_by_bands_reading(out completed, out technik_log);
                    if (!completed)
                    {
                        MessageBox.Show("При попытке загрузить информацию о калибровочных источниках произошла ошибка. См. лог.");
                        Servis.Log_print(technik_log);
                        Close();
                        return;
                    }
                }

                // out_lines and error_lines collect result rows in processing order. They are
                // written only after every regime branch inside cutting has finished.
                List<string> out_lines = new List<string>();
                // A result line counts as failed when it contains "error" anywhere. Lines with
                // that substring go to error_file.txt.
                Regex error_regex = new Regex("error");
                // Failed rows share the header and descriptions with good rows, so both files have
                // the same layout.
                List<string> error_lines = new List<string>();
                // This cache is shared by every Scintillating_source built below and is filled by
                // them. It must live outside all the loops.
                List<Current_hour> current_hours = new List<Current_hour>();
                // Source-list cutting covers the coordinate mode and the culmination-point mode.
                // Ready-array cutting uses its own branch further down.
                if (cutting_from_alpha_and_delta_radioButton.Checked || cutting_from_culmination_point_and_beam_number_radioButton.Checked)
                {
                    string[] source_lines;
                    // sources.txt is read from the executable's directory. The month lists for CME
                    // tracing are not read here.
                    Servis.Reading_of_files(string.Concat(Settings.way_to_exe_file_directory, "\\sources.txt"), out source_lines, out completed, out bad_result);
                    if (!completed)
                    {
                        MessageBox.Show("Файл sources.txt, содержащий список подлежащих обработке источников, не найден. Убедитесь, что файл имеет правильное имя и находится в той же директории, что и исполняемый файл программы.");
                        return;
                    }
                    // How a line is parsed depends on the cutting mode and the name check box.
                    // Unreadable lines are dropped silently, so only an empty result is reported.
                    List<Source.Source_workpiece> sources = Workpiece_collection_from_string_array(source_lines);
                    // A local copy of the year validated above. It is passed to every constructor
                    // and helper that converts coordinates.
                    int coordinate_year = Settings.coordinate_year;
                    if (sources.Count == 0)
                    {
                        MessageBox.Show("В файле sources.txt не найдено ни одной строки верного формата. Чтобы узнать, каким должен быть формат, нажмите на кнопку 'Как оформить список источников'");
                        Close();
                        return;
                    }

                    //поиск источников во всех выбранных файлах
                    if (Search_of_source_in_all_files_radioButton.Checked)
                    {
                        // Every chosen file, or every file in the folders that match the template,
                        // is collected by full path.
                        List<string> file_ways = new List<string>();
                        if (Manual_file_selector_radioButton.Checked)
                        {
                            // FileInfo.FullName turns each chosen path into an absolute one.
                            foreach (string way in Settings.way_to_initial_file_mass) file_ways.Add(new FileInfo(way).FullName);
                        }
                        if (Standart_way_radioButton.Checked)
                        {
                            // A path-search failure is reported. directory_ways is still iterated
                            // afterwards, which assumes it is not null.
                            List<string> directory_ways = BSA_parameters.All_exist_ways_from_standart_way(Settings.standart_way, out completed, out bad_result);
                            if (!completed) MessageBox.Show(string.Concat("При попытке найти на Вашем компьютере все файлы, подходящие под шаблон пути, произошла ошибка: ", bad_result));
                            // The template is expanded into existing folders, and all their files
                            // are taken without filtering by name.
                            foreach (string directory_way in directory_ways)
                            {
                                FileInfo[] directory_files = new DirectoryInfo(directory_way).GetFiles();
                                foreach (FileInfo directory_file in directory_files) file_ways.Add(directory_file.FullName);
                            }
                        }
                        // For RK16, each file holds a whole day. Each file is read once, and every
                        // source is cut from it.
                        if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                        {
                            // The RK16 loop runs per file. A file that cannot be read is logged
                            // and the next file is tried.
                            foreach (string file_way in file_ways)
                            {
                                string general_line = "";
                                string add_line = "";
                                // The constructor reads the whole day. Its success flag and log
                                // are checked before any source is cut from it.
                                Current_day current_day = new Current_day(file_way);
                                if (!current_day.Day_is_successfully_read)
                                {
                                    there_are_problems = true;
                                    technik_log.Add(string.Concat("Файл ", file_way, " не прочитан по следующей причине:"));
                                    log_clone = current_day.Log_clone;
                                    foreach (string log_line in log_clone) technik_log.Add(log_line);
                                    technik_log.Add("Произведен переход к следующему файлу.");
                                    technik_log.Add("");
                                }
                                else
                                {
                                    any_day_was_read = true;
                                    // RK16 days use the ideal beam declinations instead of
                                    // measured ones.
                                    current_day.real_beam_declinations = BSA_parameters.Ideal_beam_declinations_BSA2;
                                    // The date comes from the day object, not from the file name
                                    // or from the date list, and it heads every result line for
                                    // this file.
                                    DateTime date = new DateTime(current_day.Year, current_day.Month, current_day.Day);
                                    double? sun_alpha = null;
                                    double? sun_delta = null;
                                    // Solar coordinates are fetched once per file, because all
                                    // sources in the file share its date.
                                    if (Elongation_checkBox.Checked || Velocity_by_break_frequency_checkBox.Checked)
                                    {
                                        // Solar coordinates are requested only when needed. When
                                        // they are missing, sun_alpha and sun_delta stay null and
                                        // the run continues with a logged warning.
                                        sun_background.Solar_coordinates_from_date(date, out sun_alpha, out sun_delta, out completed);
                                        if (!completed)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add(string.Concat("Координаты Солнца за ", date.ToLongDateString(), " не найдены"));
                                            technik_log.Add("");
                                        }
                                    }
                                    // Every source is cut from the same day object, so each file
                                    // is read only once for all sources.
                                    foreach (Source.Source_workpiece source_workpiece in sources)
                                    {
                                        // The line is rebuilt for each source: the date, then the
                                        // name, then the values that Source_processing appends.
                                        general_line = string.Concat(Servis.Date_for_print(date), " ");
                                        add_line = "";
                                        double alpha = 0.0;
                                        double delta = 0.0;
                                        Scintillating_source source = null;
                                        // Right ascension and declination are converted into
                                        // seconds before the coordinate constructor is called.
                                        if (cutting_from_alpha_and_delta_radioButton.Checked)
                                        {
                                            // Right ascension is converted to seconds of time and
                                            // declination to arc seconds. For example, 1h 2m 3s
                                            // gives 3723.
                                            alpha = source_workpiece.A_h * 3600.0 + source_workpiece.A_m * 60.0 + source_workpiece.A_s;
                                            delta = source_workpiece.D_degrees * 3600.0 + source_workpiece.D_min * 60.0 + source_workpiece.D_s;
                                            source = new Scintillating_source(current_day, alpha, delta, coordinate_year, svertka_regime, median_filter);
                                        }
                                        if (cutting_from_culmination_point_and_beam_number_radioButton.Checked)
                                            source = new Scintillating_source(current_day, svertka_regime, coordinate_year, source_workpiece.culmination_point, source_workpiece.general_beam_number, median_filter);
                                        string source_name = "";
                                        // An empty name in sources.txt falls back to the B1950
                                        // name derived from the cut source.
                                        if (source_workpiece.Name != "") source_name = source_workpiece.Name;
                                        else source_name = source.Name_B1950;
                                        general_line = string.Concat(general_line, source_name, " ");
                                        // A source that could not be cut gets a line ending in
                                        // "error". The line goes straight to the error table, and
                                        // Source_processing is skipped.
                                        if (!source.Source_is_cutted_from_general_band_set)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add("Источник ");
                                            technik_log.Add(string.Concat(source_name, " ", source_workpiece.Coordinates_for_print));
                                            technik_log.Add(string.Concat("не вырезан из файла ", file_way, " по следуюшей причине:"));
                                            log_clone = source.Log_clone;
                                            foreach (string log_line in log_clone) technik_log.Add(log_line);
                                            technik_log.Add("Произведен переход ко следующему источнику.");
                                            technik_log.Add("");
                                            general_line += "error";
                                            error_lines.Add(general_line);
                                        }
                                        else
                                        {
                                            any_source_was_cutted = true;
                                            // Minor problems while cutting are logged, but the
                                            // source is still processed.
                                            if (source.There_are_problems_in_general_band_set)
                                            {
                                                there_are_problems = true;
                                                technik_log.Add("При вырезании источника ");
                                                technik_log.Add(string.Concat(source_name, " ", source_workpiece.Coordinates_for_print));
                                                technik_log.Add(string.Concat("из файла за ", date.ToLongDateString(), " возникли проблемы:"));
                                                log_clone = source.Log_clone;
                                                foreach (string log_line in log_clone) technik_log.Add(log_line);
                                                technik_log.Add("");
                                            }
                                            bool there_are_problems_in_processing;
                                            // Source_processing appends the enabled values to
                                            // general_line through ref. The result directory is
                                            // passed for both directory arguments.
                                            Source_processing(Source.General_or_add_band_set.general_band_set, source, source_name, sun_alpha, sun_delta, ref general_line, Settings.way_to_result_directory, Settings.way_to_result_directory, out there_are_problems_in_processing, out technik_log_2);
                                            if (there_are_problems_in_processing)
                                            {
                                                there_are_problems = true;
                                                technik_log.AddRange(technik_log_2);
                                                technik_log.Add("");
                                            }
                                            // A processed line that contains "error" is routed to
                                            // the error table, even though the source was cut.
                                            if (error_regex.IsMatch(general_line)) error_lines.Add(general_line);
                                            else out_lines.Add(general_line);
                                            // The additional band set goes into a separate line
                                            // with no date or name prefix, because add_line starts
                                            // empty.
                                            if (source.Source_is_cutted_from_add_band_set)
                                            {
                                                // The additional set is processed into add_line with
                                                // the same options, but as a row of its own.
                                                Source_processing(Source.General_or_add_band_set.add_band_set, source, source_name, sun_alpha, sun_delta, ref add_line, Settings.way_to_result_directory, Settings.way_to_result_directory, out there_are_problems_in_processing, out technik_log_2);
                                                if (there_are_problems_in_processing)
                                                {
                                                    there_are_problems = true;
                                                    technik_log.AddRange(technik_log_2);
                                                    technik_log.Add("");
                                                }
                                                if (error_regex.IsMatch(add_line)) error_lines.Add(add_line);
                                                else out_lines.Add(add_line);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // For data other than RK16, the loop runs per source. The dates come from
                        // the file names, and each date is cut separately.
                        if (BSA_parameters.choosed_data_type != BSA_parameters.Date_type.RK16)
                        {
                            // FileInfo objects let the helpers below compare file names without
                            // rebuilding paths.
                            FileInfo[] files = new FileInfo[file_ways.Count];
                            for (int i = 0; i < files.Length; i++) files[i] = new FileInfo(file_ways[i]);
                            // For other data types the outer loop runs per source, and each source
                            // finds its own dates among the chosen files.
                            foreach (Source.Source_workpiece source_workpiece in sources)
                            {
                                string general_line = "";
                                string add_line = "";
                                double alpha = 0.0;
                                double delta = 0.0;
                                if (cutting_from_alpha_and_delta_radioButton.Checked)
                                {
                                    alpha = source_workpiece.A_h * 3600.0 + source_workpiece.A_m * 60.0 + source_workpiece.A_s;
                                    delta = source_workpiece.D_degrees * 3600.0 + source_workpiece.D_min * 60.0 + source_workpiece.D_s;
                                }
                                // Both band lists start empty. In coordinate mode they are
                                // replaced for each date by Bands_from_declination.
                                List<BSA_parameters.BSA3_band> general_bands = new List<BSA_parameters.BSA3_band>();
                                List<BSA_parameters.BSA3_band> add_bands = new List<BSA_parameters.BSA3_band>();
                                if (cutting_from_culmination_point_and_beam_number_radioButton.Checked)
                                {
                                    // Band ranges are inclusive at both ends. A band that cannot
                                    // be resolved is logged and skipped, and the rest are kept.
                                    for (int band = source_workpiece.first_band_number_general_beam; band <= source_workpiece.last_band_number_general_beam; band++)
                                    {
                                        BSA_parameters.BSA3_band bsa3_band = BSA_parameters.BSA3_band_return(source_workpiece.registrator_number, source_workpiece.modul_number, source_workpiece.general_beam_number, band, out completed, out bad_result);
                                        if (!completed)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add("При попытке распознать в списке источников номер регистратора, модуля, луча или полосы произошла ошибка:");
                                            technik_log.Add(bad_result);
                                            technik_log.Add("");
                                        }
                                        else general_bands.Add(bsa3_band);
                                    }
                                    // The additional beam is used only when all three optional
                                    // numbers are present, that is, when the source line had nine
                                    // numbers.
                                    if (source_workpiece.add_beam_number.HasValue && source_workpiece.first_band_number_add_beam.HasValue && source_workpiece.last_band_number_add_beam.HasValue)
                                    {
                                        for (int band = source_workpiece.first_band_number_add_beam.Value; band <= source_workpiece.last_band_number_add_beam.Value; band++)
                                        {
                                            BSA_parameters.BSA3_band bsa3_band = BSA_parameters.BSA3_band_return(source_workpiece.registrator_number, source_workpiece.modul_number, source_workpiece.add_beam_number.Value, band, out completed, out bad_result);
                                            if (!completed)
                                            {
                                                there_are_problems = true;
                                                technik_log.Add("При попытке распознать в списке источников номер регистратора, модуля, луча или полосы произошла ошибка:");
                                                technik_log.Add(bad_result);
                                                technik_log.Add("");
                                            }
                                            else add_bands.Add(bsa3_band);
                                        }
                                    }
                                }
                                DateTime[] cutting_dates = null;
                                if (cutting_from_alpha_and_delta_radioButton.Checked)
                                {
                                    // The dates are taken from the names of the chosen files. A
                                    // failure is shown, but the loop below still runs over
                                    // whatever was returned.
                                    cutting_dates = Source.Dates_for_cutting_source(files, alpha, delta, coordinate_year, out completed, out bad_result);
                                    if (!completed) MessageBox.Show(string.Concat("при попытке прочитать имена выбранных файлов произошла ошибка: ", bad_result));
                                }
                                // Cutting by culmination point does a single pass with the date of
                                // the chosen hour. The first selected file is used directly.
                                Scintillating_source culmination_point_source = null;
                                if (cutting_from_culmination_point_and_beam_number_radioButton.Checked)
                                {
                                    // The culmination-point source is cut once per workpiece, from
                                    // the first chosen file, using the shared hour cache.
                                    culmination_point_source = new Scintillating_source(new FileInfo(Settings.way_to_initial_file_mass[0]), current_hours, source_workpiece.culmination_point, general_bands, add_bands, svertka_regime, median_filter);
                                    // The single date is the date part of the observation time, so
                                    // the loop below runs exactly once for this source.
                                    cutting_dates = new DateTime[] { culmination_point_source.observation_datetime_msk.Date };
                                }
                                string source_name = "";
                                foreach (DateTime date in cutting_dates)
                                {
                                    // Both lines start with the date. The name is added to the
                                    // general line only.
                                    general_line = string.Concat(Servis.Date_for_print(date), " ");
                                    add_line = string.Concat(Servis.Date_for_print(date), " ");
                                    double? sun_alpha = null;
                                    double? sun_delta = null;
                                    if (Elongation_checkBox.Checked || Velocity_by_break_frequency_checkBox.Checked)
                                    {
                                        sun_background.Solar_coordinates_from_date(date, out sun_alpha, out sun_delta, out completed);
                                        if (!completed)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add(string.Concat("Координаты Солнца за ", date.ToLongDateString(), " не найдены"));
                                            technik_log.Add("");
                                        }
                                    }
                                    Scintillating_source source = null;
                                    if (cutting_from_alpha_and_delta_radioButton.Checked)
                                    {
                                        // The bands depend on declination precessed to the
                                        // observation year, so they are recomputed for each date.
                                        BSA_parameters.Bands_from_declination(alpha, delta, date.Year, out general_bands, out add_bands, out completed, out technik_log_2);
                                        if (!completed)
                                        {
                                            technik_log.Add(string.Concat("При попытке определить, из каких полос вырезать источник ", source_workpiece.Name, " ", source_workpiece.Coordinates_for_print, " за ", date.ToLongDateString(), " произошла ошибка:"));
                                            technik_log.AddRange(technik_log_2);
                                            technik_log.Add("");
                                            continue;
                                        }
                                        // The source is cut from the folder of the chosen file that holds it.
                                        Source.File_name_for_this_source(date, alpha, delta, coordinate_year, out string first_file_name, out string second_file_name, out string third_file_name, out string fourth_file_name, out completed, out bad_result);
                                        // The first chosen file whose name matches one of the four
                                        // candidate names is taken, and its folder becomes the
                                        // cutting directory.
                                        FileInfo source_file = files.First(file => new[] { first_file_name, second_file_name, third_file_name, fourth_file_name }.Contains(file.Name));
                                        // This constructor receives a folder and a date rather
                                        // than a day object. Files read along the way are kept in
                                        // current_hours for later sources.
                                        source = new Scintillating_source(source_file.DirectoryName, date, current_hours, alpha, delta, general_bands, add_bands, svertka_regime, median_filter);
                                    }
                                    // The source cut before the loop is reused, because there is
                                    // only one date.
                                    if (cutting_from_culmination_point_and_beam_number_radioButton.Checked) source = culmination_point_source;
                                    if (source_workpiece.Name != "") source_name = source_workpiece.Name;
                                    else source_name = source.Name_B1950;
                                    general_line = string.Concat(general_line, source_name, " ");
                                    if (!source.Source_is_cutted_from_general_band_set)
                                    {
                                        there_are_problems = true;
                                        technik_log.Add("Источник ");
                                        technik_log.Add(string.Concat(source_name, " ", source_workpiece.Coordinates_for_print));
                                        technik_log.Add(string.Concat("не вырезан из файла за ", date.ToLongDateString(), " по следуюшей причине:"));
                                        log_clone = source.Log_clone;
                                        foreach (string log_line in log_clone) technik_log.Add(log_line);
                                        technik_log.Add("Произведен переход ко следующему источнику.");
                                        technik_log.Add("");
                                        general_line += "error";
                                        error_lines.Add(general_line);
                                    }
                                    else
                                    {
                                        any_source_was_cutted = true;
                                        if (source.There_are_problems_in_general_band_set)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add("При вырезании источника ");
                                            technik_log.Add(string.Concat(source_name, " ", source_workpiece.Coordinates_for_print));
                                            technik_log.Add(string.Concat("из файла за ", date.ToLongDateString(), " возникли проблемы:"));
                                            log_clone = source.Log_clone;
                                            foreach (string log_line in log_clone) technik_log.Add(log_line);
                                            technik_log.Add("");
                                        }
                                        bool there_are_problems_in_processing;
                                        Source_processing(Source.General_or_add_band_set.general_band_set, source, source_name, sun_alpha, sun_delta, ref general_line, Settings.way_to_result_directory, Settings.way_to_result_directory, out there_are_problems_in_processing, out technik_log_2);
                                        if (there_are_problems_in_processing)
                                        {
                                            there_are_problems = true;
                                            technik_log.AddRange(technik_log_2);
                                            technik_log.Add("");
                                        }
                                        if (error_regex.IsMatch(general_line)) error_lines.Add(general_line);
                                        else out_lines.Add(general_line);
                                        // Rectangle calibration runs per cut source and writes
                                        // into a folder per observation date.
                                        if (Calibration_yes_radioButton.Checked && Calibration_by_rectancle_checkBox.Checked)
                                        {
                                            // The month subfolder is added only when
                                            // Settings.directory_per_month is set. Otherwise the
                                            // date folder sits directly under the result
                                            // directory.
                                            string calibration_directory = Settings.way_to_result_directory;
                                            if (Settings.directory_per_month)
                                            {
                                                // The index into Months is the month number 1 to 12.
                                                // Month subfolders are named "<month>_<year>".
                                                string month_name = Astrometry.Months[source.observation_datetime_msk.Month];
                                                calibration_directory = string.Concat(calibration_directory, "\\", month_name, "_", source.observation_datetime_msk.Year);
                                            }
                                            // Date_for_print of the observation time names the
                                            // last folder level, so each date gets its own
                                            // calibration folder.
                                            calibration_directory = string.Concat(calibration_directory, "\\Calibration_by_rectangle\\", Servis.Date_for_print(source.observation_datetime_msk));
                                            // Calibration output goes to
                                            // Calibration_by_rectangle\<date>, below the month
                                            // folder when one is used.
                                            if (!Directory.Exists(calibration_directory)) Directory.CreateDirectory(calibration_directory);
                                            // The call receives the shared hour cache, the step
                                            // list built earlier and the folder just created.
                                            Calibration_by_rectanle(current_hours, rectangles, source, calibration_directory, source_name, out there_are_problems_in_processing, out technik_log_2);
                                            if (there_are_problems_in_processing)
                                            {
                                                there_are_problems = true;
                                                technik_log.Add(string.Concat("При калибровке по ступеньке источника ", source_name, " за ", source.observation_datetime_msk.ToLongDateString(), " возникли проблемы:"));
                                                technik_log.AddRange(technik_log_2);
                                                technik_log.Add("");
                                            }
                                        }
                                        // Calibration by sources uses the corrections and lists
                                        // loaded before cutting, and it writes into a parallel
                                        // folder tree.
                                        if (Calibration_yes_radioButton.Checked && Calibration_by_sources_checkBox.Checked)
                                        {
                                            string calibration_directory = Settings.way_to_result_directory;
                                            if (Settings.directory_per_month)
                                            {
                                                string month_name = Astrometry.Months[source.observation_datetime_msk.Month];
                                                calibration_directory = string.Concat(calibration_directory, "\\", month_name, "_", source.observation_datetime_msk.Year);
                                            }
                                            calibration_directory = string.Concat(calibration_directory, "\\Calibration_by_sources\\", Servis.Date_for_print(source.observation_datetime_msk));
                                            if (!Directory.Exists(calibration_directory)) Directory.CreateDirectory(calibration_directory);
                                            // Either the failure flag or the problem flag causes
                                            // the sub-log to be logged under one heading.
                                            Calibration_by_sources(current_hours, source, source_name, calibration_directory, out completed, out there_are_problems_in_processing, out technik_log_2);
                                            if (!completed || there_are_problems_in_processing)
                                            {
                                                there_are_problems = true;
                                                technik_log.Add(string.Concat("При калибровке по источникам источника ", source_name, " за ", source.observation_datetime_msk.ToLongDateString(), " возникли проблемы:"));
                                                technik_log.AddRange(technik_log_2);
                                                technik_log.Add("");
                                            }
                                        }
                                        // The additional set is processed after calibration, and
                                        // it only runs when that set was actually cut.
                                        if (source.Source_is_cutted_from_add_band_set)
                                        {
                                            Source_processing(Source.General_or_add_band_set.add_band_set, source, source_name, sun_alpha, sun_delta, ref add_line, Settings.way_to_result_directory, Settings.way_to_result_directory, out there_are_problems_in_processing, out technik_log_2);
                                            if (there_are_problems_in_processing)
                                            {
                                                there_are_problems = true;
                                                // Here the sub-log lines are added without a heading
                                                // or a blank separator line.
                                                foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                                            }
                                            if (error_regex.IsMatch(add_line)) error_lines.Add(add_line);
                                            else out_lines.Add(add_line);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //вырезание источников за выбранные даты
                    if (File_selector_by_date_from_form_radioButton.Checked || Dates_from_file_radioButton.Checked)
                    {
                        // Selected-dates mode runs the outer loop per date, so the solar
                        // coordinates and the RK16 file are read once per day.
                        foreach (DateTime date in dates)
                        {
                            // Solar coordinates are fetched once per date and shared by all
                            // sources of that date.
                            double? sun_alpha = null;
                            double? sun_delta = null;
                            if (Elongation_checkBox.Checked || Velocity_by_break_frequency_checkBox.Checked)
                            {
                                sun_background.Solar_coordinates_from_date(date, out sun_alpha, out sun_delta, out completed);
                                if (!completed)
                                {
                                    there_are_problems = true;
                                    technik_log.Add(string.Concat("Координаты Солнца за ", date.ToLongDateString(), " не найдены"));
                                    technik_log.Add("");
                                }
                            }
                            // current_day stays null for other data types. file_way is reused
                            // further down as a folder path for those types.
                            Current_day current_day = null;
                            string file_way = "";
                            if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                            {
                                // With manual selection, the RK16 file for the date must be among
                                // the chosen files, otherwise the date is skipped.
                                if (Manual_file_selector_radioButton.Checked)
                                {
                                    // A manually selected RK16 file is found by its full path
                                    // among the selection. The name comes from
                                    // Current_day.File_name_from_date.
                                    file_way = string.Concat(initial_directory, "\\", Current_day.File_name_from_date(date));
                                    bool file_is_found = false;
                                    foreach (string way in Settings.way_to_initial_file_mass)
                                    {
                                        // FullName turns both paths into absolute form, then the
                                        // strings are compared exactly, so paths that differ only
                                        // in letter case do not match.
                                        if (new FileInfo(way).FullName == new FileInfo(file_way).FullName)
                                        {
                                            file_is_found = true;
                                            break;
                                        }
                                    }
                                    if (!file_is_found)
                                    {
                                        there_are_problems = true;
                                        technik_log.Add(string.Concat("Среди выбранныъ файлов не найдено файла наблюдений за ", date.ToLongDateString()));
                                        technik_log.Add(string.Concat("Файл должен иметь имя ", file_way));
                                        technik_log.Add("Для удобства вы можете выбрать все файлы директории, нажав Ctrl+A");
                                        technik_log.Add("");
                                        continue;
                                    }
                                }
                                // With the standard way, the path comes from the template and the
                                // date. The file name is appended to it.
                                if (Standart_way_radioButton.Checked)
                                {
                                    // Passing null for the declination builds a path that does not
                                    // depend on the source. A failure is reported, but the path is
                                    // still used.
                                    file_way = BSA_parameters.Way_from_standart_way(Settings.standart_way, null, date, out completed, out bad_result);
                                    if (!completed) MessageBox.Show(string.Concat("Не удалось сформировать путь по выбранному шаблону: ", bad_result));
                                    file_way = string.Concat(file_way, "\\", Current_day.File_name_from_date(date));
                                }
                                // A day that cannot be read is logged and the whole date is
                                // skipped for all sources.
                                current_day = new Current_day(file_way);
                                if (!current_day.Day_is_successfully_read)
                                {
                                    there_are_problems = true;
                                    technik_log.Add(string.Concat("Файл наблюдений за ", date.ToLongDateString(), " не прочитан по следующей причине:"));
                                    log_clone = current_day.Log_clone;
                                    foreach (string log_line in log_clone) technik_log.Add(log_line);
                                    technik_log.Add("Произведен переход к следующей дате.");
                                    technik_log.Add("");
                                    continue;
                                }
                                any_day_was_read = true;
                                current_day.real_beam_declinations = BSA_parameters.Ideal_beam_declinations_BSA2;
                            }
                            // Every source is cut for this date. For RK16, all of them are cut
                            // from the same day object.
                            foreach (Source.Source_workpiece source_workpiece in sources)
                            {
                                Scintillating_source source = null;
                                double alpha = 0.0;
                                double delta = 0.0;
                                if (cutting_from_alpha_and_delta_radioButton.Checked)
                                {
                                    alpha = source_workpiece.A_h * 3600.0 + source_workpiece.A_m * 60.0 + source_workpiece.A_s;
                                    delta = source_workpiece.D_degrees * 3600.0 + source_workpiece.D_min * 60.0 + source_workpiece.D_s;
                                }
                                List<BSA_parameters.BSA3_band> general_bands = new List<BSA_parameters.BSA3_band>();
                                List<BSA_parameters.BSA3_band> add_bands = new List<BSA_parameters.BSA3_band>();
                                // Band lists from the source line are built only for culmination
                                // cutting of other data. RK16 days take the beam number directly
                                // in the constructor.
                                if (cutting_from_culmination_point_and_beam_number_radioButton.Checked && BSA_parameters.choosed_data_type != BSA_parameters.Date_type.RK16)
                                {
                                    for (int band = source_workpiece.first_band_number_general_beam; band <= source_workpiece.last_band_number_general_beam; band++)
                                    {
                                        BSA_parameters.BSA3_band bsa3_band = BSA_parameters.BSA3_band_return(source_workpiece.registrator_number, source_workpiece.modul_number, source_workpiece.general_beam_number, band, out completed, out bad_result);
                                        if (!completed)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add("При попытке распознать в списке источников номер регистратора, модуля, луча или полосы произошла ошибка:");
                                            technik_log.Add(bad_result);
                                            technik_log.Add("");
                                        }
                                        else general_bands.Add(bsa3_band);
                                    }
                                    if (source_workpiece.add_beam_number.HasValue && source_workpiece.first_band_number_add_beam.HasValue && source_workpiece.last_band_number_add_beam.HasValue)
                                    {
                                        for (int band = source_workpiece.first_band_number_add_beam.Value; band <= source_workpiece.last_band_number_add_beam.Value; band++)
                                        {
                                            BSA_parameters.BSA3_band bsa3_band = BSA_parameters.BSA3_band_return(source_workpiece.registrator_number, source_workpiece.modul_number, source_workpiece.add_beam_number.Value, band, out completed, out bad_result);
                                            if (!completed)
                                            {
                                                there_are_problems = true;
                                                technik_log.Add("При попытке распознать в списке источников номер регистратора, модуля, луча или полосы произошла ошибка:");
                                                technik_log.Add(bad_result);
                                                technik_log.Add("");
                                            }
                                            else add_bands.Add(bsa3_band);
                                        }
                                    }
                                }
                                string source_name = "";
                                // Each source gets fresh lines, so a skipped source leaves nothing
                                // behind in the result rows.
                                string general_line = string.Concat(Servis.Date_for_print(date), " ");
                                // Both lines start with the date. add_line has no name added, so
                                // additional-set lines carry only the date and values.
                                string add_line = string.Concat(Servis.Date_for_print(date), " ");
                                // RK16 cutting reuses the day read above, and both constructors
                                // mirror the all-files branch.
                                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                                {
                                    if (cutting_from_alpha_and_delta_radioButton.Checked) source = new Scintillating_source(current_day, alpha, delta, coordinate_year, svertka_regime, median_filter);
                                    if (cutting_from_culmination_point_and_beam_number_radioButton.Checked) source = new Scintillating_source(current_day, svertka_regime, coordinate_year, source_workpiece.culmination_point, source_workpiece.general_beam_number, median_filter);
                                }
                                if (BSA_parameters.choosed_data_type != BSA_parameters.Date_type.RK16)
                                {
                                    // file_way here is a folder, not a file. For coordinate
                                    // cutting, the code then checks that one of the candidate
                                    // files was chosen.
                                    if (Manual_file_selector_radioButton.Checked)
                                    {
                                        file_way = initial_directory;
                                        if (cutting_from_alpha_and_delta_radioButton.Checked)
                                        {
                                            string first_file_name, second_file_name, third_file_name, fourth_file_name;
                                            // A source may lie in one of four candidate files. Any
                                            // one of them being among the selected files is
                                            // enough.
                                            Source.File_name_for_this_source(date, alpha, delta, coordinate_year, out first_file_name, out second_file_name, out third_file_name, out fourth_file_name, out completed, out bad_result);
                                            if (!completed)
                                            {
                                                there_are_problems = true;
                                                technik_log.Add(string.Concat("При попытке найти, в каком файле должен располагаться источник ", source_workpiece.Name, " ", source_workpiece.Coordinates_for_print, " ", date.ToLongDateString(), " произошла ошибка:"));
                                                technik_log.Add(bad_result);
                                                technik_log.Add("переходим к следующему источнику");
                                                technik_log.Add("");
                                                continue;
                                            }
                                            bool file_is_found = false;
                                            // Candidate names are turned into paths inside that
                                            // folder before they are compared with the chosen
                                            // paths.
                                            first_file_name = string.Concat(file_way, "\\", first_file_name);
                                            second_file_name = string.Concat(file_way, "\\", second_file_name);
                                            third_file_name = string.Concat(file_way, "\\", third_file_name);
                                            fourth_file_name = string.Concat(file_way, "\\", fourth_file_name);
                                            foreach (string way in Settings.way_to_initial_file_mass)
                                            {
                                                // Any of the four candidates matching any chosen
                                                // path is enough to go on.
                                                if (new[] { first_file_name, second_file_name, third_file_name, fourth_file_name }.Any(name => new FileInfo(name).FullName == new FileInfo(way).FullName))
                                                {
                                                    file_is_found = true;
                                                    break;
                                                }
                                            }
                                            if (!file_is_found)
                                            {
                                                there_are_problems = true;
                                                technik_log.Add(string.Concat("Среди выбранных файлов не найдено файла наблюдений, из которого можно вырезать источник ", source_workpiece.Name, " ", source_workpiece.Coordinates_for_print, " за ", date.ToLongDateString()));
                                                technik_log.Add(string.Concat("Файл должен иметь имя ", first_file_name, ", ", second_file_name, ", ", third_file_name, " или ", fourth_file_name));
                                                technik_log.Add("Для удобства вы можете выбрать все файлы директории, нажав Ctrl+A");
                                                technik_log.Add("");
                                                continue;
                                            }
                                        }
                                    }
                                    // The standard way turns the template into a folder for this
                                    // date, using the declination for the observation year.
                                    if (Standart_way_radioButton.Checked)
                                    {
                                        double precessed_alpha, precessed_delta;
                                        // Standard-path folders depend on declination for the
                                        // observation year, so the coordinates are precessed
                                        // first.
                                        Astrometry.Precess(alpha, delta, coordinate_year, date.Year, out precessed_alpha, out precessed_delta, out completed, out bad_result);
                                        if (!completed)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add(string.Concat("При попытке вычислить координаты источника ", source_workpiece.Name, " ", source_workpiece.Coordinates_for_print));
                                            technik_log.Add(string.Concat("на ", date.Year, " г. произошла ошибка: "));
                                            technik_log.Add(bad_result);
                                            technik_log.Add("Произведен переход к следующему источнику.");
                                            technik_log.Add("");
                                            continue;
                                        }
                                        // Here the precessed declination is passed, unlike the
                                        // RK16 call, which passes null. The returned folder is
                                        // handed to the Scintillating_source constructor.
                                        file_way = BSA_parameters.Way_from_standart_way(Settings.standart_way, precessed_delta, date, out completed, out bad_result);
                                        if (!completed)
                                        {
                                            // A template that cannot be turned into a path aborts
                                            // the run. Results gathered so far are not written.
                                            MessageBox.Show(string.Concat("Шаблон ", Settings.standart_way, " не удается преобразовать в путь: ", bad_result));
                                            return;
                                        }
                                    }
                                    // For coordinate cutting the bands are recomputed per date. A
                                    // failure skips only this source for this date.
                                    if (cutting_from_alpha_and_delta_radioButton.Checked)
                                    {
                                        BSA_parameters.Bands_from_declination(alpha, delta, date.Year, out general_bands, out add_bands, out completed, out technik_log_2);
                                        if (!completed)
                                        {
                                            technik_log.Add(string.Concat("При попытке определить, из каких полос вырезать источник ", source_workpiece.Name, " ", source_workpiece.Coordinates_for_print, " за ", date.ToLongDateString(), " произошла ошибка:"));
                                            technik_log.AddRange(technik_log_2);
                                            technik_log.Add("");
                                            continue;
                                        }
                                        // The folder constructor reads the hours it needs and adds
                                        // them to current_hours for later sources and dates.
                                        source = new Scintillating_source(file_way, date, current_hours, alpha, delta, general_bands, add_bands, svertka_regime, median_filter);
                                    }
                                    if (cutting_from_culmination_point_and_beam_number_radioButton.Checked)
                                    {
                                        // This call only checks that the registrator, module and
                                        // beam can be recognised, using band 1. Its returned band
                                        // is discarded.
                                        BSA_parameters.BSA3_band_return(source_workpiece.registrator_number, source_workpiece.modul_number, source_workpiece.general_beam_number, 1, out completed, out bad_result);
                                        if (!completed)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add("При попытке распознать в списке источников номер регистратора, модуля или луча произошла ошибка:");
                                            technik_log.Add(bad_result);
                                            technik_log.Add("");
                                            continue;
                                        }
                                        // As in the all-files search, culmination cutting reads
                                        // the first chosen file. The band lists were built from
                                        // the source line above.
                                        source = new Scintillating_source(new FileInfo(Settings.way_to_initial_file_mass[0]), current_hours, source_workpiece.culmination_point, general_bands, add_bands, svertka_regime, median_filter);
                                    }
                                }
                                // An empty name falls back to the B1950 name of the cut source, as
                                // in the other loops.
                                if (source_workpiece.Name != "") source_name = source_workpiece.Name;
                                else source_name = source.Name_B1950;
                                general_line = string.Concat(general_line, source_name, " ");
                                if (!source.Source_is_cutted_from_general_band_set)
                                {
                                    there_are_problems = true;
                                    technik_log.Add("Источник ");
                                    technik_log.Add(string.Concat(source_name, " ", source_workpiece.Coordinates_for_print));
                                    technik_log.Add(string.Concat("не вырезан из файла с наблюдениями за ", date.ToLongDateString(), " по следуюшей причине:"));
                                    log_clone = source.Log_clone;
                                    foreach (string log_line in log_clone) technik_log.Add(log_line);
                                    technik_log.Add("Произведен переход ко следующему источнику.");
                                    technik_log.Add("");
                                    general_line += "error";
                                    error_lines.Add(general_line);
                                }
                                else
                                {
                                    any_source_was_cutted = true;
                                    if (source.There_are_problems_in_general_band_set)
                                    {
                                        there_are_problems = true;
                                        technik_log.Add("При вырезании источника ");
                                        technik_log.Add(string.Concat(source_name, " ", source_workpiece.Coordinates_for_print));
                                        technik_log.Add(string.Concat("из файла за ", date.ToLongDateString(), " возникли проблемы:"));
                                        log_clone = source.Log_clone;
                                        foreach (string log_line in log_clone) technik_log.Add(log_line);
                                        technik_log.Add("");
                                    }
                                    bool there_are_problems_in_processing;
                                    Source_processing(Source.General_or_add_band_set.general_band_set, source, source_name, sun_alpha, sun_delta, ref general_line, Settings.way_to_result_directory, Settings.way_to_result_directory, out there_are_problems_in_processing, out technik_log_2);
                                    if (there_are_problems_in_processing)
                                    {
                                        there_are_problems = true;
                                        technik_log.AddRange(technik_log_2);
                                        technik_log.Add("");
                                    }
                                    // The routing by the word "error" is the same as in the other
                                    // loops.
                                    if (error_regex.IsMatch(general_line)) error_lines.Add(general_line);
                                    else out_lines.Add(general_line);
                                    // Calibration here mirrors the all-files loop: the folder is
                                    // per month and date, and the same log handling applies.
                                    if (Calibration_yes_radioButton.Checked && Calibration_by_rectancle_checkBox.Checked)
                                    {
                                        string calibration_directory = Settings.way_to_result_directory;
                                        if (Settings.directory_per_month)
                                        {
                                            string month_name = Astrometry.Months[source.observation_datetime_msk.Month];
                                            calibration_directory = string.Concat(calibration_directory, "\\", month_name, "_", source.observation_datetime_msk.Year);
                                        }
                                        calibration_directory = string.Concat(calibration_directory, "\\Calibration_by_rectangle\\", Servis.Date_for_print(source.observation_datetime_msk));
                                        if (!Directory.Exists(calibration_directory)) Directory.CreateDirectory(calibration_directory);
                                        Calibration_by_rectanle(current_hours, rectangles, source, calibration_directory, source_name, out there_are_problems_in_processing, out technik_log_2);
                                        if (there_are_problems_in_processing)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add(string.Concat("При калибровке по ступеньке источника ", source_name, " за ", source.observation_datetime_msk.ToLongDateString(), " возникли проблемы:"));
                                            technik_log.AddRange(technik_log_2);
                                            technik_log.Add("");
                                        }
                                    }
                                    if (Calibration_yes_radioButton.Checked && Calibration_by_sources_checkBox.Checked)
                                    {
                                        string calibration_directory = Settings.way_to_result_directory;
                                        if (Settings.directory_per_month)
                                        {
                                            string month_name = Astrometry.Months[source.observation_datetime_msk.Month];
                                            calibration_directory = string.Concat(calibration_directory, "\\", month_name, "_", source.observation_datetime_msk.Year);
                                        }
                                        calibration_directory = string.Concat(calibration_directory, "\\Calibration_by_sources\\", Servis.Date_for_print(source.observation_datetime_msk));
                                        if (!Directory.Exists(calibration_directory)) Directory.CreateDirectory(calibration_directory);
                                        Calibration_by_sources(current_hours, source, source_name, calibration_directory, out completed, out there_are_problems_in_processing, out technik_log_2);
                                        if (!completed || there_are_problems_in_processing)
                                        {
                                            there_are_problems = true;
                                            technik_log.Add(string.Concat("При калибровке по источникам источника ", source_name, " за ", source.observation_datetime_msk.ToLongDateString(), " возникли проблемы:"));
                                            technik_log.AddRange(technik_log_2);
                                            technik_log.Add("");
                                        }
                                    }
                                    // The additional set is processed last, and its line carries
                                    // the date but no name.
                                    if (source.Source_is_cutted_from_add_band_set)
                                    {
                                        Source_processing(Source.General_or_add_band_set.add_band_set, source, source_name, sun_alpha, sun_delta, ref add_line, Settings.way_to_result_directory, Settings.way_to_result_directory, out there_are_problems_in_processing, out technik_log_2);
                                        if (there_are_problems_in_processing)
                                        {
                                            there_are_problems = true;
                                            foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                                        }
                                        if (error_regex.IsMatch(add_line)) error_lines.Add(add_line);
                                        else out_lines.Add(add_line);
                                    }
                                }
                            }
                        }
                    }
                    // This check applies only to RK16. Other data types have no per-day read flag.
                    if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16 && !any_day_was_read)
                        MessageBox.Show("Не было обработано ни одного файла наблюдений. Убедитесь, что исходные данные выбраны правильно. Для дополнительной информации смотрите лог.");
                }

                //вырезание из готовых массивов
                if (cutting_from_ready_array_radioButton.Checked)
                {
                    // The dialog is modal. Cutting starts only after it closes, and it uses the
                    // manual point numbers it left in Settings.
                    Manual_source_cutting_Form manual_cutting_form = new Manual_source_cutting_Form();
                    // The dialog sets the manual zero, centre and length points in Settings before
                    // each file is cut.
                    manual_cutting_form.ShowDialog();
                    // Each chosen file is read as a ready signal array. No date lookup or Sun data
                    // is involved.
                    foreach (string way in Settings.way_to_initial_file_mass)
                    {
                        string source_name = "";
                        FileInfo array_file = new FileInfo(way);
                        // Name only, without the folder, so that the result line and output names
                        // stay short.
                        string file_name = array_file.Name;
                        // A four-character extension such as ".txt" is removed from the name.
                        // Shorter names, or names without a dot in that position, are kept whole.
                        if (file_name.Length < 5 || file_name[file_name.Length - 4] != '.') source_name = file_name;
                        else source_name = file_name.Substring(0, file_name.Length - 4);
                        // For example, "a.txt" becomes "source_a", and "data", at only 4
                        // characters, becomes "source_data".
                        source_name = string.Concat("source_", source_name);
                        List<double> signal;
                        // This overload reads the file into a list of doubles. A failed read is
                        // logged and the file is skipped.
                        Servis.Reading_of_files(way, out signal, out completed, out bad_result);
                        if (!completed)
                        {
                            there_are_problems = true;
                            technik_log.Add(string.Concat("При попытке считать сигнал из файла ", way, " произошла ошибка: "));
                            technik_log.Add(bad_result);
                        }
                        else
                        {
                            // The constructor takes an array, so the list is copied once.
                            double[] signal_array = signal.ToArray();
                            // The 0.1 argument is passed as a fixed step. No solar coordinates are
                            // available for arrays that are already cut.
                            Scintillating_source source = new Scintillating_source(signal_array, Settings.manual_left_zero_number, Settings.manual_right_zero_number, Settings.manual_center_number, Settings.manual_source_lenght_point, null, 0.1, svertka_regime, median_filter);
                            // The problem flag is tested first. A failed cut always also sets it,
                            // so the failure and minor-problem cases share this block.
                            if (source.There_are_problems_in_general_band_set)
                            {
                                there_are_problems = true;
                                if (!source.Source_is_cutted_from_general_band_set) technik_log.Add(string.Concat("При попытке вырезать источник из файла ", way, " произошла ошибка:"));
                                else technik_log.Add(string.Concat("При вырезании источника из файла ", way, " возникли проблемы:"));
                                log_clone = source.Log_clone;
                                foreach (string log_line in log_clone) technik_log.Add(log_line);
                                technik_log.Add("");
                                // The source is skipped only when cutting failed. When the
                                // problems were minor, processing continues.
                                if (!source.Source_is_cutted_from_general_band_set) continue;
                            }
                            any_source_was_cutted = true;
                            // Ready-array lines start with the source name, not a date, and the
                            // additional set is never processed here.
                            string general_line = string.Concat(source_name, " ");
                            bool there_are_problems_in_processing;
                            // Null Sun coordinates are passed because no date is known for a ready
                            // array.
                            Source_processing(Source.General_or_add_band_set.general_band_set, source, source_name, null, null, ref general_line, Settings.way_to_result_directory, Settings.way_to_result_directory, out there_are_problems_in_processing, out technik_log_2);
                            if (there_are_problems_in_processing)
                            {
                                there_are_problems = true;
                                foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                                technik_log.Add("");
                            }
                            if (error_regex.IsMatch(general_line)) error_lines.Add(general_line);
                            else out_lines.Add(general_line);
                        }
                    }
                }

                //запись результатов
                string result_file_way = string.Concat(Settings.way_to_result_directory, "\\out_file.txt");
                // The results are always rewritten from scratch. File.Delete does not fail when
                // the file is absent. Both tables share the column descriptions and header.
                File.Delete(result_file_way);
                // The StreamWriter path constructor creates the file with UTF-8 encoding. Close
                // flushes and releases it before the next file is opened.
                StreamWriter result_writer = new StreamWriter(result_file_way);
                // Layout: description lines, a blank line, the header, then one row per processed
                // source.
                foreach (string line in column_descriptions) result_writer.WriteLine(line);
                result_writer.WriteLine();
                result_writer.WriteLine(out_file_header);
                foreach (string line in out_lines) result_writer.WriteLine(line);
                result_writer.Close();
                // The error table uses the same folder, under a fixed name.
                result_file_way = string.Concat(Settings.way_to_result_directory, "\\error_file.txt");
                File.Delete(result_file_way);
                // The error file is opened even when there is nothing to write, so an old error
                // table never survives a new run.
                result_writer = new StreamWriter(result_file_way);
                // error_file.txt is always recreated, but it stays empty when no line failed.
                if (error_lines.Count > 0)
                {
                    foreach (string line in column_descriptions) result_writer.WriteLine(line);
                    result_writer.WriteLine();
                    result_writer.WriteLine(out_file_header);
                    foreach (string line in error_lines) result_writer.WriteLine(line);
                }
                result_writer.Close();
                // This warning covers all cutting modes, while the RK16-only check above covers
                // days that were read.
                if (!any_source_was_cutted) MessageBox.Show("Не было вырезано ни одного источника. Убедитесь, что исходные данные выбраны правильно. Для дополнительной информации смотрите лог.");
            }

            // CME tracing uses sun_background, which was loaded above for this mode.
            if (CME_tracing_radioButton.Checked)
                if (Paraneter_count_checkBox.Checked) Scint_indexes_for_ejection_tracing_3(sun_background, out completed, out technik_log);

            //карта скоростей СМЕ по событиям из папки События
            if (CME_velocity_radioButton.Checked)
            {
                // The velocity map reports problems through its own log. That log is merged under
                // a heading, followed by a blank separator line.
                Velosity_map(out there_are_problems, out technik_log_2);
                if (there_are_problems)
                {
                    technik_log.Add("При построении карты скоростей возникли проблемы:");
                    technik_log.AddRange(technik_log_2);
                    technik_log.Add("");
                }
                // Maps are drawn only when the map check box is set, after the velocity map step.
                if (Map_drawing_checkBox.Checked) Maps.Map_draw(out there_are_problems);
            }

            //прочие вычисления
            if (Others_radioButton.Checked)
            {
                // The other calculations read sources.txt again, with the same rule: a missing
                // file stops the run.
                string[] source_lines;
                Servis.Reading_of_files(string.Concat(Settings.way_to_exe_file_directory, "\\sources.txt"), out source_lines, out completed, out bad_result);
                if (!completed)
                {
                    MessageBox.Show("Файл sources.txt, содержащий список подлежащих обработке источников, не найден. Убедитесь, что файл имеет правильное имя и находится в той же директории, что и исполняемый файл программы.");
                    return;
                }
                // In this regime only the coordinates of each workpiece are used, so lines are
                // parsed as coordinate lines.
                List<Source.Source_workpiece> sources = Workpiece_collection_from_string_array(source_lines);
                // The empty list lets the count checks below work even when a calculation is
                // switched off.
                technik_log_2 = new List<string>();
                bool precession_is_counted = false;
                bool elongation_is_counted = false;
                bool culmination_is_counted = false;
                // technik_log_2 is reassigned by these calls. Each block of log lines is checked
                // right after its producer.
                List<string> precession_table = null;
                // Precession is counted from Settings.coordinate_year to the year of the first
                // observation date.
                if (Others_precess_count_checkBox.Checked) precession_table = Astrometry.Precession_source_collection(sources, Settings.coordinate_year, Settings.first_observation_date.Year, out precession_is_counted, out technik_log_2);
                // precession.txt is written only when a table came back. WriteAllLines replaces an
                // existing file.
                if (precession_table != null) File.WriteAllLines(string.Concat(Settings.way_to_result_directory, "\\precession.txt"), precession_table);
                if (technik_log_2.Count > 0)
                {
                    technik_log.Add("БЛОГ ВЫЧИСЛЕНИЯ ПРЕЦЕССИИ.");
                    technik_log.Add("");
                    foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                    technik_log.Add("КОНЕЦ БЛОГА ВЫЧИСЛЕНИЯ ПРЕЦЕССИИ.");
                }
                // Elongation reads the Sun folder itself and writes into the result directory,
                // covering the first to the last observation date.
                if (Others_elongation_count_checkBox.Checked) Astrometry.Elongation_source_collection(sources, Settings.coordinate_year, Settings.first_observation_date, Settings.last_observation_date, string.Concat(Settings.way_to_exe_file_directory, "\\Sun"), Settings.way_to_result_directory, out elongation_is_counted, out technik_log_2);
                if (technik_log_2.Count > 0)
                {
                    technik_log.Add("БЛОГ ВЫЧИСЛЕНИЯ ЭЛОНГАЦИИ.");
                    technik_log.Add("");
                    foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                    technik_log.Add("КОНЕЦ БЛОГА ВЫЧИСЛЕНИЯ ЭЛОНГАЦИИ.");
                }
                // Culmination and beam lists are written either one file per date or one file per
                // source, depending on the radio choice.
                if (Count_culmination_and_beam_checkBox.Checked)
                {
                    // By-dates mode: the outer loop runs over dates and the inner loop over
                    // sources.
                    if (Others_by_dates_radioButton.Checked)
                    {
                        // Both ends of the date range are inclusive. One file is written per date,
                        // named after the date.
                        for (DateTime date = Settings.first_observation_date; date <= Settings.last_observation_date; date = date.AddDays(1))
                        {
                            // Lines for one date are collected first and written to that date's
                            // file after all sources are done.
                            List<string> lines = new List<string>();
                            foreach (Source.Source_workpiece source_workpiece in sources)
                            {
                                DateTime culmination_time;
                                string main_file, add_file;
                                BSA_parameters.BSA3_band nearest_band, next_band, next_beam_band;
                                int main_beam, add_beam;
                                double distance_to_nearest, distance_to_next, distance_to_next_beam;
                                // The coordinates are converted into seconds as in cutting and
                                // passed with the coordinate year. All results come back through
                                // out parameters.
                                Astrometry.Culmination_time_and_beam_source(source_workpiece.A_h * 3600.0 + source_workpiece.A_m * 60.0 + source_workpiece.A_s, source_workpiece.D_degrees * 3600.0 + source_workpiece.D_min * 60.0 + source_workpiece.D_s, Settings.coordinate_year, date, out culmination_time, out main_file, out add_file, out nearest_band, out next_band, out next_beam_band, out main_beam, out add_beam, out distance_to_nearest, out distance_to_next, out distance_to_next_beam, out completed, out bad_result);
                                if (!completed)
                                {
                                    technik_log_2.Add(string.Concat("При попытке определить номер луча и момент кульминации источника ", source_workpiece.Name, " на ", date.ToLongDateString(), " произошла ошибка:"));
                                    technik_log_2.Add(bad_result);
                                    technik_log_2.Add("");
                                }
                                else
                                {
                                    // A missing additional file is printed as "нет" ("no") instead
                                    // of a blank.
                                    if (add_file == null) add_file = "нет";
                                    // A source with an empty name is labelled by its printed
                                    // coordinates.
                                    if (source_workpiece.Name != "") lines.Add(source_workpiece.Name);
                                    else lines.Add(source_workpiece.Coordinates_for_print);
                                    lines.Add(string.Concat("Кульминация мск: ", culmination_time.ToShortTimeString()));
                                    string band_line = "";
                                    string ratio_text_end = "";
                                    double ratio;
                                    if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                                    {
                                        // For RK16, the ratio compares the distance to the
                                        // additional beam with the distance to the main beam. For
                                        // other data, it compares the distance to the next beam's
                                        // band with the distance to the nearest band. For example,
                                        // 30 and 10 give "3.0". A zero nearest distance gives
                                        // infinity, which is shown as ">100".
                                        ratio = distance_to_next / distance_to_nearest;
                                        // For RK16 the main beam number is printed with two
                                        // digits, for example 5 as "05".
                                        band_line = string.Concat("Основной луч: ", main_beam.ToString("d2"));
                                        ratio_text_end = " основному лучу, чем к дополнительному.";
                                    }
                                    else
                                    {
                                        ratio = distance_to_next_beam / distance_to_nearest;
                                        ratio_text_end = " ближайшей полосе, чем к ближайшей полосе следующего луча.";
                                        // The band line lists registrator, module, beam and band.
                                        // Beam and band are padded to two digits with "d2".
                                        band_line = string.Concat("Ближайшая полоса: ", nearest_band.registrator_number, " регистратор ", nearest_band.modul_number, " модуль ", nearest_band.beam_number.ToString("d2"), " луч ", nearest_band.band_number.ToString("d2"), "полоса");
                                    }
                                    lines.Add(band_line);
                                    if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                                    {
                                        band_line = string.Concat("Дополнительный луч: ", add_beam.ToString("d2"));
                                        lines.Add(band_line);
                                    }
                                    else
                                    {
                                        band_line = string.Concat("Следующая полоса: ", next_band.registrator_number, " регистратор ", next_band.modul_number, " модуль ", next_band.beam_number.ToString("d2"), " луч ", next_band.band_number.ToString("d2"), "полоса");
                                        lines.Add(band_line);
                                        // Distances are in arc seconds and are printed in arc
                                        // minutes. For example, 150 and 30 give 2.00.
                                        double distance_between_bands = (distance_to_next - distance_to_nearest) / 60.0;
                                        // f2 gives two decimals in the current culture, for
                                        // example 2.00 arc minutes.
                                        lines.Add(string.Concat("Расстояние между полосами ", distance_between_bands.ToString("f2"), "угл. мин."));
                                        // The next beam's band is listed only when the next band
                                        // still belongs to the same beam.
                                        if (nearest_band.beam_number == next_band.beam_number)
                                        {
                                            band_line = string.Concat("Ближайшая полоса следующего луча: ", next_beam_band.registrator_number, " регистратор ", next_beam_band.modul_number, " модуль ", next_beam_band.beam_number.ToString("d2"), " луч ", next_beam_band.band_number.ToString("d2"), "полоса");
                                            lines.Add(band_line);
                                        }
                                    }
                                    string ratio_text = ratio.ToString("f1");
                                    // The ratio is formatted with one decimal first. Anything
                                    // above 100, including infinity, is then replaced by ">100".
                                    if (ratio > 100.0) ratio_text = ">100";
                                    lines.Add(string.Concat("Источник в ", ratio_text, " раз(а) ближе к", ratio_text_end));
                                    lines.Add(string.Concat("Основной файл: ", main_file));
                                    lines.Add(string.Concat("Дополнительный файл: ", add_file));
                                    lines.Add("");
                                }
                            }
                            StreamWriter writer = null;
                            // The file is named after the date, inside the result directory.
                            string file_way = string.Concat(Settings.way_to_result_directory, "\\", Servis.Date_for_print(date), ".txt");
                            // Delete and open share one try, so either failing skips this date.
                            try
                            {
                                File.Delete(file_way);
                                writer = new StreamWriter(file_way);
                            }
                            catch
                            {
                                // A file that cannot be opened skips only this date. The rest are
                                // still written.
                                technik_log.Add(string.Concat("Не удалось получить доступ к файлу ", file_way, ". Возможно, он был занят другим процессом или указан неверный путь."));
                                continue;
                            }
                            // Each date file starts with the long date, then a blank line, then
                            // the collected blocks.
                            writer.WriteLine(string.Concat("Данные на ", date.ToLongDateString()));
                            writer.WriteLine();
                            foreach (string line in lines) writer.WriteLine(line);
                            writer.Close();
                            lines = null;
                            // The flag is set after any file is written, even one with no source
                            // blocks.
                            culmination_is_counted = true;
                        }
                    }
                    else
                    {
                        // In per-source mode, one file is written per source, named after the
                        // source, or after its coordinates when it has no name.
                        foreach (Source.Source_workpiece source_workpiece in sources)
                        {
                            // A source without a name is labelled by its printed coordinates, both
                            // in the file name and in the heading.
                            string source_name = source_workpiece.Name;
                            if (source_name == "") source_name = source_workpiece.Coordinates_for_print;
                            List<string> lines = new List<string>();
                            // Each per-source file lists every date in the range, each block
                            // headed by the long date.
                            for (DateTime date = Settings.first_observation_date; date <= Settings.last_observation_date; date = date.AddDays(1))
                            {
                                DateTime culmination_time;
                                string main_file, add_file;
                                BSA_parameters.BSA3_band nearest_band, next_band, next_beam_band;
                                int main_beam, add_beam;
                                double distance_to_nearest, distance_to_next, distance_to_next_beam;
                                Astrometry.Culmination_time_and_beam_source(source_workpiece.A_h * 3600.0 + source_workpiece.A_m * 60.0 + source_workpiece.A_s, source_workpiece.D_degrees * 3600.0 + source_workpiece.D_min * 60.0 + source_workpiece.D_s, Settings.coordinate_year, date, out culmination_time, out main_file, out add_file, out nearest_band, out next_band, out next_beam_band, out main_beam, out add_beam, out distance_to_nearest, out distance_to_next, out distance_to_next_beam, out completed, out bad_result);
                                if (!completed)
                                {
                                    technik_log_2.Add(string.Concat("При попытке определить номер луча и момент кульминации источника ", source_workpiece.Name, " на ", date.ToLongDateString(), " произошла ошибка:"));
                                    technik_log_2.Add(bad_result);
                                    technik_log_2.Add("");
                                }
                                else
                                {
                                    if (add_file == null) add_file = "нет";
                                    lines.Add(date.ToLongDateString());
                                    lines.Add(string.Concat("Кульминация мск: ", culmination_time.ToShortTimeString()));
                                    string band_line = "";
                                    string ratio_text_end = "";
                                    double ratio;
                                    if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                                    {
                                        ratio = distance_to_next / distance_to_nearest;
                                        band_line = string.Concat("Основной луч: ", main_beam.ToString("d2"));
                                        ratio_text_end = " основному лучу, чем к дополнительному.";
                                    }
                                    else
                                    {
                                        ratio = distance_to_next_beam / distance_to_nearest;
                                        ratio_text_end = " ближайшей полосе, чем к ближайшей полосе следующего луча.";
                                        band_line = string.Concat("Ближайшая полоса: ", nearest_band.registrator_number, " регистратор ", nearest_band.modul_number, " модуль ", nearest_band.beam_number.ToString("d2"), " луч ", nearest_band.band_number.ToString("d2"), "полоса");
                                    }
                                    lines.Add(band_line);
                                    if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.RK16)
                                    {
                                        band_line = string.Concat("Дополнительный луч: ", add_beam.ToString("d2"));
                                        lines.Add(band_line);
                                    }
                                    else
                                    {
                                        band_line = string.Concat("Следующая полоса: ", next_band.registrator_number, " регистратор ", next_band.modul_number, " модуль ", next_band.beam_number.ToString("d2"), " луч ", next_band.band_number.ToString("d2"), "полоса");
                                        lines.Add(band_line);
                                        double distance_between_bands = (distance_to_next - distance_to_nearest) / 60.0;
                                        lines.Add(string.Concat("Расстояние между полосами ", distance_between_bands.ToString("f2"), "угл. мин."));
                                        if (nearest_band.beam_number == next_band.beam_number)
                                        {
                                            band_line = string.Concat("Ближайшая полоса следующего луча: ", next_beam_band.registrator_number, " регистратор ", next_beam_band.modul_number, " модуль ", next_beam_band.beam_number.ToString("d2"), " луч ", next_beam_band.band_number.ToString("d2"), "полоса");
                                            lines.Add(band_line);
                                        }
                                    }
                                    string ratio_text = ratio.ToString("f1");
                                    if (ratio > 100.0) ratio_text = ">100";
                                    lines.Add(string.Concat("Источник в ", ratio_text, " раз(а) ближе к", ratio_text_end));
                                    lines.Add(string.Concat("Основной файл: ", main_file));
                                    lines.Add(string.Concat("Дополнительный файл: ", add_file));
                                    lines.Add("");
                                }
                            }
                            StreamWriter writer = null;
                            // If the name cannot be used as a file name, the open fails and only
                            // this source is skipped.
                            string file_way = string.Concat(Settings.way_to_result_directory, "\\", source_name, ".txt");
                            try
                            {
                                File.Delete(file_way);
                                writer = new StreamWriter(file_way);
                            }
                            catch
                            {
                                technik_log.Add(string.Concat("Не удалось получить доступ к файлу ", file_way, ". Возможно, он был занят другим процессом или указан неверный путь."));
                                continue;
                            }
                            // The heading names the source, and the blocks for all dates follow
                            // it.
                            writer.WriteLine(string.Concat("Данные по ", source_name));
                            writer.WriteLine();
                            foreach (string line in lines) writer.WriteLine(line);
                            writer.Close();
                            lines = null;
                            culmination_is_counted = true;
                        }
                    }
                    // The culmination log is wrapped in start and end lines, like the precession
                    // and elongation logs.
                    if (technik_log_2.Count > 0)
                    {
                        technik_log.Add("БЛОГ ВЫЧИСЛЕНИЯ ТОЧКИ КУЛЬМИНАЦИИ И НОМЕРА ЛУЧА.");
                        technik_log.Add("");
                        foreach (string log_line in technik_log_2) technik_log.Add(log_line);
                        technik_log.Add("КОНЕЦ БЛОГА ВЫЧИСЛЕНИЯ ТОЧКИ КУЛЬМИНАЦИИ И НОМЕРА ЛУЧА.");
                        technik_log.Add("");
                    }
                }
                // This value is not read afterwards.
                completed = precession_is_counted || elongation_is_counted || culmination_is_counted;
            }

            // The log is always printed. Any entry in it, even one that is only informational,
            // changes the final message to report problems.
            Servis.Log_print(technik_log);
            // The success text is the default. Any log entry replaces it with the problems text.
            string final_message = "Программа успешно выполнена";
            if (technik_log.Count > 0) final_message = "Программа выполнена, но с некоторыми данными возникли проблемы. Для более подробной информации смотрите лог.";
            MessageBox.Show(final_message);
        }

        /// <summary>
        /// Превращает строки списка источников (sources.txt и месячные списки в
        /// sources_for_CME_tracing) в заготовки источников. При вырезании по точке кульминации и
        /// номеру луча строка содержит целые числа "точка_кульминации регистратор модуль луч
        /// первая_полоса последняя_полоса [доп_луч первая_полоса_доп последняя_полоса_доп]", в
        /// остальных случаях — координаты "часы минуты секунды градусы минуты секунды [поток]".
        /// Если отмечен source_name_checkBox, перед числами стоит имя (одно слово). Строки, которые
        /// не удается прочитать, в список не попадают.
        /// </summary>
        private List<Source.Source_workpiece> Workpiece_collection_from_string_array(string[] source_lines)
        {
            // The result keeps the order of the lines in the file. Duplicate lines produce
            // duplicate workpieces.
            List<Source.Source_workpiece> workpieces = new List<Source.Source_workpiece>();
            // A null array gives an empty list, which callers treat as a file with no valid lines.
            if (source_lines == null) return workpieces;
            // Spaces and tabs both separate words. RemoveEmptyEntries below lets several of them
            // follow each other.
            char[] delimiters = new char[] { ' ', '\t' };
            foreach (string source_line in source_lines)
            {
                if (source_line == null) continue;
                // Слежение за КВМ и прочие вычисления берут из заготовок только координаты, поэтому
                // строки с точкой кульминации читаются лишь в режиме вырезания.
                if (Cutting_and_processing_sourse_radioButton.Checked && cutting_from_culmination_point_and_beam_number_radioButton.Checked)
                {
                    // Culmination lines are split here, while coordinate lines are split inside
                    // the Source_workpiece string constructor.
                    string[] words = source_line.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    string name = "";
                    int first_number_index = 0;
                    if (source_name_checkBox.Checked)
                    {
                        // With names enabled, an empty line is skipped here. Without names, an
                        // empty line fails the count check.
                        if (words.Length == 0) continue;
                        name = words[0];
                        first_number_index = 1;
                    }
                    // Шесть чисел без дополнительного луча или девять с ним; иное число слов — не
                    // строка списка.
                    int number_quantity = words.Length - first_number_index;
                    // For example, "3C48 1800 1 2 5 1 6" with names enabled has seven words and so
                    // six numbers.
                    if (number_quantity != 6 && number_quantity != 9) continue;
                    int[] numbers = new int[number_quantity];
                    try
                    {
                        // Any word that is not an integer skips the whole line.
                        for (int i = 0; i < number_quantity; i++) numbers[i] = int.Parse(words[first_number_index + i]);
                    }
                    catch
                    {
                        continue;
                    }
                    // The three additional-beam values stay null for six-number lines. The cutting
                    // loops test all three with HasValue.
                    int? add_beam_number = null;
                    int? first_band_number_add_beam = null;
                    int? last_band_number_add_beam = null;
                    if (number_quantity == 9)
                    {
                        add_beam_number = numbers[6];
                        first_band_number_add_beam = numbers[7];
                        last_band_number_add_beam = numbers[8];
                    }
                    // The constructor gets the name, culmination point, registrator, module, beam,
                    // first and last band, then the optional additional beam triple.
                    Source.Source_workpiece workpiece = new Source.Source_workpiece(name, numbers[0], numbers[1], numbers[2], numbers[3], numbers[4], numbers[5], add_beam_number, first_band_number_add_beam, last_band_number_add_beam);
                    if (workpiece.Workpiece_is_sucesfully_maked) workpieces.Add(workpiece);
                }
                else
                {
                    if (source_name_checkBox.Checked)
                    {
                        // With names enabled, the whole line goes to the string constructor, which
                        // splits and checks it itself.
                        Source.Source_workpiece workpiece = new Source.Source_workpiece(source_line);
                        if (workpiece.Workpiece_is_sucesfully_maked) workpieces.Add(workpiece);
                    }
                    else
                    {
                        // Строку без имени читает тот же конструктор, если поставить перед ней
                        // временное имя; сама заготовка получает пустое имя, вместо которого потом
                        // берется имя B1950.
                        Source.Source_workpiece read_workpiece = new Source.Source_workpiece(string.Concat("- ", source_line));
                        // A line the constructor cannot read is skipped without a message.
                        if (!read_workpiece.Workpiece_is_sucesfully_maked) continue;
                        // The rebuilt workpiece copies the coordinates and flux of the temporary
                        // one, but gets an empty name.
                        workpieces.Add(new Source.Source_workpiece("", read_workpiece.A_h, read_workpiece.A_m, read_workpiece.A_s, read_workpiece.D_degrees, read_workpiece.D_min, read_workpiece.D_s, read_workpiece.flux));
                    }
                }
            }
            return workpieces;
        }

        /// <summary>
        /// Кнопка 'Как оформить список источников': показывает форматы строк, которые читает
        /// Workpiece_collection_from_string_array.
        /// </summary>
        private void source_list_format_help_button_Click(object sender, EventArgs e)
        {
            // The text mirrors the parsing rules in Workpiece_collection_from_string_array. It
            // also shows the caption of the name check box, so the wording stays in step with the
            // form.
            MessageBox.Show(string.Concat(
                "Список источников - текстовый файл sources.txt в папке программы (для слежения за КВМ - файлы sources_ММ_ГГГГ.txt в папке sources_for_CME_tracing). ",
                "Каждый источник записывается с новой строки, слова и числа разделяются пробелами или табуляциями. Строки, которые не удается прочитать, пропускаются.", Environment.NewLine, Environment.NewLine,
                "При вырезании по прямому восхождению и склонению, при слежении за КВМ и в прочих вычислениях строка содержит координаты на год из поля 'координаты вводятся на':", Environment.NewLine,
                "имя   часы минуты секунды   градусы минуты секунды   [поток в Ян]", Environment.NewLine,
                "например: 3C48   01 37 41   33 09 35   16", Environment.NewLine,
                "Поток можно не указывать.", Environment.NewLine, Environment.NewLine,
                "При вырезании по точке кульминации и номеру луча строка содержит целые числа:", Environment.NewLine,
                "имя   точка_кульминации   регистратор   модуль   луч   первая_полоса   последняя_полоса   [доп_луч   первая_полоса_доп   последняя_полоса_доп]", Environment.NewLine,
                "например: 3C48   1800   1   2   5   1   6", Environment.NewLine,
                "Три числа дополнительного луча можно не указывать. Для данных РК16 регистратор, модуль и полосы не используются: пишите на их месте 1 1 1 1, например: 3C48   1800   1   1   5   1   1", Environment.NewLine, Environment.NewLine,
                "Имя - одно слово без пробелов. Если флажок '", source_name_checkBox.Text, "' снят, имя в строке не пишется."));
        }

        /// <summary>
        /// Кнопка выбора файлов наблюдений: открывает диалог в папке
        /// initial_directory_for_data_file_open_file_dialog из настроек и запоминает выбранные
        /// файлы в Settings.way_to_initial_file_mass. Отмена оставляет прежний выбор.
        /// </summary>
        private void File_selector_button_Click(object sender, EventArgs e)
        {
            // A new dialog is created on every click and disposed after use.
            OpenFileDialog open_file_dialog = new OpenFileDialog();
            // Multiselect lets several observation files be chosen at once.
            open_file_dialog.Multiselect = true;
            open_file_dialog.Title = "Выберите файлы наблюдений";
            // The dialog opens in the folder stored in Settings.
            open_file_dialog.InitialDirectory = Settings.initial_directory_for_data_file_open_file_dialog;
            // Имена файлов программа выделяет по разделителю \, поэтому пути хранятся с ним
            if (open_file_dialog.ShowDialog() == DialogResult.OK) Settings.way_to_initial_file_mass = open_file_dialog.FileNames.Select(name => name.Replace('/', '\\')).ToArray();
            // Dispose runs whether the dialog was confirmed or cancelled.
            open_file_dialog.Dispose();
        }
    }
}
