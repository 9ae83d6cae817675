/*
 * Serializable record pairing a string ID and Name with two double values, WL and WW.
 */
using System;

namespace LocalDatabase.ModelPOCO
{
    [Serializable]
    public class CustomWindowLevel
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public double WL { get; set; }
        public double WW { get; set; }
    }
}
