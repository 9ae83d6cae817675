/*
 * Computes a histogram and first-order statistics of a ushort pixel buffer once, in the
 * constructor, and exposes them through read-only properties. Counts feed a probability density,
 * which yields the mean, entropy, cumulative distribution and median in one pass. The central
 * moments follow in a second pass, because that pass needs the finished mean.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace ImageProcessor
{

    public class StatisticalInfo
    {
        /// <summary>
        /// Pixels above grayscale - 1 are left out of the histogram, but each counted pixel adds
        /// 1/pixels.Length, so the PDF then sums to less than 1. Min and Max still see every pixel.
        /// </summary>
        public StatisticalInfo(ref ushort[] pixels, int grayscale = 16384)
        {
            var watch = new Stopwatch();
            watch.Start();
            double acc_pdf = 0;
            var px_size = pixels.Length;
            _histogram = new int[grayscale];
            _pdf = new double[grayscale];
            _cdf = new double[grayscale];
            for (int i = 0; i < pixels.Length; i++)
            {
                if (pixels[i] <= grayscale-1)
                {
                    _histogram[pixels[i]]++;
                    _pdf[pixels[i]] += 1.0d / px_size;
                }
            }
            for (int i = 0; i < _pdf.Length; i++)
            {
                _mean += i * _pdf[i];
                if (_pdf[i] > 0)
                {
                    _entropy += _pdf[i] * Math.Log(_pdf[i],2);
                }
                acc_pdf += _pdf[i];
                _cdf[i] = acc_pdf;
                // The median is the first gray level where the CDF reaches 0.5: for CDF values
                // 0.2, 0.45, 0.7 it is 2.
                if (acc_pdf >= 0.5 && (i == 0 || _cdf[i - 1] < 0.5))
                {
                    _median = i;
                }
            }
            for (int i = 0; i < _pdf.Length; i++)
            {
                _kurtosis += _pdf[i] * Math.Pow(i - _mean, 4);
                _skewness += _pdf[i] * Math.Pow(i - _mean, 3);
                _variance += _pdf[i] * Math.Pow(i - _mean, 2);
            }

            var sign = _skewness < 0;
            
            // The fourth and third central moments are reduced to their fourth and signed cube
            // roots, which puts both in gray-level units. The sign is saved first because the cube
            // root is taken of the absolute value.
            _kurtosis = Math.Pow(_kurtosis, 0.25);
            _skewness = Math.Pow(Math.Abs(_skewness), 1.0/3.0);
            if (sign)
            {
                _skewness = (-_skewness);
            }
            _variance = Math.Sqrt(_variance);
            _min = pixels.Min();
            _max = pixels.Max();
            // Dynamic range in decibels of max - min. A uniform image gives log10(0), which is
            // negative infinity.
            _dynamic_range = 20.0d*Math.Log10(_max - _min);
            _entropy = (-1) * _entropy;
            watch.Stop();
        }

        private double _min;

        public double Min
        {
            get { return _min; }
        }

        private double _max;

        public double Max
        {
            get { return _max; }
        }

        private double _mean;
        private double _median;
        private double _stddev;
        private int[] _histogram;
        private double[] _pdf;
        private double[] _cdf;
        private double _dynamic_range;
        private double _entropy;
        private double _variance;
        private double _skewness;
        private double _kurtosis;


        public int[] Histogram
        {
            get { return _histogram; }
        }

        public double[] PDF
        {
            get { return _pdf; }
        }

        public double[] CDF
        {
            get { return _cdf; }
        }

        /// <summary>
        /// Returns _variance, which by this point holds the square root of the second central
        /// moment, that is, the standard deviation.
        /// </summary>
        public double StdDev
        {
            get { return _variance; }
        }

        public double Mean
        {
            get { return _mean; }
        }

        public double Median
        {
            get { return _median; }
        }

        public double Skewness
        {
            get { return _skewness; }
        }

        public double Kurtosis
        {
            get { return _kurtosis; }
        }

        public double DynamicRange
        {
            get { return _dynamic_range; }
        }

        public double Entropy
        {
            get { return _entropy; }
        }
    }
}
