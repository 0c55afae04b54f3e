/*
 * Starts the Windows Forms message loop with ControlMain as the main window, after turning on
 * visual styles and GDI text rendering.
 */
using System;
using System.Windows.Forms;

namespace DalnoRo
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ControlMain());
        }
    }
}
