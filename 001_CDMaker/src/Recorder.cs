/*
 * Holds one disc recorder's names, drive letter and ID alongside its IMAPI2 recorder interface.
 */
using System;
using IMAPI2;

namespace CDMaker
{
    public class Recorder
    {
        public string Product;
        public string Vendor;
        public string DriveLetter;
        public string UniqueRecorderID;
        public IMAPI2.Interop.IDiscRecorder2 DiscRecorder;

        public override string ToString()
        {
            // {1} takes Product and {0} takes Vendor, so Product "P" with Vendor "V" gives "P
            // (V)".
            return String.Format("{1} ({0})", Vendor, Product);
        }
    }
}
