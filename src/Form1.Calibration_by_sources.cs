/*
 * Calibrates one scintillating source band by band and writes the results to a text report. Each
 * band of the source's summed band set first goes through
 * Band_calibration_by_sources.Band_calibration, and the Jan_in_ADC it returns is handed to the
 * source's own Calibration_by_sources. After the loop, the source's per-band flux and sigma arrays
 * are read back, averaged over the bands that hold a usable flux, and printed as an ADC table and
 * a JAN table. Problems are not thrown; they are gathered into the log list and the two out flags
 * for the caller.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6 {
    public partial class Form1 : Form {

        /// <summary>
        /// The input_is_correct, there_are_problems and log outputs start as true, false and an
        /// empty list, and are only ever worsened or appended to along the way. The two checkbox
        /// states passed to the band calibration and the info checkbox read later are taken from
        /// the form at call time.
        /// </summary>
        private void Calibration_by_sources(List<Current_hour> current_hours, Scintillating_source source, string source_name, string way_to_directory, out bool input_is_correct, out bool there_are_problems, out List<string> log) {
            input_is_correct = true; there_are_problems = false; log = new List<string>();

            // An uncut source stops the method at once with the source's own log copied in; no
            // band is touched and no report file is written.
            if (source.Source_is_cutted_from_general_band_set == false) {
                input_is_correct = false;
                log.Add("Источник невозможно откалибровать, т.к. он не вырезан.");
                log.AddRange(source.Log_clone);
                return;
            }

            // The band calibration is given the folder holding the source's general file, not
            // way_to_directory, which is only used for output.
            var source_file = new FileInfo(source.general_file_way);
            var source_directory = source_file.DirectoryName;


            var current_set = source.General_band_set_sum_as_set;
            var sources_info = new List<string>();

            for (int i = 0; i < current_set.Length; i++) {
                // Each band brings its own log and problem flag; they are added to those of the
                // source, so a band that fails is reported even when the bands after it succeed.
                Band_calibration_by_sources.Band_calibration(current_hours, source_directory, source.observation_datetime_msk, current_set[i], Calibration_source_drowing_checkBox.Checked, Calibration_sources_print_checkBox.Checked, way_to_directory, out double Jan_in_ADC, out List<Source.Source_workpiece> source_workpieces, out bool input_is_correct_, out bool band_has_problems, out List<string> band_log);
                if (band_has_problems == true) there_are_problems = true;
                // A band whose input is rejected skips the source-level step and the source-info
                // entry for that band. This branch adds the band log but does not set
                // there_are_problems; only band_has_problems does.
                if (input_is_correct_ == false) { band_log.Insert(0, "При попытке откалибровать полосу со следующими параметрами"); band_log.Insert(1, current_set[i].inscription); band_log.Insert(2, "произошла ошибка:"); band_log.Add(""); log.AddRange(band_log); continue; }                     
                if (band_has_problems == true) { band_log.Insert(0, "При попытке откалибровать полосу со следующими параметрами"); band_log.Insert(1, current_set[i].inscription); band_log.Insert(2, "возникли проблемы:"); band_log.Add(""); log.AddRange(band_log); }

                // The band's Jan_in_ADC links the two steps; the source records this band's flux
                // and sigma values, which the per-band arrays read after the loop return.
                source.Calibration_by_sources(current_hours, current_set[i], Jan_in_ADC, out input_is_correct_, out List<string> log_flux);
                // A failure at the source level counts as a problem but leaves input_is_correct
                // true, and the loop moves on to the next band.
                if (input_is_correct_ == false) { there_are_problems = true; log.Add("Не удалось откалибровать источник в полосе со следующими характеристиками:"); log.Add(current_set[i].inscription); log.AddRange(log_flux); log.Add(""); continue; }

                // Source info is gathered only for bands that passed both steps: the band
                // inscription, one line per calibration workpiece, then a blank separator.
                if (Calibration_source_info_checkBox.Checked == true) {
                    sources_info.Add(current_set[i].inscription);
                    for (int s = 0; s < source_workpieces.Count; s++) sources_info.Add(source_workpieces[s].Inscription);
                    sources_info.Add("");
                }
            }

            // The report name joins way_to_directory, a fixed prefix, the source name and the
            // printed observation date, so a second run for the same source and date targets the
            // same file.
            string txt_file_name = way_to_directory + "\\Source_calibration_" + source_name + "_" + Servis.Date_for_print(source.observation_datetime_msk) + ".txt";
            StreamWriter F_out = null;
            // An existing report is deleted before a new one is opened. If either call throws,
            // F_out stays null, the path is logged, and the method returns without writing
            // anything.
            try { File.Delete(txt_file_name); F_out = new StreamWriter(txt_file_name); }
            catch { there_are_problems = true; log.Add("Произошла ошибка при попытке обратиться по пути"); log.Add(txt_file_name); log.Add("Проверьте корректность пути, а также не занят ли файл другим процессом."); }
            if (F_out == null) return;

            int good_in_average = 0;

            F_out.WriteLine("Source: " + source_name);
            F_out.WriteLine("Date: " + Servis.Date_for_print(source.observation_datetime_msk));
            F_out.WriteLine("Source file: " + source.general_file_name);
            F_out.WriteLine();

            F_out.WriteLine("                                                                            sigma_left_zero   sigma_right_zero   sigma_center    flux_density");

            // The per-band arrays are read only now, after every band has been through the
            // source-level step.
            var W_on_bands_ADC = source.Flux_ADC_per_band;
            double? W_on_bands_average_ADC = 0;
            var W_on_delta_high_on_bands_ADC = source.Sigma_in_center_ADC_per_band;
            double? W_on_delta_high_on_bands_average_ADC = 0;
            var W_on_delta_left_on_bands_ADC = source.Sigma_in_left_zero_ADC_per_band;
            double? W_on_delta_left_on_bands_average_ADC = 0;
            var W_on_delta_right_on_bands_ADC = source.Sigma_in_right_zero_ADC_per_band;
            double? W_on_delta_right_on_bands_average_ADC = 0;

            var W_on_bands_JAN = source.Flux_JAN_per_band;
            double? W_on_bands_average_JAN = 0;
            var W_on_delta_high_on_bands_JAN = source.Sigma_in_center_JAN_per_band;
            double? W_on_delta_high_on_bands_average_JAN = 0;
            var W_on_delta_left_on_bands_JAN = source.Sigma_in_left_zero_JAN_per_band;
            double? W_on_delta_left_on_bands_average_JAN = 0;
            var W_on_delta_right_on_bands_JAN = source.Sigma_in_right_zero_JAN_per_band;
            double? W_on_delta_right_on_bands_average_JAN = 0;

            // A band is usable when its ADC flux is not null and not below -1, so exactly -1 still
            // counts. The same mask, based on the ADC flux alone, selects the sigma and JAN
            // values, so both tables average over the same bands.
            for (int i = 0; i < W_on_bands_ADC.Length; i++) {
                if ((W_on_bands_ADC[i] != null) && !(W_on_bands_ADC[i] < -1)) {
                    W_on_bands_average_ADC += W_on_bands_ADC[i];
                    W_on_delta_high_on_bands_average_ADC += W_on_delta_high_on_bands_ADC[i];
                    W_on_delta_left_on_bands_average_ADC += W_on_delta_left_on_bands_ADC[i];
                    W_on_delta_right_on_bands_average_ADC += W_on_delta_right_on_bands_ADC[i];

                    W_on_bands_average_JAN += W_on_bands_JAN[i];
                    W_on_delta_high_on_bands_average_JAN += W_on_delta_high_on_bands_JAN[i];
                    W_on_delta_left_on_bands_average_JAN += W_on_delta_left_on_bands_JAN[i];
                    W_on_delta_right_on_bands_average_JAN += W_on_delta_right_on_bands_JAN[i];

                    good_in_average = good_in_average + 1;
                }
            }

            // Each sum is divided by the count of usable bands. For example, ADC fluxes 2.0, 4.0
            // and null give (2.0 + 4.0) / 2 = 3.0.
            W_on_bands_average_ADC = W_on_bands_average_ADC / good_in_average;
            W_on_delta_high_on_bands_average_ADC = W_on_delta_high_on_bands_average_ADC / good_in_average;
            W_on_delta_left_on_bands_average_ADC = W_on_delta_left_on_bands_average_ADC / good_in_average;
            W_on_delta_right_on_bands_average_ADC = W_on_delta_right_on_bands_average_ADC / good_in_average;

            W_on_bands_average_JAN = W_on_bands_average_JAN / good_in_average;
            W_on_delta_high_on_bands_average_JAN = W_on_delta_high_on_bands_average_JAN / good_in_average;
            W_on_delta_left_on_bands_average_JAN = W_on_delta_left_on_bands_average_JAN / good_in_average;
            W_on_delta_right_on_bands_average_JAN = W_on_delta_right_on_bands_average_JAN / good_in_average;

            var gap_after_left_sigma = "           ";
            var gap_after_right_sigma = "                 ";
            var gap_after_center_sigma = "              ";
            // The dash row fills an unusable band's line with the same gaps as a value row, so the
            // later columns stay aligned.
            string string_NN = "  -  " + gap_after_left_sigma + "  -  " + gap_after_right_sigma + "  -  " + gap_after_center_sigma + "  -  ";

            // The index i runs over the flux array but also reads current_set[i], so the per-band
            // arrays are expected to follow the order and length of the band set.
            for (int i = 0; i < W_on_bands_ADC.Length; i++) {
                string string_ADC = current_set[i].inscription + " (ADC)        ";
                if ((W_on_bands_ADC[i] != null) && !(W_on_bands_ADC[i] < -1)) {
                    string_ADC = string_ADC + ((double)W_on_delta_left_on_bands_ADC[i]).ToString("f4")  + gap_after_left_sigma;
                    string_ADC = string_ADC + ((double)W_on_delta_right_on_bands_ADC[i]).ToString("f4") + gap_after_right_sigma;
                    string_ADC = string_ADC + ((double)W_on_delta_high_on_bands_ADC[i]).ToString("f4")  + gap_after_center_sigma;
                    string_ADC = string_ADC + ((double)W_on_bands_ADC[i]).ToString("f4");
                }
                else string_ADC = string_ADC + string_NN;
                F_out.WriteLine(string_ADC);
            }

            // The padding in this label is meant to bring the averages under the same columns as
            // the band rows above.
            string string_average_ADC = "average (ADC)                                                            ";
            string_average_ADC = string_average_ADC + ((double)W_on_delta_left_on_bands_average_ADC).ToString("f4") + gap_after_left_sigma; 
            string_average_ADC = string_average_ADC + ((double)W_on_delta_right_on_bands_average_ADC).ToString("f4") + gap_after_right_sigma; 
            string_average_ADC = string_average_ADC + ((double)W_on_delta_high_on_bands_average_ADC).ToString("f4") + gap_after_center_sigma;
            string_average_ADC = string_average_ADC + ((double)W_on_bands_average_ADC).ToString("f4");
            F_out.WriteLine(string_average_ADC);
            F_out.WriteLine();


            F_out.WriteLine("                                                                            sigma_left_zero   sigma_right_zero   sigma_center    flux_density");

            // The JAN table repeats the ADC layout with the JAN arrays and uses the same
            // usable-band mask.
            for (int i = 0; i < W_on_bands_JAN.Length; i++) {
                string string_JAN = current_set[i].inscription + " (JAN)   ";
                if ((W_on_bands_JAN[i] != null) && !(W_on_bands_JAN[i] < -1)) {
                    string_JAN = string_JAN + ((double)W_on_delta_left_on_bands_JAN[i]).ToString("f4")  + gap_after_left_sigma;
                    string_JAN = string_JAN + ((double)W_on_delta_right_on_bands_JAN[i]).ToString("f4") + gap_after_right_sigma;
                    string_JAN = string_JAN + ((double)W_on_delta_high_on_bands_JAN[i]).ToString("f4")  + gap_after_center_sigma;
                    string_JAN = string_JAN + ((double)W_on_bands_JAN[i]).ToString("f4");
                }
                else string_JAN = string_JAN + string_NN;
                F_out.WriteLine(string_JAN);
            }

            string string_average_JAN = "average (JAN)                                                       ";
            string_average_JAN = string_average_JAN + ((double)W_on_delta_left_on_bands_average_JAN).ToString("f4") + gap_after_left_sigma; 
            string_average_JAN = string_average_JAN + ((double)W_on_delta_right_on_bands_average_JAN).ToString("f4") + gap_after_right_sigma; 
            string_average_JAN = string_average_JAN + ((double)W_on_delta_high_on_bands_average_JAN).ToString("f4") + gap_after_center_sigma; 
            string_average_JAN = string_average_JAN + ((double)W_on_bands_average_JAN).ToString("f4");
            F_out.WriteLine(string_average_JAN);

            // The list of calibration sources is appended only when the info checkbox is checked,
            // and it holds only the bands collected inside the loop.
            if (Calibration_source_info_checkBox.Checked == true) { 
                F_out.WriteLine(); F_out.WriteLine(); F_out.WriteLine();
                F_out.WriteLine("Список калибровочных источников по полосам:"); F_out.WriteLine();
                foreach (string s in sources_info) F_out.WriteLine(s);
            }

            // The file is closed before the final check, so the report is still written when no
            // band was usable.
            F_out.Close();

            // Having no usable band at all is the only case after the loop that marks the input as
            // incorrect.
            if (good_in_average == 0) {
                input_is_correct = false;
                there_are_problems = true;
                log.Add("Не откалибровано ни одной полосы.");
                return;
            }
        }
    }
}
