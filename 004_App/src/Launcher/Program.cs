/*
 * Sets up Windows Forms visual styles and text rendering, then runs the main form and blocks until
 * it closes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Launcher
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any control is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new JaldaVio.FrmMain());
        }
    }
}
