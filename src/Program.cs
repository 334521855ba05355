/*
 * Turns on visual styles and GDI+ text rendering, then runs FormMain in a message loop on an STA
 * thread until that window closes.
 */
using System;
using System.Windows.Forms;

namespace dp
{
    static class Program
    {
        /// <summary>
        /// Hlavní vstupní bod aplikace.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
