// Stand-in for fo-dicom's DicomImage: renders a native frame (8/16-bit monochrome, 8-bit RGB) to a Bitmap.
using System.Drawing;
using Dicom.Imaging.Render;

namespace Dicom.Imaging
{
    public interface IImage
    {
        Bitmap AsClonedBitmap();
    }

    public class DicomImage
    {
        private readonly DicomPixelData pixelData;

        public DicomImage(DicomDataset dataset)
        {
            pixelData = DicomPixelData.Create(dataset);
        }

        public int Width { get { return pixelData.Width; } }
        public int Height { get { return pixelData.Height; } }
        /// <summary>The rendered size is Width and Height times Scale.</summary>
        public double Scale { get; set; } = 1.0;

        public IImage RenderImage(int frame = 0)
        {
            return PixelRenderer.Render(pixelData, frame, Scale);
        }
    }
}
