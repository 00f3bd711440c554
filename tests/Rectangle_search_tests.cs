using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Rectangle_search_tests
    {
        /// <summary>
        /// Writes a short-data hourly file of one declared band (Records.Write_step_hour) whose
        /// every channel is 0 except 1000 during the 5 s steps centred at the given points. The
        /// file name hour is the hour after time_begin.
        /// </summary>
        private static string Hour_file(string folder, int hour_in_name, int point_quantity, params int[] step_centers)
        {
            string name = "1503" + "15_" + hour_in_name.ToString("d2") + "_00.pnt";
            Records.Write_step_hour(Path.Combine(folder, name), new DateTime(2015, 3, 15, hour_in_name - 1, 0, 0), point_quantity, 1000, step_centers, band_quantity: 1);
            return folder + "\\" + name;
        }

        private static string[] Rectangle_Search(List<DateTime> dates, bool only_not_standart, out bool there_are_problems, out List<string> log)
        {
            Form1 form = new Form1();
            Form_access.Check(form, "Rectangle_drowing_checkBox", false);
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
            // A window reaching past the end of the record ends at its last point.
            Form1.Current_hour hour = new Form1.Current_hour(way);
            List<Form1.Scintillating_source> found = hour.Rectangle_search(1400, 2600, 1, 1, 1, out bool search_is_correct, out mistake);
            Assert.True(search_is_correct, mistake);
            Assert.Equal(1500, Assert.Single(found).Culmination_number_in_full_record);
            Assert.Null(hour.Signal_clone(200, 100, 1, 1, 1, out search_is_correct, out mistake));
            Assert.False(search_is_correct);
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

        // Runs Start with the step search of the two typed days in the records by the path
        // template, the steps drawn, and calibration by Rectangles.txt; returns the message texts.
        private static string[] Start_with_step_search(string template, bool only_not_standart)
        {
            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Start_cutting_tests.Choose_cutting_of_one_day(form, "Short_data_radiobutton");
                Form_access.Type_dates(form, Start_cutting_tests.day, Start_cutting_tests.day.AddDays(1));
                Form_access.Check(form, only_not_standart ? "Only_not_standart_rectangle_radioButton" : "All_rectangle_radioButton", true);
                Form_access.Check(form, "Rectangle_drowing_checkBox", true);
                Form_access.Check(form, "Calibration_yes_radioButton", true);
                Form_access.Check(form, "Calibration_by_rectancle_checkBox", true);
                Form_access.Check(form, "Calibration_by_sources_checkBox", false);
                Form_access.Check(form, "Rectangle_by_file_radioButton", true);
                Settings.standart_way = Settings.way_to_exe_file_directory + "\\" + template;
                Form_access.Click(form, "Start_button");
                return boxes.Texts.ToArray();
            }
        }

        [Fact]
        public void Start_searches_the_steps_of_the_typed_days_by_the_path_template_and_reads_them_back()
        {
            // Two days of hours with 5 s steps: the first day in the folder of registrator 1, the
            // second in that of registrator 2; hour 9 only on the first day, hour 20 only on the
            // second.
            string folder = Start_cutting_tests.Folder_with_settings("BSA\\*month\\BSA*registrator");
            Records.Write_BSA3_table(folder);
            string month = Path.Combine(folder, "BSA", "March");
            Dictionary<int, int[]> steps = new Dictionary<int, int[]> { { 9, new[] { 3100 } }, { 13, new[] { 1500, 3093 } }, { 16, new[] { 2000 } }, { 17, new[] { 3093 } }, { 20, new[] { 2500 } } };
            for (int registrator = 1; registrator <= 2; registrator++)
            {
                DateTime date = Start_cutting_tests.day.AddDays(registrator - 1);
                foreach (KeyValuePair<int, int[]> hour in steps.Where(hour => hour.Key != (registrator == 1 ? 20 : 9)))
                    Records.Write_step_hour(Path.Combine(month, "BSA" + registrator, date.ToString("ddMMyy") + "_" + hour.Key.ToString("d2") + "_N" + registrator + "_00.pnt"), date.AddHours(hour.Key - 1), 3300, 1000, hour.Value);
            }
            // A file whose name has a comma for the registrator is no hourly file.
            Records.Write_step_hour(Path.Combine(month, "BSA1", Start_cutting_tests.day.ToString("ddMMyy") + "_19_N,_00.pnt"), Start_cutting_tests.day.AddHours(18), 3300, 1000, new[] { 2700 });
            string pictures = Path.Combine(folder, "result", "Rectangles");

            // With no sources.txt in the folder, Start stops at the source list after it has read
            // back the steps the search wrote.
            string[] messages = Start_with_step_search("BSA\\*month\\BSA*registrator", false);
            Assert.Contains(messages, text => text.Contains("sources.txt"));
            Assert.DoesNotContain(messages, text => text.Contains("Rectangles.txt"));
            Assert.Equal(new[] { "9:3100", "13:1500", "13,17:3093", "16:2000", "20:2500" }, Step_lines(File.ReadAllLines(Path.Combine(folder, "Rectangles.txt"))));
            Assert.Equal(10, Directory.GetFiles(pictures, "*.jpg").Length);

            // A template without *registrator, all hours in one folder: the standard steps (hours
            // 9, 13, 17 at 3093) are left out.
            foreach (string way in Directory.GetFiles(month, "*.pnt", SearchOption.AllDirectories)) File.Copy(way, Path.Combine(month, Path.GetFileName(way)));
            Directory.Delete(pictures, true);
            Start_with_step_search("BSA\\*month", true);
            Assert.Equal(new[] { "13:1500", "16:2000", "20:2500" }, Step_lines(File.ReadAllLines(Path.Combine(folder, "Rectangles.txt"))));
            Assert.Equal(5, Directory.GetFiles(pictures, "*.jpg").Length);
        }
    }
}
