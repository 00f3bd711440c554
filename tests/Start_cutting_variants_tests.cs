using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    /// <summary>
    /// The other variants of the cutting and processing regime, run from the window: cutting by
    /// culmination point and beam number, records chosen by hand, dates from dates.txt, search in
    /// all chosen files, band choice and the additional beam.
    /// </summary>
    public class Start_cutting_variants_tests
    {
        // The files as the file choice dialog keeps them: full paths with '\' as separator.
        private static string[] Chosen(params string[] ways)
        {
            return ways.Select(way => way.Replace('/', '\\')).ToArray();
        }

        private static string Start(Form1 form, Message_boxes boxes, string result)
        {
            boxes.Texts.Clear();
            Form_access.Click(form, "Start_button");
            string log = File.Exists(Path.Combine(result, "log.txt")) ? File.ReadAllText(Path.Combine(result, "log.txt")) : "";
            return string.Join("\n", boxes.Texts) + "\n" + log;
        }

        [Fact]
        public void RK16_day_chosen_by_hand_is_cut_by_culmination_point_and_beam_for_the_dates_of_dates_txt_and_in_all_chosen_files()
        {
            // No name: point 3459, registrator, modul, beam 8, bands (unused for RK16).
            string folder = Start_cutting_tests.Folder_with_RK16_sources("3459 1 1 8 1 1");
            string result = Path.Combine(folder, "result");
            File.WriteAllLines(Path.Combine(folder, "dates.txt"), new[] { "04 03 2021 - 05 03 2021" });
            Records.Write_RK16_source_day(Path.Combine(folder, "RK16", "surve050.321"), Start_cutting_tests.day, 7000, 8, 3459, 50);
            Settings.way_to_initial_file_mass = Chosen(Path.Combine(folder, "RK16", "surve050.321"));
            // As at the program's start: no coordinate year read yet, no BSA-3 table.
            Settings.coordinate_year = 0;
            Form1.BSA_parameters.band_quantity_in_one_beam = 0;

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Start_cutting_tests.Choose_cutting_of_one_day(form, "RK16_radioButton");
                Form_access.Check(form, "cutting_from_culmination_point_and_beam_number_radioButton", true);
                Form_access.Check(form, "source_name_checkBox", false);
                Form_access.Check(form, "Manual_file_selector_radioButton", true);
                Form_access.Check(form, "Dates_from_file_radioButton", true);
                Form_access.Check(form, "Spectr_to_file_checkBox", true);
                Form_access.Type(form, "Spectrum_point_quantity_textBox", "512");
                string run = Start(form, boxes, result);
                Assert.Equal(512, File.ReadAllLines(Path.Combine(result, "March_2021", "normal", "B0803+302___05_03_2021_spectrum.txt")).Length);
                // 4 March has no chosen file: logged, and 5 March is cut from the chosen one.
                Assert.StartsWith("Программа выполнена, но с некоторыми данными возникли проблемы.", run);
                Assert.Contains("не найдено файла наблюдений за " + new DateTime(2021, 3, 4).ToLongDateString(), run);
                Assert.Contains("surve040.321", run);
                Assert.DoesNotContain("surve050.321", run);
                // The bands of the line are BSA-3 ones and are not looked up for RK16.
                Assert.DoesNotContain("номер регистратора, модуля, луча или полосы", run);
                // The name comes from the coordinates of the point and the beam's declination,
                // for the year typed on the form (2000), taken to 1950: 8h03m +30.2.
                string source_line = Assert.Single(Start_cutting_tests.Source_lines(result));
                Assert.StartsWith("05_03_2021 B0803+302 ", source_line);
                Assert.EndsWith("general_band_set: 8-th beam", source_line);
                Assert.InRange(Start_cutting_tests.Flux_in(source_line), 45, 51);

                Form_access.Check(form, "Search_of_source_in_all_files_radioButton", true);
                run = Start(form, boxes, result);
                Assert.StartsWith("Программа успешно выполнена\n", run);
                source_line = Assert.Single(Start_cutting_tests.Source_lines(result));
                Assert.StartsWith("05_03_2021 B0803+302 ", source_line);
                Assert.InRange(Start_cutting_tests.Flux_in(source_line), 45, 51);

                // A path template without * parts is the folder of the files itself.
                Form_access.Check(form, "Standart_way_radioButton", true);
                Settings.standart_way = folder + "\\RK16";
                Assert.StartsWith("Программа успешно выполнена\n", Start(form, boxes, result));
                Assert.StartsWith("05_03_2021 B0803+302 ", Assert.Single(Start_cutting_tests.Source_lines(result)));
            }
            Assert.Equal(0, new FileInfo(Path.Combine(result, "error_file.txt")).Length);
        }

        [Fact]
        public void Short_data_hour_chosen_by_hand_is_cut_by_culmination_point_from_the_bands_of_the_line()
        {
            // Point 3636 of the chosen hour file; registrator 1, modul 1, beam 1, bands 1 to 6;
            // additional beam 2, bands 1 to 6. SUM takes band 7, the sum of the beam.
            string folder = Start_cutting_tests.Folder_with_short_data_sources("CULM 3636 1 1 1 1 6 2 1 6", "SUM 3636 1 1 1 7 7");
            string result = Path.Combine(folder, "result");
            string hour_file = Path.Combine(folder, "BSA3", "050321_15_N1_00.pnt");
            Records.Write_source_hour(hour_file, Start_cutting_tests.day.AddHours(14), 6500, 3636, 50);
            string[] lines;

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Start_cutting_tests.Choose_cutting_of_one_day(form, "Short_data_radiobutton");
                Form_access.Check(form, "cutting_from_culmination_point_and_beam_number_radioButton", true);
                // The line names a point of one hour file, not its hour: the file comes from the
                // choice, whatever the way selector, and nothing chosen yet is told as for files
                // chosen by hand.
                Settings.way_to_initial_file_mass = null;
                Assert.Equal("Перед нажатием кнопки 'Начать работу' выберите файлы наблюдений на вкладке 'Вырезание источника'.\n", Start(form, boxes, result));

                // The Sun of the day, 8° from CULM, and of 1 January, farther.
                Directory.CreateDirectory(Path.Combine(folder, "Sun"));
                File.WriteAllLines(Path.Combine(folder, "Sun", "Sun_03_2021.txt"), new[] { "05 03 2021 22 57 00 -6 00 00" });
                File.WriteAllLines(Path.Combine(folder, "Sun", "Sun_01_2021.txt"), new[] { "01 01 2021 18 45 00 -23 00 00" });
                Settings.way_to_initial_file_mass = Chosen(hour_file);
                Form_access.Check(form, "Manual_file_selector_radioButton", true);
                Form_access.Check(form, "Elongation_checkBox", true);
                Form_access.Check(form, "Spectr_to_file_checkBox", true);
                Form_access.Check(form, "Writing_of_source_checkBox", true);
                Form_access.Type(form, "Spectrum_point_quantity_textBox", "512");
                Assert.Equal("Программа успешно выполнена\n", Start(form, boxes, result));
                lines = Start_cutting_tests.Source_lines(result);

                // The search in all chosen files has no date of its own: its lines and the Sun
                // take the chosen hour's, and the lines are the same.
                Form_access.Check(form, "Search_of_source_in_all_files_radioButton", true);
                Assert.Equal("Программа успешно выполнена\n", Start(form, boxes, result));
                Assert.Equal(lines, Start_cutting_tests.Source_lines(result));

                // A registrator the table has not: no band of the line is found, and the source
                // is told as not cut.
                File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "BAD 3636 3 1 1 1 6" });
                string run = Start(form, boxes, result);
                Assert.StartsWith("Не было вырезано ни одного источника.", run);
                Assert.Contains("Не указано, из каких полос нужно вырезать источник", run);
            }
            Assert.Equal(512, File.ReadAllLines(Path.Combine(result, "March_2021", "normal", "CULM___05_03_2021_spectrum.txt")).Length);
            // The bands of a set are summed: 6 bands of the source in beam 1, and 6 of its 0.4 in
            // beam 2, the additional beam of the line (whatever the additional beam choice). The
            // flux follows the elongation.
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("05_03_2021 CULM    gen       08 ", lines[0]);
            Assert.EndsWith("1-th registrator, 1-th modul, 1-th beam, bands: 1 - 6 ", lines[0]);
            Assert.InRange(Start_cutting_tests.Flux_in(lines[0], 1), 6 * 45, 6 * 51);
            Assert.StartsWith("05_03_2021    add ", lines[1]);
            Assert.EndsWith("1-th registrator, 1-th modul, 2-th beam, bands: 1 - 6 ", lines[1]);
            Assert.InRange(Start_cutting_tests.Flux_in(lines[1], 1), 6 * 18, 6 * 20.4);
            // Every band of the record, the sum band too, carries the source in full.
            Assert.StartsWith("05_03_2021 SUM ", lines[2]);
            Assert.InRange(Start_cutting_tests.Flux_in(lines[2], 1), 45, 51);
            // The sum band takes the length of the source from band 1's declination, as CULM
            // does: their cut signals are as long.
            Assert.Equal(File.ReadAllLines(Path.Combine(result, "March_2021", "normal", "CULM___05_03_2021_signal.txt")).Length,
                File.ReadAllLines(Path.Combine(result, "March_2021", "normal", "SUM___05_03_2021_signal.txt")).Length);
        }

        [Fact]
        public void Short_data_hour_chosen_by_hand_gives_the_bands_of_the_band_choice_file_or_one_band_and_the_additional_beam_by_distance()
        {
            // The declination is degrees*3600 + minutes*60 + seconds: -5d04m30s is "-05 -04 -30".
            // FARSRC, in the next hour's file, lies outside every range of the band choice file.
            string folder = Start_cutting_tests.Folder_with_short_data_sources("TESTSRC 23 30 00 -05 -04 -30", "FARSRC 00 30 00 -02 00 00");
            string result = Path.Combine(folder, "result");
            File.WriteAllLines(Path.Combine(folder, "dates.txt"), new[] { "05 03 21" });
            File.WriteAllLines(Path.Combine(folder, "declination_and_bands"), new[] { "declination: -6 -4", "general_band_set", "nearest: 3", "add_band_set", "next: 2" });
            string hour_file = Path.Combine(folder, "BSA3", "050321_15_N1_00.pnt");
            Records.Write_source_hour(hour_file, Start_cutting_tests.day.AddHours(14), 6500, 3636, 50);
            string far_file = Path.Combine(folder, "BSA3", "050321_16_N1_00.pnt");
            string other_folder_file = Path.Combine(folder, "050321_14_N1_00.pnt");
            File.WriteAllText(far_file, "");
            File.WriteAllText(other_folder_file, "");
            Settings.way_to_initial_file_mass = Chosen(hour_file, far_file);

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Start_cutting_tests.Choose_cutting_of_one_day(form, "Short_data_radiobutton");
                Form_access.Check(form, "Manual_file_selector_radioButton", true);
                Form_access.Check(form, "Dates_from_file_radioButton", true);
                Form_access.Control<ListBox>(form, "Band_number_listBox").SelectedIndex = 1;
                Form_access.Check(form, "By_distance_add_beam_cutting_radioButton", true);
                Form_access.Type(form, "Add_beam_distance_textBox", "1,5");
                string run = Start(form, boxes, result);
                Assert.StartsWith("Программа выполнена, но с некоторыми данными возникли проблемы.", run);
                Assert.Contains("вырезать источник FARSRC ", run);
                // -5d04m30s (2000) lies in 2021 2.5" above band 4 of registrator 1, modul 1, beam 1:
                // the 3 nearest bands are 4, 5 (33.5") and 3 (38.5"); the 2 next ones 6 (69.5")
                // and 2 (74.5"), nearer than 1.5' and so kept. A band carries the source in full.
                string[] lines = Start_cutting_tests.Source_lines(result);
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("05_03_2021 TESTSRC ", lines[0]);
                Assert.EndsWith("1-th registrator, 1-th modul, 1-th beam, bands: 3 - 5 ", lines[0]);
                Assert.InRange(Start_cutting_tests.Flux_in(lines[0]), 3 * 45, 3 * 51);
                Assert.StartsWith("05_03_2021    add ", lines[1]);
                Assert.EndsWith("1-th registrator, 1-th modul, 1-th beam, bands: 2, 6 ", lines[1]);
                Assert.InRange(Start_cutting_tests.Flux_in(lines[1]), 2 * 45, 2 * 51);

                // Band 4 alone; its additional band, the second nearest (band 5, 33.5"), lies
                // farther than 0.5' and is dropped. The dates come from the names of the chosen files.
                Form_access.Check(form, "Search_of_source_in_all_files_radioButton", true);
                Settings.way_to_initial_file_mass = Chosen(hour_file);
                Form_access.Control<ListBox>(form, "Band_number_listBox").SelectedIndex = 5;
                Form_access.Type(form, "Add_beam_distance_textBox", "0.5");
                run = Start(form, boxes, result);
                Assert.Equal("Программа успешно выполнена\n", run);
                string source_line = Assert.Single(Start_cutting_tests.Source_lines(result));
                Assert.StartsWith("05_03_2021 TESTSRC ", source_line);
                Assert.EndsWith("1-th registrator, 1-th modul, 1-th beam, bands: 4", source_line);
                Assert.InRange(Start_cutting_tests.Flux_in(source_line), 45, 51);

                // The bands of the file again: the source is cut from the folder of its own file,
                // though another folder's file is chosen first, and FARSRC is told by name.
                Settings.way_to_initial_file_mass = Chosen(other_folder_file, hour_file, far_file);
                Form_access.Control<ListBox>(form, "Band_number_listBox").SelectedIndex = 1;
                run = Start(form, boxes, result);
                Assert.Contains("вырезать источник FARSRC ", run);
                lines = Start_cutting_tests.Source_lines(result);
                Assert.StartsWith("05_03_2021 TESTSRC ", lines[0]);
                Assert.InRange(Start_cutting_tests.Flux_in(lines[0]), 3 * 45, 3 * 51);
            }
        }
    }
}
