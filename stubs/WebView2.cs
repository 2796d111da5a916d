// Stand-in for the WebView2 control (Microsoft.Web.WebView2), whose Edge runtime exists only on Windows:
// the control paints the address it would show, and PrintToPdfAsync renders Source with Debian's chromium.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        /// <summary>
        /// Setting Source here only stores it, whereas the real control starts navigating to the
        /// new address.
        /// </summary>
        public Uri Source { get; set; }

        public CoreWebView2 CoreWebView2 { get; private set; }

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment)
        {
            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                throw new InvalidOperationException("WebView2 needs an STA thread.");
            }
            CoreWebView2 = new CoreWebView2(this, environment ?? new CoreWebView2Environment());
            // Raised at once with no page loaded, unlike the real control, which raises
            // NavigationCompleted only after a navigation has finished.
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
            return Task.CompletedTask;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Convert.ToString(Source), Font, ClientRectangle, ForeColor);
        }
    }
}

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment
    {
        public CoreWebView2PrintSettings CreatePrintSettings()
        {
            return new CoreWebView2PrintSettings();
        }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
    }

    // chromium's --print-to-pdf takes no page size: PageWidth is kept, not applied.
    public class CoreWebView2PrintSettings
    {
        public double PageWidth { get; set; }
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 view;

        internal CoreWebView2(WinForms.WebView2 view, CoreWebView2Environment environment)
        {
            this.view = view;
            Environment = environment;
        }

        public CoreWebView2Environment Environment { get; }

        public Task<bool> PrintToPdfAsync(string resultFilePath, CoreWebView2PrintSettings printSettings)
        {
            return Task.Run(() =>
            {
                string profile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                var start = new ProcessStartInfo("chromium", "--headless --no-sandbox --disable-gpu --no-first-run --disable-background-networking"
                    + $" --disable-component-update --disable-sync --user-data-dir=\"{profile}\" --print-to-pdf=\"{resultFilePath}\" \"{view.Source}\"")
                    { UseShellExecute = false };
                using (Process chromium = Process.Start(start))
                {
                    chromium.WaitForExit();
                    Directory.Delete(profile, true);
                    return chromium.ExitCode == 0;
                }
            });
        }
    }
}
