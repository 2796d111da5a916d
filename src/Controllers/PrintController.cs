/*
 * Receives print jobs over HTTP and sends each to a printer named in the application settings.
 * Ticket jobs download a PDF once into a folder, keyed by ticket id, and print it. HTML receipts
 * are rendered off-screen in WebView2 on the main form's thread, saved as PDF and then printed.
 * XML jobs go to an ESC/POS template engine. Client input is prepared by a partial URL unescaper
 * and a file-name check. An HttpClient extension streams downloads into new files and deletes
 * partial ones on failure.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using PdfiumPrinter;
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using norvoTec.Properties;
using zenneVia_Models;
using XML2ESCPOS;

namespace norvoTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class PrintController : ControllerBase
    {
        /// <summary>
        /// Drucken von aktuellem Ticket
        /// </summary>
        [HttpPost("printticket")]
        public async Task<ActionResult> SetPrintTicketAsync([FromBody] Ticket[] ticket)
        {
            string ticketprinter = Settings.Default.ticketPrinter;

            PdfPrinter printer = new PdfiumPrinter.PdfPrinter(ticketprinter);
            // Only the first array element is printed. A null or empty array yields null, and the
            // request falls through to 400.
            Ticket firstTicket = ticket?.FirstOrDefault();

            // The ticket id becomes part of a file path, so an id containing a path separator or
            // any other character invalid in file names is rejected.
            if (firstTicket != null && firstTicket.pdf_url != null && firstTicket.ticketId != null && IsPlainFileName(firstTicket.ticketId))
            {
                var pdf_url = new Uri(Unescape(firstTicket.pdf_url));
                // If a PDF for this ticket id already exists, that cached file is returned and no
                // download happens.
                var filepath = await DownloadTicketPDFAsync(pdf_url, firstTicket.ticketId);

                printer.Print(filepath, 1);

                return this.Ok();
            }

            return BadRequest();
        }


        [HttpPost("printhtmlreceipt")]
        public async Task<ActionResult> SetPrintHtmlReceiptAsync(string receiptURL, string receiptId)
        {
            string receiptprinter = Settings.Default.bonPrinter;
            string receiptpath = Settings.Default.receiptPdfPath;
            PdfPrinter printer = new PdfiumPrinter.PdfPrinter(receiptprinter);
            // IsPlainFileName also rejects a null receiptId.
            if (receiptpath != null && receiptprinter != null && receiptURL != null && IsPlainFileName(receiptId))
            {
                var url = new Uri(Unescape(receiptURL));
                // On the main window's thread, whose message loop WebView2 needs.
                await (Task)Program.MainForm.Invoke(new Func<Task>(async () =>
                {
                    using (WebView2 webView = new WebView2())
                    {
                        // The first NavigationCompleted completes the task. TrySetResult ignores
                        // any later events.
                        var loaded = new TaskCompletionSource<bool>();
                        webView.NavigationCompleted += (sender, e) => loaded.TrySetResult(true);
                        webView.Source = url;

                        await webView.EnsureCoreWebView2Async(null);
                        // Awaiting the navigation ensures the page has finished loading before it
                        // is turned into a PDF.
                        await loaded.Task;

                        CoreWebView2PrintSettings pSettings = webView.CoreWebView2.Environment.CreatePrintSettings();
                        // PageWidth is in inches, so 3.14 gives a page about 80 mm wide.
                        pSettings.PageWidth = 3.14;

                        // With receiptpath "C:/bons" and receiptId "4711", the file is written to
                        // "C:/bons/4711.pdf". The print call below uses the same path.
                        await webView.CoreWebView2.PrintToPdfAsync(receiptpath + "/" + receiptId + ".pdf", pSettings);
                    }
                }));

                // This runs only after the task returned by Invoke has finished, so the PDF has
                // been written.
                printer.Print(receiptpath + "/" + receiptId + ".pdf", 1);

                return this.Ok();
            }
            else
            {
                return BadRequest("Printer, save location or receipt information missing.");
            }



        }


        async Task<string> DownloadTicketPDFAsync(Uri uri, string ticketId)
        {

            using (HttpClient client = new System.Net.Http.HttpClient())
            {
                string savepath = Settings.Default.ticketPdfPath;
                var FileName = $"{savepath}/{ticketId}.pdf";

                // Downloading only when the file is absent keeps one cached PDF per ticket id.
                if(!System.IO.File.Exists(FileName))
                {
                    await client.DownloadFileTaskAsync(uri, FileName);
                    return FileName;
                }
                else
                {
                    return FileName;
                }
       
            }
        }

        private static bool IsPlainFileName(string name)
        {
            // Returns false for null. An empty string passes, because it contains no invalid
            // characters.
            return name != null && name.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }

        private string Unescape(string text)
        {
            return text.Replace("%2F", "/").Replace("%3A", ":").Replace("%3C", "<").Replace("%3E", ">").Replace("%3F", "?");
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost("printxml2esc")]
        public ActionResult<Receipt> PostPrintXmlReceipt([FromBody] Receipt[] receipt)
        {
            string bonprinter = Settings.Default.bonPrinter;
            Receipt rec = receipt?.FirstOrDefault();
            // A print needs a configured receipt printer and a first receipt that carries an XML
            // template.
            if (bonprinter != "" && rec != null && rec.xml_escpos != null)
            {
                string template = rec.xml_escpos;

                Engine engine = new Engine();
                engine.Template = template;
                engine.PrinterName = bonprinter;
                engine.Print();
                return this.Ok();
            }
            else
            {
                return this.BadRequest();
            }
        }

        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost("printescpos/{xml}/{printType}")]
        public ActionResult SetPrintEscPos(string xml,string printType)
        {
            string printername = "";
            // The route's printType selects the printer setting. Any value other than bon, ticket
            // or card leaves the name empty and returns 400.
            switch (printType)
            {
                case "bon":
                    printername = Settings.Default.bonPrinter;
                    break;
                case "ticket":
                    printername = Settings.Default.ticketPrinter;
                    break;
                case "card":
                    printername = Settings.Default.jkPrinter;
                    break;
                case "":
                    break;
            }

            if (printername != "")
            {
                // The template arrives as a route segment, so its slashes, colons, angle brackets
                // and question marks are decoded here.
                string template =  Unescape(xml);

                Engine engine = new Engine();
                engine.Template = template;
                engine.PrinterName = printername;
                engine.Print();


                return this.Ok();
            }
            else
            {
                return this.BadRequest();
            }
        }

    }

    public static class HttpClientUtils
    {
        public static async Task DownloadFileTaskAsync(this HttpClient client, System.Uri uri, string FileName)
        {
            using (var s = await client.GetStreamAsync(uri))
            {
                // CreateNew throws if the file already exists, so an existing file is never
                // overwritten.
                using (var fs = new System.IO.FileStream(FileName, System.IO.FileMode.CreateNew))
                {
                    try
                    {
                        await s.CopyToAsync(fs);
                    }
                    catch
                    {
                        // The stream is closed first so the partial file can be deleted. The
                        // original error is then rethrown.
                        fs.Close();
                        System.IO.File.Delete(FileName);
                        throw;
                    }
                }
            }
        }
    }

}
