/*
 * Xunit tests that write a settings file into a fresh working folder, open the main window on it,
 * and check which controls the stored choices select. They also check that pressing Start writes
 * the choices back in a form the next window reads again. Controls are reached by name through
 * Form_access. Message boxes raised while the window loads or Start runs are gathered in a
 * Message_boxes scope, whose Texts the tests inspect. The static Settings fields outlive each
 * window, so every test first creates its own folder and some read the stored values after the
 * form is gone.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Form_start_tests
    {
        /// <summary>
        /// Shorthand for fetching a control of type T by its name from the form, so the many
        /// assertions below stay on one line.
        /// </summary>
        private static T C<T>(Form1 form, string name) => Form_access.Control<T>(form, name);

        [Fact]
        public void Window_opens_with_the_choices_stored_in_settings()
        {
            // Each settings line is a key, a tab and its values; a date takes three tab-separated
            // fields: day, month and year.
            Working_folder.Create(
                "first_observation_date\t05\t03\t2014\n" +
                "last_observation_date\t07\t03\t2014\n" +
                "Data_type_groupBox\tRK16\n" +
                "Regime_groupBox\tCME_tracing\n" +
                "source_cutting_mode_selector\tcutting_from_culmination_point_and_beam_number\n" +
                "coordinate_year\t2000\n" +
                "Band_number_ListBox_SelectedIndex\t3\n" +
                "Svertka_regime\t1\n" +
                "Data_selector\tDates_from_file\n" +
                "Add_beam_groupBox\tby_distance\n" +
                "Add_beam_distance_textBox\t2.5\n" +
                "Marking\tno\n" +
                "Marking_spectrum_fragment_checkBox\tyes\n" +
                "Scint_index_in_picture_groupBox\tspectrum\n");
            // The form is built rather than taken from Shown_form so that Show can run inside the
            // Message_boxes scope, and the empty Texts prove loading these settings raised no
            // message.
            Form1 form = new Form1();
            using (Message_boxes boxes = new Message_boxes())
            {
                form.Show();
                Assert.Empty(boxes.Texts);
            }
            // The finally block closes and disposes the window even when an assertion fails, so no
            // open form is left behind for the next test.
            try
            {
                Assert.True(C<RadioButton>(form, "RK16_radioButton").Checked);
                Assert.False(C<RadioButton>(form, "Short_data_radiobutton").Checked);
                Assert.True(C<RadioButton>(form, "CME_tracing_radioButton").Checked);
                Assert.False(C<RadioButton>(form, "Cutting_and_processing_sourse_radioButton").Checked);
                Assert.True(C<RadioButton>(form, "cutting_from_culmination_point_and_beam_number_radioButton").Checked);
                Assert.False(C<RadioButton>(form, "cutting_from_alpha_and_delta_radioButton").Checked);
                Assert.True(C<RadioButton>(form, "By_distance_add_beam_cutting_radioButton").Checked);
                Assert.False(C<RadioButton>(form, "Never_add_beam_cutting_radioButton").Checked);
                Assert.Equal("2.5", C<TextBox>(form, "Add_beam_distance_textBox").Text);
                Assert.Equal("2000", C<TextBox>(form, "coordinate_year_textBox").Text);
                // The stored index 3 is applied unchanged to the list's SelectedIndex.
                Assert.Equal(3, C<ListBox>(form, "Band_number_listBox").SelectedIndex);
                Assert.Equal(1, C<ListBox>(form, "Svertka_regime_listBox").SelectedIndex);
                // The date mode is always the starting one, whatever Data_selector says.
                Assert.True(C<RadioButton>(form, "File_selector_by_date_from_form_radioButton").Checked);
                Assert.False(C<RadioButton>(form, "Dates_from_file_radioButton").Checked);
                // Joining the six date boxes checks them in one assertion; the two-digit day and
                // month from the file are kept as typed, with their leading zero.
                Assert.Equal("05 03 2014 - 07 03 2014", string.Join(" ",
                    form.begin_day_textBox.Text, form.begin_month_textBox.Text, form.begin_year_textBox.Text, "-",
                    C<TextBox>(form, "end_day_textBox").Text, form.end_month_textBox.Text, form.end_year_textBox.Text));
                // Showing the window sets this static flag.
                Assert.True(Settings.general_form_is_loaded);
                // A stored "no" leaves a check box clear and "yes" checks it; "spectrum" selects
                // the power spectrum choice for the scintillation index.
                Assert.False(C<CheckBox>(form, "Marking_checkBox").Checked);
                Assert.True(C<CheckBox>(form, "Marking_spectrum_fragment_checkBox").Checked);
                Assert.True(C<RadioButton>(form, "Scint_index_from_power_spectrum_in_picture_radioButton").Checked);
                // Start saves the choices, and the next start of the window shows them again.
                using (new Message_boxes()) Form_access.Click(form, "Start_button");
                // A second window, opened while the first is still open, reads the settings Start
                // has just written.
                using (Form1 again = Form_access.Shown_form())
                {
                    Assert.False(C<CheckBox>(again, "Marking_checkBox").Checked);
                    Assert.True(C<RadioButton>(again, "Scint_index_from_power_spectrum_in_picture_radioButton").Checked);
                }
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }

        [Fact]
        public void Start_takes_numbers_typed_with_a_decimal_comma()
        {
            // Only the coordinate year is stored, so every other choice starts from its default.
            Working_folder.Create("coordinate_year\t1950\n");
            using (Form1 form = Form_access.Shown_form())
            using (new Message_boxes())
            {
                // Each value is typed with a comma, and the assertions below read it back as a
                // number with a point.
                Form_access.Type(form, "Averaging_in_picture_textBox", "1,5");
                Form_access.Check(form, "Spectrum_cut_checkBox", true);
                Form_access.Type(form, "Hz_textBox", "5,5");
                Form_access.Check(form, "By_distance_add_beam_cutting_radioButton", true);
                Form_access.Type(form, "Add_beam_distance_textBox", "2,5");
                Form_access.Click(form, "Start_button");
            }
            // These checks run after the form is disposed, because the values live in static
            // Settings fields.
            Assert.Equal(1.5, Settings.interval_for_averaging_in_picture_sec);
            Assert.Equal(5.5, Settings.Hz_in_power_spectrum);
            // The distance typed as 2,5 is stored multiplied by 60: 2.5 × 60 = 150 seconds.
            Assert.Equal(150, Settings.min_distanse_to_add_beam_sec);
        }

        [Fact]
        public void Start_writes_each_choice_on_the_line_of_its_own_key()
        {
            // Marking's line comes after that of a key that begins with Marking; no dates yet.
            string folder = Working_folder.Create("Data_type_groupBox\tRK16\nMarking_spectrum_fragment_checkBox\tno\nMarking\tyes\n");
            // The RK16 data type chosen in this settings file needs the beam declination records
            // in the folder before the window opens.
            Records.Write_RK16_beam_declinations(folder);
            using (Form1 form = Form_access.Shown_form())
            {
                // Setting the result folder inside the working folder keeps Start's output among
                // the test's own files.
                Settings.way_to_result_directory = folder + "\\result";
                // Clearing the box while the file says "yes" shows whether Start rewrites the line
                // keyed exactly "Marking" rather than the line whose key only begins with it.
                Form_access.Check(form, "Marking_checkBox", false);
                Form_access.Type_dates(form, new DateTime(2021, 3, 5), new DateTime(2021, 3, 6));
                using (new Message_boxes()) Form_access.Click(form, "Start_button");
            }
            // The dates are added as key, tab, value.
            Assert.Contains("first_observation_date\t05\t03\t2021", File.ReadAllLines(Path.Combine(folder, "settings")));
            // A fresh window reads the rewritten file: Marking comes back clear and the end day
            // shows as "06", with two digits.
            using (Form1 again = Form_access.Shown_form())
            {
                Assert.False(C<CheckBox>(again, "Marking_checkBox").Checked);
                Assert.Equal("06", C<TextBox>(again, "end_day_textBox").Text);
            }
        }

        [Fact]
        public void Groups_missing_from_settings_start_with_their_first_choice()
        {
            // None of the radio button groups is named in this file.
            Working_folder.Create("coordinate_year\t1950\n");
            Form1 form = new Form1();
            using (Message_boxes boxes = new Message_boxes())
            {
                form.Show();
                Assert.Empty(boxes.Texts);
            }
            try
            {
                // With no stored choice, each group selects its first button: short data, cutting
                // and processing, alpha and delta cutting, and never adding a beam.
                Assert.True(C<RadioButton>(form, "Short_data_radiobutton").Checked);
                Assert.False(C<RadioButton>(form, "RK16_radioButton").Checked);
                Assert.False(C<RadioButton>(form, "Long_data_radioButton").Checked);
                Assert.True(C<RadioButton>(form, "Cutting_and_processing_sourse_radioButton").Checked);
                Assert.True(C<RadioButton>(form, "cutting_from_alpha_and_delta_radioButton").Checked);
                Assert.True(C<RadioButton>(form, "Never_add_beam_cutting_radioButton").Checked);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }
}
