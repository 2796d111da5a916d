namespace norvoTec
{
    partial class posForm
    {
        private Microsoft.Web.WebView2.WinForms.WebView2 webView;

        private void InitializeComponent()
        {
            this.webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.SuspendLayout();
            // 
            // webView
            // 
            this.webView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webView.Name = "webView";
            // 
            // posForm
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.webView);
            this.Name = "posForm";
            this.Text = "POS";
            this.ResumeLayout(false);
        }
    }
}
