using System.IO;
using System.Linq;
using System.Reflection;
using CDMaker;
using Ionic.Zip;
using Xunit;

namespace CDMaker.Tests
{
    public class ZipHelperTests
    {
        static string NewDir()
        {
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
                Assert.Throws<BadPasswordException>(() => entry.Extract(new MemoryStream()));
                var ms = new MemoryStream();
                entry.ExtractWithPassword(ms, "pw123");
                Assert.Equal("secret report", System.Text.Encoding.UTF8.GetString(ms.ToArray()));
            }
        }

        [Fact]
        public void AddFolderToZip_KeepsTheTree_AndASaveErrorGivesFalse()
        {
            var dir = NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "a", "b"));
            File.WriteAllText(Path.Combine(dir, "top.txt"), "1");
            File.WriteAllText(Path.Combine(dir, "a", "b", "deep.txt"), "2");
            var zipName = Path.Combine(NewDir(), "tree.zip");

            Assert.True(ZipHelper.AddFolderToZip(dir, "unused", true, zipName));
            using (var zip = ZipFile.Read(zipName))
            {
                var names = zip.EntryFileNames.Select(n => n.Replace('\\', '/')).ToList();
                Assert.Equal(2, names.Count);
                Assert.Contains(names, n => n.EndsWith(dir.TrimStart('/') + "/top.txt"));
                Assert.Contains(names, n => n.EndsWith(dir.TrimStart('/') + "/a/b/deep.txt"));
            }

            // a file that can't be read while saving (held open here with an exclusive lock) is a save error
            var flag = typeof(ZipHelper).GetField("noerror", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                using (File.Open(Path.Combine(dir, "top.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    Assert.False(ZipHelper.AddFolderToZip(dir, "unused", true, Path.Combine(NewDir(), "bad.zip")));
            }
            finally
            {
                flag.SetValue(null, true);
            }
        }

        [Fact]
        public void Recorder_ShowsProductAndVendor()
        {
            var rec = new Recorder { Product = "DVD-RW GH24", Vendor = "HL-DT-ST" };
            Assert.Equal("DVD-RW GH24 (HL-DT-ST)", rec.ToString());
        }
    }
}
