using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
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
        /// An RK16 day file: the "survey" line, the date 5 lines and the sidereal start 6 lines
        /// after it, the header ending 13 lines after it, then lines "point v1 ... v16". Noise of
        /// sigma 1 on 1000 in every beam; with a source, white scintillations under a Gaussian
        /// envelope (3 sigma at the top, 30 s wide) in one beam.
        /// </summary>
        static string Write_day(string folder, string name, bool with_source)
        {
            Random random = new Random(11);
            StringBuilder text = new StringBuilder();
            text.AppendLine("RK16 survey");
            for (int i = 1; i <= 4; i++) text.AppendLine("header " + i);
            text.AppendLine("09 09 11");
            text.AppendLine("08 00 00");
            for (int i = 7; i <= 13; i++) text.AppendLine("header " + i);
            for (int point = 1; point <= point_quantity; point++)
            {
                text.Append(point);
                for (int beam = 1; beam <= 16; beam++)
                {
                    double value = 1000 + Gauss(random);
                    if (with_source && beam == source_beam)
                    {
                        double t_sec = (point - culmination_point) * 0.1;
                        value += 3 * Math.Exp(-t_sec * t_sec / 900) * Gauss(random);
                    }
                    text.Append(' ').Append(value.ToString("f3", CultureInfo.InvariantCulture));
                }
                text.AppendLine();
            }
            string way = Path.Combine(folder, name);
            File.WriteAllText(way, text.ToString());
            return way;
        }

        static double Gauss(Random random)
        {
            return Math.Sqrt(-2 * Math.Log(1 - random.NextDouble())) * Math.Cos(2 * Math.PI * random.NextDouble());
        }

        /// <summary>
        /// The day as Catalogue_debug prepares it: beam declinations read from
        /// ideal_beam_declinations_BSA2.txt (beam b at 25 + b degrees) and put into the day.
        /// </summary>
        static Current_day Day(bool with_source)
        {
            string folder = Working_folder.Create("");
            StringBuilder declinations = new StringBuilder();
            for (int beam = 1; beam <= 16; beam++) declinations.AppendLine(beam + ") " + (25 + beam) + " 00 00");
            File.WriteAllText(Path.Combine(folder, "ideal_beam_declinations_BSA2.txt"), declinations.ToString());
            BSA_parameters.choosed_data_type = BSA_parameters.Date_type.RK16;
            Settings.coordinate_year = 1950;
            Current_day day = new Current_day(Write_day(folder, "surve090.911", with_source));
            Assert.True(day.Day_is_successfully_read, string.Join("\n", day.Log_clone));
            BSA_parameters.Reading_of_beam_declinations_BSA2(out bool read, out string mistake);
            Assert.True(read, mistake);
            day.real_beam_declinations = BSA_parameters.Ideal_beam_declinations_BSA2;
            return day;
        }

        [Fact]
        public void Source_over_noise_is_found_at_its_beam_and_culmination_and_cut()
        {
            Current_day day = Day(true);

            Catalogue.Search_of_sources_by_VS_and_SA_method(Catalogue.Mode_of_sigma_count.after_filtration, true, day, 1, 16,
                out Catalogue[] structure, out string[] lines, out List<double[]>[] arrays, out bool mistakes, out List<string> log);

            Assert.False(mistakes, string.Join("\n", log));
            Catalogue source = Assert.Single(structure);
            Assert.Equal(source_beam, source.Beam_number);
            Assert.Equal(1, source.Zone_number);
            // one point of R is 21 s / cos(30°) = 242 points of the record
            Assert.InRange(source.Culmination_point_in_initial_record, culmination_point - 121, culmination_point + 121);
            Assert.True(arrays[source_beam][0][(int)Math.Round(source.Culmination_point_in_R)] >= 0.5);
            Assert.Equal(arrays[source_beam][0][(int)Math.Round(source.Culmination_point_in_R)], source.R_Norm_on_noise_sigma, 6);
            Assert.StartsWith("B", source.Name_B1950);
            Assert.Equal("1   " + source.Catalogue_string, Assert.Single(lines));
            Assert.True(File.Exists(Path.Combine(Settings.way_to_exe_file_directory, "VS_SA_pictures", "beam_05_09_09_2011.JPG")));

            // cut as Catalogue_debug cuts it
            Scintillating_source cut = new Scintillating_source(day, source);
            Assert.True(cut.Source_is_cutted_from_general_band_set, string.Join("\n", cut.Log_clone));
        }

        [Fact]
        public void Day_without_sources_gives_empty_catalogue()
        {
            Current_day day = Day(false);

            Catalogue.Search_of_sources_by_VS_and_SA_method(Catalogue.Mode_of_sigma_count.after_filtration, false, day, 1, 16,
                out Catalogue[] structure, out string[] lines, out List<double[]>[] arrays, out bool mistakes, out List<string> log);

            Assert.False(mistakes, string.Join("\n", log));
            Assert.Empty(structure);
            Assert.Empty(lines);
            Assert.Single(arrays[16]);
        }
    }
}
