/*
 * Starts the application's API on a background STA thread and runs a local HttpListener that
 * serves test files: a truncated PDF, a ticket PDF and an HTML receipt. Each test posts to the API
 * and inspects only the bytes that the job appended to its printer's spool file under Queues. For
 * ESC/POS jobs it also checks the initialize and cut bytes that frame the job.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using norvoTec;
using norvoTec.Properties;
using Xunit;

namespace tests
{
    // One class, so that the printing tests, which share the stand-in queues, never run in parallel.
    public class JobTests
    {
        const string Api = "http://127.0.0.1:5180/";
        const string Files = "http://127.0.0.1:5181/";
        const string Queues = "/tmp/printers/"; // where stubs/printers.sh spools by default
        /// <summary>
        /// The Guid makes each run's PDF unique, so matching spool bytes cannot come from an
        /// earlier run.
        /// </summary>
        static readonly byte[] TicketPdf = Encoding.ASCII.GetBytes("%PDF-1.4\n% ticket " + Guid.NewGuid() + "\n%%EOF\n");
        static readonly HttpClient Client = new HttpClient();

        static JobTests()
        {
            // Settings start on their defaults, in a new user folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // Main stays in its message loop, so it gets its own thread; WaitOne holds the tests
            // until Application.Idle shows the loop is running.
            var looping = new ManualResetEvent(false);
            var main = new Thread(() => { Application.Idle += (s, e) => looping.Set(); Program.Main(new[] { "--urls", Api }); }) { IsBackground = true };
            main.SetApartmentState(ApartmentState.STA);
            main.Start();
            looping.WaitOne();
            var listener = new HttpListener();
            listener.Prefixes.Add(Files);
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    if (context.Request.Url.AbsolutePath == "/broken.pdf")
                    {
                        context.Response.ContentLength64 = 99;
                        context.Response.OutputStream.Write(TicketPdf, 0, 8);
                        context.Response.Abort();
                        continue;
                    }
                    // A path of /ticket.pdf gets TicketPdf, and any other path gets the small HTML
                    // receipt.
                    context.Response.Close(context.Request.Url.AbsolutePath == "/ticket.pdf" ? TicketPdf : Encoding.UTF8.GetBytes("<p>Receipt</p>"), false);
                }
            });
        }

        static HttpStatusCode Post(string path, string json = "")
        {
            return Client.PostAsync(Api + "api/" + path, new StringContent(json, Encoding.UTF8, "application/json")).Result.StatusCode;
        }

        // Posts the job and returns what it added to the stand-in queue's file.
        static byte[] Printed(string queue, string path, string json = "")
        {
            string file = Queues + queue;
            // Spool files keep growing across tests, so only the bytes past before belong to this
            // job; for example, a file of 120 bytes that reaches 160 gives Skip(120), which is 40
            // bytes.
            long before = File.Exists(file) ? new FileInfo(file).Length : 0;
            Assert.Equal(HttpStatusCode.OK, Post(path, json));
            // Polls up to 100 times at 100 ms, about 10 s in all. If the file never grows, the
            // slice is empty; if it never appears, ReadAllBytes throws.
            for (int i = 0; i < 100 && (!File.Exists(file) || new FileInfo(file).Length == before); i++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllBytes(file).Skip((int)before).ToArray();
        }

        /// <summary>
        /// Checks the ESC @ prefix and the GS V 0 cut suffix, then decodes the whole job so that
        /// callers can search its text.
        /// </summary>
        static string EscPosText(byte[] job)
        {
            Assert.Equal(new byte[] { 0x1B, 0x40 }, job.Take(2));
            Assert.Equal(new byte[] { 0x1D, 0x56, 0x00 }, job.Skip(job.Length - 3));
            return Encoding.UTF8.GetString(job);
        }

        [Fact]
        public void SwaggerDescribesThePublicActions()
        {
            string json = Client.GetStringAsync(Api + "swagger/v1/swagger.json").Result;
            Assert.Contains("/api/Print/printticket", json);
            // The action is reachable (see PrintXmlReceiptPrintsEscPos) but must stay out of the
            // Swagger document.
            Assert.DoesNotContain("printxml2esc", json);
            Assert.Contains("POS Frame API", Client.GetStringAsync(Api + "swagger/index.html").Result);
        }

        [Fact]
        public void SavedCustomerUrlIsShownByTheNextWindow()
        {
            Assert.Equal(HttpStatusCode.OK, Post("application/customerurl?customerURL=http%3A%2F%2Fshop.test%2Fpos"));
            // Reload rereads the saved file, so the checks cover what was persisted; bonPrinter
            // still reading "bon" shows that saving kept the untouched defaults.
            Settings.Default.Reload();
            Assert.Equal("bon", Settings.Default.bonPrinter);
            Assert.Equal(new Uri("http://shop.test/pos"), new posForm().Controls.OfType<WebView2>().Single().Source);
        }

        [Fact]
        public void PrintTicketPrintsTheServedPdf()
        {
            string ticket = $"[{{\"pdf_url\":\"{Files}broken.pdf\",\"ticketId\":\"{Guid.NewGuid()}\"}}]";
            Assert.Equal(HttpStatusCode.InternalServerError, Post("print/printticket", ticket));
            // The same job pointed at ticket.pdf must print exactly the served bytes.
            Assert.Equal(TicketPdf, Printed("ticket", "print/printticket", ticket.Replace("broken", "ticket")));
        }

        [Fact]
        public void PrintHtmlReceiptPrintsThePageAsPdf()
        {
            byte[] job = Printed("bon", $"print/printhtmlreceipt?receiptURL={Uri.EscapeDataString(Files + "receipt")}&receiptId={Guid.NewGuid()}");
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(job));
        }

        [Fact]
        public void PrintXmlReceiptPrintsEscPos()
        {
            byte[] job = Printed("bon", "print/printxml2esc", "[{\"xml_escpos\":\"<receipt><line>Coffee 2.50</line><line>Total 2.50</line></receipt>\"}]");
            Assert.Contains("Coffee 2.50\nTotal 2.50\n", EscPosText(job));
        }

        [Fact]
        public void PrintEscPosPrintsOnThePrinterOfTheType()
        {
            // The last path segment is the printer type; "card" is jkPrinter's default queue.
            byte[] job = Printed("card", "print/printescpos/" + Uri.EscapeDataString("<card><name>Jane</name></card>") + "/card");
            Assert.Contains("Jane\n", EscPosText(job));
        }

        [Theory]
        [InlineData("application/customerurl", "")]
        [InlineData("application/customerurl?customerURL=no-url", "")]
        [InlineData("print/printticket", "[]")]
        [InlineData("print/printticket", "[{\"pdf_url\":\"http://127.0.0.1:5181/ticket.pdf\",\"ticketId\":\"../x\"}]")]
        [InlineData("print/printhtmlreceipt?receiptURL=http%3A%2F%2F127.0.0.1:5181%2F&receiptId=a%2Fb", "")]
        [InlineData("print/printxml2esc", "[{}]")]
        [InlineData("print/printescpos/%3Cdoc%2F%3E/other", "")]
        public void BadRequestsAreRefused(string path, string json)
        {
            // The cases are: a missing or non-URL customerURL, an empty ticket list, a ticketId
            // holding "../", a receiptId holding "/", a receipt without xml_escpos, and an unknown
            // printer type.
            Assert.Equal(HttpStatusCode.BadRequest, Post(path, json));
        }
    }
}
