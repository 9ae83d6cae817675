using Ionic.Zip;
using System.IO;

namespace CDMaker
{
    public class ZipHelper
    {
        /// <summary>
        /// Static flag shared by both methods; only zf_ZipError changes it, by setting it false.
        /// </summary>
        static private bool noerror = true;

        public static bool AddFileToZip(string pathToFile, string passWord, string zipFileName)
        {
            /* add a file */
            var zip = new ZipFile(zipFileName);
            zip.ZipError += zf_ZipError;
            zip.Password = passWord;
            zip.AddFile(pathToFile);
            zip.Save();
            zip.ZipError -= zf_ZipError;
            return noerror;
        }

        public static bool AddFolderToZip(string pathName, string passWrod, bool recursive, string zipFileName)
        {
            /* add a folder */
            var zip = new ZipFile(zipFileName);
            zip.ZipError += zf_ZipError;
            zip.AddProgress += zf_AddProgress;
            // The search always walks every subfolder below pathName.
            string[] filenames = Directory.GetFiles(pathName, "*.*", SearchOption.AllDirectories);
            // Each file keeps its folder path inside the archive, placed under the archive root.
            zip.AddFiles(filenames, true, "\\");
            zip.Save();
            zip.ZipError -= zf_ZipError;
            return noerror;
        }

        private static void zf_AddProgress(object sender, AddProgressEventArgs e)
        {
        }

        static void zf_ZipError(object sender, ZipErrorEventArgs e)
        {
            // Any error raised while saving makes both methods return false.
            noerror = false;
            e.CurrentEntry.ZipErrorAction = ZipErrorAction.Skip;
        }
    }
}
