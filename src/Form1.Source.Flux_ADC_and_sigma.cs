/*
 * Computes, for a cut-out source, its height above the baseline in ADC units and the noise sigmas
 * at both zeros and at the culmination, for either the general or the additional band set. A
 * second method measures a rectangle step in the general band set in a similar way. Both methods
 * read the cut signal and the culmination and zero indices stored on Source. They average a window
 * of points around each index, take the zero level as the mean of the two zero averages, and take
 * the flux as the centre average minus that level. Each result is written to fields together with
 * a nullable success flag that works as a cache: once the flag is set, later calls return its
 * value without recomputing, and both methods share the flag for the general band set. Three small
 * helpers write -100 into per-band arrays at a given index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

// в этом файле - описание класса Form1

namespace Big_and_useful_program_Windows_6
{
    // ГЛАВНЫЙ КЛАСС ПРОГРАММЫ. Описывает форму, графики, вспомогательные объекты, обработку пользовательского ввода
    public partial class Form1 : Form
    {
        public partial class Source
        {
            // ВЫЧИСЛЯЕМЫЕ НАРАБОТКИ
            internal void Count_flux_ADC_and_sigma(General_or_add_band_set general_or_add_band_set,
                out bool completed, out List<string> log)
            {
                // Outputs start as success with an empty log, and every later return hands back
                // this same list with whatever messages were added to it.
                completed = true; log = new List<string> { };

                // A non-null flag means an earlier call already reached a verdict for this band
                // set, so that verdict is returned without any new calculation. A null flag means
                // no attempt has yet ended at a range check or at the final store.
                if (general_or_add_band_set == General_or_add_band_set.general_band_set &&
                    flux_ADC_in_general_band_set_is_sucessfully_counted != null)
                {
                    // The cast relies on the null check in the condition above. A cached false
                    // also adds a log line, so the caller learns why nothing was computed.
                    completed = (bool)flux_ADC_in_general_band_set_is_sucessfully_counted;
                    if (!completed)
                        log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей");
                    return;
                }
                else if (general_or_add_band_set == General_or_add_band_set.add_band_set &&
                    flux_ADC_in_add_band_set_is_sucessfully_counted != null)
                {
                    // This is the same cached-verdict path for the additional band set, which has
                    // its own flag.
                    completed = (bool)flux_ADC_in_add_band_set_is_sucessfully_counted;
                    if (!completed)
                        log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей");
                    return;
                }

                // These locals are filled from either the general or the additional band set
                // fields, so the rest of the method works on a single signal whichever band set
                // was chosen.
                int culmination; int left_zero; int right_zero;
                double[] initial_signal;

                // Scalar results stay in locals and are copied to fields only at the end. As a
                // result, a failed range check leaves the stored values for the band set
                // unchanged.
                double zero_level = default; double flux = default;
                double sigma_in_left_zero = default; double sigma_in_right_zero = default; double sigma_in_culmination = default;
                double average_signal_in_left_zero = default; double average_signal_in_right_zero = default;
                bool attention_flux_less_than_sigma = default;
                // This sets the outputs back to the same state they had on entry.
                completed = true; log = new List<string> { };

                if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                {
                    // Without a cut there are no indices to average around. This failure does not
                    // set the success flag, so a call made after cutting computes normally.
                    if (!source_is_cutted_from_general_band_set)
                    {
                        log.Add("Источник не вырезан из основного луча");
                        completed = false;
                        // The entries of Log_clone are appended after the message in the returned
                        // log.
                        foreach (string str in Log_clone) log.Add(str);
                        return;
                    }
                    else
                    {
                        // The three indices are used directly as positions in initial_signal.
                        initial_signal = initial_signal_in_general_band_set;
                        culmination = culmination_number_in_cutting_record;
                        left_zero = left_zero_number_in_cutting_record;
                        right_zero = right_zero_number_in_cutting_record;
                    }
                }
                else
                {
                    if (!source_is_cutted_from_add_band_set)
                    {
                        log.Add("Источник не вырезан из дополнительного луча");
                        completed = false;
                        foreach (string str in Log_clone) log.Add(str);
                        return;
                    }
                    else
                    {
                        // The additional band set uses its own signal array and its own three
                        // indices.
                        initial_signal = initial_signal_in_add_band_set;
                        culmination = culmination_number_in_cutting_record_in_add_band_set;
                        left_zero = left_zero_number_in_cutting_record_in_add_band_set;
                        right_zero = right_zero_number_in_cutting_record_in_add_band_set;
                    }
                }

                // The zeros are averaged over a fixed 30 seconds and the culmination over the
                // cut-out reserve length, both turned into even point counts by truncation, as
                // many as the loops read and divide by. For example, 0.1 s per point gives 300
                // points at each zero. If sec_in_one_point exceeds the interval, the count
                // becomes 0.
                int averaging_interval_zeros = (int)(interval_for_average_and_sigma_count_in_zero_sec / sec_in_one_point) / 2 * 2; // интервал усреднения нолей
                // Because the count is even, half of it is exact, so each window holds half its
                // points before the centre index and half starting at the centre index.
                int averaging_interval_culmination = (int)(lenght_reserve_for_final_cutting_sec / sec_in_one_point) / 2 * 2; // интервал усреднения максимума

                // Each window spans [culmination - half, culmination + half), with the end
                // excluded. For example, culmination 500 with a count of 100 reads indices 450
                // through 549. This branch fails when the start would be negative, for example at
                // culmination 30.
                if (culmination - averaging_interval_culmination / 2 < 0)
                {
                    // A range failure stores false in the flag of this band set. Later calls then
                    // return the cached false instead of trying again.
                    completed = false;
                    log.Add("Поток в точке кульминации не может быть вычислен усреднением по " +
                        $"{averaging_interval_culmination} точек, так как в качестве точки кульминации " +
                        $"передана {culmination}-тая точка сигнала");
                    log.Add("Вероятно, источник вырезан неправильно");
                    log.Add("");
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                        this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    else
                        this.flux_ADC_in_add_band_set_is_sucessfully_counted = completed;
                    return;
                }
                else if (culmination + averaging_interval_culmination / 2 > initial_signal.Length)
                {
                    // Because the end is excluded, equality with Length is allowed: with 1000
                    // points, culmination 950 and a count of 100 read up to index 999.
                    completed = false;
                    log.Add("Поток в точке кульминации не может быть вычислен усреднением по " +
                        $"{averaging_interval_culmination} точек, так как в качестве точки кульминации " +
                        $"передана {culmination}-тая точка массива из {initial_signal.Length} точек");
                    log.Add("Вероятно, источник вырезан неправильно");
                    log.Add("");
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                        this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    else
                        this.flux_ADC_in_add_band_set_is_sucessfully_counted = completed;
                    return;
                }

                // вычисляем значение в максиимуме
                double average_signal_in_culmination = 0;
                // This sums the window, and dividing by the point count then gives the mean.
                for (int i = culmination - averaging_interval_culmination / 2; i < culmination + averaging_interval_culmination / 2; i++)
                { average_signal_in_culmination += initial_signal[i]; }
                average_signal_in_culmination /= averaging_interval_culmination;
                double sum = 0;
                // The second pass needs the finished mean, so it cannot be merged into the first
                // loop.
                for (int i = culmination - averaging_interval_culmination / 2; i < culmination + averaging_interval_culmination / 2; i++)
                { sum += Math.Pow(initial_signal[i] - average_signal_in_culmination, 2); }
                // This is the population standard deviation, with the squared deviations divided
                // by N rather than N-1. For example, two points 1 and 3 have mean 2 and a squared
                // sum of 2, so sigma is sqrt(2/2) = 1.
                sigma_in_culmination = Math.Sqrt(sum / averaging_interval_culmination);

                // sum is reused for each window, so it must be zero before the next deviation
                // loop, or the earlier squares would inflate the next sigma.
                sum = 0; // обнуляем

                // Zero windows use the zero interval with the same [index - half, index + half)
                // bounds. If this fails, the culmination values computed above are discarded,
                // because nothing has been stored yet.
                if (left_zero - averaging_interval_zeros / 2 < 0)
                {
                    completed = false;
                    log.Add("Значение сигнала в левом нуле источника не может быть вычислено усреднением по " +
                        $"{averaging_interval_zeros} точек, так как в качестве левого нуля " +
                        $"передана {left_zero}-тая точка сигнала");
                    log.Add("Источник должен вырезаться с небольшим запасом слева от левого нуля");
                    log.Add("Вероятно, источник вырезан неправильно");
                    log.Add("");
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                        this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    else
                        this.flux_ADC_in_add_band_set_is_sucessfully_counted = completed;
                    return;
                }
                else if (left_zero + averaging_interval_zeros / 2 > initial_signal.Length)
                {
                    completed = false;
                    log.Add("Значение сигнала в левом нуле источника не может быть вычислено усреднением по " +
                        $"{averaging_interval_zeros} точек, так как в качестве левого нуля " +
                        $"передана {left_zero}-тая точка массива из {initial_signal.Length} точек");
                    log.Add("Вероятно, источник вырезан неправильно, либо задан слишком большой интервал усреднения");
                    log.Add("");
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                        this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    else
                        this.flux_ADC_in_add_band_set_is_sucessfully_counted = completed;
                    return;
                }

                // The left zero gets the same two-pass mean and population sigma as the
                // culmination.
                average_signal_in_left_zero = 0;
                for (int i = left_zero - averaging_interval_zeros / 2; i < left_zero + averaging_interval_zeros / 2; i++)
                { average_signal_in_left_zero += initial_signal[i]; }
                average_signal_in_left_zero /= averaging_interval_zeros;

                for (int i = left_zero - averaging_interval_zeros / 2; i < left_zero + averaging_interval_zeros / 2; i++)
                { sum += Math.Pow(initial_signal[i] - average_signal_in_left_zero, 2); }
                sigma_in_left_zero = Math.Sqrt(sum / averaging_interval_zeros);

                // Without this reset the left-zero squares would be added into the right-zero
                // sigma.
                sum = 0; // снова обнуляем

                // The right zero is checked at both ends in the same way.
                if (right_zero - averaging_interval_zeros / 2 < 0)
                {
                    completed = false;
                    log.Add("Значение сигнала в правом нуле источника не может быть вычислено усреднением по " +
                        $"{averaging_interval_zeros} точек, так как в качестве правого нуля " +
                        $"передана {right_zero}-тая точка сигнала");
                    log.Add("Вероятно, источник вырезан неправильно, либо задан слишком большой интервал усреднения");
                    log.Add("");
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                        this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    else
                        this.flux_ADC_in_add_band_set_is_sucessfully_counted = completed;
                    return;
                }
                else if (right_zero + averaging_interval_zeros / 2 > initial_signal.Length)
                {
                    completed = false;
                    log.Add("Значение сигнала в правом нуле источника не может быть вычислено усреднением по " +
                        $"{averaging_interval_zeros} точек, так как в качестве правого нуля " +
                        $"передана {right_zero}-тая точка массива из {initial_signal.Length} точек");
                    log.Add("Источник должен вырезаться с небольшим запасом справа от правого нуля");
                    log.Add("Вероятно, источник вырезан неправильно");
                    log.Add("");
                    if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                        this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    else
                        this.flux_ADC_in_add_band_set_is_sucessfully_counted = completed;
                    return;
                }

                // The right-zero mean and sigma are computed the same way as for the left zero.
                average_signal_in_right_zero = 0;
                for (int i = right_zero - averaging_interval_zeros / 2; i < right_zero + averaging_interval_zeros / 2; i++)
                { average_signal_in_right_zero += initial_signal[i]; }
                average_signal_in_right_zero /= averaging_interval_zeros;

                for (int i = right_zero - averaging_interval_zeros / 2; i < right_zero + averaging_interval_zeros / 2; i++)
                { sum += Math.Pow(initial_signal[i] - average_signal_in_right_zero, 2); }
                sigma_in_right_zero = Math.Sqrt(sum / averaging_interval_zeros);

                // The zero level is the plain mean of the two zero averages, for example 10 and 14
                // give 12.
                zero_level = (average_signal_in_left_zero + average_signal_in_right_zero) / 2;

                // Flux is the height above that level; continuing the example, a culmination mean
                // of 40 gives a flux of 28.
                flux = average_signal_in_culmination - zero_level;

                // The checks below are independent and none of them returns, so one call can log
                // several problems. Each one sets completed to false, yet the values are still
                // stored below, with the flag false.
                if (flux <= 0)
                {
                    completed = false;
                    log.Add("Поток источника в АЦП принял значение " + flux.ToString("f1"));
                    log.Add("Вероятно, источник вырезан неправильно, либо запись искажена, в результате чего нули и " +
                        "макимум источника находятся не там, где ожидалось");
                    log.Add("");
                }
                // The flux must be strictly greater than the noise at each zero; equality counts
                // as failure.
                if (flux <= sigma_in_left_zero)
                {
                    completed = false;
                    log.Add("Поток источника в АЦП, равный " + flux.ToString("f1") + ", не превосходит сигмы шумов в левом " +
                        "нуле, равной " + sigma_in_left_zero.ToString("f1"));
                    log.Add("Либо на левый нуль попала мощная помеха, либо на месте источника шумовая дорожка. " +
                        "В том и другом случае высота источника не может быть посчитана правильно");
                    log.Add("");
                }
                // The same test is made against the noise at the right zero.
                if (flux <= sigma_in_right_zero)
                {
                    completed = false;
                    log.Add("Поток источника в АЦП, равный " + flux.ToString("f1") + ", не превосходит сигмы шумов в правом " +
                        "нуле, равной " + sigma_in_right_zero.ToString("f1"));
                    log.Add("Либо на правый нуль попала мощная помеха, либо на месте источника шумовая дорожка. " +
                        "В том и другом случае высота источника не может быть посчитана правильно");
                    log.Add("");
                }
                // Noise at the culmination only sets a warning flag and adds log lines; completed
                // is not changed here.
                if (flux <= sigma_in_culmination)
                {
                    attention_flux_less_than_sigma = true;
                    log.Add("Поток источника в АЦП, равный " + flux.ToString("f1") + ", не превосходит сигмы шумов (и, возможно, мерцаний) " +
                        "в точке кульминации, равной " + sigma_in_culmination.ToString("f1"));
                    log.Add("Точность в определени любых параметров источника вызывает сомнения");
                    log.Add("");
                }

                // Results are written only after every range check has passed, so they are always
                // complete sets, even when a flux check failed and the flag is stored as false.
                if (general_or_add_band_set == General_or_add_band_set.general_band_set)
                {
                    this.flux_ADC_in_general_band_set = flux;
                    this.zero_level_value_in_source_max_ADC_in_general_band_set = zero_level;
                    this.sigma_ADC_in_culmination_point_in_general_band_set = sigma_in_culmination;
                    this.sigma_ADC_in_left_zero_in_general_band_set = sigma_in_left_zero;
                    this.sigma_ADC_in_right_zero_in_general_band_set = sigma_in_right_zero;
                    // The two zero averages are copied to fields only in this branch; the
                    // additional branch does not write them.
                    this.average_signal_in_left_zero = average_signal_in_left_zero;
                    this.average_signal_in_right_zero = average_signal_in_right_zero;
                    this.attention_flux_ADC_in_general_band_set_less_sigma_in_culmination_point = attention_flux_less_than_sigma;

                    // The flag is set last, which makes the verdict final for this band set: the
                    // next call takes the cached path at the top.
                    this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                }
                else
                {
                    this.flux_ADC_in_add_band_set = flux;
                    this.zero_level_value_in_source_max_ADC_in_add_band_set = zero_level;
                    this.sigma_ADC_in_culmination_point_in_add_band_set = sigma_in_culmination;
                    this.sigma_ADC_in_left_zero_in_add_band_set = sigma_in_left_zero;
                    this.sigma_ADC_in_right_zero_in_add_band_set = sigma_in_right_zero;
                    this.attention_flux_ADC_in_add_band_set_less_sigma_in_culmination_point = attention_flux_less_than_sigma;

                    // The additional band set's verdict is cached the same way.
                    this.flux_ADC_in_add_band_set_is_sucessfully_counted = completed;
                }
            }

            /// <summary>
            /// Measures a rectangle step in the general band set as the centre average minus the
            /// mean of its zero averages. The result goes into the same flux, zero-level and flag
            /// fields that Count_flux_ADC_and_sigma uses for the general band set.
            /// </summary>
            internal void Count_rectangle_height_ADC(out bool completed, out List<string> log)
            {
                completed = true; log = new List<string> { };

                // This is the same precondition as the general path of the flux method, and this
                // failure does not set the flag either.
                if (!source_is_cutted_from_general_band_set)
                {
                    log.Add("Ступенька не сформирована");
                    completed = false;
                    // The entries of Log_clone follow the message, as in the flux method.
                    foreach (string str in Log_clone) { log.Add(str); } return;
                }
                // если флюенс уже был посчитан, возвращаем прежнее значение
                if (flux_ADC_in_general_band_set_is_sucessfully_counted != null)
                {
                    // Because the flag is shared, a verdict already reached by
                    // Count_flux_ADC_and_sigma for the general band set is returned here, and the
                    // reverse is also true.
                    completed = (bool)flux_ADC_in_general_band_set_is_sucessfully_counted;
                    if (!completed) log.Add("Попытка вычисления уже предпринималась ранее и закончилась неудачей.");
                    return;
                }

                // All three points, the centre and both zeros, share one fixed 1.5-second window
                // of an even number of points, as many as the loops read and divide by. For
                // example, 0.1 s per point gives 14 points. No sigmas are computed here.
                int averaging_interval_zeros = (int)(interval_for_rectancle_average_sec / sec_in_one_point) / 2 * 2;

                // вычисляем значение сигнала в середине ступеньки
                if (culmination_number_in_cutting_record - averaging_interval_zeros / 2 < 0)
                {
                    // Range failures store false in the shared flag, so later calls of either
                    // method return the cached false.
                    completed = false;
                    log.Add("Сигнал в центре ступеньки не может быть усреднен по " +
                        $"{averaging_interval_zeros} точек, так как в качестве точки кульминации " +
                        $"передана {culmination_number_in_cutting_record}-тая точка сигнала");
                    log.Add("Вероятно, ступенька вырезана неправильно");
                    log.Add("");
                    this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    return;
                }
                else if (culmination_number_in_cutting_record + averaging_interval_zeros / 2 > initial_signal_in_general_band_set.Length)
                {
                    // The end is excluded here too, so a window that ends exactly at Length still
                    // fits.
                    completed = false;
                    log.Add("Сигнал в центре ступеньки не может быть усреднен по " +
                        $"{averaging_interval_zeros} точек, так как в качестве точки кульминации " +
                        $"передана {culmination_number_in_cutting_record}-тая точка массива из " +
                        $"{initial_signal_in_general_band_set.Length} точек");
                    log.Add("Вероятно, ступенька вырезана неправильно");
                    log.Add("");
                    this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    return;
                }

                // kriv_value is the centre average. Its window uses the same interval as the
                // zeros, not a separate culmination interval.
                double kriv_value = 0;
                for (int i = culmination_number_in_cutting_record - averaging_interval_zeros / 2;
                    i < culmination_number_in_cutting_record + averaging_interval_zeros / 2; i++)
                { kriv_value += initial_signal_in_general_band_set[i]; }
                // Only means are taken; no deviation pass follows for any of the three windows.
                kriv_value /= averaging_interval_zeros;

                // вычисляем значение сигнала в левом нуле ступеньки
                if (left_zero_number_in_cutting_record - averaging_interval_zeros / 2 < 0)
                {
                    completed = false;
                    log.Add("Сигнал в левом нуле ступеньки не может быть усреднен по " +
                        $"{averaging_interval_zeros} точек, так как в качестве левого нуля передана " +
                        $"{left_zero_number_in_cutting_record}-тая точка сигнала");
                    log.Add("Ступенька должна вырезаться с небольшим запасом слева от левого нуля");
                    log.Add("Вероятно, ступенька вырезана неправильно");
                    log.Add("");
                    this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    return;
                }
                else if (left_zero_number_in_cutting_record + averaging_interval_zeros / 2 > initial_signal_in_general_band_set.Length)
                {
                    completed = false;
                    log.Add("Сигнал в левом нуле ступеньки не может быть усреднен по " +
                        $"{averaging_interval_zeros} точек, так как в качестве левого нуля передана " +
                        $"{left_zero_number_in_cutting_record}-тая точка массива из " +
                        $"{initial_signal_in_general_band_set.Length} точек");
                    log.Add("Вероятно, ступенька вырезана неправильно");
                    log.Add("");
                    this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    return;
                }

                // Unlike the flux method, the zero averages are written straight into the instance
                // fields. They therefore change even when a later range check fails.
                average_signal_in_left_zero = 0;
                for (int i = left_zero_number_in_cutting_record - averaging_interval_zeros / 2;
                    i < left_zero_number_in_cutting_record + averaging_interval_zeros / 2; i++)
                { average_signal_in_left_zero += initial_signal_in_general_band_set[i]; }
                // The left-zero mean is now stored and is read again for the zero level below.
                average_signal_in_left_zero /= averaging_interval_zeros;

                // вычисляем значение сигнала в правом нуле ступеньки
                if (right_zero_number_in_cutting_record - averaging_interval_zeros / 2 < 0)
                {
                    completed = false;
                    log.Add("Сигнал в правом нуле ступеньки не может быть усреднен по " +
                        $"{averaging_interval_zeros} точек, так как в качестве правого нуля передана " +
                        $"{right_zero_number_in_cutting_record}-тая точка сигнала");
                    log.Add("Вероятно, ступенька вырезана неправильно");
                    log.Add("");
                    this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    return;
                }
                else if (right_zero_number_in_cutting_record + averaging_interval_zeros / 2 > initial_signal_in_general_band_set.Length)
                {
                    completed = false;
                    log.Add("Значение сигнала в правом нуле источника не может быть вычислено усреднением по " +
                        $"{averaging_interval_zeros} точек, так как в качестве правого нуля передана " +
                        $"{right_zero_number_in_cutting_record}-тая точка массива из " +
                        $"{initial_signal_in_general_band_set.Length} точек");
                    log.Add("Источник должен вырезаться с небольшим запасом справа от правого нуля");
                    log.Add("Вероятно, источник вырезан неправильно");
                    log.Add("");
                    this.flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
                    return;
                }

                // The right-zero mean is also written directly into its field.
                average_signal_in_right_zero = 0;
                for (int i = right_zero_number_in_cutting_record - averaging_interval_zeros / 2;
                    i < right_zero_number_in_cutting_record + averaging_interval_zeros / 2; i++)
                { average_signal_in_right_zero += initial_signal_in_general_band_set[i]; }
                average_signal_in_right_zero /= averaging_interval_zeros;

                // The zero level and the height are written directly into general band set fields.
                // The sigma fields are not touched here and keep whatever values they already
                // held.
                zero_level_value_in_source_max_ADC_in_general_band_set = (average_signal_in_left_zero + average_signal_in_right_zero) / 2;

                // For example, a centre of 50 and zeros of 10 and 14 give a zero level of 12 and a
                // height of 38.
                flux_ADC_in_general_band_set = kriv_value - zero_level_value_in_source_max_ADC_in_general_band_set;

                // Only a non-positive height is rejected; there is no noise test, because no sigma
                // is computed.
                if (flux_ADC_in_general_band_set <= 0)
                {
                    completed = false;
                    // The value is appended with default number formatting, unlike the one-decimal
                    // format used in the flux method.
                    log.Add("Высота ступеньки в АЦП приняла значение " + this.flux_ADC_in_general_band_set);
                    log.Add("Вероятно, ступенька вырезана неправильно");
                    log.Add("");
                }

                // The flag is stored last, so both methods take the cached path for the general
                // band set from now on.
                flux_ADC_in_general_band_set_is_sucessfully_counted = completed;
            }

            /// <summary>
            /// Writes -100 into the ADC flux array and the three ADC sigma arrays at index. The
            /// index must be within the bounds of all four arrays.
            /// </summary>
            private void flux_ADC_per_band_is_failed(int index)
            {
                flux_ADC_per_band[index] = -100; sigma_in_left_zero_ADC_per_band[index] = -100;
                sigma_in_right_zero_ADC_per_band[index] = -100; sigma_in_center_ADC_per_band[index] = -100;
            }
            /// <summary>
            /// Does the same for the four KELVIN arrays at index.
            /// </summary>
            private void flux_KELVIN_per_band_is_failed(int index)
            {
                flux_KELVIN_per_band[index] = -100; sigma_in_left_zero_KELVIN_per_band[index] = -100;
                sigma_in_right_zero_KELVIN_per_band[index] = -100; sigma_in_center_KELVIN_per_band[index] = -100;
            }
            /// <summary>
            /// Does the same for the four JAN arrays at index.
            /// </summary>
            private void flux_JAN_per_band_is_failed(int index)
            {
                flux_JAN_per_band[index] = -100; sigma_in_left_zero_JAN_per_band[index] = -100;
                sigma_in_right_zero_JAN_per_band[index] = -100; sigma_in_center_JAN_per_band[index] = -100;
            }
        }
    }
}
