/*
 * Tests that FileComparer.CompareFiles returns true for files with identical bytes, even when one
 * is open elsewhere for reading, and false for a changed byte, a shorter file or a path that does
 * not exist.
 */
using System.IO;
using Xunit;

namespace Launcher.Tests
{
    public class FileComparerTests
    {
        private static string Write(params byte[] bytes)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void SameBytesAreEqual()
        {
            Assert.True(FileComparer.CompareFiles(Write(1, 2, 3), Write(1, 2, 3)));

            // A game file that only allows reading, here one open elsewhere for reading only.
            string file = Write(1, 2, 3);
            // FileShare.Read lets others only read, so this passes only if the comparison opens
            // the file without asking for write access.
            using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Assert.True(FileComparer.CompareFiles(Write(1, 2, 3), file));
            }
        }

        [Fact]
        public void ChangedByteOtherLengthOrMissingFileDiffer()
        {
            string file = Write(1, 2, 3);

            Assert.False(FileComparer.CompareFiles(file, Write(1, 9, 3)));
            Assert.False(FileComparer.CompareFiles(file, Write(1, 2)));
            Assert.False(FileComparer.CompareFiles(file, file + ".missing"));
        }
    }
}
