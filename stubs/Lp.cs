// Part of the printer stand-ins (PdfiumPrinter, XML2ESCPOS): hands a job to the system's print spooler, CUPS's lp.
using System;
using System.Diagnostics;

namespace Stubs
{
    internal static class Lp
    {
        // Runs lp with these arguments and the data on its standard input; throws with lp's message when it fails.
        internal static void Run(string arguments, byte[] data)
        {
            var start = new ProcessStartInfo("lp", arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process lp = Process.Start(start))
            {
                lp.StandardInput.BaseStream.Write(data, 0, data.Length);
                lp.StandardInput.Close();
                string error = lp.StandardError.ReadToEnd();
                lp.WaitForExit();
                if (lp.ExitCode != 0)
                {
                    throw new InvalidOperationException(error);
                }
            }
        }
    }
}
