/*
 * Shows a docking panel from any thread. Out-of-range width proportions are reset to an even
 * split, and calls from a worker thread are re-run on the panel's UI thread. A hidden panel is
 * docked into the given pane on the given side, while a visible one is only re-shown and focused.
 * Errors are logged rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        public void WindowShow(WeifenLuo.WinFormsUI.Docking.DockContent tDock, WeifenLuo.WinFormsUI.Docking.DockPane tDockPane, WeifenLuo.WinFormsUI.Docking.DockAlignment tPos, Form tWindow, double kWidth)
        {
            try
            {
                //윈도우 간격을 설정
                if(kWidth <= 0 || kWidth >= 1)
                {
                    // Only values strictly between 0 and 1 pass, so 0, 1 or 1.5 all become 0.5.
                    kWidth = 0.5;
                }

                if (tDock.InvokeRequired)
                {
                    // Invoke waits for the re-run on the UI thread, where InvokeRequired is false,
                    // so the recursion goes only one level deep.
                    tDock.Invoke(new MethodInvoker(delegate
                    {
                        WindowShow(tDock, tDockPane, tPos, tWindow, kWidth);
                    }));

                    return;
                }

                if (tDock.IsHidden == true)
                {
                    if (dockPanel1.DocumentStyle == WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi)
                    {
                        // In system MDI style the form the caller passes in, not this window,
                        // becomes the MDI parent.
                        tDock.MdiParent = tWindow;
                        tDock.Show(tDockPane, tPos, kWidth);
                        tDock.Activate();

                        return;
                    }
                    else
                    {
                        if (Type.GetType("Mono.Runtime") == null) tDock.MdiParent = this; // Mono's MdiClient throws on a docked form
                        tDock.Show(tDockPane, tPos, kWidth);
                        tDock.Activate();
                        return;
                    }
                }
                else
                {
                    // A panel that is not hidden keeps its current place, so the pane, side and
                    // width arguments are ignored here.
                    tDock.Show();
                    tDock.Activate();
                }


            }
            catch (Exception exController)
            {
                cls_Function.LogRecoder("WindowShow_", "ERROR", exController.Message + exController.StackTrace, exController.StackTrace, exController);
            }
        }
    }

   


}
