// Stand-in for the remote DICOM archive that the X-ray journal (008) queries: the image-level
// matching. Empty keys match everything; dates (DA) match a single date or a range with either
// end open; other keys match their value with * and ? wildcards (case-insensitive). The private
// key (0009,0020) orders the answer: "0" by patient name, "1" by study date and time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Dicom;

namespace DicomArchive
{
    internal static class ArchiveQuery
    {
        private static readonly DicomTag SortKey = new DicomTag(0x0009, 0x0020);

        /// <summary>Every DICOM file under the folder whose data set matches the query's keys.</summary>
        public static IEnumerable<DicomDataset> Run(DicomDataset query, string folder)
        {
            var keys = query.Where(item => item.Tag.Group != 0x0009 && item.Tag.Group > 0x0002
                    && item.Tag != DicomTag.QueryRetrieveLevel && item.Tag != DicomTag.SpecificCharacterSet
                    && item.ValueRepresentation != DicomVR.SQ)
                .Select(item => (item.Tag, item.ValueRepresentation, Pattern: Value(query, item.Tag)))
                .Where(key => key.Pattern != "" && key.Pattern.Trim('*') != "")
                .ToList();
            var matches = new List<DicomDataset>();
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                DicomDataset dataset;
                try { dataset = DicomFile.Open(file).Dataset; }
                catch (Exception) { continue; }                         // not a DICOM file
                if (keys.All(key => key.ValueRepresentation == DicomVR.DA
                        ? MatchDate(key.Pattern, Value(dataset, key.Tag))
                        : MatchWildcard(key.Pattern, Value(dataset, key.Tag))))
                    matches.Add(dataset);
            }
            var sort = Value(query, SortKey);
            if (sort == "0") return matches.OrderBy(d => Value(d, DicomTag.PatientName), StringComparer.Ordinal);
            if (sort == "1") return matches.OrderBy(d => Value(d, DicomTag.StudyDate) + Value(d, DicomTag.StudyTime), StringComparer.Ordinal);
            return matches;
        }

        private static string Value(DicomDataset dataset, DicomTag tag) =>
            dataset.GetSingleValueOrDefault(tag, "").Trim();

        /// <summary>"20240101", "20240101-20240131", "20240101-", "-20240131".</summary>
        private static bool MatchDate(string pattern, string value)
        {
            var range = pattern.Split('-');
            if (range.Length == 2 && range[0] == "" && range[1] == "") return true;
            if (value == "") return false;
            if (range.Length == 1) return value == pattern;
            return (range[0] == "" || string.CompareOrdinal(value, range[0]) >= 0)
                && (range[1] == "" || string.CompareOrdinal(value, range[1]) <= 0);
        }

        private static bool MatchWildcard(string pattern, string value) =>
            Regex.IsMatch(value, "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
    }
}
