/*
 * Draws one scintillating source into a bitmap. The left half shows the signal of the chosen band
 * set as a red curve over a time axis in minutes. On request, the right half shows its power
 * spectrum on log-log axes, with an optional scaled theoretical spectrum from a file.
 * Draw_Source_Picture picks the band set's data from the source and asks the source to count flux,
 * scintillation index or power spectrum where needed. It then calls AxisSource and Draw_Sourse,
 * and for the spectrum DegreeMaxAndMin, AxisSpectr and DrawSpectrs in that order, because the axes
 * need the decades found first. Every check that fails sets there_are_problems and adds lines to
 * the log, and drawing goes on without that part.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Globalization;

namespace Big_and_useful_program_Windows_6
{
    public partial class Form1
    {
        public partial class Scintillating_source : Source
        {
            // Задаёт то, что подлежит получению - выражение, алгоритм  или параметр.
            internal enum Size_or_turbulence_parameter_count
            {
                size_count,
                turbulence_parameter_count
            }

            internal partial class DrawPicture
            {
                /// <summary>
                /// Plot sizes in pixels: the signal plot takes X_Screen / 2 by Y_Screen and the
                /// spectrum plot about the same again, with 25 to 75 px margins. With 1200 and 400
                /// the bitmap is 1300 by 450.
                /// </summary>
                int X_Screen = 1200, Y_Screen = 400;
                /// <summary>
                /// Header and caption font; DrawSpectrs reads this field directly instead of taking
                /// it as a parameter.
                /// </summary>
                Font boldTimesFont15 = new Font("Times New Roman", 15, FontStyle.Bold);
                /// <summary>
                /// Tick label font, handed to the axis methods by Draw_Source_Picture.
                /// </summary>
                Font boldTimesFont10 = new Font("Times New Roman", 10, FontStyle.Bold);

                internal void AxisSource(Bitmap bmp, Graphics g, Pen p, Font boldTimesFont10, int X_Screen, int Y_Screen, double[] signal_for_processing, double sec_in_one_point)
                {
                    // Добавляет оси x и y.

                    g.DrawLine(p, 25, 25 + Y_Screen, X_Screen / 2 + 25, 25 + Y_Screen);
                    // Vertical axis at x 25, from the bottom edge Y_Screen + 25 up to y 25. The
                    // horizontal line above runs from x 25 to X_Screen / 2 + 25.
                    g.DrawLine(p, 25, 25 + Y_Screen, 25, 25);

                    // The total duration of the signal in minutes. One tick with a label is drawn
                    // per whole minute.
                    double end_time_in_minutes = signal_for_processing.Length * sec_in_one_point / 60.0;
                    // The time axis spans half the screen width. For example, with X_Screen 1200
                    // and 4 minutes, ticks fall every 150 px.
                    int delta_time_minute = (int)(X_Screen / (2 * end_time_in_minutes));
                    // Runs through the whole minutes inclusive, so a 4.7 minute record gets labels
                    // 0 to 4, and a record under one minute gets only the 0 tick. Ticks reach 5 px
                    // above and below the axis, and each label sits just under its tick.
                    for (int k = 0; k <= (int)end_time_in_minutes; k++)
                    {
                        g.DrawLine(p, 25 + k * delta_time_minute, 20 + Y_Screen, 25 + k * delta_time_minute, 30 + Y_Screen);
                        g.DrawString(k.ToString(), boldTimesFont10, Brushes.Black, 20 + k * delta_time_minute, 30 + Y_Screen);
                    }
                }

                /// <summary>
                /// Maps each sample linearly into the left plot. Index k goes to x = 25 + k *
                /// (X_Screen / 2) / signal.Length in integer arithmetic, so x is a whole pixel. A
                /// value of min goes to the bottom edge Y_Screen + 25 and max to the top edge 25,
                /// so the caller must pass max &gt; min. The pen argument is replaced by a local
                /// red pen, and the caller's pen is left as it was.
                /// </summary>
                internal void Draw_Sourse(Bitmap bmp, Graphics g, Pen p, Font boldTimesFont15, int X_Screen, int Y_Screen, double max, double min, double[] signal, string Scintillation_Index, string Scintillation_Index2)
                {
                    // Рисует сигнал источника и сцинтилляционный индекс.

                    p = new Pen(Color.Red);

                    PointF[] currentP = new PointF[signal.Length];
                    for (int k = 0; k < signal.Length; k++)
                    {
                        // Example with X_Screen 1200: k = 3 of 1000 points gives 3 * 600 / 1000 =
                        // 1 in integer division, so x = 26.
                        currentP[k].X = (float)(k * (X_Screen / 2) / signal.Length + 25);
                        // Example with Y_Screen 400, min 10, max 30: a value of 20 gives 425 - 10
                        // * 400 / 20 = 225, halfway up the plot.
                        currentP[k].Y = (float)(int)(Y_Screen + 25 - (signal[k] - min) * Y_Screen / (max - min));
                    }
                    // An exception while drawing the curve is ignored, so the index caption below
                    // is still written.
                    try
                    {
                        g.DrawCurve(p, currentP);
                    }
                    catch
                    {
                    }
                    // An empty string means no index is shown. The caption sits at (150, 55),
                    // under the header line drawn at y 3.
                    if (Scintillation_Index != "")
                        g.DrawString(Scintillation_Index, boldTimesFont15, Brushes.Black, 150, 55);
                }

                /// <summary>
                /// Draws the spectrum frame in the right half: the frequency axis from X_Screen / 2
                /// + 50 to X_Screen + 75, and the power axis at X_Screen / 2 + 50. Frequency is
                /// logarithmic: Hz_in_spectrum / point_quantity_in_spectrum falls at X_Screen / 2 +
                /// 75 and Hz_in_spectrum at X_Screen + 75, which is where DrawSpectrs puts point 0
                /// and the last point. Power runs from 10^degree_spectr_min at the bottom to
                /// 10^degree_spectr_max at the top.
                /// </summary>
                internal void AxisSpectr(Bitmap bmp, Graphics g, Pen p, Font boldTimesFont10, int X_Screen, int Y_Screen, double Hz_in_spectrum, int point_quantity_in_spectrum, double degree_spectr_max, double degree_spectr_min)
                {
                    // Добавляет оси x и y для спектра.

                    p = new Pen(Color.Black);

                    g.DrawLine(p, X_Screen / 2 + 50, 25 + Y_Screen, X_Screen + 75, 25 + Y_Screen);
                    g.DrawLine(p, X_Screen / 2 + 50, 25 + Y_Screen, X_Screen / 2 + 50, 25);

                    int k;
                    // i is the exponent of the decades 0.01, 0.1 and 1 Hz. Example with
                    // Hz_in_spectrum 5 and 500 points: the first frequency is 0.01 Hz and the log
                    // span is 2.699, so 1 Hz lands at 675 + (int)(2 * 600 / 2.699) = 1119.
                    for (int i = -2; i <= 0; i++)
                    {
                        k = X_Screen / 2 + 75 + (int)((i - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)) * (X_Screen / 2) / (Math.Log10(Hz_in_spectrum) - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)));
                        string str = "";
                        // Only the 1 Hz decade gets a label here; for i = -2 an empty string is
                        // drawn, and the 0.1 to 0.9 labels come from the inner loop.
                        if (i == 0) str = "1";
                        g.DrawString(str, boldTimesFont10, Brushes.Black, k - 5, Y_Screen + 25);
                        for (int j = 1; j <= 10; j++)
                        {
                            // In the 1 Hz decade the ticks stop at 5 Hz. In the other decades j
                            // runs to 10, so the j = 10 tick of one decade falls on the j = 1 tick
                            // of the next.
                            if (i != 0 || j <= 5)
                            {
                                // Tick at j * 10^i Hz, on the same scale as the decade label
                                // above.
                                k = X_Screen / 2 + 75 + (int)((i + Math.Log10(j) - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)) * (X_Screen / 2) / (Math.Log10(Hz_in_spectrum) - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)));
                                g.DrawLine(p, k, Y_Screen + 20, k, Y_Screen + 30);
                                if (i == -1 && j < 10)
                                {
                                    str = "0." + j;
                                    g.DrawString(str, boldTimesFont10, Brushes.Black, k - 5, Y_Screen + 25);
                                }
                            }
                        }
                    }
                    // One label per whole decade, from degree_spectr_min up to degree_spectr_max -
                    // 1, each 5 px above its decade line. The j = 10 minor tick of the top decade
                    // reaches degree_spectr_max. Example: decades -3 to 2 over Y_Screen 400 give
                    // 80 px per decade.
                    for (int i = (int)degree_spectr_min; i < (int)degree_spectr_max; i++)
                    {
                        k = Y_Screen + 25 - 5 - (int)(((double)i - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                        g.DrawString("10^" + i, boldTimesFont10, Brushes.Black, X_Screen / 2 + 10, k);
                        for (int j = 1; j <= 10; j++)
                        {
                            // Minor tick at j * 10^i, 2 px to each side of the power axis.
                            k = Y_Screen + 25 - (int)((i + Math.Log10(j) - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                            g.DrawLine(p, X_Screen / 2 + 48, k, X_Screen / 2 + 52, k);
                        }
                    }
                }

                /// <summary>
                /// Widens the spectrum range outward to whole powers of ten; AxisSpectr,
                /// DrawSpectrs and the markings use these as the power axis limits. Math.Log(x)
                /// &gt;= 0 just means x &gt;= 1. Math.Truncate moves toward zero, so the +1 for a
                /// large max and the -1 for a small min push the limits away from the data.
                /// Examples: max 350 gives 3, max 0.05 gives -1, min 350 gives 2, min 0.05 gives
                /// -2; a max of 1000 gives 4, while 0.1 gives -1. A negative or NaN value passes
                /// neither test, so that ref argument keeps its incoming value.
                /// </summary>
                internal void DegreeMaxAndMin(double spectr_max, double spectr_min, ref double degree_spectr_max, ref double degree_spectr_min)
                {
                    // Определяет десятичные порядки максимума и минимума спектра.
                    if (Math.Log(spectr_max) >= 0) degree_spectr_max = 1 + (int)Math.Truncate(Math.Log10(spectr_max));
                    if (Math.Log(spectr_max) < 0) degree_spectr_max = (int)Math.Truncate(Math.Log10(spectr_max));
                    if (Math.Log(spectr_min) >= 0) degree_spectr_min = (int)Math.Truncate(Math.Log10(spectr_min));
                    if (Math.Log(spectr_min) < 0) degree_spectr_min = -1 + (int)Math.Truncate(Math.Log10(spectr_min));
                }

                /// <summary>
                /// Plots the computed spectrum as green dots joined by a blue curve, plus a red
                /// curve when a theoretical spectrum is given, on the scale set by AxisSpectr.
                /// Point i goes to x from log10(i + 1), scaled so the last point reaches X_Screen +
                /// 75. Power maps between 10^degree_spectr_min at Y_Screen + 25 and
                /// 10^degree_spectr_max at 25. It reads the X_Screen, Y_Screen and boldTimesFont15
                /// fields, and reads theoreticalSpectr at the same indices, so that array must be
                /// at least as long as powerSpectrum.
                /// </summary>
                internal void DrawSpectrs(Bitmap bmp,
                    Graphics g, Pen p, double[] powerSpectrum,
                          double degree_spectr_min, double degree_spectr_max,
                     double[] theoreticalSpectr, string theoretical_spectr_inscription,
                      out bool input_is_correct, out string mistake_information)
                {
                    // Рисует вычисленный и теоретический спектры.
                    input_is_correct = true;
                    mistake_information = "";

                    // Nothing is drawn without a computed spectrum; the flag and message tell the
                    // caller why.
                    if (powerSpectrum == null || powerSpectrum.Length == 0)
                    {
                        input_is_correct = false;
                        mistake_information = "В качестве вычисленного по наблюдениям спектра методу передан пустой или неинициализированный массив.";
                        return;
                    }
                    int point_quantity_calculated_spectrum = powerSpectrum.Length;

                    PointF[] currentP = new PointF[point_quantity_calculated_spectrum];
                    PointF[] currentP_1 = new PointF[point_quantity_calculated_spectrum];
                    float prev_Y = 0;
                    bool draw_theoreticalSpectr = false;

                    // A null theoretical spectrum just means there is none. An empty one is
                    // reported as an error, yet the computed spectrum is still drawn.
                    if (theoreticalSpectr != null)
                    {
                        draw_theoreticalSpectr = true;
                        if (theoreticalSpectr.Length == 0)
                        {
                            input_is_correct = false;
                            mistake_information = "Вместо теоретического спектра передан пустой массив.";
                            draw_theoreticalSpectr = false;
                        }
                    }
                    for (int i = 0; i < powerSpectrum.Length; i++)
                    {
                        // Example with 500 points and X_Screen 1200: point 0 lands at 675, point
                        // 49 (log10 50 = 1.699) at (int)(600 * 1.699 / 2.699 + 600) + 75 = 1052,
                        // and point 499 at 1275.
                        currentP[i].X = (int)(Math.Log10(i + 1) * (X_Screen / 2) / Math.Log10(point_quantity_calculated_spectrum) + X_Screen / 2) + 75;
                        // Example: a power of 10^-1 with decades -3 to 2 lands at 425 - 2 * 400 /
                        // 5 = 265.
                        currentP[i].Y = Y_Screen + 25 - (int)((Math.Log10(powerSpectrum[i]) - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                        g.FillEllipse(Brushes.Green, currentP[i].X - 2, currentP[i].Y - 2, 4, 4);

                        if (draw_theoreticalSpectr)
                        {
                            // The file name of the theoretical spectrum goes in the spectrum's
                            // header line at y 3.
                            g.DrawString(theoretical_spectr_inscription, boldTimesFont15, Brushes.Black, X_Screen / 2 + 150, 3);
                            currentP_1[i].X = (int)(Math.Log10(i + 1) * (X_Screen / 2) / Math.Log10(point_quantity_calculated_spectrum) + X_Screen / 2) + 75;
                            currentP_1[i].Y = (float)(Y_Screen + 25 - (int)((Math.Log10(theoreticalSpectr[i]) - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min)));
                            // A Y more than 100000 px from the previous one is replaced by that
                            // previous Y, so one extreme value cannot throw the red curve far off
                            // the picture. prev_Y starts at 0, so the first point is compared with
                            // 0.
                            if (Math.Abs(currentP_1[i].Y - prev_Y) > 100000) currentP_1[i].Y = prev_Y;
                            prev_Y = currentP_1[i].Y;
                        }
                    }
                    // The curves are drawn after all the dots, so they lie on top of them.
                    p = new Pen(Color.Blue);

                    g.DrawCurve(p, currentP);
                    if (draw_theoreticalSpectr)
                    {
                        p = new Pen(Color.Red);
                        g.DrawCurve(p, currentP_1);
                    }
                }

                /// <summary>
                /// Draws the picture of a source on a white X_Screen + 100 by Y_Screen + 50 bitmap:
                /// the signal of the chosen band set in the left half, and when asked the power
                /// spectrum in the right half. A bitmap is always returned, even when the source was
                /// not cut; every problem goes to the log and sets there_are_problems.
                /// </summary>
                internal Bitmap Draw_Source_Picture(Picture_height_regime picture_height_regime, Source.General_or_add_band_set general_or_add_band_set, string name,
                    bool marking, bool spectrum, bool break_frequency, bool marking_spectrum_fragment, string way_to_theoretical_spectr_file, double? multiplicator,
                    DateTime date, Scintillating_source source, double? interval_for_averaging_sec, Scint_index_in_picture scint_index_in_picture,
                    out bool there_are_problems, out List<string> log)
                {
                    // Рисует источник: слева сигнал, справа (если нужно) спектр мощности.
                    there_are_problems = false;
                    // there_are_problems only ever goes from false to true below. Each failed step
                    // adds its reason to log, and the picture is drawn without that part.
                    log = new List<string>();
                    bool completed;
                    string mistake_information = "";
                    List<string> method_log;

                    // A 24-bit bitmap filled white. g is disposed before each return, while bmp is
                    // handed to the caller.
                    Bitmap bmp = new Bitmap(X_Screen + 100, Y_Screen + 50, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    Graphics g = Graphics.FromImage(bmp);
                    Pen p = new Pen(Color.Black);
                    g.FillRectangle(Brushes.White, 0, 0, X_Screen + 100, Y_Screen + 50);

                    // Every band-set dependent value below is picked by this flag: true for the
                    // general band set, false for the additional one.
                    bool general = general_or_add_band_set == Source.General_or_add_band_set.general_band_set;
                    string band_set_inscription = general ? source.General_band_set_inscription : source.Add_band_set_inscription;
                    // Header line at y 3: name, printed date and the band set inscription, with
                    // three spaces between them.
                    g.DrawString(name + "   " + Servis.Date_for_print(date) + "   " + band_set_inscription, boldTimesFont15, Brushes.Black, 150, 3);

                    // Сигнал, нули и кульминация выбранного набора полос.
                    double[] signal;
                    int left_zero, right_zero, culmination;
                    bool source_is_cutted;
                    if (general)
                    {
                        source_is_cutted = source.source_is_cutted_from_general_band_set;
                        signal = source.initial_signal_in_general_band_set;
                        left_zero = source.Left_zero_number_in_cutting_record;
                        right_zero = source.Right_zero_number_in_cutting_record;
                        culmination = source.Culmination_number_in_cutting_record;
                    }
                    else
                    {
                        source_is_cutted = source.source_is_cutted_from_add_band_set;
                        signal = source.initial_signal_in_add_band_set;
                        left_zero = source.Left_zero_number_in_cutting_record_in_add_band_set;
                        right_zero = source.Right_zero_number_in_cutting_record_in_add_band_set;
                        culmination = source.Culmination_number_in_cutting_record_in_add_band_set;
                    }
                    // Returns a picture with only the white ground and the header. The source's
                    // own log is appended so its reasons are kept.
                    if (!source_is_cutted || signal == null || signal.Length == 0)
                    {
                        there_are_problems = true;
                        if (general) log.Add("Источник не вырезан из основного набора полос, рисовать нечего.");
                        else log.Add("Источник не вырезан из дополнительного набора полос, рисовать нечего.");
                        log.AddRange(source.Log_clone);
                        g.Dispose();
                        return bmp;
                    }

                    // Усреднение сигнала. The step is the interval in points, for example 1 s at
                    // 0.1 s per point gives 10 points; a failure leaves the raw signal.
                    double[] signal_for_drawing = signal;
                    if (interval_for_averaging_sec.HasValue)
                    {
                        int step_in_point = (int)Math.Round(interval_for_averaging_sec.Value / source.sec_in_one_point);
                        // Only the drawn curve uses the averaged signal. AxisSource and the
                        // markings below still take their lengths from the raw signal.
                        double[] averaged_signal = Data_processing.Averaging(signal, step_in_point, out completed, out mistake_information);
                        if (completed) signal_for_drawing = averaged_signal;
                        else
                        {
                            there_are_problems = true;
                            log.Add("Не удалось усреднить сигнал по " + interval_for_averaging_sec.Value + " с:");
                            log.Add(mistake_information);
                            log.Add("Нарисован неусредненный сигнал.");
                        }
                    }

                    // Высота картинки. from_signal spans the whole range of the drawn signal.
                    // from_source puts the mean level at culmination (zero level + flux) at
                    // source_part_in_total_picture_height of the height above the lowest point, and
                    // cuts what rises higher at the top edge. For example, a part of 1/2 gives a
                    // picture twice as high as the source.
                    double max = signal_for_drawing.Max();
                    double min = signal_for_drawing.Min();
                    if (picture_height_regime == Picture_height_regime.from_source)
                    {
                        // This fills the band set's flux and zero level on the source; they are
                        // read below only when completed is true.
                        source.Count_flux_ADC_and_sigma(general_or_add_band_set, out completed, out method_log);
                        if (!completed)
                        {
                            there_are_problems = true;
                            log.Add("Не удалось вычислить поток источника, поэтому высота картинки задана по всему сигналу:");
                            log.AddRange(method_log);
                        }
                        else if (!(source_part_in_total_picture_height > 0))
                        {
                            there_are_problems = true;
                            log.Add("Доля источника в высоте картинки равна " + source_part_in_total_picture_height + ", а должна быть положительной.");
                            log.Add("Высота картинки задана по всему сигналу.");
                        }
                        else
                        {
                            double source_top = general ? source.Flux_ADC_in_general_band_set.Value + source.Zero_level_value_in_source_max_ADC_in_general_band_set.Value
                                                        : source.Flux_ADC_in_add_band_set.Value + source.Zero_level_value_in_source_max_ADC_in_add_band_set.Value;
                            // A culmination level at or below the minimum would give a zero or
                            // negative height, so the whole signal range is kept.
                            if (source_top <= min)
                            {
                                there_are_problems = true;
                                log.Add("Уровень сигнала в кульминации (" + source_top.ToString("f2") + ") не выше минимума сигнала (" + min.ToString("f2") + ").");
                                log.Add("Высота картинки задана по всему сигналу.");
                            }
                            else
                            {
                                // Example: min 100, source_top 300 and part 0.5 give max 500, so
                                // 300 sits at mid height; samples above 500 are set to 500.
                                max = min + (source_top - min) / source_part_in_total_picture_height;
                                double top = max;
                                signal_for_drawing = signal_for_drawing.Select(value => Math.Min(value, top)).ToArray();
                            }
                        }
                    }
                    // A flat signal would give a zero divisor in Draw_Sourse; it is drawn across the
                    // middle.
                    if (max == min) { max += 0.5; min -= 0.5; }

                    // Индекс мерцаний, который пишется на картинке. Each Count_ method returns a
                    // result already counted without recounting it.
                    string scint_index_inscription = "";
                    // With none, no index is counted and no caption drawn. Otherwise the chosen
                    // Count_ method runs, and the value is read from the source field for the band
                    // set.
                    if (scint_index_in_picture != Scint_index_in_picture.none)
                    {
                        double scint_index = 0;
                        string kind_of_index = "";
                        method_log = new List<string>();
                        // completed starts false, so an enum value outside the three handled
                        // members is logged as a failure with an empty kind.
                        completed = false;
                        if (scint_index_in_picture == Scint_index_in_picture.classic)
                        {
                            kind_of_index = "классический";
                            source.Count_classic_scint_index(general_or_add_band_set, out completed, out method_log);
                            scint_index = general ? source.classic_scint_index_in_general_band_set : source.classic_scint_index_in_add_band_set;
                        }
                        else if (scint_index_in_picture == Scint_index_in_picture.from_partial_fragment)
                        {
                            kind_of_index = "по частичным фрагментам";
                            source.Count_scint_index_from_partial_fragment(general_or_add_band_set, out completed, out method_log);
                            // The flag is true only when the index was counted.
                            completed = completed && (general ? source.partial_scint_index_in_general_band_set_is_sucessfully_counted : source.partial_scint_index_in_add_band_set_is_sucessfully_counted) == true;
                            scint_index = general ? source.scint_index_from_partial_fragment_in_general_band_set : source.scint_index_from_partial_fragment_in_add_band_set;
                        }
                        else if (scint_index_in_picture == Scint_index_in_picture.from_power_spectrum)
                        {
                            kind_of_index = "по спектру мощности";
                            source.Count_scint_index_from_spectrum(general_or_add_band_set, out completed, out method_log);
                            scint_index = general ? source.scint_index_from_power_spectrum_in_general_band_set : source.scint_index_from_power_spectrum_in_add_band_set;
                        }
                        // The index is shown with three decimals. On failure the caption stays
                        // empty and Draw_Sourse writes nothing.
                        if (completed) scint_index_inscription = "Индекс мерцаний (" + kind_of_index + "): " + scint_index.ToString("f3");
                        else
                        {
                            there_are_problems = true;
                            log.Add("Не удалось вычислить индекс мерцаний (" + kind_of_index + "), на картинке его нет:");
                            log.AddRange(method_log);
                        }
                    }

                    // The time axis uses the raw signal and its seconds per point, so the minutes
                    // stay true after averaging. The pen passed here is still black, since
                    // Draw_Sourse replaces only its own copy.
                    AxisSource(bmp, g, p, boldTimesFont10, X_Screen, Y_Screen, signal, source.sec_in_one_point);
                    Draw_Sourse(bmp, g, p, boldTimesFont15, X_Screen, Y_Screen, max, min, signal_for_drawing, scint_index_inscription, "");

                    // Разметка: нули (синие) и кульминация (зеленая). A point of the cut signal lies
                    // at the same share of the half width as in Draw_Sourse, also after averaging.
                    if (marking)
                    {
                        // Dashed, 2 px wide pens: blue for the two zeros, green for the
                        // culmination.
                        Pen zero_pen = new Pen(Color.Blue, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
                        Pen culmination_pen = new Pen(Color.Green, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
                        int[] marks = { left_zero, right_zero, culmination };
                        for (int i = 0; i < marks.Length; i++)
                        {
                            // A mark outside 0 .. signal.Length - 1 is not drawn.
                            if (marks[i] < 0 || marks[i] >= signal.Length) continue;
                            // Example with X_Screen 1200: mark 500 of 1000 points gives x = 25 +
                            // 500 * 600 / 1000 = 325.
                            float x = (float)(25 + (double)marks[i] * (X_Screen / 2) / signal.Length);
                            // i < 2 selects the two zeros; each line spans the whole plot height.
                            g.DrawLine(i < 2 ? zero_pen : culmination_pen, x, 25, x, Y_Screen + 25);
                        }
                    }

                    if (spectrum)
                    {
                        // The flag has three states. null means no attempt yet, so PowerSpectrum
                        // runs and the flag is read again. false means an earlier attempt failed,
                        // and it is not retried. true means the band set's spectrum is ready.
                        bool? spectrum_is_counted = general ? source.power_spectrum_in_general_band_set_is_sucessfully_counted : source.power_spectrum_in_add_band_set_is_sucessfully_counted;
                        if (spectrum_is_counted == null)
                        {
                            source.PowerSpectrum(general_or_add_band_set, out completed, out mistake_information);
                            spectrum_is_counted = general ? source.power_spectrum_in_general_band_set_is_sucessfully_counted : source.power_spectrum_in_add_band_set_is_sucessfully_counted;
                        }
                        else if (spectrum_is_counted == false) mistake_information = "Попытка вычисления уже предпринималась ранее и закончилась неудачей.";

                        if (spectrum_is_counted != true)
                        {
                            there_are_problems = true;
                            log.Add("Не удалось вычислить спектр мощности, он не нарисован:");
                            log.Add(mistake_information);
                        }
                        else
                        {
                            double[] power_spectrum = general ? source.power_spectrum_in_general_band_set : source.power_spectrum_in_add_band_set;

                            // Теоретический спектр, умноженный поточечно на множитель (без множителя
                            // рисуется как есть). It must have as many points as the power spectrum.
                            double[] theoretical_spectr = null;
                            string theoretical_spectr_inscription = "";
                            // Without a file only the computed spectrum is drawn. Any failed check
                            // below leaves theoretical_spectr null, which DrawSpectrs treats as no
                            // theoretical curve.
                            if (!string.IsNullOrEmpty(way_to_theoretical_spectr_file))
                            {
                                double[] theoretical_spectr_from_file = Theoretical_spectra_reading(way_to_theoretical_spectr_file, out completed, out mistake_information);
                                if (!completed)
                                {
                                    there_are_problems = true;
                                    log.Add("Теоретический спектр не нарисован:");
                                    log.Add(mistake_information);
                                }
                                else if (theoretical_spectr_from_file.Length != power_spectrum.Length)
                                {
                                    there_are_problems = true;
                                    log.Add("В теоретическом спектре из файла " + way_to_theoretical_spectr_file + " " + theoretical_spectr_from_file.Length
                                        + " точек, а в спектре мощности источника " + power_spectrum.Length + " точек. Теоретический спектр не нарисован.");
                                }
                                else if (multiplicator.HasValue && !(multiplicator.Value > 0))
                                {
                                    there_are_problems = true;
                                    log.Add("Множитель для теоретического спектра равен " + multiplicator.Value + ", а должен быть положительным. Теоретический спектр не нарисован.");
                                }
                                else
                                {
                                    double factor = multiplicator ?? 1;
                                    // Example: a multiplicator of 2 turns 0.5 into 1.0 at every
                                    // point.
                                    theoretical_spectr = theoretical_spectr_from_file.Select(value => value * factor).ToArray();
                                    // The caption is the text after the last backslash or slash,
                                    // so a path ending in /model.txt gives model.txt.
                                    theoretical_spectr_inscription = way_to_theoretical_spectr_file.Split('\\', '/').Last();
                                }
                            }

                            // The range covers the theoretical spectrum too, so both curves fit
                            // between the decades found next.
                            double spectr_max = power_spectrum.Max(), spectr_min = power_spectrum.Min();
                            if (theoretical_spectr != null)
                            {
                                spectr_max = Math.Max(spectr_max, theoretical_spectr.Max());
                                spectr_min = Math.Min(spectr_min, theoretical_spectr.Min());
                            }
                            double degree_spectr_max = 0, degree_spectr_min = 0;
                            // The whole decades must be known before the axes, the curves and the
                            // markings, which all scale by them.
                            DegreeMaxAndMin(spectr_max, spectr_min, ref degree_spectr_max, ref degree_spectr_min);

                            // power_spectrum.Length is passed as the point count, so the frequency
                            // scale of the axis starts where DrawSpectrs puts point 0.
                            AxisSpectr(bmp, g, p, boldTimesFont10, X_Screen, Y_Screen, source.Hz_in_spectrum, power_spectrum.Length, degree_spectr_max, degree_spectr_min);
                            DrawSpectrs(bmp, g, p, power_spectrum, degree_spectr_min, degree_spectr_max, theoretical_spectr, theoretical_spectr_inscription, out completed, out mistake_information);
                            if (!completed)
                            {
                                there_are_problems = true;
                                log.Add(mistake_information);
                            }

                            // Spectrum point i (frequency (i+1) * Hz_in_spectrum / point_quantity_in_power_spectrum)
                            // lies at log10(i+1) on the same scale as in DrawSpectrs.
                            double x_per_decade = (X_Screen / 2) / Math.Log10(power_spectrum.Length);
                            double Hz_in_one_point = source.Hz_in_spectrum / source.point_quantity_in_power_spectrum;
                            // Covers the spectrum axes box, from x X_Screen / 2 + 50 to X_Screen +
                            // 75 and y 25 to Y_Screen + 25; the break lines are clipped to it.
                            Rectangle spectrum_area = new Rectangle(X_Screen / 2 + 50, 25, X_Screen / 2 + 25, Y_Screen);

                            // Разметка фрагментов спектра, по которым строятся плато (оранжевые точки)
                            // и наклон (пурпурные), и хвоста, по которому считается шум (серые).
                            if (marking_spectrum_fragment)
                            {
                                // Fragment bounds in point numbers. The plateau starts at
                                // ionosphere_point_quantity_in_power_spectrum and runs
                                // point_quantity_for_average_signal_power_density points. The
                                // slope starts after the intermediate zone and ends before
                                // last_point. Noise is the last
                                // point_quantity_for_average_noise_power_density points. Example:
                                // 3, 5 and 2 give a plateau of points 3 to 7 and a slope from 10.
                                int last_point = general ? source.last_point_of_signal_in_power_spectra_in_general_band_set : source.last_point_of_signal_in_power_spectra_in_add_band_set;
                                int plato_begin = source.ionosphere_point_quantity_in_power_spectrum;
                                int plato_end = plato_begin + source.point_quantity_for_average_signal_power_density;
                                int slope_begin = plato_end + source.point_quantity_in_intermediate_zone;
                                int noise_begin = power_spectrum.Length - source.point_quantity_for_average_noise_power_density;
                                Pen fragment_pen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
                                for (int i = 0; i < power_spectrum.Length; i++)
                                {
                                    Brush brush = null;
                                    // The if-else order settles overlaps: a plateau point stays
                                    // orange even if it also falls in the slope or the noise tail,
                                    // and the slope wins over noise.
                                    if (i >= plato_begin && i < plato_end) brush = Brushes.Orange;
                                    else if (i >= slope_begin && i < last_point) brush = Brushes.Magenta;
                                    else if (i >= noise_begin) brush = Brushes.Gray;
                                    if (brush == null) continue;
                                    float x = (float)(Math.Log10(i + 1) * x_per_decade + X_Screen / 2 + 75);
                                    // Same placement as the dots of DrawSpectrs but without
                                    // rounding to whole pixels; these 6 px dots cover the 4 px
                                    // green ones.
                                    float y = (float)(Y_Screen + 25 - (Math.Log10(power_spectrum[i]) - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                                    g.FillEllipse(brush, x - 3, y - 3, 6, 6);
                                    // The first point of each fragment gets a dashed vertical line.
                                    if (i == plato_begin || i == slope_begin || i == noise_begin) g.DrawLine(fragment_pen, x, 25, x, Y_Screen + 25);
                                }
                            }

                            // Частота излома: the plateau line up to it and the slope line after it
                            // (log P = k log f + b), and a vertical line at the break itself.
                            if (break_frequency)
                            {
                                // The fit coefficients and the break frequency are read from the
                                // source as stored; nothing here counts them.
                                double k_plato = general ? source.k_plato_general_band_set : source.k_plato_add_band_set;
                                double b_plato = general ? source.b_plato_general_band_set : source.b_plato_add_band_set;
                                double k_slope = general ? source.k_slope_general_band_set : source.k_slope_add_band_set;
                                double b_slope = general ? source.b_slope_general_band_set : source.b_slope_add_band_set;
                                double frequency_of_break = general ? source.break_frequency_general_band_set : source.break_frequency_add_band_set;
                                // A frequency that is not a finite positive number has no
                                // logarithm to place on the axis, so nothing is drawn for it.
                                if (double.IsNaN(frequency_of_break) || double.IsInfinity(frequency_of_break) || frequency_of_break <= 0)
                                {
                                    there_are_problems = true;
                                    log.Add("Частота излома спектра не определена (равна " + frequency_of_break + "), она не нарисована.");
                                }
                                else
                                {
                                    // x_of_frequency puts a frequency on the point-number scale:
                                    // Hz_in_one_point lands at X_Screen / 2 + 75 like point 0, and
                                    // 10 * Hz_in_one_point one decade further. y_of_line evaluates
                                    // k * log10(f) + b and maps it onto the power decades.
                                    Func<double, float> x_of_frequency = f => (float)(Math.Log10(f / Hz_in_one_point) * x_per_decade + X_Screen / 2 + 75);
                                    Func<double, double, double, float> y_of_line = (k, b, f) => (float)(Y_Screen + 25 - (k * Math.Log10(f) + b - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                                    double first_frequency = Hz_in_one_point;
                                    double last_frequency = power_spectrum.Length * Hz_in_one_point;
                                    Pen break_pen = new Pen(Color.DarkOrange, 2);
                                    // Clipping keeps the fitted lines inside the spectrum box.
                                    // ResetClip comes before the caption, which is written outside
                                    // the box.
                                    g.SetClip(spectrum_area);
                                    // The plateau runs from the first point's frequency to the
                                    // break, and the slope from the break to the last point's
                                    // frequency. The two segments meet only where both fits give
                                    // the same value at the break.
                                    g.DrawLine(break_pen, x_of_frequency(first_frequency), y_of_line(k_plato, b_plato, first_frequency),
                                                          x_of_frequency(frequency_of_break), y_of_line(k_plato, b_plato, frequency_of_break));
                                    g.DrawLine(break_pen, x_of_frequency(frequency_of_break), y_of_line(k_slope, b_slope, frequency_of_break),
                                                          x_of_frequency(last_frequency), y_of_line(k_slope, b_slope, last_frequency));
                                    // The pen turns dashed only after both solid segments are
                                    // drawn.
                                    break_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    g.DrawLine(break_pen, x_of_frequency(frequency_of_break), 25, x_of_frequency(frequency_of_break), Y_Screen + 25);
                                    g.ResetClip();
                                    // The caption sits under the theoretical spectrum name, at y
                                    // 29, with three decimals.
                                    g.DrawString("Частота излома: " + frequency_of_break.ToString("f3") + " Гц", boldTimesFont15, Brushes.Black, X_Screen / 2 + 150, 29);
                                }
                            }
                        }
                    }

                    // Only the Graphics is released; the bitmap stays alive for the caller.
                    g.Dispose();
                    return bmp;
                }

                /// <summary>
                /// In the from_source regime, this is the fraction of the picture height given to
                /// the rise from the signal minimum to the culmination level. Being static, a
                /// change affects every later picture. It must be above 0. At 0.5 the culmination
                /// sits at mid height; above 1 the top edge falls below the culmination and cuts
                /// the source itself.
                /// </summary>
                internal static double source_part_in_total_picture_height = 0.5;

                internal enum Picture_height_regime
                {
                    /// <summary>
                    /// Height spans the whole range of the drawn signal.
                    /// </summary>
                    from_signal,
                    /// <summary>
                    /// Height is set from the source's flux and zero level. If any of that fails,
                    /// the whole signal range is used instead.
                    /// </summary>
                    from_source
                }

                internal enum Scint_index_in_picture
                {
                    classic,
                    from_partial_fragment,
                    from_power_spectrum,
                    /// <summary>
                    /// No index is counted and no caption is drawn.
                    /// </summary>
                    none
                }
            }
        }
    }
}
