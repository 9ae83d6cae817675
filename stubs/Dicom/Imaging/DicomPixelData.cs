// Stand-in for fo-dicom's pixel data access (DICOM PS3.3 C.7.6.3): the image pixel attributes of a dataset and its
// native (uncompressed) frames.
using System;
using System.Linq;
using Dicom.IO.Buffer;

namespace Dicom.Imaging
{
    public enum PixelRepresentation : ushort { Unsigned = 0, Signed = 1 }

    public enum PlanarConfiguration : ushort { Interleaved = 0, Planar = 1 }

    public sealed class PhotometricInterpretation
    {
        public static readonly PhotometricInterpretation Rgb = new PhotometricInterpretation("RGB");

        private PhotometricInterpretation(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    /// <summary>
    /// One class serves every layout and reads the dataset afresh on each property access;
    /// fo-dicom's DicomPixelData is abstract, and its Create returns a subclass chosen by whether
    /// the pixel data is native or encapsulated.
    /// </summary>
    public class DicomPixelData
    {
        private DicomPixelData(DicomDataset dataset)
        {
            Dataset = dataset;
        }

        public DicomDataset Dataset { get; }

        /// <summary>With newPixelData, the dataset gets an empty Pixel Data element (OW above 8 bits allocated, else OB)
        /// for AddFrame to fill.</summary>
        public static DicomPixelData Create(DicomDataset dataset, bool newPixelData = false)
        {
            var pixelData = new DicomPixelData(dataset);
            if (newPixelData)
            {
                dataset.AddOrUpdate(pixelData.BitsAllocated > 8 ? DicomVR.OW : DicomVR.OB, DicomTag.PixelData, new byte[0]);
                dataset.AddOrUpdate(DicomTag.NumberOfFrames, 0);
            }
            return pixelData;
        }

        public int Width { get { return Dataset.GetSingleValueOrDefault(DicomTag.Columns, (ushort)0); } }
        public int Height { get { return Dataset.GetSingleValueOrDefault(DicomTag.Rows, (ushort)0); } }
        public int NumberOfFrames { get { return Dataset.GetSingleValueOrDefault(DicomTag.NumberOfFrames, 1); } }
        public ushort BitsAllocated { get { return Dataset.GetSingleValueOrDefault(DicomTag.BitsAllocated, (ushort)8); } }

        public ushort BitsStored
        {
            get { return Dataset.GetSingleValueOrDefault(DicomTag.BitsStored, BitsAllocated); }
            set { Dataset.AddOrUpdate(DicomTag.BitsStored, value); }
        }

        public ushort HighBit
        {
            get { return Dataset.GetSingleValueOrDefault(DicomTag.HighBit, (ushort)(BitsStored - 1)); }
            set { Dataset.AddOrUpdate(DicomTag.HighBit, value); }
        }

        public ushort SamplesPerPixel
        {
            get { return Dataset.GetSingleValueOrDefault(DicomTag.SamplesPerPixel, (ushort)1); }
            set { Dataset.AddOrUpdate(DicomTag.SamplesPerPixel, value); }
        }

        public PixelRepresentation PixelRepresentation
        {
            get { return (PixelRepresentation)Dataset.GetSingleValueOrDefault(DicomTag.PixelRepresentation, (ushort)0); }
            set { Dataset.AddOrUpdate(DicomTag.PixelRepresentation, (ushort)value); }
        }

        public PlanarConfiguration PlanarConfiguration
        {
            get { return (PlanarConfiguration)Dataset.GetSingleValueOrDefault(DicomTag.PlanarConfiguration, (ushort)0); }
            set { Dataset.AddOrUpdate(DicomTag.PlanarConfiguration, (ushort)value); }
        }

        internal int FrameSize { get { return Width * Height * SamplesPerPixel * ((BitsAllocated + 7) / 8); } }

        /// <summary>Appends a frame to Pixel Data and counts it in Number of Frames.</summary>
        public void AddFrame(IByteBuffer data)
        {
            byte[] current = Dataset.Get<byte[]>(DicomTag.PixelData, 0);
            DicomVR vr = Dataset.First(i => i.Tag == DicomTag.PixelData).ValueRepresentation;
            Dataset.AddOrUpdate(vr, DicomTag.PixelData, current.Concat(data.Data).ToArray());
            Dataset.AddOrUpdate(DicomTag.NumberOfFrames, NumberOfFrames + 1);
        }

        internal byte[] GetFrame(int frame)
        {
            var element = Dataset.FirstOrDefault(i => i.Tag == DicomTag.PixelData) as DicomElement;
            // Only native pixel data can be read here; encapsulated frames, which fo-dicom returns
            // from their fragments, throw instead.
            if (element == null || element.Fragments) throw new DicomDataException("No native pixel data");
            if ((frame + 1) * FrameSize > element.Bytes.Length) throw new DicomDataException("Frame " + frame + " is missing");
            var bytes = new byte[FrameSize];
            Buffer.BlockCopy(element.Bytes, frame * FrameSize, bytes, 0, FrameSize);
            return bytes;
        }
    }
}
