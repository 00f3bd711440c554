/*
 * Tests for two tasks: reading a list of sources from text lines, and cutting a source by hand
 * through the cutting dialog. The list tests invoke the form's private parser by reflection. Which
 * numbers a line must carry depends on the chosen regime, the cutting mode and whether names are
 * given. The dialog tests drive Manual_source_cutting_Form with a timer that types values and
 * presses OK. Each value the dialog accepts ends up both in static Settings and in the settings
 * file. The last tests run Start on ready arrays written to disk, then read the result files and
 * the log to check the cut, the flux and the errors reported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Source_list_and_manual_cutting_tests
    {
        /// <summary>
        /// The lines array is wrapped in an object array so that reflection passes it as the
        /// method's single argument rather than spreading its elements.
        /// </summary>
        private static List<Form1.Source.Source_workpiece> Workpieces(Form1 form, params string[] lines)
        {
            MethodInfo method = typeof(Form1).GetMethod("Workpiece_collection_from_string_array", BindingFlags.NonPublic | BindingFlags.Instance);
            return (List<Form1.Source.Source_workpiece>)method.Invoke(form, new object[] { lines });
        }

        [Fact]
        public void Coordinate_lines_with_and_without_names_feed_the_precession_table()
        {
            // The form is never shown: the parser only reads the state of the radio buttons and
            // check boxes set here.
            Form1 form = new Form1();
            Form_access.Check(form, "Cutting_and_processing_sourse_radioButton", true);
            Form_access.Check(form, "cutting_from_alpha_and_delta_radioButton", true);
            Form_access.Check(form, "cutting_from_culmination_point_and_beam_number_radioButton", false);
            Form_access.Check(form, "source_name_checkBox", true);

            // Only lines with a name, six coordinates and a flux are kept. The empty line and the
            // line with three numbers are dropped, and a tab separates fields as well as spaces
            // do.
            List<Form1.Source.Source_workpiece> sources = Workpieces(form,
                "3C48   01 37 41   33 09 35   16",
                "",
                "3C286 13 31 08",
                "3C147\t05 42 36\t49 51 07");
            Assert.Equal(new[] { "3C48", "3C147" }, sources.Select(s => s.Name));
            Assert.Equal(new double[] { 1, 37, 41, 33, 9, 35 }, new[] { sources[0].A_h, sources[0].A_m, sources[0].A_s, sources[0].D_degrees, sources[0].D_min, sources[0].D_s });
            Assert.Equal(16, sources[0].flux);

            // The Others regime hands the list to the precession table: a header and one line per source.
            bool completed;
            List<string> log;
            // Precessing the two sources from epoch 2000 to 2020 yields a header line plus one
            // line per source, each led by the source name.
            List<string> table = Form1.Astrometry.Precession_source_collection(sources, 2000, 2020, out completed, out log);
            Assert.True(completed);
            Assert.Equal(3, table.Count);
            Assert.StartsWith("3C48 ", table[1]);
            Assert.StartsWith("3C147 ", table[2]);

            // Without names a line is the coordinates alone; a line that starts with a name is left out.
            Form_access.Check(form, "source_name_checkBox", false);
            // With names off, a line with six coordinates and a flux is kept under an empty name,
            // while a line opening with a name no longer parses.
            sources = Workpieces(form, "05 42 36 49 51 07 23.5", "3C48 01 37 41 33 09 35");
            Assert.Single(sources);
            Assert.Equal("", sources[0].Name);
            Assert.Equal(5, sources[0].A_h);
            Assert.Equal(7, sources[0].D_s);
            Assert.Equal(23.5, sources[0].flux);
        }

        [Fact]
        public void Culmination_point_lines_take_six_or_nine_whole_numbers()
        {
            // These static choices are set before the form is built because the parser checks band
            // numbers against the band count of one beam.
            Form1.BSA_parameters.choosed_data_type = Form1.BSA_parameters.Date_type.short_data;
            Form1.BSA_parameters.band_quantity_in_one_beam = Form1.BSA_parameters.band_quantity_in_short_data;
            Form1 form = new Form1();
            Form_access.Check(form, "Cutting_and_processing_sourse_radioButton", true);
            Form_access.Check(form, "cutting_from_culmination_point_and_beam_number_radioButton", true);
            Form_access.Check(form, "source_name_checkBox", true);

            // S1 carries six numbers and S2 nine, and both are kept. S3 has five, S4 seven and S5
            // a non-number, so they are refused; so are S6 with culmination 0, S7 with last band
            // 9, and the unnamed last line.
            List<Form1.Source.Source_workpiece> sources = Workpieces(form,
                "S1 1800 1 2 5 1 6",
                "S2 2400 2 1 3 6 1 4 2 3",
                "S3 1800 1 2 5 1",
                "S4 1800 1 2 5 1 6 7",
                "S5 1800 1 2 5 1 x",
                "S6 0 1 2 5 1 6",
                "S7 1800 1 2 5 1 9",
                "1800 1 2 5 1 6");
            Assert.Equal(new[] { "S1", "S2" }, sources.Select(s => s.Name));
            Assert.Equal(new[] { 1800, 1, 2, 5, 1, 6 }, new[] { sources[0].culmination_point, sources[0].registrator_number, sources[0].modul_number, sources[0].general_beam_number, sources[0].first_band_number_general_beam, sources[0].last_band_number_general_beam });
            // Six numbers leave the added beam and its bands null; the nine-number line fills them
            // with 4, 2 and 3.
            Assert.Null(sources[0].add_beam_number);
            Assert.Equal(1, sources[1].first_band_number_general_beam);
            Assert.Equal(6, sources[1].last_band_number_general_beam);
            Assert.Equal(new int?[] { 4, 2, 3 }, new[] { sources[1].add_beam_number, sources[1].first_band_number_add_beam, sources[1].last_band_number_add_beam });

            Form_access.Check(form, "source_name_checkBox", false);
            sources = Workpieces(form, "1800 1 2 5 1 6", "S1 1800 1 2 5 1 6");
            Assert.Single(sources);
            Assert.Equal("", sources[0].Name);
            Assert.Equal(1800, sources[0].culmination_point);

            // Outside the cutting regime the list holds coordinates whatever cutting mode is chosen.
            Form_access.Check(form, "Others_radioButton", true);
            // Cutting is cleared after Others is set, so the culmination point mode stays checked
            // while the regime no longer cuts.
            Form_access.Check(form, "Cutting_and_processing_sourse_radioButton", false);
            Assert.Equal(5, Assert.Single(Workpieces(form, "05 42 36 49 51 07")).A_h);
        }

        // Plays the user of the cutting dialog: each step types the four fields and presses OK.
        private static Timer Dialog_user(params string[][] steps)
        {
            int step = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Manual_source_cutting_Form dialog = Application.OpenForms.OfType<Manual_source_cutting_Form>().FirstOrDefault();
                // Ticks before the dialog is visible, or after every step has been used, do
                // nothing, so a later Start with no steps left is not answered.
                if (dialog == null || !dialog.Visible || step >= steps.Length) return;
                // The timer pauses during the click because OK may open a modal message box, whose
                // loop would deliver more ticks and repeat the step.
                timer.Stop();
                string[] names = { "Left_zero_number_textBox", "Right_zero_number_textBox", "Center_number_textBox", "Source_lenght_point_textBox" };
                // Each step gives the left zero, right zero, centre and length fields, in that
                // order.
                for (int i = 0; i < names.Length; i++) dialog.Controls[names[i]].Text = steps[step][i];
                step++;
                ((Button)dialog.Controls["OK_button"]).PerformClick();
                timer.Start();
            };
            timer.Start();
            // The caller owns the timer and disposes it with using, which also stops it.
            return timer;
        }

        [Fact]
        public void Cutting_dialog_refuses_a_non_integer_and_stores_its_values()
        {
            // The file holds only two of the four values, and Settings are set to match, so the
            // dialog's opening text can be checked.
            string folder = Working_folder.Create("manual_left_zero_number\t100\nmanual_center_number\t300\n");
            Settings.manual_left_zero_number = 100;
            Settings.manual_right_zero_number = null;
            Settings.manual_center_number = 300;
            Settings.manual_source_lenght_point = 50;
            List<string> shown = new List<string>();
            DialogResult result;
            using (Message_boxes boxes = new Message_boxes())
            using (Timer user = Dialog_user(new[] { "1500", "4500", "3000.5", "" }, new[] { " 1500", "4500", "", "" }))
            using (Manual_source_cutting_Form dialog = new Manual_source_cutting_Form())
            {
                // The texts are read before ShowDialog, so they show what the dialog loads from
                // Settings: null appears as an empty field.
                shown.AddRange(new[] { "Left_zero_number_textBox", "Right_zero_number_textBox", "Center_number_textBox", "Source_lenght_point_textBox" }.Select(name => dialog.Controls[name].Text));
                result = dialog.ShowDialog();
                Assert.Single(boxes.Texts);
                Assert.Contains("'3000.5'", boxes.Texts[0]);
            }
            Assert.Equal(new[] { "100", "", "300", "50" }, shown);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(1500, Settings.manual_left_zero_number);
            Assert.Equal(4500, Settings.manual_right_zero_number);
            // Fields left empty become null rather than zero.
            Assert.Null(Settings.manual_center_number);
            Assert.Null(Settings.manual_source_lenght_point);
            string[] settings = File.ReadAllLines(Path.Combine(folder, "settings"));
            Assert.Contains("manual_left_zero_number\t1500", settings);
            Assert.Contains("manual_right_zero_number\t4500", settings);
            // A null value is written as its key and a tab with nothing after it.
            Assert.Contains("manual_center_number\t", settings);
            Assert.Contains("manual_source_lenght_point\t", settings);
        }

        [Fact]
        public void Others_regime_takes_the_good_lines_of_sources_txt()
        {
            string folder = Working_folder.Create("");
            string result = Path.Combine(folder, "result");
            Records.Write_RK16_beam_declinations(folder);
            // The middle line has only five numbers, so the precession table holds just the first
            // and last sources.
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "3C48 01 37 41 33 09 35", "3C286 13 31", "3C147 05 42 36 49 51 07" });
            Form1 form = Form_access.Shown_form_for_RK16(result);
            Form_access.Check(form, "Others_radioButton", true);
            Form_access.Check(form, "cutting_from_alpha_and_delta_radioButton", true);
            Form_access.Check(form, "source_name_checkBox", true);
            Form_access.Type(form, "coordinate_year_textBox", "2000");
            Form_access.Type_dates(form, new DateTime(2020, 1, 1), new DateTime(2020, 1, 1));
            // Only the precession count is left on, so precession.txt is the output to check.
            Form_access.Check(form, "Others_precess_count_checkBox", true);
            Form_access.Check(form, "Others_elongation_count_checkBox", false);
            Form_access.Check(form, "Count_culmination_and_beam_checkBox", false);

            using (new Message_boxes()) Form_access.Click(form, "Start_button");
            form.Close();

            string[] table = File.ReadAllLines(Path.Combine(result, "precession.txt"));
            // Skipping the header, the first space-separated word of each line is the source name.
            Assert.Equal(new[] { "3C48", "3C147" }, table.Skip(1).Select(line => line.Split(' ')[0]));
        }

        [Fact]
        public void Ready_array_regime_asks_for_a_file_then_cuts_the_chosen_file_with_the_dialog_values()
        {
            string folder = Working_folder.Create("");
            string result = Path.Combine(folder, "result");
            Records.Write_RK16_beam_declinations(folder);
            // 600 s at 0.1 s per point: a level of 100 with a source of 50 peaking at point 3000.
            string array_file = Path.Combine(folder, "array1.txt");
            // A level of 100 with a bell of height 50 and width 400 points at point 3000, plus a
            // small ramp (i % 7) × 0.3 that repeats every seven points.
            File.WriteAllLines(array_file, Enumerable.Range(0, 6000).Select(i =>
                (100 + 50 * Math.Exp(-Math.Pow((i - 3000) / 400.0, 2)) + (i % 7) * 0.3).ToString("F3", CultureInfo.InvariantCulture)));
            // The same array with comma decimals, read under the point-decimal culture of the run.
            string comma_file = Path.Combine(folder, "array2.txt");
            File.WriteAllLines(comma_file, File.ReadAllLines(array_file).Select(line => line.Replace('.', ',')));
            // Clearing the stored values makes the dialog start empty, so only the typed steps
            // decide the cut.
            Settings.manual_left_zero_number = null;
            Settings.manual_right_zero_number = null;
            Settings.manual_center_number = null;
            Settings.manual_source_lenght_point = null;
            Form1 form = Form_access.Shown_form_for_RK16(result);
            Form_access.Check(form, "Cutting_and_processing_sourse_radioButton", true);
            Form_access.Check(form, "cutting_from_ready_array_radioButton", true);
            // The arrays are chosen files whatever the way selector.
            Form_access.Check(form, "Standart_way_radioButton", true);
            Form_access.Check(form, "Search_of_source_in_all_files_radioButton", true);
            Form_access.Check(form, "median_filter_checkBox", false);
            Form_access.Check(form, "Spectrum_cut_checkBox", false);
            // Only the flux is computed, keeping the output to one value per source.
            Form_access.Only_processing_option(form, "Flux_checkBox");
            // More spectrum points than the 2048 points of a spectrum fragment allow.
            Form_access.Type(form, "Spectrum_point_quantity_textBox", "2000");
            // No convolution: the culmination is the given point.
            Form_access.Control<ListBox>(form, "Svertka_regime_listBox").SelectedIndex = 2;

            // The source line and the log are captured inside the using block and checked after
            // the form is closed.
            string source_line;
            string[] log;
            // Each step answers one opening of the dialog. The first Start has no files and opens
            // no dialog, so the three steps answer the next three Starts, and one step serves
            // every chosen file.
            using (Message_boxes boxes = new Message_boxes())
            using (Dialog_user(new[] { "1500", "4500", "3000", "" }, new[] { "", "", "3000", "" }, new[] { "", "", "", "3000" }))
            {
                // Nothing chosen is told before the dialog opens.
                Settings.way_to_initial_file_mass = null;
                Form_access.Click(form, "Start_button");
                // The only message is the request to choose observation files, which appears
                // before any dialog opens.
                Assert.Equal(new[] { "Перед нажатием кнопки 'Начать работу' выберите файлы наблюдений на вкладке 'Вырезание источника'." }, boxes.Texts);
                Settings.way_to_initial_file_mass = new[] { array_file, comma_file };
                Form_access.Click(form, "Start_button");
                // The values typed in the dialog are stored in Settings, with the empty length
                // field as null.
                Assert.Equal(1500, Settings.manual_left_zero_number);
                Assert.Null(Settings.manual_source_lenght_point);
                string[] source_lines = Start_cutting_tests.Source_lines(result);
                Assert.Equal(2, source_lines.Length);
                source_line = source_lines[0];
                // The comma file yields the same line apart from its name, so its numbers are read
                // as the point file's are.
                Assert.Equal(source_line.Replace("source_array1 ", "source_array2 "), source_lines[1]);
                log = File.ReadAllLines(Path.Combine(result, "log.txt"));
                // The remaining runs cut one file, so each writes a single source line.
                Settings.way_to_initial_file_mass = new[] { array_file };

                // The centre alone: the zeros lie about it, half the source length (the record
                // less 30 s) on each side, kept 15 s from the ends.
                Form_access.Click(form, "Start_button");
                // The flux lies between 40 and 50, near the bell's height of 50 above the level.
                Assert.InRange(Start_cutting_tests.Flux_in(Start_cutting_tests.Source_lines(result).Single()), 40, 50);

                // The length alone (300 s), with the convolution of the signal averaged over 1 s:
                // the window is the source length in those seconds.
                Form_access.Control<ListBox>(form, "Svertka_regime_listBox").SelectedIndex = 1;
                Form_access.Click(form, "Start_button");
                Assert.InRange(Start_cutting_tests.Flux_in(Start_cutting_tests.Source_lines(result).Single()), 40, 50);
            }
            form.Close();

            Assert.StartsWith("source_array1 ", source_line);
            // The line carries the general-beam tag "gen" and has no "error".
            Assert.Contains("gen", source_line);
            Assert.DoesNotContain("error", source_line);
            // The point count typed as 2000 is replaced by 1024, and the log records the change.
            Assert.Contains("Значение изменено на 1024 точек.", log);
        }

        [Fact]
        public void Ready_array_whose_centre_leaves_no_room_for_the_spectrum_fragment_gives_error_in_its_break_frequency()
        {
            string folder = Working_folder.Create("");
            string result = Path.Combine(folder, "result");
            Records.Write_RK16_beam_declinations(folder);
            Form1 form = Form_access.Shown_form_for_RK16(result);
            Form_access.Check(form, "Cutting_and_processing_sourse_radioButton", true);
            Form_access.Check(form, "cutting_from_ready_array_radioButton", true);
            Form_access.Check(form, "Search_of_source_in_all_files_radioButton", true);
            Form_access.Check(form, "median_filter_checkBox", false);
            // Only the break frequency is computed, which is what needs the spectrum fragment
            // about the centre.
            Form_access.Only_processing_option(form, "Break_frequency_checkBox");
            // Index 2 means no convolution, so the centre stays at the point typed in the dialog.
            Form_access.Control<ListBox>(form, "Svertka_regime_listBox").SelectedIndex = 2;

            // The spectrum takes 2048 points about the centre of the cut. A centre at point 1023
            // of a 6000-point array (cut from its start) leaves 1023 points before it; a centre at
            // 1300 of a 2000-point array leaves 700 after it.
            using (Message_boxes boxes = new Message_boxes())
            using (Dialog_user(new[] { "400", "2000", "1023", "" }, new[] { "400", "1900", "1300", "" }))
                foreach (int length in new[] { 6000, 2000 })
                {
                    string array_file = Path.Combine(folder, "array" + length + ".txt");
                    // The synthetic record is written as fixed three-decimal text in the invariant
                    // culture, so each line reads back with a point.
                    File.WriteAllLines(array_file, Power_spectrum_tests.Synthetic_record(length, 0.7, 1).Select(value => value.ToString("F3", CultureInfo.InvariantCulture)));
                    Settings.way_to_initial_file_mass = new[] { array_file };
                    // Clearing the texts checks each run's message on its own.
                    boxes.Texts.Clear();
                    Form_access.Click(form, "Start_button");
                    // The run still completes, and a single message points to the log for the
                    // problems.
                    Assert.Equal(new[] { "Программа выполнена, но с некоторыми данными возникли проблемы. Для более подробной информации смотрите лог." }, boxes.Texts);
                    // 2048 points about the centre need 1024 on each side. With 1023 before the
                    // first centre, or 700 after the second, the source goes to error_file.txt
                    // under its array name.
                    Assert.StartsWith("source_array" + length + " ", File.ReadAllLines(Path.Combine(result, "error_file.txt")).Last());
                    Assert.Contains(File.ReadAllLines(Path.Combine(result, "log.txt")), line => line.EndsWith("Центр не может находиться так близко к краю записи. Вероятно, источник вырезан неправильно"));
                }
            form.Close();
        }
    }
}
