/*
 * Dialog that lets the user choose a server address. It fills a combo box from a server list
 * fetched over HTTP and maps each display name to its address. A name typed or picked in the box
 * resolves to its address when OK is pressed, and any other text is used as is. The caller reads
 * ServerSelected after the dialog hides.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Net;
using System.Windows.Forms;

namespace Minovel
{
    public partial class Machan_MITAVIAWeb_Selector : Form
    {
        /// <summary>
        /// Display name to address; its keys are exactly the names shown in the combo box.
        /// </summary>
        private Dictionary<string, string> AddrList = new Dictionary<string, string>();

        public string ServerSelected = "";

        /// <summary>
        /// The list is downloaded synchronously while the dialog is constructed. A WebException or
        /// a non-OK status leaves the list empty, so only typed input can be used.
        /// </summary>
        public Machan_MITAVIAWeb_Selector()
        {
            InitializeComponent();

            // サーバから結果を受け取る
            WebRequest req = WebRequest.Create(Properties.Settings.Default.MITAVIAWeb_ServerListURL);

            req.Method = "GET";
            req.ContentType = "text/plain";

            //HttpWebResponseを取得
            HttpWebResponse res = null;
            try
            {
                res = req.GetResponse() as HttpWebResponse;
            }
            catch (WebException)
            {
                res = null;
            }

            if (res != null && res.StatusCode == HttpStatusCode.OK)
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(res.GetResponseStream(),System.Text.Encoding.UTF8);
                string _ServerList = sr.ReadToEnd();
                sr.Close();

                string[] Items = _ServerList.Replace("\r\n","\n").Split('\n');
                SiteNameList.Items.Clear();
                for (int Idx = 0; Idx < Items.Length; Idx++)
                {
                    string[] subItems = Items[Idx].Split(',');
                    // Each line is "name,address"; lines with fewer than two fields are ignored,
                    // and for a repeated name the first address is kept.
                    if (subItems.Length >= 2 && !AddrList.ContainsKey(subItems[0]))
                    {
                        SiteNameList.Items.Add(subItems[0]);
                        AddrList.Add(subItems[0],subItems[1]);
                        // Set after every add, so the first listed server ends up selected.
                        SiteNameList.SelectedIndex = 0;
                    }
                }
            }

        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            ServerSelected = "";
            this.DialogResult = DialogResult.Cancel;
            this.Hide();
        }

        /// <summary>
        /// For example, picking "A" from a line "A,x" yields "x", while typed text that matches no
        /// name is returned unchanged.
        /// </summary>
        private void OKbtn_Click(object sender, EventArgs e)
        {
            if (AddrList.ContainsKey(SiteNameList.Text))
            {
                ServerSelected = AddrList[SiteNameList.Text];
            }
            else
            {
                ServerSelected = SiteNameList.Text;
            }
            this.DialogResult = DialogResult.OK;
            // Hidden rather than closed, so the caller can still read ServerSelected and
            // DialogResult.
            this.Hide();
        }
    }
}
