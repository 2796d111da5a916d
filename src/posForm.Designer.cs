namespace norvoTec
{
    partial class posForm
    {
        private Microsoft.Web.WebView2.WinForms.WebView2 webView21;

        private void InitializeComponent()
        {
            this.webView21 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.SuspendLayout();
            // 
            // webView21
            // 
            this.webView21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webView21.Name = "webView21";
            // 
            // posForm
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.webView21);
            this.Name = "posForm";
            this.Text = "POS";
            this.ResumeLayout(false);
        }
    }
}
