/*
 * Prepares message commands for display with ruby readings and drives the related window
 * refreshes. RubiProcedure normalises MsgTxt and MsgTxt_Ex and fills Kana and Morpheme through
 * MakeMecabMorph. When automatic ruby or mnu_RubiPriorityforUDtalk is on, it rebuilds MsgTxt_Ex
 * with ◤written|spoken◢ markup by walking the morpheme list against the original text.
 * MakeMecabMorph parses text with Mecab_t, strips kana that the surface form and the reading share
 * so the ruby covers only the differing core, and fills a MorphResult under LockMecab. The two
 * UpdateInputWnd methods share the InputUpdateTasked flag, and MessageRevTransact turns display
 * clicks into INPUT or HANDWRITE commands sent through CommandRequest.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using System.Threading.Tasks;


using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Windows;
using System.Xml.Serialization;


using System.Web;

using Newtonsoft.Json.Linq;

using TelvaNia;


namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        /// <summary>
        /// 発言の展開準備処理を行ふ
        /// rubiが存在すれば、発言を展開してrubiの形を整へる
        /// /// </summary>
        public JsonConverter RubiProcedure(JsonConverter Command)
        {
            // NoRubi is read from the optional NoMakeRubi flag and passed as Masked to
            // MakeMecabMorph, which blanks every spokenForm, so no ruby markup is produced.
            bool NoRubi = false;
            // A missing or null MsgTxt becomes an empty string, so every later cast and Replace
            // works on a string.
            if (Command.ContainsKey("MsgTxt") && Command.Item["MsgTxt"] != null)
            {
                // Text that already holds ◤ ruby markup is kept as the display form, and MsgTxt_Ex
                // carries that markup from here on.
                if (((string)Command.Item["MsgTxt"]).IndexOf("◤") >= 0)
                {
                    Command.Item["MsgTxt_Ex"] = (string)Command.Item["MsgTxt"];
                }
                if (!Command.ContainsKey("MsgTxt_Ex"))
                {
                    // Stripping <...> tags changes the string only when tags exist, so a tagged
                    // message also gets its raw text copied into MsgTxt_Ex, unless the ◤ check
                    // already set it.
                    if (((string)Command.Item["MsgTxt"]) != Regex.Replace((string)Command.Item["MsgTxt"], @"<.*?>", ""))
                    {
                        Command.Item["MsgTxt_Ex"] = Command.Item["MsgTxt"];
                    }
                }
            }
            else
            {
                Command.Item["MsgTxt"] = "";
            }
            // Token writing applies to outgoing messages when mnu_TokenWrite_Trans is on and to
            // incoming ones when mnu_TokenWrite_Recv is on; direction is decided by comparing
            // SenderID with MyUserID.
            if ((mnu_TokenWrite_Trans.Checked && ((string)Command.Item["SenderID"] == MyUserID)) ||
                (mnu_TokenWrite_Recv.Checked && ((string)Command.Item["SenderID"] != MyUserID)))
            {
                // Without the advanced mode, token spacing only turns each ideographic comma into
                // a space in both text fields. The advanced mode instead adds Twrite after each
                // morpheme further down.
                if (!mnu_TokenWrite_Adv.Checked)
                {
                    Command.Item["MsgTxt"] = ((string)Command.Item["MsgTxt"]).Replace("、", " ");
                    if (Command.ContainsKey("MsgTxt_Ex"))
                    {
                        Command.Item["MsgTxt_Ex"] = ((string)Command.Item["MsgTxt_Ex"]).Replace("、", " ");
                    }
                }
            }
            NoRubi = (Command.ContainsKey("NoMakeRubi") && (bool)Command.Item["NoMakeRubi"] == true);
            // Own messages get Morpheme and Kana generated here. Messages from others only get
            // Kana, and only when the command did not already supply it.
            if ((string)Command.Item["SenderID"] == MyUserID)
            {
                // When the display text already carries ◤ markup, Morpheme is derived from that
                // markup and MsgTxt is reduced to plain text with Convert_DispayString_NormalText.
                // Kana then comes from parsing that plain text.
                if ((Command.ContainsKey("MsgTxt_Ex") && ((string)Command.Item["MsgTxt_Ex"]).IndexOf("◤") >= 0))
                {
                    cls_Function.Convert_DispayString_MorphList((string)Command.Item["MsgTxt"]);
                    Command.Item["Morpheme"] = cls_Function.Convert_DispayString_Morph((string)Command.Item["MsgTxt_Ex"]);
                    Command.Item["MsgTxt"] = cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"], true);
                    MorphResult R = MakeMecabMorph(cls_Function.Convert_DispayString_NormalText((string)Command.Item["MsgTxt"],true));
                    Command.Item["Kana"] = R.KanaData;
                }
                else if (mnu_AutoRubi.Checked)
                {
                    MorphResult R = MakeMecabMorph((string)Command.Item["MsgTxt"]);
                    // With mnu_RubiPriorityforUDtalk on, a Morpheme that came with the command is
                    // kept; otherwise the MeCab result replaces it.
                    if (!Command.ContainsKey("Morpheme") || !mnu_RubiPriorityforUDtalk.Checked)
                    {
                        Command.Item["Morpheme"] = R.MorphData;
                    }
                    Command.Item["Kana"] = R.KanaData;
                }
            }
            else
            {
                if (!Command.ContainsKey("Kana"))
                {
                    MorphResult R = MakeMecabMorph((string)Command.Item["MsgTxt"]);
                    Command.Item["Kana"] = R.KanaData;
                }
            }
            bool MorC_Inner = false;
            // A command without DataRoute counts as inner, the same as one whose DataRoute is
            // "INNER".
            if (!Command.ContainsKey("DataRoute") || (string)Command.Item["DataRoute"] == "INNER")
            {
                MorC_Inner = true;
            }
            // The rebuild below changes the command only when one of the two ruby options is on.
            // If only token writing applies, Twrite is computed but nothing else happens.
            if ((mnu_TokenWrite_Trans.Checked && ((string)Command.Item["SenderID"] == MyUserID)) ||
                (mnu_TokenWrite_Recv.Checked && ((string)Command.Item["SenderID"] != MyUserID)) ||
                (mnu_AutoRubi.Checked || mnu_RubiPriorityforUDtalk.Checked))
            {
                string Twrite = "";
                // Twrite is one space added after each morpheme in both MsgTxt and MsgTxt_Ex. It
                // is set only in advanced mode: for inner routes when Trans is on, and for other
                // routes when Recv is on.
                if (mnu_TokenWrite_Adv.Checked)
                {
                    if ((mnu_TokenWrite_Trans.Checked && MorC_Inner) ||
                        (mnu_TokenWrite_Recv.Checked && !MorC_Inner))
                    {
                        Twrite = " ";
                    }
                }
                if (mnu_AutoRubi.Checked || mnu_RubiPriorityforUDtalk.Checked)
                {
                    // Makes sure Morpheme exists before the priority branch reads it as JSON.
                    if (!Command.ContainsKey("Morpheme"))
                    {
                        Command.Item["Morpheme"] = cls_Function.Convert_DispayString_Morph((string)Command.Item["MsgTxt"]);
                    }
                    string MsgText = "";
                    string MsgText_OriginStr = (string)Command.Item["MsgTxt"];
                    // Line breaks, spaces and full-width spaces are swapped for ░, ▒ and ▓ before
                    // parsing. This lets them pass through MeCab and the matching walk as single
                    // characters, and they are restored after the text is rebuilt.
                    MsgText_OriginStr = MsgText_OriginStr.Replace("\r\n", "░");
                    MsgText_OriginStr = MsgText_OriginStr.Replace(" ", "▒");
                    MsgText_OriginStr = MsgText_OriginStr.Replace("\u3000", "▓");
                    MorphResult MR;
                    if (mnu_AutoRubi.Checked)
                    {
                        // Masked empties every spokenForm when NoMakeRubi is set.
                        MR = MakeMecabMorph(MsgText_OriginStr, Masked: NoRubi);
                    }
                    else
                    {
                        // Without automatic ruby, the parser is given an empty string, so the
                        // morphemes to render depend on the Morpheme data merged in below.
                        MR = MakeMecabMorph("", Masked: NoRubi);
                    }
                    List<Dictionary<string, string>> MorphList = MR.MorphList;
                    List<Dictionary<string, string>> MorphList_Original = MR.MorphList_Original;
                    
                    string MsgForDspl;
                    if (mnu_RubiPriorityforUDtalk.Checked)
                    {
                        //MecabでMorphを通さず、UDtalk側から提供された文章を採用する
                        JsonListConverter JLC = new JsonListConverter();
                        string JsonText = (string)Command.Item["Morpheme"];
                        // Morpheme is read as a JSON list of objects with writtenForm and
                        // spokenForm. Text that fails to parse empties the list, so the merge adds
                        // nothing.
                        try
                        {
                            JLC.Text = JsonText;
                            JLC.DivideTransact_Message(JsonText);
                        }
                        catch (Exception)
                        {
                            JLC.Clear();
                        }
                        // With NoMakeRubi set, every supplied reading is overwritten with a
                        // full-width space and the edited list is written back into Morpheme.
                        if (NoRubi)
                        {
                            for (int i = 0; i < JLC.Item.Count; i++)
                            {
                                Dictionary<string, string> T = i < MorphList.Count ? MorphList[i] : null;
                                ((JObject)JLC.Item[i])["spokenForm"] = "　";
                            }
                            Command.Item["Morpheme"] = JLC.ToString();
                        }
                        if (mnu_AutoRubi.Checked && !Command.ContainsKey("Morpheme"))
                        {
                            for (int i = 0; i < MorphList.Count; i++)
                            {
                                //二重登録防止＋読み指定を文章に反映
                                Dictionary<string, string> Morph = MorphList[i];
                                if (JLC.Item != null)
                                {
                                    for (int j = 0; j < JLC.Item.Count; j++)
                                    {
                                        if (((JObject)JLC.Item[j])["writtenForm"].ToString() == Morph["writtenForm"])
                                        {
                                            Morph["spokenForm"] = ((JObject)JLC.Item[j])["spokenForm"].ToString();
                                            MorphList[i] = Morph;
                                        }
                                        else if (((JObject)JLC.Item[j])["writtenForm"].ToString().IndexOf(Morph["writtenForm"]) == 0)
                                        {
                                            string StrBase = Morph["writtenForm"];
                                            for (int k = i + 1; k < MorphList.Count; k++)
                                            {
                                                Dictionary<string, string> MMorph = MorphList[k];
                                                StrBase += MMorph["writtenForm"];
                                                if (((JObject)JLC.Item[j])["writtenForm"].ToString() == StrBase)
                                                {
                                                    for (int l = k; l > i; l--)
                                                    {
                                                        MorphList.RemoveAt(l);
                                                    }
                                                    Morph["writtenForm"] = StrBase;
                                                    Morph["spokenForm"] = ((JObject)JLC.Item[j])["spokenForm"].ToString();
                                                    MorphList[i] = Morph;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //文章再度調整（読み指定あり）
                        else if (JLC != null && JLC.Item != null)
                        {
                            // Each supplied entry either overrides the reading of the first MeCab
                            // morpheme with the same written form or, if none matches, is appended
                            // to MorphList; in both cases it is appended to MorphList_Original.
                            // Example: MeCab gives 今日 read きょう and the data gives 今日 read こんにち, so
                            // the existing entry's spokenForm becomes こんにち and nothing is added.
                            for (int i = 0; i < JLC.Item.Count; i++)
                            {
                                Dictionary<string, string> Morph = new Dictionary<string, string>();
                                Morph["writtenForm"] = ((JObject)JLC.Item[i])["writtenForm"].ToString();
                                Morph["spokenForm"] =
                                    NoRubi ? "":((JObject)JLC.Item[i])["spokenForm"].ToString();
                                bool Exists=false;
                                foreach(Dictionary<string,string > V in MorphList)
                                {
                                    if(V["writtenForm"] == Morph["writtenForm"])
                                    {
                                        V["spokenForm"] = NoRubi ? "" : Morph["spokenForm"];
                                        Exists = true;
                                        break;
                                    }
                                }
                                if (!Exists)
                                {
                                    MorphList.Add(Morph);
                                }
                                MorphList_Original.Add(Morph);
                            }
                        }
                    }
                    MsgForDspl = "";
                    MsgText = "";
                    // Morphemes are consumed in list order. Each is searched for in what remains
                    // of the masked original; the text before the match is copied unchanged and
                    // both are cut off, so a morpheme whose written form is absent from the
                    // remainder is skipped. Example: remainder 今日は▒晴れ with 今日/きょう then 晴/は yields
                    // ◤今日|きょう◢, then は▒◤晴|は◢, and leaves れ.
                    foreach (Dictionary<string, string> ForDispPara in MorphList)
                    {
                        string MorphStr_WrittenForm = ForDispPara["writtenForm"];
                        string MorphStr_SpokenForm = ForDispPara["spokenForm"];
                        string Nmorph = "";
                        try
                        {
                            if (MsgText_OriginStr.IndexOf(MorphStr_WrittenForm) >= 0)
                            {
                                Nmorph = MsgText_OriginStr.Substring(0, MsgText_OriginStr.IndexOf(MorphStr_WrittenForm));
                                MsgText_OriginStr = MsgText_OriginStr.Remove(0, Nmorph.Length);
                                MsgText_OriginStr = MsgText_OriginStr.Remove(0, MorphStr_WrittenForm.Length);
                                MsgText = MsgText + Nmorph + MorphStr_WrittenForm + Twrite;
                                for (int i = 0; i < MorphList.Count; i++)
                                {
                                    if (MorphList[i]["writtenForm"] == MorphStr_WrittenForm)
                                    {
                                        MorphStr_SpokenForm = ForDispPara["spokenForm"];
                                    }
                                }
                                // With mnu_RejectRubiNum checked on the input window, numerals
                                // (hinsi2 数) get no reading. Alphabet tokens never get one.
                                if (frm_InputWnd.mnu_RejectRubiNum.Checked && ForDispPara.ContainsKey("hinsi2") && ForDispPara["hinsi2"] == "数")
                                {
                                    MorphStr_SpokenForm = "*";
                                }
                                if (ForDispPara.ContainsKey("hinsi2") && (ForDispPara["hinsi2"] == "アルファベット"))
                                {
                                    MorphStr_SpokenForm = "*";
                                }
                                // "*" marks an unknown reading and "" a masked one. Either of
                                // these, or both ruby options being off, gives plain text without
                                // ◤|◢ markup.
                                if ((MorphStr_SpokenForm == "*") || (MorphStr_SpokenForm == "") || (!mnu_RubiPriorityforUDtalk.Checked && !mnu_AutoRubi.Checked))
                                {
                                    MsgForDspl = MsgForDspl + Nmorph + MorphStr_WrittenForm + Twrite;
                                }
                                else
                                {
                                    MsgForDspl = MsgForDspl + Nmorph + "◤" + MorphStr_WrittenForm + "|" + MorphStr_SpokenForm + "◢" + Twrite;
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    // Whatever the walk did not consume, such as trailing kana, is appended to
                    // both outputs before the placeholders turn back into line breaks and spaces.
                    // The example above ends as ◤今日|きょう◢は ◤晴|は◢れ.
                    MsgText = MsgText + MsgText_OriginStr;
                    MsgForDspl = MsgForDspl + MsgText_OriginStr;
                    MsgText = MsgText.Replace("░", "\r\n");
                    MsgText = MsgText.Replace("▒", " ");
                    MsgText = MsgText.Replace("▓", "\u3000");
                    MsgForDspl = MsgForDspl.Replace("░", "\r\n");
                    MsgForDspl = MsgForDspl.Replace("▒", " ");
                    MsgForDspl = MsgForDspl.Replace("▓", "\u3000");
                    // MsgTxt becomes the plain text, including Twrite spacing, and MsgTxt_Ex the
                    // markup version; both overwrite earlier values.
                    Command.Item["MsgTxt"] = MsgText;
                    Command.Item["MsgTxt_Ex"] = MsgForDspl;
                }
            }
            return Command;
        }

        /// <summary>
        /// UpdateInputWindow
        /// </summary>
        /// <param name="Command">対象Message</param>
        /// <param name="LockerName">表示するロッカー名</param>
        public async void UpdateInputWnd_One(JsonConverter Command,string LockerName)
        {
            // The flag is set before the background task, so UpdateInputWnd drops a full refresh
            // while this single update runs. The finally clears it even when Invoke throws.
            InputUpdateTasked = true;
            await Task.Run(() =>
            {
                try
                {
                    // Invoke blocks the worker until the input window's UI thread has run
                    // UpdateList for this message's sender, id and text, because the window's
                    // controls must be touched on their own thread.
                    frm_InputWnd.Invoke(
                        new Action(() =>
                        {
                            frm_InputWnd.UpdateList(
                                (string)Command.Item["SenderID"], (string)Command.Item["MsgID"], (string)Command.Item["MsgTxt"],
                                LockerName, false, false);
                        }
                        )
                    );
                }
                finally
                {
                    InputUpdateTasked = false;
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// UpdateInputWindow
        /// </summary>
        public async void UpdateInputWnd()
        {
            // A full refresh is dropped, not queued, while another update holds InputUpdateTasked.
            if (!InputUpdateTasked)
            {
                InputUpdateTasked = true;
                await Task.Run(() =>
                {
                        frm_InputWnd.Invoke(
                        new Action(() =>
                        {
                            frm_InputWnd.UpddateListAll();
                            // The flag is cleared on the UI thread inside the invoked action,
                            // after UpddateListAll returns.
                            InputUpdateTasked = false;
                        }
                    )
                    );
                }).ConfigureAwait(false);
            }
        }
        /// <summary>
        /// Returns an HTML hex colour string built from the red, green and blue channels only.
        /// </summary>
        public string ColorToHtml(System.Drawing.Color tColor)
        {
            // Each channel becomes two uppercase hex digits and alpha is dropped; for example
            // R=255, G=10, B=200 gives #FF0AC8.
            return string.Format("#{0:X2}{1:X2}{2:X2}", tColor.R, tColor.G, tColor.B);
        }

        /// <summary>
        /// ComVisible exposes this handler to COM callers. Opland is dynamic, so its target,
        /// action, Parts and id members are resolved only at run time.
        /// </summary>
        [ComVisible(true)]
        /// <summary>
        /// DisplayからのMessage動作発生
        /// </summary>
        public void MessageRevTransact(dynamic Opland)
        {
            // Only the DISPLAY target is handled; other targets, and unknown actions or parts,
            // fall through without effect.
            switch ((string)Opland.target)
            {
                case "DISPLAY":
                    switch ((string)Opland.action)
                    {
                        case "CLICK":
                            switch ((string)Opland.Parts)
                            {
                                case "TEXT":
                                    // Clicking a text entry starts an INPUT FIX session on the
                                    // input window for the clicked message id. It is sent as the
                                    // current user, with InputDataAuthorID as author and
                                    // UnlockRequest set.
                                    JsonConverter JC = new JsonConverter();
                                    JC.Item["Method"] = "INPUT";
                                    JC.Item["Mode"] = "FIX";
                                    JC.Item["Action"] = "START";
                                    JC.Item["Target"] = "INPUTWND";
                                    JC.Item["MsgID"] = Opland.id;
                                    JC.Item["AuthorID"] = InputDataAuthorID;
                                    JC.Item["SenderID"] = MyUserID;
                                    JC.Item["UnlockRequest"] = true;
                                    CommandRequest(JC, 1);
                                    break;
                                case "PICT":
                                    // A picture click builds the same request, aimed at the
                                    // handwriting window.
                                    JsonConverter JC2 = new JsonConverter();
                                    JC2.Item["Method"] = "HANDWRITE";
                                    JC2.Item["Mode"] = "FIX";
                                    JC2.Item["Action"] = "START";
                                    JC2.Item["Target"] = "HANDWRITE";
                                    JC2.Item["MsgID"] = Opland.id;
                                    JC2.Item["AuthorID"] = InputDataAuthorID;
                                    JC2.Item["SenderID"] = MyUserID;
                                    JC2.Item["UnlockRequest"] = true;
                                    CommandRequest(JC2, 1);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "RELOAD":
                            // RELOAD resends the display settings asynchronously with BeginInvoke,
                            // and only once the display window's handle exists, since BeginInvoke
                            // needs a handle.
                            if (frm_DisplayWnd.IsHandleCreated)
                            {
                                frm_DisplayWnd.BeginInvoke(new MethodInvoker(delegate
                                {
                                    frm_DisplayWnd.DispSetting_Send(false);
                                }));
                            }
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// MakeMecabMorph
        /// MeCabのMorph解析を行ふ
        /// </summary>
        public MorphResult MakeMecabMorph(string MessageText, bool CRmode = false,bool AllListed=false,bool Masked=false)
        {
            // Each line of Mecab_t output becomes one token. Tabs are turned into commas, so the
            // surface form lands in field 0, the part-of-speech fields in 1 and 2, and the reading
            // in the next-to-last field.
            List<string> MecabResultList = new List<string>(Mecab_t.Parse(MessageText).Split('\n'));
            JsonListConverter MorphData = new JsonListConverter();
            MorphResult MR = new MorphResult();
            string outText="";
            // Results are built under LockMecab. MorphList collects the entries used for ruby,
            // MorphList_Original the same morphemes with their shared kana put back, and outText
            // the reading text.
            lock (LockMecab)
            {
                MR.KanaData = "";
                MR.MorphData = "";
                MR.MorphList = new List<Dictionary<string, string>>();
                MR.MorphList_Original = new List<Dictionary<string, string>>();
                for (int i = 0; i < MecabResultList.Count; i++)
                {
                    //Mecab後のデータを分解し登録
                    string[] Parameters = MecabResultList[i].Replace("\t", ",").Split(',');
                    // Lines with two or fewer fields, such as empty lines, are skipped.
                    if (Parameters.Length > 2)
                    {
                        // MthisK starts as the reading. A reading of "*" means none is known and
                        // is handled by the final else.
                        string MthisK = Parameters[Parameters.Length - 2].TrimEnd();
                        
                        //改行は処理をさせず、変換のみを行う
                        if (Parameters[0] == "\r")
                        {
                            // A carriage-return token adds a line break to the reading text. In
                            // CRmode it is also listed as a morpheme whose forms are line breaks.
                            outText += "\r\n";
                            if (CRmode)
                            {
                                Dictionary<string, string> T1 = new Dictionary<string, string>()
                                {
                                    { "writtenForm", "\r\n" },
                                    { "spokenForm", "\r\n" },
                                    { "hinsi", Parameters[1] },
                                    { "hinsi2", Parameters[2] },
                                };
                                MorphData.Item.Add(T1);
                                outText += "\r\n";
                                MR.MorphList.Add(T1);
                            }
                        }
                        else if (MthisK.Trim() != "*")
                        {
                            string Kstr = Minovel_Components.Han2ZenHira(MthisK);
                            string MecabDicString = "＠" + Parameters[0].Trim() + "＝" + Kstr.Trim();
                            MthisK = Kstr.Trim();
                            lock(FixMecabDix){
                                if (FixMecabDix.ContainsKey(MecabDicString))
                                {
                                    MthisK = FixMecabDix[MecabDicString];
                                }
                            }
                            string Mkanji = Kstr;
                            string LK = "";
                            string RK = "";
                            string Rstr = Parameters[0];
                            // Trimming runs only when surface and reading differ, and the reading
                            // is non-empty, not "*" and not starting with "_".
                            if (((Minovel_Components.Han2ZenHira(Parameters[0])).Trim() != Minovel_Components.Han2ZenHira(Kstr).Trim()) && (Mkanji.Length > 0) && Mkanji.Trim() != "*" && Mkanji.Substring(0, 1) != "_")
                            {
                                // The first pass walks backward from the end of both strings and
                                // moves matching characters into LK. Example: 食べる read たべる drops
                                // る, then べ, and stops at 食 against た, leaving Rstr 食, MthisK た
                                // and LK べる.
                                int j = Rstr.Length - 1;
                                for (int k = MthisK.Length - 1; k >= 0; k--)
                                {
                                    if (j < 0) { break; }
                                    if (MthisK.Length == 0)
                                    {
                                        break;
                                    }
                                    else if (Rstr.Length == 0)
                                    {
                                        break;
                                    }
                                    string Str1 = MthisK.Substring(k, 1);
                                    string Str2 = Minovel_Components.Han2ZenHira(Rstr.Substring(j, 1)).Trim();
                                    if (Str1 == Str2)
                                    {
                                        //目の前の文字が一致していたら、それを切り落とす
                                        MthisK = MthisK.Remove(k, 1);
                                        Rstr = Rstr.Remove(j, 1);
                                        LK = Str1 + LK;
                                        j--;
                                    }
                                    else
                                    {
                                        //一致しなくなったらそこで打ち切り
                                        break;
                                    }
                                }
                                // The second pass moves matching leading characters into RK. For
                                // example, お茶 read おちゃ moves お, leaving 茶 read ちゃ.
                                j = 0;
                                while (true)
                                {
                                    if (MthisK.Length == 0)
                                    {
                                        break;
                                    }
                                    else if (Rstr.Length == 0)
                                    {
                                        break;
                                    }
                                    string Str1 = MthisK.Substring(0, 1);
                                    string Str2 = Minovel_Components.Han2ZenHira(Rstr.Substring(0, 1)).Trim();
                                    if (Str1 == Str2)
                                    {
                                        //目の前の文字が一致していたら、それを切り落とす
                                        MthisK = MthisK.Remove(0, 1);
                                        Rstr = Rstr.Remove(0, 1);
                                        RK = RK + Str1;
                                    }
                                    else
                                    {
                                        //一致しなくなったらそこで打ち切り
                                        break;
                                    }
                                }
                            }
                            // Unless mnu_Rubi_Kana is checked on the input window, all three
                            // reading parts pass through Zen2ZanKata.
                            if (!frm_InputWnd.mnu_Rubi_Kana.Checked)
                            {
                                MthisK = Minovel_Components.Zen2ZanKata(MthisK);
                                RK = Minovel_Components.Zen2ZanKata(RK);
                                LK = Minovel_Components.Zen2ZanKata(LK);
                            }
                            // The reading text gets leading kana, core reading and trailing kana,
                            // in text order.
                            outText = outText + RK + MthisK.Trim() + LK;
                            if ((Minovel_Components.Han2ZenHira(Parameters[0])).Trim() != Minovel_Components.Han2ZenHira(Kstr).Trim())
                            {
                                // MorphList gets only the trimmed core, such as 食 with た, which
                                // RubiProcedure wraps in ◤|◢. MorphList_Original keeps 食べる with
                                // たべる.
                                Dictionary<string, string> T1 = new Dictionary<string, string>()
                                {
                                    { "writtenForm", (Rstr) },
                                    { "spokenForm", Masked ? "":MthisK.Trim() },
                                    { "hinsi", Parameters[1] },
                                    { "hinsi2", Parameters[2] },
                                };
                                MorphData.Item.Add(T1);
                                MR.MorphList.Add(T1);
                                Dictionary<string, string> T2 = new Dictionary<string, string>()
                                {
                                    { "writtenForm", RK + Rstr + LK },
                                    { "spokenForm", Masked ? "":RK + MthisK.Trim() + LK },
                                    { "hinsi", Parameters[1] },
                                    { "hinsi2", Parameters[2] },
                                };
                                MR.MorphList_Original.Add(T2);
                            }
                            else
                            {
                                // Tokens whose surface already equals the reading, such as
                                // kana-only words, are listed only when AllListed is set.
                                if (AllListed)
                                {
                                    Dictionary<string, string> T1 = new Dictionary<string, string>()
                                    {
                                        { "writtenForm", (Parameters[0]) },
                                        { "spokenForm", Masked ? "":Parameters[0].Trim() },
                                        { "hinsi", Parameters[1] },
                                        { "hinsi2", Parameters[2] },
                                    };
                                    MorphData.Item.Add(T1);
                                    MR.MorphList.Add(T1);
                                    MR.MorphList_Original.Add(T1);
                                }
                            }
                        }
                        else
                        {
                            // Tokens without a reading are listed with spokenForm "*", which
                            // RubiProcedure renders without ruby. Their surface goes into the
                            // reading text unchanged.
                            Dictionary<string, string> T2 = new Dictionary<string, string>()
                            {
                                { "writtenForm", Parameters[0] },
                                { "spokenForm", Masked ? "":"*" },
                                { "hinsi", Parameters[1] },
                                { "hinsi2", Parameters[2] },
                            };
                            MorphData.Item.Add(T2);
                            MR.MorphList.Add(T2);
                            MR.MorphList_Original.Add(T2);
                            outText += Parameters[0].Trim();
                        }
                    }

                }
                // MorphData serialises the entries added to MorphData.Item, which RubiProcedure
                // stores as Morpheme.
                MR.KanaData = outText;
                MR.MorphData = MorphData.Text;
            }
            return MR;
        }


    }
}
