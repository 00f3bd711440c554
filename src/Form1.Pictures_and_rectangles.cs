/*
 * Turns observation data into JPEG pictures and text results. It draws a cut-out source, a step
 * cut from a full hourly record and a calibration source, all through a new
 * Scintillating_source.DrawPicture and its Draw_Source_Picture. It also calibrates a source band
 * by band against steps cut from hourly files of neighbouring days, and searches hourly files for
 * steps to list them in Rectangles.txt. Each method reports through two out values, a problem flag
 * and a list of Russian log lines, which callers merge into their own. Paths come from the static
 * Settings, and the instance methods also read the form's check boxes and radio buttons.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using System.IO;
using System.Collections.Generic;

using System.Globalization;


namespace Big_and_useful_program_Windows_6
{ public partial class Form1 : Form
  {

//////////////// РИСОВАНИЕ ИСТОЧНИКА

       void Source_drowing(Source.General_or_add_band_set general_or_add_band_set, Scintillating_source source, string way, string name, out bool there_are_problems, out List<string> log)
       { there_are_problems = false;
         log = new List<string>();

         // The en-US culture with a '.' separator makes a fraction such as "2.5/3" parse the same
         // way whatever the system locale is.
         NumberFormatInfo format_for_number = new CultureInfo("en-US", false).NumberFormat;
         format_for_number.NumberDecimalSeparator = ".";

         // The picture height follows the signal unless the radio button below asks for a fixed
         // share of the picture for the source.
         Scintillating_source.DrawPicture.Picture_height_regime picture_height_regime = Scintillating_source.DrawPicture.Picture_height_regime.from_signal;

         if (Picture_height_from_sourcse_radioButton.Checked == true)
          { string source_part = Source_part_in_picture_textBox.Text;
            // Only the first two parts of the split are used, so "2/3" gives 0.667 and "1/2/3"
            // gives 0.5. A single number such as "2" has no second part, throws and lands in the
            // catch.
            string[] source_part_2_numbers = source_part.Split('/');
            // This starting value is always replaced, either by the parsed quotient or by leaving
            // the method through the catch.
            double quotient = 0.6;
            try
             { quotient = double.Parse(source_part_2_numbers[0], format_for_number) / double.Parse(source_part_2_numbers[1], format_for_number); }
            catch
             { MessageBox.Show("В поле, задающем долю источника на картинке, должно быть два числа через дробь, например 2/3, 1/2");
               // Nothing is drawn or saved here, and the out values stay as set at the top: no
               // problem flag and an empty log, because the message box has already told the user.
               return;
             }
            // The share is stored on the DrawPicture type itself, not on the instance created
            // below, so it stays in force for every later drawing until it is set again.
            Scintillating_source.DrawPicture.source_part_in_total_picture_height = quotient;
            picture_height_regime = Scintillating_source.DrawPicture.Picture_height_regime.from_source;
          }

         Scintillating_source.DrawPicture DrawPicture = new Scintillating_source.DrawPicture();

         // The averaging interval is passed only when the check box is on and the setting has a
         // value; otherwise null goes to the drawer.
         double? interval_for_averaging_in_sec = null;
         if (Averaging_in_picture_checkBox.Checked == true                      &&
             Settings.interval_for_averaging_in_picture_sec.HasValue == true     ) interval_for_averaging_in_sec = Settings.interval_for_averaging_in_picture_sec;

         // When neither theoretical-spectrum radio button is checked, the path stays empty and the
         // multiplicator stays null.
         string way_to_theoretical_spectr_file = "";
         double? multiplicator_for_theoretical_spectrum = null;

         // The optimal spectrum needs the source's multiplicator to scale it point by point. When
         // the multiplicator is unknown, the problem is logged, but drawing still goes on with a
         // null multiplicator.
         if (Optimal_theoretical_spectr_radioButton.Checked == true)
          { way_to_theoretical_spectr_file = Settings.way_to_optimal_theoretical_spectr_file;
            if (source.Multiplicator_for_theoretical_spectrum_general_band_set.HasValue == true) multiplicator_for_theoretical_spectrum =  source.Multiplicator_for_theoretical_spectrum_general_band_set.Value;
            else
             { there_are_problems = true;
               log.Add("Неизвестен множитель, на который надо умножить поточечно теоретический спектр,");
               log.Add("чтобы его плато совпадало с реальным спектром.");
               log.Add("");
             }
          }
         else if (Any_theoretical_spectr_radiobutton.Checked == true)
          { way_to_theoretical_spectr_file = Settings.way_to_curved_theoretical_spectr_file; }

         // The radio buttons are tried in order and the first checked one wins. With none checked,
         // no scintillation index is drawn.
         Scintillating_source.DrawPicture.Scint_index_in_picture scint_index_in_picture = Scintillating_source.DrawPicture.Scint_index_in_picture.none;

         if (Classic_scint_index_in_picture_radioButton.Checked == true) scint_index_in_picture = Scintillating_source.DrawPicture.Scint_index_in_picture.classic;
         else if (Scint_index_form_fragment_in_picture_radioButton.Checked == true) scint_index_in_picture = Scintillating_source.DrawPicture.Scint_index_in_picture.from_partial_fragment;
         else if (Scint_index_from_power_spectrum_in_picture_radioButton.Checked == true) scint_index_in_picture = Scintillating_source.DrawPicture.Scint_index_in_picture.from_power_spectrum;

         
         // The form's check boxes are read at the moment of the call and passed as the marking,
         // spectrum, break-frequency and fragment-marking switches.
         Bitmap bitmap= DrawPicture.Draw_Source_Picture(picture_height_regime, general_or_add_band_set, name, Marking_checkBox.Checked, Spectr_drowing_checkBox.Checked, Break_freaquency_drowing_checkBox.Checked, Marking_spectrum_fragment_checkBox.Checked, way_to_theoretical_spectr_file, multiplicator_for_theoretical_spectrum, source.observation_datetime_msk, source, interval_for_averaging_in_sec, scint_index_in_picture, out bool there_are_problems_in_drowing, out List<string> drowing_log);

         // Problems found before the drawing (such as an unknown multiplicator) are kept.
         if (there_are_problems_in_drowing == true) there_are_problems = true;
         // The drawer's lines follow any lines logged above, so the multiplicator message comes
         // before the drawing messages.
         log.AddRange(drowing_log);

         // The header goes in at index 0 so that it heads both this method's own lines and the
         // lines from the drawer.
         if (there_are_problems == true)
          { log.Insert(0, "При рисовании источника " + name + " за " + source.observation_datetime_msk.ToLongDateString() + " произошла ошибка: "); }

         // The old picture is deleted first so the new JPEG replaces it under the same path. It is
         // written through a file stream, which takes the backslash path as the file calls do.
         File.Delete(way);
         // The path is used exactly as given, so the caller supplies the full file name with its
         // extension. The bitmap is disposed after saving so its image memory is released.
         using (FileStream picture_file = File.Create(way)) bitmap.Save(picture_file, ImageFormat.Jpeg);
         bitmap.Dispose();
       }

///////////////////////// КОНЕЦ РИСОВАНИЯ ИСТОЧНИКА

////////////////////////// РИСОВАНИЕ ВСПОМОГАТЕЛЬНОЙ СТУПЕНЬКИ ИЗ ФАЙЛА ЦЕЛОЙ ЗАПИСИ

        internal static void Rectangle_drowing(Scintillating_source rectangle, string way_to_directory, out bool there_are_problems, out List<string> log)
        { there_are_problems = false;
          // This list and the flag above are replaced, because both out values are handed straight
          // to the drawer below, and its results are what the caller gets.
          log = new List<string>();

          // The target folder is created on demand, so the first step drawn into a new result
          // folder does not fail.
          if (Directory.Exists(way_to_directory) == false) Directory.CreateDirectory(way_to_directory);

          Scintillating_source.DrawPicture DrawPicture = new Scintillating_source.DrawPicture();
          // The name joins the file name and the centre point, so a step centred at 3093 in file F
          // becomes Rectangle_F_3093. Two steps from one file differ only by their centres.
          string source_name = "Rectangle_" + rectangle.general_file_name + "_" + rectangle.Culmination_number_in_full_record;

          // A step is drawn plainly: height from the signal, general band set, no marking,
          // spectrum, break frequency, theoretical spectrum, averaging or scintillation index.
          Bitmap bitmap = DrawPicture.Draw_Source_Picture(Scintillating_source.DrawPicture.Picture_height_regime.from_signal, Source.General_or_add_band_set.general_band_set, source_name, false, false, false, false, null, null, rectangle.observation_datetime_msk, rectangle, null, Scintillating_source.DrawPicture.Scint_index_in_picture.none, out there_are_problems, out log);         

          // The header is inserted before the drawer's own lines, so the log opens with the file
          // and centre of the failing step.
          if (there_are_problems == true)
           { log.Insert(0, "При рисовании ступеньки, вырезанной из файла " + rectangle.general_file_name + " с центром в точке " + rectangle.Culmination_number_in_full_record + " произошла ошибка: "); }

          // An existing picture of the same step is deleted and written again, so redrawing a step
          // overwrites its old JPEG.
          string way_to_picture = way_to_directory + "\\" + source_name + ".jpg";
          File.Delete(way_to_picture);
          using (FileStream picture_file = File.Create(way_to_picture)) bitmap.Save(picture_file, ImageFormat.Jpeg);
          bitmap.Dispose();
        }

//////////////////////////////////// КОНЕЦ РИСОВАНИЯ ВСПОМОГАТЕЛЬНОЙ СТУПЕНЬКИ ИЗ ФАЙЛА ЦЕЛОЙ ЗАПИСИ


//////////////////////////////////// РИСОВАНИЕ КАЛИБРОВОЧНОГО ИСТОЧНИКА

        internal static void Calibration_source_drowing(Scintillating_source source, string source_name, string way_to_directory, out bool there_are_problems, out List<string> log)
        { there_are_problems = false;
          log = new List<string>();

          if (Directory.Exists(way_to_directory) == false) Directory.CreateDirectory(way_to_directory);

          Scintillating_source.DrawPicture DrawPicture = new Scintillating_source.DrawPicture();
          // The date from Servis.Date_for_print is appended, so pictures of one calibration source
          // on different days get separate files.
          string picture_name = source_name + "_" + Servis.Date_for_print(source.observation_datetime_msk);     

          // Unlike a step picture, marking is switched on here. The out values come straight from
          // the drawer, and no header line is added to its log.
          Bitmap bitmap = DrawPicture.Draw_Source_Picture(Scintillating_source.DrawPicture.Picture_height_regime.from_signal, Source.General_or_add_band_set.general_band_set, picture_name, true, false, false, false, null, null, source.observation_datetime_msk, source, null, Scintillating_source.DrawPicture.Scint_index_in_picture.none, out there_are_problems, out log);

          // The picture is saved even when the drawer reports problems; only the log tells the
          // caller about them.
          string way_to_picture = way_to_directory + "\\" + picture_name + ".jpg";
          File.Delete(way_to_picture);
          using (FileStream picture_file = File.Create(way_to_picture)) bitmap.Save(picture_file, ImageFormat.Jpeg);
          bitmap.Dispose();
        }

//////////////////////////////////// КОНЕЦ РИСОВАНИЯ КАЛИБРОВОЧНОГО ИСТОЧНИКА

//////////////////////////////////// КАЛИБРОВКА ИСТОЧНИКА ПО ОТДЕЛЬНЫМ ВСПОМОГАТЕЛЬНЫМ СТУПЕНЬКАМ

        void Calibration_by_rectanle(List<Current_hour> current_hours, List<Source.Rectangle_workpiece> initial_workpieces, Scintillating_source source, string way_to_directory, string name, out bool there_are_problems, out List<string> log)
        { there_are_problems = false;
          log = new List<string>();

          bool successfully;
          string mistake;

          // This collects every step cut from hourly files near the source date. Each initial
          // workpiece can add up to three, one for each of the previous, same and next day.
          List<Source.Rectangle_workpiece> creation_of_rectangles_from_current_hours = new List<Source.Rectangle_workpiece>();

          int i;
          // Each initial workpiece gives the hour and the centre point to look for, and only the
          // date is varied.
          for(i=0; i<initial_workpieces.Count; i++)
           { int current_hour = initial_workpieces[i].hour_from_file_name;
             int center_point_in_file_name = initial_workpieces[i].center_point_in_file;

             // вырезаем щтуленьки с тем же временем и центром с другой даты
             for(int increase=-1; increase<2; increase++)
              { DateTime search_hour_in_correct_format = source.observation_datetime_msk.AddHours(1);
                search_hour_in_correct_format = search_hour_in_correct_format.AddDays(increase);
                // The searched moment keeps the day from above but takes the workpiece's hour, at
                // minute and second zero.
                DateTime search_date = new DateTime(search_hour_in_correct_format.Year, search_hour_in_correct_format.Month, search_hour_in_correct_format.Day, current_hour, 0, 0);

                // The wanted file name is built in the same naming format as the source's own file
                // and for the same registrator, so steps come from matching records.
                Current_hour.File_name_type wanted_file_name_type = Current_hour.Format_identifity(source.general_file_name);
                string file_name = Current_hour.Create_file_name(search_date, source.registrator_number, wanted_file_name_type, out successfully, out mistake);

                if (successfully == false)
                 { there_are_problems = true;
                   log.Add("При попытке сформировать имя файла для поиска ступеньки произошла ошибка:");
                   log.Add(mistake);
                   return;
                 }

                // Neighbouring-day files are looked for only in the folder of the source's own
                // file.
                FileInfo source_fileinfo = new FileInfo(source.general_file_way);
                string region_in_which_file_must_be = source_fileinfo.DirectoryName;

                string way_with_need_file = region_in_which_file_must_be + "\\" + file_name;
                // A missing day is not an error; the loop just moves on to the next day.
                if (File.Exists(way_with_need_file) == false) continue;

                // Cutting failures stop the whole calibration at once, unlike missing files, which
                // are skipped.
                Source.Rectangle_workpiece current_workpiece = new Source.Rectangle_workpiece(way_with_need_file, center_point_in_file_name, out successfully, out mistake);
                if (successfully == false)
                 { there_are_problems = true;
                   log.Add("При попытке вырезать из файла " + way_with_need_file);
                   log.Add("ступеньку с центром в точке " + center_point_in_file_name + " возникли проблемы:");
                   log.Add(mistake);
                   return;
                 }

                creation_of_rectangles_from_current_hours.Add(current_workpiece);
              }
           }         

          // With no step cut at all there is nothing to calibrate against, and no result file is
          // created.
          if (creation_of_rectangles_from_current_hours.Count == 0)
           { there_are_problems = true;
             log.Add("Не сформировано ни одной ступеньки.");
             return;
           }

          // создаем файл для записи результатов
          string way_for_rectangle_calibration = way_to_directory + "\\Rectangle_calibration_" + name + "_" + Servis.Date_for_print(source.observation_datetime_msk) + ".txt";
          StreamWriter fout = null;

          // The old result is deleted before the new writer is opened, and any failure in either
          // call is reported as a bad path or a file held by another process.
          try
           { File.Delete(way_for_rectangle_calibration);
             fout = new StreamWriter(way_for_rectangle_calibration);
           }
          catch
           { there_are_problems = true;
             log.Add("Произошла ошибка при попытке обратиться по пути");
             log.Add(way_for_rectangle_calibration);
             log.Add("Проверьте корректность пути, а также не занят ли файл другим процессом.");
             return;
           }

          // прогоняем по всем полосам и составляем в текстовик

          Source.Rectangle_workpiece left_rectangle, right_rectangle;
          bool there_can_be_used_angle_hyperbola;
          bool there_are_problems_in_band;
          List<string> band_log;

          string the_rectangles_were_used_from_these_files = "";

          // The bands are taken from the source's general band set sum, and the same array labels
          // the rows of the table below.
          BSA_parameters.BSA3_band[] BSAs = source.General_band_set_sum_as_set;

          for (i=0; i<BSAs.Length; i++)
           { string into_left_inscription = BSAs[i].inscription + " (ADC)";
             string into_slope_and_in_x0_inscription = BSAs[i].inscription + " (Kelvin)";

             // Each band gets its own list of steps cut from its own channel.
             List<Scintillating_source> used_no_general_calibration_sources = new List<Scintillating_source>();
             // Every band gets the full list of cut steps together with the hourly records, and
             // the call reports which steps served as the left and right references.
             source.Calibration_by_rectangles(creation_of_rectangles_from_current_hours, used_no_general_calibration_sources, current_hours, BSAs[i], Rectangle_drowing_checkBox.Checked, way_to_directory, out there_can_be_used_angle_hyperbola, out left_rectangle, out right_rectangle, out there_are_problems_in_band, out band_log);

             // A band that fails is logged and skipped, and the remaining bands are still tried.
             if (there_are_problems_in_band == true)
              { there_are_problems = true;
                log.Add("Не удалось откалибровать источник в полосе со следующими характеристиками:");
                log.Add(BSAs[i].inscription);
                log.AddRange(band_log);
                log.Add("");
                continue;
              }

             // This is overwritten by each successful band, so the header names the steps of the
             // last band that succeeded. It stays empty when every band failed.
             the_rectangles_were_used_from_these_files = "Rectangle files: " + left_rectangle.file_name + " center " + left_rectangle.center_point_in_file;
             // The right step is named only when the angle hyperbola cannot be used; otherwise the
             // left step alone is listed.
             if (there_can_be_used_angle_hyperbola == false) the_rectangles_were_used_from_these_files += ", " + right_rectangle.file_name + " center " + right_rectangle.center_point_in_file;
           }

          int used_band_quantity = 0;

          fout.WriteLine("Source: " + name);
          fout.WriteLine("Date: " + Servis.Date_for_print(source.observation_datetime_msk));
          fout.WriteLine("Source file: " + source.general_file_name);
          fout.WriteLine(the_rectangles_were_used_from_these_files);
          fout.WriteLine();
          fout.WriteLine("                                                                            sigma_left_zero   sigma_right_zero   sigma_center    flux_density");

          // The sums start at zero and become averages over the usable bands only.
          double? av_flux_ADC = 0, av_central_sigma_ADC = 0, av_left_zero_sigma_ADC = 0, av_right_zero_sigma_ADC = 0;
          double? av_flux_Kelvin = 0, av_central_sigma_Kelvin = 0, av_left_zero_sigma_Kelvin = 0, av_right_zero_sigma_Kelvin = 0;

          double?[] Flux, In_x0_sigma, In_left_zero_sigma, In_right_zero_sigma;
          double?[] Flux_Kelvin, In_x0_sigma_Kelvin, In_left_zero_sigma_Kelvin, In_right_zero_sigma_Kelvin;

          // The per-band results are read from the source only after every band has been run
          // through the loop above.
          Flux = source.Flux_ADC_per_band; In_x0_sigma = source.Sigma_in_center_ADC_per_band; In_left_zero_sigma = source.Sigma_in_left_zero_ADC_per_band; In_right_zero_sigma = source.Sigma_in_right_zero_ADC_per_band;
          Flux_Kelvin = source.Flux_KELVIN_per_band; In_x0_sigma_Kelvin = source.Sigma_in_center_KELVIN_per_band; In_left_zero_sigma_Kelvin = source.Sigma_in_left_zero_KELVIN_per_band; In_right_zero_sigma_Kelvin = source.Sigma_in_right_zero_KELVIN_per_band;

          // A band counts as usable when its ADC flux has a value not below -1. The same test then
          // decides which rows get numbers and which get dashes.
          for(i=0; i<Flux.Length; i++)          
           { if (Flux[i].HasValue == false || Flux[i] < -1) continue;
             av_flux_ADC += Flux[i]; av_central_sigma_ADC += In_x0_sigma[i]; av_left_zero_sigma_ADC += In_left_zero_sigma[i]; av_right_zero_sigma_ADC += In_right_zero_sigma[i];
             av_flux_Kelvin += Flux_Kelvin[i]; av_central_sigma_Kelvin += In_x0_sigma_Kelvin[i]; av_left_zero_sigma_Kelvin += In_left_zero_sigma_Kelvin[i]; av_right_zero_sigma_Kelvin += In_right_zero_sigma_Kelvin[i];
             used_band_quantity++;
           }

          // With no usable band, the count is 0 and double division gives 0/0, which is NaN, so
          // the average lines read NaN. The problem itself is reported only after the file is
          // closed.
          av_flux_ADC /= used_band_quantity; av_central_sigma_ADC /= used_band_quantity; av_left_zero_sigma_ADC /= used_band_quantity; av_right_zero_sigma_ADC /= used_band_quantity;
          av_flux_Kelvin /= used_band_quantity; av_central_sigma_Kelvin /= used_band_quantity; av_left_zero_sigma_Kelvin /= used_band_quantity; av_right_zero_sigma_Kelvin /= used_band_quantity;

          // These spacers line the four numbers up under the column heads written above: left zero
          // sigma, right zero sigma, centre sigma and flux.
          string s = "           ", ss="                 ", sss="              ";
          string bad_answers = "  -  " + s + "  -  " + ss + "  -  " + sss + "  -  ";
          for (int i0 = 0; i0 < Flux.Length; i0++)
           { string line = BSAs[i0].inscription + " (ADC)        ";
             // A null flux fails the comparison with -1 and is then caught by the HasValue test,
             // so missing and too-low values both print as dashes.
             if (Flux[i0] < -1 || Flux[i0].HasValue == false) line += bad_answers;
             else line += In_left_zero_sigma[i0].Value.ToString("f4") + s + In_right_zero_sigma[i0].Value.ToString("f4") + ss + In_x0_sigma[i0].Value.ToString("f4") + sss + Flux[i0].Value.ToString("f4");
             fout.WriteLine(line);
            }

          // The average row is padded so that its numbers fall into the same columns as the band
          // rows.
          string av_in_ADC = "average (ADC)                                                            ";
          av_in_ADC += av_left_zero_sigma_ADC.Value.ToString("f4") + s + av_right_zero_sigma_ADC.Value.ToString("f4") + ss + av_central_sigma_ADC.Value.ToString("f4") + sss + av_flux_ADC.Value.ToString("f4");
          fout.WriteLine(av_in_ADC);
          fout.WriteLine();

          for (int i0 = 0; i0 < Flux.Length; i0++)
           { string line = BSAs[i0].inscription + " (KELVIN)   ";
             if (Flux_Kelvin[i0] < -1 || Flux_Kelvin[i0].HasValue == false) line += bad_answers;
             else line += In_left_zero_sigma_Kelvin[i0].Value.ToString("f4") + s + In_right_zero_sigma_Kelvin[i0].Value.ToString("f4") + ss + In_x0_sigma_Kelvin[i0].Value.ToString("f4") + sss + Flux_Kelvin[i0].Value.ToString("f4");
             fout.WriteLine(line);
           }

          string av_in_Kelvin = "average (KELVIN)                                                       ";
          av_in_Kelvin += av_left_zero_sigma_Kelvin.Value.ToString("f4") + s + av_right_zero_sigma_Kelvin.Value.ToString("f4") + ss + av_central_sigma_Kelvin.Value.ToString("f4") + sss + av_flux_Kelvin.Value.ToString("f4");
          fout.WriteLine(av_in_Kelvin);

          // The file is closed before the usable-band check, so a calibration with no usable band
          // still leaves a complete table on disk.
          fout.Close();

          // This is reported only after the table is written; the problem flag may already be set
          // by failed bands.
          if (used_band_quantity == 0)
           { there_are_problems = true;
             log.Add("Не откалибровано ни одной полосы.");
             return;
           }          
        }


/////////////////////////////////// КОНЕЦ КАЛИБРОВКИ ИСТОЧНИКА   

//////////////////////////////////// ПОИСК СТУПЕНЕК И ЗАПОЛНЕНИЕ ФАЙЛА Rectangles.txt

        /// <summary>
        /// Ищет ступеньки в часовых файлах наблюдений за даты dates (без дат - во всех выбранных файлах
        /// или во всех файлах по шаблону пути) и записывает их в файл Rectangles.txt рядом с программой.
        /// Строка файла: номера часов из имен файлов через запятую, двоеточие, номер центральной точки
        /// ступеньки в файле, например "1,5,9:3093". Строки, начинающиеся с '!', - комментарии.
        /// </summary>
        void Rectangle_Search(List<DateTime> dates, bool only_not_standart, out bool there_are_problems, out List<string> log)
        { there_are_problems = false;
          log = new List<string>();

          bool successfully;
          string mistake;

          // отбираем файлы, в которых будем искать ступеньки: по шаблону пути или выбранные вручную
          List<string> file_ways = new List<string>();
          // Files come either from the path template, using the given dates or every existing
          // folder, or from the files chosen by hand.
          if (Settings.standart_way_is_used == true)
           { List<string> directory_ways = new List<string>();
             // Without dates, every existing folder matching the template is used, and the date
             // loop below does nothing.
             if (dates.Count == 0)
              { directory_ways = BSA_parameters.All_exist_ways_from_standart_way(Settings.standart_way, out successfully, out mistake);
                if (successfully == false)
                 { there_are_problems = true;
                   log.Add("При попытке найти на Вашем компьютере все файлы, подходящие под шаблон пути " + Settings.standart_way + ", произошла ошибка:");
                   log.Add(mistake);
                   return;
                 }
              }
             // For each date, the template is expanded once per registrator, with "*registrator"
             // replaced by its number from 1 to registrator_quantity.
             foreach (DateTime date in dates)
              for (int registrator = 1; registrator <= BSA_parameters.registrator_quantity; registrator++)
              { string directory_way = BSA_parameters.Way_from_standart_way(Settings.standart_way.Replace("*registrator", registrator.ToString()), null, date, out successfully, out mistake);
                if (successfully == false)
                 { there_are_problems = true;
                   log.Add("Не удалось сформировать путь по шаблону " + Settings.standart_way + " на " + date.ToLongDateString() + ":");
                   log.Add(mistake);
                   log.Add("");
                   continue;
                 }
                // A date whose folder is missing is reported below together with the dates that
                // have no hourly files.
                if (Directory.Exists(directory_way) == true && directory_ways.Contains(directory_way) == false) directory_ways.Add(directory_way);
              }
             // Every file in each collected folder is taken; the hourly filter below drops the
             // others.
             foreach (string directory_way in directory_ways)
               foreach (FileInfo directory_file in new DirectoryInfo(directory_way).GetFiles()) file_ways.Add(directory_way + "\\" + directory_file.Name);
           }
          else
           { if (Settings.way_to_initial_file_mass == null)
              { there_are_problems = true;
                log.Add("Не выбрано ни одного файла наблюдений. Выберите файлы на вкладке 'Вырезание источника'.");
                return;
              }
             // Hand-chosen files are used as they are, and the date filter below still applies to
             // them.
             file_ways.AddRange(Settings.way_to_initial_file_mass);
           }

          // Only hourly files are searched. With dates, a file belongs to the date written at the
          // start of its name (ddmmyy), as the cutting finds files for a date.
          List<string> hour_file_ways = new List<string>();
          // A file is hourly when its name has a recognised format. With dates, its first six
          // characters must equal the day, month and two-digit year, so 5 March 2021 gives
          // "050321".
          foreach (string file_way in file_ways)
           { if (Current_hour.Format_identifity(file_way) == Current_hour.File_name_type.none) continue;
             if (dates.Count == 0) { hour_file_ways.Add(file_way); continue; }
             string file_name = new FileInfo(file_way).Name;
             foreach (DateTime date in dates)
               if (file_name.Substring(0, 6) == date.Day.ToString("d2") + date.Month.ToString("d2") + (date.Year - 2000).ToString("d2"))
                { hour_file_ways.Add(file_way); break; }
           }
          // Each requested date without any hourly file is reported separately, but the search
          // goes on with the other dates.
          foreach (DateTime date in dates)
           { string date_in_name = date.Day.ToString("d2") + date.Month.ToString("d2") + (date.Year - 2000).ToString("d2");
             bool date_has_files = false;
             foreach (string file_way in hour_file_ways)
               if (new FileInfo(file_way).Name.Substring(0, 6) == date_in_name) date_has_files = true;
             if (date_has_files == false)
              { there_are_problems = true;
                log.Add("Не найдено ни одного часового файла наблюдений за " + date.ToLongDateString() + ".");
                log.Add("");
              }
           }
          // When no file is left, the method returns before Rectangles.txt is opened, so the old
          // list is kept.
          if (hour_file_ways.Count == 0)
           { there_are_problems = true;
             log.Add("Не найдено ни одного часового файла наблюдений, в котором можно искать ступеньки. Файл Rectangles.txt не изменен.");
             return;
           }

          // These hours define standard steps. They are used to skip standard steps and to write
          // them into the header comment.
          int[] standart_hours = BSA_parameters.Standart_file_name_hours_contained_rectangle();

          // Each step is kept as the hour from its file name and its centre point in the file.
          List<int> rectangle_hours = new List<int>();
          List<int> rectangle_centers = new List<int>();
          bool any_file_was_read = false;
          int found_rectangle_quantity = 0;

          // A file that cannot be read is skipped. A file read with problems is still searched,
          // and its problems are logged.
          foreach (string file_way in hour_file_ways)
           { Current_hour current_hour = new Current_hour(file_way);
             if (current_hour.input_is_correct == false)
              { there_are_problems = true;
                log.Add("Файл " + file_way + " не прочитан по следующей причине:");
                log.AddRange(current_hour.Log_clone());
                log.Add("Произведен переход к следующему файлу.");
                log.Add("");
                continue;
              }
             any_file_was_read = true;
             if (current_hour.there_are_problems == true)
              { there_are_problems = true;
                log.Add("При чтении файла " + file_way + " возникли проблемы:");
                log.AddRange(current_hour.Log_clone());
                log.Add("");
              }

             // The step is searched in the whole hour, in the summary band (the one after the
             // declared bands) of the first beam of the first module.
             List<Scintillating_source> found_rectangles = current_hour.Rectangle_search(null, null, 1, 1, current_hour.band_quantity + 1, out successfully, out mistake);
             if (successfully == false)
              { there_are_problems = true;
                log.Add("При попытке найти ступеньки в файле " + file_way + " произошла ошибка:");
                log.Add(mistake);
                log.Add("");
                continue;
              }

             // The hour is the second '_'-separated part of the record name, so a name such as
             // "a_07_b" gives 7.
             int hour = int.Parse(current_hour.name.Split('_')[1]);
             // The standard centre depends on the record's date type: long data use their own
             // centre, and every other type uses the short one.
             int standart_center = BSA_parameters.standart_rectangle_center_short_date;
             if (current_hour.date_type == BSA_parameters.Date_type.long_data) standart_center = BSA_parameters.standart_rectangle_center_long_date;

             foreach (Scintillating_source rectangle in found_rectangles)
              { found_rectangle_quantity++;
                int center = rectangle.Culmination_number_in_full_record;

                // A step is standard when it lies in a standard hour no further than the visual
                // error from the standard centre.
                bool rectangle_is_standart = false;
                foreach (int standart_hour in standart_hours)
                  if (hour == standart_hour && Math.Abs(center - standart_center) * current_hour.sec_in_one_point <= BSA_parameters.visual_error_sec) rectangle_is_standart = true;
                // With only_not_standart set, standard steps are neither drawn nor written. They
                // are still counted in found_rectangle_quantity above.
                if (only_not_standart == true && rectangle_is_standart == true) continue;

                // Drawing happens before the duplicate check, so the same step found on several
                // dates is drawn once per date, each under its own file name.
                if (Rectangle_drowing_checkBox.Checked == true)
                 { bool drowing_has_problems;
                   List<string> drowing_log;
                   Rectangle_drowing(rectangle, Settings.way_to_result_directory + "\\Rectangles", out drowing_has_problems, out drowing_log);
                   if (drowing_has_problems == true)
                    { there_are_problems = true;
                      log.AddRange(drowing_log);
                      log.Add("");
                    }
                 }

                // The same step found on other dates in the file of the same hour is written once.
                bool rectangle_is_kept = false;
                // With 0.1 s per point and a 5 s visual error, centres up to 50 points apart in
                // the same hour count as one step. The first centre found is the one kept.
                for (int i = 0; i < rectangle_hours.Count; i++)
                  if (rectangle_hours[i] == hour && Math.Abs(rectangle_centers[i] - center) * current_hour.sec_in_one_point <= BSA_parameters.visual_error_sec) rectangle_is_kept = true;
                if (rectangle_is_kept == false)
                 { rectangle_hours.Add(hour);
                   rectangle_centers.Add(center);
                 }
              }
           }

          // Nothing read means nothing is known, and the old Rectangles.txt stays as it was.
          if (any_file_was_read == false)
           { there_are_problems = true;
             log.Add("Не прочитано ни одного файла наблюдений. Файл Rectangles.txt не изменен.");
             return;
           }
          // Unlike an unread set of files, finding no step still rewrites Rectangles.txt, leaving
          // only its comment lines.
          if (found_rectangle_quantity == 0)
           { there_are_problems = true;
             log.Add("Ни в одном из прочитанных файлов не найдено ни одной ступеньки.");
           }

          // Lines starting with '!' are comments in Rectangles.txt and carry no step.
          List<string> lines = new List<string>();
          lines.Add("! Ступеньки, найденные в файлах наблюдений.");
          lines.Add("! Формат строки: номера часов из имен файлов через запятую, двоеточие, номер центральной точки ступеньки в файле.");
          // The standard hours and both standard centres are written out so the reader knows which
          // steps were left out.
          if (only_not_standart == true)
            lines.Add("! Стандартные ступеньки (часы " + string.Join(",", standart_hours) + ", центр " + BSA_parameters.standart_rectangle_center_short_date + " для коротких данных и " + BSA_parameters.standart_rectangle_center_long_date + " для длинных) не записаны.");

          // Steps with the same centre share one line. Lines go in order of their first hour, and
          // the hours within a line ascend.
          bool[] rectangle_is_written = new bool[rectangle_hours.Count];
          // Steps are grouped only by exactly equal centres. For example, (5,3093), (1,3093),
          // (9,3093) and (2,4000) give "1,5,9:3093" and then "2:4000". Only hours from 0 to 23 are
          // written.
          for (int hour = 0; hour < 24; hour++)
            for (int i = 0; i < rectangle_hours.Count; i++)
             { if (rectangle_hours[i] != hour || rectangle_is_written[i] == true) continue;
               string line = "";
               // The scan starts at the current hour because every earlier hour has already been
               // handled by the outer loop.
               for (int line_hour = hour; line_hour < 24; line_hour++)
                 for (int j = 0; j < rectangle_hours.Count; j++)
                   if (rectangle_is_written[j] == false && rectangle_hours[j] == line_hour && rectangle_centers[j] == rectangle_centers[i])
                    { if (line != "") line += ",";
                      line += line_hour;
                      rectangle_is_written[j] = true;
                    }
               // The line always holds at least the current hour, since entry i itself matches the
               // test above.
               lines.Add(line + ":" + rectangle_centers[i]);
             }

          // Rectangles.txt sits in the program's folder, and the StreamWriter replaces its whole
          // content.
          string way_to_rectangles = Settings.way_to_exe_file_directory + "\\Rectangles.txt";
          StreamWriter fout = null;
          // When the file cannot be opened, the search results are lost and the old file stays
          // unchanged.
          try
           { fout = new StreamWriter(way_to_rectangles); }
          catch
           { there_are_problems = true;
             log.Add("Произошла ошибка при попытке обратиться по пути");
             log.Add(way_to_rectangles);
             log.Add("Проверьте корректность пути, а также не занят ли файл другим процессом.");
             return;
           }
          foreach (string line in lines) fout.WriteLine(line);
          fout.Close();
        }

//////////////////////////////////// КОНЕЦ ПОИСКА СТУПЕНЕК

    }
}
