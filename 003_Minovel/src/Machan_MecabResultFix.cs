using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TelvaNia;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    /// <summary>
    /// Fixes of MeCab readings: each row is a written form, the reading MeCab gives it and the reading to use instead.
    /// A commit hands them to the main window (RUBIDIC COMMIT), whose MakeMecabMorph looks them up by "＠written＝reading".
    /// </summary>
    public partial class Machan_MecabResultFix : DockContent
    {
        readonly Machan_MainWindow MainWindow;

        public Machan_MecabResultFix(Machan_MainWindow tMainWindow)
        {
            MainWindow = tMainWindow;
            InitializeComponent();
            // The main window's commit Invokes on this window before it is first shown.
            CreateHandle();
        }

        private void Machan_MecabResultFix_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason.Equals(CloseReason.UserClosing))
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e) => Hide();

        public void CloseStatuChange(bool State)
        {
            mnu_WindowClose.Visible = State;
        }

        /// <summary>The fixes in the key form MakeMecabMorph looks up: "＠" + written + "＝" + reading (hiragana) → fixed reading.</summary>
        public Dictionary<string, string> GetFixDictionary()
        {
            var dic = new Dictionary<string, string>();
            foreach (DataGridViewRow row in FixList.Rows)
            {
                string w = Convert.ToString(row.Cells[0].Value).Trim(), r = Convert.ToString(row.Cells[1].Value).Trim(), f = Convert.ToString(row.Cells[2].Value).Trim();
                if (!row.IsNewRow && w != "" && r != "" && f != "")
                    dic["＠" + w + "＝" + Minovel_Components.Han2ZenHira(r).Trim()] = Minovel_Components.Han2ZenHira(f).Trim();
            }
            return dic;
        }

        private void mnu_Commit_Click(object sender, EventArgs e)
        {
            JsonConverter cf = new JsonConverter();
            cf.Item["Method"] = "RUBIDIC";
            cf.Item["Mode"] = "COMMIT";
            cf.Item["SenderID"] = MainWindow.MyUserID;
            MainWindow.CommandRequest(cf, 1);
        }

        /// <summary>Each morpheme of the sentence typed in the tool box is listed with the reading MeCab gives it.</summary>
        private void mnu_Analyze_Click(object sender, EventArgs e)
        {
            if (mnu_AnalyzeText.Text.Trim() == "") return;
            var morph = MainWindow.MakeMecabMorph(mnu_AnalyzeText.Text);
            foreach (var m in morph.MorphList_Original.Where(m => m["writtenForm"].Trim() != "" && m["spokenForm"].Trim() != ""))
                FixList.Rows.Add(m["writtenForm"], Minovel_Components.Han2ZenHira(m["spokenForm"]), "");
        }

        private void mnu_DeleteRow_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in FixList.SelectedRows)
                if (!row.IsNewRow) FixList.Rows.Remove(row);
        }

        /// <summary>Loads the fixes kept beside a settings file (one "written TAB reading TAB fixed" a line) and commits them; "" empties the list.</summary>
        public void Setting_Load(string dicFile)
        {
            FixList.Rows.Clear();
            try
            {
                if (dicFile != "" && File.Exists(dicFile))
                    foreach (var line in File.ReadAllLines(dicFile, Encoding.UTF8))
                    {
                        var p = line.Split('\t');
                        if (p.Length >= 3) FixList.Rows.Add(p[0], p[1], p[2]);
                    }
            }
            catch (Exception ex)
            {
                MainWindow.cls_Function.LogRecoder("MecabResultFix", "ERROR", "ルビ修正辞書の読み込みに失敗", dicFile, ex);
            }
            mnu_Commit_Click(null, null);
        }

        public void Setting_Save(string dicFile)
        {
            if (dicFile == "") return;
            File.WriteAllLines(dicFile, FixList.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => string.Join("\t", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value).Replace("\t", " ")))), Encoding.UTF8);
        }
    }
}
