// Stand-in for the XML2ESCPOS package, which is not served here: turns the template's text into plain ESC/POS
// and sends it raw to the printer through CUPS.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Stubs;

namespace XML2ESCPOS
{
    public class Engine
    {
        public string Template { get; set; }

        public string PrinterName { get; set; }

        public void Print()
        {
            var escpos = new List<byte> { 0x1B, 0x40 }; // ESC @: initialize
            foreach (XElement element in XDocument.Parse(Template).Descendants().Where(e => !e.HasElements))
            {
                escpos.AddRange(Encoding.UTF8.GetBytes(element.Value + "\n"));
            }
            escpos.AddRange(new byte[] { 0x1D, 0x56, 0x00 }); // GS V 0: cut
            Lp.Run($"-d \"{PrinterName}\" -o raw", escpos.ToArray());
        }
    }
}
