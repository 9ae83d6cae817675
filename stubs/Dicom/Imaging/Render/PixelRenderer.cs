// Stand-in for fo-dicom's rendering pipeline (DICOM PS3.3 C.11.2.1.2): modality rescale, linear VOI window (the
// dataset's first centre/width, else the frame's range), MONOCHROME1 inverted, RGB as is, nearest-neighbour scaling.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Dicom.Imaging.Render
{
    /// <summary>
    /// Handles only 8-bit RGB and 8- or 16-bit monochrome frames and throws for anything else, such
    /// as palette colour images, which fo-dicom renders through their lookup tables.
    /// </summary>
    internal static class PixelRenderer
    {
        internal static IImage Render(DicomPixelData pixelData, int frame, double scale)
        {
            DicomDataset ds = pixelData.Dataset;
            int width = pixelData.Width, height = pixelData.Height, count = width * height;
            byte[] data = pixelData.GetFrame(frame);
            var argb = new int[count];
            string photometric = ds.GetSingleValueOrDefault(DicomTag.PhotometricInterpretation, "MONOCHROME2").Trim();
            if (photometric == "RGB" && pixelData.BitsAllocated == 8)
            {
                bool planar = pixelData.PlanarConfiguration == PlanarConfiguration.Planar;
                for (int i = 0; i < count; i++)
                {
                    int r = planar ? data[i] : data[3 * i], g = planar ? data[count + i] : data[3 * i + 1], b = planar ? data[2 * count + i] : data[3 * i + 2];
                    argb[i] = unchecked((int)0xFF000000) | (r << 16) | (g << 8) | b;
                }
            }
            else if (photometric.StartsWith("MONOCHROME") && (pixelData.BitsAllocated == 8 || pixelData.BitsAllocated == 16))
            {
                int bits = pixelData.BitsStored;
                bool signed = pixelData.PixelRepresentation == PixelRepresentation.Signed;
                double slope = ds.GetSingleValueOrDefault(DicomTag.RescaleSlope, 1.0), intercept = ds.GetSingleValueOrDefault(DicomTag.RescaleIntercept, 0.0);
                var values = new double[count];
                double min = double.MaxValue, max = double.MinValue;
                for (int i = 0; i < count; i++)
                {
                    int raw = pixelData.BitsAllocated == 8 ? data[i] : BitConverter.ToUInt16(data, 2 * i);
                    raw &= (1 << bits) - 1;
                    if (signed && (raw & (1 << (bits - 1))) != 0) raw -= 1 << bits;
                    values[i] = raw * slope + intercept;
                    min = Math.Min(min, values[i]);
                    max = Math.Max(max, values[i]);
                }
                double center = (min + max + 1) / 2, windowWidth = max - min + 1;
                if (ds.Contains(DicomTag.WindowCenter) && ds.Contains(DicomTag.WindowWidth))
                {
                    center = ds.Get<double>(DicomTag.WindowCenter, 0);
                    windowWidth = ds.Get<double>(DicomTag.WindowWidth, 0);
                }
                bool invert = photometric == "MONOCHROME1";
                for (int i = 0; i < count; i++)
                {
                    double x = values[i], y;
                    if (x <= center - 0.5 - (windowWidth - 1) / 2) y = 0;
                    else if (x > center - 0.5 + (windowWidth - 1) / 2) y = 255;
                    else y = ((x - (center - 0.5)) / Math.Max(windowWidth - 1, 1) + 0.5) * 255;
                    int grey = (int)Math.Round(invert ? 255 - y : y);
                    argb[i] = unchecked((int)0xFF000000) | (grey << 16) | (grey << 8) | grey;
                }
            }
            else throw new NotSupportedException("Cannot render " + photometric + " with " + pixelData.BitsAllocated + " bits allocated");

            int outWidth = (int)(width * scale), outHeight = (int)(height * scale);
            var scaled = new int[outWidth * outHeight];
            for (int y = 0; y < outHeight; y++)
                for (int x = 0; x < outWidth; x++)
                    scaled[y * outWidth + x] = argb[Math.Min((int)(y / scale), height - 1) * width + Math.Min((int)(x / scale), width - 1)];
            return new RenderedImage(outWidth, outHeight, scaled);
        }

        private sealed class RenderedImage : IImage
        {
            private readonly int width, height;
            private readonly int[] argb;

            internal RenderedImage(int width, int height, int[] argb)
            {
                this.width = width; this.height = height; this.argb = argb;
            }

            public Bitmap AsClonedBitmap()
            {
                var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData locked = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                    Marshal.Copy(argb, y * width, locked.Scan0 + y * locked.Stride, width);
                bitmap.UnlockBits(locked);
                // a bitmap made in memory has 96 dpi on Windows; Mono leaves it at 0
                bitmap.SetResolution(96, 96);
                return bitmap;
            }
        }
    }
}
