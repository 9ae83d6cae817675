/*
 * Extension methods that convert between ushort pixel buffers and double matrices and apply
 * element-wise arithmetic, normalization, cropping, padding, averaging and statistics to them.
 * Most 2D methods flatten the matrix with Buffer.BlockCopy, which relies on the row-major
 * contiguous layout of C# rectangular arrays. They then work on the flat copy, often with
 * Parallel.For, and copy the result back. Several methods write their result into the input array
 * and return that same instance, so chained calls such as Invert alter the caller's data, while
 * others allocate a new array. Region bounds are inclusive in SubArray, AvgCrossectionByCols,
 * AvgCrossectionByRows2 and GetAverageOfArea, and exclusive at the upper end elsewhere.
 */
using MathNet.Numerics.IntegralTransforms;
using MathNet.Numerics.LinearAlgebra;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ImageProcessor
{
    public static class Extensions
    {
        /// <summary>
        /// Linear scan that returns the index of the first element &gt;= targetValue. If none
        /// qualifies it returns the last index, so for [1, 3, 5] and a target of 9 the result is 2,
        /// and an empty array yields -1.
        /// </summary>
        public static int FirstGreaterOrEqualIdx(this double[] arr, double targetValue
            )
        {
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] >= targetValue)
                {
                    return i;
                }
            }

            return arr.Length - 1;
        }

        /// <summary>
        /// Divides every element by normalizer into a new array. The default -1 is a sentinel
        /// meaning "use the array maximum", so a literal divisor of -1 cannot be requested. A
        /// maximum of 0 produces infinities or NaN. For [2, 4, 8] the result is [0.25, 0.5, 1].
        /// </summary>
        public static double[] Normalize(this double[] arr, double normalizer = -1)
        {
            var output = new double[arr.Length];
            if (normalizer == -1)
            {
                normalizer = arr.Max();
            }

            Parallel.For(0, arr.Length, i => { output[i] = arr[i] / normalizer; });
            return output;
        }

        /// <summary>
        /// Same as the 1D overload: the matrix is flattened, normalized, then copied into a new
        /// matrix of the same shape, leaving the input unchanged.
        /// </summary>
        public static double[,] Normalize(this double[,] arr, double normalizer = -1
            )
        {
            var output = new double[arr.GetLength(0), arr.GetLength(1)];
            var flattenArray = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, flattenArray, 0, arr.Length * sizeof(double));
            if (normalizer == -1)
            {
                normalizer = flattenArray.Max();
            }

            flattenArray = flattenArray.Normalize(normalizer);
            Buffer.BlockCopy(flattenArray, 0, output, 0, flattenArray.Length * sizeof(double));
            return output;
        }

        /// <summary>
        /// Multiplies each element by denormalizer into a new array, which undoes Normalize when
        /// given the same divisor.
        /// </summary>
        public static double[] Denormalize(this double[] arr, double denormalizer
            )
        {
            var output = new double[arr.Length];
            Parallel.For(0, arr.Length, i => { output[i] = arr[i] * denormalizer; });
            return output;
        }

        /// <summary>
        /// Reinterprets a flat row-major ushort buffer as rows x columns and widens it to double.
        /// BlockCopy throws if arr holds more than rows*columns values; if it holds fewer, the
        /// trailing cells stay 0.
        /// </summary>
        public static double[,] ToDoubleMatrix(this ushort[] arr, int rows, int columns
            )
        {
            var output = new double[rows, columns];
            var tmp = new ushort[rows, columns];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length * sizeof(ushort));
            Parallel.For(0, rows, i =>
            {
                for (var j = 0; j < columns; j++)
                {
                    output[i, j] = tmp[i, j];
                }
            });
            return output;
        }

        /// <summary>
        /// Widens each ushort to double in a new matrix of the same shape, with one parallel
        /// iteration per row.
        /// </summary>
        public static double[,] ToDoubleMatrix(this ushort[,] arr)
        {
            var output = new double[arr.GetLength(0), arr.GetLength(1)];
            Parallel.For(0, arr.GetLength(0), i =>
            {
                for (var j = 0; j < arr.GetLength(1); j++)
                {
                    output[i, j] = arr[i, j];
                }
            });
            return output;
        }

        /// <summary>
        /// Narrows each double to ushort by a plain cast, which drops fractions. Values outside
        /// 0..65535 are not clamped.
        /// </summary>
        public static ushort[,] ToUShortMatrix(this double[,] arr)
        {
            var output = new ushort[arr.GetLength(0), arr.GetLength(1)];
            Parallel.For(0, arr.GetLength(0), i =>
            {
                for (var j = 0; j < arr.GetLength(1); j++)
                {
                    output[i, j] = (ushort)arr[i, j];
                }
            });
            return output;
        }

        /// <summary>
        /// Flattens the matrix into a ushort buffer and decides through PixelHandling how to treat
        /// values that a ushort cannot hold. None truncates, AbsoluteValue mirrors negatives,
        /// Offset shifts by offset, SetToZero zeroes negatives, and Scale stretches the range. Min
        /// and max are computed over the whole image before the parallel loop because Scale needs
        /// them for every pixel.
        /// </summary>
        public static ushort[] ToUshortArray(this double[,] arr,
             PixelHandling action = PixelHandling.AbsoluteValue, int offset = 8192,
            int grayScaleLength = 16384)
        {
            var tmpdbl = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmpdbl, 0, tmpdbl.Length * sizeof(double));
            var output = new ushort[arr.GetLength(0) * arr.GetLength(1)];
            var scalefactor = 1.0d;
            var minval = tmpdbl.Min();
            var maxval = tmpdbl.Max();
            if (action == PixelHandling.Scale && maxval > minval)
            {
                // Scale maps the minimum to 0 and the maximum to about grayScaleLength - 1. For
                // example, with min -50 and max 200 the factor is 16383 / 250 = 65.532. A uniform
                // image keeps the factor 1, so every pixel maps to 0.
                scalefactor = (grayScaleLength - 1) / (maxval - minval);
            }
            Parallel.For(0, tmpdbl.Length, i =>
            {
                switch (action)
                {
                    case PixelHandling.None:
                        output[i] = (ushort)tmpdbl[i];
                        break;
                    case PixelHandling.AbsoluteValue:
                        if (tmpdbl[i] < 0)
                        {
                            output[i] = (ushort)Math.Abs(tmpdbl[i]);
                        }
                        else output[i] = (ushort)tmpdbl[i];
                        break;

                    // Offset adds a fixed bias so signed results land in the unsigned range: with
                    // the default 8192, -100 becomes 8092 and 500 becomes 8692.
                    case PixelHandling.Offset:
                        output[i] = (ushort)(tmpdbl[i] + offset);
                        break;

                    case PixelHandling.SetToZero:
                        if (tmpdbl[i] < 0)
                        {
                            output[i] = 0;
                        }
                        else output[i] = (ushort)tmpdbl[i];
                        break;

                    case PixelHandling.Scale:
                        // Continuing the example above, a pixel of 75 gives (75 + 50) * 65.532 =
                        // 8191.5, truncated to 8191.
                        output[i] = (ushort)((tmpdbl[i] - minval) * scalefactor);
                        break;
                }
            });

            // Drops the reference to the large intermediate buffer and forces a collection so its
            // memory is reclaimed before returning.
            tmpdbl = null;
            GC.Collect();
            return output;
        }

        /// <summary>
        /// Copies a rectangular array into a 1D array in row-major order. Buffer.BlockCopy only
        /// accepts arrays of primitive types, so T must be one; the byte count comes from
        /// Marshal.SizeOf.
        /// </summary>
        public static T[] FlattenArray<T>(this T[,] arr)
        {
            var output = new T[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, output, 0, arr.Length * System.Runtime.InteropServices.Marshal.SizeOf(typeof(T)));
            return output;
        }

        public static ushort[] ToUshortArray(this double[] arr)
        {
            var output = new ushort[arr.Length];
            Parallel.For(0, arr.GetLength(0), i => { output[i] = (ushort)arr[i]; });
            return output;
        }

        /// <summary>
        /// Copies length elements starting at index into a new array. Array.Copy throws if that
        /// range runs past the end.
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            var result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// Crops a block with inclusive bounds, copying rows row_min..row_max and columns
        /// col_min..col_max. Array.Copy treats rectangular arrays as flat row-major buffers, so
        /// each row is one contiguous run of colCount elements, and the source index advances by
        /// the full width. For a 4-column matrix with rows 1..2 and columns 0..1, copying starts at
        /// flat index 4 and then 8, two elements each.
        /// </summary>
        public static T[,] SubArray<T>(this T[,] data, int row_min, int row_max,
            int col_min, int col_max)
        {
            var rowCount = (row_max - row_min)+1;
            var colCount = (col_max - col_min)+1;
            var result = new T[rowCount, colCount];
            var dataWidth = data.GetUpperBound(1) + 1;
            var sourceIndex = row_min*dataWidth + col_min;
            var destIndex = 0;

            for (var rowToCopy = 0; rowToCopy < rowCount; ++rowToCopy)
            {
                Array.Copy(data, sourceIndex, result, destIndex, colCount);
                sourceIndex += dataWidth;
                destIndex += colCount;
            }

            return result;
        }
        /// <summary>
        /// Returns a copy of data in which rows row_min..row_max-1 and columns col_min..col_max-1
        /// are overwritten from replaceWith, starting at its [0, 0]. Unlike SubArray, the upper
        /// bounds are exclusive, and data itself is left unchanged.
        /// </summary>
        public static T[,] ReplaceSubArray<T>(this T[,] data, T[,] replaceWith, int row_min, int row_max,
            int col_min, int col_max)
        {
            var result = new T[data.GetLength(0),data.GetLength(1)];
            Array.Copy(data,result,data.Length);
            var newRow = 0;
            for (var row = row_min; row < row_max; ++row)
            {
                var newCol = 0;
                for (var col = col_min; col < col_max; ++col)
                {
                    result[row, col] = replaceWith[newRow, newCol++];
                }
                newRow++;
            }

            return result;
        }

        /// <summary>
        /// Divides element-wise in place: output is the same array as arr, so the caller's array is
        /// overwritten and returned. devider must be at least as long as arr.
        /// </summary>
        public static double[] Dev(this double[] arr, double[] devider)
        {
            var output = arr;
            Parallel.For(0, arr.Length, i => { output[i] /= devider[i]; });
            return output;
        }

        /// <summary>
        /// Element-wise division through flat copies of both matrices. The quotients are copied
        /// back into arr itself, so the input matrix is modified and returned.
        /// </summary>
        public static double[,] Dev(this double[,] arr, double[,] devider)
        {
            var output = arr;
            var tmp = new double[arr.GetLength(0)*arr.GetLength(1)];
            var tmp1 = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length*sizeof (double));
            Buffer.BlockCopy(devider, 0, tmp1, 0, arr.Length * sizeof(double));
            Parallel.For(0, arr.Length, i => { tmp[i] = tmp[i] / tmp1[i]; });
            Buffer.BlockCopy(tmp, 0, output, 0, arr.Length*sizeof (double));
            return output;
        }

        /// <summary>
        /// Divides every element by the scalar and writes the result back into arr, returning the
        /// same instance.
        /// </summary>
        public static double[,] Dev(this double[,] arr, double devider)
        {
            var output = arr;
            var tmp = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length * sizeof(double));
            Parallel.For(0, arr.Length, i => { tmp[i] = tmp[i] / devider; });
            Buffer.BlockCopy(tmp, 0, output, 0, arr.Length * sizeof(double));
            return output;
        }

        /// <summary>
        /// Scales every element by multiplier in place and returns arr itself. Invert depends on
        /// this.
        /// </summary>
        public static double[,] Mul(this double[,] arr, double multiplier)
        {
            var output = arr;
            var tmp = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length * sizeof(double));
            Parallel.For(0, arr.Length, i => { tmp[i] = tmp[i] * multiplier; });
            Buffer.BlockCopy(tmp, 0, output, 0, arr.Length * sizeof(double));
            return output;
        }

        /// <summary>
        /// Adds a constant to every element in place and returns arr.
        /// </summary>
        public static double[,] Add(this double[,] arr,
            double value)
        {
            var output = arr;
            var tmp = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length * sizeof(double));
            Parallel.For(0, arr.Length, i => { tmp[i] = tmp[i] + value; });
            Buffer.BlockCopy(tmp, 0, output, 0, arr.Length * sizeof(double));
            return output;
        }

        /// <summary>
        /// Adds value element-wise into arr in place and clamps each sum to [loLimit, highLimit -
        /// 1]. With the defaults the range is 0..16383, so 10000 + 9000 becomes 16383 and 100 +
        /// (-300) becomes 0.
        /// </summary>
        public static double[,] Add(this double[,] arr,
            double[,] value, double loLimit = 0, double highLimit = 2*8192)
        {
            var output = arr;
            var tmp = new double[arr.GetLength(0) * arr.GetLength(1)];
            var tmp2 = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length * sizeof(double));
            Buffer.BlockCopy(value, 0, tmp2, 0, value.Length*sizeof (double));
            Parallel.For(0, arr.Length, i =>
            {
                tmp[i] = tmp[i] + tmp2[i];
                if (tmp[i] > (highLimit - 1))
                {
                    tmp[i] = (highLimit - 1);
                }
                else if (tmp[i] < loLimit)
                {
                    tmp[i] = loLimit;
                }
            });
            Buffer.BlockCopy(tmp, 0, output, 0, arr.Length * sizeof(double));
            return output;
        }
        /// <summary>
        /// Like the clamped Add, but applies an arbitrary pairwise function f and writes into a new
        /// matrix, leaving arr unchanged. For f = (a, b) =&gt; a - b, the pair 100 and 300 gives
        /// -200, which the defaults clamp to 0.
        /// </summary>
        public static double[,] Combine(this double[,] arr,
            double[,] value, Func<double,double,double> f, double loLimit = 0, double highLimit = 2 * 8192)
        {
            var output = new double[arr.GetLength(0), arr.GetLength(1)];
            var tmp = new double[arr.GetLength(0) * arr.GetLength(1)];
            var tmp2 = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length * sizeof(double));
            Buffer.BlockCopy(value, 0, tmp2, 0, value.Length * sizeof(double));
            Parallel.For(0, arr.Length, i =>
            {
                tmp[i] = f(tmp[i], tmp2[i]);
                if (tmp[i] > (highLimit - 1))
                {
                    tmp[i] = (highLimit - 1);
                }
                else if (tmp[i] < loLimit)
                {
                    tmp[i] = loLimit;
                }
            });
            Buffer.BlockCopy(tmp, 0, output, 0, arr.Length * sizeof(double));
            return output;
        }

        /// <summary>
        /// Adds a scalar to each element in place and returns arr.
        /// </summary>
        public static double[] Add(this double[] arr,
            double value)
        {
            var output = arr;
            Parallel.For(0, arr.Length, i => { output[i] = arr[i] + value; });
            return output;
        }

        /// <summary>
        /// Element-wise sum written into arr in place. value must be at least as long as arr.
        /// </summary>
        public static double[] Add(this double[] arr,
            double[] value)
        {
            var output = arr;
            Parallel.For(0, arr.Length, i => { output[i] = arr[i] + value[i]; });
            return output;
        }
        /// <summary>
        /// Element-wise difference arr - value, written into arr in place.
        /// </summary>
        public static double[] Substract(this double[] arr,
            double[] value)
        {
            var output = arr;
            Parallel.For(0, arr.Length, i => { output[i] = arr[i] - value[i]; });
            return output;
        }

        /// <summary>
        /// Element-wise difference written into arr in place, using nested parallel loops over rows
        /// and columns.
        /// </summary>
        public static double[,] Substract(this double[,] arr,
            double[,] value)
        {
            var output = arr;
            Parallel.For(0, arr.GetLength(0), i =>
            {
                Parallel.For(0, arr.GetLength(1), j =>
                {
                    output[i, j] = arr[i, j] - value[i, j];
                });
            });
            return output;
        }


        /// <summary>
        /// Element-wise product into a new matrix, not a matrix multiplication. Both inputs are
        /// left unchanged.
        /// </summary>
        public static double[,] Mul(this double[,] arr,
            double[,] value)
        {
            var output = new double[arr.GetLength(0), arr.GetLength(1)];
            var tmp = new double[arr.GetLength(0) * arr.GetLength(1)];
            var tmp2 = new double[arr.GetLength(0) * arr.GetLength(1)];
            Buffer.BlockCopy(arr, 0, tmp, 0, arr.Length * sizeof(double));
            Buffer.BlockCopy(value, 0, tmp2, 0, value.Length * sizeof(double));
            Parallel.For(0, arr.Length, i =>
            {
                tmp[i] = tmp[i]*tmp2[i];
            });
            Buffer.BlockCopy(tmp, 0, output, 0, arr.Length * sizeof(double));
            return output;
        }

        /// <summary>
        /// Mean of each row over columns col_min..col_max-1, for rows row_min..row_max-1. Each term
        /// is divided by the span before summing. Each row's slot is written by only one parallel
        /// iteration, so no lock is needed. For a row [2, 4, 6] with columns 0 to 3, the entry is
        /// 2/3 + 4/3 + 6/3 = 4.
        /// </summary>
        public static double[] AvgCrossectionByRows(this double[,] arr, int row_min, int row_max,
            int col_min, int col_max)
        {
            var output = new double[row_max - row_min];
            var col_span = col_max - col_min;
            Parallel.For(row_min, row_max, row =>
            {
                for (var col = col_min; col < col_max; col++)
                {
                    output[row - row_min] += arr[row, col]/col_span;
                }
            });
            return output;
        }

        /// <summary>
        /// Mean of each column over an inclusive region. It works on a cropped copy from SubArray,
        /// so indexes restart at 0, and the result has col_max - col_min + 1 entries.
        /// </summary>
        public static double[] AvgCrossectionByCols(this double[,] arr, int row_min, int row_max,
            int col_min, int col_max)
        {
            var roi = SubArray(arr, row_min, row_max, col_min, col_max);
            var output = new double[col_max - col_min + 1];
            var row_span = row_max - row_min + 1;
            Parallel.For(0, output.Length, col =>
            {
                for (var row = 0; row < row_span; row++)
                {
                    output[col] += roi[row, col]/row_span;
                }
            });
            return output;
        }

        /// <summary>
        /// Copies row row from col_min up to col_max (exclusive). Passing -1 for either bound
        /// selects the start or end of the row.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdExpression",
            Justification = "'var' has been used orderly in this code base. All usages of var are intentional.")]
        public static double[] GetRow(this double[,] arr, int row, int col_min = -1, int col_max = -1)
        {
            if (col_min == -1)
            {
                col_min = 0;
            }
            if (col_max == -1)
            {
                col_max = arr.GetLength(1);
            }
            var output = new double[col_max - col_min];
            Parallel.For(col_min, col_max, i =>
            {
                output[i - col_min] = arr[row, i];
                
            });
            return output;
        }

        /// <summary>
        /// Copies column col from row_min up to row_max (exclusive). Passing -1 for either bound
        /// selects the full extent.
        /// </summary>
        public static double[] GetCol(this double[,] arr, int col, int row_min = -1, int row_max = -1)
        {
            if (row_min == -1)
            {
                row_min = 0;
            }
            if (row_max == -1)
            {
                row_max = arr.GetLength(0);
            }
            var output = new double[row_max - row_min];
            Parallel.For(row_min, row_max, i =>
            {
                output[i - row_min] = arr[i, col];
            });
            return output;
        }

        /// <summary>
        /// Running sum computed in place, so arr itself becomes cumulative: [1, 2, 3] turns into
        /// [1, 3, 6].
        /// </summary>
        public static double[] DiscreteIntegrate(this double[] arr)
        {
            for (int i = 1; i < arr.Length; i++)
            {
                arr[i] = arr[i - 1] + arr[i];
            }
            return arr;
        }

        /// <summary>
        /// Mean of all elements. Each addition is taken under a lock because the nested parallel
        /// loops share sum. An empty matrix gives 0/0, which is NaN.
        /// </summary>
        public static double Avg(this double[,] arr)
        {
            double sum = 0;
            var sumLock = new object();
            Parallel.For(0, arr.GetLength(0),
                i => { Parallel.For(0, arr.GetLength(1), j => { lock (sumLock) { sum += arr[i, j]; } }); });
            return sum/(arr.GetLength(0)*arr.GetLength(1));
        }

        /// <summary>
        /// Maps exact zeros to logicZero and every other value, NaN included, to logicOne in a new
        /// array.
        /// </summary>
        public static double[] Binarize(this double[] arr, double logicOne = 1.0d, double logicZero = 0.0d
            )
        {
            var output = new double[arr.Length];
            Parallel.For(0, arr.Length, i =>
            {
                output[i] = arr[i] == 0.0 ? logicZero : logicOne;
            });
            return output;
        }

        /// <summary>
        /// Returns a copy surrounded by margin rows and columns of zeros, filled cell by cell in
        /// parallel.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdExpression",
            Justification = "'var' has been used orderly in this code base. All usages of var are intentional.")]
        public static double[,] ZeroPad1(this double[,] arr, int margin)
        {
            var output = new double[arr.GetLength(0) + 2 * margin, arr.GetLength(1) + 2 * margin];
            Parallel.For(0, arr.GetLength(0), i =>
            {
                Parallel.For(0, arr.GetLength(1), j =>
                {
                    output[i + margin, j + margin] = arr[i, j];
                });
            });

            return output;
        }

        /// <summary>
        /// Same result as ZeroPad1, but copies whole rows with Array.Copy over the flat layout.
        /// Each padded row is width + 2*margin long, and the first row lands at flat offset
        /// margin*(width + 2*margin) + margin. For a 2x3 input with margin 1 the output is 4x5, the
        /// first row goes to offset 6 (cell [1,1]), and each following row goes 5 further on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdExpression",
            Justification = "'var' has been used orderly in this code base. All usages of var are intentional.")]
        public static double[,] ZeroPad(this double[,] arr, int margin)
        {
            var output = new double[arr.GetLength(0) + 2*margin, arr.GetLength(1) + 2*margin];
            var sourceBlockSize = arr.GetLength(1);
            var destBlockSize = arr.GetLength(1);
            int sourceOffset = 0;
            var destOffset = margin*(sourceBlockSize + 2*margin) + margin;
            for (var i = 0; i < arr.GetLength(0); i++)
            {
                Array.Copy(arr, sourceOffset, output, destOffset, sourceBlockSize);
                sourceOffset += destBlockSize;
                destOffset += sourceBlockSize + 2*margin;
            }
            return output;
        }

        /// <summary>
        /// Uses inclusive bounds and fills each output row with that source row's mean over
        /// col_min..col_max, producing a matrix the size of the region. A row [2, 4, 6] becomes [4,
        /// 4, 4].
        /// </summary>
        public static double[,] AvgCrossectionByRows2(this double[,] arr, int row_min, int row_max,
            int col_min, int col_max)
        {
            var output = new double[row_max - row_min+1, col_max - col_min+1];
            var col_span = col_max - col_min + 1;
            Parallel.For(row_min, row_max + 1, row =>
            {
                var avg = 0.0d;
                for (var col = col_min; col <= col_max; col++)
                {
                    avg += arr[row, col];
                }
                avg = avg / col_span;
                for (var col = col_min; col <= col_max; col++)
                {
                    output[row - row_min,col-col_min ] = avg;
                }
            });
            return output;
        }

        /// <summary>
        /// Mean of the inclusive block of rows row_min..row_max and columns col_min..col_max.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdExpression",
            Justification = "'var' has been used orderly in this code base. All usages of var are intentional.")]
        public static double GetAverageOfArea(this double[,] arr, int row_min, int row_max,
            int col_min, int col_max)
        {
            return arr.SubArray(row_min, row_max, col_min, col_max).Avg();

        }

        /// <summary>
        /// Returns grayscalemaxvalue minus each pixel, so 1000 becomes 15383 with the default.
        /// Because Mul and Add work in place, arr itself ends up holding the inverted values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "IdExpression",
            Justification = "'var' has been used orderly in this code base. All usages of var are intentional.")]
        public static double[,] Invert(this double[,] arr, int grayscalemaxvalue = 16383)
        {
            return (arr.Mul(-1)).Add(grayscalemaxvalue); 
        }

        /// <summary>
        /// Replaces each element with its natural logarithm in place and returns arr. Zeros become
        /// negative infinity and negatives become NaN.
        /// </summary>
        public static double[,] Log(this double[,] arr)
        {
            Parallel.For(0, arr.GetLength(0), i =>
            {
                Parallel.For(0, arr.GetLength(1), j =>
                {
                    arr[i, j] = Math.Log(arr[i, j]);
                });
            });
            return arr;
        }
    }
}
