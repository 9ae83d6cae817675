using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Dicom;
using Dicom.IO.Buffer;
using Dicom.Media;
using Dicom.Imaging;

namespace DataEncapsulator
{
    /// <summary>
    /// Wraps a report document into a DICOM file built from an existing study, and reads it back
    /// out through the private tags of group 0x8001.
    /// </summary>
    public class DataEncapsulator : IDataEncapsulator
    {
        /// <summary>
        /// Runs once before first use, so the private tags are in the shared dictionary before any
        /// dataset reads or writes them.
        /// </summary>
        static DataEncapsulator()
        {
            AppendDictionary();
        }


        /// <summary>
        /// A non-null dicomFileOut switches to append mode, which reuses that dataset; otherwise a
        /// new dataset is cloned from dicomFileIn. Any exception gives false and leaves
        /// dicomFileOut unchanged.
        /// </summary>
        public bool Encapsulate(EncapsulatorData encData)
        {
            bool bResult = false;
            bool bAppend = encData.dicomFileOut != null;

            // Cloning runs before the try block, so a failure here throws to the caller instead of
            // returning false.
            DicomDataset dataset = (!bAppend) ? CloneBasicData(encData.dicomFileIn.Dataset) : encData.dicomFileOut.Dataset;

            try
            {
                if (!bAppend)
                {
                    if(string.IsNullOrEmpty(encData.DocumentGUID))
                    {
                        // A GUID is only generated in create mode; one the caller already set is
                        // kept and written to tag 0x14.
                        encData.DocumentGUID = System.Guid.NewGuid().ToString();
                    }

                    if (encData.dataType.ToUpper() == "EPDF") //we need to have two structures on DICOM object : PDF case
                    {
                        // The PDF goes in EncapsulatedDocument (encapsulatedData2), while the copy
                        // read by Decapsulate goes in private tag 0x12 (encapsulatedData).
                        dataset = CreateEmbeddedPDF(encData.encapsulatedData2, dataset).Dataset; //put embedded PDF in 'EncapsulatedDocument' DICOM Tag
                    }
                    else
                    {
                        // Any non-PDF type gets a generated 512x512 placeholder image; the
                        // document bytes themselves go only in tag 0x12.
                        dataset = CreateEmbeddedBitmap(InventPixelData(encData.dataType.ToUpper()), dataset).Dataset; //have embedded data in an empty image (in the pixel tag)
                    }

                    //the _private_ datatype tag containing the type (BMP, PDF, TIFF etc)
                    dataset.AddOrUpdate(DicomVR.IS, new DicomTag(0x8001, 0x10, "DALTATO PRIVATE"), new[] { 4 });
                    // Decapsulate reads this type string back as dataType.
                    dataset.AddOrUpdate(DicomVR.LT, new DicomTag(0x8001, 0x11, "DALTATO PRIVATE"), new[] { encData.dataType });
                    // Decapsulate reads this back as documentName.
                    dataset.AddOrUpdate(DicomVR.LT, new DicomTag(0x8001, 0x13, "DALTATO PRIVATE"), new[] { encData.documentName });
                    dataset.AddOrUpdate(DicomVR.LT, new DicomTag(0x8001, 0x14, "DALTATO PRIVATE"), new[] { encData.DocumentGUID });

                    dataset.AddOrUpdate(DicomTag.OperatorsName, "DALTATO_REPORTING");
                }

                else //appending only possible for pdf data (for now)
                {
                    if (encData.dataType.ToUpper() == "EPDF")
                    {
                        // Append only replaces the PDF when the existing dataset is already
                        // Encapsulated PDF Storage; any other class keeps its content, but tag
                        // 0x12 below is still overwritten.
                        if (dataset.GetTagValue<DicomUID>(DicomTag.SOPClassUID) == DicomUID.EncapsulatedPDFStorage) //only for PDF case
                        {
                            dataset.AddOrUpdate(DicomTag.EncapsulatedDocument, encData.encapsulatedData2); //the PDF tag1
                        }
                    }
                }

                //the actual _private_ embedded content as a byte array
                dataset.AddOrUpdate(new DicomTag(0x8001, 0x12, "DALTATO PRIVATE"), encData.encapsulatedData); //tag2

                // The output file is set only on success, and a new file wraps the dataset in both
                // modes.
                encData.dicomFileOut = new DicomFile(dataset);
                bResult = true;
            }
            catch (Exception ex)
            {
                bResult = false;
            }

            return bResult;
        }

        /// <summary>
        /// Extract embedded _private_ document from DICOM according to _private_ tag
        /// </summary>
        /// <param name="encData"></param>
        /// <returns></returns>
        public bool Decapsulate(EncapsulatorData encData)
        {
            bool bResult = false;

            // A null input file gives false and leaves encData untouched.
            DicomFile dicomFile = encData.dicomFileIn;
            if(dicomFile == null)
            {
                bResult = false;
            }
            else
            {
                // If any of the three tags is missing the method returns false, but fields read
                // before the failure stay assigned.
                try
                {
                    encData.dataType = dicomFile.Dataset.Get<string>(new DicomTag(0x8001, 0x11, "DALTATO PRIVATE"), 0);

                    encData.encapsulatedData = dicomFile.Dataset.Get<byte[]>(new DicomTag(0x8001, 0x12, "DALTATO PRIVATE"), 0);

                    encData.documentName = dicomFile.Dataset.Get<string>(new DicomTag(0x8001, 0x13, "DALTATO PRIVATE"), 0);

                    bResult = true;
                }
                catch
                {
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Generate basic DICOM metadata to create DICOM file containing embedded contents
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private static DicomDataset CloneBasicData(DicomDataset source)
        {
            // This encoding must match the ISO_IR 100 character set written below, or the patient
            // name is stored under one set and declared as another.
            Encoding enc = DicomEncoding.GetEncoding("ISO 2022 IR 100");
            DicomDataset target = new DicomDataset();

            //copy info from source DICOM
            target.Add(DicomTag.SpecificCharacterSet, "ISO_IR 100");
            // GetTagValue returns null for a missing tag instead of throwing, so missing source
            // values do not stop the clone.
            target.Add(DicomTag.PatientID, source.GetTagValue<string>(DicomTag.PatientID));
            target.Add(new DicomPersonName(DicomTag.PatientName, enc, source.GetTagValue<string>(DicomTag.PatientName)));
            target.Add(DicomTag.PatientBirthDate, source.GetTagValue<string>(DicomTag.PatientBirthDate));
            target.Add(DicomTag.PatientSex, source.GetTagValue<string>(DicomTag.PatientSex));
            target.Add(DicomTag.StudyInstanceUID, source.GetTagValue<string>(DicomTag.StudyInstanceUID));
            // New series and instance UIDs keep the report from clashing with the source images
            // while it stays in the same study.
            target.Add(DicomTag.SeriesInstanceUID, DicomUID.Generate().UID);
            target.Add(DicomTag.SOPInstanceUID, DicomUID.Generate().UID);
            target.Add(DicomTag.TransferSyntaxUID, DicomTransferSyntax.ExplicitVRLittleEndian);
            target.Add(DicomTag.StudyDate, source.GetTagValue<string>(DicomTag.StudyDate));
            target.Add(DicomTag.StudyTime, source.GetTagValue<string>(DicomTag.StudyTime));
            target.Add(DicomTag.SeriesDescription, "Embedded document :" + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString());

            return target;
        }

        /// <summary>
        /// Generate a dummy image containing info about embedded document
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private Bitmap InventPixelData(string dataType)
        {
            Bitmap bmp = new Bitmap(1, 1);
            bmp.SetPixel(0, 0, Color.Black); //512*512 image
            
            // Scaling the 1x1 black pixel gives a 512x512 black background, so the white text
            // shows.
            using (Bitmap dot = bmp)
                bmp = new Bitmap(dot, 512, 512);

            using (Font dumbFont = new Font("Calibri", 30, FontStyle.Bold, GraphicsUnit.Point))
            {
                Rectangle strRect = new Rectangle(0, 0, 512, 512);
                StringFormat strFormat = new StringFormat();
                strFormat.Alignment = StringAlignment.Center;
                strFormat.LineAlignment = StringAlignment.Center;

                using (strFormat)
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.DrawString("Embedded " + dataType + " report. Created on " + System.DateTime.Now.ToShortDateString(), dumbFont, Brushes.White, strRect, strFormat);
                    g.DrawRectangle(Pens.Black, strRect);
                }
            }

            return bmp;
        }

        /// <summary>
        /// Convert an image to a byte array
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        private static byte[] ImageToByte(Image img)
        {
            ImageConverter converter = new ImageConverter();

            return (byte[])converter.ConvertTo(img, typeof(byte[]));
        }
        /// <summary>
        /// Create embedded DICOM from _byte[]_ into provided DICOM dataset, converting it to image as if
        /// it was a bitmap
        /// </summary>
        /// <param name="pixels"></param>
        /// <param name="dataset"></param>
        /// <returns></returns>
        private static DicomFile CreateEmbeddedBitmap(byte[] pixels, DicomDataset dataset)
        {
            // Pixel data must have an even length (2, 4, 6, etc. bytes)
            short[] shortPixels = NativeMethods.Bytes2Shorts(pixels);
            // When odd, a zero short is appended, so Rows and Columns below both equal half the
            // even count.
            if ((shortPixels.Length % 2) != 0)
            {
                Array.Resize(ref shortPixels, shortPixels.Length + 1);
            }
            // The frame uses the raw input bytes, not the padded shorts.
            MemoryByteBuffer buffer = new MemoryByteBuffer(pixels);

            // Just for this example, use Secondary Capture and SC modality
            dataset.Add(DicomTag.SOPClassUID, DicomUID.SecondaryCaptureImageStorage);
            dataset.Add(DicomTag.Modality, "SC");
            dataset.Add(DicomTag.ModalitiesInStudy, "SC");
            dataset.Add(DicomTag.StudyID, "1");
            dataset.Add(DicomTag.SeriesNumber, "1");
            dataset.Add(DicomTag.PhotometricInterpretation, PhotometricInterpretation.Rgb.Value);
            dataset.Add(DicomTag.Rows, (ushort)(shortPixels.Length / 2));
            dataset.Add(DicomTag.Columns, (ushort)(shortPixels.Length / 2));
            dataset.Add(DicomTag.BitsAllocated, (ushort)8);
            dataset.Add(DicomTag.WindowCenter, "127");
            dataset.Add(DicomTag.WindowWidth, "255");
            dataset.Add(DicomTag.InstanceNumber, 1);
            dataset.Add(DicomTag.BodyPartExamined, "N/A");


            // The boolean allows fo-dicom to create a new pixel data element on a dataset that has
            // none.
            DicomPixelData pixelData = DicomPixelData.Create(dataset, true);
            pixelData.BitsStored = 8;
            pixelData.SamplesPerPixel = 3;
            pixelData.HighBit = 7;
            pixelData.PixelRepresentation = PixelRepresentation.Unsigned;
            pixelData.PlanarConfiguration = PlanarConfiguration.Interleaved;
            pixelData.AddFrame(buffer);

            return new DicomFile(dataset);
        }

        /// <summary>
        /// Create embedded DICOM from provided image into provided DICOM dataset
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="dataset"></param>
        /// <returns></returns>
        private static DicomFile CreateEmbeddedBitmap(Bitmap bitmap, DicomDataset dataset)
        {
            // Conversion disposes a bitmap that is not 24bpp RGB, and the bitmap used is disposed
            // once its pixels are copied, so the caller's bitmap is not usable afterwards.
            bitmap = GetValidImage(bitmap);

            int rows, columns;
            var buffer = new MemoryByteBuffer(GetPixelData(bitmap, out rows, out columns));
            bitmap.Dispose();

            dataset.Add(DicomTag.SOPClassUID, DicomUID.RawDataStorage);
            dataset.Add(DicomTag.Modality, "RW");
            dataset.Add(DicomTag.ModalitiesInStudy, "RW");
            dataset.Add(DicomTag.StudyID, "1");
            dataset.Add(DicomTag.SeriesNumber, "1");
            dataset.Add(DicomTag.PhotometricInterpretation, PhotometricInterpretation.Rgb.Value);
            dataset.Add(DicomTag.Rows, (ushort)rows);
            dataset.Add(DicomTag.Columns, (ushort)columns);
            dataset.Add(DicomTag.BitsAllocated, (ushort)8);
            dataset.Add(DicomTag.WindowCenter, "127");
            dataset.Add(DicomTag.WindowWidth, "255");
            dataset.Add(DicomTag.InstanceNumber, 1);
            dataset.Add(DicomTag.BodyPartExamined, ""); //tag is mandatory

            DicomPixelData pixelData = DicomPixelData.Create(dataset, true);
            pixelData.BitsStored = 8;
            pixelData.SamplesPerPixel = 3;
            pixelData.HighBit = 7;
            pixelData.PixelRepresentation = PixelRepresentation.Unsigned;
            pixelData.PlanarConfiguration = PlanarConfiguration.Interleaved;
            pixelData.AddFrame(buffer);

            return new DicomFile(dataset);
        }

        /// <summary>
        /// Create embedded DICOM from _byte[]_ (for PDF) into provided DICOM dataset
        /// </summary>
        /// <param name="pdfContent"></param>
        /// <param name="dataset"></param>
        /// <returns></returns>
        public static DicomFile CreateEmbeddedPDF(byte[] pdfContent, DicomDataset dataset)
        {
            // Pixel data must have an even length (2, 4, 6, etc. bytes)
            if (pdfContent.Length % 2 == 1)
            {
                Array.Resize(ref pdfContent, pdfContent.Length + 1);
            }

            // Just for this example, use Secondary Capture and SC modality
            dataset.Add(DicomTag.Modality, "SC");
            dataset.Add(DicomTag.ModalitiesInStudy, "SC");
            dataset.Add(DicomTag.StudyID, "1");
            dataset.Add(DicomTag.SeriesNumber, "1");

            dataset.Add(DicomTag.SOPClassUID, DicomUID.EncapsulatedPDFStorage);
            dataset.Add(DicomTag.EncapsulatedDocument, pdfContent);

            // Rows and Columns are 0 because this object has no pixel data.
            dataset.Add(DicomTag.Rows, (ushort)0);
            dataset.Add(DicomTag.Columns, (ushort)0);

            return new DicomFile(dataset);
        }

        /// <summary>
        /// Convert a bitmap to a byte[] stream
        /// </summary>
        /// <param name="image"></param>
        /// <param name="rows"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        private static byte[] GetPixelData(Bitmap image, out int rows, out int columns)
        {
            rows = image.Height;
            columns = image.Width;

            // Only when both sizes are odd is one column dropped, e.g. 511x511 gives 511 rows by
            // 510 columns.
            if ((rows % 2 != 0) && (columns % 2 != 0))
                columns = columns - 1;

            Rectangle imgRect = new Rectangle(0, 0, columns, rows);

            // Locking as Format24bppRgb gives 3 bytes per pixel, stored as blue, green, red.
            BitmapData bmpData = image.LockBits(imgRect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

            try
            {
                IntPtr ptr = bmpData.Scan0;

                int effectiveColumns = columns * 3;

                byte[] rgbValues = new byte[rows * effectiveColumns];
                for (int i = 0; i < rows; i++)
                {
                    // Rows are copied one by one because Stride may hold padding past columns*3,
                    // and this leaves it out of the packed array.
                    Marshal.Copy(new IntPtr(ptr.ToInt64() + i * bmpData.Stride), rgbValues, i * effectiveColumns, effectiveColumns);
                }
                // GDI+ stores each pixel as BGR, but the dataset declares RGB.
                SwapRedBlue(rgbValues);

                return rgbValues;
            }
            finally
            {
                image.UnlockBits(bmpData);
            }
        }

        /// <summary>
        /// In the DICOM dataset, bitmap should hold a 24-bit RGB format.
        /// Make eventual conversion here!
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private static Bitmap GetValidImage(Bitmap bitmap)
        {
            if (bitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                using (Bitmap original = bitmap)
                {
                    bitmap = new Bitmap(original.Width, original.Height, PixelFormat.Format24bppRgb);
                    using (Graphics gra = Graphics.FromImage(bitmap))
                        gra.DrawImage(original, 0, 0, original.Width, original.Height);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Swap colors for Blue and Red info layers (we can only carry RGB or 8bit, for embedded images)
        /// </summary>
        /// <param name="pixels"></param>
        private static void SwapRedBlue(byte[] pixels)
        {
            // The step of 3 assumes a length that is a multiple of 3, which GetPixelData always
            // gives.
            for (int i = 0; i < pixels.Length; i += 3)
            {
                byte tmp = pixels[i];
                pixels[i] = pixels[i + 2];
                pixels[i + 2] = tmp;
            }
        }

        /// <summary>
        /// Make sure our _private_ tags (0x8001,0x0010) and (0x8001,0x0012) are known to us 
        /// (tells the system its even possible)
        /// </summary>
        private static void AppendDictionary()
        {
            // Only elements 0x10 and 0x12 are registered; 0x11, 0x13 and 0x14 are written with
            // explicit VRs.
            DicomDictionary.Default.Add(new DicomDictionaryEntry(new DicomTag(0x8001, 0x10), "DALTATO PRIVATE", "DALTATO", new DicomVM(1, 1, 1), false, DicomVR.US));
            DicomDictionary.Default.Add(new DicomDictionaryEntry(new DicomTag(0x8001, 0x12), "DALTATO PRIVATE", "DALTATO", new DicomVM(1, 1, 1), false, DicomVR.UN));
        }
    }
}
