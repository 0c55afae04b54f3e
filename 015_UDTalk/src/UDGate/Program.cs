/*
 * Starts the WinForms message loop on the main form and keeps that form in a static field, so
 * other code can reach it while it runs.
 */
using System;
using System.Windows.Forms;

namespace UDGate
{
    static class Program
    {
        public static UDGateMain MainForm;
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm = new UDGateMain();
            Application.Run(MainForm);
        }
    }
}
