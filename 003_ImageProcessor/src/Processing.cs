/*
 * Provides static grey-level image operations on flat ushort pixel arrays and double[,] grids,
 * with a default scale of 16384 levels (0 to 16383). The histogram chain runs from GetHistogramPDF
 * to GetHistogramCDF, then through a CreateLUT overload that maps each input level onto a target
 * CDF, and ends with a per-pixel lookup; GaussianDistribution or a sampled function supplies that
 * target. The frequency-domain path runs Real2ComplexMatrix, zero padding, FFT, a pointwise
 * product, the inverse FFT and ComplexMatrix2Real. Many grid methods copy the input with
 * Buffer.BlockCopy and return a new array, while EqualizeHistogram and the CorrectStraps methods
 * change the caller's array. The only shared state is the math provider chosen once by the static
 * constructor; Parallel.For loops each write their own output cells.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MathNet.Numerics;
using MathNet.Numerics.IntegralTransforms;
using MathNet.Numerics.LinearAlgebra.Complex32;
using System.Threading.Tasks;

namespace ImageProcessor
{
    public class Processing
    {
        /// <summary>
        /// Runs once, before the first use of any member of Processing; TryUseNativeMKL asks
        /// MathNet to switch to the native MKL provider and leaves the managed provider in place
        /// when that library cannot be loaded, so the FFT and fitting calls below work either way.
        /// </summary>
        static Processing ()
        {
            Control.TryUseNativeMKL();
        }

        // Static methods

        // Get histogram
        public static int[] GetHistogram (ushort[] pixels, int grayScaleLength = 16384)
        {
            int[] histogram = new int[grayScaleLength];

            for (int i = 0; i < pixels.Length; i++)
            {
                // Levels above grayScaleLength - 1 are dropped instead of throwing; with the
                // default 16384, a pixel of 20000 is not counted, so the counts can add up to
                // fewer than pixels.Length.
                if (pixels[i] <= grayScaleLength - 1)
                {
                    histogram[pixels[i]] += 1;
                }       
            }
            return histogram;
        }
        
        // Get cumulative histogram/ CDF
        public static int[] GetHistogramCum (ushort[] pixels, int grayScaleLength = 16384)
        {
            int cumulative = 0;
            // Because the counts come from GetHistogram, out-of-range pixels are missing here too,
            // and the last entry equals the number of pixels in range; for example, counts [2, 0,
            // 3] give [2, 2, 5].
            int[] histogram = GetHistogram(pixels, grayScaleLength);
            int[] histCum = new int[histogram.Length];
            for (int i = 0; i < histogram.Length; i++)
            {
                cumulative += histogram[i];
                histCum[i] = cumulative;
            }
            return histCum;
        }

        // Get probability distibution function (PDF)
        public static double[] GetHistogramPDF (ushort[] pixels, int grayScaleLength = 16384)
        {
            double pixelcount = pixels.Length;
            double[] pdf = new double[grayScaleLength];
            for (int i = 0; i < pixels.Length; i++)
            {
                // Each pixel adds 1/n to its level, so three pixels at levels 0, 0 and 2 give
                // pdf[0] = 2/3 and pdf[2] = 1/3. There is no range check, so a pixel at or above
                // grayScaleLength throws IndexOutOfRangeException; an empty array leaves every
                // entry at 0 and never divides.
                pdf[pixels[i]] += (double) 1 / pixelcount;
            }
            return pdf;
        }

        // Get the cumulative distibution function (CDF)
        public static double[] GetHistogramCDF (ushort[] pixels, int grayScaleLength = 16384)
        {
            double cumulative = 0;
            // The running sum of the PDF rises from 0 towards 1 and reaches about 1 at the last
            // level, up to floating-point rounding; an empty input gives all zeros.
            double[] pdf = GetHistogramPDF(pixels, grayScaleLength);
            double[] cdf = new double[pdf.Length];
            for (int i = 0; i < pdf.Length; i++)
            {
                cumulative += pdf[i];
                cdf[i] = cumulative;
            }
            return cdf;
        }

        // Match histogram using lookup table
        public static ushort[] MatchHistogram (ushort[] pixels, Func<double, double> histogram, int grayScaleLength = 16384)
        {
            // Input histogram handling - create CDF
            double[] inputHist = GetHistogramCDF(pixels, 16384);

            // Init output
            ushort[] output = new ushort[pixels.Length];

            // Create an lookup table for normalized histogram
            double[] nHist = CreateLUT(histogram, 0, grayScaleLength - 1, 1);
            
            // Match input hist with desired
            int[] lut = CreateLUT(inputHist, nHist);

            // Map the values to select gray shades
            for (int i = 0; i < pixels.Length; i++)
            {
                // The input CDF always has 16384 entries, whatever grayScaleLength is, and each
                // pixel is replaced by the level whose target-CDF position FirstGreaterOrEqualIdx
                // finds for the pixel's own CDF value. Because the supplied function is sampled at
                // the integers 0..grayScaleLength-1 as the target CDF, it has to rise from 0 to 1
                // over those levels; for example, x => x / 16383 describes a flat target.
                output[i] = (ushort) lut[pixels[i]]; 
            }

            return output;
        }

        public static ushort[] MatchHistogram (ushort[] pixels, double[] expectedCDF, int grayScaleLength = 16384)
        {

            // The target must give one CDF value per grey level; an array from
            // GaussianDistribution with its defaults has 16384 entries and passes this check.
            if (expectedCDF.Length != grayScaleLength)
            {
                throw new Exception($"Length of histogram must be {grayScaleLength}");
            }
            // The input CDF is fixed at 16384 levels, so the lookup table has 16384 entries and
            // any pixel at 16384 or above throws when it is looked up.
            double[] inputCDF = GetHistogramCDF(pixels, 16384);
            int[] LUT = CreateLUT(inputCDF, expectedCDF);
            ushort[] results = new ushort[pixels.Length];

            for (int i = 0; i < pixels.Length; i++)
            {
                results[i] = (ushort) LUT[pixels[i]];
            }
            return results; 
        }

        /// <summary>
        /// Samples the function at each integer level from min to max inclusive and divides by
        /// normalizingFactor; for example, min 0, max 3, factor 2 and f(x) = x give [0, 0.5, 1,
        /// 1.5].
        /// </summary>
        private static double[] CreateLUT (Func<double, double> histogram, int min, int max, double normalizingFactor = 1)
        {
            double[] LUT = new double[max - min + 1];
            for (int i = min; i <= max; i++)
            {
                // Entry i - min holds level i.
                LUT[i - min] = histogram(i) / normalizingFactor; 
            }
            return LUT;
        }

        // Equalize histogram
        public static void EqualizeHistogram (ref ushort[] pixels, int grayScaleLength = 16384)
        {
            // The CDF is taken over 16384 levels and each pixel is overwritten inside the caller's
            // array, so the input values are lost; a pixel at 16384 or above throws when its CDF
            // entry is read.
            double[] cdf = GetHistogramCDF(pixels, 16384);
            double stepSize = (double) 1 / (grayScaleLength - 1);
            for (int i = 0; i < pixels.Length; i++)
            {
                // Get relative grayscale value
                double relativeArea = cdf[pixels[i]];
                // Dividing by stepSize is the same as multiplying by grayScaleLength - 1: a CDF
                // value of 0.5 with 16384 levels gives Math.Round(8191.5), which is 8192 under
                // round-half-to-even, and the highest occupied level, whose CDF is about 1, goes
                // to 16383.
                pixels[i] = (ushort) Math.Round(relativeArea / stepSize);
            }
        }
        
        /// <summary>
        /// Builds one table entry per input level; each entry is the target index that
        /// FirstGreaterOrEqualIdx returns for that level's input CDF value, so both CDFs are read
        /// as running totals that do not fall.
        /// </summary>
        private static int[] CreateLUT (double[] inputCDF, double[] targetCDF)
        {
            int[] lookup_table = new int[inputCDF.Length];
            for (int i = 0; i < lookup_table.Length; i++)
            {
                lookup_table[i] = targetCDF.FirstGreaterOrEqualIdx(inputCDF[i]);
            }
            return lookup_table;
        }

        // Gauss
        public static double[,] GaussApproximation2 (int height, int width, double amplitude = 1, double sigma = 1)
        {
            double sum = 0;
            double [,] output = new double[height, width];
            
            // The offsets run from -w/2 to w - w/2 - 1, so an odd size is centred and an even
            // size has one more offset below 0 than above.
            for (int i = -width /2; i < width - width / 2 ; i++)
            {
                for (int j = -height / 2; j < height - height / 2; j++)
                {
                    // Samples amplitude * exp(-(i² + j²) / (2σ²)) at integer offsets; with
                    // amplitude 1 and sigma 1, the centre is 1, offset (1, 0) is e^-0.5 ≈ 0.607
                    // and offset (1, 1) is e^-1 ≈ 0.368.
                    double dist = amplitude * Math.Exp(- (Math.Pow(i, 2) / (2 * Math.Pow(sigma, 2)) + Math.Pow(j, 2) / (2 * Math.Pow(sigma, 2)) ));
                    // The column index comes from the horizontal offset i and the row index from
                    // the vertical offset j, so for a 3-by-3 grid offset (0, 0) lands at [1, 1].
                    output[j + height / 2, i + width / 2] = dist;
                    sum += dist;
                }
            }

            // sum holds the total of every sampled entry, and that total is passed to Dev together
            // with the grid.
            return output.Dev(sum);
        }
        /// <summary>
        /// Samples a normal density with peak height 1/(sigma·√(2π)) at the integer levels
        /// min..max-1 and returns max - min entries; with sigma 1 the peak is about 0.399.
        /// </summary>
        public static double[] GaussApproximation (int min = 0, int max = 16384, double mi = 0, double sigma = 1)
        {
            double[] app = new double[max - min];
            // The centre sits at max/2 - 1 plus mi and does not depend on min; with the default
            // max of 16384 it is 8191, so mi 100 moves the peak to level 8291.
            int median = max/2 - 1;
            double coeff = (double) 1 / (sigma * Math.Sqrt(2 * Math.PI));
            double twoSigmaSquared = 2 * Math.Pow(sigma, 2);
            
            // Each iteration writes only its own slot, so the parallel loop needs no locking;
            // level i goes to slot i - min.
            Parallel.For(min, max, i =>
            {
                double dist = i - median - mi;
                dist = Math.Pow(dist, 2);
                dist /= twoSigmaSquared;
                // Entry i - min holds level i.
                app[i - min] = coeff * Math.Exp(-dist);
            });
            return app;
        }
        /// <summary>
        /// sourceStep converts a target index into a source value by division alone, with no
        /// offset. With sourceMin 0, sourceMax 1, targets 0..16383 and f(x) = x², index 8191 gives
        /// f(8191/16383) ≈ 0.24997, which targetStep = 16383 / (1 - 0) scales to about 4095.
        /// </summary>
        public static double[] CreateLUT (Func<double, double> f, double sourceMin, double sourceMax, int targetMin, int targetMax)
        {
            double[] LUT = new double[targetMax - targetMin + 1];
            double sourceStep = (double)(targetMax - targetMin) / (sourceMax - sourceMin);
            // targetStep stretches the change of f across the source range to the full target
            // span, so f(sourceMax) lands at targetMax when f(sourceMin) is 0.
            double targetStep = (double)(targetMax - targetMin) / ( f(sourceMax) - f(sourceMin));
            for (int i = targetMin; i <= targetMax; i++)
            {
                // Entry i - targetMin holds level i.
                LUT[i - targetMin] = f(i/sourceStep) * targetStep;
            }
            return LUT;
        }
        /// <summary>
        /// The running sum of GaussApproximation forms a discrete normal CDF that climbs from near
        /// 0 to about 1 around the centre level, as long as sigma is small compared with the range;
        /// with the defaults it has 16384 entries, as the array overload of MatchHistogram
        /// requires.
        /// </summary>
        public static double[] GaussianDistribution(int min = 0, int max = 16384, double mi=0, double sigma=1)
        {
            double cumulative = 0;
            double[] gaussApp = GaussApproximation(min, max, mi, sigma);
            double[] gaussDist = new double[max - min];
            for (int i = 0; i < gaussDist.Length; i++)
            {
                cumulative += gaussApp[i];
                gaussDist[i] = cumulative;
            }

            return gaussDist;
        }
       
        /// <summary>
        /// Adds the shift in int arithmetic and clamps the result to 0..grayScaleLength-1: with
        /// 16384 levels, 16380 + 10 becomes 16383 and 5 - 10 becomes 0, so no value wraps round in
        /// the ushort cast.
        /// </summary>
        public static ushort[] ShiftGreyScale (ushort [] pixels, int shift, int grayScaleLength= 16384)
        {
            ushort[] result = new ushort[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                int newVal = pixels[i] + shift;
                if (newVal > grayScaleLength - 1)
                {
                    newVal = grayScaleLength - 1;
                }
                else if (newVal < 0)
                {
                    newVal = 0;
                }
                result[i] = (ushort)newVal;
            }
            return result;
        }
        /// <summary>
        /// Stretches the values linearly so that the minimum maps to 0 and the maximum to
        /// grayScaleLength - 1; [10, 20, 30] becomes [0, 8191.5, 16383]. If every value is equal,
        /// diff is 0 and each result is 0/0, which is NaN. Min and Max throw on an empty array.
        /// </summary>
        public static double[] Rescale(double[] pixels, int grayScaleLength = 16384)
        {
            double[] output = new double[pixels.Length];
            double min = pixels.Min();
            double max = pixels.Max();
            double diff = max - min;
            Parallel.For(0, pixels.Length, i =>
                {
                    output[i] = (pixels[i] - min) / diff * (grayScaleLength - 1);
                });
            return output;
        }
        /// <summary>
        /// A value of -1 for lowIn or highIn means "use the data's minimum or maximum", so -1
        /// itself cannot be asked for as an input bound.
        /// </summary>
        public static double[,] RescaleLinear(double[,] pixels, double lowIn = -1, double lowOut = 0, double highIn = -1, double highOut = 16383)
        {
            if (lowIn == -1)
            {
                lowIn = pixels.Cast<double>().Min();
            }
            if (highIn == -1)
            {
                highIn = pixels.Cast<double>().Max();
            }
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];

            // The fitted line passes through (lowIn, lowOut) and (highIn, highOut), and the output
            // is not clamped: with lowIn 100, highIn 1100 and outputs 0..16383, 600 maps to
            // 8191.5, and a value below lowIn comes out negative.
            var method = FitLine(new double[] {lowIn, highIn}, new double[] {lowOut, highOut} );

            Parallel.For(0, pixels.GetLength(0), row =>
            {
                Parallel.For (0, pixels.GetLength(1), col =>
                {
                    output[row, col] = method(pixels[row, col]);
                        })
                ;
            });
            
            return output;
        }
        /// <summary>
        /// Builds a 65536-entry table once and then looks each pixel up in it, so the per-pixel
        /// cost stays the same however the bounds are set.
        /// </summary>
        public static ushort[] RescaleLinear(ushort [] pixels, ushort lowIn, ushort lowOut, ushort highIn, ushort highOut)
        {

            // The table covers every ushort level, so a pixel above highIn maps to highOut.
            int lutLen = ushort.MaxValue + 1;
            ushort[] lut = new ushort[lutLen];
            ushort[] output = new ushort[pixels.Length];

            Parallel.For(0, lutLen, i => {
                // Levels at or below lowIn take lowOut and levels at or above highIn take highOut.
                // If lowIn is not below highIn, these two branches cover every level, so the
                // division in the middle branch never runs with a zero or negative width.
                if (i <= lowIn)
                {
                    lut[i] = lowOut;
                } else if (i >= highIn)
                {
                    lut[i] = highOut;
                } else
                {
                    // With lowIn 1000, highIn 3000, lowOut 0 and highOut 16383, level 2000 gives
                    // 1000 · 16383 / 2000 = 8191.5, which the cast truncates to 8191.
                    double scale = lowOut + (double)(i - lowIn) * ((double)(highOut - lowOut) / (double)(highIn - lowIn));
                    lut[i] = (ushort) scale;
               
                }
            });

            Parallel.For(0, pixels.Length, i => {
                output[i] = lut[pixels[i]];
            });

            return output;
        }
        /// <summary>
        /// Uses the Gaussian CDF from GaussianDistribution as an S-shaped transfer curve: levels
        /// near the centre are spread apart and levels in the tails are squeezed towards the ends
        /// of the range.
        /// </summary>
        public static ushort[,] RescaleSigmoid(ushort[,] pixels, int min = 0, int max = 16384, double mi = 0, double sigma = 1)
        {
            double[] gaussCDF = GaussianDistribution(min, max, mi, sigma);

            // Scales the CDF, whose values lie between 0 and 1, to grey levels; entry pixel - min
            // holds the level of pixel, so pixels must lie in min..max-1.
            double[] scurve = gaussCDF.Denormalize(max);
            ushort[,] output = new ushort[pixels.GetLength(0), pixels.GetLength(1)];
            
            Parallel.For(0, pixels.GetLength(0), i => 
            {
                Parallel.For(0, pixels.GetLength(1), j =>
                {
                    // The cast truncates the curve value; a pixel below min gives a negative index
                    // and throws.
                    output[i,j] = (ushort) scurve[pixels[i,j] - min];
                })
                ;
            });

            return output;
        }

        /// <summary>
        /// Applies a soft compression to each sample and then adds back the straight line that
        /// joins the first and last samples, so the result leans the same way as the input between
        /// its endpoints.
        /// </summary>
        public static double[] FlattenSignal(double[] pixels)
        {
            double[] output = new double[pixels.Length];
            double max = pixels.Max();
            double min = pixels.Min();

            var line = FitLine(new double[] {0, pixels.Length - 1}, new double [] { pixels[0] , pixels[pixels.Length - 1] });

            Parallel.For(0, output.Length, row =>
            {
                // Positive samples are multiplied by exp(-p/max) and negative ones by exp(-p/min):
                // with max 100, a sample of 100 becomes 100·e^-1 ≈ 36.8, and with min -100, a
                // sample of -50 becomes -50·e^-0.5 ≈ -30.3, before line(row) is added.
                if (pixels[row] < 0)
                {
                    output[row] = pixels[row] * Math.Exp(- pixels[row] / min);
                } else
                {
                    output[row] = pixels[row] * Math.Exp(- pixels[row] / max);
                }
                
                output[row] += line(row);
            });
            
            return output;
        }
        public static double[,] FlattenSignal (double[,] pixels, int row_min, int row_max, int col_min, int col_max)
        {
            // Clone gives an independent copy of the doubles, so only cells in rows
            // row_min..row_max-1 and columns col_min..col_max-1 change; every other cell keeps its
            // input value.
            double[,] output = (double[,]) pixels.Clone();
            double[,] subregion = Extensions.SubArray(pixels, row_min, row_max, col_min, col_max);

            double[] temp = new double[subregion.GetLength(0) * subregion.GetLength(1)];
            // Flattens the two-dimensional subregion in row-major order into a one-dimensional
            // array so that LINQ Max and Min can scan it.
            Buffer.BlockCopy(subregion, 0, temp, 0, temp.Length * sizeof(double));
            double max = temp.Max();
            double min = temp.Min();
            temp = temp.Add(-5141);
            

            // Each region cell becomes v·0.1·exp(v/m) + 5000, where m is the subregion's min for
            // negative v and its max otherwise; with max 200, v = 100 gives 10·e^0.5 + 5000 ≈
            // 5016.49.
            Parallel.For(row_min, row_max, row =>
            {
                Parallel.For(col_min, col_max, col =>
                {
                    if (output[row, col] < 0)
                    {
                        output[row, col] = output[row, col] * 0.1 * Math.Exp(output[row, col] / min) + 5000;
                    }
                    else
                    {
                        output[row, col] = output[row, col] * 0.1 * Math.Exp(output[row, col] / max) + 5000;
                    }
                });
            });
            GC.Collect();
            return output;
        }
        
        // Apply LUT
        public static ushort[] ApplyLUT (ushort[] pixels, double[] lut)
        {
            ushort[] result = new ushort[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                // The lookup result is truncated by the ushort cast, and lut needs an entry for
                // every level that occurs in pixels, otherwise the indexing throws.
                result[i] = (ushort) lut[pixels[i]];
            }
            return result;
        }

        // Apply mask
        public static double[,] ApplyMask (double[,] pixels, double[,] mask)
        {
            // On a size mismatch, the same pixels instance is returned rather than a copy, so
            // changes the caller makes to the result also reach the input.
            if (pixels.GetLength(0) != mask.GetLength(0) || pixels.GetLength(1) != mask.GetLength(1))
            {
                return pixels;
            }

            return pixels.Add(mask,0, 16384);
        }
        public static double[,] ApplyNLCorVerical(double[,] pixels, int yStart, int yEnd, int xStart, int xEnd, double scaleRange, int grayScaleLength = 16384)
        {
            // Copies the whole image and changes only the band of rows yStart..yEnd-1 and columns
            // xStart..xEnd-1; the per-row averages from AvgCrossectionByRows are read at index y -
            // yStart.
            double[,] result = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, result, 0, pixels.GetLength(0) * pixels.GetLength(1) * sizeof(double));
            double[] crossSection = pixels.AvgCrossectionByRows( yStart, yEnd, xStart, xEnd);
            
            // The line runs through the first and last row averages; each row is moved by
            // scaleRange times its distance towards the line.
            var newLine = FitLine(new double[] { yStart, yEnd - 1 }, new double[] { crossSection[0], crossSection[crossSection.Length - 1] });
            double addition = 0;

            for (int y = yStart; y < yEnd; y++)
            {
                
                // If crossSection holds one average per row, the line meets the first and last
                // averages, so those rows get no shift. With scaleRange 1, a row averaging 480
                // where the line is at 500 is raised by 20, and with scaleRange 0.5 it is raised
                // by 10.
                addition = scaleRange * (newLine(y) - crossSection[y - yStart]);

                for (int x = xStart; x < xEnd; x++)
                {
                    double tmp = pixels[y, x] + addition;
                    // Clamps to the grey range: a result of 16400 with 16384 levels becomes 16383,
                    // and -3 becomes 0.
                    if (tmp >= grayScaleLength)
                    {
                        tmp = grayScaleLength - 1;
                    }
                    else if (tmp < 0)
                    {
                        tmp = 0;
                    }
                    result[y, x] = tmp;
                }
                
            }

            return result;
        }

        public static double[,] ApplyVerticalWedge (double[,] pixels, int yStart, int yEnd, int xStart, int xEnd, double startVal, double endValue, int grayScaleLength = 16384)
        {
            double[,] result = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, result, 0, pixels.GetLength(0) * pixels.GetLength(1) * sizeof(double));

            // The offset grows by one step per row and starts at startVal, so the last row gets
            // endValue minus one step: startVal 0, endValue 100 and rows 0..9 give offsets 0, 10,
            // ..., 90.
            double stepsize = (endValue - startVal) / (yEnd - yStart);
            double addition = startVal;



            for (int y = yStart; y < yEnd; y++)
            {
                for (int x = xStart; x < xEnd; x++)
                {
                    // The offset is added to the original pixel and the sum is clamped to
                    // 0..grayScaleLength-1; cells outside the rectangle keep the copied input.
                    double tmp = pixels[y, x] + addition;
                    if (tmp >= grayScaleLength)
                    {
                        tmp = grayScaleLength - 1;
                    }
                    else if (tmp < 0)
                    {
                        tmp = 0;
                    }
                    result[y, x] = tmp;
                }
                addition += stepsize;
            }

            return result;
        }
        public static double[,] ApplyHorizontalWedge (double[,] pixels, int yStart, int yEnd, int xStart, int xEnd, double startVal, double endValue, int grayScaleLength = 16384)
        {
            double[,] result = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, result, 0, pixels.GetLength(0) * pixels.GetLength(1) * sizeof(double));

            // The same ramp as the vertical wedge, but taken across columns: each column of the
            // rectangle gets one offset, rising from startVal in steps of (endValue - startVal) /
            // (xEnd - xStart).
            double stepsize = (endValue - startVal) / (xEnd - xStart);
            double addition = startVal;



            for (int x = xStart; x < xEnd ; x++)
            {
                for (int y = yStart; y < yEnd; y++)
                {
                    double tmp = pixels[y, x] + addition;
                    if (tmp >= grayScaleLength)
                    {
                        tmp = grayScaleLength - 1;
                    }
                    else if (tmp < 0)
                    {
                        tmp = 0;
                    }
                    result[y, x] = tmp;
                }
                addition += stepsize;
            }

            return result;
        }
        
        // Median filter 
        public static double[,] MedianFilter(double[,] pixels, int kernelSize)
        {
            // Replaces each interior pixel with the median of its square neighbourhood; the outer
            // padding rows and columns keep their input values because no full window fits there.
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            // kernelSize must be odd: the loops visit 2·padding + 1 offsets per axis, so an even
            // size such as 2 reads 9 values into an array of 4 and throws.
            int padding = kernelSize / 2;
            Parallel.For(padding, pixels.GetLength(0) - padding, i =>
            {
                
                for (int j = padding; j < pixels.GetLength(1) - padding; j++)
                {
                    int n = 0;
                    double[] arr = new double[kernelSize * kernelSize];
                    for (int v = -padding; v <= padding; v++)
                    {
                        for (int w = -padding; w <= padding; w++)
                            arr[n++] = pixels[i + v, j + w];
                    }
                   
                    Array.Sort(arr);
                    // After sorting, the middle element is the median; for a 3-by-3 window with 9
                    // values, index 4 holds the fifth smallest.
                    output[i, j] = arr[arr.Length / 2];
                }
            });
            return output;
        }
        /// <summary>
        /// Works like MedianFilter, but the function receives the window flattened row by row and
        /// decides the value of the centre pixel; each window gets a fresh array, so func can keep
        /// or change it without touching other windows.
        /// </summary>
        public static double[,] ApplyConditionalFilter(double[,] pixels, Func<double[], double> func, int kernelSize)
        {
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            int padding = kernelSize / 2;
            Parallel.For(padding, pixels.GetLength(0) - padding, i =>
            {

                for (int j = padding; j < pixels.GetLength(1) - padding; j++)
                {
                    int n = 0;
                    double[] arr = new double[kernelSize * kernelSize];
                    for (int v = -padding; v <= padding; v++)
                    {
                        for (int w = -padding; w <= padding; w++)
                            arr[n++] = pixels[i + v, j + w];
                    }
                    
                    output[i, j] = func(arr);
                }
            });
            return output;
        }
        public static double[,] ApplyConditionalFilter(double[,] pixels, Func<double[,], double> func, int kernelSize, int row_min = -1, int row_max = -1, int col_min = -1, int col_max = -1)
        {
            // A bound of -1 means the image edge: rows default to 0..height and columns to
            // 0..width, with the upper bounds exclusive.
            if (row_min == -1)
            {
                row_min = 0;
            }
            if (row_max == -1)
            {
                row_max = pixels.GetLength(0);
            }
            if (col_min == -1)
            {
                col_min = 0;
            }
            if (col_max == -1)
            {
                col_max = pixels.GetLength(1);
            }
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            int padding = kernelSize / 2;
            // Only centres at least padding cells inside the region are processed, but their
            // windows may read pixels just outside the region; with the defaults this keeps every
            // read inside the image.
            Parallel.For(row_min + padding, row_max - padding, i =>
            {

                Parallel.For(col_min + padding, col_max - padding, j =>
                {

                    // The window keeps its two-dimensional shape, so [padding, padding] is the
                    // centre pixel and [1, 0] and [1, 2] are its left and right neighbours for a
                    // 3-by-3 kernel.
                    double[,] arr = new double[kernelSize, kernelSize];
                    for (int v = -padding; v <= padding; v++)
                    {
                        for (int w = -padding; w <= padding; w++)
                            arr[v+padding, w+padding] = pixels[i + v, j + w];
                    }

                    output[i, j] = func(arr);
                });
            });
            return output;
        }
        
        // Applying generic convolution kernel
        public static double[,] ApplyConvolution(double[,] pixels, double[,] kernel, double bias = 0)
        {
            // A kernel that is not square or has an even size is refused, and the same pixels
            // instance is returned unchanged.
            if (kernel.GetLength(0) != kernel.GetLength(1))
            {
                return pixels;
            }
            if ((kernel.GetLength(0)) % 2 == 0 || kernel.GetLength(1) % 2 == 0)
            {
                return pixels;
            }
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            int padding = kernel.GetLength(0) / 2;
            // Each interior output is the sum of neighbour times kernel entry at the same offset,
            // without flipping the kernel; for symmetric kernels, such as the blur and Laplacian
            // ones here, this matches true convolution. Border cells within padding keep their
            // input values.
            Parallel.For(padding, pixels.GetLength(0) - padding, i =>
            {
                for (int j = padding; j < pixels.GetLength(1) - padding; j++)
                {
                    double result = 0;
                    for (int v = -padding; v <= padding; v++)
                    {
                        for (int w = -padding; w<= padding; w++)
                            result += pixels[i + v, j + w] * kernel[v + padding, w + padding];
                    }
                    output[i, j] = result;
                }
            });
            return output;
        }

        // Edge detection 
        public static double[,] DetectEdgesBinarize(double [,] pixels, int grayScaleLength = 16384)
        {
            // This 4-neighbour Laplacian gives 0 on flat areas and gives a positive value where
            // the centre is brighter than the mean of its four neighbours.
            double[,] mask = {
                {0, -1 ,  0 },
                {-1, 4,  -1 },
                {0, -1 , 0 }
            };
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            int padding = mask.GetLength(0) / 2;
            Parallel.For(padding, pixels.GetLength(0) - padding, i =>
            {
                for (int j = padding; j < pixels.GetLength(1) - padding; j++)
                {
                    double result = 0;
                    for (int v = -padding; v <= padding; v++)
                    {
                        for (int w = -padding; w <= padding; w++)
                            result += pixels[i + v, j + w] * mask[v + padding, w + padding];
                    }

                    // With a centre of 100 and four neighbours of 90, the sum is 400 - 360 = 40 >
                    // 0, so the pixel becomes 16383; flat areas give 0 and become 0. The one-pixel
                    // border keeps its original, unbinarised values.
                    output[i, j] = result <= 0 ? 0 : grayScaleLength - 1;
                }
            });
            return output;
        }

        // Gaussian blur 
        public static double [,] GaussianBlurr5x5(double[,] pixels)
        {
            // The entries are the outer product of the binomial row [1, 4, 6, 4, 1] with itself,
            // which approximates a Gaussian.
            double[,] kernel = {
                  {1, 4, 6, 4, 1 },
                  {4, 16, 24, 16, 4 },
                  {6, 24, 36 , 24, 6 },
                  {4, 16, 24 , 16, 4 },
                  {1, 4, 6, 4 , 1} 
                }; 
            kernel = kernel.Dev(256); // Sum of kernel is 256
            // ApplyConvolution leaves the outer two rows and columns unblurred, because a 5-by-5
            // kernel has a padding of 2.
            return ApplyConvolution(pixels, kernel);
        }

        // Computes a line given two points 
        static Func<double, double> FitLine (double[] x, double[] y)
        {
            // Fit.LineFunc makes a least-squares straight line; with exactly two points it passes
            // through both, which the callers use to join the end values of a range.
            return Fit.LineFunc(x, y);
        }

        public static double[,] DevideImages(double[,] image1, double[,] image2)
        {
            var matrix1 = MathNet.Numerics.LinearAlgebra.Double.Matrix.Build.DenseOfArray(image1);
            var matrix2 = MathNet.Numerics.LinearAlgebra.Double.Matrix.Build.DenseOfArray(image2);
            MathNet.Numerics.LinearAlgebra.Matrix<double> matrix1_log = matrix1.PointwiseLog();
            MathNet.Numerics.LinearAlgebra.Matrix<double> matrix2_log = matrix2.PointwiseLog();
            // Subtracting the logarithms and taking the exponential gives image2 divided by image1
            // cell by cell: ln 200 - ln 100 = ln 2 gives 2. A zero in image1 gives infinity, and a
            // negative value in either image gives NaN.
            var result = (matrix2_log - matrix1_log).PointwiseExp();
            return result.ToArray();
        }

        // frequency domain kernel In FFT method
        public static double[,] ApplyFreqDomainKernel(double[,] pixels, double[,] kernel)
        {
            // Convolves the image with the kernel through the convolution theorem and returns a
            // result the same size as the image; the values pass through single-precision
            // Complex32, so they keep about seven significant digits.
            var pixelsMatrix = Real2ComplexMatrix(pixels);
            var kernelMatrix = Real2ComplexMatrix(kernel);
            // Zero padding to the full linear-convolution size keeps the circular product of the
            // FFT from wrapping one edge onto the other: a 100-by-100 image with a 5-by-5 kernel
            // is padded to 104-by-104.
            int height = pixelsMatrix.RowCount + kernelMatrix.RowCount - 1;
            int width = pixelsMatrix.ColumnCount + kernelMatrix.ColumnCount - 1;

            var newPixelsMatrix = new MathNet.Numerics.LinearAlgebra.Complex32.DenseMatrix(height, width);
            var newKernelMatrix = new MathNet.Numerics.LinearAlgebra.Complex32.DenseMatrix(height, width);

            newPixelsMatrix.SetSubMatrix(0, 0, pixelsMatrix);
            newKernelMatrix.SetSubMatrix(0, 0, kernelMatrix);

            var fft_pixels = FFT(newPixelsMatrix);
            var fft_kernel = FFT(newKernelMatrix);

            // Multiplying the two spectra cell by cell corresponds to convolving the padded image
            // with the padded kernel in the spatial domain.
            var product = fft_kernel.PointwiseMultiply(fft_pixels);

            // Cropping from half the kernel size, rows 2..101 and columns 2..101 in the 104-by-104
            // example, centres the kernel on each pixel, and the real part of the inverse
            // transform becomes the image.
            var result = ComplexMatrix2Real(FFT(product, true).SubMatrix(kernelMatrix.RowCount / 2, pixelsMatrix.RowCount, kernelMatrix.ColumnCount / 2, pixelsMatrix.ColumnCount));
            GC.Collect();
            return result;
        }
        
        /// <summary>
        /// Transforms the matrix in place and returns the same instance, so the argument is
        /// overwritten; ApplyFreqDomainKernel passes only padded copies it owns.
        /// </summary>
        public static MathNet.Numerics.LinearAlgebra.Matrix<Complex32> FFT(MathNet.Numerics.LinearAlgebra.Matrix<Complex32> pixels, bool isReverse = false)
        {
            Action<Complex32[]> transform;
            if (!isReverse)
            { 
                // With AsymmetricScaling, the forward pass is unscaled and the inverse divides by
                // the length, so running every row and every column forward and then inverse
                // restores the original values.
                transform = line => Fourier.Forward(line, FourierOptions.AsymmetricScaling);
            } else
            {
                transform = line => Fourier.Inverse(line, FourierOptions.AsymmetricScaling);
            }
            // The managed provider has no 2-D transform: the 1-D one runs over the rows, then the columns.
            for (int row = 0; row < pixels.RowCount; row++)
            {
                var line = pixels.Row(row).ToArray();
                transform(line);
                pixels.SetRow(row, line);
            }
            for (int col = 0; col < pixels.ColumnCount; col++)
            {
                var line = pixels.Column(col).ToArray();
                transform(line);
                pixels.SetColumn(col, line);
            }
            return pixels;
        }

        /// <summary>
        /// Each value is stored as a float in the real part with an imaginary part of 0; grey
        /// levels up to 16383 are exact, but large or fractional doubles lose precision.
        /// </summary>
        public static MathNet.Numerics.LinearAlgebra.Matrix<Complex32> Real2ComplexMatrix(double[,] pixels)
        {
            MathNet.Numerics.LinearAlgebra.Matrix<Complex32> cpixels = new MathNet.Numerics.LinearAlgebra.Complex32.DenseMatrix(pixels.GetLength(0), pixels.GetLength(1));
            Parallel.For(0, pixels.GetLength(0), row =>
            {
                for (int col = 0; col < pixels.GetLength(1); col++)
                {
                    cpixels[row, col] = new Complex32((float)pixels[row, col], 0);
                }
            });
            return cpixels;
        }
        public static double[,] Complex2Real(Complex32[,] pixels)
        {
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Parallel.For(0, pixels.GetLength(0), row =>
            {
                for (int col = 0; col < pixels.GetLength(1); col++)
                {
                    // Keeps only the real part and drops any imaginary residue that is left after
                    // an inverse transform.
                    output[row, col] = pixels[row, col].Real;
                }
            });
            return output;
        }

        public static double[,] ComplexMatrix2Real(MathNet.Numerics.LinearAlgebra.Matrix<Complex32> pixels)
        {
            double[,] output = new double[pixels.RowCount, pixels.ColumnCount];
            Parallel.For(0, pixels.RowCount, row =>
            {
                for (int col = 0; col < pixels.ColumnCount; col++)
                {
                    // Same as Complex2Real, but for a MathNet matrix; the imaginary part is
                    // dropped.
                    output[row, col] = pixels[row, col].Real;
                }
            });
            return output;
        }

        public static double[,] FFTShift(double[,] pixels)
        {
            double [,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Parallel.For(0, pixels.GetLength(0), row =>
            {
                for (int col = 0; col < pixels.GetLength(1); col++)
                {
                    // Multiplying by (-1)^(row+col) before a forward transform moves the
                    // zero-frequency term to the centre of the spectrum, exactly so when both
                    // dimensions are even.
                    output[row, col] = (row + col) % 2 == 0 ? pixels[row, col] : -1 * pixels[row, col];
                }
            });
            return output;
        }

        /// <summary>
        /// Builds a vertical ramp in columns col_min..col_max-1. With row_min 10, row_max 20 and
        /// margins of 5, rows 5..9 rise as 0.2, 0.4, ..., 1.0, rows 10..20 are 1, rows 21..24 fall
        /// as 0.8, 0.6, 0.4, 0.2, and every other cell stays 0.
        /// </summary>
        public static double[,] CreateMaskKernelVertical (int height, int width, int row_min, int row_max, int col_min, int col_max, int N_margin, int S_margin)
        {
            double[,] mask = new double[height, width];
            // A north margin that would reach above row 0 is dropped entirely, not shortened; the
            // step then becomes 1/0 = +Infinity, but no row uses it because the loop starts at
            // row_min.
            if (row_min - N_margin < 0)
            {
                N_margin = 0;
            }

            // The south margin is cut to height - row_max, so the loop stops at the last row; with
            // height 22 and row_max 20, only row 21 ramps, to 0.5.
            if (row_max + S_margin > height - 1)
            {
                S_margin = height - row_max;
            }

            double N_step = 1.0 / N_margin;
            double S_step = 1.0 / S_margin;

            double val = 0;
            for (int row = row_min - N_margin; row < row_max + S_margin; row++)
            {
                if (row < row_min)
                {
                    val+= N_step;

                } else if (row > row_max)
                {
                    val-= S_step;
                } else
                {
                    val = 1;
                }

                for (int col = col_min; col < col_max; col++)
                {
                    mask[row, col] = val;
                }
            }
            return mask;
        }
        /// <summary>
        /// Mirrors CreateMaskKernelVertical with the ramps running across columns: west margin
        /// columns rise to 1, col_min..col_max stay at 1, east margin columns fall, and only rows
        /// row_min..row_max-1 are written.
        /// </summary>
        public static double[,] CreateMaskKernelHorizontal(int height, int width, int row_min, int row_max, int col_min, int col_max, int W_margin, int E_margin)
        {
            double[,] mask = new double[height, width];
            if (col_min - W_margin < 0)
            {
                W_margin = 0;
            }

            if (col_max + E_margin > width - 1)
            {
                E_margin = width - col_max;
            }

            double W_step = 1.0 / W_margin;
            double E_step = 1.0 / E_margin;

            double val = 0;
            for (int col = col_min - W_margin; col < col_max + E_margin; col++)
            {
                if (col < col_min)
                {
                    val += W_step;

                }
                else if (col > col_max)
                {
                    val -= E_step;
                }
                else
                {
                    val = 1;
                }

                for (int row = row_min; row < row_max; row++)
                {
                    mask[row, col] = val;
                }
            }
            return mask;
        }
        public static double[,] CreateMaskGaussian (int height, int width, int row_min, int row_max, int col_min, int col_max, double ceiling = 1)
        {
            double[,] mask = new double[height, width];
            // The centre uses integer division on the width, and the scale maps the width onto a
            // span of 4: columns 100..199 give x_shift 150 and x_scale 0.04, so column 100 maps to
            // -2 and column 199 to 1.96.
            double x_shift = col_min + (col_max - col_min) / 2;

            double y_shift = row_min + (row_max - row_min) / 2;

            // -2, 2 - range horizontal
            double x_scale = 4 / (double)(col_max - col_min);
            double y_scale = 4 / (double)(row_max - row_min);

            

            Parallel.For(row_min, row_max, i =>
            {
                Parallel.For(col_min, col_max, j =>
                {
                    double newVal = Functions.Gaussian3D((j - x_shift) *x_scale, (i - y_shift) * y_scale);
                    // Values above ceiling are capped, and cells outside the rectangle stay 0.
                    mask[i, j] = newVal > ceiling ? ceiling : newVal;
                });
            });
            return mask;
        }

        public static double[,] CreateCustomMask (int height, int width, int row_min, int row_max, int col_min, int col_max, Func<double, double, double> f, double ceiling = 1)
        {
            double[,] mask = new double[height, width];
            Parallel.For(row_min, row_max, i =>
            {
                Parallel.For(col_min, col_max, j =>
                {
                    // The function receives the column first and the row second, so f(x, y) sees x
                    // as the column index; results above ceiling are capped.
                    double newVal = f(j, i);
                    mask[i, j] = newVal > ceiling ? ceiling : newVal;
                });
            });
            return mask;
        }

        public static double[,] CreateParabollicMaskHorizontal (int height, int width, int row_min, int row_max, int col_min, int col_max, double ceiling = 1, double a = 1, double b=0, double c=0)
        {
            double[,] mask = new double[height, width];

            double x_shift = col_min + (col_max - col_min) / 2;

            double y_shift = row_min + (row_max - row_min) / 2;

            // -2, 2 - range horizontal
            double x_scale = 4 / (double)(col_max - col_min);
            double y_scale = 4 / (double)(row_max - row_min);
            double parabola(double x, double y) { return -a * x * x + b * x + c; }
            Parallel.For(row_min, row_max, i =>
            {
                Parallel.For(col_min, col_max, j =>
                {
                    // Each value depends only on the scaled row offset, so every column in the
                    // region gets the same profile; with a = 1 and b = c = 0, rows run from -4 at
                    // the edges to 0 at the centre, before Normalize and the ceiling cap.
                    mask[i, j] = parabola((i - y_shift) * y_scale, 0) ;
                });
            });

            mask = mask.Normalize(-1);
            Parallel.For(row_min, row_max, i =>
            {
                Parallel.For(col_min, col_max, j =>
                {
                    mask[i, j] = mask[i, j] > ceiling ? ceiling : mask[i, j];
                });
            });

            return mask;
        }

        /// <summary>
        /// Changes the caller's array: every row in row_min..row_max-1 is shifted so that its
        /// average over the columns lands on the straight line joining the first and last row
        /// averages. The default col_max of width - 1 leaves the last column out of the exclusive
        /// loop.
        /// </summary>
        public static void CorrectStrapsVertical(ref double[,] pixels, int row_min, int row_max, int col_min = -1, int col_max = -1)
        {

            if (col_min == -1)
            {
                col_min = 0;
            }
            if (col_max == -1)
            {
                col_max = pixels.GetLength(1) - 1;
            }
            double[] crossSection = pixels.AvgCrossectionByRows(row_min, row_max, col_min, col_max);
            
            var line = FitLine(new double[] { row_min, row_max - 1 }, new double[] { crossSection[0], crossSection[crossSection.Length - 1] });
            for (int i = row_min; i < row_max; i++)
            {
                // If the line is at 520 for a row averaging 500, each pixel in that row within
                // col_min..col_max-1 gains 20.
                double correction = line(i) - crossSection[i - row_min];
                for (int col = col_min; col < col_max; col++)
                {
                    pixels[i, col] += correction;
                }
            }
        }

        /// <summary>
        /// The column-wise version: each column's average over the rows is pulled onto a line
        /// through (col_min, first average) and (col_max, last average), and the pixels are changed
        /// in place.
        /// </summary>
        public static void CorrectStrapsHorizontal(ref double[,] pixels, int col_min, int col_max, int row_min = -1, int row_max = -1)
        {
            if (row_min == -1)
            {
                row_min = 0;
            }
            if (row_max == -1)
            {
                row_max = pixels.GetLength(0) - 1;
            }
            double[] crossSection = pixels.AvgCrossectionByCols(row_min, row_max, col_min, col_max);

            var line = FitLine(new double[] { col_min, col_max }, new double[] { crossSection[0], crossSection[crossSection.Length - 1] });
            for (int i = col_min; i < col_max; i++)
            {
                double correction = line(i) - crossSection[i - col_min];
                for (int row = row_min; row < row_max; row++)
                {
                    pixels[row, i] += correction;
                }
            }
        }
        /// <summary>
        /// Writes the per-row corrections, measured over columns col_min..col_max, into columns
        /// apply_col_min..apply_col_max-1 of the mask. Passing in an existing mask lets successive
        /// calls fill different column blocks of one array; cells a call does not touch keep their
        /// earlier values.
        /// </summary>
        public static double[,] CreateStrapCorrectionMask (double[,] pixels, int row_min, int row_max, int col_min, int col_max, int apply_col_min = -1, int apply_col_max = -1, double[,] mask = null)
        {
            if (mask == null)
            {
                mask = new double[pixels.GetLength(0), pixels.GetLength(1)];
            }
            if (apply_col_min == -1)
            {
                apply_col_min = col_min;
            }
            if (apply_col_max == -1)
            {
                apply_col_max = col_max;
            }
            double[] crossSection = pixels.AvgCrossectionByRows(row_min, row_max, col_min, col_max);

            var line = FitLine(new double[] { row_min, row_max - 1 }, new double[] { crossSection[0], crossSection[crossSection.Length - 1] });
            Parallel.For(row_min, row_max, i =>
            {
                double correction = line(i) - crossSection[i - row_min];
                Parallel.For(apply_col_min, apply_col_max, j =>
                {
                    mask[i, j] = correction;
                });
            });
            return mask;
        }

        public static double[,] CreateAdaptiveStrapCorrectionMask(double[,] pixels, int areaStep, int row_min, int row_max) 
        {
            int remain = 0;

            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            // Splits the width into blocks of areaStep: with width 1000 and step 300, the loop
            // fills [0,300), [300,600) and [600,900), stops with remain = 900, and the final call
            // covers [900,1000). With width 900, remain is 600 and the final call fills the last
            // block, so each block is written once; an areaStep at or above the width leaves
            // remain at 0 and gives a single full-width call.
            for (int col = 0; col < pixels.GetLength(1); col += areaStep)
            {
                if (col + areaStep < pixels.GetLength(1))
                {
                    output = CreateStrapCorrectionMask(pixels, row_min, row_max, col, col + areaStep, -1, -1, output);
                } else
                {
                    remain = col;
                    continue;
                }
            }

            output = CreateStrapCorrectionMask(pixels, row_min, row_max, remain, pixels.GetLength(1), -1, -1, output);
            return output;
        }

        public static double[,] EqualizeShadesHorizontal(double [,] pixels, int areaStep, int row_min, int row_max)
        {
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            double[] crossSection = pixels.AvgCrossectionByCols(row_min, row_max, 0, pixels.GetLength(1) - 1);
            var line = FitLine(new double[] { 0, pixels.GetLength(1) - 1 }, new double[] { crossSection[0], crossSection[crossSection.Length - 1] });
            int locColStart = 0; // local col start
            double[] toAdd = new double[row_max - row_min];
            double[] stripCorrector = new double[row_max - row_min];

            // Walks the columns left to right; before the first boundary the corrector is all
            // zeros, so columns 0..areaStep-1 stay unchanged.
            for (int currentCol = 0; currentCol < output.GetLength(1); currentCol++)
            {
                
                if (currentCol == locColStart + areaStep)
                {
                    locColStart = currentCol;

                    // Both columns are read from output, so the previous column already carries
                    // its own correction and the offsets build up from block to block; the current
                    // column is read before its correction is added.
                    double[] prevCol = Extensions.GetCol(output, (currentCol-1), row_min, row_max);
                    toAdd = Extensions.GetCol(output, currentCol, row_min, row_max);
                    // If Substract gives prevCol minus toAdd, then with areaStep 100 column 100 is
                    // lifted to match the corrected column 99 row by row within the band, and
                    // columns 101..199 receive the same per-row offsets.
                    stripCorrector = Extensions.Substract(prevCol, toAdd); // feed through column correction
                }

                // feed through row corrections
                for (int row = row_min; row < row_max; row++)
                {
                    output[row, currentCol] += stripCorrector[row -row_min];
                }
            }

            return output;
        }

        public static double[,] CompareImages (double[,] pixels1, double[,] pixels2)
        {
            double[,] output = new double[pixels1.GetLength(0), pixels1.GetLength(1)];

            Parallel.For(0, pixels1.GetLength(0), i =>
            {
                Parallel.For(0, pixels1.GetLength(1), j =>
                {
                    // Gives the absolute difference of each cell pair; pixels2 must be at least as
                    // large as pixels1 in both dimensions.
                    output[i, j] = Math.Abs(pixels1[i, j] - pixels2[i, j]);
                });
            });
            return output;
        }

        public static double[,] ImageIntegration (double[,] pixels, double[][] diffs, int row_min, int row_max, int col_min, int col_max)
        {
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));

            // Each value is rebuilt as its left neighbour plus a difference, so col_min must be at least 1.
            for (int row = row_min; row < row_max; row++)
            {
                for (int col = col_min; col < col_max; col++)
                {
                    // The columns must be filled in order, because each cell uses the value
                    // already rebuilt on its left: if output[r,4] is 10 and diffs[r][5] is 3,
                    // column 5 becomes 13, and column 6 then builds on 13. diffs is indexed by
                    // absolute row and column.
                    output[row, col] = output[row, col - 1] + diffs[row][col];
                }
            }
            return output;
        }

        public static double [,] GradientDifferentiation (double[,] pixels, int row_min, int row_max, int col_min, int col_max)
        {
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            double[][] diffs = new double[col_max - col_min][];
            for (int col = col_min; col < col_max; col++)
            {
                for (int row = row_min; row < row_max; row++)
                {
                    // Takes the difference from the row above, so row_min must be at least 1; the
                    // result goes into the copy at the same cell.
                    double tmp = pixels[row, col] - pixels[row - 1, col];
                    // The difference is clamped to -50..60: 200 - 100 = 100 is stored as 60, and
                    // -80 is stored as -50.
                    if (tmp > 60)
                    {
                        output[row, col] = 60;
                    } else if (tmp < -50)
                    {
                        output[row, col] = -50;
                    } else
                    {
                        output[row, col] = tmp;
                    }
                }
            }
            return output;
        }
        private static double[] AmplitudeCutter(double[] pixels, double lowLimit, double highLimit)
        {

            double[] output = new double[pixels.Length];

            output[0] = pixels[0]; 
            for (int i = 1; i < pixels.Length; i++)
            {
                output[i] = pixels[i];
            }
            return output;
        }

        private static double[] AmplitudeRescaler(double[] pixels, double lowLimit, double highLimit)
        {
            double max = highLimit;
            double min = lowLimit;

            double max_scale = max / pixels.Max();
            double min_scale = min / pixels.Min();
            double[] output = new double[pixels.Length];
            output[0] = pixels[0];

            for (int i = 1; i < pixels.Length; i++)
            {


                // Values above highLimit or below lowLimit become 0.2, and those in range are
                // copied; the first element is copied without any check.
                if (pixels[i] > max)
                {
                    output[i] = 0.2;
                }
                else if (pixels[i] < min)
                {
                    output[i] = 0.2;
                }
                else
                {
                    output[i] = pixels[i];
                }
            }
            return output;
        }

        public static double [,] DiscoverStraps(double[,] pixels)
        {
            // Runs a 3-by-3 window over the whole image, because every bound is -1; the one-pixel
            // border keeps its input values, so it is not reduced to 0 or 10000.
            return ApplyConditionalFilter(pixels, GetGradients, 3, -1, -1, -1, -1);
        }
        private static double GetGradients(double[,] kernel)
        {
            double horizontalDiff = Math.Abs(kernel[1, 0] - kernel[1, 2]);
            double verticalDiff = Math.Abs(kernel[0, 1] - kernel[2, 1]);

            // Marks pixels whose left and right neighbours nearly match while the pixels above and
            // below differ strongly: with up 1000, down 600, left 500 and right 510, the
            // differences are 10 and 400, so the pixel becomes 10000.
            if (horizontalDiff < 20 && verticalDiff > 300)
            {
                return 10000;
            }
            return 0;
        }
        public static double[,] ProcessStraps(double[,] pixels, double[] gaps, int row_min, int row_max )
        {
            // gaps is indexed by row offset from row_min, and each transition index counts the
            // same way.
            int[] stripRows = ResolveStrapRows(gaps);
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            
            for (int row = row_min; row < row_max; row++)
            {
                // Only the rows between the 22nd and 24th detected 0/1 transitions in gaps are
                // raised by 1000, with row offsets taken relative to row_min; with fewer than 24
                // transitions no row is raised.
                if (stripRows.Length > 23 && stripRows[21] <= row - row_min &&  stripRows[23] > row - row_min)
                {
                    for (int col = 0; col < output.GetLength(1); col++)
                    {
                        output[row, col] += 1000;
                    }
                }

            }
            return output;
        }

        private static int[] ResolveStrapRows (double[] gaps)
        {
            List<int> stripRows = new List<int>();
            
            // Records every index where the value flips between exactly 0 and 1 in either
            // direction, so [0, 0, 1, 1, 0] gives [2, 4]; any other value never forms a
            // transition.
            for (int i = 1; i <gaps.Length; i++)
            {
                if ((gaps[i] == 1 && gaps[i-1] == 0) || (gaps[i] == 0 && gaps[i - 1] == 1))
                {
                    stripRows.Add(i);
                }
            }
            return stripRows.ToArray();
        }
        
        private static T[,] ResizeArray<T>(T[,] original, int x, int y)
        {
            var newArray = new T[x, y];
            int minX = Math.Min(original.GetLength(0), newArray.GetLength(0));
            int minY = Math.Min(original.GetLength(1), newArray.GetLength(1));
            for (int i = 0, j = minY; i < j; i++)
                Array.Copy(original, i * original.GetLength(0), newArray, i * newArray.GetLength(0), minX);
            return newArray;
        }
        
        public static double [,] ApplyCorrectionFactors (double[,] pixels, double [] cfactors, int row_min, int row_max, int col_min, int col_max)
        {
            
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));

            // Adds one factor per row, cfactors[row - row_min], to every column of the region, so
            // cfactors needs at least row_max - row_min entries; each parallel iteration owns one
            // column.
            Parallel.For(col_min, col_max, col => {
                for (int i = row_min; i < row_max; i++)
                {
                    output[i, col] += cfactors[i-row_min];
                }
               
            });
            return output;
        }

        public static double[,] ApplyCorrectionFactors(double[,] pixels, int row_min, int row_max, int col_min, int col_max)
        {

            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Buffer.BlockCopy(pixels, 0, output, 0, pixels.Length * sizeof(double));
            int refSkip = 1250;
            // The reference is the average of row row_min - 1 over a window that skips refSkip
            // columns, so row_min must be at least 1 and the window must fit inside that row.
            double reference = pixels.GetRow(row_min - 1).SubArray(refSkip, col_max - 2 * refSkip).Average();

            for (int i = row_min; i < row_max; i++)
            {
                double correction = pixels.GetRow(i).SubArray(col_min + refSkip, col_max - col_min - 2 * refSkip).Average(); 
                // Each row is scaled so that its windowed average matches the reference: a
                // reference of 1000 and a row average of 800 give a factor of 1.25 for every
                // column in col_min..col_max-1. A row average of 0 gives an infinite factor.
                var scale = reference / correction;
                for (int col = col_min; col < col_max; col++)
                {
                    output[i, col] = pixels[i,col] * scale;
                }
            }

            return output;
        }
        public static double[,] PolynomialFlatVertical(double[,] pixels, int order)
        {
            double newMin = 0;
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            for (int col = 0; col < pixels.GetLength(1); col++)
            {
                double[] arrY = pixels.GetCol(col);
                double[] arrX = new double[arrY.Length];
                for (int i = 0; i < arrY.Length; i++)
                {
                    arrX[i] = i;
                }
                // Fits a least-squares polynomial of the given order to each column against the
                // row index, and subtracting it removes the smooth vertical trend from that
                // column.
                var polynomial = Fit.PolynomialFunc(arrX, arrY, order);

                for (int i = 0; i < arrY.Length; i++)
                {
                    output[i, col] = pixels[i, col] - polynomial(i);
                    // newMin starts at 0 and only goes down, so it ends as the lowest residual or
                    // 0, whichever is smaller.
                    if (output[i, col] < newMin)
                    {
                        newMin = output[i, col];
                    }
                }
            }
            // The whole grid is then offset by -newMin through Add, which lifts the lowest
            // residual up to 0 when any residual is negative.
            output = output.Add(-newMin);
            return output;
        }


        public static double[,] ThresholdProcess(double[,] pixels, double low, double high, int grayScaleLength=16384)
        {
            double[,] output = new double[pixels.GetLength(0), pixels.GetLength(1)];
            Parallel.For(0, pixels.GetLength(0), i => { 
                for (int j = 0; j < pixels.GetLength(1); j++)
                {
                    // Both bounds are inclusive: with low 1000 and high 2000, values 1000 and 2000
                    // become 16383, while 999 and 2001 become 0.
                    output[i, j] = pixels[i, j] >= low && pixels[i, j] <= high ? grayScaleLength - 1 : 0;
                }
            });
            return output;
        }
        public static Func<double, double> GetPowFunc(double gamma)
        {
            // Returns a gamma curve x^gamma that can be passed to CreateLUT; with gamma 0.5, 0.25
            // maps to 0.5.
            return x => Math.Pow(x, gamma);
        }
        public static Func<double, double> GetExpFunc(double expbase)
        {
            // Returns x ↦ expbase^x; with expbase 2, an input of 3 gives 8.
            return x => Math.Pow(expbase, x);
        }
    }
}
