using System;
using System.Windows.Forms;

namespace Profiler
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the message loop until the form closes, which stops any running trace.
            Application.Run(new ProfilerForm());
        }
    }
}
