/*
 * Runs one hard-coded catalogue pass for a single observation day and writes its results to disk.
 * It reads the day file, loads the BSA2 beam declinations, runs the VS and SA search over the RK16
 * beams, cuts each found source out of the general band set and plots it to a JPEG, then writes
 * catalogue.txt and log.txt. The log writer is opened first and closed on each of the three exit
 * paths, and a message box reports the outcome.
 */
using System.Linq;

namespace Big_and_useful_program_Windows_6 {
  public partial class Form1: System.Windows.Forms.Form {
    public partial class Scintillating_source: Source {
    internal partial class Scintillating_source_for_catalogue {
      /// <summary>
      /// Chooses whether the noise sigma is counted before or after filtration; this pass passes
      /// after_filtration to the search.
      /// </summary>
      internal enum Mode_of_sigma_count {
      before_filtration,
      after_filtration
      }
      internal static void Catalogue_debug() {
      System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();
      // Opened before anything is read, so even a failed day read leaves a log.txt; it is
      // overwritten on each run.
      System.IO.StreamWriter log_file = new System.IO.StreamWriter("log.txt");
      string way_to_day_file = @"E:\data\2011\September\surve090.911";
      Current_day Day = new Current_day(way_to_day_file);
      // On a failed read, the day's own messages are copied after the header line and flushed at
      // once, and nothing else runs.
      if (!Day.Day_is_successfully_read) {
        Log.Add("При попытке считать день наблюдений из файла по адресу " + way_to_day_file + " произошла ошибка: ");
        foreach (string message in Day.Log_clone) Log.Add(message);
        foreach (string message in Log) log_file.WriteLine(message);
        log_file.Close();
        System.Windows.Forms.MessageBox.Show("Произошла ошибка");
      } else {
        bool Sucsess = true;
        // The success flag is pre-set to true but is overwritten by the out parameter, so only the
        // call's result decides the branch.
        BSA_parameters.Reading_of_beam_declinations_BSA2(out Sucsess, out string Exception_message);
        if (!Sucsess) {
        log_file.WriteLine("При попытке считать склонения лучей из файла произошла ошибка:");
        log_file.WriteLine(Exception_message);
        log_file.Close();
        System.Windows.Forms.MessageBox.Show("Произошла ошибка");
        } else {
        // After a successful read the day's declinations are set from
        // Ideal_beam_declinations_BSA2.
        Day.real_beam_declinations = BSA_parameters.Ideal_beam_declinations_BSA2;
        Scintillating_source_for_catalogue[] Catalogue_structure;
        string[] Catalogue;
        System.Collections.Generic.List<double[]>[] Quasars_and_scint_sources;
        bool during_analysis_mistakes_exist;
        // Log is an out argument here, so later lines append to the list the search returns, not
        // to the one created above.
        Search_of_sources_by_VS_and_SA_method(
        Mode_of_sigma_count.after_filtration
        ,true, Day, 1, BSA_parameters.beam_quantity_RK16, out Catalogue_structure, out Catalogue, out Quasars_and_scint_sources, out during_analysis_mistakes_exist, out Log);
        Log.Add("Вырезание источников: ");
        for (int i = 0; i < Catalogue_structure.Length; i++) {
          Scintillating_source Src = new Scintillating_source(Day, Catalogue_structure[ i ]);
          // Sources that cannot be cut are logged with their reasons and a blank separator line,
          // then skipped with no picture.
          if (Src.source_is_cutted_from_general_band_set == false) {
            Log.Add("Источник " + Catalogue_structure[ i ] .Name_B1950 + " не был вырезан из " + Catalogue_structure[ i ] .Beam_number + " луча по следующим причинам: ");
            foreach (string message in Src.Log_clone) Log.Add(message);
            Log.Add("");
            continue;
          }
          DrawPicture drawer = new DrawPicture();
          int points_number_to_draw = 1200;
          int height = 400;
          // The bitmap is 100 px wider and 50 px taller than the 1200 by 400 plot area, so 1300 by
          // 450.
          System.Drawing.Bitmap b = new System.Drawing.Bitmap(points_number_to_draw + 100, height + 50, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
          System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
          System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Black);
          p.Width = 1;
          System.Drawing.Font New_font = new System.Drawing.Font("Times New Roman", 15, System.Drawing.FontStyle.Bold);
          System.Drawing.Font small_font = new System.Drawing.Font("Times New Roman", 10, System.Drawing.FontStyle.Bold);
          g.FillRectangle(System.Drawing.Brushes.White, 0, 0, points_number_to_draw + 100, height + 50);
          g.DrawString(Src.Name_B1950 + "_" + Day.Day.ToString("d2") + "_" + Day.Month.ToString("d2") + "_" + Day.Year, New_font,System.Drawing.Brushes.Black, 150, 3);
          double[] signal = Src.Initial_signal_in_general_band_set_clone;
          drawer.AxisSource(b, g, p, small_font, points_number_to_draw, height, signal, Src.sec_in_one_point);
          // Only the averaged series sets the Max and Min that scale the drawn curve; the raw
          // signal is used for the axes.
          double[] Collapsed = Data_processing.Averaging(signal, 5, out bool a_, out string b_);
          double Max = Collapsed.Max();
          double Min = Collapsed.Min();
          drawer.Draw_Sourse(b, g, p, New_font, points_number_to_draw, height, Max, Min, Collapsed, Src.Classic_scint_index_in_general_band_set.ToString(), Src.Scint_index_from_partial_fragment_in_general_band_set.ToString("f5"));
          // Pictures go to source_pictures under the working directory, created if absent, named
          // like the title (name_DD_MM_YYYY.JPG), and FileMode.Create overwrites an existing file.
          string pictures_directory = System.IO.Directory.GetCurrentDirectory() + @"\source_pictures";
          if (!System.IO.Directory.Exists(pictures_directory)) System.IO.Directory.CreateDirectory(pictures_directory);
          pictures_directory += @"\";
          using (System.IO.FileStream picture_file = new System.IO.FileStream(pictures_directory + Src.Name_B1950 + "_" + Day.Day.ToString("d2") + "_" + Day.Month.ToString("d2") + "_" + Day.Year + ".JPG", System.IO.FileMode.Create)) b.Save(picture_file, System.Drawing.Imaging.ImageFormat.Jpeg);
          // Graphics, pen, fonts and bitmap are released per source because a new set is made on
          // each iteration.
          g.Dispose(); p.Dispose(); New_font.Dispose(); small_font.Dispose(); b.Dispose();
        }
        // The header gives the day, the cutoff coefficient in noise sigma and the column names,
        // followed by the lines from the search.
        System.IO.StreamWriter Catalog_file = new System.IO.StreamWriter("catalogue.txt");
        Catalog_file.WriteLine("Каталог мерцающих источников, составленный по данным от " + Day.Day.ToString("d2") + " " + Day.Month.ToString("d2") + " "
         + Day.Year.ToString() + " по методике Ивана Петровича и Петра Ивановича.");
        Catalog_file.WriteLine("Уровень отсечения составлял " + coefficient_within_sigma_and_R0.ToString("f3") + " сигма шумов");
        Catalog_file.WriteLine("№   B1950          a1950        d1950     луч кульминация в массиве R № зоны кульминация в исходной записи R/local_dispersia");

        foreach (string message in Catalogue) Catalog_file.WriteLine(message);
        Catalog_file.Close();

        foreach (string message in Log) log_file.WriteLine(message);
        log_file.Close();

        // Only the search's mistake flag picks the message; sources skipped at the cutting step do
        // not change it.
        if (during_analysis_mistakes_exist == true) System.Windows.Forms.MessageBox.Show("Не все источники удалось корректно обработать, смотрите лог.");
          else System.Windows.Forms.MessageBox.Show("Программа утверждает, что она успешно выполнилась");
        }
      }
      }
    }
    }
  }
}
