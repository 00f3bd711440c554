using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Rectangle_search_tests
    {
        // Short data: 0.0999424 s per point, so a 5 s step is 50 points, and the search reports
        // its centre 25 points after its first point.
        private const int step_points = 50;

        /// <summary>
        /// Writes a short-data hourly file (one module, one declared band plus the summary band, 8
        /// beams) whose every channel is 0 except 1000 during the steps centred at the given points.
        /// The file name hour is the hour after time_begin.
        /// </summary>
        private static string Hour_file(string folder, int hour_in_name, int point_quantity, params int[] step_centers)
        {
            string name = "1503" + "15_" + hour_in_name.ToString("d2") + "_00.pnt";
            DateTime begin = new DateTime(2015, 3, 15, hour_in_name - 1, 0, 0);
            DateTime end = begin.AddSeconds(Math.Round(point_quantity * 0.0999424));
            string[] header =
            {
                "numpar      13",
                "fcentral    109.0",
                "wb_total    2.5",
                "date_begin  " + begin.ToString("dd.MM.yyyy"),
                "time_begin  " + begin.ToString("H:mm:ss"),
                "date_end    " + end.ToString("dd.MM.yyyy"),
                "time_end    " + end.ToString("H:mm:ss"),
                "modulus     1",
                "tresolution 99.9424",
                "npoints     " + point_quantity,
                "nbands      1",
                "wbands      2.5",
                "fbands      109.0",
            };
            string way = folder + "\\" + name;
            using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, name))))
            {
                writer.Write(Encoding.ASCII.GetBytes(string.Join("\n", header) + "\n"));
                for (int point = 0; point < point_quantity; point++)
                {
                    bool in_step = step_centers.Any(center => point >= center - step_points / 2 && point < center + step_points / 2);
                    for (int channel = 0; channel < 8 * 2; channel++) writer.Write(in_step ? 1000f : 0f);
                }
            }
            return way;
        }

        private static string[] Rectangle_Search(List<DateTime> dates, bool only_not_standart, out bool there_are_problems, out List<string> log)
        {
            Form1 form = new Form1();
            typeof(Form1).GetField("Rectangle_drowing_checkBox", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new CheckBox());
            object[] arguments = { dates, only_not_standart, null, null };
            typeof(Form1).GetMethod("Rectangle_Search", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, arguments);
            there_are_problems = (bool)arguments[2];
            log = (List<string>)arguments[3];
            return File.ReadAllLines(Path.Combine(Settings.way_to_exe_file_directory, "Rectangles.txt"));
        }

        private static string[] Step_lines(string[] lines)
        {
            return lines.Where(line => line.Trim() != "" && line.TrimStart()[0] != '!').ToArray();
        }

        private static void Prepare(string folder, params string[] chosen_files)
        {
            Form1.BSA_parameters.choosed_data_type = Form1.BSA_parameters.Date_type.short_data;
            Settings.standart_way_is_used = false;
            Settings.way_to_result_directory = folder;
            Settings.way_to_initial_file_mass = chosen_files;
        }

        [Fact]
        public void A_step_in_a_chosen_hourly_file_becomes_a_line_of_Rectangles_txt_that_points_back_at_it()
        {
            string folder = Working_folder.Create("");
            string way = Hour_file(folder, 12, 2500, 1500);
            Prepare(folder, way);

            string[] lines = Rectangle_Search(new List<DateTime>(), false, out bool there_are_problems, out List<string> log);

            Assert.False(there_are_problems, string.Join("\n", log));
            Assert.Empty(log);
            Assert.Equal(new[] { "12:1500" }, Step_lines(lines));
            // The calibration takes the hour as the file name hour and looks for the step within
            // 10 s of the centre.
            Form1.Source.Rectangle_workpiece workpiece = new Form1.Source.Rectangle_workpiece(way, 1500, out bool workpiece_is_correct, out string mistake);
            Assert.True(workpiece_is_correct, mistake);
            Assert.Equal(12, workpiece.hour_from_file_name);
            List<Form1.Scintillating_source> found = new Form1.Current_hour(way).Rectangle_search(1400, 1600, 1, 1, 1, out bool search_is_correct, out mistake);
            Assert.True(search_is_correct, mistake);
            Assert.Equal(1500, Assert.Single(found).Culmination_number_in_full_record);
        }

        [Fact]
        public void Only_not_standard_search_leaves_the_standard_step_out()
        {
            string folder = Working_folder.Create("");
            // Hour 13 is a standard hour and 3093 the standard centre for short data.
            Prepare(folder, Hour_file(folder, 13, 3300, 1000, 3093));

            string[] all = Rectangle_Search(new List<DateTime>(), false, out bool there_are_problems, out List<string> log);
            Assert.False(there_are_problems, string.Join("\n", log));
            Assert.Equal(new[] { "13:1000", "13:3093" }, Step_lines(all));

            string[] not_standart = Rectangle_Search(new List<DateTime>(), true, out there_are_problems, out log);
            Assert.False(there_are_problems, string.Join("\n", log));
            Assert.Equal(new[] { "13:1000" }, Step_lines(not_standart));
        }

        [Fact]
        public void Files_are_taken_by_date_and_an_unreadable_hour_is_reported()
        {
            string folder = Working_folder.Create("");
            string good = Hour_file(folder, 12, 2500, 1500);
            string other_date = folder + "\\160315_12_00.pnt";
            File.Copy(Path.Combine(folder, "150315_12_00.pnt"), Path.Combine(folder, "160315_12_00.pnt"));
            string broken = folder + "\\150315_14_00.pnt";
            File.WriteAllText(Path.Combine(folder, "150315_14_00.pnt"), "nothing\n");
            Prepare(folder, good, other_date, broken);

            string[] lines = Rectangle_Search(new List<DateTime> { new DateTime(2015, 3, 15), new DateTime(2015, 3, 17) }, false, out bool there_are_problems, out List<string> log);

            Assert.True(there_are_problems);
            Assert.Contains(log, line => line.Contains(broken));
            Assert.Contains(log, line => line.Contains(new DateTime(2015, 3, 17).ToLongDateString()));
            Assert.DoesNotContain(log, line => line.Contains("160315"));
            Assert.Equal(new[] { "12:1500" }, Step_lines(lines));
        }

        [Fact]
        public void Start_reads_back_the_steps_the_search_has_written()
        {
            string folder = Working_folder.Create("");
            Prepare(folder, Hour_file(folder, 12, 2500, 1500));
            File.WriteAllText(Path.Combine(folder, "declination_short_data"), Start_cutting_tests.BSA3_table());
            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = new Form1())
            {
                form.Show();
                Form_access.Control<RadioButton>(form, "Short_data_radiobutton").Checked = true;
                Form_access.Control<RadioButton>(form, "Cutting_and_processing_sourse_radioButton").Checked = true;
                Form_access.Control<RadioButton>(form, "cutting_from_culmination_point_and_beam_number_radioButton").Checked = true;
                Form_access.Control<RadioButton>(form, "Manual_file_selector_radioButton").Checked = true;
                Form_access.Control<RadioButton>(form, "Search_of_source_in_all_files_radioButton").Checked = true;
                Form_access.Control<CheckBox>(form, "Elongation_checkBox").Checked = false;
                Form_access.Control<CheckBox>(form, "Velocity_by_break_frequency_checkBox").Checked = false;
                Form_access.Control<RadioButton>(form, "Calibration_yes_radioButton").Checked = true;
                Form_access.Control<CheckBox>(form, "Calibration_by_rectancle_checkBox").Checked = true;
                Form_access.Control<CheckBox>(form, "Calibration_by_sources_checkBox").Checked = false;
                Form_access.Control<RadioButton>(form, "Rectangle_by_file_radioButton").Checked = true;
                Form_access.Control<RadioButton>(form, "All_rectangle_radioButton").Checked = true;
                Form_access.Control<CheckBox>(form, "Rectangle_drowing_checkBox").Checked = false;
                Form1.BSA_parameters.choosed_data_type = Form1.BSA_parameters.Date_type.short_data;
                Settings.way_to_result_directory = folder;

                Form_access.Click(form, "Start_button");

                // Start reads Rectangles.txt right after the search and, with no sources.txt in
                // the folder, stops at the source list: the steps were read back without error.
                Assert.Contains(boxes.Texts, text => text.Contains("sources.txt"));
                Assert.DoesNotContain(boxes.Texts, text => text.Contains("Rectangles.txt"));
            }
            Assert.Equal(new[] { "12:1500" }, Step_lines(File.ReadAllLines(Path.Combine(folder, "Rectangles.txt"))));
        }
    }
}
