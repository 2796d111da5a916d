/*
 * Builds the POS window and, when a customer address is saved in user settings, shows it in the
 * embedded browser.
 */
using System;
using System.Windows.Forms;
using norvoTec.Properties;

namespace norvoTec
{
    public partial class posForm : Form
    {
        public posForm()
        {
            InitializeComponent();

            // An empty saved address leaves Source unset.
            if (!string.IsNullOrEmpty(Settings.Default.Customer_URL))
            {
                webView.Source = new Uri(Settings.Default.Customer_URL);
            }
        }
    }
}
