using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Start_CME_and_others_tests
    {
        private static Form1 Shown_form_for_RK16(string result_folder)
        {
            Form1 form = Form_access.Shown_form_for_RK16(result_folder);
            Form_access.Check(form, "source_name_checkBox", true);
            Form_access.Check(form, "cutting_from_alpha_and_delta_radioButton", true);
            return form;
        }

        // The window for the CME tracing of RK16 days by the path template folder\data\*year\*month
        // from first to last: the classic index, without convolution or median filter.
        private static Form1 Shown_form_for_CME_tracing(string folder, string result, DateTime first, DateTime last)
        {
            Form1 form = Shown_form_for_RK16(result);
            Settings.standart_way = folder + "\\data\\*year\\*month";
            Form_access.Check(form, "CME_tracing_radioButton", true);
            Form_access.Check(form, "Standart_way_radioButton", true);
            Form_access.Type(form, "coordinate_year_textBox", "2000");
            Form_access.Type_dates(form, first, last);
            Form_access.Check(form, "Paraneter_count_checkBox", true);
            Form_access.Check(form, "median_filter_checkBox", false);
            Form_access.Only_processing_option(form, "Classic_scint_index_checkBox");
            Form_access.Control<ListBox>(form, "Svertka_regime_listBox").SelectedIndex = 2;
            return form;
        }

        private static List<string> Click_start(Form1 form)
        {
            List<string> texts;
            using (Message_boxes boxes = new Message_boxes())
            {
                Form_access.Click(form, "Start_button");
                texts = boxes.Texts;
            }
            form.Close();
            return texts;
        }

        // Beam 8 lies at 30°: the source S1 below culminates in it.
        private const double source_a_sec = 8 * 3600 + 12 * 60, source_d_sec = 30 * 3600;
        private const int begin_star_time_sec = 8 * 3600;

        // An RK16 day (Records.Write_RK16_day) whose beam 8 holds S1 scintillating with index m
        // (Records.Scintillations); all beams have a level of 100 and a little receiver noise.
        private static void Write_day_of_S1(string way, DateTime date, double m, int seed)
        {
            Form1.Astrometry.Apparent_culmination_moment_from_coordinates(0.1, source_a_sec, 2000, date.Year, source_d_sec, begin_star_time_sec,
                out int culmination, out double a_true, out double a_apparent, out double d_year);
            Random random = new Random(seed);
            Func<double, double> scintillations = Records.Scintillations(random, m);
            Records.Write_RK16_day(way, date, culmination + 7000, (point, beam) =>
            {
                double value = 100 + 0.5 * (random.NextDouble() + random.NextDouble() + random.NextDouble() - 1.5);
                if (beam == 8) value += 400 * Math.Exp(-Math.Pow((point - culmination) / 1000.0, 2)) * (1 + scintillations(point * 0.1));
                return value;
            });
        }

        private static string[] Source_words(string day_file)
        {
            return File.ReadAllLines(day_file).Single(line => line.StartsWith("S1\t")).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static double Index_after_gen(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return double.Parse(words[Array.IndexOf(words, "gen") + 1], CultureInfo.InvariantCulture);
        }

        [Fact]
        public void CME_tracing_compares_the_scintillation_index_with_the_day_before()
        {
            string folder = Working_folder.Create("");
            string result = Path.Combine(folder, "result");
            Records.Write_RK16_beam_declinations(folder);
            DateTime first = new DateTime(2012, 3, 14), second = first.AddDays(1);
            // Sun: "Sun_MM_YYYY.txt", lines "day month year  a_h a_m a_s  d_deg d_m d_s".
            Directory.CreateDirectory(Path.Combine(folder, "Sun"));
            File.WriteAllLines(Path.Combine(folder, "Sun", "Sun_03_2012.txt"), new[] { "14 03 2012 23 35 30 -2 33 00", "15 03 2012 23 39 10 -2 09 20" });
            Directory.CreateDirectory(Path.Combine(folder, "sources_for_CME_tracing"));
            File.WriteAllLines(Path.Combine(folder, "sources_for_CME_tracing", "sources_03_2012.txt"), new[] { "S1 08 12 00 30 00 00" });
            Write_day_of_S1(Path.Combine(folder, "data", "2012", "March", "surve140.312"), first, 0.1, 7);
            Write_day_of_S1(Path.Combine(folder, "data", "2012", "March", "surve150.312"), second, 0.2, 7);

            Form1 form = Shown_form_for_CME_tracing(folder, result, first, second);
            Assert.Equal("Программа успешно выполнена", Click_start(form).Last());

            // Per day: "dd mm yy.txt" in "<month> <year>" of the result folder, one line per source with
            // the coordinates of the year, the elongation and the ratios and differences of the indexes
            // (spectrum, 3 s, classic) to the day before; the first day has no day before.
            string month_folder = Path.Combine(result, "March 2012");
            string[] first_words = Source_words(Path.Combine(month_folder, "14 03 12.txt"));
            Assert.Equal(new[] { "S1", "08", "12", "44", "29", "57", "48" }, first_words.Take(7));
            Assert.Equal(Enumerable.Repeat("-", 6), first_words.Skip(8));
            string[] words = Source_words(Path.Combine(month_folder, "15 03 12.txt"));
            Assert.Equal(first_words.Take(7), words.Take(7));
            // The Sun at 23h37m, -2°21' against the source at 8h13m, +30°: about 124°.
            Assert.InRange(int.Parse(words[7]), 122, 126);
            Assert.Equal(new[] { "-", "-", "-", "-" }, new[] { words[8], words[9], words[11], words[12] });
            double ratio = double.Parse(words[10], CultureInfo.InvariantCulture), difference = double.Parse(words[13], CultureInfo.InvariantCulture);
            // The scintillation doubled from the 14th to the 15th.
            Assert.InRange(ratio, 1.8, 2.3);
            double first_index = difference / (ratio - 1);

            // Per source: "<name> <month> <year>.txt" in "Об источниках\<name>" with the day's indexes.
            string[] source_lines = File.ReadAllLines(Path.Combine(month_folder, "Об источниках", "S1", "S1 March 2012.txt"));
            Assert.Equal(3, source_lines.Length);
            Assert.Contains("m_class", source_lines[0]);
            Assert.Equal(first_index, Index_after_gen(source_lines[1]), 0.006);
            Assert.Equal(first_index * ratio, Index_after_gen(source_lines[2]), 0.006);
        }

        [Fact]
        public void CME_tracing_across_months_takes_each_month_list_and_writes_each_month_of_sources_in_its_year()
        {
            string folder = Working_folder.Create("");
            string result = Path.Combine(folder, "result");
            Records.Write_RK16_beam_declinations(folder);
            Directory.CreateDirectory(Path.Combine(folder, "Sun"));
            File.WriteAllLines(Path.Combine(folder, "Sun", "Sun_12_2011.txt"), new[] { "31 12 2011 18 40 00 -23 05 00" });
            // No list for November, where the run begins, and no record of the 1st of January.
            Directory.CreateDirectory(Path.Combine(folder, "sources_for_CME_tracing"));
            foreach (string month in new[] { "12_2011", "01_2012" })
                File.WriteAllLines(Path.Combine(folder, "sources_for_CME_tracing", "sources_" + month + ".txt"), new[] { "S1 08 12 00 30 00 00" });
            Write_day_of_S1(Path.Combine(folder, "data", "2011", "December", "surve311.211"), new DateTime(2011, 12, 31), 0.1, 7);
            Write_day_of_S1(Path.Combine(folder, "data", "2012", "January", "surve020.112"), new DateTime(2012, 1, 2), 0.2, 7);

            Click_start(Shown_form_for_CME_tracing(folder, result, new DateTime(2011, 11, 30), new DateTime(2012, 1, 2)));

            // The month's file of the source: the header and a line a day of that month.
            Assert.Equal(2, File.ReadAllLines(Path.Combine(result, "December 2011", "Об источниках", "S1", "S1 December 2011.txt")).Length);
            Assert.Equal(2, File.ReadAllLines(Path.Combine(result, "January 2012", "Об источниках", "S1", "S1 January 2012.txt")).Length);
        }

        [Fact]
        public void CME_velocity_map_counts_the_velocities_of_the_event_and_draws_the_map()
        {
            string folder = Working_folder.Create("");
            string result = Path.Combine(folder, "result");
            Records.Write_RK16_beam_declinations(folder);
            // The event: "month_name <month>", "Scintillation dd mm yyyy", "Fluer dd mm yyyy <class> hh:mm:ss" (Moscow
            // time), "Dst dd mm yyyy hh" (UT).
            Directory.CreateDirectory(Path.Combine(folder, "События"));
            File.WriteAllLines(Path.Combine(folder, "События", "Событие 1.txt"), new[] { "month_name June", "Scintillation 14 06 2012", "Fluer 13 06 2012 M7.9 21:12:00", "Dst 16 06 2012 00" });
            // The sources (B1950) and the Sun of the month, in folders of the working folder.
            string[] sources = { "B0809+30 08 09 10 30 05 00" };
            Directory.CreateDirectory(Path.Combine(folder, "sources 2011-2012"));
            File.WriteAllLines(Path.Combine(folder, "sources 2011-2012", "sources_06_2012.txt"), sources);
            Directory.CreateDirectory(Path.Combine(folder, "Sun 2011-2012"));
            File.WriteAllLines(Path.Combine(folder, "Sun 2011-2012", "Sun_06_2012.txt"), new[] { "14 06 2012 05 31 00 23 16 00", "15 06 2012 05 35 10 23 19 00" });
            // The fixed C:\ and E:\ paths are taken relative to the working folder: the day's index changes,
            // the day record, the source chosen by its folder in pictures_for_maps, and the month's sources
            // that the map reads in C:\velocities\№1.
            string twinkles = Path.Combine(folder, "C:", "Source_pictures2", "June 2012", "Исходные данные для человека (медианный фильтр 1.5 с)");
            Directory.CreateDirectory(twinkles);
            File.WriteAllLines(Path.Combine(twinkles, "comfortable_14 06 12.txt"), new[] { "B0809+30\t08 12 44  29 57 48    36    -   -   2.0416" });
            Write_day_of_S1(Path.Combine(folder, "E:", "2012", "June", "surve140.612"), new DateTime(2012, 6, 14), 0.1, 1);
            Directory.CreateDirectory(Path.Combine(folder, "C:", "pictures_for_maps", "13-14June 2012", "Явные", "B0809+30"));
            Directory.CreateDirectory(Path.Combine(folder, "C:", "velocities", "№1"));
            File.WriteAllLines(Path.Combine(folder, "C:", "velocities", "№1", "sources_06_2012.txt"), sources);

            Form1 form = Shown_form_for_RK16(result);
            Form_access.Check(form, "CME_velocity_radioButton", true);
            Form_access.Check(form, "Map_drawing_checkBox", true);
            Form_access.Type_dates(form, new DateTime(2012, 6, 14), new DateTime(2012, 6, 14));
            Assert.Equal("Программа успешно выполнена", Click_start(form).Last());

            // The source precessed from 1950 to 2012, its culmination (Moscow time) and its elongation from the Sun of that day.
            double a = (8 + 9 / 60.0 + 10 / 3600.0) * 15, d = 30 + 5 / 60.0, radian = Math.PI / 180;
            a += 62 * (3.075 + 1.336 * Math.Sin(a * radian) * Math.Tan(d * radian)) / 240;
            d += 62 * 20.04 * Math.Cos(a * radian) / 3600;
            DateTime utc = new DateTime(2012, 6, 13, 20, 0, 0);
            DateTime culmination = utc.AddDays(((a - Gmst_degrees(utc) - 37.63) % 360 + 360) % 360 / 360.98564736629).AddHours(4);
            double a_sun = (5 + 31 / 60.0) * 15, d_sun = 23 + 16 / 60.0;
            double elongation = Math.Acos(Math.Sin(d * radian) * Math.Sin(d_sun * radian) + Math.Cos(d * radian) * Math.Cos(d_sun * radian) * Math.Cos((a - a_sun) * radian)) / radian;

            // "Кульминировавшие до падения Dst.txt": name, elongation, multiplier, culmination, the velocity over
            // the Earth-side path 1 AU (1 - sin e) to the Dst minimum, the lead, the velocity from each flare over 1 AU sin e.
            string day_folder = Path.Combine(folder, "C:", "velocities", "№1", "13-14June 2012", "Кульминировавшие до падения Dst");
            string[] words = File.ReadAllLines(Path.Combine(day_folder, "Кульминировавшие до падения Dst.txt"))
                .Single(line => line.StartsWith("B0809+30")).Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(elongation, double.Parse(words[1]), 0.15);
            double sin_e = Math.Sin(elongation * radian);
            Assert.Equal(1.496e8 * (1 - sin_e) / (new DateTime(2012, 6, 16, 4, 0, 0) - culmination).TotalSeconds, double.Parse(words[4]), 6.0);
            Assert.Equal(1.496e8 * sin_e / (culmination - new DateTime(2012, 6, 13, 21, 12, 0)).TotalSeconds, double.Parse(words[6]), 6.0);

            // The map of the day: the Sun in the middle of 16 hours of alpha at 150 pixels an hour, delta from -10 to 30
            // degrees at 20 pixels a degree; the source a red point.
            using (Bitmap map = new Bitmap(Path.Combine(day_folder, new DateTime(2012, 6, 14).ToLongDateString() + "_elong_to_80_degrees.JPG")))
            {
                Color point = map.GetPixel(50 + (int)((a - a_sun) / 15 * 150 + 1200), 650 - (int)(d * 20));
                Assert.True(point.R > 180 && point.G < 90 && point.B < 90, point.ToString());
            }

            // The Sun 83° from the source: its velocity is marked "!", and the flare, with no source under 80°, has
            // no standard deviation of its velocities.
            File.WriteAllLines(Path.Combine(folder, "Sun 2011-2012", "Sun_06_2012.txt"), new[] { "14 06 2012 13 40 00 00 00 00", "15 06 2012 13 40 00 00 00 00" });
            form = Shown_form_for_RK16(result);
            Form_access.Check(form, "Map_drawing_checkBox", false);
            Click_start(form);
            string[] lines = File.ReadAllLines(Path.Combine(day_folder, "Кульминировавшие до падения Dst.txt"));
            words = lines.Single(line => line.StartsWith("B0809+30")).Split(new[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.InRange(double.Parse(words[1]), 80, 90);
            Assert.EndsWith("!", words[4]);
            Assert.Contains("Стандартное отклонение\t\t\t\t\t\t" + double.NaN + " км/с (" + double.NaN + "%)", lines.Select(line => line.TrimEnd('\t')));
        }

        // Greenwich mean sidereal time in degrees (the IAU 1982 polynomial as given by Meeus).
        private static double Gmst_degrees(DateTime utc)
        {
            double jd = utc.ToOADate() + 2415018.5;
            double t = (jd - 2451545.0) / 36525.0;
            double gmst = 280.46061837 + 360.98564736629 * (jd - 2451545.0) + 0.000387933 * t * t - t * t * t / 38710000.0;
            return ((gmst % 360) + 360) % 360;
        }

        [Fact]
        public void Others_regime_writes_culmination_time_and_beam_per_date()
        {
            string folder = Working_folder.Create("");
            string result = Path.Combine(folder, "result");
            Records.Write_RK16_beam_declinations(folder);
            // 3C48 without its name: the files name it by its printed coordinates.
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "01 37 41 33 09 35" });
            string coordinates = "01 37 41    33 09 35";
            // As at the program's start: no coordinate year read yet.
            Settings.coordinate_year = 0;
            Form1 form = Shown_form_for_RK16(result);
            Form_access.Check(form, "Others_radioButton", true);
            // The cutting tab left on the ready array: the year typed there still counts.
            Form_access.Check(form, "cutting_from_ready_array_radioButton", true);
            Form_access.Check(form, "source_name_checkBox", false);
            Form_access.Type(form, "coordinate_year_textBox", "2000");
            Form_access.Type_dates(form, new DateTime(2012, 3, 14), new DateTime(2012, 3, 15));
            Form_access.Check(form, "Others_precess_count_checkBox", false);
            Form_access.Check(form, "Others_elongation_count_checkBox", false);
            Form_access.Check(form, "Count_culmination_and_beam_checkBox", true);
            Form_access.Check(form, "Others_by_dates_radioButton", true);

            List<string> messages = Click_start(form);
            Assert.Equal("Программа успешно выполнена", messages.Last());

            foreach (DateTime date in new[] { new DateTime(2012, 3, 14), new DateTime(2012, 3, 15) })
            {
                string[] lines = File.ReadAllLines(Path.Combine(result, Servis.Date_for_print(date) + ".txt"));
                Assert.Equal(coordinates, lines[2]);
                // The source at 33°09' (2000), 33°13' in 2012, is nearest to beam 7 (33°) and next to beam 6 (36°).
                Assert.Equal("Основной луч: 07", lines[4]);
                Assert.Equal("Дополнительный луч: 06", lines[5]);
                Assert.Equal("Основной файл: " + Form1.Current_day.File_name_from_date(date), lines[7]);
                double a_true, a_apparent, d_out;
                Form1.Astrometry.Precess_and_antenna_slope(1 * 3600 + 37 * 60 + 41, 2000, date.Year, 33 * 3600 + 9 * 60 + 35, out a_true, out a_apparent, out d_out);
                Assert.InRange(d_out, (33 * 60 + 13) * 60.0, (33 * 60 + 14) * 60.0);
                // "The source is N times nearer to the main beam than to the additional one".
                Assert.StartsWith("Источник в ", lines[6]);
                Assert.EndsWith(" раз(а) ближе к основному лучу, чем к дополнительному.", lines[6]);
                double nearer = double.Parse(lines[6].Split(' ')[2], CultureInfo.InvariantCulture);
                Assert.Equal((36 * 3600 - d_out) / (d_out - 33 * 3600), nearer, 0.06);

                Assert_culmination(date, a_apparent, lines[3]);
            }

            // By sources, the window started again with the saved choices: a file per source.
            form = Shown_form_for_RK16(result);
            Form_access.Check(form, "cutting_from_ready_array_radioButton", true);
            Form_access.Check(form, "source_name_checkBox", false);
            Form_access.Check(form, "Others_by_sources_radioButton", true);
            Assert.Equal("Программа успешно выполнена", Click_start(form).Last());
            string[] source_file = File.ReadAllLines(Path.Combine(result, coordinates + ".txt"));
            Assert.Equal(new[] { "Данные по " + coordinates, "", new DateTime(2012, 3, 14).ToLongDateString() }, source_file.Take(3));
            Assert.Equal("Основной луч: 07", source_file[4]);

            // A date before 2000 and a source at 12h, with the Sun 11' south of the equator: its culmination
            // and elongation.
            File.WriteAllLines(Path.Combine(folder, "sources.txt"), new[] { "12 00 00 33 09 35" });
            Directory.CreateDirectory(Path.Combine(folder, "Sun"));
            File.WriteAllLines(Path.Combine(folder, "Sun", "Sun_03_1998.txt"), new[] { "20 03 1998 23 57 00 -0 11 00" });
            DateTime early = new DateTime(1998, 3, 20);
            form = Shown_form_for_RK16(result);
            Form_access.Check(form, "cutting_from_ready_array_radioButton", true);
            Form_access.Check(form, "source_name_checkBox", false);
            Form_access.Check(form, "Others_by_dates_radioButton", true);
            Form_access.Check(form, "Others_elongation_count_checkBox", true);
            Form_access.Type_dates(form, early, early);
            Assert.Equal("Программа успешно выполнена", Click_start(form).Last());
            Form1.Astrometry.Precess_and_antenna_slope(12 * 3600, 2000, 1998, 33 * 3600 + 9 * 60 + 35, out _, out double a_apparent_1998, out _);
            Assert_culmination(early, a_apparent_1998, File.ReadAllLines(Path.Combine(result, "20_03_1998.txt"))[3]);
            Form1.Astrometry.Precess(12 * 3600, 33 * 3600 + 9 * 60 + 35, 2000, 1998, out double a_1998, out double d_1998, out _, out _);
            double radian = Math.PI / 180, d = d_1998 / 3600 * radian, d_sun = -11 / 60.0 * radian;
            double elongation = Math.Acos(Math.Sin(d) * Math.Sin(d_sun) + Math.Cos(d) * Math.Cos(d_sun) * Math.Cos((a_1998 / 240 - (23 + 57 / 60.0) * 15) * radian)) / radian;
            string[] elongation_line = File.ReadAllLines(Path.Combine(result, "12 00 00    33 09 35_elongations.txt")).Single().Split('\t');
            Assert.Equal(new[] { "20_03_1998" }, elongation_line.Take(1));
            Assert.Equal(elongation, double.Parse(elongation_line[1], CultureInfo.CurrentCulture), 0.02);
        }

        // Culmination: the local sidereal time at Pushchino (37°38' E) equals the apparent right ascension; Moscow time
        // is UT + 4 h.
        private static void Assert_culmination(DateTime date, double a_apparent, string line)
        {
            DateTime utc = date.AddHours(-4);
            utc = utc.AddDays(((a_apparent / 240.0 - Gmst_degrees(utc) - 37.63) % 360 + 360) % 360 / 360.98564736629);
            DateTime culmination = DateTime.Parse(line.Substring("Кульминация мск: ".Length));
            Assert.InRange((culmination.TimeOfDay - utc.AddHours(4).TimeOfDay).TotalMinutes, -1.5, 1.5);
        }
    }
}
