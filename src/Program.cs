using System;
using System.Windows.Forms;

namespace Wassapp
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any window is created so that controls get the themed look.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The message loop ends when the login form closes.
            Application.Run(new FormLogin());
        }
    }
}
