using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    /// <summary>
    /// The Start button in the cutting and processing regime, run from the window as a user runs
    /// it: the records are found by the path template standart_way for the dates typed on the
    /// form, the source comes from sources.txt by its coordinates.
    /// </summary>
    public class Start_cutting_tests
    {
        internal static readonly DateTime day = new DateTime(2021, 3, 5);

        // A working folder whose settings hold what a user writes there: the result folder, the
        // path template of the records and a folder per month for the pictures.
        internal static string Folder_with_settings(string template)
        {
            string folder = Working_folder.Create("");
            File.WriteAllText(Path.Combine(folder, "settings"), "way_to_result_directory\t" + folder + "\\result\n" + "standart_way\t" + folder + "\\" + template + "\n" + "directory_per_month\tyes\n");
            return folder;
        }

        // The choices of the cutting tab: cutting by alpha and delta from sources.txt with names,
        // coordinates for 2000, records by the path template for one day typed on the form, no
        // convolution, no elongation (no Sun files), no calibration, only the flux counted.
        internal static void Choose_cutting_of_one_day(Form1 form, string data_type_button)
        {
            Form_access.Check(form, data_type_button, true);
            Form_access.Check(form, "Cutting_and_processing_sourse_radioButton", true);
            Form_access.Check(form, "cutting_from_alpha_and_delta_radioButton", true);
            Form_access.Check(form, "source_name_checkBox", true);
            Form_access.Type(form, "coordinate_year_textBox", "2000");
            Form_access.Check(form, "Standart_way_radioButton", true);
            Form_access.Type_dates(form, day, day);
            Form_access.Control<ListBox>(form, "Band_number_listBox").SelectedIndex = 0;
            Form_access.Control<ListBox>(form, "Svertka_regime_listBox").SelectedIndex = 2;
            Form_access.Check(form, "Never_add_beam_cutting_radioButton", true);
            Form_access.Check(form, "None_rectangle_search_radioButton", true);
            Form_access.Check(form, "Calibration_no_radioButton", true);
            Form_access.Check(form, "median_filter_checkBox", false);
            Form_access.Check(form, "Spectrum_cut_checkBox", false);
            Form_access.Type(form, "Spectrum_point_quantity_textBox", "256");
            Form_access.Only_processing_option(form, "Flux_checkBox");
        }

        // A working folder for RK16 days by the path template, with the beam table (beam 8 at 30
        // degrees) and the given lines of sources.txt.
        internal static string Folder_with_RK16_sources(params string[] sources)
        {
            string folder = Folder_with_settings("RK16\\*year\\*month");
            Records.Write_RK16_beam_declinations(folder);
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), sources);
            return folder;
        }

        // A working folder for short-data hours by the path template, with the BSA-3 table and the
        // given lines of sources.txt.
        internal static string Folder_with_short_data_sources(params string[] sources)
        {
            string folder = Folder_with_settings("BSA3\\*year\\*month");
            Records.Write_BSA3_table(folder);
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), sources);
            return folder;
        }

        // A working folder for the short data by the path template: TESTSRC, 23h30m -5d04m30s
        // (2000), lies in 2021 3" from band 4 of registrator 1, modul 1, beam 1 and culminates on
        // 5 March 2021 at 14:06:03 MSK: point 3636 of the file of hour 15, which begins at
        // 14:00:00. The source (height 50, 4268 points) and its 60 s reserves fit in 6500.
        internal static string Folder_with_short_data_source(out string month_folder)
        {
            string folder = Folder_with_short_data_sources("TESTSRC 23 30 00 -05 04 30");
            month_folder = Path.Combine(folder, "BSA3", "2021", "March");
            Records.Write_source_hour(Path.Combine(month_folder, "050321_15_N1_00.pnt"), day.AddHours(14), 6500, 3636, 50);
            return folder;
        }

        // The lines of out_file.txt after its column header "date ...".
        internal static string[] Source_lines(string result)
        {
            string[] lines = File.ReadAllLines(Path.Combine(result, "out_file.txt"));
            return lines.SkipWhile(line => !line.StartsWith("date")).Skip(1).ToArray();
        }

        // The flux column follows the beam column, "gen" or "add"; columns_after_flux counts on.
        internal static double Flux_in(string source_line, int columns_after_flux = 0)
        {
            string[] words = source_line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int beam_column = Array.FindIndex(words, word => word == "gen" || word == "add");
            return double.Parse(words[beam_column + 1 + columns_after_flux], CultureInfo.InvariantCulture);
        }

        [Fact]
        public void RK16_day_by_the_path_template_gives_the_source_line_and_its_picture()
        {
            string folder = Folder_with_RK16_sources("TESTSRC 08 06 30 30 00 00 10");
            string result = Path.Combine(folder, "result");
            // With the day starting at 8h sidereal, 8h06m30s (2000) culminates in 2021 at point
            // 3459; the source (4904 points at 30 degrees) and its 60 s reserves fit in 7000 points.
            string way = Path.Combine(folder, "RK16", "2021", "March", "surve050.321");
            Records.Write_RK16_source_day(way, day, 7000, 8, 3459, 50);

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Choose_cutting_of_one_day(form, "RK16_radioButton");
                Form_access.Check(form, "Picture_of_source_checkBox", true);
                Form_access.Check(form, "Spectr_drowing_checkBox", true);
                Form_access.Check(form, "Marking_checkBox", true);
                Form_access.Check(form, "None_theoretical_spectr_radioButton", true);
                Form_access.Check(form, "Picture_height_from_signal_radioButton", true);
                Form_access.Click(form, "Start_button");
                Assert.True(boxes.Texts.SequenceEqual(new[] { "Программа успешно выполнена" }), string.Join("\n", boxes.Texts) + "\n" + File.ReadAllText(Path.Combine(result, "log.txt")));

                // The optimal theoretical spectrum without the size counted: its multiplicator is
                // unknown, which the picture's problems tell.
                boxes.Texts.Clear();
                Form_access.Check(form, "Optimal_theoretical_spectr_radioButton", true);
                Form_access.Click(form, "Start_button");
                Assert.Equal(new[] { "Программа выполнена, но с некоторыми данными возникли проблемы. Для более подробной информации смотрите лог." }, boxes.Texts);
                Assert.Contains("Неизвестен множитель, на который надо умножить поточечно теоретический спектр,", File.ReadAllLines(Path.Combine(result, "log.txt")));
            }

            string source_line = Assert.Single(Source_lines(result));
            Assert.StartsWith("05_03_2021 TESTSRC ", source_line);
            Assert.DoesNotContain("error", source_line);
            Assert.EndsWith("general_band_set: 8-th beam", source_line);
            // 60 s of a Gaussian of 50 with a 60 s sigma about its top average to about 48.
            Assert.InRange(Flux_in(source_line), 45, 51);
            Assert.Equal(0, new FileInfo(Path.Combine(result, "error_file.txt")).Length);
            byte[] picture = File.ReadAllBytes(Path.Combine(result, "March_2021", "normal", "TESTSRC___05_03_2021.jpg"));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture.Take(2));

            // A fragment that passes both edges of the day is the whole record.
            new Form1.Current_day(way).Copy_fragment_of_beam_by_center_and_lenght_of_fragment(8, 3459, 20001, out double[] copy, out bool copied, out bool on_the_edge, out string mistake, out int start);
            Assert.True(copied && on_the_edge, mistake);
            Assert.Equal(7000, copy.Length);
        }

        [Fact]
        public void Short_data_hour_by_the_path_template_gives_the_lines_of_the_source_and_its_additional_beam()
        {
            string folder = Folder_with_short_data_source(out _);
            string result = Path.Combine(folder, "result");
            // The additional beam is the nearest other beam, beam 2 of the same modul.
            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Choose_cutting_of_one_day(form, "Short_data_radiobutton");
                Form_access.Check(form, "Always_add_beam_cutting_radioButton", true);
                Form_access.Check(form, "Classic_scint_index_checkBox", true);
                Form_access.Click(form, "Start_button");
                Assert.True(boxes.Texts.SequenceEqual(new[] { "Программа успешно выполнена" }), string.Join("\n", boxes.Texts) + "\n" + File.ReadAllText(Path.Combine(result, "log.txt")));
            }

            string[] lines = Source_lines(result);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("05_03_2021 TESTSRC ", lines[0]);
            Assert.EndsWith("1-th registrator, 1-th modul, 1-th beam, bands: all ", lines[0]);
            Assert.InRange(Flux_in(lines[0]), 45, 51);
            // The additional beam line carries the date and the beam's values only.
            Assert.StartsWith("05_03_2021    add ", lines[1]);
            Assert.EndsWith("1-th registrator, 1-th modul, 2-th beam, bands: all ", lines[1]);
            Assert.InRange(Flux_in(lines[1]), 18, 20.4);
            // The scintillations follow the source's height in both beams: so does the classic index.
            Assert.InRange(Flux_in(lines[1], 1), 0.9 * Flux_in(lines[0], 1), 1.1 * Flux_in(lines[0], 1));
            Assert.DoesNotContain(lines, line => line.Contains("error"));
        }

        [Fact]
        public void A_date_range_ending_before_it_begins_an_unreadable_coordinate_year_or_no_good_line_in_sources_txt_stops_Start_with_its_message()
        {
            string folder = Folder_with_RK16_sources("TESTSRC 08 06 30 30 00 00 10");
            string result = Path.Combine(folder, "result");

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Choose_cutting_of_one_day(form, "RK16_radioButton");
                Form_access.Type(form, "end_day_textBox", "04");
                Form_access.Click(form, "Start_button");
                Assert.Equal(new[] { "Наблюдения не могут закончиться раньше, чем они начались. Отредактируйте даты наблюдений на вкладке 'Вырезание источника'" }, boxes.Texts);

                boxes.Texts.Clear();
                Form_access.Type(form, "end_day_textBox", "05");
                Form_access.Type(form, "coordinate_year_textBox", "2OOO");
                Form_access.Click(form, "Start_button");
                Assert.Equal(new[] { "В поле 'координаты вводятся на ' введено 2OOO, что не может быть интерпретировано как год. Отредактируйте год на вкладке 'вырезание источника'." }, boxes.Texts);

                boxes.Texts.Clear();
                Form_access.Type(form, "coordinate_year_textBox", "2000");
                File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "TESTSRC 08 06 30" });
                Form_access.Click(form, "Start_button");
                Assert.Equal(new[] { "В файле sources.txt не найдено ни одной строки верного формата. Чтобы узнать, каким должен быть формат, нажмите на кнопку 'Как оформить список источников'" }, boxes.Texts);
            }
            // Nothing ran: neither the result tables nor the log were written.
            Assert.False(File.Exists(Path.Combine(result, "out_file.txt")));
            Assert.False(File.Exists(Path.Combine(result, "log.txt")));
        }
    }
}
