using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using static Big_and_useful_program_Windows_6.Form1;
using Catalogue = Big_and_useful_program_Windows_6.Form1.Scintillating_source.Scintillating_source_for_catalogue;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Catalogue_tests
    {
        const int point_quantity = 12000; // 1200 s at 0.1 s in a point: one zone
        const int source_beam = 5;        // 30 degrees in the table below
        const int culmination_point = 6000;

        /// <summary>
        /// An RK16 day file (Records.Write_RK16_day) of 9 September 2011: noise of sigma 1 on 1000
        /// in every beam; with a source, white scintillations under a Gaussian envelope (3 sigma
        /// at the top, 30 s wide) in one beam.
        /// </summary>
        static void Write_day(string way, bool with_source)
        {
            Random random = new Random(11);
            Records.Write_RK16_day(way, new DateTime(2011, 9, 9), point_quantity, (point, beam) =>
            {
                double value = 1000 + Gauss(random);
                if (with_source && beam == source_beam)
                {
                    double t_sec = (point - culmination_point) * 0.1;
                    value += 3 * Math.Exp(-t_sec * t_sec / 900) * Gauss(random);
                }
                return value;
            }, "f3");
        }

        static double Gauss(Random random)
        {
            return Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
        }

        /// <summary>
        /// The working folder with the BSA-2 beam table ideal_beam_declinations_BSA2.txt (beam b at
        /// 25 + b degrees) and the day file under the given name. A run of the program has
        /// choosed_data_type RK16 for an RK16 day and coordinate_year 1950 for the B1950 catalogue.
        /// </summary>
        static string Folder_with_day(string day_name, bool with_source)
        {
            string folder = Working_folder.Create("");
            Records.Write_RK16_beam_declinations(folder, 26, 1);
            BSA_parameters.choosed_data_type = BSA_parameters.Date_type.RK16;
            Settings.coordinate_year = 1950;
            Write_day(Path.Combine(folder, day_name), with_source);
            return folder;
        }

        [Fact]
        public void Catalogue_debug_finds_the_source_of_its_fixed_day_and_writes_the_catalogue_and_picture()
        {
            // Under MONO_IOMAP the fixed relative path E:\data\2011\September\surve090.911 is
            // read from E:/data/2011/September/ under the current directory.
            string folder = Folder_with_day("E:/data/2011/September/surve090.911", true);

            using (Message_boxes boxes = new Message_boxes())
            {
                Catalogue.Catalogue_debug();
                Assert.Equal(new[] { "Программа утверждает, что она успешно выполнилась" }, boxes.Texts);
            }

            string[] catalogue = File.ReadAllLines(Path.Combine(folder, "catalogue.txt"));
            Assert.Equal(4, catalogue.Length);
            Assert.StartsWith("Каталог мерцающих источников, составленный по данным от 09 09 2011", catalogue[0]);
            Assert.StartsWith("№   B1950", catalogue[2]);
            // "1   name   a1950   d1950   beam   culmination in R   zone   culmination in the record   R/sigma"
            string[] fields = catalogue[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("1", fields[0]);
            Assert.Equal(source_beam.ToString("d2"), fields[8]);
            Assert.Equal("1", fields[10]);
            // one point of R is 21 s / cos(30°) = 242 points of the record
            Assert.InRange(int.Parse(fields[11]), culmination_point - 121, culmination_point + 121);
            Assert.True(File.Exists(Path.Combine(folder, "source_pictures", fields[1] + "_09_09_2011.JPG")));
            Assert.True(File.Exists(Path.Combine(folder, "VS_SA_pictures", "beam_05_09_09_2011.JPG")));
        }

        [Fact]
        public void Day_without_sources_gives_empty_catalogue()
        {
            // the day as Catalogue_debug prepares it before the search
            Current_day day = new Current_day(Path.Combine(Folder_with_day("surve090.911", false), "surve090.911"));
            BSA_parameters.Reading_of_beam_declinations_BSA2(out bool read, out string mistake);
            Assert.True(read, mistake);
            day.real_beam_declinations = BSA_parameters.Ideal_beam_declinations_BSA2;

            Catalogue.Search_of_sources_by_VS_and_SA_method(Catalogue.Mode_of_sigma_count.after_filtration, false, day, 1, 16,
                out Catalogue[] structure, out string[] lines, out List<double[]>[] arrays, out bool mistakes, out List<string> log);

            Assert.False(mistakes, string.Join("\n", log));
            Assert.Empty(structure);
            Assert.Empty(lines);
            Assert.Single(arrays[16]);
        }
    }
}
