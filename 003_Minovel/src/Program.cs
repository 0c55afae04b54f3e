using System;
using System.Windows.Forms;

namespace Minovel
{
    static class Program
    {
        /// <summary>
        /// Windows Forms and its file dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Machan_MainWindow());
        }
    }
}
