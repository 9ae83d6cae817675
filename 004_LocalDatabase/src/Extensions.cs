/*
 * Adds a DicomDataset read that returns a tag's first value, or the type's default when reading
 * throws.
 */
using Dicom;

namespace LocalDatabase {
    public static class Extensions {

        public static T GetTagValue<T>(this DicomDataset dataset, DicomTag tag) {
            try {
                return dataset.Get<T>(tag, 0);
            }
            catch {
                return default(T);
            }
        }

    }
}
