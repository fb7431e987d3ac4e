/*
 * Counts the lines of a text file by reading it to the end; an empty file gives 0, and a last line
 * without a line break still counts.
 */
using System.IO;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    public static class FileHelper
    {
        public static uint GetCountLines(string path)
        {
            uint count = 0;
            using (StreamReader reader = new StreamReader(path))
            {
                while (!reader.EndOfStream)
                {
                    reader.ReadLine();
                    count++;
                }
            }
            return count;
        }
    }
}
