// Stand-in for the ALGLIB library, which no package registry here serves: only the members that
// the program calls (Form1.Scintillating_source.Power_spectrum.cs). The transform itself is
// handed on to MathNet.Numerics.
using System.Linq;
using MathNet.Numerics.IntegralTransforms;

public partial class alglib
{
    public struct complex
    {
        public double x;
        public double y;
    }

    /// <summary>
    /// Unscaled forward FFT of a real array of length n: f[k] = sum a[j] exp(-2 pi i j k / n),
    /// all n values (conjugate-symmetric).
    /// </summary>
    public static void fftr1d(double[] a, out complex[] f)
    {
        System.Numerics.Complex[] samples = a.Select(value => new System.Numerics.Complex(value, 0)).ToArray();
        Fourier.Forward(samples, FourierOptions.Matlab);
        f = samples.Select(value => new complex { x = value.Real, y = value.Imaginary }).ToArray();
    }
}
