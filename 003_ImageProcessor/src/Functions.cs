/*
 * Static formulas used on pixel values and kernels: a Gaussian surface, a linear scaling, kernel
 * extrema and vector magnitude.
 */
using System;
using System.Linq;

namespace ImageProcessor
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdExpression",
            Justification = "'var' has been used orderly in this code base. All usages of var are intentional.")]
    public class Functions
    {

        /// <summary>
        /// Equals 1 at the origin and falls off with x² + y².
        /// </summary>
        public static double Gaussian3D(double x,double y)
        {
            return Math.Exp(-(x * x) - (y * y));
        }

        /// <summary>
        /// Maps 0..16383 linearly onto 0..1, so 8191.5 gives 0.5.
        /// </summary>
        public static double LinearEq(double x)
        {
            return x / 16383.0d;
        }

        public static double MaxValue(double[] kernel)
        {
            return kernel.Max();
        }

        public static double MinValue(double[] kernel)
        {
            return kernel.Min();
        }

        public static double Module(double x, double y)
        {
            return Math.Sqrt(x*x + y*y);
        }
    }
}
