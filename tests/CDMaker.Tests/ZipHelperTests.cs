/*
 * Checks ZipHelper by reading its archives back with DotNetZip (Ionic.Zip), looking at the entry
 * names and count, whether each entry is encrypted, and whether only the given password extracts
 * it. Each test builds its input in fresh temporary folders from NewDir. The folder tests cover
 * recursive and flat zipping, a null password, and a save that fails while a file is locked. The
 * last test checks Recorder's display text.
 */
using System.IO;
using System.Linq;
using CDMaker;
using Ionic.Zip;
using Xunit;

namespace CDMaker.Tests
{
    public class ZipHelperTests
    {
        static string NewDir()
        {
            // GetRandomFileName gives a new name on each call, so the tests never share a folder.
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void AddFileToZip_EntryNeedsThePassword()
        {
            var dir = NewDir();
            var file = Path.Combine(dir, "report.txt");
            File.WriteAllText(file, "secret report");
            var zipName = Path.Combine(dir, "out.zip");

            Assert.True(ZipHelper.AddFileToZip(file, "pw123", zipName));

            using (var zip = ZipFile.Read(zipName))
            {
                var entry = zip.Entries.Single();
                Assert.NotEqual(EncryptionAlgorithm.None, entry.Encryption);
                // Extracting without a password must fail, which shows the entry is really
                // encrypted and not only flagged.
                Assert.Throws<BadPasswordException>(() => entry.Extract(new MemoryStream()));
                var ms = new MemoryStream();
                entry.ExtractWithPassword(ms, "pw123");
                Assert.Equal("secret report", System.Text.Encoding.UTF8.GetString(ms.ToArray()));
            }
        }

        [Fact]
        public void AddFolderToZip_KeepsTheTree_EntriesNeedThePassword_FlatWithoutRecursive()
        {
            var dir = NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
            File.WriteAllText(Path.Combine(dir, "top.txt"), "1");
            File.WriteAllText(Path.Combine(dir, "a", "b", "deep.txt"), "2");
            // The archive goes into a second folder so that it is not inside the tree being
            // zipped, which keeps the expected entry count at two.
            var zipName = Path.Combine(NewDir(), "tree.zip");

            Assert.True(ZipHelper.AddFolderToZip(dir, "pw123", true, zipName));
            using (var zip = ZipFile.Read(zipName))
            {
                // Separators are turned into '/' so the path checks below hold whichever separator
                // the archive stores.
                var names = zip.EntryFileNames.Select(n => n.Replace('\\', '/')).ToList();
                Assert.Equal(2, names.Count);
                // Entries keep the source folder's full path without its leading '/', so each name
                // ends with that path plus the file's place in the tree.
                Assert.Contains(names, n => n.EndsWith(dir.TrimStart('/') + "/top.txt"));
                Assert.Contains(names, n => n.EndsWith(dir.TrimStart('/') + "/a/b/deep.txt"));
                Assert.All(zip.Entries, e => Assert.NotEqual(EncryptionAlgorithm.None, e.Encryption));
                var entry = zip.Entries.First(e => e.FileName.EndsWith("top.txt"));
                Assert.Throws<BadPasswordException>(() => entry.Extract(new MemoryStream()));
                var ms = new MemoryStream();
                entry.ExtractWithPassword(ms, "pw123");
                Assert.Equal("1", System.Text.Encoding.UTF8.GetString(ms.ToArray()));
            }

            // not recursive: only the folder's own files; no password (null): stored plainly
            var flatName = Path.Combine(NewDir(), "flat.zip");
            Assert.True(ZipHelper.AddFolderToZip(dir, null, false, flatName));
            using (var zip = ZipFile.Read(flatName))
            {
                var entry = zip.Entries.Single();
                Assert.EndsWith("top.txt", entry.FileName);
                Assert.Equal(EncryptionAlgorithm.None, entry.Encryption);
            }
        }

        [Fact]
        public void AddFolderToZip_ASaveErrorGivesFalse_ForThatCallOnly()
        {
            var dir = NewDir();
            File.WriteAllText(Path.Combine(dir, "top.txt"), "1");

            // a file that can't be read while saving (held open here with an exclusive lock) is a save error
            using (File.Open(Path.Combine(dir, "top.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.False(ZipHelper.AddFolderToZip(dir, null, true, Path.Combine(NewDir(), "bad.zip")));

            // the next call, with the file free again, succeeds
            Assert.True(ZipHelper.AddFolderToZip(dir, null, true, Path.Combine(NewDir(), "good.zip")));
        }

        [Fact]
        public void Recorder_ShowsProductAndVendor()
        {
            var rec = new Recorder { Product = "DVD-RW GH24", Vendor = "HL-DT-ST" };
            // The product comes first and the vendor follows in parentheses.
            Assert.Equal("DVD-RW GH24 (HL-DT-ST)", rec.ToString());
        }
    }
}
