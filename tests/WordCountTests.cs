/*
 * Checks that WordCount treats spaces, tabs and line breaks alike and gives zero for empty or
 * all-whitespace text.
 */
using Xunit;


namespace Writespace.Dialogs.Tests
{
    public class WordCountTests
    {
        [Theory]
        [InlineData("One  two\tthree\r\n\r\nfour\n  five", 5)]
        [InlineData("", 0)]
        [InlineData(" \t\r\n ", 0)]
        public void WordCount_CountsRunsBetweenAnyWhitespace(string text, int expected)
        {
            Assert.Equal(expected, text.WordCount());
        }
    }
}
