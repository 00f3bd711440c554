/*
 * Defines a debug routine for an hour record and the two ways a Source is built from a recording.
 * The first Source constructor starts from catalogue coordinates and predicts the culmination. The
 * second starts from a culmination point already found in a file and works back to the
 * coordinates. Both constructors expand summed bands into their component bands and reuse an
 * already read Current_hour with the same file name before reading the file again. They size the
 * per-band result arrays and hand the rest of the setup to Service_contructor. Failures never
 * throw: they clear source_is_cutted_from_general_band_set, set the problem flags and append
 * Russian text to the instance log.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : Form
    {
        #region Current_hour class

        internal partial class Current_hour
        {
            /// <summary>
            /// Reads one fixed hour file and builds a source at a fixed culmination point in summed
            /// band 7. It draws that source, then searches the hour for rectangles and draws each
            /// one found. Pictures go to the Rectangles folder under the result directory, errors
            /// are gathered in a local log, and the outcome is shown in a message box.
            /// </summary>
            internal static void Debug()
            {
                bool no_problems_succeeded;
                string answer;
                List <string> log = new List <string>();

                // Fixed input path; the routine only works on a machine that has this file.
                string way = "C:\\01 04 2015\\010415_12_N1_00.pnt";
      
                // Construction reads the file; success is reported only through input_is_correct
                // and the instance log, not by an exception.
                Current_hour current_hour = new Current_hour(way);
                
                // On a failed read the hour's own log is copied out and printed, and nothing is
                // drawn.
                if (current_hour.input_is_correct == false) //считывание вообще не удалось
                {
                    log = current_hour.Log_clone().ToList<string>();
                    Servis.Log_print(log);
                    MessageBox.Show("Со считыванием файла возникли проблемы. См. лог.");
                }
                else
                {
                    #region Попытки нарисовать ступеньки и найти их

                    // Wraps the hour that has already been read in a list, the form in which the
                    // Source constructors look an hour up by name before reading the file from
                    // disk.
                    List<Current_hour> current_hours = new List<Current_hour>(); current_hours.Add(current_hour);
                    FileInfo observation_file_info = new FileInfo(current_hour.way);

                    List<BSA_parameters.BSA3_band> general_bands = new List<BSA_parameters.BSA3_band>();
                    // Band 7 is the sum of the beam's 6 bands: it has no place in the band table, so it
                    // is built the way Bands_from_declination builds it.
                    general_bands.Add(new BSA_parameters.BSA3_band(1, 1, 1, 7, 0, out no_problems_succeeded, out answer));

                    // Built from the file's FileInfo with a fixed culmination point index, band 7
                    // as the general set, no additional bands, no svertka and no median filter.
                    Scintillating_source src = new Scintillating_source(observation_file_info, current_hours, 3093, general_bands, null, Source.Svertka_regime.none, false);

                    Scintillating_source.DrawPicture picture = new Scintillating_source.DrawPicture();
                    bool debug_bool;
                    List<string> debug_strings;
                    string way_to_save = "Rectangle";
                    // Height is scaled from the signal and only the general band set is drawn,
                    // with every optional overlay switched off; drawing problems come back through
                    // debug_bool and debug_strings rather than as an exception.
                    Bitmap portret_debug = picture.Draw_Source_Picture(Scintillating_source.DrawPicture.Picture_height_regime.from_signal, Source.General_or_add_band_set.general_band_set, way_to_save, false, false, false, false, null, null, current_hour.begin_of_observation_DateTime, src, null, Scintillating_source.DrawPicture.Scint_index_in_picture.none, out debug_bool, out debug_strings);
                    // A drawing error is logged but does not stop the rest of the run.
                    if (debug_bool == true)
                    {
                        no_problems_succeeded = false;
                        log.Add("При рисовании ступеньки " + way_to_save + " произошла ошибка: ");
                        log.AddRange(debug_strings);
                        log.Add("");
                    }
                    // The folder is created first because File.Delete throws when the directory
                    // part of the path does not exist; it does not throw when only the file is
                    // missing.
                    string picture_way = Settings.way_to_result_directory + "\\Rectangles"; if (!System.IO.Directory.Exists(picture_way)) System.IO.Directory.CreateDirectory(picture_way);
                    picture_way = picture_way + "\\" + way_to_save + ".jpg"; System.IO.File.Delete(picture_way);
                    using (System.IO.FileStream picture_file = new System.IO.FileStream(picture_way, System.IO.FileMode.Create)) portret_debug.Save(picture_file, System.Drawing.Imaging.ImageFormat.Jpeg);

                    // The out values from the search overwrite no_problems_succeeded and answer,
                    // so what the final message reports depends on the search and the loop below.
                    List<Scintillating_source> portret_array = current_hour.Rectangle_search(null, null, 1, 1, 7, out no_problems_succeeded, out answer);
                    // Three outcomes: the search failed, nothing was found, or each found source
                    // is drawn in turn.
                    if (no_problems_succeeded == false) { log.Add(answer); Servis.Log_print(log); MessageBox.Show("С поиском ступенек возникли проблемы. См. лог."); }
                    else if (portret_array.Count == 0) MessageBox.Show("Не найдено ни одной ступеньки.");
                    else
                    {
                        for (int i = 0; i < portret_array.Count; i++)
                        {
                            // A rectangle that could not be cut still has its log appended, and it
                            // is drawn anyway.
                            if (portret_array[i].Source_is_cutted_from_general_band_set == false)
                            {
                                no_problems_succeeded = false;
                                log.AddRange(portret_array[i].Log_clone);
                                log.Add("");
                            }

                            // Each picture gets a fresh DrawPicture instance.
                            picture = new Scintillating_source.DrawPicture();

                            // The index in the list becomes the file name, so the pictures are
                            // Rectangle_0.jpg, Rectangle_1.jpg and so on, overwriting earlier
                            // runs.
                            way_to_save = "Rectangle_" + i;
                            portret_debug = picture.Draw_Source_Picture(Scintillating_source.DrawPicture.Picture_height_regime.from_signal, Source.General_or_add_band_set.general_band_set, way_to_save, false, false, false, false, null, null, current_hour.begin_of_observation_DateTime, portret_array[i], null, Scintillating_source.DrawPicture.Scint_index_in_picture.none, out debug_bool, out debug_strings);
                            if (debug_bool == true)
                            {
                                no_problems_succeeded = false;
                                log.Add("При рисовании ступеньки " + way_to_save + " произошла ошибка: ");
                                log.AddRange(debug_strings);
                                log.Add("");
                            }
                            picture_way = Settings.way_to_result_directory + "\\Rectangles"; if (!System.IO.Directory.Exists(picture_way)) System.IO.Directory.CreateDirectory(picture_way);
                            picture_way = picture_way + "\\" + way_to_save + ".jpg"; System.IO.File.Delete(picture_way);                                 
                            using (System.IO.FileStream picture_file = new System.IO.FileStream(picture_way, System.IO.FileMode.Create)) portret_debug.Save(picture_file, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                        
                        // The final message reports errors if any cut or drawing failure cleared
                        // no_problems_succeeded after the search.
                        answer = "Программа успешно выполнена.";
                        if (no_problems_succeeded == false) answer = "Возникли ошибки. См. лог.";
                        Servis.Log_print(log);
                        MessageBox.Show(answer);
                    }
                    #endregion
                }
            }



            /// <summary>
            /// Five file name layouts, short or long date in old or new format, plus none.
            /// </summary>
            internal enum File_name_type {short_date_old_format, short_date_new_format, long_date_old_format, long_date_new_format, none }

        }
        #endregion

        #region Source class
        public partial class Source
        {
            #region Fields and structures

            #region Constant fields

            /// <summary>
            /// All _sec constants are durations in seconds; this one is one hour.
            /// </summary>
            internal const double max_distance_from_nearest_beam_that_source_might_be_obderved_sec = 3600;


            private const double max_distance_from_beam_that_this_beam_might_be_additional_sec = 1200;
            
            /// <summary>
            /// Divided by seconds per point and by the cosine of the declination to give
            /// purely_source_lenght_point. For example, with 0.1 s per point at declination 60° the
            /// result is 425 / (0.1 × 0.5) = 8500 points.
            /// </summary>
            internal const double lenght_source_coefficient_sec = 425;
            internal const double lenght_reserve_for_final_cutting_sec = 60;       // Запас для усреднения в кульминации при вырезании сигнала
            internal const double multiplier_for_lenght_reserve_for_svertka = 2.5;
            internal const double max_differ_within_a_from_observ_and_cat_sec = 30;
            private const double max_differ_within_a_from_observ_in_general_and_add_beam_sec = 30;
            private const double difference_filter_step_before_svertka_sec = 1.5;
            private const double allowable_deficit_of_reserve_sec = 10;
            internal const double multiplier_allowable_differ_within_sec_in_one_point_for_current_and_additional_hour_sec = 0.01;
            private const double median_filter_window_sec = 1.5;
            protected internal const double interval_for_average_and_sigma_count_in_zero_sec = 30;
            protected internal const double interval_for_rectancle_average_sec = 1.5;
            /// <summary>
            /// 18000 s is five hours.
            /// </summary>
            protected internal const double max_distance_source_to_rectangle_to_calibration_sec = 18000;
            private const double averaging_interval_before_svertka_sec = 1;
            protected internal const int part_quantity_for_source_split_and_averaging_in_zero = 16;

            #endregion

            #region Readonly fields and properties

            /// <summary>
            /// The readonly fields below can only be set inside the constructors. date_type,
            /// general_file_name and general_file_way take the Current_hour values only when that
            /// hour was read correctly.
            /// </summary>
            internal readonly BSA_parameters.Date_type date_type;
            protected internal readonly double sec_in_one_point;                        // Секунд в одной точке записи (тип записи source_is_cutted_from_general_band_set=true)
            internal readonly DateTime observation_datetime_msk;
            internal readonly String general_file_name;
            internal readonly String general_file_way;
            #endregion

            #region Main parameters fields

            private string left_file_name;
            protected bool there_is_add_band_set = false;

            protected List<string> log = new List<string>();            //лог событий экземпляра класса


            protected double[] initial_signal_in_general_band_set;                      // Вырезанный из записи сигнал дипазона
            protected double[] initial_signal_in_add_band_set = null;

            protected int general_beam_number_BSA2;
            protected int additional_beam_number_BSA2;
            /// <summary>
            /// Taken from the first band of the general set. It is also passed to BSA3_band_return
            /// when summed bands are expanded and, in the catalogue constructor, written into the
            /// hour file name.
            /// </summary>
            protected internal readonly int? registrator_number;            //нужен для загрузки ИНДИВИДУАЛЬНОГО калибровочного сигнала

            //коллекция полос, которые выбрал пользователь
            protected List<BSA_parameters.BSA3_band> general_band_set = null;

            //полосы в том же порядке и количестве, в каком они прошли через косноструктор, разбив объединенные полосы на составляющие
            protected List<BSA_parameters.BSA3_band> general_band_set_sum_as_set;

            protected List<BSA_parameters.BSA3_band> add_band_set = null;

            protected string general_band_set_inscription;
            protected string add_band_set_inscription;


            //номер момента 0 для полной записи/вырезанной записи в general и add полосах
            // Моменты на входном массиве (тип записи source_is_cutted_from_general_band_set=false):
            protected int culmination_moment_number_in_full_record;
            /// <summary>
            /// Culmination index predicted from catalogue right ascension; only the catalogue
            /// constructor sets it.
            /// </summary>
            protected int culmination_moment_number_from_a;

            protected int culmination_number_in_cutting_record;
            protected int left_zero_number_in_cutting_record;
            protected int right_zero_number_in_cutting_record;

            protected int culmination_moment_number_in_full_record_in_add_band_set;

            protected int culmination_number_in_cutting_record_in_add_band_set;
            protected int left_zero_number_in_cutting_record_in_add_band_set;
            protected int right_zero_number_in_cutting_record_in_add_band_set;
            

            /// <summary>
            /// Right ascension is held in seconds of time (0 to 86400). Declination is held in
            /// arcseconds, limited to ±324000, which is 90°.
            /// </summary>
            protected double a_from_catalogues_sec;             //в коллекции general_band_set
            protected double d_from_catalogues_sec;             //в коллекции general_band_set
            protected double a_from_observation_sec;            //в коллекции general_band_set
            protected double a_from_observation_in_add_band_set_sec;
            protected double differense_a_from_observ_a_from_cat_sec;
            bool attention_differ_a_from_observ_within_general_and_add_band_set_is_great;
            protected double d_from_observation_sec;
            /// <summary>
            /// The catalogue constructor takes this from precession to the observation year; the
            /// observation constructor takes it from the ideal declination of the first band, or of
            /// band 1 for a summed band.
            /// </summary>
            private readonly double delta_current_year_sec;               //в коллекции general_band_set

            /// <summary>
            /// Source length in record points; it grows as 1/cos(declination), so sources far from
            /// the equator span more points.
            /// </summary>
            protected internal readonly int purely_source_lenght_point;

            /// <summary>
            /// Records which constructor was used: from_catalogue or from_observation.
            /// </summary>
            internal readonly Coordinates_from_catalogue_or_observation coordinates_from_catalogue_or_observation;

            protected System.Nullable<bool> flux_ADC_in_general_band_set_is_sucessfully_counted;
            protected System.Nullable<bool> flux_ADC_in_add_band_set_is_sucessfully_counted;
            protected System.Nullable<double> zero_level_value_in_source_max_ADC_in_general_band_set;
            protected System.Nullable<double> zero_level_value_in_source_max_ADC_in_add_band_set;
            protected System.Nullable<double> flux_ADC_in_general_band_set;
            protected System.Nullable<double> flux_ADC_in_add_band_set;
            protected System.Nullable<double> average_signal_in_left_zero;
            protected System.Nullable<double> average_signal_in_right_zero;
            protected System.Nullable<double> sigma_ADC_in_left_zero_in_general_band_set;
            protected System.Nullable<double> sigma_ADC_in_right_zero_in_general_band_set;
            protected System.Nullable<double> sigma_ADC_in_culmination_point_in_general_band_set;
            protected System.Nullable<double> sigma_ADC_in_left_zero_in_add_band_set;
            protected System.Nullable<double> sigma_ADC_in_right_zero_in_add_band_set;
            protected System.Nullable<double> sigma_ADC_in_culmination_point_in_add_band_set;

            #region Параметры для каждой полосы

            /// <summary>
            /// Each per-band array has one slot per entry of general_band_set_sum_as_set, so a
            /// summed band takes as many slots as it has component bands.
            /// </summary>
            protected System.Nullable<double>[] flux_ADC_per_band;
            protected System.Nullable<double>[] sigma_in_left_zero_ADC_per_band;
            protected System.Nullable<double>[] sigma_in_right_zero_ADC_per_band;
            protected System.Nullable<double>[] sigma_in_center_ADC_per_band;

            protected System.Nullable<double>[] flux_KELVIN_per_band;
            protected System.Nullable<double>[] sigma_in_left_zero_KELVIN_per_band;
            protected System.Nullable<double>[] sigma_in_right_zero_KELVIN_per_band;
            protected System.Nullable<double>[] sigma_in_center_KELVIN_per_band;

            protected System.Nullable<double>[] flux_JAN_per_band;
            protected System.Nullable<double>[] sigma_in_left_zero_JAN_per_band;
            protected System.Nullable<double>[] sigma_in_right_zero_JAN_per_band;
            protected System.Nullable<double>[] sigma_in_center_JAN_per_band;
            #endregion

            protected System.Nullable<bool> power_spectrum_in_add_band_set_is_sucessfully_counted;
            protected System.Nullable<bool> power_spectrum_in_general_band_set_is_sucessfully_counted;
            #endregion


            #region Fields related to additional info
            /// <summary>
            /// Starts true and is cleared by any failure in a constructor; callers check it before
            /// using the cut signal.
            /// </summary>
            protected bool source_is_cutted_from_general_band_set = true;
            protected bool source_is_cutted_from_add_band_set = false;

            protected internal readonly bool svertka_was_applied = false;
            protected internal readonly bool median_filter_was_applied = false;

            protected bool there_are_problems_in_general_band_set = false;
            protected bool there_are_problems_in_add_band_set = false;

            protected bool source_is_on_the_edge_in_general_band_set = false;
            protected bool source_is_on_the_edge_in_add_band_set = false;

            protected bool attention_flux_ADC_in_general_band_set_less_sigma_in_culmination_point = false;
            protected bool attention_flux_ADC_in_add_band_set_less_sigma_in_culmination_point = false;

            bool source_is_glued = false;


            /// <summary>
            /// Stays empty when the 1950 coordinates cannot be reached, such as a bad directory,
            /// empty bands or out-of-range coordinates.
            /// </summary>
            protected string name_B1950 = "";
            #endregion

            #endregion

            #region Конструкторы

            /// <summary>
            /// Builds a source from catalogue coordinates given for Settings.coordinate_year. It
            /// checks the inputs, names the source in B1950 form and predicts the culmination in
            /// Moscow solar time. From that it names the hour file, gets or reads the Current_hour,
            /// converts the culmination minute and second into a point index and passes that to
            /// Service_contructor.
            /// </summary>
            internal Source(string way_to_data_file_directory, DateTime observation_date_in, List<Current_hour> current_hours,
                    double a_sec_coordinate_year, double d_sec_coordinate_year, List<BSA_parameters.BSA3_band> general_bands, 
                    List<BSA_parameters.BSA3_band> add_bands, Svertka_regime svertka_regime = Svertka_regime.none, bool median_filter_is_needed = false)
                {
                    bool no_problems_succeeded = true;
                    string answer = "";

                    // A missing directory stops construction before any other field is set, so
                    // coordinates_from_catalogue_or_observation keeps its default.
                    if (Directory.Exists(way_to_data_file_directory) == false)
                    {
                        source_is_cutted_from_general_band_set = false;
                        there_are_problems_in_general_band_set = true;
                        log.Add("Директории " + way_to_data_file_directory + " не существует");
                    }
                    else
                    {
                        coordinates_from_catalogue_or_observation = Coordinates_from_catalogue_or_observation.from_catalogue;

                        // A null or empty band list leaves general_band_set null and stops
                        // construction.
                        if ((general_bands == null) || (general_bands.Count == 0))
                        {
                            source_is_cutted_from_general_band_set = false;
                            there_are_problems_in_general_band_set = true;
                            log.Add("Не указано, из каких полос нужно вырезать источник (коллекция неинициализирована или пуста).");
                        }
                        else
                        {

                            general_band_set = general_bands;
                            add_band_set = add_bands;
                            registrator_number = general_bands[0].registrator_number;
                            // A band numbered one above band_quantity_in_one_beam is replaced by
                            // bands 1 through band_quantity_in_one_beam of the same beam, in
                            // order. For example {band 2, band 7} becomes 2, 1, 2, 3, 4, 5, 6.
                            // Each lookup overwrites no_problems_succeeded and answer.
                            general_band_set_sum_as_set = new List<BSA_parameters.BSA3_band>();
                            for (int i = 0; i < general_band_set.Count; i++)
                                if (general_band_set[i].band_number != BSA_parameters.band_quantity_in_one_beam + 1)
                                    general_band_set_sum_as_set.Add(general_band_set[i]);
                                else for (int j = 1; j <= BSA_parameters.band_quantity_in_one_beam; j++) general_band_set_sum_as_set.Add(BSA_parameters.BSA3_band_return((int)registrator_number, general_band_set[i].modul_number, general_band_set[i].beam_number, j, out no_problems_succeeded, out answer));


                            a_from_catalogues_sec = a_sec_coordinate_year; d_from_catalogues_sec = d_sec_coordinate_year;
                            // Right ascension must lie within one day of time, 0 to 86400 seconds
                            // inclusive; out-of-range values mark both band sets as failed.
                            if ((a_from_catalogues_sec > 86400) || (a_from_catalogues_sec < 0))
                            {
                                source_is_cutted_from_general_band_set = false; source_is_cutted_from_add_band_set = false;
                                there_are_problems_in_general_band_set = true; there_are_problems_in_add_band_set = true;
                                log.Add("Попытка присвоить источнику прямое восхождение, равное " + (a_from_catalogues_sec / 3600.0).ToString() + " часов. Прямое восхождение должно быть больше нуля и меньше 24 ч.");
                            }
                            else if (Math.Abs(d_from_catalogues_sec) > 324000)
                            {
                                source_is_cutted_from_general_band_set = false; source_is_cutted_from_add_band_set = false;
                                there_are_problems_in_general_band_set = true; there_are_problems_in_add_band_set = true;
                                log.Add("Попытка присвоить источнику склонение, равное " + (d_from_catalogues_sec / 3600.0).ToString() + " градусов. Склонение не может превышать по модулю 90 градусов");
                            }
                            else
                            {
                                // Coordinates already given for 1950 are used as they are.
                                // Otherwise they are precessed, and no_problems_succeeded then
                                // holds the precession result; when no precession runs it still
                                // holds the last band lookup result.
                                double a_sec_1950 = a_from_catalogues_sec, d_sec_1950 = d_from_catalogues_sec;
                                if (Settings.coordinate_year != 1950)
                                    Astrometry.Precess(a_from_catalogues_sec, d_from_catalogues_sec, Settings.coordinate_year, 1950, out a_sec_1950, out d_sec_1950, out no_problems_succeeded, out answer);
                                // A precession failure is logged, but construction goes on with
                                // whatever values came back.
                                if (no_problems_succeeded == false)
                                {
                                    there_are_problems_in_general_band_set = true;
                                    log.Add("Попытка рассчитать координаты источника на 1950 г. не удалась по следующей причине:");
                                    log.Add(answer);
                                }

                                double h, m, s;
                                Astrometry.Coordinate_reduction(a_sec_1950, out h, out m, out s);
                                // The name is "B", then two-digit hours and minutes of right
                                // ascension, then the sign, two-digit degrees and one digit for
                                // tenths of a degree.
                                name_B1950 = "B" + ((int)h).ToString("d2") + ((int)m).ToString("d2");
                                string sign = "+";
                                // Tiny negative values are treated as zero so that a declination
                                // of zero gets "+".
                                if (d_sec_1950 < -0.00000001)
                                {
                                    sign = "-"; d_sec_1950 = Math.Abs(d_sec_1950);
                                }
                                Astrometry.Coordinate_reduction(d_sec_1950, out h, out m, out s);
                                // Arc minutes divided by 6 and truncated give tenths of a degree,
                                // 0 to 9. For example, −5°37′ gives 37 / 6 = 6, so the suffix is
                                // "-056".
                                name_B1950 = name_B1950 + sign + ((int)h).ToString("d2") + ((int)(m / 6)).ToString("d1");

                                // Only the calendar date is kept; the time of day in
                                // observation_date_in is dropped.
                                int day = observation_date_in.Day, month = observation_date_in.Month, year = observation_date_in.Year;
                                DateTime transit_date = new DateTime(year, month, day);
                                double a_current_year_sec, a_corrected_by_antenna_slope_sec;
                                // Precesses right ascension to the observation year and corrects
                                // it for antenna slope; the declination for the current year goes
                                // into delta_current_year_sec.
                                Astrometry.Precess_and_antenna_slope(a_from_catalogues_sec, Settings.coordinate_year, transit_date.Year, d_from_catalogues_sec, out a_current_year_sec, out a_corrected_by_antenna_slope_sec, out delta_current_year_sec);
                                double a_corrected_h, a_corrected_m, a_corrected_s;
                                Astrometry.Coordinate_reduction(a_corrected_by_antenna_slope_sec, out a_corrected_h, out a_corrected_m, out a_corrected_s);

                                double source_culmination_time_hour, source_culmination_time_minute, source_culmination_time_sec;
                                bool above_horizont;
                                double? h_horiz, ak65, az;
                                // The success flag of this call is written straight into
                                // source_is_cutted_from_general_band_set.
                                Astrometry.Moscow_Solar_Time_From_Star_Time(transit_date, a_corrected_h, a_corrected_m, a_corrected_s, out source_culmination_time_hour, out source_culmination_time_minute, out source_culmination_time_sec,
                                    out above_horizont, out h_horiz, out ak65, out az, out source_is_cutted_from_general_band_set, out answer);

                                #region Проверки, что результат разбирается законно  //мск не локального времени
                                if (source_is_cutted_from_general_band_set == false)
                                {
                                    there_are_problems_in_general_band_set = true;
                                    log.Add("При попытке рассчитать момент кульминации источника по московскому солнечному времени на основе его прямого восхождения произошла ошибка:");
                                    log.Add(answer);
                                    log.Add("");
                                }
                                else
                                {

                                    // The hour file is named after the culmination hour plus one.
                                    // For example, a culmination at 13:42 on 1 April 2015 with
                                    // registrator 1 gives "010415_14_N1_00.pnt". A culmination in
                                    // hour 23 rolls over to the next day's file.
                                    DateTime file_datetime = transit_date.AddHours((int)source_culmination_time_hour + 1);
                                    this.general_file_name = file_datetime.Day.ToString("d2") + file_datetime.Month.ToString("d2") + (file_datetime.Year - 2000).ToString("d2") + "_" + file_datetime.Hour.ToString("d2") + "_N" +  registrator_number + "_00.pnt";

                                    Current_hour current_hour = null;
                                    // An hour already read, correctly read and having the same
                                    // name is reused, and the file is not read again.
                                    for (int i = 0; i < current_hours.Count;i++) 
                                        if ((current_hours[i] != null)&& (current_hours[i].input_is_correct) &&(current_hours[i].name == this.general_file_name))
                                        {
                                            current_hour = current_hours[i];break;
                                        }
                                    // A newly read hour is not added to current_hours, so each
                                    // later source asking for it reads the file again.
                                    if (current_hour == null) current_hour = new Current_hour(way_to_data_file_directory + "\\" + this.general_file_name);


                                    if (current_hour.input_is_correct == false) //считывание вообще не удалось
                                    {
                                        source_is_cutted_from_general_band_set = false; there_are_problems_in_general_band_set = true;
                                        log.Add("Не считаны параметры наблюдений за данный день. Причины:");
                                        string[] tmp_log = current_hour.Log_clone();
                                        foreach (string line in tmp_log) log.Add(line); log.Add("");
                                    }
                                    else
                                    {    
                                        
                                        // The file name and path are replaced by the values the
                                        // hour itself holds.
                                        this.general_file_name = current_hour.name; this.general_file_way = current_hour.way; this.date_type = current_hour.date_type;

//сформировать массив BSA3_band из общей части
                                        general_band_set_sum_as_set = new List<BSA_parameters.BSA3_band>();
                                        for (int i = 0; i < general_band_set.Count; i++)
                                            if (general_band_set[i].band_number != BSA_parameters.band_quantity_in_one_beam + 1)
                                                general_band_set_sum_as_set.Add(general_band_set[i]);
                                            else for (int j = 1; j <= BSA_parameters.band_quantity_in_one_beam; j++) general_band_set_sum_as_set.Add(BSA_parameters.BSA3_band_return((int)registrator_number, general_band_set[i].modul_number, general_band_set[i].beam_number, j, out no_problems_succeeded, out answer));


                                        // The twelve per-band result arrays (ADC, kelvin and
                                        // Jansky values, each with flux and three sigmas) are
                                        // created empty, with every slot null.
                                        int general_band_set_count = general_band_set_sum_as_set.Count;

                                        flux_ADC_per_band = new double?[general_band_set_count];
                                        sigma_in_center_ADC_per_band = new double?[general_band_set_count];
                                        sigma_in_left_zero_ADC_per_band = new double?[general_band_set_count];
                                        sigma_in_right_zero_ADC_per_band = new double?[general_band_set_count];

                                        flux_KELVIN_per_band = new double?[general_band_set_count];
                                        sigma_in_center_KELVIN_per_band = new double?[general_band_set_count];
                                        sigma_in_left_zero_KELVIN_per_band = new double?[general_band_set_count];
                                        sigma_in_right_zero_KELVIN_per_band = new double?[general_band_set_count];


                                        flux_JAN_per_band = new double?[general_band_set_count];
                                        sigma_in_center_JAN_per_band = new double?[general_band_set_count];
                                        sigma_in_left_zero_JAN_per_band = new double?[general_band_set_count];
                                        sigma_in_right_zero_JAN_per_band = new double?[general_band_set_count];



                                        sec_in_one_point = current_hour.sec_in_one_point;

                                        // The culmination minute and second are turned into a
                                        // point index from the start of the hour. For example, 42
                                        // min 30 s at 0.1 s per point gives 2550 / 0.1 = 25500.
                                        culmination_moment_number_from_a = (int)Math.Round((source_culmination_time_minute * 60.0 + source_culmination_time_sec) / sec_in_one_point);
                                        // Arcseconds are turned into radians by multiplying by π /
                                        // 648000, since 648000 arcseconds make 180°.
                                        double delta_current_year_rad = delta_current_year_sec * Math.PI / 648000;
                                        purely_source_lenght_point = (int)Math.Round((lenght_source_coefficient_sec / (sec_in_one_point*Math.Cos(delta_current_year_rad))));


                                        // Receives the predicted culmination index and the
                                        // current-year declination; the steps after this one read
                                        // culmination_moment_number_in_full_record.
                                        Service_contructor(current_hour, current_hours, delta_current_year_sec, culmination_moment_number_from_a, svertka_regime, median_filter_is_needed);


                                        // The culmination time is the start of the hour record
                                        // plus the culmination index times the seconds per point.
                                        observation_datetime_msk = current_hour.begin_of_observation_DateTime.AddSeconds(culmination_moment_number_in_full_record * sec_in_one_point);
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                }

        /// <summary>
        /// Builds a source from a hour file and a culmination point index already found in it. It
        /// gets or reads the hour, derives the declination and source length from the band
        /// geometry, and recovers the 1950 coordinates from the sidereal time at the start of the
        /// record. Then it passes the given point to Service_contructor.
        /// </summary>
        internal Source(FileInfo observation_file, List<Current_hour> current_hours, int point_number_in,
            List<BSA_parameters.BSA3_band> general_bands, List<BSA_parameters.BSA3_band> add_bands, Svertka_regime svertka_regime = Svertka_regime.none, bool median_filter_is_needed = false)
        {
            bool no_problems_succeeded = true;
            string answer = "";

            // Set before any check, so it holds from_observation even when construction fails.
            coordinates_from_catalogue_or_observation = Coordinates_from_catalogue_or_observation.from_observation;

            // The name and path come from the FileInfo; once the hour is read they are replaced by
            // the hour's own values.
            string dir_name; 
            dir_name = observation_file.DirectoryName; 
            general_file_name = observation_file.Name;
            general_file_way = observation_file.FullName;
            if ((general_bands == null) || (general_bands.Count == 0))
            {
                source_is_cutted_from_general_band_set = false;
                there_are_problems_in_general_band_set = true;
                log.Add("Не указано, из каких полос нужно вырезать источник (коллекция неинициализирована или пуста).");
            }
            else
            {

                general_band_set = general_bands;
                add_band_set = add_bands;

                #region Проверки, что результат разбирается законно  //мск не локального времени
                // The index must be positive; zero or negative stops construction with the
                // per-band arrays left unallocated.
                if (point_number_in <= 0)
                {
                    there_are_problems_in_general_band_set = true;
                    source_is_cutted_from_general_band_set = false;
                    log.Add("В качестве номера точки кульминации в файле передано число " + point_number_in);
                    log.Add("Значение должно быть положительным");
                }
                else
                {
                    registrator_number = general_bands[0].registrator_number;
                    general_band_set_sum_as_set = new List<BSA_parameters.BSA3_band>();
                    for (int i = 0; i < general_band_set.Count; i++)
                        if (general_band_set[i].band_number != BSA_parameters.band_quantity_in_one_beam + 1)
                            general_band_set_sum_as_set.Add(general_band_set[i]);
                        else for (int j = 1; j <= BSA_parameters.band_quantity_in_one_beam; j++) general_band_set_sum_as_set.Add(BSA_parameters.BSA3_band_return((int)registrator_number, general_band_set[i].modul_number, general_band_set[i].beam_number, j, out no_problems_succeeded, out answer));

                    //сначала проверяет, не считывали ли мы этот файл уже до этого
                    Current_hour current_hour = null;
                    // Looked up by the file name alone, so an hour with the same name from another
                    // directory would be reused.
                    for (int i = 0; i < current_hours.Count; i++)
                        if ((current_hours[i] != null) && (current_hours[i].input_is_correct) && (current_hours[i].name == this.general_file_name))
                        {
                            current_hour = current_hours[i]; break;
                        }
                    // As in the other constructor, a newly read hour is not added to the caller's
                    // list.
                    if (current_hour == null) current_hour = new Current_hour(dir_name + "\\" + this.general_file_name); 

                    if (current_hour.input_is_correct == false) //считывание вообще не удалось
                    {
                        source_is_cutted_from_general_band_set = false; there_are_problems_in_general_band_set = true;
                        log.Add("Не считаны параметры наблюдений за данный день. Причины:");
                        string[] tmp_log = current_hour.Log_clone();
                        foreach (string line in tmp_log) log.Add(line); log.Add("");
                    }
                    else
                    {

                        this.general_file_name = current_hour.name; this.general_file_way = current_hour.way; this.date_type = current_hour.date_type;

                        int general_band_set_count = general_band_set_sum_as_set.Count;
                            
                        flux_ADC_per_band = new double?[general_band_set_count];
                        sigma_in_center_ADC_per_band = new double?[general_band_set_count];
                        sigma_in_left_zero_ADC_per_band = new double?[general_band_set_count];
                        sigma_in_right_zero_ADC_per_band = new double?[general_band_set_count];

                        flux_KELVIN_per_band = new double?[general_band_set_count];
                        sigma_in_center_KELVIN_per_band = new double?[general_band_set_count];
                        sigma_in_left_zero_KELVIN_per_band = new double?[general_band_set_count];
                        sigma_in_right_zero_KELVIN_per_band= new double?[general_band_set_count];


                        flux_JAN_per_band = new double?[general_band_set_count];
                        sigma_in_center_JAN_per_band = new double?[general_band_set_count];
                        sigma_in_left_zero_JAN_per_band = new double?[general_band_set_count];
                        sigma_in_right_zero_JAN_per_band = new double?[general_band_set_count];
                        

                        sec_in_one_point = current_hour.sec_in_one_point;
                        // The first band's ideal declination, in arcseconds, sets the source
                        // length; every other band in the set is ignored here.
                        delta_current_year_sec = general_band_set[0].ideal_declination;
                        double delta_current_year_rad = delta_current_year_sec * Math.PI / 648000;

                        purely_source_lenght_point = (int)Math.Round((lenght_source_coefficient_sec / (sec_in_one_point * Math.Cos(delta_current_year_rad))));

                        // Provisional value; if construction reaches Service_contructor, it is
                        // replaced by the culmination time below.
                        observation_datetime_msk = current_hour.begin_of_observation_DateTime;
                        DateTime time = current_hour.begin_of_observation_DateTime; 
                        double star_time_sec_hour, star_time_sec_minute, star_time_sec_second;
                        // Sidereal time at the start of the record, added up into seconds of the
                        // day.
                        Astrometry.Star_Time(time, out star_time_sec_hour, out star_time_sec_minute, out star_time_sec_second);
                        double star_time_sec = star_time_sec_hour * 3600.0 + star_time_sec_minute * 60.0 + star_time_sec_second; //круг в секундах
                        
                        double declination_sec = general_band_set[0].ideal_declination;
                        // A summed band has no usable declination of its own, so band 1 of the
                        // same beam is looked up in its place.
                        if (general_band_set[0].band_number == BSA_parameters.band_quantity_in_one_beam + 1)
                        {
                            BSA_parameters.BSA3_band band = BSA_parameters.BSA3_band_return(general_band_set[0].registrator_number, general_band_set[0].modul_number, general_band_set[0].beam_number, 1, out  source_is_cutted_from_general_band_set, out answer);
                            if (source_is_cutted_from_general_band_set == false)
                            {
                                there_are_problems_in_add_band_set = true;
                                there_are_problems_in_general_band_set = true;
                                source_is_cutted_from_add_band_set = false;


                                log.Add("При попытке найти 1-ю полосу луча со следующими параметрами:"); 
                                log.Add("Регистратор: " + general_band_set[0].registrator_number);
                                log.Add("Модуль: " + general_band_set[0].modul_number); 
                                log.Add("Луч: " + general_band_set[0].beam_number);
                                log.Add("возникли проблемы:"); log.Add(answer);
                                // Returns early, leaving name_B1950 empty and
                                // observation_datetime_msk at the start of the record.
                                return;
                            }
                            declination_sec = band.ideal_declination;
                            // The declination and the source length are those of band 1 too.
                            delta_current_year_sec = declination_sec;
                            purely_source_lenght_point = (int)Math.Round((lenght_source_coefficient_sec / (sec_in_one_point * Math.Cos(delta_current_year_sec * Math.PI / 648000))));
                        }


                        double a_sec_1950, d_sec_1950;
                        // Works back from the culmination point, seconds per point, observation
                        // year, declination and sidereal time to right ascension and declination
                        // for 1950.
                        Astrometry.Coordinates_from_apparent_culmination_moment(
                            point_number_in, current_hour.sec_in_one_point, time.Year, 1950, declination_sec, star_time_sec,
                            out a_sec_1950, out d_sec_1950,
                            out no_problems_succeeded, out answer);
                        // A failure here only logs and leaves name_B1950 empty; Service_contructor
                        // still runs afterwards.
                        if (no_problems_succeeded == false)
                        {
                            there_are_problems_in_general_band_set = true;
                            log.Add("При попытке рассчитать коордианты на 1950 г. источника с точкой кульминации " + point_number_in + " " + 
                                general_band_set_inscription + " произошла ошибка:");
                            log.Add(answer);
                        }
                        else
                        {
                            double h, m, s;
                            Astrometry.Coordinate_reduction(a_sec_1950, out h, out m, out s);
                            name_B1950 = "B" + ((int)h).ToString("d2") + ((int)m).ToString("d2");
                            string sign = "+";
                            if (d_sec_1950 < -0.00000001)
                            {
                                sign = "-"; d_sec_1950 = Math.Abs(d_sec_1950);
                            }
                            Astrometry.Coordinate_reduction(d_sec_1950, out h, out m, out s);
                            name_B1950 = name_B1950 + sign + ((int)h).ToString("d2") + ((int)(m / 6)).ToString("d1");
                        }


                        // The given point index is passed as the culmination moment; for a summed
                        // band the declination passed is band 1's.
                        Service_contructor(current_hour, current_hours, declination_sec, point_number_in, svertka_regime, median_filter_is_needed);

                        // Same formula as in the catalogue constructor: start of the record plus
                        // the culmination index times the seconds per point.
                        observation_datetime_msk = current_hour.begin_of_observation_DateTime.AddSeconds(culmination_moment_number_in_full_record * sec_in_one_point);
                    }

                }
                #endregion
            }
        }

            #endregion
        }
        #endregion
    }
}
