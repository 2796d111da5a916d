/*
 * Starts the web API host without waiting for it, then runs the Windows Forms main form on the STA
 * thread. MainForm is set before the message loop starts, so controllers can marshal WebView2 work
 * onto its thread.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using System;
using System.Windows.Forms;

namespace norvoTec
{
    static class Program
    {
        public static posForm MainForm { get; private set; }
        [STAThread]
        public static void Main(string[] args)
        {
            // RunAsync is not awaited. The host serves requests in the background while Main goes
            // on to the UI loop.
            CreateWebHostBuilder(args).Build().RunAsync();


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm = new posForm();
            Application.Run(MainForm);

        }
        public static IWebHostBuilder CreateWebHostBuilder(string[] args) =>
            WebHost.CreateDefaultBuilder(args).UseStartup<Startup>();
    }
}
