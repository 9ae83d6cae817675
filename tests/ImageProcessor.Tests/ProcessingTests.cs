using System;
using System.Linq;
using ImageProcessor;
using Xunit;

namespace ImageProcessor.Tests
{
    public class ProcessingTests
    {
        static void Near(double[] expected, double[] actual, int digits = 4)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], digits);
        }

        static void Near(double[,] expected, double[,] actual, int digits = 4)
        {
            Assert.Equal(expected.GetLength(0), actual.GetLength(0));
            Near(expected.FlattenArray(), actual.FlattenArray(), digits);
        }

        // Statistics and histograms of {0, 1, 1, 2} on 4 grey levels.
        [Fact]
        public void Statistics_And_Histograms()
        {
            var pixels = new ushort[] { 0, 1, 1, 2 };
            var stats = new StatisticalInfo(ref pixels, 4);
            Assert.Equal(new[] { 0d, 2, 1, 1 }, new[] { stats.Min, stats.Max, stats.Mean, stats.Median });
            Near(new[] { Math.Sqrt(0.5), 0, Math.Pow(0.5, 0.25), 20 * Math.Log10(2), 1.5 },
                new[] { stats.StdDev, stats.Skewness, stats.Kurtosis, stats.DynamicRange, stats.Entropy });
            Near(new[] { 0.25, 0.5, 0.25, 0 }, stats.PDF);
            Near(new[] { 0.25, 0.75, 1, 1 }, stats.CDF);

            Assert.Equal(new[] { 1, 2, 1, 0 }, Processing.GetHistogram(pixels, 4));
            Assert.Equal(new[] { 1, 3, 4, 4 }, Processing.GetHistogramCum(pixels, 4));
            Near(new[] { 0.25, 0.5, 0.25, 0 }, Processing.GetHistogramPDF(pixels, 4));
            Near(new[] { 0.25, 0.75, 1, 1 }, Processing.GetHistogramCDF(pixels, 4));
            Near(new double[,] { { 3, 3 } }, Processing.CompareImages(new double[,] { { 1, 5 } }, new double[,] { { 4, 2 } }));
        }

        // Histogram matching sends each level to the first target level whose CDF reaches the input CDF (.25, .75, 1).
        [Fact]
        public void Histogram_Matching_And_Equalisation()
        {
            var pixels = new ushort[] { 0, 1, 1, 2 };
            Assert.Equal(new ushort[] { 2, 3, 3, 3 }, Processing.MatchHistogram(pixels, new[] { 0, 0, 0.5, 1 }, 4));
            Assert.Equal(new ushort[] { 1, 3, 3, 3 }, Processing.MatchHistogram(pixels, x => x / 3, 4));
            Assert.ThrowsAny<Exception>(() => Processing.MatchHistogram(pixels, new[] { 0.5, 1 }, 4));

            Processing.EqualizeHistogram(ref pixels, 4);   // round(cdf * 3)
            Assert.Equal(new ushort[] { 1, 2, 2, 3 }, pixels);

            // Normal density sampled at 0..3, centred on 4/2 - 1 = 1, and its running sum.
            Near(new[] { 0.2419707, 0.3989423, 0.2419707, 0.0539910 }, Processing.GaussApproximation(0, 4), 6);
            Near(new[] { 0.2419707, 0.6409130, 0.8828837, 0.9368747 }, Processing.GaussianDistribution(0, 4), 6);
            // From min 1 the entries hold levels 1..3, the first at the centre.
            Near(new[] { 0.3989423, 0.2419707, 0.0539910 }, Processing.GaussApproximation(1, 4), 6);
        }

        // LUTs and grey-level maps.
        [Fact]
        public void Luts_And_Grey_Levels()
        {
            var lut = Processing.CreateLUT(Processing.GetPowFunc(2), 0, 10, 0, 100);   // (i / 10)^2
            Assert.Equal(101, lut.Length);
            Assert.Equal(new ushort[] { 25, 100 }, Processing.ApplyLUT(new ushort[] { 50, 100 }, lut));
            // Target levels 2..4 over source 0..4: entry k holds level i = 2 + k, f(2i) / 2 = i.
            Assert.Equal(new double[] { 2, 3, 4 }, Processing.CreateLUT(x => x, 0, 4, 2, 4));
            Assert.Equal(8, Processing.GetExpFunc(2)(3));

            Assert.Equal(new ushort[] { 5, 15, 16383 }, Processing.ShiftGreyScale(new ushort[] { 0, 10, 16380 }, 5));
            Assert.Equal(new ushort[] { 0, 0, 16360 }, Processing.ShiftGreyScale(new ushort[] { 0, 10, 16380 }, -20));

            Near(new[] { 0, 8191.5, 16383 }, Processing.Rescale(new double[] { 0, 5, 10 }));
            Near(new[,] { { 0, 8191.5, 16383 } }, Processing.RescaleLinear(new double[,] { { 10, 20, 30 } }));
            Assert.Equal(new ushort[] { 0, 0, 8191, 16383, 16383 },
                Processing.RescaleLinear(new ushort[] { 500, 1000, 2000, 3000, 4000 }, 1000, 0, 3000, 16383));
            // 4 * the Gaussian CDF above: 0.97, 2.56, 3.53, 3.75, truncated.
            Assert.Equal(new ushort[,] { { 0, 2, 3 } }, Processing.RescaleSigmoid(new ushort[,] { { 0, 1, 3 } }, 0, 4));
            // From min 1 the CDF holds levels 1..3: 4 * 0.40, 0.64, 0.69.
            Assert.Equal(new ushort[,] { { 1, 2, 2 } }, Processing.RescaleSigmoid(new ushort[,] { { 1, 2, 3 } }, 1, 4));
            Near(new double[,] { { 0, 15, 15, 0 } }, Processing.ThresholdProcess(new double[,] { { 1, 2, 5, 9 } }, 2, 5, 16));
        }

        // Spatial filters leave the border and change the inner pixels.
        [Fact]
        public void Spatial_Filters()
        {
            var img = new double[,] { { 1, 2, 3 }, { 4, 100, 6 }, { 7, 8, 9 } };
            Assert.Equal(6, Processing.MedianFilter(img, 3)[1, 1]);
            Assert.Equal(1, Processing.MedianFilter(img, 3)[0, 0]);
            Assert.Equal(100, Processing.ApplyConditionalFilter(img, (Func<double[], double>)(a => a.Max()), 3)[1, 1]);
            Assert.Equal(2, Processing.ApplyConditionalFilter(img, (Func<double[,], double>)(k => k[0, 1]), 3)[1, 1]);
            Assert.Equal(200, Processing.ApplyConvolution(img, new double[,] { { 0, 0, 0 }, { 0, 2, 0 }, { 0, 0, 0 } })[1, 1]);
            Assert.Same(img, Processing.ApplyConvolution(img, new double[2, 2]));

            var spot = new double[5, 5];
            spot[2, 2] = 256;
            Assert.Equal(36, Processing.GaussianBlurr5x5(spot)[2, 2], 6);

            var edge = new double[3, 4];
            edge[1, 1] = 10;   // Laplacian 40 at the spot, -10 beside it
            Near(new double[,] { { 0, 0, 0, 0 }, { 0, 15, 0, 0 }, { 0, 0, 0, 0 } }, Processing.DetectEdgesBinarize(edge, 16));

            Near(new double[,] { { 2, 0.25 } }, Processing.DevideImages(new double[,] { { 2, 8 } }, new double[,] { { 4, 2 } }));
            // Vertical differences, clipped to -50..60.
            Near(new double[,] { { 0, 0 }, { 60, 10 }, { -50, 0 } },
                Processing.GradientDifferentiation(new double[,] { { 0, 0 }, { 100, 10 }, { 30, 10 } }, 1, 3, 0, 2));
            Near(new double[,] { { 5, 7, 10 } },
                Processing.ImageIntegration(new double[,] { { 5, 0, 0 } }, new[] { new double[] { 0, 2, 3 } }, 0, 1, 1, 3));
        }

        // Frequency domain on a non-square image.
        [Fact]
        public void Frequency_Domain()
        {
            var img = new double[,] { { 1, 2, 3 }, { 4, 5, 6 } };
            var spectrum = Processing.FFT(Processing.Real2ComplexMatrix(img));
            Assert.Equal(21, spectrum[0, 0].Real, 4);            // sum of all pixels
            Assert.Equal(-9, spectrum[1, 0].Real, 4);            // row sums 6 - 15
            Assert.Equal(-3, spectrum[0, 1].Real, 4);            // 5 + 7 e^(-2pi i/3) + 9 e^(-4pi i/3)
            Near(img, Processing.Complex2Real(Processing.FFT(spectrum, true).ToArray()));

            var identity = new double[,] { { 0, 0, 0 }, { 0, 1, 0 }, { 0, 0, 0 } };
            Near(img, Processing.ApplyFreqDomainKernel(img, identity), 3);
            Near(new double[,] { { 1, -2, 3 }, { -4, 5, -6 } }, Processing.FFTShift(img));
        }

        // Masks, wedges and strap/shade correction.
        [Fact]
        public void Masks_And_Strap_Correction()
        {
            // Rows 2..3 at 1, ramps of 2 rows to the north and south.
            Near(new[] { 0.5, 1, 1, 1, 0.5, 0 }, Processing.CreateMaskKernelVertical(6, 2, 2, 3, 0, 2, 2, 2).GetCol(1));
            Near(new[] { 0.5, 1, 1, 1, 0.5, 0 }, Processing.CreateMaskKernelHorizontal(2, 6, 0, 2, 2, 3, 2, 2).GetRow(1));
            var gauss = Processing.CreateMaskGaussian(3, 3, 0, 3, 0, 3);
            Near(new[] { 1, Math.Exp(-16.0 / 9) }, new[] { gauss[1, 1], gauss[0, 1] });
            Near(new double[,] { { 0, 1 }, { 1, 1.5 } }, Processing.CreateCustomMask(2, 2, 0, 2, 0, 2, (x, y) => x + y, 1.5));
            Near(new[] { -7.0 / 9, 1, -7.0 / 9 }, Processing.CreateParabollicMaskHorizontal(3, 1, 0, 3, 0, 1, 1, 1, 0, 1).GetCol(0));
            Near(new double[,] { { 15, 16383 } }, Processing.ApplyMask(new double[,] { { 10, 16380 } }, new double[,] { { 5, 10 } }));

            Near(new[] { 0d, 100, 200 }, Processing.ApplyVerticalWedge(new double[3, 1], 0, 3, 0, 1, 0, 300).GetCol(0));
            // Row 1 (50) is moved half way to the line through rows 0 and 2 (3 there).
            Near(new[] { 0, 26.5, 6 }, Processing.ApplyNLCorVerical(new double[,] { { 0 }, { 50 }, { 6 } }, 0, 3, 0, 1, 0.5).GetCol(0));
            // 2 e^(-2/4) + 2, -e^(-1) + 3, 4 e^(-1) + 4: damped samples on the line through the ends.
            Near(new[] { 3.2130613, 2.6321206, 5.4715178 }, Processing.FlattenSignal(new double[] { 2, -1, 4 }), 6);
            Near(new double[,] { { 5000 + Math.Exp(0.25), 20 }, { 30, 40 } },
                Processing.FlattenSignal(new double[,] { { 10, 20 }, { 30, 40 } }, 0, 1, 0, 1));

            // A bright strap in row 1 is pulled onto the line through rows 0 and 2; the gradient that gives is left as it is.
            var straps = new double[,] { { 0, 0, 9 }, { 50, 50, 9 }, { 6, 6, 9 } };
            Near(new double[,] { { 0, 0, 0 }, { -47, -47, 0 }, { 0, 0, 0 } }, Processing.CreateStrapCorrectionMask(straps, 0, 3, 0, 2));
            Processing.CorrectStrapsVertical(ref straps, 0, 3, 0, 2);
            Near(new double[,] { { 0, 0, 9 }, { 3, 3, 9 }, { 6, 6, 9 } }, straps);
            Near(new double[3, 3], Processing.CreateStrapCorrectionMask(straps, 0, 3, 0, 2));
            Processing.CorrectStrapsVertical(ref straps, 0, 3, 0, 2);
            Near(new double[,] { { 0, 0, 9 }, { 3, 3, 9 }, { 6, 6, 9 } }, straps);
            var cols = new double[,] { { 2, 10, 2 }, { 2, 10, 2 } };
            Processing.CorrectStrapsHorizontal(ref cols, 0, 2, 0, 1);
            Near(new[] { 2d, 2, 2 }, cols.GetRow(0));
            Near(new double[,] { { 0, 0, 0, 0 }, { -8, -8, -4, -4 }, { 0, 0, 0, 0 } }, Processing.CreateAdaptiveStrapCorrectionMask(
                new double[,] { { 2, 2, 2, 2 }, { 10, 10, 6, 6 }, { 2, 2, 2, 2 } }, 2, 0, 3));
            Near(new[] { 1d, 1, 1, 1 }, Processing.EqualizeShadesHorizontal(new double[,] { { 1, 1, 5, 5 }, { 2, 2, 9, 9 } }, 2, 0, 1).GetRow(0));

            Assert.Equal(10000, Processing.DiscoverStraps(new double[,] { { 0, 0, 0 }, { 5, 5, 5 }, { 400, 400, 400 } })[1, 1]);
            // gaps alternate 0/1, so transitions are rows 1..29 and rows 22..23 are raised; 3 transitions raise none.
            var raised = Processing.ProcessStraps(new double[30, 1], Enumerable.Range(0, 30).Select(i => (double)(i % 2)).ToArray(), 0, 30);
            Assert.Equal(Enumerable.Range(0, 30).Select(i => i == 22 || i == 23 ? 1000d : 0), raised.GetCol(0));
            Near(new double[4, 1], Processing.ProcessStraps(new double[4, 1], new double[] { 0, 1, 0, 1 }, 0, 4));
            Near(new double[,] { { 6, 1 }, { 8, 1 } }, Processing.ApplyCorrectionFactors(new double[,] { { 1, 1 }, { 1, 1 } }, new double[] { 5, 7 }, 0, 2, 0, 1));
            // Column 1 {0, 5, 0} fits the flat line 5/3; the residuals are shifted so the lowest is 0.
            Near(new double[,] { { 5.0 / 3, 0 }, { 5.0 / 3, 5 }, { 5.0 / 3, 0 } },
                Processing.PolynomialFlatVertical(new double[,] { { 1, 0 }, { 2, 5 }, { 3, 0 } }, 1));
        }

        // Edge cases of the median, row averages, ranges and skipped columns, each worked by hand.
        [Fact]
        public void Median_Of_Zero_Is_Not_Overwritten()
        {
            var pixels = new ushort[] { 0, 0, 0, 5 };   // CDF .75 at level 0
            Assert.Equal(0, new StatisticalInfo(ref pixels, 8).Median);
        }

        [Fact]
        public void Row_Averages_Divide_By_The_Columns_Summed()
        {
            Near(new[] { 2d, 4 }, new double[,] { { 2, 2 }, { 4, 4 } }.AvgCrossectionByRows(0, 2, 0, 2));
            Near(new double[,] { { 3, 3 }, { 7, 7 } }, new double[,] { { 2, 4 }, { 6, 8 } }.AvgCrossectionByRows2(0, 1, 0, 1));
        }

        [Fact]
        public void Ranges_Offsets_And_Steps()
        {
            // A south/east margin reaching the edge is clipped to the rows/columns left, not to height-1.
            Near(new[] { 1, 1, 1, 1, 0.5 }, Processing.CreateMaskKernelVertical(5, 1, 1, 3, 0, 1, 1, 2).GetCol(0));
            Near(new[] { 1, 1, 1, 1, 0.5 }, Processing.CreateMaskKernelHorizontal(1, 5, 0, 1, 1, 3, 1, 2).GetRow(0));
            // The horizontal wedge steps over the 4 columns: 400 / 4 each.
            Near(new[] { 0d, 100, 200, 300 }, Processing.ApplyHorizontalWedge(new double[1, 4], 0, 1, 0, 4, 0, 400).GetRow(0));
            // A 1x3 kernel is cropped from its centre column: [0 1 0] leaves the image as it is.
            Near(new double[,] { { 1, 2, 3 } }, Processing.ApplyFreqDomainKernel(new double[,] { { 1, 2, 3 } }, new double[,] { { 0, 1, 0 } }), 3);
        }

        [Fact]
        public void CorrectionFactors_Skip_1250_Columns_At_Both_Ends()
        {
            // Middle columns 1250..1349: reference 10, row 1 has 5 there and 1000 in the right skip.
            var img = new double[2, 2600];
            for (int c = 1250; c < 1350; c++) { img[0, c] = 10; img[1, c] = 5; }
            for (int c = 1350; c < 2600; c++) img[1, c] = 1000;
            var output = Processing.ApplyCorrectionFactors(img, 1, 2, 0, 2600);
            Assert.Equal(10, output[1, 1300], 6);
            Assert.Equal(2000, output[1, 2000], 6);
        }
    }
}
