using System.Security;

namespace DataEncapsulator
{
    /// <summary>
    /// No members; Bytes2Shorts is called on this class.
    /// </summary>
    class NativeMethods
    {
    }
}
