using System;
using System.Net;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace TelvaNia.Net
{
    public class NetAddr
    {
        public class AddressList
        {
            public string InterfaceName;
            public string InterfaceID;
            public string MacAddr;
            public string IPAddr4;
            public string Subnet4;
            public string IPAddr6;
            public string Broadcast4;
        }

        public List<AddressList> GetIPList()
        {
            List<AddressList> top = new List<AddressList>();

            foreach (NetworkInterface nwiface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if(nwiface.OperationalStatus == OperationalStatus.Up && nwiface.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
                    nwiface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                 {
                    IPInterfaceProperties prop = nwiface.GetIPProperties();
                    if (prop != null) {
                        foreach (UnicastIPAddressInformation addr in prop.UnicastAddresses)
                        {
                            AddressList this_if = new AddressList();

                            this_if.IPAddr4 = addr.Address.ToString();
                            this_if.Subnet4 = addr.IPv4Mask.ToString();

                            IPAddress myipaddress = addr.Address;
                            IPAddress mysbunet = addr.IPv4Mask;
                            // ブロードキャストアドレスを取得
                            if (myipaddress.AddressFamily == AddressFamily.InterNetwork)
                            {
                                byte[] vipaddress = new byte[4];
                                byte[] vsubnet = new byte[4];
                                byte[] vnetworkaddress = new byte[4];

                                myipaddress.GetAddressBytes().CopyTo(vipaddress, 0);
                                mysbunet.GetAddressBytes().CopyTo(vsubnet, 0);

                                for (int cnt = 0; cnt < 4; cnt++) { vnetworkaddress[cnt] = (byte)((vipaddress[cnt] & vsubnet[cnt]) | ~vsubnet[cnt]); }
                                IPAddress networkaddress = new IPAddress(vnetworkaddress);

                                this_if.Broadcast4 = networkaddress.ToString();
                                this_if.InterfaceName = nwiface.Name;
                                this_if.MacAddr = nwiface.GetPhysicalAddress().ToString();
                                top.Add(this_if);
                            }
                        }
                    }
                }
            }
            return top;
        }

        public NetAddr()
        {

        }
    }
}
