/*
 * Entry point that enables visual styles and the text rendering default, then runs ControlMain
 * until the form closes.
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
