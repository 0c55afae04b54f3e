using System;
using System.Linq;
using System.Windows.Forms;
using static TelvaNia.Minovel_Components;

namespace Minovel
{
    /// <summary>Picks the input (speaker) a channel of the voice queue follows, and the name its button shows. The first entry, with no AuthorID, empties the channel.</summary>
    public partial class Machan_VoiceSourceSel : Form
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_VoiceSourceSel(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
            VoiceSource.DisplayMember = "InputName";
            VoiceSource.Items.Add(new InputDataClass { InputName = "（なし）", AuthorID = "" });
            var mds = MainWindow.MachanData;
            mds.LockObj_Input.TryEnterReadLock(mds.TimeoutScale);
            try
            {
                VoiceSource.Items.AddRange(mds.Data_Input.Values.Where(d => !string.IsNullOrEmpty(d.AuthorID)).ToArray());
            }
            finally
            {
                if (mds.LockObj_Input.IsReadLockHeld) mds.LockObj_Input.ExitReadLock();
            }
        }

        private void VoiceSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (VoiceSource.SelectedItem is InputDataClass d && d.AuthorID != "") ViewName.Text = d.InputName;
        }
    }
}
