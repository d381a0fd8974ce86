/*
 * Builds a throwaway folder holding .sft files at three depths plus one .txt file, and checks that
 * FindFiles returns each .sft path once and nothing else.
 */
using System;
using System.IO;
using Xunit;

namespace Talrelor.DALLENOR.Tests
{
    public class FileFindTests
    {
        [Fact]
        public void FindFiles_FindsTopAndSubfolderFilesOnce()
        {
            string folder = Path.Combine(Path.GetTempPath(), "FileFindTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sub", "deeper"));
            string top = Path.Combine(folder, "top.sft");
            string sub = Path.Combine(folder, "sub", "sub.sft");
            string deeper = Path.Combine(folder, "sub", "deeper", "deeper.sft");
            foreach (string file in new[] { top, sub, deeper, Path.Combine(folder, "other.txt") })
                File.WriteAllText(file, "");
            try
            {
                // A three-slot array makes CopyTo throw if more than three paths come back;
                // sorting both sides makes the comparison independent of search order.
                string[] found = new string[3];
                new FileFind().FindFiles(folder, "*.sft").CopyTo(found, 0);
                Array.Sort(found);
                string[] expected = { deeper, sub, top };
                Array.Sort(expected);
                Assert.Equal(expected, found);
                Assert.Equal(3, new FileFind().FindFiles(folder, "*.sft").Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
