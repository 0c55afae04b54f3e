/*
 * Shared helpers for a Windows Forms program. Japanese strings are converted between widths and
 * kana through the Win32 LCMapStringW call, with a Visual Basic fallback. A TextBox subclass turns
 * IME window messages into typed events, a key/value store saves itself as XML, and plain records
 * carry input, display and author data. Byte arrays are encrypted with AES-CBC using a key and IV
 * built from two strings. Two thin wrappers over Newtonsoft.Json keep a dictionary or list as the
 * live state and re-serialize it on every read of Text. CryptModule needs Initialize before
 * encrypting, and JsonConverter needs Text set before its dictionary methods are used.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using NMeCab;
using Newtonsoft.Json;
using System.IO.Ports;
using System.Net.Sockets;

namespace TelvaNia
{
    /// <summary>
    /// コンポーネント類
    /// </summary>
    /// <remarks></remarks>
    public class Minovel_Components
    {
        /// <summary>
        /// Members take the values 0, 1 and 2 in declaration order (Collapsed, Hidden, Visible), so
        /// any cast to or from int depends on this order staying as it is.
        /// </summary>
        public enum Visibility
        {
            Collapsed, // 外部から見えないようにする
            Hidden, // 見えないが動作しているのでレイアウトに関係する
            Visible
        }

        /// <summary>
        /// LCMapStringW の変換フラグ
        /// </summary>
        public enum dwMapFlags : uint
        {
            /// <summary>
            /// Each value is a single bit, so members can be OR-ed together, as Han2ZenHira does
            /// with LCMAP_FULLWIDTH | LCMAP_HIRAGANA. The value passes unchanged as a uint to
            /// LCMapStringW. The fallback path in StringConvert reacts only to LCMAP_FULLWIDTH,
            /// LCMAP_HIRAGANA, LCMAP_KATAKANA and LCMAP_HALFWIDTH and ignores every other bit.
            /// </summary>
            NORM_IGNORECASE = 0x1,
            NORM_IGNORENONSPACE = 0x2,
            NORM_IGNORESYMBOLS = 0x4,
            LCMAP_LOWERCASE = 0x100,
            LCMAP_UPPERCASE = 0x200,
            LCMAP_SORTKEY = 0x400,
            LCMAP_BYTEREV = 0x800,
            SORT_STRINGSORT = 0x1000,
            NORM_IGNOREKANATYPE = 0x10000,
            NORM_IGNOREWIDTH = 0x20000,
            LCMAP_HIRAGANA = 0x100000,
            LCMAP_KATAKANA = 0x200000,
            LCMAP_HALFWIDTH = 0x400000,
            LCMAP_FULLWIDTH = 0x800000,
            LCMAP_LINGUISTIC_CASING = 0x1000000,
            LCMAP_SIMPLIFIED_CHINESE = 0x2000000,
            LCMAP_TRADITIONAL_CHINESE = 0x4000000
        }

        /// <summary>
        /// フォルダ選択ダイアログを表示
        /// </summary>
        /// <param name="InitFolder">初期表示フォルダ</param>
        /// <param name="Description">ダイアログの説明文</param>
        /// <returns>選択されたフォルダのパス、キャンセル時は"false"</returns>
        public static string SelectDirectory(string InitFolder, string Description)
        {
            // Holds either the chosen folder path or the literal text "false". Callers must
            // compare with that string, because a cancelled dialog never returns an empty string
            // or null.
            string result = "";
            var fbd = new FolderBrowserDialog();
            fbd.Description = Description;
            // Browsing is rooted at the desktop, and InitFolder is preselected through
            // SelectedPath.
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            fbd.SelectedPath = InitFolder;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                result = fbd.SelectedPath;
            }
            else
            {
                result = "false";
            }
            // The dialog is disposed only after SelectedPath has been copied into result, on both
            // the OK and the cancel path.
            fbd.Dispose();
            return result;
        }

        /// <summary>
        /// 文字列を指定フラグで変換
        /// </summary>
        /// <param name="str">変換元文字列</param>
        /// <param name="flags">変換フラグ</param>
        /// <returns>変換後の文字列</returns>
        public static string StringConvert(string str, dwMapFlags flags)
        {
            // The locale passed to LCMapStringW is the current culture's LCID, so the native
            // mapping follows the user's culture settings rather than a fixed locale.
            var ci = System.Globalization.CultureInfo.CurrentCulture;
            // Buffer of spaces sized at four characters per source character plus four, so a
            // mapping that grows the text still fits. For example, a 2-character input gets a
            // 12-character buffer, and an empty input gets a 4-character one.
            string result = new string(' ', str.Length * 4 + 4);
            try
            {
                // LCMapStringW returns the number of characters it produced, and Substring cuts
                // result to that length. A return of 0, which Win32 uses for failure, yields an
                // empty string rather than an exception.
                result = result.Substring(0, NativeMethods.LCMapStringW(ci.LCID, (uint)flags, str, str.Length, result, result.Length));
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // No kernel32 (Mono): VB's StrConv maps the same way; width before kana, kana before narrowing.
                string s = str;
                // Each requested flag is applied in turn to the output of the previous step, using
                // a fixed locale ID. Zen2HanKata (HALFWIDTH | KATAKANA) therefore converts to
                // katakana first and narrows afterwards, and Han2ZenHira widens before turning the
                // text into hiragana.
                if ((flags & dwMapFlags.LCMAP_FULLWIDTH) != 0) s = Microsoft.VisualBasic.Strings.StrConv(s, Microsoft.VisualBasic.VbStrConv.Wide, 0x411);
                if ((flags & dwMapFlags.LCMAP_HIRAGANA) != 0) s = Microsoft.VisualBasic.Strings.StrConv(s, Microsoft.VisualBasic.VbStrConv.Hiragana, 0x411);
                if ((flags & dwMapFlags.LCMAP_KATAKANA) != 0) s = Microsoft.VisualBasic.Strings.StrConv(s, Microsoft.VisualBasic.VbStrConv.Katakana, 0x411);
                if ((flags & dwMapFlags.LCMAP_HALFWIDTH) != 0) s = Microsoft.VisualBasic.Strings.StrConv(s, Microsoft.VisualBasic.VbStrConv.Narrow, 0x411);
                // Only the fallback path reaches here. A flag set with none of the four handled
                // bits returns the input unchanged.
                result = s;
            }
            // When the native call succeeds, this is the truncated buffer from the try block.
            return result;
        }

        /// <summary>
        /// 半角を全角に変換
        /// </summary>
        public static string Han2Zen(string str)
        {
            // Widens half-width characters with no kana change.
            return StringConvert(str, dwMapFlags.LCMAP_FULLWIDTH);
        }

        /// <summary>
        /// 半角を全角ひらがなに変換
        /// </summary>
        public static string Han2ZenHira(string str)
        {
            // Widening is requested together with hiragana, so half-width katakana comes out as
            // full-width hiragana in one call.
            return StringConvert(str, dwMapFlags.LCMAP_FULLWIDTH | dwMapFlags.LCMAP_HIRAGANA);
        }

        /// <summary>
        /// 全角を半角カタカナに変換
        /// </summary>
        public static string Zen2HanKata(string str)
        {
            // Requests half-width katakana output; on the fallback path hiragana is first turned
            // into katakana and then narrowed.
            return StringConvert(str, dwMapFlags.LCMAP_HALFWIDTH | dwMapFlags.LCMAP_KATAKANA);
        }

        /// <summary>
        /// 全角カタカナに変換
        /// </summary>
        public static string Zen2ZanKata(string str)
        {
            // Requests full-width katakana, combining the widening and katakana bits.
            return StringConvert(str, dwMapFlags.LCMAP_FULLWIDTH | dwMapFlags.LCMAP_KATAKANA);
        }

        /// <summary>
        /// 日時をUNIX時間（秒）に変換
        /// </summary>
        /// <param name="t_Time">変換対象日時</param>
        /// <returns>1970/1/1からの経過秒数</returns>
        public static double GetTimeUnixFormat(DateTime t_Time)
        {
            // The epoch is built with DateTimeKind.Unspecified; the subtraction below compares
            // ticks only, so the input must be in UTC before subtracting.
            var unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // A Local or Unspecified input is treated as local time and shifted to UTC; a Utc
            // input is unchanged. For example, 1970-01-01 00:01:00 UTC gives 60.
            t_Time = t_Time.ToUniversalTime();
            // TotalSeconds keeps fractions, so half a second past the epoch returns 0.5, and dates
            // before 1970 return negative values.
            return (t_Time - unixEpoch).TotalSeconds;
        }

        #region カスタムコントロール
        /// <summary>
        /// IMMクラス付き文字入力ボックスを提供するクラス
        /// </summary>
        public class IMMTextBox : TextBox
        {
            #region "API 定義"
            /// <summary>
            /// The WM_IME_* values are window message IDs compared against Message.Msg in WndProc,
            /// and the GCS_* values are bits tested in the message's LParam and passed as dwIndex
            /// to ImmGetCompositionString.
            /// </summary>
            private const int WM_IME_COMPOSITION = 0x10F; //文字入力を表すメッセージ
            private const int WM_IME_STARTCOMPOSITION = 0x10D; //IME入力開始を表すメッセージ
            private const int WM_IME_ENDCOMPOSITION = 0x10E; //IME入力終了を表すメッセージ
            private const int WM_IME_NOTIFY = 0x282; //IME入力を表すメッセージ
            private const int GCS_COMPREADSTR = 0x0001; //入力文字のひらがなを取得
            private const int GCS_COMPREADATTR = 0x0002;
            private const int GCS_COMPREADCLAUSE = 0x0004;
            private const int GCS_COMPSTR = 0x0008; //入力文字のカタカナを取得
            private const int GCS_COMPATTR = 0x0010;
            private const int GCS_COMPCLAUSE = 0x0020;
            private const int GCS_CURSORPOS = 0x0080;
            private const int GCS_DELTASTART = 0x0100;
            private const int GCS_RESULTREADSTR = 0x0200; //入力文字のひらがなを取得
            private const int GCS_RESULTREADCLAUSE = 0x0400;
            private const int GCS_RESULTSTR = 0x0800; //入力文字のカタカナを取得
            private const int GCS_RESULTCLAUSE = 0x1000;
            #endregion

            /// <summary>
            /// IME入力文字列変更イベント
            /// </summary>
            /// <param name="sender">イベント発生時に、イベント要素の参照を格納(event-handler)</param>
            /// <param name="e">イベントデータ(event-handler)</param>
            /// <remarks>入力文字が変換途中の場合にはひらがな、カタカナイベントともに発生</remarks>
            [Serializable()]
            public class ImeCompositionEventArgs : EventArgs
            {
                /// <summary>
                /// Null unless a string is passed to the constructor. Every event raised in WndProc
                /// passes a non-null string, either "" or text read from the IME.
                /// </summary>
                private string str = null;
                /// <summary>
                /// The optional parameter lets the args be built with no text, which leaves
                /// InputString null.
                /// </summary>
                public ImeCompositionEventArgs(string str = null)
                {
                    this.str = str;
                }

                public string InputString
                {
                    get { return str; }
                    set { str = value; }
                }

                /// <summary>
                /// Returns the raw text, so it can return null when the args were built without a
                /// string.
                /// </summary>
                public override string ToString()
                {
                    return str;
                }
            }

            /// <summary>
            /// Shared signature for all eight IME events on this control.
            /// </summary>
            public delegate void ImeCompositionEventHandler(object sender,
               ImeCompositionEventArgs e);

            /// <summary>
            /// IME入力文字列変更ひらがなイベント
            /// </summary>
            public event ImeCompositionEventHandler ImeCompositionHira;

            /// <summary>
            /// IME入力文字列変更カタカナイベント
            /// </summary>
            public event ImeCompositionEventHandler ImeCompositionKata;

            /// <summary>
            /// IME入力文字列変更ひらがなイベント
            /// </summary>
            /// <remarks>入力文字が変換確定された場合にのみひらがなイベントが発生</remarks>
            public event ImeCompositionEventHandler ImeCompositedHira;

            /// <summary>
            /// IME入力文字列変更カタカナイベント
            /// </summary>
            /// <remarks>入力文字が変換確定された場合にのみカタカナイベントが発生</remarks>
            public event ImeCompositionEventHandler ImeCompositedKata;

            /// <summary>
            /// IME文字入力イベント
            /// </summary>
            public event ImeCompositionEventHandler ImeInputText;

            /// <summary>
            /// IME入力開始イベント
            /// </summary>
            /// <remarks>IME入力開始時のみ発生</remarks>
            public event ImeCompositionEventHandler ImeCompositionStart;

            /// <summary>
            /// IME入力終了イベント
            /// </summary>
            /// <remarks>IME入力終了時のみ発生</remarks>
            public event ImeCompositionEventHandler ImeCompositionEnd;

            /// <summary>
            /// IME入力イベント
            /// </summary>
            /// <remarks>文字まで指定だが、なにか作った文字を"取消"したり、変換文字を取消したり、"半分に"した時も入力通知があるため、実運用時には状態を利用する留意が必要</remarks>
            public event ImeCompositionEventHandler ImeNotify;

            #region "Windowsメッセージ"
            /// <summary>
            /// Windowsメッセージをこの下位制御で取得しイベント通知を行うプロシージャ
            /// </summary>
            /// <param name="m">押されたキーに対応するWindowsメッセージ</param>
            /// <remarks>.NET環境で提供されているキー操作イベントでは用をなさないため、Windowsメッセージで監視している</remarks>
            protected override void WndProc(ref Message m)
            {
                // The base TextBox handles the message first, so the control's own text and caret
                // are already updated when any IME event below is raised.
                base.WndProc(ref m);
                //IME入力開始である場合、IME入力開始イベントを発行する
                if (ImeCompositionStart != null && m.Msg == WM_IME_STARTCOMPOSITION)
                {
                    // Start, end and notify events carry an empty string; they only signal that
                    // the message arrived.
                    this.ImeCompositionStart(this,
                        new ImeCompositionEventArgs(""));
                }

                //IME入力終了である場合、IME入力終了イベントを発行する
                if (ImeCompositionEnd != null && m.Msg == WM_IME_ENDCOMPOSITION)
                {
                    this.ImeCompositionEnd(this,
                        new ImeCompositionEventArgs(""));
                }

                //IME入力である場合、IME入力イベントを発行する
                if (ImeNotify != null && m.Msg == WM_IME_NOTIFY)
                {
                    this.ImeNotify(this,
                        new ImeCompositionEventArgs(""));
                }

                //カタカナ入力である場合、カタカナ入力イベントを発行する
                if (ImeCompositedKata != null &&
                    m.Msg == WM_IME_COMPOSITION &&
                    ((int)m.LParam & GCS_RESULTREADSTR) > 0)
                {
                    // Gets the input context of this control's window; the handle is held as an
                    // int, matching the NativeMethods signatures.
                    int hIMC = NativeMethods.ImmGetContext(Handle);
                    // With a null buffer and length 0 the call only reports the size of the
                    // result-reading string. The code treats this size as bytes.
                    int dwSize = NativeMethods.ImmGetCompositionString(hIMC, GCS_RESULTREADSTR, null, 0);
                    if (dwSize > 0)
                    {
                        // The byte count is halved to get UTF-16 characters. For example, a
                        // reported size of 6 gives a 3-character builder, and ToString(0, 3) then
                        // takes exactly those characters.
                        StringBuilder sb = new StringBuilder(dwSize / 2);
                        NativeMethods.ImmGetCompositionString(hIMC, GCS_RESULTREADSTR, sb, dwSize);
                        NativeMethods.ImmReleaseContext(Handle, hIMC);
                        if (ImeCompositedKata != null)
                        {
                            // ImeCompositedKata receives the reading string of the committed
                            // result (GCS_RESULTREADSTR), not the committed text itself.
                            this.ImeCompositedKata(this,
                                new ImeCompositionEventArgs(sb.ToString(0, dwSize / 2)));
                        }
                    }
                    // This release runs whether or not any text was found, so a size of 0 still
                    // releases the context.
                    NativeMethods.ImmReleaseContext(Handle, hIMC);
                }

                //その他の入力である場合、その他入力イベントを発行する
                if (ImeInputText != null &&
                    m.Msg == WM_IME_COMPOSITION &&
                    ((int)m.LParam & GCS_RESULTREADSTR) > 0)
                {
                    // This block is entered when LParam has the GCS_RESULTREADSTR bit, but it
                    // reads GCS_COMPSTR. ImeInputText therefore gets the current composition
                    // string at the moment a result reading is reported.
                    int hIMC = NativeMethods.ImmGetContext(Handle);
                    int dwSize = NativeMethods.ImmGetCompositionString(hIMC, GCS_COMPSTR, null, 0);
                    if (dwSize > 0)
                    {
                        StringBuilder sb = new StringBuilder(dwSize / 2);
                        NativeMethods.ImmGetCompositionString(hIMC, GCS_COMPSTR, sb, dwSize);
                        NativeMethods.ImmReleaseContext(Handle, hIMC);
                        if (ImeInputText != null)
                        {
                            this.ImeInputText(this,
                                new ImeCompositionEventArgs(sb.ToString(0, dwSize / 2)));
                        }
                    }
                    NativeMethods.ImmReleaseContext(Handle, hIMC);
                }

                //変換確定した入力がカタカナ入力である場合、べた書きカタカナ入力イベントを発行する
                if (ImeCompositedHira != null &&
                    m.Msg == WM_IME_COMPOSITION &&
                    ((int)m.LParam & GCS_RESULTSTR) > 0)
                {
                    // ImeCompositedHira receives the committed result string itself
                    // (GCS_RESULTSTR), so it fires once per commit with the final converted text.
                    int hIMC = NativeMethods.ImmGetContext(Handle);
                    int dwSize = NativeMethods.ImmGetCompositionString(hIMC, GCS_RESULTSTR, null, 0);
                    if (dwSize > 0)
                    {
                        StringBuilder sb = new StringBuilder(dwSize / 2);
                        NativeMethods.ImmGetCompositionString(hIMC, GCS_RESULTSTR, sb, dwSize); ;
                        NativeMethods.ImmReleaseContext(Handle, hIMC);
                        if (ImeCompositedHira != null)
                        {
                            this.ImeCompositedHira(this,
                                new ImeCompositionEventArgs(sb.ToString(0, dwSize / 2)));
                        }
                    }
                    NativeMethods.ImmReleaseContext(Handle, hIMC);
                }
                //カタカナ入力である場合、カタカナ入力イベントを発行する
                if (ImeCompositionKata != null &&
                    m.Msg == WM_IME_COMPOSITION &&
                    ((int)m.LParam & GCS_COMPREADSTR) > 0)
                {
                    // ImeCompositionKata receives the reading of the text still being composed
                    // (GCS_COMPREADSTR), so it fires repeatedly while the user types.
                    int hIMC = NativeMethods.ImmGetContext(Handle);
                    int dwSize = NativeMethods.ImmGetCompositionString(hIMC, GCS_COMPREADSTR, null, 0);
                    if (dwSize > 0)
                    {
                        StringBuilder sb = new StringBuilder(dwSize / 2);
                        NativeMethods.ImmGetCompositionString(hIMC, GCS_COMPREADSTR, sb, dwSize);
                        NativeMethods.ImmReleaseContext(Handle, hIMC);
                        if (ImeCompositionKata != null)
                        {
                            this.ImeCompositionKata(this,
                                new ImeCompositionEventArgs(sb.ToString(0, dwSize / 2)));
                        }
                    }
                    NativeMethods.ImmReleaseContext(Handle, hIMC);
                }

                //ひらがな入力である場合、ひらがな入力イベントを発行する
                if (ImeCompositionHira != null &&
                    m.Msg == WM_IME_COMPOSITION &&
                    ((int)m.LParam & GCS_COMPSTR) > 0)
                {
                    // ImeCompositionHira receives the in-progress composition string (GCS_COMPSTR)
                    // as it currently appears. One WM_IME_COMPOSITION can raise several events in
                    // this fixed order: CompositedKata, InputText, CompositedHira,
                    // CompositionKata, CompositionHira.
                    int hIMC = NativeMethods.ImmGetContext(Handle);
                    int dwSize = NativeMethods.ImmGetCompositionString(hIMC, GCS_COMPSTR, null, 0);
                    if (dwSize > 0)
                    {
                        StringBuilder sb = new StringBuilder(dwSize / 2);
                        NativeMethods.ImmGetCompositionString(hIMC, GCS_COMPSTR, sb, dwSize);
                        NativeMethods.ImmReleaseContext(Handle, hIMC);
                        if (ImeCompositionHira != null)
                        {
                            this.ImeCompositionHira(this,
                                new ImeCompositionEventArgs(sb.ToString(0, dwSize / 2)));
                        }
                    }
                    NativeMethods.ImmReleaseContext(Handle, hIMC);
                }

                //変換確定した文字がない場合、べた書きカタカナ入力イベントを発行する（消化入力された場合に空文字を送出）
                if (ImeCompositedKata != null &&
                    m.Msg == WM_IME_COMPOSITION &&
                    (int)m.LParam == 0)
                {
                    //ひらがな入力イベントで空文字を送出
                    if (ImeCompositionHira != null)
                    {
                        // Reached only when LParam is exactly 0, which carries no GCS bits. Every
                        // subscribed text event then receives "" so listeners can clear what they
                        // display. The whole block runs only if ImeCompositedKata has a handler,
                        // so without one no empty notifications are sent.
                        this.ImeCompositionHira(this,
                            new ImeCompositionEventArgs(""));
                    }
                    //カタカナ入力イベントで空文字を送出
                    if (ImeCompositionKata != null)
                    {
                        this.ImeCompositionKata(this,
                            new ImeCompositionEventArgs(""));
                    }
                    //べた書きひらがな入力イベントで空文字を送出
                    if (ImeCompositedHira != null)
                    {
                        this.ImeCompositedHira(this,
                            new ImeCompositionEventArgs(""));
                    }
                    //その他入力イベントで空文字を送出
                    if (ImeInputText != null)
                    {
                        this.ImeInputText(this,
                            new ImeCompositionEventArgs(""));
                    }
                    //べた書きカタカナ入力イベントで空文字を送出
                    if (ImeCompositedKata != null)
                    {
                        this.ImeCompositedKata(this,
                            new ImeCompositionEventArgs(""));
                    }
                }
            }
            #endregion

            /// <summary>
            /// 表示設定
            /// </summary>
            /// <remarks></remarks>
            private void InitializeComponent()
            {
                this.SuspendLayout();
                this.ResumeLayout(false);
            }

            /// <summary>
            /// Arrow keys are seen here before the TextBox consumes them, so they can also be
            /// reported through KeyPress.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if ((keyData == Keys.Left))
                {
                    // The characters '%', '\'', '&' and '(' have codes 37, 39, 38 and 40, the same
                    // numbers as Keys.Left, Right, Up and Down. A KeyPress handler therefore
                    // receives the arrow's key code as KeyChar.
                    this.OnKeyPress(new KeyPressEventArgs('%'));
                }
                if ((keyData == Keys.Right))
                {
                    this.OnKeyPress(new KeyPressEventArgs('\''));
                }
                if ((keyData == Keys.Up))
                {
                    this.OnKeyPress(new KeyPressEventArgs('&'));
                }
                if ((keyData == Keys.Down))
                {
                    this.OnKeyPress(new KeyPressEventArgs('('));
                }
                // The base result is returned unchanged, so the arrow keys still move the caret as
                // usual after the synthetic KeyPress.
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }
        #endregion

        /// <summary>
        /// 設定データ管理クラス
        /// </summary>
        /// <remarks></remarks>
        public class ConfigDataManager
        {

            /// <summary>
            /// ParamKey and ParamValue are parallel lists: the value for ParamKey[i] is
            /// ParamValue[i]. SetValue and LoadSetingFile keep them the same length by always
            /// adding or replacing entries in pairs.
            /// </summary>
            public List<string> ParamKey = new List<string>();
            public List<string> ParamValue = new List<string>();

            /// <summary>
            /// 全設定をクリア
            /// </summary>
            /// <remarks></remarks>
            public void ClearSetting()
            {
                // New list objects replace the old ones, so any caller that kept a reference to
                // the previous lists still sees the old contents.
                ParamKey = new List<string>();
                ParamValue = new List<string>();
            }

            /// <summary>
            /// 設定ファイルを保存
            /// </summary>
            /// <param name="filename">ファイル名を絶対パスで指定すること</param>
            /// <remarks></remarks>
            public void SaveSetingFile(string filename)
            {
                // XML
                try
                {
                    // Writes UTF-8 XML to the given path, overwriting any existing file there.
                    var xw = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
                    xw.Formatting = System.Xml.Formatting.Indented;
                    // The argument true writes standalone="yes" into the XML declaration.
                    xw.WriteStartDocument(true);
                    xw.WriteStartElement("Minovel");
                    for (int i = 0; i < ParamKey.Count; i++)
                    {
                        // Each pair becomes a TOOLPARAM element with text "key:value" under the
                        // root element. A key containing ':' will not load back the same way,
                        // because loading splits at the first colon.
                        xw.WriteElementString("TOOLPARAM", ParamKey[i] + ":" + ParamValue[i]);
                    }

                    xw.WriteEndElement();
                    xw.WriteEndDocument();
                    xw.Close();
                }
                catch
                {
                }
            }

            /// <summary>
            /// 設定ファイルを読み込みます
            /// </summary>
            /// <param name="filename">ファイル名を絶対パスで指定すること</param>
            /// <remarks></remarks>
            public void LoadSetingFile(string filename)
            {
                // XML
                try
                {
                    // Any exception in reading or parsing is swallowed by the empty catch, so a
                    // missing or broken file leaves already-loaded entries in place with no error
                    // reported.
                    var xr = new XmlTextReader(filename);
                    // With no resolver, references to external resources in the file are not
                    // fetched.
                    xr.XmlResolver = null;
                    while (xr.Read())
                    {
                        if (xr.NodeType == XmlNodeType.Element)
                        {
                            if (xr.LocalName.Equals("TOOLPARAM"))
                            {
                                // The text is split at the first colon only (at most 2 parts), so
                                // values may contain colons. For example, "Font:Gothic:12" gives
                                // key "Font" and value "Gothic:12".
                                var param = xr.ReadString().Split(new[] { ':' }, 2);
                                // Element text with no colon yields a single part and is skipped.
                                if (param.Count() >= 2)
                                {
                                    // Loading merges into the current lists instead of clearing
                                    // them. A key repeated in the file, or already set in memory,
                                    // ends up with the last value read, so call ClearSetting first
                                    // for a fresh load.
                                    int i = ParamKey.IndexOf(param[0]);
                                    if (i < 0)
                                    {
                                        ParamKey.Add(param[0]);
                                        ParamValue.Add(param[1]);
                                    }
                                    else
                                    {
                                        ParamKey[i] = param[0];
                                        ParamValue[i] = param[1];
                                    }
                                }
                            }
                        }
                    }

                    // Reached only if the whole file was read without an exception.
                    xr.Close();
                }
                catch
                {
                }
            }

            /// <summary>
            /// パラメータ値を設定
            /// </summary>
            /// <param name="Key">指定項目名</param>
            /// <param name="Value">パラメータ値</param>
            /// <remarks></remarks>
            public void SetValue(string Key, string Value)
            {
                // Lookup is List.IndexOf, an ordinal, case-sensitive linear search, so "Port" and
                // "port" are separate keys.
                int i = ParamKey.IndexOf(Key);
                if (i < 0)
                {
                    ParamKey.Add(Key);
                    ParamValue.Add(Value);
                }
                else
                {
                    // The key is rewritten with an equal string, so only the value actually
                    // changes for an existing key.
                    ParamKey[i] = Key;
                    ParamValue[i] = Value;
                }
            }

            /// <summary>
            /// パラメータ値を取得
            /// </summary>
            /// <param name="Key">指定項目名</param>
            /// <param name="Default">指定項目が存在しない際は指定文字列で返す</param>
            /// <returns>パラメータ値</returns>
            /// <remarks></remarks>
            public string GetValue(string Key, string Default)
            {
                // Same ordinal, case-sensitive search as SetValue. A stored value is returned even
                // if it is empty; Default is used only when the key is absent.
                int i = ParamKey.IndexOf(Key);
                if (i < 0)
                {
                    return Default;
                }
                else
                {
                    return ParamValue[i];
                }
            }

            /// <summary>
            /// パラメータ値を取得
            /// </summary>
            /// <param name="Key">指定項目名</param>
            /// <returns>パラメータ値（存在しない場合は空文字）</returns>
            /// <remarks></remarks>
            public string GetValue(string Key)
            {
                // An absent key therefore reads as "", the same as a key stored with an empty
                // value.
                return GetValue(Key, "");
            }

        }

        /// <summary>
        /// Plain property record for one input entry. EditCount is the only numeric member; every
        /// other member is a string.
        /// </summary>
        public class InputDataClass
        {
            public string InputText { get; set; }          // 丸文字列
            public string InputName { get; set; }          // 入力者名
            public string AuthorID { get; set; }           // 入力者ID
            public string InputID { get; set; }            // 入力文ID
            public string VoiceStatus { get; set; }        // 音声状態
            public int EditCount { get; set; }              // 編集数
            public string CommStatus { get; set; }         // 文連携状態
            public string VoiceType { get; set; }          // 音声発声タイプ
        }

        /// <summary>
        /// Plain property record for one displayed sentence. Besides text variants and IDs, it
        /// carries a colour as uint, two timestamps as double and several bool flags.
        /// </summary>
        public class ViewDataClass
        {
            public string MsgID { get; set; }        // 文ID
            public string MsgType { get; set; }      // 文メッセージ種類 "User:発言 / System:システム通知"
            public string MsgData { get; set; }      // 文メッセージ
            public string MsgFirstData { get; set; } // 文第1軸
            public string MsgFirstDataEx { get; set; } // 文第1軸（記号付き）
            public string MsgSubData { get; set; }   // 文第2軸
            public string MsgTranslateData { get; set; } // 翻訳文メッセージ
            public string AuthorID { get; set; }    // 入力者ID
            public string MsgData_FIN { get; set; }  // 確定文メッセージ（点字用）
            public string MsgSubData_FIN { get; set; }  // 確定読みメッセージ（点字用）
            /// <summary>
            /// Stored as an unsigned integer rather than a Color, so any conversion to a drawing
            /// colour happens where the value is used.
            /// </summary>
            public uint MsgForeColor { get; set; }       // 文表示色
            public bool Enabled { get; set; }       // 有効フラグ
            public string LockerID { get; set; }     // ロック入力者
            public bool AlreadyFinalized { get; set; } // 早期確定済みフラグ
            public bool CarrigeReturn { get; set; } // 改行要求フラグ
            public string FileName { get; set; }       // 字幕ファイル名 

            /// <summary>
            /// Both dates are doubles, the same type GetTimeUnixFormat returns.
            /// </summary>
            public double LastDate { get; set; }  // 最終アクセス日時
            public double FirstDate { get; set; } // 初回アクセス日時

            public string LastStatus { get; set; } // 最終参照情報（AC：採択、KP：保持、RM：退避、RP：再利用、RO：再採択）

            public bool DataWasFin { get; set; } // 確定文サーバに送信した
        }

        /// <summary>
        /// Plain property record for a connected author or tool. IP and Port are kept as strings,
        /// so any parsing to numbers happens where they are used.
        /// </summary>
        public class AuthorClass
        {
            public string ID { get; set; }  // 入力者ID
            public string Name { get; set; }  // 入力者名
            public string IP { get; set; }  // 接続先IPアドレス
            public string Port { get; set; }  // 接続先ポート番号
            public string CommType { get; set; } // 接続先接続種類（R：読み、F：確定文）
            public string ToolName { get; set; } // 接続先ツール名(EMAS/EMAC連携用)
            public string Ch { get; set; } // 接続先チャンネル(EMAS/EMAC連携用)
            public string Group { get; set; } // 接続先ツールのグループ番号
        }

        /// <summary>
        /// Platform-invoke declarations used by IMMTextBox.WndProc and StringConvert.
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// Returns the input context for a window as an int, which ImmGetCompositionString and
            /// ImmReleaseContext take back.
            /// </summary>
            [DllImport("Imm32.dll", EntryPoint = "ImmGetContext", CharSet = CharSet.Unicode)]
            internal static extern int ImmGetContext(IntPtr hWnd);
            /// <summary>
            /// Reports the needed size when lpBuf is null and dwBufLen is 0; otherwise it fills
            /// lpBuf with up to dwBufLen of data.
            /// </summary>
            [DllImport("Imm32.dll", EntryPoint = "ImmGetCompositionString", CharSet = CharSet.Unicode)]
            internal static extern int ImmGetCompositionString(int hIMC, int dwIndex, StringBuilder lpBuf, int dwBufLen);
            [DllImport("Imm32.dll", EntryPoint = "ImmReleaseContext", CharSet = CharSet.Unicode)]
            internal static extern bool ImmReleaseContext(IntPtr hWnd, int hIMC);
            /// <summary>
            /// When kernel32 or this entry point cannot be loaded, the resulting
            /// DllNotFoundException or EntryPointNotFoundException is caught in StringConvert,
            /// which then switches to the VB path.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "LCMapStringW")]
            internal static extern int LCMapStringW(int Locale, uint dwMapFlags, [MarshalAs(UnmanagedType.LPWStr)] string lpSrcStr, int cchSrc, [MarshalAs(UnmanagedType.LPWStr)] string lpDestStr, int cchDest);
        }
    }

    /// <summary>
    /// AES-128 helper. Initialize fills the 16-byte key and IV arrays, and EncryptAES and
    /// DecryptAES both read them, so Initialize must run before either.
    /// </summary>
    public class CryptModule
    {
        /// <summary>
        /// Both arrays are fixed at 16 bytes, which matches the 128-bit key and block size set in
        /// EncryptAES and DecryptAES.
        /// </summary>
        byte[] bytesKey = new byte[16];
        byte[] bytesIV = new byte[16];
        /// <summary>
        /// Key length in bits. Dividing by 8 gives the 16 bytes filled by the loops in Initialize.
        /// </summary>
        int AESKey = 128; // [bit]
        public void Initialize(string InputVector, string CryptKey)
        {
            // AES-128
            if (CryptKey.Length == 0)
            {
                // An empty key string is replaced by a fixed built-in string, and an empty IV
                // string likewise below. A null argument is not handled here: reading Length
                // throws.
                CryptKey = "password";
            }
            if (InputVector.Length == 0)
            {
                InputVector = "inputvector";
            }
            // Both strings are taken as UTF-8 bytes, so a non-ASCII character takes more than one
            // of the 16 key or IV bytes.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(CryptKey);
            byte[] bytes2 = System.Text.Encoding.UTF8.GetBytes(InputVector);
            // Runs i from 0 to 15. Bytes past the 16th are dropped, and a shorter input is
            // repeated to fill the rest.
            for (int i = 0, loopTo = AESKey / 8 - 1; i <= loopTo; i++)
            {
                if (i < bytes.Length)
                {
                    bytesKey[i] = bytes[i];
                }
                else
                {
                    // Copies from bytesKey itself, which already holds the input in its first
                    // positions, so the pattern repeats. For example, with 5 input bytes, index 5
                    // takes byte 0, index 6 takes byte 1, and index 15 takes byte 0.
                    bytesKey[i] = (byte)bytesKey[i % bytes.Length];
                }
            }
            for (int i = 0, loopTo1 = AESKey / 8 - 1; i <= loopTo1; i++)
            {
                if (i < bytes2.Length)
                {
                    bytesIV[i] = bytes2[i];
                }
                else
                {
                    // The IV repeats straight from the source bytes. For example, with 11 input
                    // bytes, index 11 takes byte 0 and index 15 takes byte 4.
                    bytesIV[i] = (byte)bytes2[i % bytes2.Length];
                }
            }
        }

        /// <summary>
        /// Encrypts with the key and IV from Initialize. Because the IV is fixed per instance, the
        /// same plaintext always produces the same ciphertext.
        /// </summary>
        public byte[] EncryptAES(byte[] src)
        {
            // 暗号化
            var aes = new System.Security.Cryptography.AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = AESKey;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            // Zero padding extends the output to a multiple of 16 bytes. For example, 20 input
            // bytes give 32 output bytes, and an input that is already 32 bytes gets no extra
            // block.
            aes.Padding = System.Security.Cryptography.PaddingMode.Zeros;
            aes.IV = bytesIV;
            aes.Key = bytesKey;
            // A new provider and encryptor are created on every call; no cipher state is kept
            // between calls.
            var encrypt = aes.CreateEncryptor();
            try
            {
                // TransformFinalBlock processes the whole array in one call, including the padded
                // last block.
                return encrypt.TransformFinalBlock(src, 0, src.Length);
            }
            finally
            {
                if (encrypt != null)
                {
                    encrypt.Dispose();
                }
            }
        }

        /// <summary>
        /// Decrypts data made by EncryptAES with the same Initialize arguments. The input length
        /// must be a multiple of 16 bytes.
        /// </summary>
        public byte[] DecryptAES(byte[] src)
        {
            var aes = new System.Security.Cryptography.AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = AESKey;
            aes.Mode = System.Security.Cryptography.CipherMode.CBC;
            aes.Padding = System.Security.Cryptography.PaddingMode.Zeros;
            aes.IV = bytesIV;
            aes.Key = bytesKey;
            var decrypt = aes.CreateDecryptor();
            try
            {
                // With PaddingMode.Zeros, decryption does not strip the padding, so the plaintext
                // comes back with trailing zero bytes up to the block boundary; callers must trim
                // them, for example before decoding text.
                return decrypt.TransformFinalBlock(src, 0, src.Length);
            }
            finally
            {
                if (decrypt != null)
                {
                    decrypt.Dispose();
                }
            }
        }

        /// <summary>
        /// Holds a MeCabParam in a public field; nothing in this class sets or uses it.
        /// </summary>
        public class Mecab
        {
            public MeCabParam MecabUnit;
        }
    }

    /// <summary>
    /// JSONデータ変換クラス
    /// </summary>
    /// <remarks></remarks>
    public class JsonConverter
    {
        #region "デコードタグ集"
        /// <summary>
        /// タグ指定用の定数集
        /// </summary>
        /// <remarks></remarks>
        public static class JsonTagLabel
        {
            /// <summary>
            /// メソッド
            /// </summary>
            /// <remarks></remarks>
            public const string Method = "Method";
            /// <summary>
            /// アクション
            /// </summary>
            /// <remarks></remarks>
            public const string Action = "Action";
            /// <summary>
            /// ターゲット
            /// </summary>
            /// <remarks></remarks>
            public const string Target = "Target";
            /// <summary>
            /// モード
            /// </summary>
            /// <remarks></remarks>
            public const string Mode = "Mode";
            /// <summary>
            /// 名前
            /// </summary>
            /// <remarks></remarks>
            public const string Name = "Name";
            /// <summary>
            /// 文ID
            /// </summary>
            /// <remarks></remarks>
            public const string MsgID = "MsgID";
            /// <summary>
            /// 送信元ID
            /// </summary>
            /// <remarks></remarks>
            public const string SenderID = "SenderID";
            /// <summary>
            /// 文者ID
            /// </summary>
            /// <remarks></remarks>
            public const string AuthorID = "AuthorID";
            /// <summary>
            /// 文者名
            /// </summary>
            /// <remarks></remarks>
            public const string AuthorName = "AuthorName";
            /// <summary>
            /// 文
            /// </summary>
            /// <remarks></remarks>
            public const string MsgTxt = "MsgTxt";
            /// <summary>
            /// 文（記号付）
            /// </summary>
            /// <remarks></remarks>
            public const string MsgTxt_Ex = "MsgTxt_Ex";
            /// <summary>
            /// 翻訳文
            /// </summary>
            /// <remarks></remarks>
            public const string MsgTxt_Trns = "MsgTxt_Translate";
            /// <summary>
            /// 次候補数（次候補一括取得用）
            /// </summary>
            /// <remarks></remarks>
            public const string MsgTxt_Next = "MsgTxt_Next";
            /// <summary>
            /// 形態素
            /// </summary>
            /// <remarks></remarks>
            public const string Morpheme = "Morpheme";
            /// <summary>
            /// 読み
            /// </summary>
            /// <remarks></remarks>
            public const string Kana = "Kana";
            /// <summary>
            /// 文文字色
            /// </summary>
            /// <remarks></remarks>
            public const string FColor = "ForeColor";
            /// <summary>
            /// 文背景色
            /// </summary>
            /// <remarks></remarks>
            public const string BColor = "BackColor";
            /// <summary>
            /// ロック色
            /// </summary>
            /// <remarks></remarks>
            public const string LColor = "LockColor";
            /// <summary>
            /// 修正色
            /// </summary>
            /// <remarks></remarks>
            public const string CColor = "CorrectColor";
            /// <summary>
            /// 斜体フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string FItalic = "FontItalic";
            /// <summary>
            /// 太文字後フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string FBold = "FontBold";
            /// <summary>
            /// 下線付フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string FUnder = "FontUnderLine";
            /// <summary>
            /// 取消し線フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string FStrike = "FontStrikeOut";
            /// <summary>
            /// 再生データ
            /// </summary>
            /// <remarks></remarks>
            public const string PlaybackData = "PlaybackData";
            /// <summary>
            /// 再生フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string PlaybackFlag = "PlaybackFlag";
            /// <summary>
            /// 結果
            /// </summary>
            /// <remarks></remarks>
            public const string Result = "Result";
            /// <summary>
            /// トークン
            /// </summary>
            /// <remarks></remarks>
            public const string Token = "Token";
            /// <summary>
            /// ロックフラグ
            /// </summary>
            /// <remarks></remarks>
            public const string Locked = "Locked";
            /// <summary>
            /// ロック解除要求フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string UnlockRequest = "UnlockRequest";
            /// <summary>
            /// ふりがなをつけるな、forjparser用
            /// </summary>
            /// <remarks></remarks>
            public const string NoMakeRubi = "NoMakeRubi";
            /// <summary>
            /// 言語モード
            /// </summary>
            /// <remarks></remarks>
            public const string Lang = "Langage";
            /// <summary>
            /// 修正フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string Modified = "Modified";
            /// <summary>
            /// ロック終了フラグ
            /// </summary>
            /// <remarks></remarks>
            public const string FixEnd = "FixEnd";
            /// <summary>
            /// 改行モード
            /// </summary>
            /// <remarks></remarks>
            public const string CRMode = "CR";
            /// <summary>
            /// トラフィック記録情報
            /// </summary>
            /// <remarks></remarks>
            public const string DataRoute = "DataRoute";
            /// <summary>
            /// フォント名
            /// </summary>
            /// <remarks></remarks>
            public const string FName = "FontName";
            /// <summary>
            /// フォントサイズ
            /// </summary>
            /// <remarks></remarks>
            public const string FSize = "FontSize";
            /// <summary>
            /// ロック時表示文字列、もしくは形態素解析実行要求文章
            /// </summary>
            /// <remarks></remarks>
            public const string ShowText = "ShowText";
            /// <summary>
            /// 点訳送信用サブデータ
            /// </summary>
            /// <remarks></remarks>
            public const string BraillSubData = "BraillSubData";
            /// <summary>
            /// 点訳失敗原因
            /// </summary>
            /// <remarks></remarks>
            public const string ChainNG = "ChainNG";
            /// <summary>
            /// キー押下情報
            /// </summary>
            /// <remarks></remarks>
            public const string PressKey = "PressKey";
            /// <summary>
            /// 入力者の稼働状況
            /// </summary>
            /// <remarks></remarks>
            public const string InputStatus = "InputStatus";
            /// <summary>
            /// 移行先キーワード
            /// </summary>
            /// <remarks></remarks>
            public const string NextAction = "NextAction";
            /// <summary>
            /// 連携用情報（IPアドレス）
            /// </summary>
            /// <remarks></remarks>
            public const string IP = "IP";
            /// <summary>
            /// 連携用情報（通信ポート番号）
            /// </summary>
            /// <remarks></remarks>
            public const string Port = "Port";
            /// <summary>
            /// 連携用情報（通信状態）
            /// </summary>
            /// <remarks></remarks>
            public const string CommStatus = "ComStat";
            /// <summary>
            /// 連携用情報（ツール名）
            /// </summary>
            /// <remarks></remarks>
            public const string ToolName = "TName";
            /// <summary>
            /// 位置
            /// </summary>
            /// <remarks></remarks>
            public const string Pos = "Position";
            /// <summary>
            /// 行番号
            /// </summary>
            /// <remarks></remarks>
            public const string LineNo = "LineNo";
            /// <summary>
            /// 時間
            /// </summary>
            /// <remarks></remarks>
            public const string Time = "Time";
            /// <summary>
            /// オフセット
            /// </summary>
            /// <remarks></remarks>
            public const string Offset = "Offset";
            /// <summary>
            /// X座標１
            /// </summary>
            /// <remarks></remarks>
            public const string X1 = "X1";
            /// <summary>
            /// Y座標１
            /// </summary>
            /// <remarks></remarks>
            public const string Y1 = "Y1";
            /// <summary>
            /// X座標２
            /// </summary>
            /// <remarks></remarks>
            public const string X2 = "X2";
            /// <summary>
            /// Y座標２
            /// </summary>
            /// <remarks></remarks>
            public const string Y2 = "Y2";
            /// <summary>
            /// 色
            /// </summary>
            /// <remarks></remarks>
            public const string Color = "Color";
            /// <summary>
            /// 幅
            /// </summary>
            /// <remarks></remarks>
            public const string Width = "Width";
            /// <summary>
            /// 高さ
            /// </summary>
            /// <remarks></remarks>
            public const string Height = "Height";
            /// <summary>
            /// 画像データ
            /// </summary>
            /// <remarks></remarks>
            public const string StreamData = "StreamData";
            /// <summary>
            /// ファイル名
            /// </summary>
            /// <remarks></remarks>
            public const string Filename = "Filename";
            /// <summary>
            /// タイムスタンプ
            /// </summary>
            /// <remarks></remarks>
            public const string TimeStamp = "TimeStamp";
            /// <summary>
            /// フォームの透過率
            /// </summary>
            /// <remarks></remarks>
            public const string Transparent = "Transparent";
            /// <summary>
            /// 表示位置
            /// </summary>
            /// <remarks></remarks>
            public const string InsertPosition = "InsertPosition";
            /// <summary>
            /// 音声状態
            /// </summary>
            /// <remarks></remarks>
            public const string VoiceStatus = "VoiceStatus";
            /// <summary>
            /// 音声制御の起動元
            /// </summary>
            /// <remarks></remarks>
            public const string VoiceSource = "VoiceSource";
            /// <summary>
            /// 最終更新日時
            /// </summary>
            /// <remarks></remarks>
            public const string LastDate = "LastDate";
            /// <summary>
            /// マスタクロックからの経過時間
            /// </summary>
            /// <remarks></remarks>
            public const string TimeCode = "TimeCode";
            /// <summary>
            /// 文操作オプション
            /// </summary>
            /// <remarks></remarks>
            public const string Option = "Option";
            /// <summary>
            /// 追加入力指定情報
            /// </summary>
            /// <remarks></remarks>
            public const string AddOnly = "AddOnly";
            /// <summary>
            /// WEBサーバログイン時のアカウント情報
            /// </summary>
            /// <remarks></remarks>
            public const string WebID = "WebID";
            /// <summary>
            /// WEBサーバログイン時の認証キー情報
            /// </summary>
            /// <remarks></remarks>
            public const string WebKey = "WebKey";

            /// <summary>
            /// oxk記法（配列で形で送信）
            /// </summary>
            /// <remarks></remarks>
            public const string Okosuke_Data = "oxk";

            /// <summary>
            /// ox_next記法（配列で形で送信）
            /// </summary>
            /// <remarks></remarks>
            public const string Okosuke_Data_Next = "oxk_next";

            /// <summary>
            /// HTML記法（配列で形で送信）
            /// </summary>
            /// <remarks></remarks>
            public const string Okosuke_Html = "oxk_html";

            /// <summary>
            /// 発話を待たずに確定した状態を示すフラグ（かなランチャー用、チャネル連携で入力者に文を渡すツール用）
            /// </summary>
            /// <remarks></remarks>
            public const string AlreadyFinalized = "AlreadyFinalized";

            /// <summary>
            /// 番組登録されている連携先ID
            /// </summary>
            /// <remarks></remarks>
            public const string ExternalSID = "ExternalSID";

            /// <summary>
            /// 記号、必要なSI記法を用いた変換前や、。かなんて記法から日本語文に変換するか
            /// </summary>
            /// <remarks></remarks>
            public const string DisableAPI = "DisableAPI";

            /// <summary>
            /// udtalkAPIでの変換を行う
            /// </summary>
            /// <remarks></remarks>
            public const string UDtalkAPI = "UDtalkAPI";

            /// <summary>
            /// left
            /// </summary>
            /// <remarks></remarks>
            public const string Left = "Left";
            /// <summary>
            /// right
            /// </summary>
            /// <remarks></remarks>
            public const string Right = "Right";
            /// <summary>
            /// top
            /// </summary>
            /// <remarks></remarks>
            public const string Top = "Top";
            /// <summary>
            /// bottom
            /// </summary>
            /// <remarks></remarks>
            public const string Bottom = "Bottom";
        }
        #endregion

        /// <summary>
        /// Reading Text re-serializes Item every time, so it reflects edits made through Add, the
        /// indexer or Delete. Writing Text parses the JSON and replaces Item.
        /// </summary>
        public string Text
        {
            get
            {
                return ToString();
            }
            set
            {
                // _Text is stored before parsing. If the JSON is malformed, DeserializeObject
                // throws from the setter and Item keeps its previous contents.
                _Text = value;
                DivideTransact_Message();
            }
        }

        /// <summary>
        /// Live state of the converter. Keys are typically the JsonTagLabel values, and the
        /// constant's value, not its name, is what appears in the JSON, for example Lang is written
        /// as "Langage".
        /// </summary>
        public Dictionary<string, object> Item = new Dictionary<string, object>();
        /// <summary>
        /// Holds the last text set or produced; ToString overwrites it on every call.
        /// </summary>
        string _Text = "";

        /// <summary>
        /// Replaces the dictionary with a new one each time, so references taken earlier through
        /// the explicit conversion still point at the old one. With Newtonsoft's object typing,
        /// nested objects arrive as JObject, arrays as JArray and whole numbers as long, so callers
        /// must convert those values.
        /// </summary>
        public void DivideTransact_Message()
        {

            // .NET framework用
            Item = JsonConvert.DeserializeObject<Dictionary<string, object>>(_Text);
        }

        /// <summary>
        /// Throws if Item is null, which happens after parsing the JSON text null.
        /// </summary>
        public bool ContainsKey(string Key)
        {
            return Item.ContainsKey(Key);
        }

        /// <summary>
        /// 指定キーを削除
        /// </summary>
        /// <param name="Key">削除対象キー文字列</param>
        /// <returns>削除成功なら真</returns>
        public bool Delete(string Key)
        {
            // Returns false for a missing key without changing anything; Remove runs only when the
            // key exists.
            return Item.ContainsKey(Key) && Item.Remove(Key);
        }

        /// <summary>
        /// Item要素をJsonオブジェクトの文字列に変換
        /// </summary>
        /// <returns>Jsonオブジェクトに変換後の文字列</returns>
        public override string ToString()
        {
            // Serializing also refreshes _Text, so calling ToString has a side effect on the
            // stored text.
            _Text = JsonConvert.SerializeObject(Item);
            return _Text;
        }

        /// <summary>
        /// Item要素クリア
        /// </summary>
        public void Clear()
        {
            Item.Clear();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key; use the indexer to add or overwrite.
        /// </summary>
        public void Add(string Key, object Value)
        {
            Item.Add(Key, Value);
        }

        /// <summary>
        /// Renames the indexer from its default name Item, which would otherwise clash with the
        /// public Item field. The getter throws KeyNotFoundException for a missing key, and the
        /// setter adds or overwrites.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Value")]
        public object this[string Key]
        {
            get { return Item[Key]; }
            set { Item[Key] = value; }
        }

        /// <summary>
        /// Returns the Item field itself, not a copy, so changes to the returned dictionary change
        /// this converter until Text is set again.
        /// </summary>
        public static explicit operator Dictionary<string, object>(JsonConverter json)
        {
            return json.Item;
        }
    }

    /// <summary>
    /// JSONリストデータ変換クラス
    /// </summary>
    /// <remarks></remarks>
    public class JsonListConverter
    {
        /// <summary>
        /// Same pattern as JsonConverter.Text, but for a JSON array held as a list.
        /// </summary>
        public string Text
        {
            get
            {
                return ToString();
            }
            set
            {
                _Text = value;
                DivideTransact_Message();
            }
        }

        /// <summary>
        /// Elements deserialize as Newtonsoft types, for example JObject for objects and long for
        /// whole numbers.
        /// </summary>
        public List<object> Item = new List<object>();
        string _Text = "";

        public void DivideTransact_Message()
        {

            // Parses the stored text, which the Text setter has just assigned.
            Item = JsonConvert.DeserializeObject<List<object>>(_Text);
        }

        /// <summary>
        /// Parses the given text without storing it in _Text. Text and ToString still reflect the
        /// new list, because they always serialize Item.
        /// </summary>
        public void DivideTransact_Message(string Text)
        {

            Item = JsonConvert.DeserializeObject<List<object>>(Text);
        }

        /// <summary>
        /// Serializes Item and caches the result in _Text, as JsonConverter.ToString does.
        /// </summary>
        public override string ToString()
        {
            _Text = JsonConvert.SerializeObject(Item);
            return _Text;
        }

        /// <summary>
        /// Item要素クリア
        /// </summary>
        public void Clear()
        {
            // Empties the current list in place, so code holding the same list reference sees it
            // cleared too.
            Item.Clear();
        }
    }
}
