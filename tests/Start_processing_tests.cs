using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    /// <summary>
    /// The processing options of the cutting and processing regime, run from the window with the
    /// Start button on a source cut by its coordinates from sources.txt.
    /// </summary>
    public class Start_processing_tests
    {
        // The scintillations of the synthetic source (Records.Scintillations) have amplitudes flat
        // up to 0.6 Hz and falling as (0.6 / f)^2 above it.
        private const double break_Hz = 0.6;

        private static double Spectrum_shape(double Hz, double break_Hz, double power)
        {
            return Hz < break_Hz ? 1 : Math.Pow(break_Hz / Hz, power);
        }

        /// <summary>
        /// An RK16 day whose beam 8 holds at point center a Gaussian source of 80 s (sigma) and the
        /// given height, modulated by the Records.Scintillations of standard deviation m; every
        /// beam at a level of 100 with Noise.
        /// </summary>
        private static void Write_day_of_source(string way, int point_quantity, int center, double height, double m)
        {
            Random random = new Random(5);
            Func<double, double> scintillations = Records.Scintillations(random, m);
            Records.Write_RK16_day(way, Start_cutting_tests.day, point_quantity, (point, beam) =>
            {
                double sec = (point - center) * 0.1;
                double value = 100 + Records.Noise(random);
                if (beam == 8) value += height * Math.Exp(-sec * sec / (2 * 80.0 * 80.0)) * (1 + scintillations(sec));
                return value;
            });
        }

        /// <summary>
        /// One theoretical spectrum as SizeSource_from_power_spectrum reads it: the file
        /// "theta=&lt;size&gt;_n=&lt;index&gt;_velocity=&lt;km/s&gt;.txt" in a subfolder "n=&lt;index&gt;"
        /// (the angle size is sought at a fixed index) or "theta=&lt;size&gt;" (the index is sought at
        /// a fixed size); one line per point of the observed spectrum (256 over 0 to 5 Hz for
        /// RK16): the point number in the first 10 characters, then the value.
        /// </summary>
        private static void Write_theoretical_spectrum(string directory, double theta, double n, int velocity, int point_quantity, double break_Hz, double power)
        {
            Directory.CreateDirectory(directory);
            string name = string.Format(CultureInfo.InvariantCulture, "theta={0}_n={1}_velocity={2}.txt", theta, n, velocity);
            File.WriteAllLines(Path.Combine(directory, name), Enumerable.Range(1, point_quantity)
                .Select(k => k.ToString().PadRight(10) + Spectrum_shape(k * 5.0 / point_quantity, break_Hz, power).ToString("R", CultureInfo.InvariantCulture)));
        }

        // The columns of out_file.txt: the names of its header after "beam" against the words of
        // the source's line after "gen", up to the band set inscription ("general_band_set: 8-th
        // beam" for RK16, "1-th registrator, ..." for BSA-3).
        private static Dictionary<string, string> Columns(string result)
        {
            string header = File.ReadAllLines(Path.Combine(result, "out_file.txt")).Single(line => line.StartsWith("date"));
            string source_line = Assert.Single(Start_cutting_tests.Source_lines(result));
            string[] names = header.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).SkipWhile(word => word != "beam").Skip(1).ToArray();
            string[] values = source_line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .SkipWhile(word => word != "gen").Skip(1).TakeWhile(word => word != "general_band_set:" && !word.EndsWith("-th")).ToArray();
            Assert.True(names.Length == values.Length, header + "\n" + source_line);
            return names.Zip(values, (name, value) => new { name, value }).ToDictionary(pair => pair.name, pair => pair.value);
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string[] Result_file(string result, string name)
        {
            return File.ReadAllLines(Path.Combine(result, "March_2021", "normal", name));
        }

        private static void Click_start_and_expect(Form1 form, Message_boxes boxes, string result, string message)
        {
            boxes.Texts.Clear();
            Form_access.Click(form, "Start_button");
            Assert.True(boxes.Texts.SequenceEqual(new[] { message }), string.Join("\n", boxes.Texts) + "\n" + File.ReadAllText(Path.Combine(result, "log.txt")));
        }

        [Fact]
        public void Every_processing_option_of_an_RK16_source_gives_its_column_and_its_files()
        {
            string folder = Start_cutting_tests.Folder_with_RK16_sources("TESTSRC 08 06 30 30 00 00 10");
            string result = Path.Combine(folder, "result");
            // The folder of theoretical spectra as a user chose it before: the window fills the
            // list of values from its subfolders when it loads the settings.
            string theory = Path.Combine(folder, "theory");
            File.AppendAllText(Path.Combine(folder, "settings"), "way_to_theoretical_spectra_directory\t" + theory + "\n");
            // For the angle size at n=3.67 the spectra differ in their break: the source's 0.6 Hz
            // is that of theta=1. For the index at theta=1 they differ in their slope: the
            // source's f^-2 is that of n=3.67. The spectra of n=5 have 128 points.
            foreach (var (theta, velocity, spectrum_break_Hz) in new[] { (0.5, 300, 1.2), (1.0, 400, 0.6), (2.0, 500, 0.3) })
                Write_theoretical_spectrum(Path.Combine(theory, "n=3.67"), theta, 3.67, velocity, 256, spectrum_break_Hz, 2);
            foreach (var (n, power) in new[] { (3.0, 1.0), (3.67, 2.0), (4.5, 3.5) })
                Write_theoretical_spectrum(Path.Combine(theory, "theta=1"), 1, n, 400, 256, break_Hz, power);
            Write_theoretical_spectrum(Path.Combine(theory, "n=5"), 1, 5, 400, 128, break_Hz, 2);
            // The Sun of the day, "dd mm yyyy  h m s  d m s", put 29.4° from the source: the
            // velocity by the break frequency needs an elongation below 90°.
            Directory.CreateDirectory(Path.Combine(folder, "Sun"));
            File.WriteAllLines(Path.Combine(folder, "Sun", "Sun_03_2021.txt"), new[] { "05 03 2021 06 00 00 22 00 00" });
            // The source culminates at point 3459 (see Start_cutting_tests) with 20% scintillations.
            Write_day_of_source(Path.Combine(folder, "RK16", "2021", "March", "surve050.321"), 7000, 3459, 400, 0.2);

            Dictionary<string, string> size_run, turbulence_run;
            string[] size_error_log;
            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                ListBox values = Form_access.Control<ListBox>(form, "Angle_size_or_turbulence_parameter_listBox");
                Start_cutting_tests.Choose_cutting_of_one_day(form, "RK16_radioButton");
                foreach (string box in new[] { "Elongation_checkBox", "Classic_scint_index_checkBox", "Scint_index_from_partial_fragment_checkBox",
                    "Scint_index_from_power_spectrum_checkBox", "Assimetry_coefficient_checkBox", "Break_frequency_checkBox", "Velocity_by_break_frequency_checkBox",
                    "Size_and_turbulence_index_checkBox", "Angle_size_radioButton", "Velocity_from_theoretical_spectrum_checkBox",
                    "Sigma_in_left_zero_checkBox", "Sigma_in_right_zero_checkBox", "Sigma_in_center_checkBox",
                    "Writing_of_source_checkBox", "Spectr_to_file_checkBox", "Theoretical_spectrum_to_file_checkBox",
                    "Picture_of_source_checkBox", "Spectr_drowing_checkBox", "Optimal_theoretical_spectr_radioButton", "Break_freaquency_drowing_checkBox",
                    "Marking_checkBox", "Marking_spectrum_fragment_checkBox", "Averaging_in_picture_checkBox", "Classic_scint_index_in_picture_radioButton" })
                    Form_access.Check(form, box, true);
                Form_access.Type(form, "Averaging_in_picture_textBox", "1");
                Assert.Equal(new[] { "3.67", "5" }, values.Items.Cast<string>().OrderBy(item => item));
                values.SelectedItem = "3.67";
                Click_start_and_expect(form, boxes, result, "Программа успешно выполнена");
                size_run = Columns(result);

                // The index: the list now holds the values of the theta= folders.
                Form_access.Check(form, "Turbulence_index_radioButton", true);
                Assert.Equal(new[] { "1" }, values.Items.Cast<string>());
                Click_start_and_expect(form, boxes, result, "Программа успешно выполнена");
                turbulence_run = Columns(result);

                // Spectra of another length than the observed one (512 points asked) give no
                // size, and a line that says why.
                Form_access.Check(form, "Angle_size_radioButton", true);
                values.SelectedItem = "5";
                Form_access.Type(form, "Spectrum_point_quantity_textBox", "512");
                foreach (string box in new[] { "Velocity_from_theoretical_spectrum_checkBox", "Theoretical_spectrum_to_file_checkBox", "Picture_of_source_checkBox" })
                    Form_access.Check(form, box, false);
                Click_start_and_expect(form, boxes, result, "Программа выполнена, но с некоторыми данными возникли проблемы. Для более подробной информации смотрите лог.");
                size_error_log = File.ReadAllLines(Path.Combine(result, "log.txt"));
                Assert.Equal("err", Columns(result)["size"]);
            }

            Assert.Equal(new[] { "elong", "flux_ADC", "m_class", "m_3s", "m_spectr", "asmm", "break_f", "velocity_break", "size", "velocity_th",
                "sigma_in_left_zero", "sigma_in_right_zero", "sigma_in_center" }, size_run.Keys);
            Assert.All(size_run.Values, value => Assert.False(double.IsNaN(Number(value)) || double.IsInfinity(Number(value)), value));
            Assert.Equal("29", size_run["elong"]);
            // 60 s about the top of a Gaussian of 400 with an 80 s sigma average to about 390.
            Assert.InRange(Number(size_run["flux_ADC"]), 375, 395);
            Assert.InRange(Number(size_run["m_class"]), 0.18, 0.22);
            Assert.InRange(Number(size_run["break_f"]), 0.5, 0.75);
            Assert.Equal("1.00", size_run["size"]);
            Assert.Equal("400", size_run["velocity_th"]);
            Assert.Equal("3.67", turbulence_run["turb"]);
            Assert.Equal(size_run.Values.Where((value, i) => i != 8), turbulence_run.Values.Where((value, i) => i != 8));
            Assert.Contains(size_error_log, line => line.Contains("128 точек, в то время как в наблюдательном спектре источника 512 точек."));
            Assert.Equal(0, new FileInfo(Path.Combine(result, "error_file.txt")).Length);

            // The source: its passport, then the cut signal one value per line.
            string[] signal = Result_file(result, "TESTSRC___05_03_2021_signal.txt");
            Assert.Equal("The source_workpiece: TESTSRC (B0803+301)", signal[0]);
            Assert.Equal("The culmination point number in the observation file: 3459", signal[3]);
            Assert.StartsWith("So the flux density (ADC): " + size_run["flux_ADC"].Substring(0, 5), signal[11]);
            Assert.True(signal.Skip(22).All(line => double.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out _)));
            // The spectrum of the last run: "Hz<tab>value" for the 512 points up to 5 Hz.
            string[][] spectrum = Result_file(result, "TESTSRC___05_03_2021_spectrum.txt").Select(line => line.Split('\t')).ToArray();
            Assert.Equal(512, spectrum.Length);
            Assert.Equal(new[] { 5.0 / 512, 5.0 }, new[] { Number(spectrum[0][0]), Number(spectrum[511][0]) });
            // The theoretical spectrum chosen for the source: "point<tab>value".
            Assert.Equal(File.ReadAllLines(Path.Combine(theory, "n=3.67", "theta=1_n=3.67_velocity=400.txt")).Select(line => line.Substring(0, 10).Trim() + "\t" + Number(line.Substring(10))),
                Result_file(result, "TESTSRC___05_03_2021theoretical_spectrum.txt"));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(Path.Combine(result, "March_2021", "normal", "TESTSRC___05_03_2021.jpg")).Take(2));
        }

        [Fact]
        public void Convolution_finds_the_source_off_its_computed_culmination_and_the_median_filter_smooths_it()
        {
            string folder = Start_cutting_tests.Folder_with_RK16_sources("TESTSRC 08 12 00 30 00 00");
            string result = Path.Combine(folder, "result");
            // The convolution first cuts 2.5 source lengths (6130 points each side) about the
            // culmination computed from the coordinates; the source lies 10 s after it.
            Form1.Astrometry.Apparent_culmination_moment_from_coordinates(0.1, 8 * 3600 + 12 * 60, 2000, 2021, 30 * 3600, 8 * 3600,
                out int culmination, out double a_true, out double a_apparent, out double d_year);
            Write_day_of_source(Path.Combine(folder, "RK16", "2021", "March", "surve050.321"), culmination + 6500, culmination + 100, 400, 0.2);

            var runs = new List<(int culmination, double m_class)>();
            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Start_cutting_tests.Choose_cutting_of_one_day(form, "RK16_radioButton");
                Form_access.Check(form, "Classic_scint_index_checkBox", true);
                Form_access.Check(form, "Writing_of_source_checkBox", true);
                // 2 none, 0 by the scintillations, 1 by the initial signal; the median filter of 1.5 s.
                foreach (var (regime, median) in new[] { (2, false), (2, true), (0, false), (1, true) })
                {
                    Form_access.Control<ListBox>(form, "Svertka_regime_listBox").SelectedIndex = regime;
                    Form_access.Check(form, "median_filter_checkBox", median);
                    Click_start_and_expect(form, boxes, result, "Программа успешно выполнена");
                    string[] signal = Result_file(result, "TESTSRC___05_03_2021_signal.txt");
                    runs.Add((int.Parse(signal[3].Split(' ').Last()), Number(Columns(result)["m_class"])));
                }
            }
            Assert.Equal(culmination, runs[0].culmination);
            Assert.Equal(culmination, runs[1].culmination);
            Assert.InRange(runs[2].culmination, culmination + 85, culmination + 115);
            Assert.InRange(runs[3].culmination, culmination + 85, culmination + 115);
            // The 1.5 s median takes off the fast part of the scintillations.
            Assert.InRange(runs[0].m_class, 0.17, 0.22);
            Assert.InRange(runs[1].m_class, 0.05, runs[0].m_class - 0.03);
            Assert.InRange(runs[2].m_class, 0.18, 0.22);

            // A signal falling all along: the convolution peaks where the search begins (half
            // the 20 point search region), and its centre lies half the pattern (10) further on.
            Assert.Equal(20, Form1.Data_processing.Svertka(Enumerable.Range(0, 200).Select(i => 200.0 - i).ToArray(), 20, 21, out bool convolved, out string mistake));
            Assert.True(convolved, mistake);
        }

        [Fact]
        public void Flux_of_long_data_averages_its_zeros_and_top_over_the_points_it_reads()
        {
            // Long data, 0.0124928 s a point: 30 s at a zero is 2401 points. A level of 100 and a
            // flat source of 50 between points 6000 and 14000; zeros at 4000 and 16000.
            double[] record = Enumerable.Range(0, 20000).Select(i => Math.Abs(i - 10000) < 4000 ? 150.0 : 100.0).ToArray();
            Form1.Scintillating_source source = new Form1.Scintillating_source(record, 4000, 16000, 10000, null, null, 0.0124928, Form1.Source.Svertka_regime.none, false);
            source.Count_flux_ADC_and_sigma(Form1.Source.General_or_add_band_set.general_band_set, out bool counted, out List<string> log);
            Assert.True(counted, string.Join("\n", log));
            Assert.Equal(50, source.Flux_ADC_in_general_band_set.Value, 9);
        }

        [Fact]
        public void Short_data_spectrum_follows_point_quantity_and_cut_until_the_cut_is_unticked_and_a_size_without_theoretical_spectra_is_err()
        {
            // No folder of theoretical spectra was chosen: the list of values is empty.
            Settings.way_to_theoretical_spectra_directory = "";
            string folder = Start_cutting_tests.Folder_with_short_data_source(out _);
            string result = Path.Combine(folder, "result");

            var spectra = new List<double[]>();
            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Start_cutting_tests.Choose_cutting_of_one_day(form, "Short_data_radiobutton");
                Form_access.Check(form, "Spectr_to_file_checkBox", true);
                Form_access.Check(form, "Size_and_turbulence_index_checkBox", true);
                Form_access.Check(form, "Angle_size_radioButton", true);
                Form_access.Type(form, "Spectrum_point_quantity_textBox", "512");
                Form_access.Type(form, "Hz_textBox", "4.95");
                // The picture drawn after the size failed leaves the failure in the log.
                Form_access.Check(form, "Picture_of_source_checkBox", true);
                foreach (bool cut in new[] { true, false })
                {
                    Form_access.Check(form, "Spectrum_cut_checkBox", cut);
                    boxes.Texts.Clear();
                    Form_access.Click(form, "Start_button");
                    Assert.Equal(new[] { "Выберите папку с теоретическими спектрами!", "Программа выполнена, но с некоторыми данными возникли проблемы. Для более подробной информации смотрите лог." }, boxes.Texts);
                    Assert.Equal("err", Columns(result)["size"]);
                    spectra.Add(Result_file(result, "TESTSRC___05_03_2021_spectrum.txt").Select(line => Number(line.Split('\t')[0])).ToArray());
                }
            }
            // Points of 4.95 / 512 Hz up to 4.95 Hz; without the cut 512 points up to the full
            // 1 / (2 * 0.0999424 s) = 5.003 Hz.
            Assert.Equal(4.95 / 512, spectra[0][0], 9);
            Assert.InRange(spectra[0].Last(), 4.85, 4.95);
            Assert.Equal(512, spectra[1].Length);
            Assert.Equal(1 / (2 * 0.0999424), spectra[1].Last(), 9);
        }
    }
}
