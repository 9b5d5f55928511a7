/*
 * Unpacks a zip archive into a target folder, streaming each entry to disk through a 2048-byte
 * buffer. UnZip reads the entries in archive order and passes each one to IsWithinTarget before it
 * creates any directory or file. The path of every entry is built by plain string concatenation of
 * filepath and the entry name, so filepath must end with a directory separator. For example,
 * "C:\app" plus "bin/a.dll" gives "C:\appbin/a.dll". On any exception UnZip logs the message,
 * closes whatever streams are open and returns false.
 */
using System;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

using System.IO;
using System.Windows.Forms;

namespace Lanmefen.CheckUpdate
{
    public class ZipClass
    {
        public static bool UnZip(string zippathname, string filepath)
        {
            FileStream FileStreams = File.OpenRead(zippathname);
            ZipInputStream ZipInputStreams = new ZipInputStream(FileStreams);
            FileStream _FileStream = null;

            try
            {
                ZipEntry _ZipEntry;
                string directoryName = string.Empty;
                string fileName = string.Empty;

                while ((_ZipEntry = ZipInputStreams.GetNextEntry()) != null)
                {
                    // A rejected entry throws into the catch block, which returns false. Entries
                    // already written before it stay on disk, so a failed update can leave a
                    // partly extracted folder.
                    if (!IsWithinTarget(filepath, _ZipEntry.Name))
                        throw new IOException("La entrada " + _ZipEntry.Name + " queda fuera de la carpeta de destino");

                    directoryName = Path.GetDirectoryName(_ZipEntry.Name);
                    fileName = Path.GetFileName(_ZipEntry.Name);

                    // For an entry at the archive root, directoryName is empty, and this call just
                    // ensures that filepath itself exists.
                    Directory.CreateDirectory(filepath + directoryName);

                    // Directory entries, whose names end in a slash, have an empty file name. They
                    // only get their folder created above; no file is written for them.
                    if (fileName != String.Empty)
                    {
                        _FileStream = File.Create(filepath + _ZipEntry.Name);
                        int intLoop;
                        byte[] buffer = new byte[2048];

                        while ((intLoop = ZipInputStreams.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            _FileStream.Write(buffer, 0, intLoop);
                        }

                        _FileStream.Close();
                    }
                }

                ZipInputStreams.Close();
                FileStreams.Close();

                return true;
            }
            catch (Exception ex)
            {
                LogServer.Log("Exception in Lanmefen.CheckUpdate.ZipClass:UnZip " + ex.Message, true);
                if (_FileStream != null)
                    _FileStream.Close();
                ZipInputStreams.Close();
                FileStreams.Close();
                return false;
            }
        }

        private static bool IsWithinTarget(string filepath, string entryName)
        {
            if (Path.IsPathRooted(entryName))
                return false;

            // A segment made only of dots, such as ".." or "...", is rejected. A segment like
            // "a..b" passes, because trimming dots from its ends leaves text behind.
            foreach (string part in entryName.Split('/', '\\'))
                if (part.Contains("..") && part.Trim().Trim('.').Length == 0)
                    return false;

            // An empty or null filepath is taken as the current directory, matching how the
            // concatenation below resolves relative names.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(filepath) ? "." : filepath);
            string target = Path.GetFullPath(filepath + entryName);
            // The comparison ignores case, as Windows paths do.
            return target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
