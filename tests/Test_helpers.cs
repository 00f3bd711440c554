using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    /// <summary>
    /// A new temporary working folder, made current as the program's start folder: Setting_load reads
    /// "settings" from the current directory, and the other input files come from
    /// Settings.way_to_exe_file_directory.
    /// </summary>
    internal static class Working_folder
    {
        internal static string Create(string settings_text)
        {
            string folder = Path.Combine(Path.GetTempPath(), "bsa_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "settings"), settings_text);
            Directory.SetCurrentDirectory(folder);
            Settings.way_to_exe_file_directory = folder;
            Settings.settings_file_name = folder + "\\settings";
            return folder;
        }
    }

    /// <summary>
    /// The window's controls and handlers are private, as the designer makes them: the tests reach
    /// them by name, the way a user reaches them by sight.
    /// </summary>
    internal static class Form_access
    {
        internal static T Control<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(form);
        }

        internal static void Click(Form1 form, string button_name)
        {
            Control<Button>(form, button_name).PerformClick();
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
            ButtonBase control = Control<ButtonBase>(form, name);
            if (control is CheckBox box) box.Checked = value;
            else ((RadioButton)control).Checked = value;
        }

        internal static void Type(Form1 form, string name, string text)
        {
            Control<TextBox>(form, name).Text = text;
        }

        // The dates of the observations typed on the cutting tab, which the chosen date mode takes.
        internal static void Type_dates(Form1 form, DateTime first, DateTime last)
        {
            Check(form, "File_selector_by_date_from_form_radioButton", true);
            Type(form, "begin_day_textBox", first.Day.ToString("d2"));
            Type(form, "begin_month_textBox", first.Month.ToString("d2"));
            Type(form, "begin_year_textBox", first.Year.ToString());
            Type(form, "end_day_textBox", last.Day.ToString("d2"));
            Type(form, "end_month_textBox", last.Month.ToString("d2"));
            Type(form, "end_year_textBox", last.Year.ToString());
        }

        // The window for RK16 records: no step search, no calibration, no elongation or velocity
        // (they need the Sun files), spectra of 256 points, results in result_folder.
        internal static Form1 Shown_form_for_RK16(string result_folder)
        {
            Form1 form = Shown_form();
            Check(form, "RK16_radioButton", true);
            Check(form, "None_rectangle_search_radioButton", true);
            Check(form, "Calibration_no_radioButton", true);
            Check(form, "Elongation_checkBox", false);
            Check(form, "Velocity_by_break_frequency_checkBox", false);
            Type(form, "Spectrum_point_quantity_textBox", "256");
            Settings.way_to_result_directory = result_folder;
            return form;
        }

        // The processing options of the cutting tab: all of them cleared but the given one, which
        // is ticked.
        internal static void Only_processing_option(Form1 form, string ticked)
        {
            foreach (string box in new[] { "Elongation_checkBox", "Velocity_by_break_frequency_checkBox", "Flux_checkBox", "Classic_scint_index_checkBox",
                "Scint_index_from_partial_fragment_checkBox", "Scint_index_from_power_spectrum_checkBox", "Assimetry_coefficient_checkBox",
                "Break_frequency_checkBox", "Size_and_turbulence_index_checkBox", "Writing_of_source_checkBox", "Spectr_to_file_checkBox",
                "Theoretical_spectrum_to_file_checkBox", "Picture_of_source_checkBox", "Sigma_in_left_zero_checkBox",
                "Sigma_in_right_zero_checkBox", "Sigma_in_center_checkBox" })
                Check(form, box, box == ticked);
        }
    }

    /// <summary>
    /// Small synthetic input files of the program: beam declination tables and observation
    /// records of RK16 days and BSA-3 short-data hours.
    /// </summary>
    internal static class Records
    {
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

        // Scintillations of standard deviation m as a function of time in seconds: harmonics
        // every 0.01 Hz up to 3 Hz with phases drawn from random, of one amplitude up to 0.6 Hz
        // and falling as f^-2 above it.
        internal static Func<double, double> Scintillations(Random random, double m)
        {
            double[] amplitudes = Enumerable.Range(1, 300).Select(k => k <= 60 ? 1 : 3600.0 / (k * k)).ToArray();
            double[] phases = amplitudes.Select(a => 2 * Math.PI * random.NextDouble()).ToArray();
            double norm = m / Math.Sqrt(amplitudes.Sum(a => a * a) / 2);
            return sec =>
            {
                double sum = 0;
                for (int k = 0; k < amplitudes.Length; k++) sum += amplitudes[k] * Math.Cos(2 * Math.PI * 0.01 * (k + 1) * sec + phases[k]);
                return norm * sum;
            };
        }

        // The BSA-2 beam table ideal_beam_declinations_BSA2.txt, "beam) degrees minutes seconds":
        // beam 1 at first_degrees, every next one step_degrees on (by default beam n at 54 - 3n
        // degrees, so beam 8 at 30 degrees).
        internal static void Write_RK16_beam_declinations(string folder, int first_degrees = 51, int step_degrees = -3)
        {
            File.WriteAllLines(Path.Combine(folder, "ideal_beam_declinations_BSA2.txt"),
                Enumerable.Range(1, Form1.BSA_parameters.beam_quantity_RK16).Select(beam => string.Concat(beam, ") ", first_degrees + step_degrees * (beam - 1), " 0 0")));
        }

        // BSA-3 beam g = ((registrator-1)*6 + modul-1)*8 + beam-1 has its centre at -5 degrees +
        // 1620" g, band k 36" k above it. With last_beam_by_first the last beam (registrator 2,
        // modul 6, beam 8) lies 0.5" above beam 0 instead, so its bands nearly coincide with those
        // of registrator 1, modul 1, beam 1.
        internal static double BSA3_band_declination_sec(int registrator, int modul, int beam, int band, bool last_beam_by_first = false)
        {
            int g = ((registrator - 1) * 6 + modul - 1) * 8 + beam - 1;
            double base_sec = last_beam_by_first && g == 95 ? -18000 + 0.5 : -18000 + 1620.0 * g;
            return base_sec + 36.0 * band;
        }

        // The BSA-3 table declination_short_data as Reading_of_beam_declinations_BSA3 reads it:
        // "Registrator N", "modul N", "beam N" headers and "band NN: degrees" lines for all
        // 2 x 6 x 8 beams of 6 bands, but for the band named by the skip_ numbers.
        internal static string BSA3_table(bool last_beam_by_first = false, int skip_registrator = 0, int skip_modul = 0, int skip_beam = 0, int skip_band = 0)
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
                        for (int k = 1; k <= 6; k++)
                        {
                            if (r == skip_registrator && m == skip_modul && b == skip_beam && k == skip_band) continue;
                            text.AppendLine("band " + k.ToString("d2") + ": " + (BSA3_band_declination_sec(r, m, b, k, last_beam_by_first) / 3600).ToString("0.0000000000", CultureInfo.InvariantCulture));
                        }
                    }
                }
            }
            return text.ToString();
        }

        internal static void Write_BSA3_table(string folder, bool last_beam_by_first = false)
        {
            File.WriteAllText(Path.Combine(folder, "declination_short_data"), BSA3_table(last_beam_by_first));
        }

        // A new working folder whose BSA-3 table is read for short data as the program reads it
        // at start.
        internal static string Folder_with_BSA3_table(bool last_beam_by_first = false)
        {
            string folder = Working_folder.Create("");
            Write_BSA3_table(folder, last_beam_by_first);
            Form1.BSA_parameters.choosed_data_type = Form1.BSA_parameters.Date_type.short_data;
            Form1.BSA_parameters.Reading_of_beam_declinations_BSA3(out bool read, out string mistake);
            Assert.True(read, mistake);
            return folder;
        }

        /// <summary>
        /// An RK16 day file as Current_day reads it: a header whose line with "survey" is followed
        /// 5 lines later by the date "dd mm yy" and 6 lines later by the sidereal start "hh mm ss"
        /// (8h), 14 header lines in all; then one line per 0.1 s point from 1: the point number
        /// and the values of beams 1 to 16, value(point, beam) asked in that order.
        /// </summary>
        internal static void Write_RK16_day(string way, DateTime date, int point_quantity, Func<int, int, double> value, string format = "F2")
        {
            StringBuilder text = new StringBuilder();
            text.Append("survey RK16\n").Append("\n\n\n\n").Append(date.ToString("dd MM yy")).Append("\n").Append("08 00 00\n").Append("\n\n\n\n\n\n\n");
            for (int point = 1; point <= point_quantity; point++)
            {
                text.Append(point);
                for (int beam = 1; beam <= 16; beam++) text.Append(' ').Append(value(point, beam).ToString(format, CultureInfo.InvariantCulture));
                text.Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(way));
            File.WriteAllText(way, text.ToString());
        }

        // An RK16 day of the cutting tests: every beam at a level of 100 with Noise, and the
        // Scintillating_source in source_beam.
        internal static void Write_RK16_source_day(string way, DateTime date, int point_quantity, int source_beam, int source_center, double height)
        {
            Random random = new Random(16);
            Write_RK16_day(way, date, point_quantity, (point, beam) =>
                100 + Noise(random) + (beam == source_beam ? Scintillating_source(point, source_center, 0.1, height) : 0));
        }

        private static readonly string[] band_widths_MHz = { "0.4150390625", "0.4150390625", "0.4150390625", "0.4150390625", "0.4150390625", "0.4248046875" };
        private static readonly string[] band_frequencies_MHz = { "109.20751953125", "109.62255859375", "110.03759765625", "110.45263671875", "110.86767578125", "111.28759765625" };

        /// <summary>
        /// A BSA-3 short-data hourly file as Current_hour reads it: 13 ASCII header lines (the
        /// first "numpar 13" counts them), then for each 0.0999424 s point from 0 the float32
        /// values of module 1, beams 1 to 8, bands 1 to band_quantity + 1 (the bands and their
        /// sum). Every band of a beam carries value(point, beam), times band_share(band) where it
        /// is given, on a level of 100 with Noise drawn from noise where it is given.
        /// </summary>
        internal static void Write_short_data_hour(string way, DateTime begin, int point_quantity, Func<int, int, double> value, Random noise = null, int band_quantity = 6, Func<int, double> band_share = null)
        {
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
                "nbands      " + band_quantity,
                "wbands      " + string.Join(" ", band_widths_MHz.Take(band_quantity)),
                "fbands      " + string.Join(" ", band_frequencies_MHz.Take(band_quantity)),
            };
            Directory.CreateDirectory(Path.GetDirectoryName(way));
            using (BinaryWriter writer = new BinaryWriter(File.Create(way)))
            {
                writer.Write(Encoding.ASCII.GetBytes(string.Join("\n", header) + "\n"));
                for (int point = 0; point < point_quantity; point++)
                    for (int beam = 1; beam <= 8; beam++)
                    {
                        double beam_value = value(point, beam);
                        for (int band = 1; band <= band_quantity + 1; band++)
                        {
                            double band_value = band_share == null ? beam_value : beam_value * band_share(band);
                            writer.Write((float)(noise == null ? band_value : 100 + Noise(noise) + band_value));
                        }
                    }
            }
        }

        // A short-data hour of the cutting tests: the Scintillating_source (its centre counted
        // from point 1) in beam 1 and at 0.4 of its height in beam 2, with Noise in every beam.
        internal static void Write_source_hour(string way, DateTime begin, int point_quantity, int source_center, double height)
        {
            Func<int, double> source = point => Scintillating_source(point + 1, source_center, 0.0999424, height);
            Write_short_data_hour(way, begin, point_quantity, (point, beam) => beam == 1 ? source(point) : beam == 2 ? 0.4 * source(point) : 0, new Random(3));
        }

        // A short-data hour with no noise: every channel is 0 except during the 5 s (50 point)
        // steps of the given height (times band_share of the band) centred at step_centers, as
        // the noise generator switches on; in all beams, or in only_beam alone.
        internal static void Write_step_hour(string way, DateTime begin, int point_quantity, float height, int[] step_centers, int band_quantity = 6, int only_beam = 0, Func<int, double> band_share = null)
        {
            Write_short_data_hour(way, begin, point_quantity, (point, beam) =>
                (only_beam == 0 || beam == only_beam) && step_centers.Any(center => point >= center - 25 && point < center + 25) ? height : 0, null, band_quantity, band_share);
        }
    }

    /// <summary>
    /// Answers every message box that opens while it lives, as a user pressing OK, and keeps their
    /// texts.
    /// </summary>
    internal sealed class Message_boxes : IDisposable
    {
        internal readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };

        internal Message_boxes()
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name != "MessageBoxForm") continue;
                    Texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
