using Ionic.Zip;
using System.IO;

namespace CDMaker
{
    public class ZipHelper
    {
        /// <summary>
        /// Static flag shared by both methods; each call sets it true, and zf_ZipError sets it false.
        /// </summary>
        static private bool noerror = true;

        public static bool AddFileToZip(string pathToFile, string passWord, string zipFileName)
        {
            /* add a file */
            noerror = true;
            using (var zip = new ZipFile(zipFileName))
            {
                zip.ZipError += zf_ZipError;
                zip.Password = passWord;
                zip.AddFile(pathToFile);
                zip.Save();
                zip.ZipError -= zf_ZipError;
            }
            return noerror;
        }

        public static bool AddFolderToZip(string pathName, string passWord, bool recursive, string zipFileName)
        {
            /* add a folder */
            noerror = true;
            using (var zip = new ZipFile(zipFileName))
            {
                zip.ZipError += zf_ZipError;
                zip.AddProgress += zf_AddProgress;
                zip.Password = passWord;
                // The search walks every subfolder below pathName only when recursive is set.
                string[] filenames = Directory.GetFiles(pathName, "*.*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
                // Each file keeps its folder path inside the archive, placed under the archive root.
                zip.AddFiles(filenames, true, "\\");
                zip.Save();
                zip.ZipError -= zf_ZipError;
            }
            return noerror;
        }

        private static void zf_AddProgress(object sender, AddProgressEventArgs e)
        {
        }

        static void zf_ZipError(object sender, ZipErrorEventArgs e)
        {
            // Any error raised while saving makes the running call return false.
            noerror = false;
            e.CurrentEntry.ZipErrorAction = ZipErrorAction.Skip;
        }
    }
}
