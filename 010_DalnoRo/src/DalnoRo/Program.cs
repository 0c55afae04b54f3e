/*
 * Starts the application with visual styles and runs the ControlMain window until it closes.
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
