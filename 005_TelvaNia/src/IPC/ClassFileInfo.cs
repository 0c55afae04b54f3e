using System;

namespace TelvaNia.IPC
{
    public class ClassFileInfo : MarshalByRefObject
    {
        public class ClassFileInfoEventArg : EventArgs
        {
            private string m_cmd = "";
            public string Command
            {
                get { return m_cmd; }
                set { m_cmd = value; }
            }

            public ClassFileInfoEventArg(string Cmd)
            {
                m_cmd = Cmd;
            }
        }

        //デリゲート
        public delegate void CallEventHandler(ClassFileInfoEventArg e);
        //イベント
        public event CallEventHandler OnTrance;

        public void DataTrance( string Cmd )
        {
            if(OnTrance != null )
            {
                OnTrance(new ClassFileInfoEventArg(Cmd));
            }
        }

    }
}
