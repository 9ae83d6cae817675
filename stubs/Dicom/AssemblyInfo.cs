// Stand-in for fo-dicom (no registry serves it): assembly attributes. The network parts of the stand-in live in other
// assemblies and call the dataset codec; the encapsulator tests write Part 10 files with it.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Dicom.Legacy")]
[assembly: InternalsVisibleTo("DicomArchive")]
[assembly: InternalsVisibleTo("DataEncapsulator.Tests")]
