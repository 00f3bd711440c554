using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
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

        // BSA-2 beam declinations, "beam) degrees minutes seconds": beam n at 54 - 3n degrees, so
        // beam 8 at 30 degrees.
        internal static void Write_RK16_beam_declinations(string folder)
        {
            File.WriteAllLines(Path.Combine(folder, "ideal_beam_declinations_BSA2.txt"),
                Enumerable.Range(1, Form1.BSA_parameters.beam_quantity_RK16).Select(beam => string.Concat(beam, ") ", 54 - 3 * beam, " 0 0")));
        }

        internal static Form1 Shown_form()
        {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        // Ticks or clears a check box, or chooses a radio button.
        internal static void Check(Form1 form, string name, bool value)
        {
            ButtonBase control = Form_access.Control<ButtonBase>(form, name);
            if (control is CheckBox box) box.Checked = value;
            else ((RadioButton)control).Checked = value;
        }

        internal static void Type(Form1 form, string name, string text)
        {
            Form_access.Control<TextBox>(form, name).Text = text;
        }

        // The choices of the cutting tab: cutting by alpha and delta from sources.txt with names,
        // coordinates for 2000, records by the path template for one day typed on the form, no
        // convolution, no elongation (no Sun files), no calibration, only the flux counted.
        internal static void Choose_cutting_of_one_day(Form1 form, string data_type_button)
        {
            Check(form, data_type_button, true);
            Check(form, "Cutting_and_processing_sourse_radioButton", true);
            Check(form, "cutting_from_alpha_and_delta_radioButton", true);
            Check(form, "source_name_checkBox", true);
            Type(form, "coordinate_year_textBox", "2000");
            Check(form, "Standart_way_radioButton", true);
            Check(form, "File_selector_by_date_from_form_radioButton", true);
            Type(form, "begin_day_textBox", "05");
            Type(form, "begin_month_textBox", "03");
            Type(form, "begin_year_textBox", "2021");
            Type(form, "end_day_textBox", "05");
            Type(form, "end_month_textBox", "03");
            Type(form, "end_year_textBox", "2021");
            Form_access.Control<ListBox>(form, "Band_number_listBox").SelectedIndex = 0;
            Form_access.Control<ListBox>(form, "Svertka_regime_listBox").SelectedIndex = 2;
            Check(form, "Never_add_beam_cutting_radioButton", true);
            Check(form, "None_rectangle_search_radioButton", true);
            Check(form, "Calibration_no_radioButton", true);
            Check(form, "median_filter_checkBox", false);
            Check(form, "Spectrum_cut_checkBox", false);
            Type(form, "Spectrum_point_quantity_textBox", "256");
            foreach (string box in new[] { "Elongation_checkBox", "Velocity_by_break_frequency_checkBox", "Classic_scint_index_checkBox",
                "Scint_index_from_partial_fragment_checkBox", "Scint_index_from_power_spectrum_checkBox", "Assimetry_coefficient_checkBox",
                "Break_frequency_checkBox", "Size_and_turbulence_index_checkBox", "Writing_of_source_checkBox", "Spectr_to_file_checkBox",
                "Theoretical_spectrum_to_file_checkBox", "Picture_of_source_checkBox", "Sigma_in_left_zero_checkBox",
                "Sigma_in_right_zero_checkBox", "Sigma_in_center_checkBox" })
                Check(form, box, false);
            Check(form, "Flux_checkBox", true);
        }

        // Deterministic noise of about ±1 around the level.
        internal static double Noise(Random random)
        {
            return random.NextDouble() * 2 - 1;
        }

        // A Gaussian source of the given height and a 60 s width (sigma) at point center, which
        // scintillates: 196 sines of 0.5 from 0.05 to 2 Hz, scaled by the source's share of its
        // top, give the flat power spectrum up to 2 Hz that the spectrum count needs.
        internal static double Scintillating_source(int point, int center, double sec_in_one_point, double height)
        {
            double sec = (point - center) * sec_in_one_point;
            double share = Math.Exp(-sec * sec / (2 * 60.0 * 60.0));
            Random phases = new Random(3);
            double scintillations = 0;
            for (int i = 0; i < 196; i++) scintillations += 0.5 * Math.Sin(2 * Math.PI * (0.05 + 0.01 * i) * sec + 2 * Math.PI * phases.NextDouble());
            return share * (height + scintillations);
        }

        // The lines of out_file.txt after its column header "date ...".
        internal static string[] Source_lines(string result)
        {
            string[] lines = File.ReadAllLines(Path.Combine(result, "out_file.txt"));
            return lines.SkipWhile(line => !line.StartsWith("date")).Skip(1).ToArray();
        }

        // The flux column follows the beam column, "gen" or "add".
        internal static double Flux_in(string source_line)
        {
            string[] words = source_line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int beam_column = Array.FindIndex(words, word => word == "gen" || word == "add");
            return double.Parse(words[beam_column + 1], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An RK16 day file as Current_day reads it: a header whose line with "survey" is followed
        /// 5 lines later by the date "dd mm yy" and 6 lines later by the sidereal start "hh mm ss",
        /// 14 header lines in all; then one line per 0.1 s point: the point number and 16 beams.
        /// </summary>
        internal static void Write_RK16_day(string way, int point_quantity, int source_beam, int source_center, double height)
        {
            Random random = new Random(16);
            StringBuilder text = new StringBuilder();
            text.Append("survey RK16\n").Append("\n\n\n\n").Append(day.ToString("dd MM yy")).Append("\n").Append("08 00 00\n").Append("\n\n\n\n\n\n\n");
            for (int point = 1; point <= point_quantity; point++)
            {
                text.Append(point);
                for (int beam = 1; beam <= 16; beam++)
                {
                    double value = 100 + Noise(random);
                    if (beam == source_beam) value += Scintillating_source(point, source_center, 0.1, height);
                    text.Append(' ').Append(value.ToString("F2", CultureInfo.InvariantCulture));
                }
                text.Append('\n');
            }
            File.WriteAllText(way, text.ToString());
        }

        [Fact]
        public void RK16_day_by_the_path_template_gives_the_source_line_and_its_picture()
        {
            string folder = Folder_with_settings("RK16\\*year\\*month");
            string result = Path.Combine(folder, "result");
            Write_RK16_beam_declinations(folder);
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "TESTSRC 08 06 30 30 00 00 10" });
            // With the day starting at 8h sidereal, 8h06m30s (2000) culminates in 2021 at point
            // 3459; the source (4904 points at 30 degrees) and its 60 s reserves fit in 7000 points.
            Directory.CreateDirectory(Path.Combine(folder, "RK16", "2021", "March"));
            Write_RK16_day(Path.Combine(folder, "RK16", "2021", "March", "surve050.321"), 7000, 8, 3459, 50);

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Shown_form())
            {
                Choose_cutting_of_one_day(form, "RK16_radioButton");
                Check(form, "Picture_of_source_checkBox", true);
                Check(form, "Spectr_drowing_checkBox", true);
                Check(form, "Marking_checkBox", true);
                Check(form, "None_theoretical_spectr_radioButton", true);
                Check(form, "Picture_height_from_signal_radioButton", true);
                Form_access.Click(form, "Start_button");
                Assert.True(boxes.Texts.SequenceEqual(new[] { "Программа успешно выполнена" }), string.Join("\n", boxes.Texts) + "\n" + File.ReadAllText(Path.Combine(result, "log.txt")));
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
        }

        // BSA-3 table of declination_short_data: "Registrator N", "modul N", "beam N" headers and
        // "band NN: degrees" lines for all 2 x 6 x 8 beams of 6 bands. Beam g = ((registrator-1)*6 +
        // modul-1)*8 + beam-1 has its centre at -5 degrees + 1620" g, band k 36" k above it.
        internal static string BSA3_table()
        {
            StringBuilder text = new StringBuilder();
            for (int r = 1; r <= 2; r++)
            {
                text.AppendLine("Registrator " + r);
                for (int m = 1; m <= 6; m++)
                {
                    text.AppendLine("modul " + m);
                    for (int b = 1; b <= 8; b++)
                    {
                        text.AppendLine("beam " + b);
                        int g = ((r - 1) * 6 + m - 1) * 8 + b - 1;
                        for (int k = 1; k <= 6; k++)
                            text.AppendLine("band " + k.ToString("d2") + ": " + ((-18000 + 1620.0 * g + 36.0 * k) / 3600).ToString("0.0000000000", CultureInfo.InvariantCulture));
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// A BSA-3 short-data hourly file as Current_hour reads it: 13 ASCII header lines (the
        /// first "numpar 13" counts them), then for each 0.0999424 s point the float32 values of
        /// module 1, beams 1 to 8, bands 1 to 7 (6 bands and their sum). The source is in every
        /// band of beam 1, and at 0.4 of its height in beam 2.
        /// </summary>
        internal static void Write_short_data_hour(string way, DateTime begin, int point_quantity, int source_center, double height)
        {
            const double sec_in_one_point = 0.0999424;
            DateTime end = begin.AddSeconds(Math.Round(point_quantity * sec_in_one_point));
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
                "nbands      6",
                "wbands      0.4150390625 0.4150390625 0.4150390625 0.4150390625 0.4150390625 0.4248046875",
                "fbands      109.20751953125 109.62255859375 110.03759765625 110.45263671875 110.86767578125 111.28759765625",
            };
            Random random = new Random(3);
            using (BinaryWriter writer = new BinaryWriter(File.Create(way)))
            {
                writer.Write(Encoding.ASCII.GetBytes(string.Join("\n", header) + "\n"));
                for (int point = 1; point <= point_quantity; point++)
                {
                    double source = Scintillating_source(point, source_center, sec_in_one_point, height);
                    for (int beam = 1; beam <= 8; beam++)
                        for (int band = 1; band <= 7; band++)
                            writer.Write((float)(100 + Noise(random) + (beam == 1 ? source : beam == 2 ? 0.4 * source : 0)));
                }
            }
        }

        [Fact]
        public void Short_data_hour_by_the_path_template_gives_the_lines_of_the_source_and_its_additional_beam()
        {
            string folder = Folder_with_settings("BSA3\\*year\\*month");
            string result = Path.Combine(folder, "result");
            File.WriteAllText(Path.Combine(folder, "declination_short_data"), BSA3_table());
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "TESTSRC 23 30 00 -05 04 30" });
            // 23h30m -5d04m30s (2000) lies in 2021 3" from band 4 of registrator 1, modul 1, beam 1
            // and culminates on 5 March 2021 at 14:06:03 MSK: point 3636 of the file of hour 15,
            // which begins at 14:00:00. The source (4268 points) and its 60 s reserves fit in 6500.
            // The additional beam is the nearest other beam, beam 2 of the same modul.
            Directory.CreateDirectory(Path.Combine(folder, "BSA3", "2021", "March"));
            Write_short_data_hour(Path.Combine(folder, "BSA3", "2021", "March", "050321_15_N1_00.pnt"), day.AddHours(14), 6500, 3636, 50);

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Shown_form())
            {
                Choose_cutting_of_one_day(form, "Short_data_radiobutton");
                Check(form, "Always_add_beam_cutting_radioButton", true);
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
            Assert.DoesNotContain(lines, line => line.Contains("error"));
        }

        [Fact]
        public void A_date_range_ending_before_it_begins_or_an_unreadable_coordinate_year_stops_Start_with_its_message()
        {
            string folder = Folder_with_settings("RK16\\*year\\*month");
            string result = Path.Combine(folder, "result");
            Write_RK16_beam_declinations(folder);
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "TESTSRC 08 06 30 30 00 00 10" });

            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Shown_form())
            {
                Choose_cutting_of_one_day(form, "RK16_radioButton");
                Type(form, "end_day_textBox", "04");
                Form_access.Click(form, "Start_button");
                Assert.Equal(new[] { "Наблюдения не могут закончиться раньше, чем они начались. Отредактируйте даты наблюдений на вкладке 'Вырезание источника'" }, boxes.Texts);

                boxes.Texts.Clear();
                Type(form, "end_day_textBox", "05");
                Type(form, "coordinate_year_textBox", "2OOO");
                Form_access.Click(form, "Start_button");
                Assert.Equal(new[] { "В поле 'координаты вводятся на ' введено 2OOO, что не может быть интерпретировано как год. Отредактируйте год на вкладке 'вырезание источника'." }, boxes.Texts);
            }
            // Nothing ran: neither the result tables nor the log were written.
            Assert.False(File.Exists(Path.Combine(result, "out_file.txt")));
            Assert.False(File.Exists(Path.Combine(result, "log.txt")));
        }
    }
}
