/*
 * Exposes an HTTP endpoint that stores the target server URL in the application's persisted
 * settings, but only after the value parses as an absolute URI.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using zenneVia_Models;
using System.Net.Http;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using PdfiumPrinter;
using norvoTec.Properties;

namespace norvoTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ApplicationController : ControllerBase
    {
        /// <summary>
        /// Setzt Zielserver in Einstellungen
        /// </summary>
        [HttpPost("customerurl")]
        public ActionResult SetCustomerURL(string customerURL)
        {
            // A missing query value is rejected with 400 before any parsing.
            if (customerURL == null)
            {
                return this.BadRequest();
            }
            else
            {
                try
                {
                    // The Uri is built only to check the value. Any parse exception, such as one
                    // for a relative address, returns 400 and leaves the settings unchanged.
                    new Uri(customerURL);
                }
                catch (Exception)
                {
                    return this.BadRequest();
                }

                Settings.Default.Customer_URL = customerURL;
                // Save writes the setting to disk, so the new URL outlives a restart.
                Settings.Default.Save();

                return this.Ok();
            }
        }
    }

}
