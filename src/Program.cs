/*
 * Entry point that starts the Windows Forms application with Form1 as its main window.
 */
using System;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, otherwise it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
