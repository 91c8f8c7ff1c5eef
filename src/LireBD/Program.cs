/*
 * Starts the Windows Forms message loop on an STA thread, turning on visual styles and GDI+ text
 * rendering defaults, then runs frmLireBD with the command-line arguments until that form closes.
 */
using System;
using System.Windows.Forms;

namespace LireBD
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new frmLireBD(args));
        }
    }
}
