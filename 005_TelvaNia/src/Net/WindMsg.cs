using System;
using System.Runtime.InteropServices;

namespace TelvaNia.Net
{
    public class WindMsg
    {
        private const int WM_COPYDATA = 0x004A; 
        private const int WM_USER = 0x400; 
        
        private struct COPYDATASTRUCT

        {
            public IntPtr dwData;
            public uint cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll")]        private static extern int FindWindow(string lpClassName,    string lpWindowName);

        [DllImport("user32.dll")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, int lParam);

        public void WM_Send(int Handle, string Message)
        {
            COPYDATASTRUCT cds; 
            cds = new COPYDATASTRUCT();
			{ 
            string strData = Message; 
            cds.dwData = new IntPtr(0);
            cds.cbData = (uint)((strData.Length + 1) * 2); 
            cds.lpData = Marshal.StringToHGlobalUni(strData); 
            SendMessage(Handle, WM_COPYDATA, new IntPtr(0).ToInt32(), ref cds); 
            Marshal.FreeHGlobal(cds.lpData);
			} 
        }

        public int FindWindow(string Message)
        {
            return FindWindow(null, Message);
        }
    }



}
