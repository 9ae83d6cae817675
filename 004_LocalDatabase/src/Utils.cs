/*
 * Builds 128-pixel JPEG thumbnails for series from DICOM files, rendering them with fo-dicom and
 * resizing them with GDI+. SR series, encapsulated PDFs and images that cannot be rendered get a
 * black tile with a text label instead. SetImageThumbnail runs SetFirstImage on a temporary
 * Series, so the caller's series keeps its own FirstImage. The file also provides XML serialize
 * and deserialize helpers that return null or default on any failure, and the application base
 * path.
 */
using LocalDatabase.ModelPOCO;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Dicom;
using Dicom.Imaging.Render;
using Dicom.Imaging;
using System.Xml.Serialization;
using Dicom.IO;
namespace LocalDatabase
{
    public class Utils
    {
        /// <summary>
        /// Edge length in pixels of every thumbnail and label tile.
        /// </summary>
        private const int imageSize = 128;

        /// <summary>
        /// Encodes the image as JPEG bytes in memory; the caller keeps ownership of img and
        /// disposes it.
        /// </summary>
        public static byte[] ImageToByte(System.Drawing.Image img)
        {
            using (var stream = new MemoryStream())
            {
                img.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Copies only Modality into a temporary Series and returns that series' FirstImage. The
        /// result is null if SetFirstImage fails before writing bytes, for example on a null
        /// Modality.
        /// </summary>
        public static byte[] SetImageThumbnail(Series ser, string dicomFile)
        {
            Series mockupSeries = new Series { Modality = ser.Modality };
            SetFirstImage(mockupSeries, dicomFile);
            return mockupSeries.FirstImage;
        }

        /// <summary>
        /// Sets ser.FirstImage from the DICOM file, or leaves it unchanged when the outer catch
        /// swallows an error such as an unreadable file. The checks run in order: SR modality
        /// first, then the encapsulated PDF SOP class, then pixel rendering.
        /// </summary>
        public static void SetFirstImage(Series ser, string dicomFile)
        {
            try
            {
                var dicomImage = DicomFile.Open(dicomFile);
                StringFormat stringFormat = new StringFormat
                {
                    Alignment = System.Drawing.StringAlignment.Center,
                    LineAlignment = StringAlignment.Center
                };

                var rect = new Rectangle(0, 0, imageSize, imageSize);
                if (ser.Modality.ToUpper() == "SR")
                {
                    // Scaling a 1x1 black bitmap up to 128x128 gives a black canvas for the text
                    // label.
                    Bitmap dot = new Bitmap(1, 1);
                    dot.SetPixel(0, 0, System.Drawing.Color.Black);
                    Bitmap bmsr = new Bitmap(dot, imageSize, imageSize);
                    dot.Dispose();
                    using (Graphics graphicsHandle = Graphics.FromImage(bmsr))
                    using (Font font = new Font("Arial", 40))
                    {
                        graphicsHandle.DrawString(" SR", font, Brushes.White, rect, stringFormat);
                    }

                    ser.FirstImage = Utils.ImageToByte(bmsr);
                    bmsr.Dispose();
                }
                else if (dicomImage.Dataset.GetTagValue<DicomUID>(DicomTag.SOPClassUID) == DicomUID.EncapsulatedPDFStorage)
                {
                    Bitmap dot = new Bitmap(1, 1);
                    dot.SetPixel(0, 0, System.Drawing.Color.Black);
                    Bitmap pdfbitmap = new Bitmap(dot, imageSize, imageSize);
                    dot.Dispose();
                    using (Graphics graphicsHandle = Graphics.FromImage(pdfbitmap))
                    using (Font font = new Font("Arial", 40))
                    {
                        graphicsHandle.DrawString("PDF", font, Brushes.White, rect, stringFormat);
                    }

                    ser.FirstImage = Utils.ImageToByte(pdfbitmap);
                    pdfbitmap.Dispose();
                }
                else
                {
                    try
                    {
                        // A dataset without PixelData throws here, so the inner catch draws a
                        // modality label instead.
                        if (!dicomImage.Dataset.Contains(DicomTag.PixelData))
                        {
                            throw new Exception(dicomImage.File.Name + " - Image contains no pixels!");
                        }
                        var image = new DicomImage(dicomImage.Dataset);
                        // Scale fits the longer side to 128. For example, a 512x256 image gets
                        // 128/512 = 0.25 and renders at 128x64.
                        image.Scale = image.Width > image.Height ? (imageSize / (float)image.Width) : (imageSize / (float)image.Height);
                        using (var bm = image.RenderImage(0).AsClonedBitmap())
                        {
                            if (bm.Width == 0 || bm.Height == 0)
                            {
                                throw new Exception(dicomImage.File.Name + " - Image contains no pixels!");
                            }
                            // FixedSize centres the rendered bitmap on an exact 128x128 black
                            // square.
                            using (var resizedimage = Utils.FixedSize(bm, imageSize, imageSize))
                            {
                                ser.FirstImage = Utils.ImageToByte(resizedimage);
                            }
                        }

                    }
                    catch
                    {

                        // Any rendering failure lands here, and the tile shows the series modality
                        // as text.
                        Bitmap dot = new Bitmap(1, 1);
                        dot.SetPixel(0, 0, System.Drawing.Color.Black);
                        Bitmap bm = new Bitmap(dot, imageSize, imageSize);
                        dot.Dispose();
                        using (Graphics graphicsHandle = Graphics.FromImage(bm))
                        using (Font font = new Font("Arial", 40))
                        {
                            graphicsHandle.DrawString(" " + ser.Modality, font, Brushes.White, rect, stringFormat);
                        }

                        ser.FirstImage = Utils.ImageToByte(bm);
                        bm.Dispose();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fits imgPhoto inside a Width by Height canvas while keeping its aspect ratio, centred
        /// between black bars. The caller owns the returned bitmap and must dispose it.
        /// </summary>
        public static Bitmap FixedSize(Bitmap imgPhoto, int Width, int Height)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)Width / (float)sourceWidth);
            nPercentH = ((float)Height / (float)sourceHeight);

            // The smaller ratio is used so the image fits both ways. For example, 128x64 into
            // 128x128 gives a width ratio of 1.0 and a height ratio of 2.0, so nPercent is 1.0 and
            // destY is (128 - 64) / 2 = 32.
            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
                // Convert.ToInt16 rounds the float offset to the nearest whole number rather than
                // truncating it.
                destX = System.Convert.ToInt16((Width - (sourceWidth * nPercent)) / 2);
            }
            else
            {
                nPercent = nPercentW;
                destY = System.Convert.ToInt16((Height - (sourceHeight * nPercent)) / 2);
            }

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);
            Bitmap bmPhoto = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);
            using (Graphics grPhoto = Graphics.FromImage(bmPhoto))
            {
                // Paints the letterbox bars black before the image is drawn over the centre.
                grPhoto.Clear(System.Drawing.Color.Black);
                grPhoto.InterpolationMode = InterpolationMode.HighQualityBicubic;
                grPhoto.DrawImage(imgPhoto, new Rectangle(destX, destY, destWidth, destHeight), new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
                return bmPhoto;
            }
        }

        #region Serialize/Deserializes  

        /// <summary>  
        /// Deserialize an object from an XML string  
        /// </summary>  
        public static T DeserializeObject<T>(string toDeserialize)
        {
            try
            {
                // Any failure, such as malformed XML or a type XmlSerializer cannot handle,
                // returns default(T), which is null for reference types.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                StringReader textReader = new StringReader(toDeserialize);
                return (T)xmlSerializer.Deserialize(textReader);
            }
            catch
            {
                return default(T);
            }
        }

        public static string SerializeObject<T>(T toSerialize)
        {
            try
            {
                // Returns null if XmlSerializer throws, for example for a type without a
                // parameterless constructor.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                StringWriter textWriter = new StringWriter();

                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
            catch
            {
                return null;
            }
        }

        #endregion

        public static string GetApplicationPath()
        {
            // Returns the base directory of the current AppDomain, the folder the program loads
            // from.
            return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        }
    }

}
