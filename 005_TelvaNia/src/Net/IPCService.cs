using System;
using TelvaNia.IPC;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;


namespace TelvaNia.Net
{
    public class IPCService
    {
        private string name = "ipc";
        private string svc = "run";

        private IpcServerChannel serverChannel;
        ClassFileInfo MessageObj;
        private IpcClientChannel clientChannel;
        ClassFileInfo MessageClientObj;

        public string Channel
        {
            get { return name; }
            set { name = value; }
        }

        public string ServiceName
        {
            get { return svc; }
            set { svc = value; }
        }

        public event ClassFileInfo.CallEventHandler OnTrance;

        public void ServerStart()
        {
            //これから作成するIPCのインスタンスを作成
            serverChannel = new IpcServerChannel(name);
            // ChannelServicesクラスのRegisterChannelメソッドを呼び出し、チャンネルを登録
            ChannelServices.RegisterChannel(serverChannel, true);
            MessageObj = new ClassFileInfo();
            MessageObj.OnTrance += OnTrance;

            RemotingServices.Marshal(MessageObj,ServiceName,typeof(ClassFileInfo));
       }

        public void SendCmd(string Command)
        {
            if (MessageObj != null)
            {
                MessageObj.DataTrance(Command);
            }
            if (MessageClientObj != null)
            {
                MessageClientObj.DataTrance(Command);
            }
        }

        public void ServerStop() 
        {
            MessageObj = null;
            ChannelServices.UnregisterChannel(serverChannel);
            serverChannel = null;
        }

        public void ClientConnect()
        {
            clientChannel = new IpcClientChannel();
            ChannelServices.RegisterChannel(clientChannel,true);
            MessageClientObj = (ClassFileInfo)Activator.GetObject(typeof(ClassFileInfo), "ipc://"+name+"/"+svc);
        }

        public void ClientClose()
        {
            MessageClientObj = null;
            ChannelServices.UnregisterChannel(clientChannel);
            clientChannel = null;
        }
    }
}
