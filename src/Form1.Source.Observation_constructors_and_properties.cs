/*
 * Cuts a window of one beam's record around a source's culmination point and derives the source's
 * position data from it. There are two entry paths: a beam number plus a culmination point, or a
 * scintillating-source catalogue entry. Both constructors check that the day was read and work out
 * the source width in points from declination. They then copy a fragment from Current_day, shift
 * the signal so it is non-negative, and place the culmination and both zero points inside the cut.
 * Failures never throw; they go into log and the flags, so callers must check
 * Source_is_cutted_from_general_band_set before reading the signal. Array-returning members hand
 * out copies. The static helpers predict the record file names in which a source culminates and
 * keep only those dates whose files are present.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        public partial class Source
  {
    #region Constructores
    /// <summary>
    /// конструктор для вырезки источника из записи по его прямому восхождению и склонению
    /// </summary>
    internal Source(Current_day current_day, int beam_number, int apparent_culmination_point,
      bool there_are_problems_on_input, List<string> log_input)
    {
      // Set before the read check, so the coordinate origin is recorded even when the constructor
      // returns early.
      coordinates_from_catalogue_or_observation = Form1.Source.Coordinates_from_catalogue_or_observation.from_observation;

      // An unread day only clears the cut flag and logs a message;
      // there_are_problems_in_general_band_set is left unchanged on this path.
      if (current_day.Day_is_successfully_read == false)
      {
        this.source_is_cutted_from_general_band_set = false;
        log.Add("Соответствующий день наблюдений не прочитан из файла");
        return; 
      }

      // Only the calendar date is taken, so the time part is midnight.
      observation_datetime_msk = new DateTime(current_day.Year, current_day.Month, current_day.Day);

      // Seconds of record per sample point; both the source width and the margin of the cut are
      // converted to points with it.
      sec_in_one_point = BSA_parameters.sec_in_one_point_RK16;

      string mistake_information;

      // Beam numbers are 1-based, running from 1 to
      // BSA_parameters.beam_quantity_RK16 inclusive. Zero and negative numbers
      // are rejected.
      if (beam_number <= 0 || beam_number > BSA_parameters.beam_quantity_RK16)
      {
        source_is_cutted_from_general_band_set = false;
        there_are_problems_in_general_band_set = true;
        log.Add("Попытка вырезать источник из луча номер " + beam_number + ". Лучи нумеруются с 1 по " + BSA_parameters.beam_quantity_RK16 + ".");
        return;
      }
      // The beam number is stored only after the 1-based range check has passed.
      general_beam_number_BSA2 = beam_number;

      // The per-day declination array is indexed directly by the 1-based beam number. The value is
      // in arcseconds, as the conversion to radians below shows.
      delta_current_year_sec = current_day.real_beam_declinations[beam_number];
      culmination_moment_number_in_full_record = apparent_culmination_point;

      // Derives right ascension and declination (epoch Settings.coordinate_year) from the
      // culmination point. The same call also decides the cut flag, so a failure here stops the
      // constructor before any signal is copied.
      Astrometry.Coordinates_from_apparent_culmination_moment
        (culmination_moment_number_in_full_record, sec_in_one_point, current_day.Year, Settings.coordinate_year, delta_current_year_sec,
          current_day.Begin_in_star_time_sec, out a_from_observation_sec, out d_from_observation_sec,
            out this.source_is_cutted_from_general_band_set, out mistake_information);

      if (!this.source_is_cutted_from_general_band_set)
      {
        there_are_problems_in_general_band_set = true;
        log.Add("При попытке определить прямое восхождение источника по введенному номеру точки кульминации (" + culmination_moment_number_in_full_record + ") произошла ошибка: ");
        log.Add(mistake_information);
        return;
      }

      // Arcseconds to radians: 180·3600 arcseconds map to π, so 324000 arcseconds (90°) give π/2.
      double delta_rad = delta_current_year_sec * Math.PI / (180.0 * 3600.0);

      // Source width in points grows as 1/cos δ, because a source at high declination takes longer
      // to cross the beam. For example, if coefficient/sec_in_one_point were 100, δ = 60° gives
      // cos = 0.5 and a width of 200 points.
      purely_source_lenght_point = (int)Math.Round(lenght_source_coefficient_sec / (sec_in_one_point * Math.Cos(delta_rad)));
      // The cut is the source width plus a margin of 120 seconds of record converted to points; at
      // 0.1 s per point that would be 1200 extra points.
      int needed_cutting_lenght = purely_source_lenght_point + (int)Math.Round(120 / sec_in_one_point);
      //сделанная выше подгонка коэффициента для вычисления lenght_source_coefficient_sec подходит для данной длины вырезаемой из записи 
      //окрестности источника, при других параметрах (120, умноженное на коэффициент для вычисления sec_in_one_point) этот аппарат не работает
      
      int fragment_begin_number_in_full_record;
      
      // Copies needed_cutting_lenght points centred on the culmination point. It reports where the
      // fragment starts in the full record and whether the window touched the record's edge.
      current_day.Copy_fragment_of_beam_by_center_and_lenght_of_fragment(general_beam_number_BSA2, culmination_moment_number_in_full_record,
        needed_cutting_lenght, out initial_signal_in_general_band_set, out this.source_is_cutted_from_general_band_set,
          out this.source_is_on_the_edge_in_general_band_set, out mistake_information, out fragment_begin_number_in_full_record);//initial_signal_in_general_band_set все дальнейшие методы работают с этим массивом

      if (!this.source_is_cutted_from_general_band_set)
      {
        there_are_problems_in_general_band_set = true;
        log.Add("При попытке вырезать источник из луча по введенной точке кульминаци произошла ошибка:");
        log.Add(mistake_information);
        return;
      }

      // Shifts the whole fragment up by its minimum when that minimum is negative, so the lowest
      // sample becomes 0: [-3, 2, 5] becomes [0, 5, 8]. A fragment with no negative values is left
      // untouched.
      double min_sig = initial_signal_in_general_band_set.Min();

      if (min_sig < 0)
      {
        for (int i = 0; i < initial_signal_in_general_band_set.Length; i++)
          initial_signal_in_general_band_set[i] = initial_signal_in_general_band_set[i] - min_sig;
      }
      

      //проставление пользовательских предупреждений:
      if (there_are_problems_on_input)
      {
        // Caller-supplied warnings raise the problems flag even if log_input turns out to be null.
        // In that case the swallowed NullReferenceException just means no messages are copied.
        this.there_are_problems_in_general_band_set = true;
        try
        {
          foreach (string message in log_input)
            this.log.Add(message);
        }
        catch (NullReferenceException) { }
      }
      // A window that hit the record's edge is reported as a problem but does not abort
      // construction.
      if (this.source_is_on_the_edge_in_general_band_set)
      {
        this.there_are_problems_in_general_band_set = true;
        this.log.Add("Внимание! источник находится на краю записи. Возможны проблемы с его обработкой.");
      }

      //расчет серединной и граничной точек в вырезке
      culmination_number_in_cutting_record = culmination_moment_number_in_full_record - fragment_begin_number_in_full_record;
      // The zero points sit half a source width either side of the culmination point, measured in
      // cut coordinates. Example: culmination 5000 and fragment start 4400 give 600; width 201
      // gives Math.Round(100.5) = 100 (round-half-to-even), so left is 500 and right is 700.
      left_zero_number_in_cutting_record = culmination_number_in_cutting_record - (int)Math.Round(purely_source_lenght_point / 2.0);
      right_zero_number_in_cutting_record = culmination_number_in_cutting_record + (int)Math.Round(purely_source_lenght_point / 2.0);

      #region Расчет названия источника по 1950
      // These default to the unprecessed values, which are used as they stand when the working
      // epoch is already 1950.
      double a_from_observation_sec_precessed_to_1950 = a_from_observation_sec, d_from_observation_sec_precessed_to_1950 = d_from_observation_sec;
      // Precession runs only when the working epoch is not 1950. If it fails, the failure is
      // logged under the general-band flag and the name is still built from the values the call
      // returned.
      if (Settings.coordinate_year != 1950)
      {
        bool precess_is_correct;
        Astrometry.Precess(a_from_observation_sec, d_from_observation_sec, Settings.coordinate_year, 1950,
          out a_from_observation_sec_precessed_to_1950, out d_from_observation_sec_precessed_to_1950,
          out precess_is_correct, out mistake_information);
        if (!precess_is_correct)
        {
          this.there_are_problems_in_general_band_set = true;
          this.log.Add("При попытке пересчитать координаты источника на 1950 г. для формирования имени В1950 произошла ошибка:");
          this.log.Add(mistake_information);
        }
      }

      double RA_hours, RA_minutes, RA_sec;
      double Dec_degrees, Dec_mins, Dec_mins_sec;

      // The RA part of the name takes whole hours and minutes, each truncated and zero-padded to
      // two digits; 5 h 34 m 31.9 s gives "B0534".
      Astrometry.Coordinate_reduction(a_from_observation_sec_precessed_to_1950, out RA_hours, out RA_minutes, out RA_sec);
      name_B1950 = "B" + ((int)RA_hours).ToString("d2") + ((int)RA_minutes).ToString("d2");

      // The sign test has a tolerance of 1e-8, so values between -1e-8 and 0 are named with "+". A
      // negative declination is made positive before being split into degrees and minutes.
      string dec_sign = "+";
      if(d_from_observation_sec_precessed_to_1950 < -1e-8)
      {
        dec_sign = "-";
        d_from_observation_sec_precessed_to_1950 = Math.Abs(d_from_observation_sec_precessed_to_1950);
      }
      Astrometry.Coordinate_reduction(d_from_observation_sec_precessed_to_1950, out Dec_degrees, out Dec_mins, out Dec_mins_sec);
      // Two degree digits are followed by one digit of tenths of a degree, which is minutes
      // divided by 6 and truncated. 22°01′ gives "+220" and 22°59′ gives 59/6 = 9.83, hence
      // "+229", so a full name looks like "B0534+220".
      name_B1950 += dec_sign + ((int)Dec_degrees).ToString("d2") + ((int)(Dec_mins / 6.0)).ToString("d1");
      #endregion

      // For example, beam 17 gives "17-th beam".
      this.general_band_set_inscription = general_beam_number_BSA2 + "-th beam";
      
    }
    /// <summary>
    /// конструктор для вырезки из готовдых данных о мерцающем источнике, прочитанных из файла каталога мерцающих 
    /// источников
    /// </summary>
    internal Source(Current_day current_day, Scintillating_source.Scintillating_source_for_catalogue scintillating_source_for_catalogue)
    {
      // Same early return as the other constructor: only the cut flag is cleared and a message is
      // logged.
      if (current_day.Day_is_successfully_read == false)
      {
        this.source_is_cutted_from_general_band_set = false;
        log.Add("Соответствующий день наблюдений не прочитан из файла");
        return;
      }
      this.observation_datetime_msk = new DateTime(current_day.Year, current_day.Month, current_day.Day);
      // Catalogue-based sources are also marked as coming from observation, since their
      // coordinates were measured from an earlier record.
      this.coordinates_from_catalogue_or_observation = Form1.Source.Coordinates_from_catalogue_or_observation.from_observation;

      sec_in_one_point = BSA_parameters.sec_in_one_point_RK16;

      string mistake_information;

      // An entry that failed to form is rejected, and all of its own log lines are copied here
      // after a header.
      if (scintillating_source_for_catalogue.Source_is_sucesfully_formed == false)//то есть метод инициализации перегруженного мерцающего источника вернул false
      {
        this.source_is_cutted_from_general_band_set = false;
        this.there_are_problems_in_general_band_set = true;
        this.log.Add("Конструктору мерцающего источника были переданы неверные данные");
        this.log.Add("Подробности:");
        foreach (string problem in scintillating_source_for_catalogue.Log_clone)
          this.log.Add(problem);
        return;
      }
      this.a_from_observation_sec = scintillating_source_for_catalogue.A_from_observation_sec;
      this.d_from_observation_sec = scintillating_source_for_catalogue.D_from_observation_sec;
      this.general_beam_number_BSA2 = scintillating_source_for_catalogue.Beam_number;
      this.name_B1950 = scintillating_source_for_catalogue.Name_B1950;
      this.culmination_moment_number_in_full_record = scintillating_source_for_catalogue.Culmination_point_in_initial_record;
      // The problems flag is inherited from the catalogue entry, so a flagged entry stays flagged
      // even if cutting succeeds.
      this.there_are_problems_in_general_band_set = scintillating_source_for_catalogue.There_are_problems_with_source;

      // Unlike the other constructor, this one uses the ideal beam declinations rather than the
      // day's real ones. The beam number comes from the catalogue entry and is not range-checked
      // here.
      this.delta_current_year_sec = Form1.BSA_parameters.Ideal_beam_declinations_BSA2[general_beam_number_BSA2];

      double delta_rad = delta_current_year_sec * Math.PI / (180.0 * 3600.0);

      purely_source_lenght_point = (int)Math.Round(lenght_source_coefficient_sec / (sec_in_one_point * Math.Cos(delta_rad)));
      int needed_cutting_lenght = purely_source_lenght_point + (int)Math.Round(120 / sec_in_one_point);

      int fragment_begin_number_in_full_record;

      current_day.Copy_fragment_of_beam_by_center_and_lenght_of_fragment(general_beam_number_BSA2,
        culmination_moment_number_in_full_record, needed_cutting_lenght, out initial_signal_in_general_band_set,
          out this.source_is_cutted_from_general_band_set, out this.source_is_on_the_edge_in_general_band_set,
            out mistake_information, out fragment_begin_number_in_full_record);//initial_signal_in_general_band_set - все дальнейшие методы работают с этим массивом

      if (!this.source_is_cutted_from_general_band_set)
      {
        this.there_are_problems_in_general_band_set = true;
        this.log.Add("При попытке вырезать источник из луча по введенной точке кульминаци произошла ошибка:");
        this.log.Add(mistake_information);
        return;
      }

      // The catalogue entry's log is repeated only when the inherited flag is set. The edge check
      // below runs afterwards, so an edge-only problem adds just its own warning.
      if (this.there_are_problems_in_general_band_set)
      {
        this.log.Add("Внимание! С источником " + this.name_B1950 + " существуют проблемы: ");
        try
        {
          foreach (string message in scintillating_source_for_catalogue.Log_clone)
            this.log.Add(message);
        }
        catch (NullReferenceException) { }
      }
      if (this.source_is_on_the_edge_in_general_band_set)
      {
        this.there_are_problems_in_general_band_set = true;
        this.log.Add("Внимание! источник находится на краю записи. Возможны проблемы с его обработкой.");
      }

      double min_sig = initial_signal_in_general_band_set.Min();
      if (min_sig < 0)
      {
        for (int i = 0; i < initial_signal_in_general_band_set.Length; i++)
          initial_signal_in_general_band_set[i] = initial_signal_in_general_band_set[i] - min_sig;
      }

      // Same cut-coordinate arithmetic as in the other constructor: culmination minus fragment
      // start, with the zero points half a rounded width on each side.
      culmination_number_in_cutting_record = culmination_moment_number_in_full_record - fragment_begin_number_in_full_record;
      left_zero_number_in_cutting_record = culmination_number_in_cutting_record - (int)Math.Round(purely_source_lenght_point / 2.0);
      right_zero_number_in_cutting_record = culmination_number_in_cutting_record + (int)Math.Round(purely_source_lenght_point / 2.0);

      this.general_band_set_inscription = general_beam_number_BSA2 + "-th beam";
      // Reads there_is_add_band_set as it currently stands; this constructor never assigns it.
      if(there_is_add_band_set)
        this.add_band_set_inscription = additional_beam_number_BSA2 + "-th beam";
    }

    #endregion

    #region Свойства без модификаторов доступа
    internal string Left_file_name
    {
      get { return this.left_file_name; }
    }
    internal bool Source_is_cutted_from_general_band_set
    {
      get { return this.source_is_cutted_from_general_band_set; }
    }
    internal bool Source_is_cutted_from_add_band_set
    {
      get { return this.source_is_cutted_from_add_band_set; }
    }
    internal bool There_are_problems_in_general_band_set
    {
      get { return this.there_are_problems_in_general_band_set; }
    }
    internal bool There_are_problems_in_add_band_set
    {
      get { return this.there_are_problems_in_add_band_set; }
    }
    protected internal bool? Power_spectrum_in_general_band_set_is_counted
    {
      get { return this.power_spectrum_in_general_band_set_is_sucessfully_counted; }
    }
    protected internal bool? Power_spectrum_in_add_band_set_is_counted
    {
      get { return this.power_spectrum_in_add_band_set_is_sucessfully_counted; }
    }
    /// <summary>
    /// Returns an array copy, so callers cannot add to or alter the source's log.
    /// </summary>
    internal string[] Log_clone
    {
      get { return this.log.ToArray(); }
    }
    internal bool Source_is_on_the_edge_in_general_band_set
    {
      get { return this.source_is_on_the_edge_in_general_band_set; }
    }
    internal bool Source_is_on_the_edge_in_add_band_set
    {
      get { return this.source_is_on_the_edge_in_add_band_set; }
    }
    protected internal bool? Flux_ADC_in_general_band_set_is_sucessfully_counted
    {
      get { return this.flux_ADC_in_general_band_set_is_sucessfully_counted; }
    }
    protected internal bool? Flux_ADC_in_add_band_set_is_sucessfully_counted
    {
      get { return this.flux_ADC_in_add_band_set_is_sucessfully_counted; }
    }
    /// <summary>
    /// A cloned copy keeps callers from altering the array that all later processing works on.
    /// </summary>
    internal double[] Initial_signal_in_general_band_set_clone
    {
      get { return (double[])initial_signal_in_general_band_set.Clone(); }
    }
    internal int General_beam_number_BSA2
    {
        get { return general_beam_number_BSA2; }
    }
    internal bool There_is_add_band_set
    {
      get { return there_is_add_band_set; }
    }
    internal int Add_beam_number_BSA2
    {
      get { return additional_beam_number_BSA2; }
    }
    internal double[] Initial_signal_in_add_band_set_clone()
    {
      return (double[])this.initial_signal_in_add_band_set.Clone();
    }
    /// <summary>
    /// Reads straight from the general-band signal without copying, so an index outside
    /// 0..Signal_lenght-1 throws IndexOutOfRangeException.
    /// </summary>
    internal double this[int i]
    {
      get { return initial_signal_in_general_band_set[i]; }
    }
    internal int Signal_lenght
    {
      get { return initial_signal_in_general_band_set.Length; }
    }
    internal double Initial_signal_in_add_band_set(int index)
    {
      return initial_signal_in_add_band_set[index];
    }
    internal int Culmination_number_in_full_record
    {
      get { return culmination_moment_number_in_full_record; }
    }
    internal int Culmination_number_in_cutting_record
    {
      get { return culmination_number_in_cutting_record; }
    }
    //номер левого нуля в результате в точках
    internal int Left_zero_number_in_cutting_record
    {
      get { return left_zero_number_in_cutting_record; }
    }
    //номер правого нуля в результате в точках
    internal int Right_zero_number_in_cutting_record
    {
      get { return right_zero_number_in_cutting_record; }
    }

    internal int Culmination_number_in_full_record_in_add_band_set
    {
      get { return culmination_moment_number_in_full_record_in_add_band_set; }
    }
    //аналогично в добавочном луче
    internal int Culmination_number_in_cutting_record_in_add_band_set
    {
      get { return culmination_number_in_cutting_record_in_add_band_set; }
    }
    //аналогично в добавочном луче
    internal int Left_zero_number_in_cutting_record_in_add_band_set
    {
      get { return left_zero_number_in_cutting_record_in_add_band_set; }
    }
    //аналогично в добавочном луче
    internal int Right_zero_number_in_cutting_record_in_add_band_set
    {
      get { return right_zero_number_in_cutting_record_in_add_band_set; }
    }

    internal double A_from_catalogues_sec
    {
      get { return a_from_catalogues_sec; }
    }
    internal double D_from_catalogues_sec
    {
      get { return d_from_catalogues_sec; }
    }
    internal double A_from_observation_sec
    {
      get { return a_from_observation_sec; }
    }
    //столбец, который отображается в таблице объектов в режиме создания нового разреза
    internal double Differense_a_from_observ_a_from_cat_sec
    {
      get { return differense_a_from_observ_a_from_cat_sec; }
    }
    //аналогично со вторым лучом
    internal double A_from_observation_in_add_band_set_sec
    {
      get { return a_from_observation_in_add_band_set_sec; }
    }
    //если разность прямых восхождений, вычисленной по моменту кульминации в и двух лучах сильно отличается
    internal bool Attention_differ_a_from_observ_within_general_and_add_band_set_is_great
    {
      get { return attention_differ_a_from_observ_within_general_and_add_band_set_is_great; }
    }

    internal double? Flux_ADC_in_general_band_set
    //формальный поток, он в АЦП
    {
      get { return this.flux_ADC_in_general_band_set; }
      // Flux_ADC_in_general_band_set and Flux_ADC_in_add_band_set are the only properties in this
      // block with a setter, so outside code can overwrite the formal flux.
      set { this.flux_ADC_in_general_band_set = value; }
    }
    internal double? Flux_ADC_in_add_band_set
    {
      get { return this.flux_ADC_in_add_band_set; }
      set { this.flux_ADC_in_add_band_set = value; }
    }
    internal double? Zero_level_value_in_source_max_ADC_in_general_band_set
    {
      get { return this.zero_level_value_in_source_max_ADC_in_general_band_set; }
    }
    internal double? Zero_level_value_in_source_max_ADC_in_add_band_set
    {
      get { return this.zero_level_value_in_source_max_ADC_in_add_band_set; }
    }
    internal double? Sigma_ADC_in_left_zero_in_general_band_set
    {
      get { return this.sigma_ADC_in_left_zero_in_general_band_set; }
    }
    internal double? Sigma_ADC_in_right_zero_in_general_band_set
    {
      get { return this.sigma_ADC_in_right_zero_in_general_band_set; }
    }
    internal double? Sigma_ADC_in_culmination_point_in_general_band_set
    {
      get { return this.sigma_ADC_in_culmination_point_in_general_band_set; }
    }
    internal double? Sigma_ADC_in_left_zero_in_add_band_set
    {
      get { return this.sigma_ADC_in_left_zero_in_add_band_set; }
    }
    internal double? Sigma_ADC_in_right_zero_in_add_band_set
    {
      get { return this.sigma_ADC_in_right_zero_in_add_band_set; }
    }
    internal double? Sigma_ADC_in_culmination_point_in_add_band_set
    {
      get { return this.sigma_ADC_in_culmination_point_in_add_band_set; }
    }

    internal bool Attention_flux_ADC_less_sigma_in_culmination_point
    {
      get { return this.attention_flux_ADC_in_general_band_set_less_sigma_in_culmination_point; }
    }


    internal double? Average_signal_in_left_zero//всегда в АЦП, уже в луче с добавочным каналом, так как потребуется построение полигонов
    {
      get { return this.average_signal_in_left_zero; }
    }
    internal double? Average_signal_in_right_zero//всегда в АЦП, уже в луче с добавочным каналом, так как потребуется построение полигонов
    {
      get { return this.average_signal_in_right_zero; }
    }

    internal string Name_B1950
    {
      get { return this.name_B1950; }
    }
    internal string General_band_set_inscription
    {
      get { return this.general_band_set_inscription; }
    }
    internal string Add_band_set_inscription
    {
      get { return this.add_band_set_inscription; }
    }
    #endregion

    #region Поля с модификаторами доступа
    /// <summary>
    /// Each per-band getter calls Clone on its field, so the field must be non-null when read. The
    /// copy shields the stored array from callers.
    /// </summary>
    protected internal double?[] Flux_ADC_per_band
    {
      get { return (double?[])this.flux_ADC_per_band.Clone(); }
    }
    protected internal double?[] Sigma_in_left_zero_ADC_per_band
    {
      get { return (double?[])this.sigma_in_left_zero_ADC_per_band.Clone(); }//всегда в АЦП
    }
    protected internal double?[] Sigma_in_right_zero_ADC_per_band
    {
      get { return (double?[])this.sigma_in_right_zero_ADC_per_band.Clone(); }//всегда в АЦП
    }
    protected internal double?[] Sigma_in_center_ADC_per_band
    {
      get { return (double?[])this.sigma_in_center_ADC_per_band.Clone(); }//всегда в АЦП
    }

    protected internal double?[] Flux_KELVIN_per_band
    {
      get { return (double?[])this.flux_KELVIN_per_band.Clone(); }
    }
    protected internal double?[] Sigma_in_left_zero_KELVIN_per_band
    {
      get { return (double?[])this.sigma_in_left_zero_KELVIN_per_band.Clone(); }
    }
    protected internal double?[] Sigma_in_right_zero_KELVIN_per_band
    {
      get { return (double?[])this.sigma_in_right_zero_KELVIN_per_band.Clone(); }
    }
    protected internal double?[] Sigma_in_center_KELVIN_per_band
    {
      get { return (double?[])this.sigma_in_center_KELVIN_per_band.Clone(); }
    }

    protected internal double?[] Flux_JAN_per_band
    {
      get { return (double?[])this.flux_JAN_per_band.Clone(); }
    }
    protected internal double?[] Sigma_in_left_zero_JAN_per_band
    {
      get { return (double?[])this.sigma_in_left_zero_JAN_per_band.Clone(); }
    }
    protected internal double?[] Sigma_in_right_zero_JAN_per_band
    {
      get { return (double?[])this.sigma_in_right_zero_JAN_per_band.Clone(); }
    }
    protected internal double?[] Sigma_in_center_JAN_per_band
    {
      get { return (double?[])this.sigma_in_center_JAN_per_band.Clone(); }
    }

    #endregion

    #region Concrete Methods
    #region Протоколирование
    /// <summary>
    /// Compares every entry of general_band_set with the first one. If any beam or module number
    /// differs, more_1_beam is set and an empty string is returned; otherwise the result is
    /// "registrator: R, modul: M, beam: B". general_band_set must hold at least one entry, because
    /// element 0 is read first.
    /// </summary>
    protected internal string General_beam_inscription(out bool more_1_beam)
    {
      more_1_beam = false;
      int previous_modul_number = this.general_band_set[0].modul_number;
      int beam_number = this.general_band_set[0].beam_number;

      for (int i = 0; i < this.general_band_set.Count; i++)
      {
        if (this.general_band_set[i].beam_number != beam_number)
        {
          more_1_beam = true;
          return "";
        }
        if (this.general_band_set[i].modul_number != previous_modul_number)
        {
          more_1_beam = true;
          return "";
        }
      }

      return "registrator: " + this.registrator_number.ToString() + ", modul: " + previous_modul_number.ToString() + ", beam: " + beam_number.ToString();
    }
    #endregion
    protected internal BSA_parameters.BSA3_band[] General_band_set_sum_as_set
    {
      get
      {
        // Copies the collection into a fresh array sized to its Count, in the collection's
        // enumeration order, so callers never see the stored set.
        BSA_parameters.BSA3_band[] sum = new BSA_parameters.BSA3_band[this.general_band_set_sum_as_set.Count];
        this.general_band_set_sum_as_set.CopyTo(sum);
        return sum;
      }
    }

    /// <summary>
    /// дата, если она есть, - анализируются записи в файлах, посвященных одной дате, "совместимой" с записями источника
    /// </summary>
    internal static DateTime[] Dates_for_cutting_source(FileInfo[] files, double a_sec, double d_sec, int coordinate_year, out bool input_is_correct, out string mistake_information)
    {
      input_is_correct = true;
      mistake_information = "";

      // Right ascension is in seconds of time and declination in arcseconds. The accepted ranges
      // are 0 to 86400 (exactly 24 h passes) and -324000 to 324000.
      if (a_sec > 24 * 3600.0 || a_sec < 0)
      {
        input_is_correct = false;
        mistake_information = "Попытка присвоить источнику прямое восхождение, равное " + (a_sec / 3600.0).ToString() + " часов. Прямое восхождение должно быть больше нуля и меньше 24 ч.";
        return null;
      }
      if (Math.Abs(d_sec) > 90 * 3600.0)
      {
        input_is_correct = false;
        mistake_information = "Попытка присвоить источнику склонение, равное " + (d_sec / 3600.0).ToString() + " градусов. Склонение не может превышать по модулю 90 градусов";
        return null;
      }

      List<DateTime> dates = new List<DateTime>();
      // Only the first run of six digits in a file name is used; "220112_05_00.pnt" yields day 22,
      // month 01 and year 2012.
      Regex regex_six_digit = new Regex(@"\d{6}");
      foreach(FileInfo current_file in files)
      /* перебираем файлы, обрабатывая их имена, в цель запроса - перебор файлов, 
      записей, относящихся к одной дате
      формат названий файлов - DDMMYY
      например 220112 - это 22 января 2012 года
      формат дат - DateTime
      а с файлами мы работаем, как с FileInfo
      посему, параллельно работаем с регулярными выражениями
      выуживаем из названия файла дату
      и если она уже содержится в контором массиве, не добавляем
      если нет - добавляем */
      {
        var current_regex_six_digit_match = regex_six_digit.Match(current_file.Name);
        string current_regex_six_digit_value = current_regex_six_digit_match.ToString();
        // A file with no six-digit run is skipped rather than treated as an error.
        if(current_regex_six_digit_value == "")
          continue;
        //дата, встречающаяся в имени файла, в формате DDMMYY - никакие альтернативные наименования файлов не допускаются

        int current_day = int.Parse(current_regex_six_digit_value.Substring(0, 2));
        int current_month = int.Parse(current_regex_six_digit_value.Substring(2, 2));
        // A two-digit year always maps into 2000–2099.
        int current_year = 2000 + int.Parse(current_regex_six_digit_value.Substring(4, 2));

        // Impossible dates such as "320112" make the DateTime constructor throw; the catch skips
        // that file.
        try
        {
          var current_df = new DateTime(current_year, current_month, current_day);
          bool current_df_was_set_before = false;
          // A linear duplicate check keeps each date once, in order of first appearance, at O(n²)
          // cost over the file list.
          foreach (DateTime added_df in dates)
            if (added_df == current_df)
            {
              current_df_was_set_before = true;
              break;
            }
          if (current_df_was_set_before == false)
            dates.Add(current_df);
        }
        catch
        {
          continue;
        }
      }

      List<DateTime> dates_like_file_and_according_to_file_needed_for_cutting_sourse_with_mistake_information = new List<DateTime>();
      foreach (DateTime dt in dates)
      {
        double a_corrected_by_antenna_slope_sec;
        double a_current_year_sec;

        double d_current_year_sec;

        //смещаем координаты по редукции, учитывая столетнее смещение и высчитывая прецессию от информации, зашитой в класс
        Astrometry.Precess_and_antenna_slope(a_sec, coordinate_year, dt.Year, d_sec, out a_current_year_sec, out a_corrected_by_antenna_slope_sec, out d_current_year_sec);

        double a_corrected_h, a_corrected_m, a_corrected_s;
        Form1.Astrometry.Coordinate_reduction(a_corrected_by_antenna_slope_sec, out a_corrected_h, out a_corrected_m, out a_corrected_s);


        //получаем московское время, а значит, и имя файла
        double Moscow_Solar_Time_hourdegree, Moscow_Solar_Time_minutes, Moscow_Solar_Time_sec;//московское время кульмин. источника
        bool second_culmination_exists;
        double? second_Moscow_Solar_Time_hourdegree, second_Moscow_Solar_Time_minutes, second_Moscow_Solar_Time_sec;

        Form1.Astrometry.Moscow_Solar_Time_From_Star_Time(dt, a_corrected_h, a_corrected_m, a_corrected_s,
          out Moscow_Solar_Time_hourdegree, out Moscow_Solar_Time_minutes, out Moscow_Solar_Time_sec,
          out second_culmination_exists, out second_Moscow_Solar_Time_hourdegree, out second_Moscow_Solar_Time_minutes, out second_Moscow_Solar_Time_sec,
          out input_is_correct, out mistake_information);
        // On this failure the dates matched so far are returned, with input_is_correct false, so
        // callers must check the flag and not just the array.
        if (!input_is_correct)
        {
          mistake_information = "При попытке рассчитать момент кульминации источника по московскому солнечному времени на основе его прямого восхождения произошла ошибка: " + mistake_information;
          return dates_like_file_and_according_to_file_needed_for_cutting_sourse_with_mistake_information.ToArray();
        }

        // A failure in choosing the registrator returns null instead of the partial list returned
        // above.
        int Registrator_number_value = Form1.BSA_parameters.Registrator_number(d_current_year_sec, out input_is_correct, out mistake_information);
        if (!input_is_correct)
          return null;

        //конструирование имени файла, для проверки его наличия в списке:
        string data_type = ".pnt";
        // The extension follows the globally chosen data type: ".pnthr" for long data, otherwise
        // ".pnt".
        if (Form1.BSA_parameters.choosed_data_type == Form1.BSA_parameters.Date_type.long_data)
          data_type = ".pnthr";

        // The file hour is the whole culmination hour plus one. A culmination at 05:47 on
        // 22.01.2012 gives AddHours(6), hour 06; a culmination in hour 23 rolls into the next day,
        // so the file date differs from dt.
        DateTime file_datetime = dt.AddHours((int)Moscow_Solar_Time_hourdegree + 1);

        // Two name forms are tried: the newer one carries "_N" and the registrator number, the
        // older one omits it.
        string filename_short_date_new_format = file_datetime.Day.ToString("d2") + file_datetime.Month.ToString("d2") + (file_datetime.Year - 2000).ToString("d2") + "_" + file_datetime.Hour.ToString("d2") + "_N" + Registrator_number_value + "_00" + data_type;
        string filename_short_date_old_format = file_datetime.Day.ToString("d2") + file_datetime.Month.ToString("d2") + (file_datetime.Year - 2000).ToString("d2") + "_" + file_datetime.Hour.ToString("d2") + "_00" + data_type;

        //сверка с именами файлов
        foreach (FileInfo current_file in files)
        {
          // File names are compared exactly and case-sensitively; a date is added once and the
          // inner loop stops at the first match.
          if ((current_file.Name == filename_short_date_new_format) || (current_file.Name == filename_short_date_old_format))
          {
            dates_like_file_and_according_to_file_needed_for_cutting_sourse_with_mistake_information.Add(dt);
            break;
          }
        }
      }

      return dates_like_file_and_according_to_file_needed_for_cutting_sourse_with_mistake_information.ToArray();

    }
    /// <summary>
    /// Repeats the culmination-hour computation of Dates_for_cutting_source for one given date. It
    /// returns short (.pnt) and long (.pnthr) names in new and old forms, whatever data type is
    /// currently chosen.
    /// </summary>
    internal static void File_name_for_this_source(DateTime date, double a_sec, double d_sec, int coordinate_year, out string filename_short_date_new_format,
      out string filename_short_date_old_format, out string filename_long_date_new_format, out string filename_long_date_old_format,
      out bool input_is_correct, out string mistake_information)//список из 4х строк - длинные и короткие имена файлов
    {
      input_is_correct = true;
      mistake_information = "";

      // Every out string is given a value first, so each early return leaves empty names rather
      // than unassigned ones.
      filename_short_date_new_format = "";
      filename_short_date_old_format = "";
      filename_long_date_new_format = "";
      filename_long_date_old_format = "";

      if (a_sec > 24 * 3600.0 || a_sec < 0)
      {
        input_is_correct = false;
        mistake_information = "Попытка присвоить источнику прямое восхождение, равное " + (a_sec / 3600.0).ToString() + " часов. Прямое восхождение должно быть больше нуля и меньше 24 ч.";
        return;
      }
      if (Math.Abs(d_sec) > 90 * 3600.0)
      {
        input_is_correct = false;
        mistake_information = "Попытка присвоить источнику склонение, равное " + (d_sec / 3600.0).ToString() + " градусов. Склонение не может превышать по модулю 90 градусов";
        return;
      }

      // Drops any time of day so that adding the culmination hour below starts from midnight.
      DateTime date_local = new DateTime(date.Year, date.Month, date.Day);

      double a_corrected_by_antenna_slope_sec;
      double a_current_year_sec;

      double d_current_year_sec;

      Astrometry.Precess_and_antenna_slope(a_sec, coordinate_year, date_local.Year, d_sec, out a_current_year_sec, out a_corrected_by_antenna_slope_sec,
        out d_current_year_sec);

      double a_corrected_h, a_corrected_m, a_corrected_s;
      Form1.Astrometry.Coordinate_reduction(a_corrected_by_antenna_slope_sec, out a_corrected_h, out a_corrected_m, out a_corrected_s);


      double Moscow_Solar_Time_hourdegree, Moscow_Solar_Time_minutes, Moscow_Solar_Time_sec;
      bool second_culmination_exists;
      double? second_Moscow_Solar_Time_hourdegree, second_Moscow_Solar_Time_minutes, second_Moscow_Solar_Time_sec;

      Form1.Astrometry.Moscow_Solar_Time_From_Star_Time(date_local, a_corrected_h, a_corrected_m, a_corrected_s,
        out Moscow_Solar_Time_hourdegree, out Moscow_Solar_Time_minutes, out Moscow_Solar_Time_sec,
        out second_culmination_exists, out second_Moscow_Solar_Time_hourdegree, out second_Moscow_Solar_Time_minutes, out second_Moscow_Solar_Time_sec,
        out input_is_correct, out mistake_information);
      if (!input_is_correct)
      {
        mistake_information = "При попытке рассчитать момент кульминации источника по московскому солнечному времени на основе его прямого восхождения произошла ошибка: " + mistake_information;
        return;
      }

      int Registrator_number_value = Form1.BSA_parameters.Registrator_number(d_current_year_sec, out input_is_correct, out mistake_information);
      if (!input_is_correct)
        return;

      // Adds the whole culmination hour plus one. Hour 23 rolls over, so the names then carry the
      // next calendar day.
      date_local = date_local.AddHours((int)Moscow_Solar_Time_hourdegree + 1);

      filename_short_date_new_format = date_local.Day.ToString("d2") + date_local.Month.ToString("d2") +
        (date_local.Year - 2000).ToString("d2") + "_" + date_local.Hour.ToString("d2") + "_N" + Registrator_number_value + "_00.pnt";
      filename_short_date_old_format = date_local.Day.ToString("d2") + date_local.Month.ToString("d2") +
        (date_local.Year - 2000).ToString("d2") + "_" + date_local.Hour.ToString("d2") + "_00.pnt";

      // Appending "hr" turns ".pnt" into ".pnthr", the same long-data extension used by
      // Dates_for_cutting_source.
      filename_long_date_new_format = filename_short_date_new_format + "hr";
      filename_long_date_old_format = filename_short_date_old_format + "hr";
    }

    #endregion
  }
    }
}
