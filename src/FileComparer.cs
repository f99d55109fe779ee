/*
 * Decides whether two files hold identical bytes. The same path string counts as equal, either
 * file failing to open counts as different, and unequal lengths count as different. Otherwise both
 * files are read one byte at a time in step until a mismatch or the end.
 */
using System;
using System.IO;

namespace Launcher
{
    public static class FileComparer
    {
        public static bool CompareFiles(string file1, string file2)
        {
            int file1byte = 0;
            int file2byte = 0;
            FileStream fs1 = null, fs2 = null;

            if (file1 == file2)
            {
                return true;
            }

            try
            {
                fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read);
                fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                if (fs1 != null)
                    fs1.Close();

                if (fs2 != null)
                    fs2.Close();

                return false;
            }

            if (fs1.Length != fs2.Length)
            {
                fs1.Close();
                fs2.Close();
                return false;
            }
            do
            {
                file1byte = fs1.ReadByte();
                file2byte = fs2.ReadByte();
            }
            while ((file1byte == file2byte) &&
                    (file1byte != -1));

            fs1.Close();
            fs2.Close();

            // ReadByte returns -1 at end of file, so the difference is zero only when the loop
            // reached the end without a mismatch.
            return ((file1byte - file2byte) == 0);
        }
    }
}
