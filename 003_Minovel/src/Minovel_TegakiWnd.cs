/*
 * Implements a dockable handwriting pad. Mouse drags draw round-capped lines onto a bitmap held by
 * the HandwriteArea picture box, and each stroke, clear, send and delete is also packed into a
 * JsonConverter command and passed to the main window through MainCommand_Invoke.
 * MainWindow.DrawPictID identifies the picture being drawn: PictClear resets it to empty, LoadPict
 * sets it to a given ID, and mnu_Send_Click creates a GUID when it is empty before sending the
 * image as Base64 PNG. OldMousePos is shared by the mouse handlers and PictLineDraw, so each
 * segment starts where the previous one ended. Colours, pen width and the transparency option
 * round-trip through application settings via Setting_Save and Setting_Load.
 */
using System;
using System.IO;
using System.Drawing;
using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using TelvaNia;

namespace Minovel
{
    public partial class Machan_TegakiWnd : DockContent
    {
        /// <summary>
        /// 背景色を保持します
        /// </summary>
        public Color i_BackColor = Color.DarkBlue;

        /// <summary>
        /// ペン色を保持します
        /// </summary>
        public Color i_ForeColor = Color.White;

        /// <summary>
        /// ペンの太さを取得します
        /// </summary>
        public int i_PenWidth = 8;

        /// <summary>
        /// 手書きウィンドウのコンストラクタ。
        /// </summary>

        public Machan_TegakiWnd(Machan_MainWindow mW, Machan_DisplayWnd mD, Machan_InputWnd mI)
        {
            // InitializeComponent must run first, because PictClear below reads HandwriteArea's
            // size and sets mnu_Send, both created there.
            InitializeComponent();


            
            // The window references are stored before PictClear runs, because PictClear writes
            // MainWindow.DrawPictID.
            MainWindow = mW;
            DisplayWnd = mD;
            InputWnd = mI;

            // 手書き部分の初期化
            PictClear();
        }



        public Machan_MainWindow MainWindow;
        public Machan_DisplayWnd DisplayWnd;
        public Machan_InputWnd InputWnd;

        /// <summary>
        /// Last pointer position in picture-box pixels. MouseDown sets it and PictLineDraw advances
        /// it to each segment's end, so consecutive move events join into one continuous stroke.
        /// </summary>
        private Point OldMousePos;

        /// <summary>
        /// Reset on each press and set by any move. MouseUp uses it to tell a plain right click,
        /// which opens the context menu, from a right-button drag, which erases.
        /// </summary>
        private bool isMouseMoved;
        /// <summary>
        /// True while a picture loaded with isNew false is on the pad. PictClear sets it back to
        /// false.
        /// </summary>
        public bool isReeditMode;



        private void Minovel_TegakiWnd_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is turned into a hide, so the window and its drawing
            // survive and can be shown again. Other close reasons, such as application shutdown,
            // proceed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }


        // 筆記、クリアボタンのハンドル--------------
        private void mnu_Clear_Click(object sender, EventArgs e)
        {
            // The CLEAR command carries the current DrawPictID, so it must be built before
            // PictClear resets that ID to empty.
            JsonConverter RequestCommand = new JsonConverter();
            RequestCommand.Item["Method"] = "HANDWRITE";
            RequestCommand.Item["Mode"] = "DRAW";
            RequestCommand.Item["Action"] = "CLEAR";
            RequestCommand.Item["Target"] = "HANDWRITE";
            RequestCommand.Item["SenderID"] = MainWindow.MyUserID;
            RequestCommand.Item["AuthorID"] = MainWindow.MyUserID;
            RequestCommand.Item["MsgID"] = MainWindow.DrawPictID;
            RequestCommand.Item["CR"] = "RETURN";
            MainCommand_Invoke(RequestCommand);

            PictClear();
        }

        /// <summary>
        /// Returns the event coordinates unchanged, so drawn and sent coordinates are both
        /// picture-box client pixels.
        /// </summary>
        private Point CalcPos(MouseEventArgs e)
        {
            Point p;
            p = new Point(e.X, e.Y);
            return p;
        }

        private void HandwriteArea_MouseDown(object sender, MouseEventArgs e)
        {
            isMouseMoved = false;
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                Point p = CalcPos(e);
                OldMousePos.X = p.X;
                OldMousePos.Y = p.Y;
                // 左ボタンが押されてなければ、移動や筆記はしない。
                if(e.Button == MouseButtons.Left)
                {
                    // Feeding the press event to MouseMove draws a zero-length segment from
                    // OldMousePos to itself. With round caps this leaves a dot even if the mouse
                    // never moves.
                    HandwriteArea_MouseMove(sender, e);
                }
            }
            // 中央ボタンが押されたら送信する。
            if(e.Button == MouseButtons.Middle)
            {
                // Passes null event arguments, which mnu_Send_Click does not read.
                mnu_Send_Click(sender,null);
            }
        }

        private void HandwriteArea_MouseMove(object sender, MouseEventArgs e)
        {

            isMouseMoved = true;
            int nowx = e.X;
            int nowy = e.Y;
            Point EvPoint = CalcPos(e);
            nowx = EvPoint.X;
            nowy = EvPoint.Y;

            // A left drag draws in the pen colour. X1/Y1 are copied into the command before
            // PictLineDraw moves OldMousePos, so the command holds the segment's start point.
            if (e.Button == MouseButtons.Left)
            {
                JsonConverter RequestCommand = new JsonConverter();
                RequestCommand.Item["Method"] = "HANDWRITE";
                RequestCommand.Item["Mode"] = "DRAW";
                RequestCommand.Item["Action"] = "LINE";
                RequestCommand.Item["Target"] = "HANDWRITE";
                RequestCommand.Item["AuthorID"] = MainWindow.MyUserID;
                RequestCommand.Item["SenderID"] = MainWindow.MyUserID;
                RequestCommand.Item["MsgID"] = MainWindow.DrawPictID;
                RequestCommand.Item["CR"] = "RETURN";
                RequestCommand.Item["X1"] = OldMousePos.X;
                RequestCommand.Item["Y1"] = OldMousePos.Y;
                RequestCommand.Item["X2"] = nowx;
                RequestCommand.Item["Y2"] = nowy;
                // FG or BG tells the receiver which of the two colours the segment used, without
                // sending the colour value itself.
                RequestCommand.Item["CorrectColor"] = "FG";

                PictLineDraw(OldMousePos.X, OldMousePos.Y, nowx, nowy, true);
                MainCommand_Invoke(RequestCommand);
            }
            // A right drag erases by drawing the same kind of segment in the background colour.
            if( e.Button == MouseButtons.Right)
            {
                JsonConverter RequestCommand = new JsonConverter();
                RequestCommand.Item["Method"] = "HANDWRITE";
                RequestCommand.Item["Mode"] = "DRAW";
                RequestCommand.Item["Action"] = "LINE";
                RequestCommand.Item["Target"] = "HANDWRITE";
                RequestCommand.Item["AuthorID"] = MainWindow.MyUserID;
                RequestCommand.Item["SenderID"] = MainWindow.MyUserID;
                RequestCommand.Item["MsgID"] = MainWindow.DrawPictID;
                RequestCommand.Item["CR"] = "RETURN";
                RequestCommand.Item["X1"] = OldMousePos.X;
                RequestCommand.Item["Y1"] = OldMousePos.Y;
                RequestCommand.Item["X2"] = nowx;
                RequestCommand.Item["Y2"] = nowy;
                RequestCommand.Item["CorrectColor"] = "BG";

                PictLineDraw(OldMousePos.X, OldMousePos.Y, e.X, e.Y, false);
                MainCommand_Invoke(RequestCommand);
            }
        }


        public void mnu_Send_Click(object sender, EventArgs e)
        {
            // LoadPict disables mnu_Send for a picture that is not new, and only PictClear enables
            // it again. Until then this also blocks the middle-button path.
            if ( ! mnu_Send.Enabled )
            {
                // 取り消し不可状態なので、送信動作を行わない。
                return;
            }

            if (HandwriteArea.Image != null)
            {
                MemoryStream stream = new MemoryStream();
                // Works on a copy, so MakeTransparent does not alter the image on screen.
                Bitmap bmp = new Bitmap(HandwriteArea.Image);
                if (mnu_TransparentBmp.Checked)
                {
                    // Only pixels exactly equal to the current i_BackColor become transparent.
                    // After the background colour is changed, older background pixels of the
                    // previous colour stay opaque.
                    bmp.MakeTransparent(i_BackColor);
                }
                bmp.Save(stream, ImageFormat.Png);
                string encodedData = "";
                // The buffer is sized to the whole PNG. The stream is rewound first because Save
                // leaves its position at the end.
                byte[] byteData = new byte[stream.Length];
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(byteData, 0, byteData.Length);
                encodedData = Convert.ToBase64String(byteData);

                // 書き出しIDが指定されてなければ、新規に発番する。
                if (MainWindow.DrawPictID == "")
                {
                    // SendUserName checks for an empty DrawPictID, so it must run before the new
                    // ID is assigned on the next line.
                    SendUserName();
                    MainWindow.DrawPictID = Guid.NewGuid().ToString();
                }

                {
                    JsonConverter RequestCommand = new JsonConverter();
                    RequestCommand.Item["Method"] = "HANDWRITE";
                    RequestCommand.Item["Mode"] = "DRAW";
                    RequestCommand.Item["Action"] = "SEND";
                    RequestCommand.Item["Target"] = "HANDWRITE";
                    RequestCommand.Item["AuthorID"] = MainWindow.MyUserID;
                    RequestCommand.Item["SenderID"] = MainWindow.MyUserID;
                    RequestCommand.Item["MsgID"] = MainWindow.DrawPictID;
                    RequestCommand.Item["CR"] = "RETURN";
                    RequestCommand.Item["Height"] = bmp.Height;
                    RequestCommand.Item["Width"] = bmp.Width;
                    RequestCommand.Item["StreamData"] = encodedData;
                    MainCommand_Invoke(RequestCommand);
                }

                // Wiping after each send also resets DrawPictID, so the next send gets a fresh
                // GUID.
                PictClear();
            }
        }


        /// <summary>
        /// 描画IDが初出の手書画像の送信時、過去のユーザ名を送信しないなら、
        /// ここで現在のユーザ名を送信する。
        /// </summary>

        private void SendUserName()
        {
            // 初回送信なのか。名前を送信することがユーザ設定で有効になっているか。
            if (MainWindow.DrawPictID == "" && MainWindow.LastAuthorID != MainWindow.MyUserID && InputWnd.mnu_SendInputName.Checked)
            {
                // The name goes out as a separate INPUT command with its own GUID, ahead of the
                // picture's SEND command. This happens only when the last author was someone else
                // and the input window's send-name option is checked.
                JsonConverter RequestCommand = new JsonConverter();
                RequestCommand.Item["Method"] = "INPUT";
                RequestCommand.Item["Mode"] = "DATA";
                RequestCommand.Item["Action"] = "SENDNAME";
                RequestCommand.Item["InputStatus"] = "FIXED";
                RequestCommand.Item["AuthorID"] = MainWindow.MyUserID;
                RequestCommand.Item["SenderID"] = MainWindow.MyUserID;
                RequestCommand.Item["MsgID"] = Guid.NewGuid().ToString();
                RequestCommand.Item["MsgTxt"] = MainWindow.MyScreenName + "／";
                RequestCommand.Item["CR"] = "RETURN";
                MainCommand_Invoke(RequestCommand);
            }
        }

        /// <summary>
        /// Loads an image file onto the pad and adopts UtteranceID as DrawPictID. With isNew false,
        /// the picture is treated as re-editing: sending is disabled and isReeditMode is set. Any
        /// exception is swallowed. A failure in FromFile leaves the pad untouched, while a later
        /// failure leaves it cleared.
        /// </summary>
        public void LoadPict(string FilePath, string UtteranceID, bool isNew = false)
        {
            Image srcImg = null;
            try
            {
                // 元ファイルイメージのロード、クリア、復元
                srcImg = Image.FromFile(FilePath);
                // PictClear resets DrawPictID, isReeditMode and the send state, so it runs before
                // those are set for the loaded picture.
                PictClear();
                if (!isNew) { mnu_Send.Enabled = false; }

                // 背景色透過設定がONの場合、透過
                try
                {
                    if (mnu_TransparentBmp.Checked)
                    {
                        // While the image is redrawn onto itself, the remap table turns fully
                        // transparent black pixels (ARGB 0,0,0,0) into i_BackColor. If this step
                        // throws, for example because Graphics.FromImage rejects an indexed-pixel
                        // image, the image loads without the remap.
                        ColorMap[] cm = new ColorMap[] { new ColorMap() };
                        cm[0].OldColor = Color.FromArgb(0, 0, 0, 0);
                        cm[0].NewColor = i_BackColor;
                        ImageAttributes iAtt = new ImageAttributes();
                        iAtt.SetRemapTable(cm);

                        Graphics g = Graphics.FromImage(srcImg);
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(srcImg, new Rectangle(0, 0, srcImg.Width, srcImg.Height),
                            0, 0, srcImg.Width, srcImg.Height, GraphicsUnit.Pixel, iAtt);
                        g.Dispose();
                    }
                }
                catch (Exception) { }

                // A separate Bitmap copy is shown, so the finally block can dispose srcImg, which
                // Image.FromFile keeps tied to its file.
                HandwriteArea.Image = new Bitmap(srcImg);
                MainWindow.DrawPictID = UtteranceID;
                isReeditMode = !isNew;
                HandwriteArea.Invalidate();
            }
            catch
            {

            }
            finally
            {
                if (srcImg != null) { srcImg.Dispose(); }
            }
        }

        // 新規かつ割り当て無しで読込むための関数
        public void PictLoad(string Filename)
        {

            // Uses a fresh GUID with isNew true, so sending stays enabled and isReeditMode stays
            // false.
            LoadPict(Filename, Guid.NewGuid().ToString(), true);
        }


        /// <summary>
        /// Builds a new bitmap the size of the picture box, with each side clamped to 1..10000 (a
        /// 0x285 box gives 1x285), and fills it with i_BackColor. It then resets DrawPictID and
        /// isReeditMode and enables sending.
        /// </summary>
        public void PictClear()
        {
            int width = HandwriteArea.Size.Width;
            int height = HandwriteArea.Size.Height;
            if (width < 1) { width = 1; }
            if (height < 1) { height = 1; }
            if (width > 10000) { width = 10000; }
            if (height > 10000) { height = 10000; }
            // This format has no alpha channel (a 16-bit one can't be drawn on under Mono's GDI+).
            Bitmap image = new Bitmap(width, height, PixelFormat.Format24bppRgb);

            HandwriteArea.Image = image;
            Graphics.FromImage(HandwriteArea.Image).Clear(i_BackColor);

            HandwriteArea.Invalidate();
            // An empty DrawPictID means no ID yet. mnu_Send_Click then creates one, SendUserName
            // may send the name, and mnu_DelPict_Click sends nothing.
            MainWindow.DrawPictID = "";
            isReeditMode = false;
            mnu_Send.Enabled = true;
        }

        /// <summary>
        /// Draws one segment at i_PenWidth, in the pen colour when hasForeGround is true or the
        /// background colour otherwise. It does nothing without an image. It also moves OldMousePos
        /// to (X2, Y2), so any caller moves the next stroke's origin.
        /// </summary>
        public void PictLineDraw(int X1, int Y1, int X2, int Y2,bool hasForeGround)
        {
            if (HandwriteArea.Image == null)
            {
                return;
            }
            Graphics g = Graphics.FromImage(HandwriteArea.Image);
            Pen p = new Pen(hasForeGround ? i_ForeColor : i_BackColor);
            p.Width = i_PenWidth;
            // 表示と実画素で、いくらか誤差がでるのはしょうがないのか。Round
            p.LineJoin = System.Drawing.Drawing2D.LineJoin.Bevel;
            p.StartCap = System.Drawing.Drawing2D.LineCap.Round;
            p.EndCap = System.Drawing.Drawing2D.LineCap.Round;
            g.DrawLine(p, X1, Y1, X2, Y2);

            OldMousePos.X = X2;
            OldMousePos.Y = Y2;

            g.Dispose();
            HandwriteArea.Invalidate();
        }


        /// <summary>
        /// Ｍａｉｎ　Ｗｉｎｄｏｗに対して、コマンドを送信する。処理はＭａｉｎ　Ｗｉｎｄｏｗ側で行う。
        /// </summary>
        /// <param name="Command"></param>

        private void MainCommand_Invoke(JsonConverter Command)
        {
            MainWindow.CommandRequest(Command, 1);
        }


        // 筆記色とクリア色。背景色のダイアログ
        private void mnu_BackDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only colours used from now on change; the image on screen is not repainted.
                // Erasing and the transparency match in mnu_Send_Click use the new colour.
                i_BackColor = colorDialog1.Color;
            }
        }


        private void mnu_ForeDlg_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = i_ForeColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                i_ForeColor = colorDialog1.Color;
            }
        }



        // ペンのサイズ。１、３、５択
        private void mnu_Pen1_Click(object sender, EventArgs e)
        {
            // All three pen items share this handler, and the sender selects a width of 4, 8 or 12
            // pixels. 8 is also the field's default.
            if (sender == mnu_Pen1) i_PenWidth = 4;
            if (sender == mnu_Pen3) i_PenWidth = 8;
            if (sender == mnu_Pen5) i_PenWidth = 12;
        }

        // Shownイベントを処理して、ウィンドウ表示時にクリア機能を実行する。
        private void Minovel_TegakiWnd_Shown(object sender, EventArgs e)
        {
            // Showing the window runs the full clear handler. This sends a CLEAR command for the
            // current DrawPictID and then wipes the pad.
            mnu_Clear_Click(sender, e);
        }

        // 設定にパラメータを保存する
        public void Setting_Save()
        {
            Minovel.Properties.Settings.Default.BackColor_Tegaki = i_BackColor;
            Minovel.Properties.Settings.Default.ForeColor_Tegaki = i_ForeColor;
            // Stored as ushort; the widths this window sets (4 to 12) fit unchanged.
            Minovel.Properties.Settings.Default.PenWidth_Tegaki = (ushort)i_PenWidth;
            Minovel.Properties.Settings.Default.TransparentBmp = mnu_TransparentBmp.Checked;
        }

        // 設定からパラメータを読み出す。

        public void Setting_Load()
        {
            try
            {
                // If a settings read throws, the values not yet read keep their previous ones.
                // PictClear runs either way, so the pad is refilled with whatever background
                // colour is now in effect.
                i_BackColor = Minovel.Properties.Settings.Default.BackColor_Tegaki;
                i_ForeColor = Minovel.Properties.Settings.Default.ForeColor_Tegaki;
                i_PenWidth = Minovel.Properties.Settings.Default.PenWidth_Tegaki;
                mnu_TransparentBmp.Checked = Minovel.Properties.Settings.Default.TransparentBmp;
            }
            catch { }
            PictClear();
        }

        private void mnu_PictSendCancel_Click(object sender, EventArgs e)
        {
        }

        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            // Hides rather than closes, as FormClosing does for user closes, so the instance stays
            // usable.
            this.Hide();
        }


        // 画面のキーこぼしを回収する。

        private void Minovel_TegakiWnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses that reach the form are compared against the menu-bar shortcuts.
            KeyHandler(menuStrip1.Items, e);
        }

        // 各コントロールごとにキー動作を処理する。

        private void KeyHandler(ToolStripItemCollection RootItem, KeyEventArgs e)
        {
            // Walks the items recursively. The type-name check skips separators, and a match needs
            // the full KeyData, modifiers included, to equal the item's ShortcutKeys. For example,
            // Ctrl+D clicks mnu_Clear.
            for (int i = 0; i < RootItem.Count; i++)
            {
                // メニューの場合
                if (RootItem[i].GetType().Name == "ToolStripMenuItem")
                {
                    ToolStripMenuItem tMenu = (ToolStripMenuItem)RootItem[i];

                    // メニューのキーコードと比較。
                    if (RootItem[i].GetType().Name == "ToolStripMenuItem" && e.KeyData == tMenu.ShortcutKeys)
                    {
                        // メニュークリックイベントを処理したい場合は、こちらを活用する。
                        tMenu.PerformClick();
                    }

                    // 子メニューがあった場合、こぼしがないか見ていく。
                    if (tMenu.DropDownItems.Count > 0)
                    {
                        KeyHandler(tMenu.DropDownItems,e);
                    }
                }
            }
        }

        // 終了メニューの可視状態をスイッチする。
        public void CloseStatuChange(bool State)
        {
            // Shows or hides the close item on the menu bar.
            mnu_WindowClose.Visible = State;
        }

        private void mnu_DelPict_Click(object sender, EventArgs e)
        {
            // A DEL command is sent only for a picture that has an ID. Otherwise the pad is just
            // cleared.
            if (HandwriteArea.Image != null && MainWindow.DrawPictID != "")
            {
                MemoryStream stream = new MemoryStream();
                Bitmap bmp = new Bitmap(HandwriteArea.Image);
                bmp.Save(stream, ImageFormat.Png);
                string encodedData = "";
                // The first Save gives the PNG length. The second writes into a fixed-size
                // MemoryStream over byteData, so the array holds the PNG without any rewinding.
                byte[] byteData = new byte[stream.Length];
                stream = new MemoryStream(byteData);
                bmp.Save(stream, ImageFormat.Png);
                encodedData = Convert.ToBase64String(byteData);

                {
                    JsonConverter RequestCommand = new JsonConverter();
                    RequestCommand.Item["Method"] = "HANDWRITE";
                    RequestCommand.Item["Mode"] = "DRAW";
                    RequestCommand.Item["Action"] = "DEL";
                    RequestCommand.Item["Target"] = "HANDWRITE";
                    RequestCommand.Item["AuthorID"] = MainWindow.MyUserID;
                    RequestCommand.Item["SenderID"] = MainWindow.MyUserID;
                    RequestCommand.Item["MsgID"] = MainWindow.DrawPictID;
                    RequestCommand.Item["CR"] = "RETURN";
                    RequestCommand.Item["StreamData"] = encodedData;
                    MainCommand_Invoke(RequestCommand);
                }
            }
            // Runs whether or not a DEL command was sent.
            PictClear();
        }

        private void HandwriteArea_MouseUp(object sender, MouseEventArgs e)
        {
            // マウスが移動していなく、右クリックだった場合は、メニューを表示させる。
            if ( ! isMouseMoved && e.Button == MouseButtons.Right)
            {
                // Opens the background colour, pen colour and transparency menu at the click
                // position.
                contextMenuStrip1.Show(this, new Point(e.X, e.Y));
            }
        }
    }
}
