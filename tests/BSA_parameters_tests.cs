/*
 * xUnit tests for choosing BSA-3 bands and beams by declination, for the culmination time and
 * beam-file lookup, for filling and searching folder path templates, and for reading declination
 * tables. Each test builds its data through Records helpers in a working folder. It then sets the
 * static Settings and Form1 fields it depends on, because that state is shared by every test and
 * nothing resets it between them. Declinations are passed in arcseconds, so degrees are written as
 * a multiple of 3600. Results are checked by registrator, modul, beam and band number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static Big_and_useful_program_Windows_6.Form1;
using static Big_and_useful_program_Windows_6.Form1.BSA_parameters;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class BSA_parameters_tests
    {
        // The synthetic BSA-3 table of Records with the last beam (registrator 2, modul 6, beam 8)
        // 0.5" above beam 0, so its bands nearly coincide with those of registrator 1, modul 1,
        // beam 1.
        private static double Band_declination_sec(int registrator, int modul, int beam, int band)
        {
            // Uses the same last_beam_by_first flag as Short_data_folder, so the declination
            // returned, in arcseconds, agrees with the table the tests read.
            return Records.BSA3_band_declination_sec(registrator, modul, beam, band, last_beam_by_first: true);
        }

        private static string Short_data_folder()
        {
            string folder = Records.Folder_with_BSA3_table(last_beam_by_first: true);
            // The year is fixed after the folder is set up and equals the 2021 that the tests pass
            // as the year argument.
            Settings.coordinate_year = 2021;
            return folder;
        }

        private static void Assert_band(int registrator, int modul, int beam, int band, BSA3_band actual)
        {
            // Comparing the four numbers as one array makes a failure print the whole band rather
            // than only the first differing number.
            Assert.Equal(new[] { registrator, modul, beam, band }, new[] { actual.registrator_number, actual.modul_number, actual.beam_number, actual.band_number });
        }

        [Fact]
        public void Bands_from_declination_takes_the_nearest_beam_and_refuses_a_far_declination()
        {
            Short_data_folder();
            Settings.band_choice_regime = Settings.Band_choice_regime.all;
            // Both regimes are set explicitly, since an earlier test may have left other values in
            // the static Settings.
            Settings.add_beam_cutting_regime = Settings.Add_beam_cutting_regimes.always;
            // 3″ above band 2 of registrator 2, modul 2, beam 5 (g = 60).
            double delta = Band_declination_sec(2, 2, 5, 2) + 3;

            Bands_from_declination(3600, delta, 2021, out List<BSA3_band> general, out List<BSA3_band> add, out bool correct, out List<string> log);
            Assert.True(correct, string.Join("\n", log));
            // "all": the summed band 7 of the nearest beam, and of the beam nearest after it.
            Assert_band(2, 2, 5, 7, Assert.Single(general));
            Assert_band(2, 2, 4, 7, Assert.Single(add));

            // With the number regime, the chosen band 5 is returned even though band 2 lies
            // nearest.
            Settings.band_choice_regime = Settings.Band_choice_regime.number;
            Settings.chosen_band_number = 5;
            Bands_from_declination(3600, delta, 2021, out general, out add, out correct, out log);
            Assert.True(correct, string.Join("\n", log));
            Assert_band(2, 2, 5, 5, Assert.Single(general));
            Assert.Equal(Band_declination_sec(2, 2, 5, 5), general[0].ideal_declination, 6);
            // Band 3 lies 33″ from delta, as the culmination test below also measures, which makes
            // it second after band 2 at 3″.
            Assert_band(2, 2, 5, 3, Assert.Single(add));// the second nearest band

            // 60° lies far above the highest band (about 37.4°).
            Bands_from_declination(3600, 60 * 3600, 2021, out general, out add, out correct, out log);
            // A declination outside every band gives correct false, with a header line first and
            // the reason after it in the log.
            Assert.False(correct);
            Assert.Equal("При попытке определить ближайшую полосу произошла ошибка: ", log[0]);
            Assert.Contains("не наблюдается", log[1]);
        }

        [Fact]
        public void Band_choice_file_variants_choose_pairwise_different_bands_by_distance()
        {
            string folder = Short_data_folder();
            Settings.band_choice_regime = Settings.Band_choice_regime.by_file;
            Settings.add_beam_cutting_regime = Settings.Add_beam_cutting_regimes.always;
            // Set to null before each rewrite of the file, so the ranges come from the text just
            // written.
            declination_diapason_and_bands_array = null;
            // Lines beginning with "!" are remarks. Each "declination:" line opens a range in
            // degrees, followed by its general and additional band instructions; for example, the
            // range from 0 to 4 selects by dist_nearest with distance 1.
            File.WriteAllText(Path.Combine(folder, "declination_and_bands"), string.Join("\n",
                "! declination: begin end (degrees), then the instruction",
                "declination: -6 -4,6",
                "general_band_set",
                "nearest: 3",
                "add_band_set",
                "next: 2",
                "declination: -4.6 0",
                "general_band_set",
                "location: 1",
                "declination: 0 4",
                "general_band_set",
                "dist_nearest: 2",
                "distance: 1"));

            // 10″ above band 3 of the first beam, whose bands have twins 0.5″ away (registrator 2,
            // modul 6, beam 8): nearest and next count only one band of every pair.
            Bands_from_declination(3600, Band_declination_sec(1, 1, 1, 3) + 10, 2021, out List<BSA3_band> general, out List<BSA3_band> add, out bool correct, out List<string> log);
            Assert.True(correct, string.Join("\n", log));
            // Bands come back ordered by distance: 3 nearest, then 4 and 2, while the additional
            // set gives the next two, 5 and 1.
            Assert.Equal(new[] { 3, 4, 2 }, general.Select(band => band.band_number));
            Assert.Equal(new[] { 5, 1 }, add.Select(band => band.band_number));

            // location: 1 – every band within 60″ (5″, 31″ and 41″ away).
            Bands_from_declination(3600, Band_declination_sec(1, 1, 2, 3) + 5, 2021, out general, out add, out correct, out log);
            Assert.True(correct, string.Join("\n", log));
            Assert.Equal(new[] { 3, 4, 2 }, general.Select(band => band.band_number));
            Assert.Empty(add);

            // dist_nearest: 2 with distance: 1 – the two nearest not closer than 60″ (67″ and 77″).
            Bands_from_declination(3600, Band_declination_sec(1, 2, 5, 3) + 5, 2021, out general, out add, out correct, out log);
            Assert.True(correct, string.Join("\n", log));
            Assert.Equal(new[] { 5, 1 }, general.Select(band => band.band_number));
            // Every band must come from one beam, indexed as (modul − 1) * 8 + beam; modul 2, beam
            // 5 gives 13.
            Assert.All(general, band => Assert.Equal(13, (band.modul_number - 1) * 8 + band.beam_number));

            // 10° lies above the last range, which ends at 4°, and the message states the
            // declination in seconds: 10 * 3600 = 36000.
            Bands_from_declination(3600, 10 * 3600, 2021, out general, out add, out correct, out log);
            Assert.False(correct);
            Assert.Equal("В файле не найден диапазон, содержащий склонение в 36000 секунд.", log.Last());

            // Beams given by number cannot serve a range whose ends lie by different registrators
            // (10° by registrator 1, 20° by registrator 2): the file is refused for that reason.
            declination_diapason_and_bands_array = null;
            // A single range from 10° to 20° whose beam is given by modul and beam number.
            File.WriteAllText(Path.Combine(folder, "declination_and_bands"), "declination: 10 20\ngeneral_band_set\nmodul: 1\nbeam: 1\ngeneral_band_set_sum_as_set: all\n");
            Bands_from_declination(3600, 15 * 3600, 2021, out general, out add, out correct, out log);
            Assert.False(correct);
            Assert.Equal("Ограничьте этот диапазон, а для всех остальных склонений задайте другие способы вырезания.", log.Last());
        }

        [Fact]
        public void Culmination_time_and_beam_source_gives_the_RK16_beam_and_the_BSA3_nearest_band()
        {
            string folder = Short_data_folder();
            DateTime date = new DateTime(2021, 3, 5);
            // Same declination as the first test, so the nearest band is again band 2 of
            // registrator 2, modul 2, beam 5.
            double delta = Band_declination_sec(2, 2, 5, 2) + 3;
            Astrometry.Culmination_time_and_beam_source(3600, delta, 2021, date, out DateTime time, out string file, out string add_file,
                out BSA3_band nearest, out BSA3_band next, out BSA3_band next_beam, out int beam, out int add_beam,
                out double to_nearest, out double to_next, out double to_next_beam, out bool correct, out string mistake);
            Assert.True(correct, mistake);
            Assert_band(2, 2, 5, 2, nearest);
            Assert_band(2, 2, 5, 3, next);
            // next_beam is the nearest band of the adjoining beam 4, which is band 6, and
            // to_next_beam is the signed difference from that band to delta.
            Assert_band(2, 2, 4, 6, next_beam);
            Assert.Equal(3, to_nearest, 6);
            Assert.Equal(33, to_next, 6);
            Assert.Equal(Band_declination_sec(2, 2, 5, 2) + 3 - Band_declination_sec(2, 2, 4, 6), to_next_beam, 6);
            // The file name carries the registrator of the nearest band, N2.
            Assert.EndsWith("_N2_00.pnt", file);

            Astrometry.Culmination_time_and_beam_source(3600, 60 * 3600, 2021, date, out time, out file, out add_file,
                out nearest, out next, out next_beam, out beam, out add_beam, out to_nearest, out to_next, out to_next_beam, out correct, out mistake);
            Assert.False(correct);
            Assert.StartsWith("При попытке определить ближайший луч произошла ошибка: ", mistake);

            // BSA-2: beam N at 2N + 2 degrees.
            Records.Write_RK16_beam_declinations(folder, 4, 2);
            // The data type is switched to RK16 before the beam declinations are read, and it
            // stays RK16 after this test.
            choosed_data_type = Date_type.RK16;
            Reading_of_beam_declinations_BSA2(out correct, out mistake);
            Assert.True(correct, mistake);
            Astrometry.Culmination_time_and_beam_source(3600, 10.3 * 3600, 2021, date, out time, out file, out add_file,
                out nearest, out next, out next_beam, out beam, out add_beam, out to_nearest, out to_next, out to_next_beam, out correct, out mistake);
            Assert.True(correct, mistake);
            Assert.Equal(4, beam);// 10°, 0.3° away
            Assert.Equal(5, add_beam);// 12°, 1.7° away (beam 3 at 8° is 2.3° away)
            Assert.Equal(0.3 * 3600, to_nearest, 6);
            Assert.Equal(1.7 * 3600, to_next, 6);
            Assert.Equal("surve050.321", file);
            // For RK16 there is no additional file name, only add_beam.
            Assert.Null(add_file);
        }

        [Fact]
        public void Way_from_standart_way_fills_the_template_that_the_folder_search_expands()
        {
            string folder = Short_data_folder();
            // Each *name marker is replaced: *year and *month from the date, with the month
            // written as a name, *registrator by the number chosen from the declination, and *dd
            // and *mm from the date.
            string template = folder + "\\*year\\*month_*year\\N*registrator\\*dd.*mm";
            DateTime date = new DateTime(2021, 3, 5);

            string way = Way_from_standart_way(template, 20 * 3600.0, date, out bool correct, out string mistake);
            Assert.True(correct, mistake);
            Assert.Equal(folder + "\\2021\\March_2021\\N2\\05.03", way);
            // 5° falls under registrator 1 and 20° under registrator 2, the same split the file
            // test above relies on for 10° and 20°.
            Assert.Equal(folder + "\\2021\\March_2021\\N1\\05.03", Way_from_standart_way(template, 5 * 3600.0, date, out correct, out mistake));

            // The folder search over the same template finds exactly that folder.
            Directory.CreateDirectory(way.Replace('\\', Path.DirectorySeparatorChar));
            List<string> found = All_exist_ways_from_standart_way(template, out correct, out mistake);
            // Found paths may contain doubled backslashes, which are collapsed before comparing.
            Assert.Equal(new[] { way }, found.Select(found_way => found_way.Replace("\\\\", "\\")));

            // RK16 gives no declination: a template without *registrator still fills, one with it fails.
            Assert.Equal(folder + "\\2021\\05.03", Way_from_standart_way(folder + "\\*year\\*dd.*mm", null, date, out correct, out mistake));
            Assert.True(correct, mistake);
            Way_from_standart_way(template, null, date, out correct, out mistake);
            Assert.False(correct);
            Assert.Contains("*registrator", mistake);
        }

        [Fact]
        public void A_band_missing_from_the_declination_table_is_named_by_its_numbers()
        {
            // A fresh working folder holding only the table written below.
            string folder = Working_folder.Create("");
            // The table written here lacks the band of registrator 2, modul 3, beam 5, band 4,
            // which the message must name.
            File.WriteAllText(Path.Combine(folder, "declination_short_data"), Records.BSA3_table(true, 2, 3, 5, 4));
            // Set explicitly because the culmination test leaves RK16 in this static field.
            choosed_data_type = Date_type.short_data;
            Reading_of_beam_declinations_BSA3(out bool read, out string mistake);
            Assert.False(read);
            Assert.Equal("Не была считана следующая полоса: регистратор 2 модуль 3 луч 5, полоса 4", mistake);
        }
    }
}
