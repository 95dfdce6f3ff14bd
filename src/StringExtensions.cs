using System;


namespace Writespace.Dialogs
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Counts the runs of non-whitespace characters, whatever whitespace stands between them.
        /// </summary>
        public static int WordCount(this string text)
        {
            return text.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries).Length;
        }
    }
}
