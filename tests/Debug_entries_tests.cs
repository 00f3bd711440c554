using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static Big_and_useful_program_Windows_6.Form1;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Debug_entries_tests
    {
        [Fact]
        public void Current_hour_Debug_draws_its_fixed_hour_and_saves_the_step_it_finds()
        {
            string folder = Records.Folder_with_BSA3_table();
            Settings.way_to_result_directory = folder;
            // as the settings of a run give it: the source's coordinates are counted for this year
            Settings.coordinate_year = 2000;
            // Under MONO_IOMAP the fixed relative path C:\01 04 2015\010415_12_N1_00.pnt is read
            // from "C:/01 04 2015/" under the current directory. Short data, one module, 6 bands
            // and the summary band in each of 8 beams, all 0 except 1000 in beam 1 in a 5 s step
            // at point 3093 (50 points), from 11:00:00.
            Records.Write_step_hour(Path.Combine(folder, "C:", "01 04 2015", "010415_12_N1_00.pnt"), new DateTime(2015, 4, 1, 11, 0, 0), 6600, 1000, new[] { 3093 }, only_beam: 1);

            using (Message_boxes boxes = new Message_boxes())
            {
                Current_hour.Debug();
                Assert.Equal(new[] { "Программа успешно выполнена." }, boxes.Texts);
            }

            // the source drawn at the fixed point and the one step found; the red curve of the
            // step crosses the upper half of each picture (a flat signal is drawn at mid height)
            string[] pictures = Directory.GetFiles(Path.Combine(folder, "Rectangles")).OrderBy(way => way).ToArray();
            Assert.Equal(new[] { "Rectangle.jpg", "Rectangle_0.jpg" }, pictures.Select(Path.GetFileName).ToArray());
            foreach (string picture in pictures)
                using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(picture))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                    Assert.Contains(Enumerable.Range(0, image.Width).Select(x => image.GetPixel(x, image.Height / 4)), pixel => pixel.R > 150 && pixel.G < 120 && pixel.B < 120);
                }
        }

        [Fact]
        public void Correction_debug_writes_the_corrections_of_every_declination_in_the_corrections_file()
        {
            string folder = Records.Folder_with_BSA3_table();

            Band_calibration_by_sources.Correction_debug(out bool correct, out string mistake);
            Assert.False(correct);
            Assert.StartsWith("Ошибка чтения поправок: ", mistake);

            // "declination in degrees, then one correction per band of the beam"; the title line
            // and lines that do not start with a number give no row
            File.WriteAllLines(Path.Combine(folder, "corrections_short_data"), new[]
            {
                "d  band1 band2 band3 band4 band5 band6",
                "55.5 1.1 1.2 1.3 1.4 1.5 1.6",
                "",
                "-10.25\t0.9 0.8 0.7 0.6 0.5 0.4",
                "56 2 2 2 2 2 2.25",
            });

            // with the Russian regional settings of the program's users: the file keeps its
            // points, and the result is written with commas
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                Band_calibration_by_sources.Correction_debug(out correct, out mistake);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.True(correct, mistake);
            Assert.Equal(new[]
            {
                "d  band1 band2 band3 band4 band5 band6",
                "55,500  1,1000  1,2000  1,3000  1,4000  1,5000  1,6000",
                "-10,250  0,9000  0,8000  0,7000  0,6000  0,5000  0,4000",
                "56,000  2,0000  2,0000  2,0000  2,0000  2,0000  2,2500",
            }, File.ReadAllLines(Path.Combine(folder, "correction_result.txt")));
        }
    }
}
