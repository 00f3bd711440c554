using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    /// <summary>
    /// The calibration options of the cutting and processing regime, run through the Start button
    /// on BSA-3 short data: a source is cut from its hourly file and calibrated by the steps of
    /// the noise generator in other hourly files (Kelvin), or by calibration sources (Jansky).
    /// </summary>
    public class Start_calibration_tests
    {
        private static readonly DateTime day = Start_cutting_tests.day;

        // Runs Start with the cutting choices of one day and calibration on, and returns the
        // texts of the message boxes.
        private static string[] Start_messages(Action<Form1> choose)
        {
            using (Message_boxes boxes = new Message_boxes())
            using (Form1 form = Form_access.Shown_form())
            {
                Start_cutting_tests.Choose_cutting_of_one_day(form, "Short_data_radiobutton");
                Form_access.Check(form, "Calibration_yes_radioButton", true);
                choose(form);
                Form_access.Click(form, "Start_button");
                return boxes.Texts.ToArray();
            }
        }

        private static void Run_Start(Action<Form1> choose)
        {
            string[] messages = Start_messages(choose);
            string log = Path.Combine(Settings.way_to_result_directory, "log.txt");
            Assert.True(messages.SequenceEqual(new[] { "Программа успешно выполнена" }), string.Join("\n", messages) + "\n" + (File.Exists(log) ? File.ReadAllText(log) : ""));
        }

        // The rows "<band> (<unit>)  sigma_left_zero sigma_right_zero sigma_center flux_density"
        // of a calibration report, as numbers, in the order of the bands; null for a band that
        // was not calibrated (dashes).
        private static double[][] Rows(string[] report, string unit)
        {
            return report.Where(line => line.StartsWith("Registrator") && line.Contains("(" + unit + ")"))
                .Select(line => line.Substring(line.IndexOf(')') + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Select(words => words.Contains("-") ? null : words.Select(word => double.Parse(word, CultureInfo.CurrentCulture)).ToArray())
                .ToArray();
        }

        [Fact]
        public void Steps_of_the_hours_in_Rectangles_txt_or_of_the_standard_hours_give_Kelvin_values_by_a_step_of_2100_K()
        {
            string folder = Start_cutting_tests.Folder_with_short_data_source(out string month_folder);
            // Steps of 700 and 600 ADC in band 1 at the standard centre 3093 of the standard hours
            // 13 and 17, on both sides of the source: 2100 K is 3 K per ADC before it and 3.5 K
            // after. Each next band has a step a tenth of band 1 higher.
            Func<int, double> band_share = band => 1 + (band - 1) / 10.0;
            Records.Write_step_hour(Path.Combine(month_folder, "050321_13_N1_00.pnt"), day.AddHours(12), 3300, 700, new[] { 3093 }, band_share: band_share);
            Records.Write_step_hour(Path.Combine(month_folder, "050321_17_N1_00.pnt"), day.AddHours(16), 3300, 600, new[] { 3093 }, band_share: band_share);
            // Farther steps on both sides, listed after the nearer ones, are not used.
            Records.Write_step_hour(Path.Combine(month_folder, "050321_12_N1_00.pnt"), day.AddHours(11), 3300, 900, new[] { 1800 });
            Records.Write_step_hour(Path.Combine(month_folder, "050321_18_N1_00.pnt"), day.AddHours(17), 3300, 400, new[] { 1800 });
            File.WriteAllLines(Path.Combine(folder, "Rectangles.txt"), new[] { "! hours of the file names : centre point of the step", "13,17:3093", "12,18:1800" });

            Run_Start(form =>
            {
                Form_access.Check(form, "Calibration_by_rectancle_checkBox", true);
                Form_access.Check(form, "Calibration_by_sources_checkBox", false);
                Form_access.Check(form, "Rectangle_by_file_radioButton", true);
                Form_access.Check(form, "Rectangle_drowing_checkBox", true);
            });

            string directory = Path.Combine(folder, "result", "March_2021", "Calibration_by_rectangle", "05_03_2021");
            string way = Path.Combine(directory, "Rectangle_calibration_TESTSRC_05_03_2021.txt");
            string[] report = File.ReadAllLines(way);
            Assert.Contains("Rectangle files: 050321_13_N1_00.pnt center 3093, 050321_17_N1_00.pnt center 3093", report);
            // The factor goes linearly in time from 3 at the first step (12:05:09) to 3.5 at the
            // second (16:05:09); the source at 14:06:03 is 0.504 of the way.
            double factor = 3 + 0.5 * (new TimeSpan(14, 6, 3) - new TimeSpan(12, 5, 9)).TotalSeconds / (4 * 3600);
            double[][] adc = Rows(report, "ADC"), kelvin = Rows(report, "KELVIN");
            Assert.Equal(6, adc.Length);
            Assert.Equal(6, kelvin.Length);
            for (int band = 0; band < 6; band++)
            {
                Assert.InRange(adc[band][3], 45, 51);
                for (int column = 0; column < 4; column++)
                    Assert.InRange(kelvin[band][column] / adc[band][column] * band_share(band + 1), factor - 0.003, factor + 0.003);
            }
            Assert.True(File.Exists(Path.Combine(directory, "Rectangle_050321_13_N1_00.pnt_3093.jpg")));
            Assert.True(File.Exists(Path.Combine(directory, "Rectangle_050321_17_N1_00.pnt_3093.jpg")));

            // The standard steps are the same hours and centre here, so they give the same report.
            File.Delete(Path.Combine(folder, "Rectangles.txt"));
            Run_Start(form =>
            {
                Form_access.Check(form, "Calibration_by_rectancle_checkBox", true);
                Form_access.Check(form, "Calibration_by_sources_checkBox", false);
                Form_access.Check(form, "Standart_rectangle_radioButton", true);
                Form_access.Check(form, "Rectangle_drowing_checkBox", false);
            });
            Assert.Equal(report, File.ReadAllLines(way));

            // Hour 18 has no step at 3093, so no band is calibrated by the two steps, and the run
            // says so.
            File.WriteAllLines(Path.Combine(folder, "Rectangles.txt"), new[] { "13,18:3093" });
            Assert.Equal(new[] { "Программа выполнена, но с некоторыми данными возникли проблемы. Для более подробной информации смотрите лог." }, Start_messages(form =>
            {
                Form_access.Check(form, "Calibration_by_rectancle_checkBox", true);
                Form_access.Check(form, "Calibration_by_sources_checkBox", false);
                Form_access.Check(form, "Rectangle_by_file_radioButton", true);
            }));
            Assert.Contains("Не удалось откалибровать источник в полосе со следующими характеристиками:", File.ReadAllLines(Path.Combine(folder, "result", "log.txt")));
        }

        // The effective flux of a source in a band is its catalogue flux times the band's
        // correction: 0.5 to 1.75 for bands 1 to 6 of a beam, on one line of corrections_short_data
        // at -4.8 degrees. The nearest line is sought among those of the same whole degree, and
        // "-05 04 30" is -5 degrees plus 4'30" to the program, -4.81 degrees in 2021.
        private static readonly double[] corrections = { 0.5, 0.75, 1.0, 1.25, 1.5, 1.75 };

        [Fact]
        public void A_calibration_source_of_20_Jy_from_Calibration_list_txt_or_from_the_list_by_bands_gives_Jansky_values()
        {
            string folder = Start_cutting_tests.Folder_with_short_data_source(out string month_folder);
            // CALSRC lies at the declination of TESTSRC one hour later, so it is cut from the same
            // bands: at point 3538 of the file of hour 16, twice as high.
            Records.Write_source_hour(Path.Combine(month_folder, "050321_16_N1_00.pnt"), day.AddHours(15), 6500, 3538, 100);
            File.WriteAllLines(Path.Combine(folder, "corrections_short_data"), new[] { "declination  band_1  band_2  band_3  band_4  band_5  band_6", "-4.8  " + string.Join("  ", corrections.Select(c => c.ToString(CultureInfo.InvariantCulture))) });
            File.WriteAllLines(Path.Combine(folder, "Calibration_list.txt"), new[] { "name  alpha  delta (2000), flux at the BSA frequency", "CALSRC 00 30 00 -05 04 30 BSA: 20" });

            Action<Form1> by_sources = form =>
            {
                Form_access.Check(form, "Calibration_by_rectancle_checkBox", false);
                Form_access.Check(form, "Calibration_by_sources_checkBox", true);
                Form_access.Check(form, "Calibration_list_reading_checkBox", true);
                Form_access.Check(form, "Calibration_source_drowing_checkBox", true);
                Form_access.Check(form, "Calibration_source_info_checkBox", true);
                Form_access.Check(form, "Calibration_sources_print_checkBox", true);
            };
            Run_Start(by_sources);

            string[] list = File.ReadAllLines(Path.Combine(folder, "Calibration_list_by_bands.txt"));
            for (int band = 1; band <= 6; band++)
            {
                int header = Array.IndexOf(list, "Registrator: 1, modul: 1, beam: 01, band: 0" + band);
                Assert.Equal("CALSRC   00 30 00    -05 04 30   " + 20 * corrections[band - 1], list[header + 1]);
            }
            string directory = Path.Combine(folder, "result", "March_2021", "Calibration_by_sources", "05_03_2021");
            string way = Path.Combine(directory, "Source_calibration_TESTSRC_05_03_2021.txt");
            string[] report = File.ReadAllLines(way);
            // CALSRC (20 Jy) is twice as high as TESTSRC, so TESTSRC has 10 Jy in every band: the
            // correction of the band multiplies the flux of CALSRC and divides that of TESTSRC.
            double[][] adc = Rows(report, "ADC"), jansky = Rows(report, "JAN");
            Assert.Equal(6, adc.Length);
            Assert.Equal(6, jansky.Length);
            double jansky_in_adc = jansky[0][3] / adc[0][3];
            for (int band = 0; band < 6; band++)
            {
                Assert.InRange(jansky[band][3], 9.8, 10.2);
                for (int column = 0; column < 4; column++)
                    Assert.InRange(jansky[band][column] / adc[band][column], jansky_in_adc * 0.99, jansky_in_adc * 1.01);
            }
            Assert.Contains("CALSRC   00 30 00    -05 04 30   35", report);
            Assert.True(File.Exists(Path.Combine(directory, "CALSRC_05_03_2021.jpg")));
            // The calibration source's file of band 6 holds its counted flux: 100 high.
            string[] calibration_source = File.ReadAllLines(Path.Combine(directory, "B0027-052_05_03_2021_1_1_01_06.txt"));
            Assert.Contains("The general file: 050321_16_N1_00.pnt", calibration_source);
            string flux_line = calibration_source.Single(line => line.StartsWith("So the flux density (ADC): "));
            Assert.InRange(double.Parse(flux_line.Substring("So the flux density (ADC): ".Length), CultureInfo.CurrentCulture), 90, 102);

            // The list by bands is read back as it stands after the user's edit: CALSRC left out
            // of band 1, and given 30 Jy instead of 15 in band 2, which doubles TESTSRC there.
            // Band 1 is not calibrated, and the run says so although the bands after it are.
            int band_1 = Array.IndexOf(list, "Registrator: 1, modul: 1, beam: 01, band: 01");
            list[band_1 + 1] = "";
            list[Array.IndexOf(list, "Registrator: 1, modul: 1, beam: 01, band: 02") + 1] = "CALSRC   00 30 00    -05 04 30   30";
            File.WriteAllLines(Path.Combine(folder, "Calibration_list_by_bands.txt"), list);
            File.Delete(Path.Combine(folder, "Calibration_list.txt"));
            Assert.Equal(new[] { "Программа выполнена, но с некоторыми данными возникли проблемы. Для более подробной информации смотрите лог." }, Start_messages(form =>
            {
                by_sources(form);
                Form_access.Check(form, "Calibration_list_reading_checkBox", false);
            }));
            string[] log = File.ReadAllLines(Path.Combine(folder, "result", "log.txt"));
            Assert.Contains("Не найдено калибровочных источников для полосы со следующими параметрами:", log);
            Assert.Equal("Registrator: 1, modul: 1, beam: 01, band: 01", log[Array.IndexOf(log, "Не найдено калибровочных источников для полосы со следующими параметрами:") + 1]);
            double[][] jansky_read = Rows(File.ReadAllLines(way), "JAN");
            Assert.Null(jansky_read[0]);
            Assert.Equal(2 * jansky[1][3], jansky_read[1][3], 3);
            for (int band = 2; band < 6; band++) Assert.Equal(jansky[band], jansky_read[band]);
        }

        [Fact]
        public void An_unreadable_Rectangles_txt_or_missing_corrections_or_calibration_list_stop_Start_with_their_message()
        {
            string folder = Start_cutting_tests.Folder_with_short_data_sources("TESTSRC 23 30 00 -05 04 30");
            string result = Path.Combine(folder, "result");

            File.WriteAllLines(Path.Combine(folder, "Rectangles.txt"), new[] { "13,1x:3093" });
            Assert.Equal(new[] { "При попытке прочитать файл Rectangles.txt произошла ошибка. См. лог." }, Start_messages(form =>
            {
                Form_access.Check(form, "Calibration_by_rectancle_checkBox", true);
                Form_access.Check(form, "Calibration_by_sources_checkBox", false);
                Form_access.Check(form, "Rectangle_by_file_radioButton", true);
            }));
            Assert.Contains("Подстроку '1x' не удается преобразовать в целое число.", File.ReadAllLines(Path.Combine(result, "log.txt")));

            // Without corrections_short_data, or without Calibration_list_by_bands.txt to read,
            // the window closes and nothing is cut.
            Action<Form1> by_sources = form =>
            {
                Form_access.Check(form, "Calibration_by_rectancle_checkBox", false);
                Form_access.Check(form, "Calibration_by_sources_checkBox", true);
                Form_access.Check(form, "Calibration_list_reading_checkBox", false);
            };
            Assert.Equal(new[] { "При попытке считать поправки из файла произошла ошибка. См. лог." }, Start_messages(by_sources));
            Assert.Contains("При попытке считать поправки из файла произошла ошибка:", File.ReadAllLines(Path.Combine(result, "log.txt")));
            File.WriteAllLines(Path.Combine(folder, "corrections_short_data"), new[] { "-4.8  1  1  1  1  1  1" });
            Assert.Equal(new[] { "При попытке загрузить информацию о калибровочных источниках произошла ошибка. См. лог." }, Start_messages(by_sources));
            Assert.Contains("При попытке прочитать файл Calibration_list_by_bands.txt произошла ошибка:", File.ReadAllLines(Path.Combine(result, "log.txt")));
            Assert.False(File.Exists(Path.Combine(result, "out_file.txt")));
        }
    }
}
