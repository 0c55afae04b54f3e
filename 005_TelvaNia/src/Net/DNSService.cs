using System;


namespace TelvaNia.Net
{
    public class DNSService
    {
        private UDPService DNSins;
        public string CommAddr = "127.0.0.1";
        public string CommDAddr = "127.0.0.1";
        public string LocalAddr
        {
            get { return CommAddr; }
            set { CommAddr = value; }
        }

        public string TransAddr
        {
            get { return CommDAddr; }
            set { CommDAddr = value; }
        }

        public void Start()
        {
            DNSins = new UDPService();
            DNSins.Port = 53;
            DNSins.Addr = CommAddr;
            
            DNSins.ReceiveByte += recv;
            DNSins.Start();
        }

        public void Stop()
        {
            DNSins.Stop();

            DNSins = null;
        }

        public void recv(System.Net.IPEndPoint groupEP, byte[] data)
        {
            // header (12) + shortest name (1) + type and class (4)
            if (data == null || data.Length < 17)
                return;

            int wrt = data.Length-4;
            Byte[] bytes = new Byte[wrt+20];
            int ip1, ip2, ip3, ip4;

            for (int i = 0; i < wrt; i++)
            {
                bytes[i] = data[i];
            }
            bytes[2] = 0x81;
            bytes[3] = 0x80;
            bytes[4] = 0x00;
            bytes[5] = 0x01;
            bytes[6] = 0x00;
            bytes[7] = 0x01;
            bytes[8] = 0x00;
            bytes[9] = 0x00;
            bytes[10] = 0x00;
            bytes[11] = 0x00;

            bytes[wrt] = 0x00;
            bytes[wrt + 1] = 0x01;
            bytes[wrt + 2] = 0x00;
            bytes[wrt + 3] = 0x01;
            bytes[wrt + 4] = 0xC0;
            bytes[wrt + 5] = 0x0C;
            bytes[wrt + 6] = 0x00;
            bytes[wrt + 7] = 0x01;
            bytes[wrt + 8] = 0x00;
            bytes[wrt + 9] = 0x01;
            bytes[wrt + 10] = 0x10;
            bytes[wrt + 11] = 0x0E;
            bytes[wrt + 12] = 0x00;
            bytes[wrt + 13] = 0x00;
            bytes[wrt + 14] = 0x00;
            bytes[wrt + 15] = 0x04;

            string[] ip_s = CommAddr.Split('.');
            ip1 = Int32.Parse(ip_s[0]);
            ip2 = Int32.Parse(ip_s[1]);
            ip3 = Int32.Parse(ip_s[2]);
            ip4 = Int32.Parse(ip_s[3]);

            bytes[wrt + 16] = (byte)ip1;
            bytes[wrt + 17] = (byte)ip2;
            bytes[wrt + 18] = (byte)ip3;
            bytes[wrt + 19] = (byte)ip4;

            DNSins.Transmit(groupEP.Address.ToString(), (int)(groupEP.Port), bytes, false, false);
        }
    }
}
