/*
 * Checks that the power spectrum of a source finds the frequency of a strong sine in its signal.
 * It also provides Synthetic_record, a generated record that other tests write to disk as a ready
 * array.
 */
using System;
using Xunit;

namespace Big_and_useful_program_Windows_6.Tests
{
    public class Power_spectrum_tests
    {
        /// <summary>
        /// A ready array of 0.1 s points: a source over a flat background whose signal scintillates
        /// with equal sines every 0.025 Hz up to 2 Hz, and one sine of sine_Hz ten times stronger.
        /// </summary>
        internal static double[] Synthetic_record(int length, double sine_Hz, int seed)
        {
            // A fixed seed makes the phases and noise, and so the record, the same on every run.
            Random random = new Random(seed);
            double[] phases = new double[80];
            for (int j = 0; j < phases.Length; j++) phases[j] = 2 * Math.PI * random.NextDouble();
            double[] record = new double[length];
            for (int i = 0; i < length; i++)
            {
                double t = i * 0.1;
                double scintillations = 10 * Math.Sin(2 * Math.PI * sine_Hz * t);
                // Eighty sines at (j + 1) × 0.025 Hz span 0.025 to 2 Hz, each of amplitude 1
                // against the sine's 10.
                for (int j = 0; j < phases.Length; j++) scintillations += Math.Sin(2 * Math.PI * (j + 1) * 0.025 * t + phases[j]);
                // With a width of 20000 points the bell barely changes over a few thousand points;
                // at 6000 points its edge value is exp(−0.15²) ≈ 0.98.
                double source = Math.Exp(-Math.Pow((i - length / 2) / 20000.0, 2));
                // Background 1000 plus a source of about 500, whose scintillations are scaled by
                // the source, plus uniform noise in [−0.5, 0.5).
                record[i] = 1000 + 500 * source + 5 * source * scintillations + (random.NextDouble() - 0.5);
            }
            return record;
        }

        [Fact]
        public void Power_spectrum_of_a_sine_peaks_at_its_frequency()
        {
            double[] record = Synthetic_record(6000, 0.7, 1);
            Form1.Scintillating_source source = new Form1.Scintillating_source(record, 1000, 5000, 3000, null, null, 0.1,
                Form1.Source.Svertka_regime.none, false);

            source.PowerSpectrum(Form1.Source.General_or_add_band_set.general_band_set, out bool input_is_correct, out string mistake_information);

            Assert.True(input_is_correct, mistake_information);
            double[] spectrum = source.Power_spectrum_in_general_band_set_clone;
            int peak = 1;
            // The search starts at index 1, so the zero-frequency point, which holds the mean
            // level, cannot win.
            for (int i = 1; i < spectrum.Length; i++) if (spectrum[i] > spectrum[peak]) peak = i;
            // Frequency per spectrum point is the spectrum's full span divided by its point count,
            // so the peak index times this step gives its frequency.
            double Hz_in_one_point = source.Hz_in_spectrum / source.point_quantity_in_power_spectrum;
            Assert.InRange(peak * Hz_in_one_point, 0.65, 0.75);
        }
    }
}
