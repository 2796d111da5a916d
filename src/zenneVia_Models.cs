/*
 * Plain data carriers for print jobs: a ticket's PDF address and id, and a receipt's XML template.
 */
namespace zenneVia_Models
{
    public class Ticket
    {
        public string pdf_url { get; set; }
        public string ticketId { get; set; }
    }

    public class Receipt
    {
        public string xml_escpos { get; set; }
    }
}
