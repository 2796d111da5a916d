// Stand-in for the PdfiumPrinter package, which is not served here: hands the PDF to the system's print spooler (CUPS).
using Stubs;

namespace PdfiumPrinter
{
    public class PdfPrinter
    {
        private readonly string printerName;

        public PdfPrinter(string printerName)
        {
            this.printerName = printerName;
        }

        public void Print(string path, int copies)
        {
            Lp.Run($"-d \"{printerName}\" -n {copies} \"{path}\"", new byte[0]);
        }
    }
}
