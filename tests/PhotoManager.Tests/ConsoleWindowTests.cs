/*
 * Checks that an open frmConsole shows each Console write in its txtOutput box and that writing
 * after it is disposed still works; the original Console.Out is put back in finally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Branevik.PhotoManager.Tests
{
    public class ConsoleWindowTests
    {
        [Fact]
        public void TheConsoleWindowShowsEveryWriteUntilItIsClosed()
        {
            TextWriter standard = Console.Out;
            try
            {
                using (frmConsole console = new frmConsole())
                {
                    Console.Write('a');
                    Console.WriteLine();
                    Console.WriteLine("b");
                    // A char, an empty line and a string line arrive in order: "a", newline, "b",
                    // newline.
                    Assert.Equal("a" + Environment.NewLine + "b" + Environment.NewLine, TestHost.Field<TextBox>(console, "txtOutput").Text);
                }
                Console.WriteLine("closed");
            }
            finally
            {
                Console.SetOut(standard);
            }
        }
    }
}
