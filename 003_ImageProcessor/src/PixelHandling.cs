namespace ImageProcessor
{
    /// <summary>
    /// Explicit values fix each member's number, so reordering members won't change stored values.
    /// </summary>
    public enum PixelHandling
    {
        SetToZero = 0,
        AbsoluteValue = 1,
        Offset = 2, //add offset amount to pixels
        Scale = 3, //multiply pixel by scale factor
        None = 4
    }
}
