using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Draw_picture_tests
    {
        // A 600 s record at 0.1 s per point: a flat background of 100, a source of height 60 in
        // the middle (zeros at 1500 and 4500, culmination at 3000) that scintillates with red
        // noise (two cascaded first-order filters, so the spectrum has a plateau and a slope),
        // and weak receiver noise everywhere.
        private static double[] Synthetic_record()
        {
            Random random = new Random(7);
            double[] record = new double[6000];
            double filtered_1 = 0, filtered_2 = 0;
            for (int i = 0; i < record.Length; i++)
            {
                filtered_1 = 0.9 * filtered_1 + (random.NextDouble() - 0.5);
                filtered_2 = 0.9 * filtered_2 + filtered_1;
                double source = 60 * Math.Exp(-Math.Pow((i - 3000) / 500.0, 2) / 2);
                record[i] = 100 + source * (1 + 0.02 * filtered_2) + 0.3 * (random.NextDouble() - 0.5);
            }
            return record;
        }

        private static Form1.Scintillating_source Source_from_ready_array(double[] record)
        {
            return new Form1.Scintillating_source(record, 1500, 4500, null, null, null, 0.1, Form1.Source.Svertka_regime.none, false);
        }

        private static int Colours_in(Bitmap bitmap, int left, int top, int right, int bottom)
        {
            HashSet<int> colours = new HashSet<int>();
            for (int x = left; x < right; x += 2)
                for (int y = top; y < bottom; y += 2)
                    colours.Add(bitmap.GetPixel(x, y).ToArgb());
            return colours.Count;
        }

        [Fact]
        public void Source_cut_from_an_array_is_drawn_with_marking_spectrum_and_theoretical_spectrum()
        {
            string folder = Working_folder.Create("");
            Settings.Hz_in_power_spectrum = null;
            Settings.point_quantity_in_power_spectrum = null;
            Form1.Scintillating_source.DrawPicture.source_part_in_total_picture_height = 0.5;
            // Theoretical spectrum file: a 10-character index field, then the value.
            string theoretical_file = Path.Combine(folder, "theta=0.5 n=3.6 velocity=400.txt");
            File.WriteAllLines(theoretical_file, Enumerable.Range(0, 256).Select(i =>
                i.ToString().PadRight(10) + (1 / (1 + Math.Pow((i + 1) / 20.0, 2))).ToString("R", CultureInfo.InvariantCulture)));

            Form1.Scintillating_source source = Source_from_ready_array(Synthetic_record());
            Form1.Scintillating_source.DrawPicture drawer = new Form1.Scintillating_source.DrawPicture();
            Bitmap picture = drawer.Draw_Source_Picture(Form1.Scintillating_source.DrawPicture.Picture_height_regime.from_source,
                Form1.Source.General_or_add_band_set.general_band_set, "3C 48", true, true, true, true, theoretical_file, 50.0,
                new DateTime(2020, 5, 17), source, 0.5, Form1.Scintillating_source.DrawPicture.Scint_index_in_picture.classic,
                out bool there_are_problems, out List<string> log);

            Assert.False(there_are_problems, string.Join("\n", log));
            // X_Screen + 100 by Y_Screen + 50 with X_Screen = 1200 and Y_Screen = 400.
            Assert.Equal(1300, picture.Width);
            Assert.Equal(450, picture.Height);
            Assert.True(Colours_in(picture, 25, 25, 625, 425) > 2, "signal area");
            Assert.True(Colours_in(picture, 650, 25, 1275, 425) > 2, "spectrum area");
        }

        [Fact]
        public void Source_that_was_not_cut_gives_a_blank_picture_and_a_logged_problem()
        {
            // The callers save whatever bitmap comes back, so a picture is returned here too.
            Form1.Scintillating_source source = new Form1.Scintillating_source(null, 1500, 4500, null, null, null, 0.1, Form1.Source.Svertka_regime.none, false);
            Bitmap picture = new Form1.Scintillating_source.DrawPicture().Draw_Source_Picture(Form1.Scintillating_source.DrawPicture.Picture_height_regime.from_signal,
                Form1.Source.General_or_add_band_set.general_band_set, "empty", true, true, false, false, null, null,
                new DateTime(2020, 5, 17), source, null, Form1.Scintillating_source.DrawPicture.Scint_index_in_picture.none,
                out bool there_are_problems, out List<string> log);

            Assert.True(there_are_problems);
            Assert.Contains(log, line => line.Contains("не вырезан"));
            Assert.Equal(1300, picture.Width);

            // Its index by partial fragments fails, and asked again it still fails.
            for (int call = 1; call <= 2; call++)
            {
                source.Count_scint_index_from_partial_fragment(Form1.Source.General_or_add_band_set.general_band_set, out bool counted, out List<string> index_log);
                Assert.False(counted, "call " + call);
                Assert.NotEmpty(index_log);
            }
        }

        [Fact]
        public void Ready_array_cut_keeps_the_record_up_to_the_end_of_the_right_margin()
        {
            // Left zero 1500 leaves 900 points beyond the 60 s (600 point) left margin, so the cut
            // is the record from point 900 on: 600 + 3000 + 600 points.
            double[] record = Synthetic_record();
            Form1.Scintillating_source source = Source_from_ready_array((double[])record.Clone());

            Assert.Equal(record.Skip(900).Take(4200), source.Initial_signal_in_general_band_set_clone);
        }
    }
}
