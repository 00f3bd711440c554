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
                int X_Screen = 1200, Y_Screen = 400;
                Font boldTimesFont15 = new Font("Times New Roman", 15, FontStyle.Bold);
                Font boldTimesFont10 = new Font("Times New Roman", 10, FontStyle.Bold);

                internal void AxisSource(Bitmap bmp, Graphics g, Pen p, Font boldTimesFont10, int X_Screen, int Y_Screen, double[] signal_for_processing, double sec_in_one_point)
                {
                    // Добавляет оси x и y.

                    g.DrawLine(p, 25, 25 + Y_Screen, X_Screen / 2 + 25, 25 + Y_Screen);
                    g.DrawLine(p, 25, 25 + Y_Screen, 25, 25);

                    // The total duration of the signal, in units of
                    // interval_for_scint_index_count_sec. One tick with a label is drawn per whole
                    // unit.
                    double end_time_in_hours = signal_for_processing.Length * sec_in_one_point / interval_for_scint_index_count_sec;
                    // The time axis spans half the screen width. For example, with X_Screen 1200
                    // and 4 units, ticks fall every 150 px.
                    int delta_time_hour = (int)(X_Screen / (2 * end_time_in_hours));
                    for (int k = 0; k <= (int)end_time_in_hours; k++)
                    {
                        g.DrawLine(p, 25 + k * delta_time_hour, 20 + Y_Screen, 25 + k * delta_time_hour, 30 + Y_Screen);
                        g.DrawString(k.ToString(), boldTimesFont10, Brushes.Black, 20 + k * delta_time_hour, 30 + Y_Screen);
                    }
                }

                internal void Draw_Sourse(Bitmap bmp, Graphics g, Pen p, Font boldTimesFont15, int X_Screen, int Y_Screen, double max, double min, double[] signal_5, string Scintillation_Index, string Scintillation_Index2)
                {
                    // Рисует сигнал источника и сцинтилляционный индекс.

                    p = new Pen(Color.Red);

                    PointF[] currentP = new PointF[signal_5.Length];
                    for (int k = 0; k < signal_5.Length; k++)
                    {
                        currentP[k].X = (float)(k * (X_Screen / 2) / signal_5.Length + 25);
                        // Maps min to the bottom edge (Y_Screen+25) and max to the top (25). If
                        // max equals min, the division has a zero divisor.
                        currentP[k].Y = (float)(int)(Y_Screen + 25 - (signal_5[k] - min) * Y_Screen / (max - min));
                    }
                    // Any exception from DrawCurve, for example when there are too few points, is
                    // swallowed so the rest of the picture is still drawn.
                    try
                    {
                        g.DrawCurve(p, currentP);
                    }
                    catch
                    {
                    }
                    if (Scintillation_Index != "")
                        g.DrawString(Scintillation_Index, boldTimesFont15, Brushes.Black, 150, 55);
                }

                internal void AxisSpectr(Bitmap bmp, Graphics g, Pen p, Font boldTimesFont10, int X_Screen, int Y_Screen, double Hz_in_spectrum, int point_quantity_in_spectrum, double degree_spectr_max, double degree_spectr_min)
                {
                    // Добавляет оси x и y для спектра.

                    p = new Pen(Color.Black);

                    g.DrawLine(p, X_Screen / 2 + 50, 25 + Y_Screen, X_Screen + 75, 25 + Y_Screen);
                    g.DrawLine(p, X_Screen / 2 + 50, 25 + Y_Screen, X_Screen / 2 + 50, 25);

                    int k;
                    for (int i = -2; i <= 0; i++)
                    {
                        // The frequency axis is logarithmic. Its left end at X_Screen/2+75 is Hz/N
                        // (one spectral step), and its right end is Hz_in_spectrum. Decades i =
                        // -2..0 label 0.01, 0.1 and 1.
                        k = X_Screen / 2 + 75 + (int)((i - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)) * (X_Screen / 2) / (Math.Log10(Hz_in_spectrum) - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)));
                        string str = "";
                        if (i == 0) str = "1";
                        g.DrawString(str, boldTimesFont10, Brushes.Black, k - 5, Y_Screen + 25);
                        for (int j = 1; j <= min_point_quantity_for_average_signal_power_density; j++)
                        {
                            // In the top decade, ticks stop at j = 5.
                            if (i != 0 || j <= 5)
                            {
                                k = X_Screen / 2 + 75 + (int)((i + Math.Log10(j) - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)) * (X_Screen / 2) / (Math.Log10(Hz_in_spectrum) - Math.Log10(Hz_in_spectrum / point_quantity_in_spectrum)));
                                g.DrawLine(p, k, Y_Screen + 20, k, Y_Screen + 30);
                                if (i == -1 && j < min_point_quantity_for_average_signal_power_density)
                                {
                                    str = "0." + j;
                                    g.DrawString(str, boldTimesFont10, Brushes.Black, k - 5, Y_Screen + 25);
                                }
                            }
                        }
                    }
                    // The vertical axis is labelled at every whole power of ten from
                    // degree_spectr_min up to, but not including, degree_spectr_max. The minor
                    // ticks at log10(j) sit within each decade.
                    for (int i = (int)degree_spectr_min; i < (int)degree_spectr_max; i++)
                    {
                        k = Y_Screen + 25 - 5 - (int)(((double)i - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                        g.DrawString("10^" + i, boldTimesFont10, Brushes.Black, X_Screen / 2 + min_point_quantity_for_average_signal_power_density, k);
                        for (int j = 1; j <= min_point_quantity_for_average_signal_power_density; j++)
                        {
                            k = Y_Screen + 25 - (int)((i + Math.Log10(j) - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                            g.DrawLine(p, X_Screen / 2 + 48, k, X_Screen / 2 + 52, k);
                        }
                    }
                }

                /// <summary>
                /// Rounds the spectrum's range outward to whole decades. For example, a max of 350
                /// gives 3 (log10 = 2.54), and a min of 0.02 gives -2 (log10 = -1.7). The sign of
                /// the natural log is the same as the sign of log10, so the tests choose the
                /// rounding direction. Both values must be positive.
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
                /// Plots the computed spectrum as green dots joined by a blue curve, and, if one is
                /// given, the theoretical spectrum as a red curve. Both are on log-log axes. A null
                /// or empty computed spectrum is reported and nothing is drawn. The theoretical
                /// array must have at least as many points as powerSpectrum.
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
                        // Point i is placed at log10(i+1). For example, with 100 points, i = 9
                        // gives log10(10)/log10(100) = 0.5, which is the middle of the right-hand
                        // half.
                        currentP[i].X = (int)(Math.Log10(i + 1) * (X_Screen / 2) / Math.Log10(point_quantity_calculated_spectrum) + X_Screen / 2) + 75;
                        currentP[i].Y = Y_Screen + 25 - (int)((Math.Log10(powerSpectrum[i]) - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                        g.FillEllipse(Brushes.Green, currentP[i].X - 2, currentP[i].Y - 2, 4, 4);

                        if (draw_theoreticalSpectr)
                        {
                            g.DrawString(theoretical_spectr_inscription, boldTimesFont15, Brushes.Black, X_Screen / 2 + 150, 3);
                            currentP_1[i].X = (int)(Math.Log10(i + 1) * (X_Screen / 2) / Math.Log10(point_quantity_calculated_spectrum) + X_Screen / 2) + 75;
                            currentP_1[i].Y = (float)(Y_Screen + 25 - (int)((Math.Log10(theoreticalSpectr[i]) - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min)));
                            // Very large jumps, such as those from log10 of zero, keep the
                            // previous height so the curve stays on the picture.
                            if (Math.Abs(currentP_1[i].Y - prev_Y) > 100000) currentP_1[i].Y = prev_Y;
                            prev_Y = currentP_1[i].Y;
                        }
                    }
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
                    log = new List<string>();
                    bool completed;
                    string mistake_information = "";
                    List<string> method_log;

                    Bitmap bmp = new Bitmap(X_Screen + 100, Y_Screen + 50, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    Graphics g = Graphics.FromImage(bmp);
                    Pen p = new Pen(Color.Black);
                    g.FillRectangle(Brushes.White, 0, 0, X_Screen + 100, Y_Screen + 50);

                    bool general = general_or_add_band_set == Source.General_or_add_band_set.general_band_set;
                    string band_set_inscription = general ? source.General_band_set_inscription : source.Add_band_set_inscription;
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
                            if (source_top <= min)
                            {
                                there_are_problems = true;
                                log.Add("Уровень сигнала в кульминации (" + source_top.ToString("f2") + ") не выше минимума сигнала (" + min.ToString("f2") + ").");
                                log.Add("Высота картинки задана по всему сигналу.");
                            }
                            else
                            {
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
                    if (scint_index_in_picture != Scint_index_in_picture.none)
                    {
                        double scint_index = 0;
                        string kind_of_index = "";
                        method_log = new List<string>();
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
                        if (completed) scint_index_inscription = "Индекс мерцаний (" + kind_of_index + "): " + scint_index.ToString("f3");
                        else
                        {
                            there_are_problems = true;
                            log.Add("Не удалось вычислить индекс мерцаний (" + kind_of_index + "), на картинке его нет:");
                            log.AddRange(method_log);
                        }
                    }

                    AxisSource(bmp, g, p, boldTimesFont10, X_Screen, Y_Screen, signal, source.sec_in_one_point);
                    Draw_Sourse(bmp, g, p, boldTimesFont15, X_Screen, Y_Screen, max, min, signal_for_drawing, scint_index_inscription, "");

                    // Разметка: нули (синие) и кульминация (зеленая). A point of the cut signal lies
                    // at the same share of the half width as in Draw_Sourse, also after averaging.
                    if (marking)
                    {
                        Pen zero_pen = new Pen(Color.Blue, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
                        Pen culmination_pen = new Pen(Color.Green, 2) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
                        int[] marks = { left_zero, right_zero, culmination };
                        for (int i = 0; i < marks.Length; i++)
                        {
                            if (marks[i] < 0 || marks[i] >= signal.Length) continue;
                            float x = (float)(25 + (double)marks[i] * (X_Screen / 2) / signal.Length);
                            g.DrawLine(i < 2 ? zero_pen : culmination_pen, x, 25, x, Y_Screen + 25);
                        }
                    }

                    if (spectrum)
                    {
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
                                    theoretical_spectr = theoretical_spectr_from_file.Select(value => value * factor).ToArray();
                                    theoretical_spectr_inscription = way_to_theoretical_spectr_file.Split('\\', '/').Last();
                                }
                            }

                            double spectr_max = power_spectrum.Max(), spectr_min = power_spectrum.Min();
                            if (theoretical_spectr != null)
                            {
                                spectr_max = Math.Max(spectr_max, theoretical_spectr.Max());
                                spectr_min = Math.Min(spectr_min, theoretical_spectr.Min());
                            }
                            double degree_spectr_max = 0, degree_spectr_min = 0;
                            DegreeMaxAndMin(spectr_max, spectr_min, ref degree_spectr_max, ref degree_spectr_min);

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
                            Rectangle spectrum_area = new Rectangle(X_Screen / 2 + 50, 25, X_Screen / 2 + 25, Y_Screen);

                            // Разметка фрагментов спектра, по которым строятся плато (оранжевые точки)
                            // и наклон (пурпурные), и хвоста, по которому считается шум (серые).
                            if (marking_spectrum_fragment)
                            {
                                int last_point = general ? source.last_point_of_signal_in_power_spectra_in_general_band_set : source.last_point_of_signal_in_power_spectra_in_add_band_set;
                                int plato_begin = source.ionosphere_point_quantity_in_power_spectrum;
                                int plato_end = plato_begin + source.point_quantity_for_average_signal_power_density;
                                int slope_begin = plato_end + source.point_quantity_in_intermediate_zone;
                                int noise_begin = power_spectrum.Length - source.point_quantity_for_average_noise_power_density;
                                Pen fragment_pen = new Pen(Color.Gray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };
                                for (int i = 0; i < power_spectrum.Length; i++)
                                {
                                    Brush brush = null;
                                    if (i >= plato_begin && i < plato_end) brush = Brushes.Orange;
                                    else if (i >= slope_begin && i < last_point) brush = Brushes.Magenta;
                                    else if (i >= noise_begin) brush = Brushes.Gray;
                                    if (brush == null) continue;
                                    float x = (float)(Math.Log10(i + 1) * x_per_decade + X_Screen / 2 + 75);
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
                                double k_plato = general ? source.k_plato_general_band_set : source.k_plato_add_band_set;
                                double b_plato = general ? source.b_plato_general_band_set : source.b_plato_add_band_set;
                                double k_slope = general ? source.k_slope_general_band_set : source.k_slope_add_band_set;
                                double b_slope = general ? source.b_slope_general_band_set : source.b_slope_add_band_set;
                                double frequency_of_break = general ? source.break_frequency_general_band_set : source.break_frequency_add_band_set;
                                if (double.IsNaN(frequency_of_break) || double.IsInfinity(frequency_of_break) || frequency_of_break <= 0)
                                {
                                    there_are_problems = true;
                                    log.Add("Частота излома спектра не определена (равна " + frequency_of_break + "), она не нарисована.");
                                }
                                else
                                {
                                    Func<double, float> x_of_frequency = f => (float)(Math.Log10(f / Hz_in_one_point) * x_per_decade + X_Screen / 2 + 75);
                                    Func<double, double, double, float> y_of_line = (k, b, f) => (float)(Y_Screen + 25 - (k * Math.Log10(f) + b - degree_spectr_min) * Y_Screen / (degree_spectr_max - degree_spectr_min));
                                    double first_frequency = Hz_in_one_point;
                                    double last_frequency = power_spectrum.Length * Hz_in_one_point;
                                    Pen break_pen = new Pen(Color.DarkOrange, 2);
                                    g.SetClip(spectrum_area);
                                    g.DrawLine(break_pen, x_of_frequency(first_frequency), y_of_line(k_plato, b_plato, first_frequency),
                                                          x_of_frequency(frequency_of_break), y_of_line(k_plato, b_plato, frequency_of_break));
                                    g.DrawLine(break_pen, x_of_frequency(frequency_of_break), y_of_line(k_slope, b_slope, frequency_of_break),
                                                          x_of_frequency(last_frequency), y_of_line(k_slope, b_slope, last_frequency));
                                    break_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                    g.DrawLine(break_pen, x_of_frequency(frequency_of_break), 25, x_of_frequency(frequency_of_break), Y_Screen + 25);
                                    g.ResetClip();
                                    g.DrawString("Частота излома: " + frequency_of_break.ToString("f3") + " Гц", boldTimesFont15, Brushes.Black, X_Screen / 2 + 150, 29);
                                }
                            }
                        }
                    }

                    g.Dispose();
                    return bmp;
                }

                internal static double source_part_in_total_picture_height = 0.5;

                internal enum Picture_height_regime
                {
                    from_signal,
                    from_source
                }

                internal enum Scint_index_in_picture
                {
                    classic,
                    from_partial_fragment,
                    from_power_spectrum,
                    none
                }
            }
        }

        #region Блок калибровки радиотелескопа по источникам.

        #region Наиболее общие функции и методы для работы с поправками.
        internal partial class Band_calibration_by_sources
        {
            private const double min_observation_flux_Jan = 3;
            private const double step_d_sec = 60;
            private const int min_degree_quantity = -89;
            private const int max_degree_quantity = +89;

            private static Correction_string[][] All_corrections;
            private static Calibration_list_by_bands_item[] Calibration_list_by_bands;

            /// <summary>
            /// Builds All_corrections: one array per whole degree of declination from -89 to +89
            /// (179 groups), each sorted by declination in arcseconds so that
            /// Correction_for_this_source can search it by bisection. A long-data run reads
            /// corrections_long_data; any other data type reads corrections_short_data.
            /// </summary>
            internal static void Correction_reading(out bool input_is_correct, out string mistake_information)
            {
                // Создаёт коллекцию поправок, разделенных по склонениям.
                string correction_file_name = "corrections_short_data";
                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.long_data) correction_file_name = "corrections_long_data";

                string[] correction_file;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\" + correction_file_name, out correction_file, out input_is_correct, out mistake_information);
                if (!input_is_correct) return;

                // A group's index is its degree minus min_degree_quantity. For example, -89° goes
                // to slot 0, 0° to slot 89 and +55° to slot 144. A degree outside -89..+89 would
                // index past the array.
                var corrections = new List<Correction_string>[max_degree_quantity - min_degree_quantity + 1];
                for (int i = 0; i < corrections.Length; i++)
                    corrections[i] = new List<Correction_string>();

                foreach (string source_string in correction_file)
                {
                    bool string_is_correct;
                    Correction_string str = new Correction_string(source_string, out string_is_correct);
                    // Lines that Correction_string cannot parse, such as headers or blanks, are
                    // skipped rather than stopping the read.
                    if (!string_is_correct)
                    {
                        continue;
                    }

                    int current_degrees = str.degrees - min_degree_quantity;
                    corrections[current_degrees].Add(str);
                }

                All_corrections = new Correction_string[corrections.Length][];
                for (int i = 0; i < All_corrections.Length; i++)
                {
                    All_corrections[i] = corrections[i].ToArray();
                    var current_declinations = new double[All_corrections[i].Length];
                    for (int j = 0; j < current_declinations.Length; j++)
                    {
                        current_declinations[j] = All_corrections[i][j].declination_current_yer_sec;
                    }
                    // Sorts the records in step with their declination keys, so each group ends up
                    // ordered by declination ascending. An empty group stays empty.
                    Array.Sort(current_declinations, All_corrections[i]);
                }
            }

            /// <summary>
            /// Returns the correction for band_number from the record whose declination is nearest
            /// to d_current_year_sec (arcseconds). The search stays within the degree group first,
            /// then may move to the edge record of the neighbouring group. All_corrections must
            /// already be filled, and the target group must be non-empty.
            /// </summary>
            internal static double Correction_for_this_source(double d_current_year_sec, int band_number)
            {
                // Находит поправку ближайшей по склонению записи для заданной полосы.
                int current_degrees = (int)(d_current_year_sec / 3600);

                int j = current_degrees - min_degree_quantity;
                int k = 0;
                int middle = All_corrections[j].Length / 2;
                // Here right is the lower index and left the upper. The loop keeps the target
                // between them until they are adjacent.
                int right = 0;
                int left = All_corrections[j].Length - 1;
                while (left - right > 1)
                {
                    if (All_corrections[j][middle].declination_current_yer_sec > d_current_year_sec) left = middle;
                    else right = middle;
                    middle = right + (left - right) / 2;
                }

                // diff1 is the distance up to the upper candidate and diff2 the distance down to
                // the lower one. A tie picks the upper record.
                double diff1 = All_corrections[j][left].declination_current_yer_sec - d_current_year_sec;
                double diff2 = d_current_year_sec - All_corrections[j][right].declination_current_yer_sec;

                if (diff1 > diff2) k = right;
                else k = left;

                // Near the edge of a group, the closest record may sit in the neighbouring degree.
                // This block compares the chosen record with the first record of the next group,
                // or the last record of the previous group, and switches to whichever is nearer.
                // The range checks keep j+1 and j-1 inside All_corrections.
                if ((current_degrees + 1) * 3600 - d_current_year_sec < step_d_sec && current_degrees < max_degree_quantity && All_corrections[j + 1].Length != 0)
                {
                    double diff3 = Math.Abs(All_corrections[j][k].declination_current_yer_sec - d_current_year_sec);
                    double diff4 = Math.Abs(All_corrections[j + 1][0].declination_current_yer_sec - d_current_year_sec);

                    if (diff3 > diff4)
                    {
                        j++; k = 0;
                    }
                }

                else
                    if (d_current_year_sec - current_degrees * 3600 < step_d_sec && current_degrees > min_degree_quantity && All_corrections[j - 1].Length != 0)
                    {
                        double diff3 = Math.Abs(All_corrections[j][k].declination_current_yer_sec - d_current_year_sec);
                        double diff4 = Math.Abs(All_corrections[j - 1][All_corrections[j - 1].Length - 1].declination_current_yer_sec - d_current_year_sec);
                        if (diff3 > diff4)
                        {
                            j--; k = All_corrections[j].Length - 1;
                        }
                    }




                return All_corrections[j][k].Return_correction_by_band_number(band_number);
            }

            /// <summary>
            /// Writes correction_result.txt. The first line of the corrections file is copied as
            /// the title. Then, for every line whose first field parses as a number (degrees), it
            /// writes that value followed by the correction of each band in the beam. The value is
            /// converted to arcseconds with *3600 before lookup; for example, 55.5 becomes 199800″.
            /// </summary>
            internal static void Correction_debug(out bool input_is_correct, out string mistake_information)
            {
                // Записывает в файл поправки по полосам для склонений из файла поправок.
                string correction_file_name = "corrections_short_data";
                if (BSA_parameters.choosed_data_type == BSA_parameters.Date_type.long_data) correction_file_name = "corrections_long_data";

                string[] correction_file;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\" + correction_file_name, out correction_file, out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    mistake_information = "Ошибка чтения поправок: " + mistake_information;
                    return;
                }
                string title = correction_file[0];
                List<double> d = new List<double>();

                string str;

                foreach (string s in correction_file)
                {
                    str = s;
                    // Lines whose first token is not a number are dropped by the empty catch, so
                    // the title and any text lines produce no output row. The number is read with
                    // '.' whatever the system culture is, as Correction_string reads it.
                    if (str == "") continue;

                    var ps = new char[] { ' ', '\t' };
                    string[] split_str = str.Split(ps, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        d.Add(double.Parse(split_str[0], CultureInfo.InvariantCulture));
                    }
                    catch { }
                }

                StreamWriter result_file = new StreamWriter(Settings.way_to_exe_file_directory + "\\correction_result.txt");
                result_file.WriteLine(title);

                // The corrections are reloaded here so that the lookup uses the current file.
                Correction_reading(out input_is_correct, out mistake_information);
                if (!input_is_correct)
                {
                    mistake_information = "Ошибка чтения поправок: " + mistake_information;
                    result_file.Close();
                    return;
                }
                foreach (var e in d)
                {
                    double d_current_year_sec = (double)e;

                    str = d_current_year_sec.ToString("f3");
                    for (int i = 1; i <= BSA_parameters.band_quantity_in_one_beam; i++) str += "  " + Correction_for_this_source(d_current_year_sec * 3600, i).ToString("f4");

                    result_file.WriteLine(str);
                }
                result_file.Close();
            }
            #endregion

            #region Функции для калибровки по полосам в рамках конкретной даты.
            /// <summary>
            /// Reads Calibration_list_by_bands.txt back into Calibration_list_by_bands. A line
            /// holding Registrator, modul, beam or band starts a new band and must hold all four.
            /// The lines after it, up to the next band header, are that band's sources. Any
            /// malformed header, unknown band, source below min_observation_flux_Jan, or band
            /// absent from the file stops the read with log entries.
            /// </summary>
            internal static void Calibration_list_by_bands_reading(out bool input_is_correct, out List<string> log)
            {
                input_is_correct = true;
                log = new List<string>(); string log2 = "";
                string[] calibration_list_file; BSA_parameters.BSA3_band current_band;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\Calibration_list_by_bands.txt", out calibration_list_file, out input_is_correct, out log2);
                if (!input_is_correct)
                {
                    log.Add("При попытке прочитать файл Calibration_list_by_bands.txt произошла ошибка:");
                    log.Add(log2); return;
                }

                Calibration_list_by_bands = new Calibration_list_by_bands_item[BSA_parameters.full_band_quantity];
                Jan_in_ADC_per_band = new double?[BSA_parameters.full_band_quantity];

                Regex register_regex = new Regex(@"Registrator\s*:\s*\d{1,2}");
                Regex modul_regex = new Regex(@"modul\s*:\s*\d{1,2}");
                Regex beam_regex = new Regex(@"beam\s*:\s*\d{1,2}");
                Regex band_regex = new Regex(@"band\s*:\s*\d{1,2}");
                Regex number_regex = new Regex(@"\d{1,2}");


                int register_number, modul_number, beam_number, number_in_beam;
                current_band = new BSA_parameters.BSA3_band();
                List<Source.Source_workpiece> current_sources = new List<Source.Source_workpiece>();

                string str; Match register_match, modul_match, beam_match, band_match; string str_match; Match match;

                foreach (string item in calibration_list_file)
                {
                    str = item;
                    register_match = register_regex.Match(str);
                    modul_match = modul_regex.Match(str);
                    beam_match = beam_regex.Match(str);
                    band_match = band_regex.Match(str);
                    if (register_match.Success || modul_match.Success || beam_match.Success || band_match.Success)
                    {
                        if (!register_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер регистратора.");
                            return;
                        }
                        str_match = register_match.ToString();
                        match = number_regex.Match(str_match);
                        register_number = int.Parse(match.ToString());

                        if (!modul_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер модуля.");
                            return;
                        }
                        str_match = modul_match.ToString();
                        match = number_regex.Match(str_match);
                        modul_number = int.Parse(match.ToString());

                        if (!beam_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер луча.");
                            return;
                        }
                        str_match = beam_match.ToString();
                        match = number_regex.Match(str_match);
                        beam_number = int.Parse(match.ToString());

                        if (!band_match.Success)
                        {
                            log.Add("Возникли проблемы со строкой: ");
                            log.Add(str);
                            log.Add("Не удалось прочитать номер полосы.");
                            return;
                        }
                        str_match = band_match.ToString();
                        match = number_regex.Match(str_match);
                        number_in_beam = int.Parse(match.ToString());

                        // A default band has modul_number 0, so the first header stores nothing.
                        // Every later header first saves the sources collected for the band that
                        // came before it.
                        if (current_band.modul_number != 0)
                            Calibration_list_by_bands[current_band.index] = new Calibration_list_by_bands_item(current_band, current_sources);
                        current_sources = new List<Source.Source_workpiece>();

                        current_band = BSA_parameters.BSA3_band_return(register_number, modul_number, beam_number, number_in_beam, out input_is_correct, out log2);
                        if (!input_is_correct)
                        {
                            log.Add("Не удалось сформировать полосу по следующему описанию:");
                            log.Add(str);
                            log.Add(log2);
                            return;
                        }
                        continue;
                    }

                    Source.Source_workpiece current_source = new Source.Source_workpiece(str);
                    // Lines that do not form a source, such as the descriptive text at the top of
                    // the file, are ignored.
                    if (!current_source.Workpiece_is_sucesfully_maked) continue;
                    if (current_source.flux < min_observation_flux_Jan)
                    {
                        input_is_correct = false;
                        log.Add("Ошибка в обработке строки");
                        log.Add(str);
                        log.Add("Поток равен " + current_source.flux + " Ян, но для калибровки не могут использоваться источники с эффективным потоком меньше " + min_observation_flux_Jan + " Ян.");
                        return;
                    }
                    current_sources.Add(current_source);
                }
                // The last band in the file has no following header, so it is saved here.
                Calibration_list_by_bands[current_band.index] = new Calibration_list_by_bands_item(current_band, current_sources);

                for (int i = 0; i < Calibration_list_by_bands.Length; i++)
                    if (Calibration_list_by_bands[i].band.modul_number == 0)
                    {
                        log.Add("В файле не удалось найти следующую полосу: ");
                        current_band = BSA_parameters.BSA3_band_return(i, out input_is_correct, out log2);
                        log.Add(current_band.inscription);
                        input_is_correct = false;
                        return;
                    }
            }

            /// <summary>
            /// Builds the per-band source lists from Calibration_list.txt and writes them to
            /// Calibration_list_by_bands.txt. Each source's declination is precessed to
            /// current_year. For each band number in a beam, the catalogue flux is multiplied by
            /// that band's correction, and the source is added to the nearest band with that number
            /// when the result is at least min_observation_flux_Jan. A failure on a single source
            /// is logged and skipped; a failure reading the files, or finding no usable source at
            /// all, stops the build.
            /// </summary>
            internal static void Calibration_list_by_bands_create(
                int current_year,
               out bool input_is_correct, out List<string> log)
            {
                // Создает список источников по полосам для калибровки. Записывает список источников по полосам для калибровки в файл.
                input_is_correct = true;
                log = new List<string>();
                string log2;

                // The corrections are loaded only on first use and then kept in the static field.
                if (All_corrections == null)
                {
                    Correction_reading(out input_is_correct, out log2);
                    if (!input_is_correct)
                    {
                        log.Add("При попытке считать поправки из файла произошла ошибка:");
                        log.Add(log2);
                        return;
                    }
                }

                Calibration_list_by_bands = new Calibration_list_by_bands_item[BSA_parameters.full_band_quantity];
                Jan_in_ADC_per_band = new double?[BSA_parameters.full_band_quantity];
                // Every band gets an empty list first, so bands with no suitable source are still
                // written with just their header.
                for (int i = 0; i < BSA_parameters.full_band_quantity; i++)
                {
                    BSA_parameters.BSA3_band current_band = BSA_parameters.BSA3_band_return(i, out input_is_correct, out log2);

                    if (!input_is_correct)
                    {
                        log.Add("Не удалось найти полосу с индексом " + i); log.Add(log2);
                        return;
                    }

                    Calibration_list_by_bands[i] = new Calibration_list_by_bands_item(current_band, new List<Source.Source_workpiece>());
                }

                string[] text;
                Servis.Reading_of_files(Settings.way_to_exe_file_directory + "\\Calibration_list.txt", out text, out input_is_correct, out log2);
                if (!input_is_correct)
                {
                    log.Add("Не удалось прочитать файл Calibration_list.txt");
                    log.Add(log2);
                    return;
                }
                else
                {
                    bool some_source_can_be_calibrate = false;
                    foreach (string str in text)
                    {
                        // The flux is the number after "BSA:". Lines without it are not sources
                        // and are skipped.
                        Regex regex = new Regex(@"BSA\s*:\s*\d+\.?\d*");
                        Match match = regex.Match(str);
                        if (!match.Success) continue;

                        string[] split = match.ToString().Split(':');
                        // The number is parsed with "." as the decimal separator whatever the
                        // machine's culture is, so "12.5" reads as 12.5 on a machine that uses
                        // commas.
                        var ballast = new CultureInfo("en-US", false).NumberFormat;
                        ballast.NumberDecimalSeparator = ".";
                        double catalog_flux_Jan = double.Parse(split[1], ballast);

                        Source.Source_workpiece current_source = new Source.Source_workpiece(str);
                        if (!current_source.Workpiece_is_sucesfully_maked) continue;

                        double a_current_year, d_current_year;
                        // Coordinates are passed in seconds (time for RA, arc for declination).
                        // step_d_sec here is the 60 seconds per minute. For example, 5h 34m 32s
                        // gives 5*3600 + 34*60 + 32 = 20072.
                        Astrometry.Precess(
                            current_source.A_h * 3600 + current_source.A_m * step_d_sec + current_source.A_s,
                            current_source.D_degrees * 3600 + current_source.D_min * step_d_sec + current_source.D_s,
                            Settings.coordinate_year, current_year, out a_current_year, out d_current_year, out input_is_correct, out log2);

                        if (!input_is_correct)
                        {
                            log.Add("При попытке пересчитать склонение источника " + current_source.Name + " на " + current_year + " г. произошла ошибка:");
                            log.Add(log2);
                            // input_is_correct is reset so that one bad source does not make the
                            // whole build fail.
                            input_is_correct = true;
                            continue;
                        }

                        for (int i = 1; i <= BSA_parameters.band_quantity_in_one_beam; i++)
                        {
                            double current_flux_Jan = catalog_flux_Jan * Correction_for_this_source(d_current_year, i);
                            // A band whose corrected flux falls below the threshold simply does
                            // not get the source. Other band numbers may still take it.
                            if (current_flux_Jan < min_observation_flux_Jan) continue;
                            current_source.flux = current_flux_Jan;

                            BSA_parameters.Nearest_bands_had_this_number(d_current_year, i,
                                out BSA_parameters.BSA3_band current_band, out input_is_correct, out log2);
                            if (!input_is_correct)
                            {
                                log.Add("При попытке найти полосу, ближайшую к склонению " + Astrometry.Coordinate_for_print(d_current_year) + " произошла ошибка:");
                                log.Add(log2); input_is_correct = true;
                                continue;
                            }
                            int band_index = current_band.index;
                            Calibration_list_by_bands[band_index].sources.Add(current_source);
                            some_source_can_be_calibrate = true;
                        }
                    }
                    if (!some_source_can_be_calibrate)
                    {
                        input_is_correct = false;
                        log.Add("Не было найдено ни одного пригодного для калибровки источника.");
                        return;
                    }

                    StreamWriter result_file = null;
                    string path = Settings.way_to_exe_file_directory + "\\Calibration_list_by_bands.txt";
                    try
                    {
                        // Any earlier file is replaced. If it cannot be deleted or created,
                        // nothing is written.
                        File.Delete(path);
                        result_file = new StreamWriter(path);
                    }
                    catch
                    {
                        input_is_correct = false;
                        log.Add("Не удалось создать файл по адресу " + path);
                        return;
                    }

                    result_file.WriteLine("В этом файле для каждой полосы диаграммы направленности указан список источников, по которым она калибруется.");
                    result_file.WriteLine("Указывается имя источника, координаты на " + current_year + " г. и эффективный поток в Янских.");

                    result_file.WriteLine("Эффективный поток рассчитывается следующим образом.");
                    result_file.WriteLine("Из файла Calibration_list.txt берется поток в Янских на частоте БСА, рассчитанный по данным каталогов.");
                    result_file.WriteLine("Определяется ближайшая к нему полоса, имеющая в своем луче номер 1, затем ближайшая к нему полоса, имеющая в своем луче номер 2,");
                    result_file.WriteLine("и так до номера " + BSA_parameters.band_quantity_in_one_beam + ".");
                    result_file.WriteLine("Поток умножается на поправку, зависящую от полосы, и результат умножения - эффективный поток в данной полосе.");

                    result_file.WriteLine("Источники с эффективным потоком <" + min_observation_flux_Jan + " Ян не приводятся, т.к. по ним нельзя калиброваться.");
                    // The output layout matches what Calibration_list_by_bands_reading expects: a
                    // band inscription line, its source lines, then a blank line.
                    for (int i = 0; i < Calibration_list_by_bands.Length; i++)
                    {
                        result_file.WriteLine(Calibration_list_by_bands[i].band.inscription);
                        for (int j = 0; j < Calibration_list_by_bands[i].sources.Count; j++)
                            result_file.WriteLine(Calibration_list_by_bands[i].sources[j].Inscription);
                        result_file.WriteLine();
                    }
                    result_file.Close();
                }
            }

            /// <summary>
            /// Returns the stored list itself, not a copy. It requires Calibration_list_by_bands to
            /// have been filled by reading or creating it. A band with modul_number 0 has not been
            /// formed and is rejected.
            /// </summary>
            internal static List<Source.Source_workpiece> Calibration_sources_for_this_bands(BSA_parameters.BSA3_band band, out bool input_is_correct, out string mistake_information)
            {
                input_is_correct = true; mistake_information = "";
                if (band.modul_number == 0)
                {
                    input_is_correct = false;
                    mistake_information = "Методу передана несформированная полоса.";
                    return null;
                }

                return Calibration_list_by_bands[band.index].sources;
            }
            #endregion
        }
        #endregion
    }
}
