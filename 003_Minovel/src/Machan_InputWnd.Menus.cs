/*
 * Handles the input window's menus, focus changes, IME events and the two message grids above and
 * below the text box. Most handlers fill a TelvaNia.JsonConverter with Method, Mode and Action
 * keys plus the current author, sender and message IDs, and hand it to MainCommand_Invoke instead
 * of acting directly. EnableInputEdit and DiseableInputEdit switch InputText between editable and
 * read-only and set the TextInputMode label and colours, sharing the EnableEdit, FirstEditMode and
 * isReeditMode flags. The UpdateList overloads, ClearList and UpddateListAll fill the US_Data and
 * LS_Data row buffers, and the grids read them back on demand through their CellValueNeeded
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static TelvaNia.Minovel_Components;
using WeifenLuo.WinFormsUI.Docking;

namespace Minovel
{
    public partial class Machan_InputWnd : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Sends a FIX command with Action ROLLUP for the current input message, with NextAction
        /// set to STAY. It also passes InputText.Modified so the receiver can see whether the text
        /// box holds unsaved edits. Focus goes back to the text box afterwards so typing can
        /// continue.
        /// </summary>
        private void mnu_revInputline_Click(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
            cls.Item["Method"] = "INPUT";
            cls.Item["Mode"] = "FIX";
            cls.Item["Action"] = "ROLLUP";
            cls.Item["Target"] = "INPUTWND";
            cls.Item["Modified"] = InputText.Modified;
            cls.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            cls.Item["SenderID"] = MainWindow.MyUserID;
            cls.Item["MsgID"] = MainWindow.MyInputID;
            cls.Item["NextAction"] = "STAY";
            MainCommand_Invoke(cls);
            InputText.Focus();

        }

        /// <summary>
        /// Same command as mnu_revInputline_Click, except the Action is ROLLDOWN instead of ROLLUP.
        /// </summary>
        private void mnu_fwdInputline_Click(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
            cls.Item["Method"] = "INPUT";
            cls.Item["Mode"] = "FIX";
            cls.Item["Action"] = "ROLLDOWN";
            cls.Item["Target"] = "INPUTWND";
            cls.Item["Modified"] = InputText.Modified;
            cls.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            cls.Item["SenderID"] = MainWindow.MyUserID;
            cls.Item["MsgID"] = MainWindow.MyInputID;
            cls.Item["NextAction"] = "STAY";
            MainCommand_Invoke(cls);
            InputText.Focus();

        }

        /// <summary>
        /// Nothing is sent in view-only mode, so the menu cannot delete anything there. When
        /// editing is allowed, the current text is sent with a DATA/DEL command.
        /// </summary>
        private void mnu_DelUtterance_Click(object sender, EventArgs e)
        {
            if (!this.MainWindow.ViewOnlyMode)
            {
                TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
                cls.Item["Method"] = "INPUT";
                cls.Item["Mode"] = "DATA";
                cls.Item["Action"] = "DEL";
                cls.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                cls.Item["SenderID"] = MainWindow.MyUserID;
                cls.Item["MsgID"] = MainWindow.MyInputID;
                cls.Item["MsgTxt"] = InputText.Text;
                // CR is an empty string when the Enter-as-return menu item is checked, and
                // "RETURN" otherwise. The same rule appears in every command here that carries CR.
                cls.Item["CR"] = mnu_Ret_Enter.Checked == true ? "" : "RETURN";
                // Locked is true only if LockedID has an entry for the current input ID and that
                // entry equals this user's ID. ContainsKey is checked first so a missing ID gives
                // false instead of an indexer exception.
                cls.Item["Locked"] = MainWindow.LockedID.ContainsKey(MainWindow.MyInputID) && MainWindow.LockedID[MainWindow.MyInputID] == MainWindow.MyUserID;
                MainCommand_Invoke(cls);
                InputText.Focus();
            }

        }

        /// <summary>
        /// Sends the current text with Action NEXT. Unlike the delete handler, this one does not
        /// check ViewOnlyMode before sending.
        /// </summary>
        private void mnu_NewUtterance_Click(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
            cls.Item["Method"] = "INPUT";
            cls.Item["Mode"] = "DATA";
            cls.Item["Action"] = "NEXT";
            cls.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            cls.Item["SenderID"] = MainWindow.MyUserID;
            cls.Item["MsgID"] = MainWindow.MyInputID;
            cls.Item["MsgTxt"] = InputText.Text;
            cls.Item["CR"] = mnu_Ret_Enter.Checked == true ? "" : "RETURN";
            MainCommand_Invoke(cls);
            InputText.Focus();
        }

        private void mnu_ReloadText_Click(object sender, EventArgs e)
        {
            // Reuses the text-enter button logic and passes the menu item as the sender.
            bt_TextEnter_Click(mnu_ReloadText, e);
        }

        public void EnableInputEdit(bool Fixed, bool noFocus = false, bool LockWait = false)
        {
            // The call re-runs on the UI thread before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    EnableInputEdit(Fixed, noFocus, LockWait);
                }));
                return;
            }
            // EnableEdit is set and the normal background restored before the view-mode check. In
            // view or braille mode, DiseableInputEdit then clears the flag again.
            EnableEdit = true;
            InputText.BackColor = i_BackColor;
            InputText.Focus();
            // These are the same conditions DiseableInputEdit tests first: braille assist, then
            // view mode or view-only. So the -1 passed here always lands in one of those two
            // branches and never reaches the LockDispMode 0, 1 or 2 cases.
            if (MainWindow.mnu_ViewMode.Checked || MainWindow.ViewOnlyMode || mnu_BraillAssist.Checked)
            {
                this.DiseableInputEdit(-1);
            }
            else
            {
                // FirstEditMode is cleared on every editable path and set again only when
                // correcting while waiting for a lock.
                this.FirstEditMode = false;
                //修正モード
                if (Fixed)
                {
                    // In fix mode, LockWait selects the light-blue label and sets FirstEditMode.
                    // Without LockWait the label is the cyan one. Both paths set isReeditMode to
                    // true.
                    if(LockWait == true)
                    {
                        this.FirstEditMode = true;
                        TextInputMode.Text = "先行修正中";
                        TextInputMode.BackColor = Color.LightBlue;
                    }
                    else
                    {
                        TextInputMode.Text = "修正中";
                        TextInputMode.BackColor = Color.Cyan;
                    }
                    isReeditMode = true;
                    InputText.ReadOnly = false;
                }
                else
                {
                    // For new input, the label text depends on whether an input message ID is
                    // currently set. The label background returns to the default control colour.
                    if(MainWindow.MyInputID != "")
                    {
                        TextInputMode.Text = "新規入力中";
                    }
                    else
                    {
                        TextInputMode.Text = "新規入力";
                    }
                    
                    TextInputMode.BackColor = Control.DefaultBackColor;
                    isReeditMode = false;
                    InputText.ReadOnly = false;
                }
            }
        }

        public void DiseableInputEdit(int LockDispMode)
        {
            // Like EnableInputEdit, the call is marshalled onto the UI thread and re-entered there
            // before any control is touched.
            if (this.InvokeRequired)
            {
                this.Invoke((Action)(() =>
                {
                    this.DiseableInputEdit(LockDispMode);
                }));
                return;
            }
            // All three flags are cleared and the text box is made read-only whatever LockDispMode
            // is. Only the label and colours depend on the branch below.
            EnableEdit = false;
            FirstEditMode = false;
            InputText.ReadOnly = true;
            // Braille assist takes priority over view mode, and both take priority over
            // LockDispMode. isReeditMode is cleared only in these two mode branches.
            if (mnu_BraillAssist.Checked)
            {
                isReeditMode = false;
                TextInputMode.BackColor = Color.LightGreen;
                TextInputMode.Text = "点字支援モード";
                InputText.BackColor = i_BackColor_NoEdit;
            }
            else if (MainWindow.mnu_ViewMode.Checked || MainWindow.ViewOnlyMode)
            {
                isReeditMode = false;
                TextInputMode.BackColor = Color.LightSkyBlue;
                TextInputMode.Text = "閲覧モード";
                InputText.BackColor = i_BackColor_NoEdit;
            }
            else
            {
                // LockDispMode 0, 1 and 2 each pick their own label and colours. Any other value,
                // such as -1, leaves the current label and colours as they are.
                if (LockDispMode == 0)
                {
                    TextInputMode.BackColor = Color.Yellow;
                    InputText.BackColor = i_BackColor_NoEdit;
                    TextInputMode.Text = "編集完了待ち";
                }
                if (LockDispMode == 1)
                {
                    // Writes a DEBUG log entry with the current stack trace when the label goes
                    // straight from the "編集中" text to the pink state. This makes it possible to
                    // trace where that transition was triggered.
                    if (TextInputMode.Text == "編集中")
                    {
                        MainWindow.cls_Function.LogRecoder("DiseableInputEdit", "DEBUG", "■編集中→他機編集中の遷移："+Environment.StackTrace, "", null);
                    }
                    TextInputMode.BackColor = Color.Pink;
                    InputText.BackColor = i_BackColor_NoPick;
                    TextInputMode.Text = "他機編集中";
                }
                if(LockDispMode == 2)
                {
                    TextInputMode.BackColor = SystemColors.Control;
                    InputText.BackColor = i_BackColor_NoEdit;
                    TextInputMode.Text = "-----(確認中)";
                }
            }
        }

        /// <summary>
        /// Differs from mnu_revInputline_Click in three ways: MsgID is sent empty, CR is included,
        /// and no NextAction is set.
        /// </summary>
        private void mun_LastUtterance_Click(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
            cls.Item["Method"] = "INPUT";
            cls.Item["Mode"] = "FIX";
            cls.Item["Action"] = "ROLLUP";
            cls.Item["Target"] = "INPUTWND";
            cls.Item["Modified"] = InputText.Modified;
            cls.Item["AuthorID"] = MainWindow.InputDataAuthorID;
            cls.Item["SenderID"] = MainWindow.MyUserID;
            cls.Item["MsgID"] = "";
            cls.Item["CR"] = mnu_Ret_Enter.Checked == true ? "" : "RETURN";
            MainCommand_Invoke(cls);
            InputText.Focus();

        }

        private void mnu_Go_TopUtterance_Click(object sender, EventArgs e)
        {
            // Looks up a view entry in MachanData with the arguments shown. A START command is
            // sent only when a result comes back. When the lookup returns null, nothing is sent,
            // but focus is still returned below.
            TelvaNia.Minovel_Components.ViewDataClass vdc = MainWindow.cls_DS.DataSearch_View(MainWindow.MachanData, "", 1, true, true, true);
            if (vdc != null)
            {
                TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
                cls.Item["Method"] = "INPUT";
                cls.Item["Mode"] = "FIX";
                cls.Item["Action"] = "START";
                cls.Item["Target"] = "INPUTWND";
                cls.Item["Modified"] = InputText.Modified;
                cls.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                cls.Item["SenderID"] = MainWindow.MyUserID;
                cls.Item["MsgID"] = vdc.MsgID;
                cls.Item["CR"] = mnu_Ret_Enter.Checked == true ? "" : "RETURN";
                MainCommand_Invoke(cls);
            }
            InputText.Focus();
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        #region IME再変換処理

        /// <summary>
        /// Stores the composition string, then calls the TextChanged handler directly so it sees
        /// the IME text. Invalidate makes the box repaint with it.
        /// </summary>
        private void InputText_ImeInputText(object sender, IMMTextBox.ImeCompositionEventArgs e)
        {
            StoreImeText.ImeInputNow = e.InputString.ToString();
            InputText_TextChanged(sender, e);
            InputText.Invalidate();
        }

        #endregion


        private void mnu_BackColor_NoEdit_Click(object sender, EventArgs e)
        {
            this.colorDialog1.Color = this.i_BackColor_NoEdit;
            // A null sender skips the dialog and just sends the stored colour as an LC config
            // command. This lets code push the current setting without asking the user. The colour
            // is replaced and the window repainted only when the dialog was actually shown and
            // accepted.
            if (sender == null || this.colorDialog1.ShowDialog() == DialogResult.OK)
            {
                if (sender != null) { this.i_BackColor_NoEdit = this.colorDialog1.Color; Invalidate(); }
                TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
                cls.Item["Method"] = "INPUT";
                cls.Item["Mode"] = "CONFIG";
                cls.Item["Action"] = "LC";
                // The colour is sent as an HTML-style string produced by MainWindow.ColorToHtml.
                cls.Item["LockColor"] = MainWindow.ColorToHtml(i_BackColor_NoEdit);
                MainCommand_Invoke(cls);
            }
        }

        #region IME再変換処理


        private void InputText_ImeCompositionHira(object sender, IMMTextBox.ImeCompositionEventArgs e)
        {
            StoreImeText.ImeInputNow = e.InputString.ToString();

            // When mnu_NotSendAdviceMsg is checked, every 《…》 span is stripped from the stored IME
            // text. The lazy pattern matches each bracket pair on its own, so "あ《x》い《y》" becomes
            // "あい" rather than losing the text between the pairs. A null composition string is
            // treated as empty.
            if (mnu_NotSendAdviceMsg.Checked)
            {
                String ImeText = (StoreImeText.ImeInputNow == null ? "" : StoreImeText.ImeInputNow);

                foreach (Match m in Regex.Matches(ImeText, "《(.*?)》"))
                {
                    ImeText = ImeText.Replace(m.Value, "");
                }
                StoreImeText.ImeInputNow = ImeText;

            }

            // This handler does not refresh the display itself. It enables TextUpdate and leaves
            // the stored text for that to pick up.
            TextUpdate.Enabled = true;
        }

        /// <summary>
        /// Reports to the main command handler that the input window has become active. The
        /// Deactivate handler below sends the matching DEACTIVE.
        /// </summary>
        private void Machan_InputWnd_Activated(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
            cls.Item["Method"] = "ASSIST";
            cls.Item["Action"] = "ACTIVE";
            cls.Item["Target"] = "InputWnd";
            MainCommand_Invoke(cls);
        }

        public void mnu_BraillAssist_Click(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
            cls.Item["Method"] = "ASSIST";
            cls.Item["Action"] = "BRAILLE";
            cls.Item["Target"] = "InputWnd";
            // Mode follows the menu item's Checked state at the moment of the click.
            cls.Item["Mode"] = mnu_BraillAssist.Checked ? "ON" : "OFF";
            MainCommand_Invoke(cls);
            // InputText.ReadOnly is passed as the Fixed flag. When braille assist is on,
            // EnableInputEdit routes to DiseableInputEdit anyway, which shows the braille label.
            this.EnableInputEdit(InputText.ReadOnly);
            // Refreshes the menu item's highlight so it matches its new checked state.
            ColorControl(mnu_BraillAssist, e);
        }
        private void Machan_InputWnd_Deactivate(object sender, EventArgs e)
        {
            TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
            cls.Item["Method"] = "ASSIST";
            cls.Item["Action"] = "DEACTIVE";
            cls.Item["Target"] = "InputWnd";
            MainCommand_Invoke(cls);
        }
        #endregion




        private void mnu_WindowClose_Click(object sender, EventArgs e)
        {
            // Hides the window instead of closing it, so the same instance and its state stay
            // available to be shown again.
            this.Hide();
        }

        private void mnu_Cursor_Top_Click(object sender, EventArgs e)
        {
            // Makes the three cursor-position items behave like radio buttons: only the clicked
            // item stays checked. The sender must be one of these ToolStripMenuItems, or the cast
            // throws.
            ToolStripMenuItem[] tsi = new ToolStripMenuItem[] { mnu_Cursor_Top, mnu_Cursor_Flex, mnu_Cursor_Bottom };
            foreach (ToolStripMenuItem menuItem in tsi)
            {
                if (menuItem == (ToolStripMenuItem)sender)
                {
                    menuItem.Checked = true;
                }
                else
                {
                    menuItem.Checked = false;
                }
            }
        }


        public void mnu_Fixmode_ALL_Click(object sender, EventArgs e)
        {
            // Flips between the ALL and Cur fix modes by setting both items explicitly, so exactly
            // one of them is checked after every click.
            if (mnu_Fixmode_ALL.Checked)
            {
                mnu_Fixmode_ALL.Checked = false;
                mnu_Fixmode_Cur.Checked = true;
            }
            else
            {
                mnu_Fixmode_ALL.Checked = true;
                mnu_Fixmode_Cur.Checked = false;
            }
        }

        private void ColorControl(Object sender, EventArgs e)
        {
            // A checked item gets the inactive-caption gradient colour as its background, and an
            // unchecked one goes back to the plain control colour.
            if (((ToolStripMenuItem)sender).Checked)
            {
                ((ToolStripMenuItem)sender).BackColor = SystemColors.GradientInactiveCaption;
            }
            else
            {
                ((ToolStripMenuItem)sender).BackColor = SystemColors.Control;
            }
        }

        #region 編集ウィンドウ表示時

        private void Machan_InputWnd_Shown(object sender, EventArgs e)
        {
            // Rows are cleared and recreated before the resize handlers run, because those
            // handlers set the height of each existing row.
            UpperList.Rows.Clear();
            LowerList.Rows.Clear();
            UpperList.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            LowerList.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            // Both grids get InputFwdRevLineCount rows and three columns, which matches the three
            // fields in each US_Data and LS_Data entry.
            int RowCount = MainWindow.InputFwdRevLineCount;
            UpperList.RowCount = RowCount;
            LowerList.RowCount = RowCount;
            UpperList.ColumnCount = 3;
            LowerList.ColumnCount = 3;
            UpperPanel_Resize(sender, e);
            LowerPanel_Resize(sender, e);
            // Calling the dialog handlers with a null sender skips their dialogs and applies or
            // sends the stored colours and font. The window then starts in new-input state.
            mnu_BackDlg_Click(null, e);
            mnu_ForeDlg_Click(null, e);
            mnu_FontDlg_Click(null, e);
            EnableInputEdit(false);
        }

        /// <summary>
        /// Looks for MessageID row by row, checking the upper buffer before the lower one at each
        /// index, and stops at the first match. A match in the upper buffer is passed on as a
        /// negative position, and a match in the lower buffer as a positive one. For example, a
        /// lower-buffer match at the third row calls UpdateList(3, …). If no row matches, nothing
        /// changes.
        /// </summary>
        public void UpdateList(string SenderID, string MessageID, string MessageText, string LockerName, bool addLine = false, bool NoDraw = false)
        {
            for(int ix = 1; ix <= MainWindow.InputFwdRevLineCount; ix++)
            {
                string[] USDataLine = (string[])US_Data[ix-1];
                string[] LSDataLine = (string[])LS_Data[ix-1];
                if (USDataLine[0] == MessageID)
                {
                    UpdateList(0 - ix, MessageID, MessageText, LockerName);
                    return;
                }
                if (LSDataLine[0] == MessageID)
                {
                    UpdateList(ix, MessageID, MessageText, LockerName);
                    return;
                }
            }
        }

        public void UpddateListAll()
        {
            // The usable text width is the grid's client width minus column 1 and a 20-pixel
            // margin. DataParse_View refills both buffers by reference using that width and the
            // two fonts.
            int formWidth = UpperList.ClientSize.Width - UpperList.Columns[1].Width - 20;
            MainWindow.cls_DS.DataParse_View(MainWindow.MachanData, MainWindow.MyInputID, ref US_Data, ref LS_Data, mnu_OneLine.Checked, i_Font_US, i_Font_LS, formWidth);
            UpperList.Invalidate();
            LowerList.Invalidate();
        }

        /// <summary>
        /// Blanks all three fields of every row in both buffers instead of removing entries. This
        /// keeps InputFwdRevLineCount rows that the CellValueNeeded handlers can index.
        /// </summary>
        public void ClearList()
        {
            for (int ix = 1; ix <= MainWindow.InputFwdRevLineCount; ix++)
            {
                string[] USDataLine = (string[])US_Data[ix - 1];
                string[] LSDataLine = (string[])LS_Data[ix - 1];
                USDataLine[0] = "";
                USDataLine[1] = "";
                USDataLine[2] = "";
                US_Data[ix - 1] = USDataLine;
                LSDataLine[0] = "";
                LSDataLine[1] = "";
                LSDataLine[2] = "";
                LS_Data[ix - 1] = LSDataLine;
            }
            UpperList.Invalidate();
            LowerList.Invalidate();
        }

        public void UpdateList(int Pos, string MessageID, string MessageText, string LockerName, bool NoDraw=false)
        {
            // The sign of Pos picks the buffer, and its absolute value is a 1-based row. With
            // InputFwdRevLineCount 5, Pos -3 gives 3 % 6 - 1 = 2, the third upper row, and Pos 5
            // gives index 4, the last lower row.
            int Index = Math.Abs(Pos) % (MainWindow.InputFwdRevLineCount + 1) - 1;
            string[] USDataLine = (string[])US_Data[Index];
            string[] LSDataLine = (string[])LS_Data[Index];

            Font dspFont = Pos < 0 ? i_Font_US : i_Font_LS;
            int formWidth = Pos < 0 ? UpperList.ClientSize.Width - UpperList.Columns[1].Width - 20 : LowerList.ClientSize.Width - LowerList.Columns[1].Width - 20;

            // The text is wrapped or trimmed to the chosen grid's width and font before it is
            // stored, so the cell handlers can show it as it is.
            MessageText = MainWindow.cls_DS.AdjustToFormWidth(MessageText, formWidth, dspFont, mnu_OneLine.Checked);
            if (Pos < 0)
            {
                USDataLine[0] = MessageID;
                USDataLine[1] = LockerName;
                USDataLine[2] = MessageText;
                US_Data[Index] = USDataLine;
                // The row is deselected, and the grid is repainted unless NoDraw is set. Callers
                // can pass NoDraw to batch several updates before one repaint.
                UpperList.Rows[Index].Selected = false;
                if (!NoDraw)
                {
                    UpperList.Invalidate();
                }
            }
            else
            {
                LSDataLine[0] = MessageID;
                LSDataLine[1] = LockerName;
                LSDataLine[2] = MessageText;
                LS_Data[Index] = LSDataLine;
                LowerList.Rows[Index].Selected = false;
                if (!NoDraw)
                {
                    LowerList.Invalidate();
                }

            }
        }



        private void UpperPanel_Resize(object sender, EventArgs e)
        {
            try
            {
                // Divides the panel height, minus the grid margins, by the line count so all rows
                // share the height equally. Any exception is swallowed, leaving the row heights
                // unchanged.
                int Height = (UpperPanel.Height - UpperList.Margin.Top - UpperList.Margin.Bottom) / MainWindow.InputFwdRevLineCount;
                for (int ix = 0; ix < UpperList.Rows.Count; ix++)
                {
                    UpperList.Rows[ix].Height = Height;
                }
            }
            catch (System.Exception) { }
        }
        private void LowerPanel_Resize(object sender, EventArgs e)
        {
            try
            {
                // Works the same way for the lower panel, but the margins are taken from
                // UpperList.
                int Height = (LowerPanel.Height - UpperList.Margin.Top - UpperList.Margin.Bottom) / MainWindow.InputFwdRevLineCount;
                for (int ix = 0; ix < LowerList.Rows.Count; ix++)
                {
                    LowerList.Rows[ix].Height = Height;
                }
            }
            catch (System.Exception) { }
        }

        private void UpperList_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            string[] USDataLine = new string[] { "" };
            // While mnu_FixSending is checked, every upper row shows the first entry of
            // US_PartnerData instead of its own US_Data row.
            if (mnu_FixSending.Checked)
            {
                USDataLine = (string[])this.US_PartnerData[0];
            }
            else
            {
                USDataLine = (string[])this.US_Data[e.RowIndex];
            }


            string CellValue = USDataLine[e.ColumnIndex];
            // Only column 2 of rows with a non-empty ID is changed. Each line break gets a ⏎
            // marker, and in one-line mode the break is replaced by the marker alone. A message
            // with empty text is shown as a single ⏎ so the row does not look blank.
            if (e.ColumnIndex == 2 && USDataLine[0] != "")
            {
                if (!mnu_OneLine.Checked)
                {
                    CellValue = CellValue?.Replace("\r\n", "⏎\r\n");
                }
                else
                {
                    CellValue = CellValue?.Replace("\r\n", "⏎");
                }
                if (CellValue == "") { CellValue = "⏎"; }
            }
            e.Value = CellValue;
        }

        private void LowerList_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            string[] LSDataLine = new string[] { "" };
            // Uses the same display rule as the upper grid but always reads LS_Data, because there
            // is no partner-data override here.
            LSDataLine = (string[])this.LS_Data[e.RowIndex];
            string CellValue = LSDataLine[e.ColumnIndex];
            if (e.ColumnIndex == 2 && LSDataLine[0] != "")
            {
                if (!mnu_OneLine.Checked)
                {
                    CellValue = CellValue?.Replace("\r\n", "⏎\r\n");
                }
                else
                {
                    CellValue = CellValue?.Replace("\r\n", "⏎");
                }
                if (CellValue == "") { CellValue = "⏎"; }
            }
            e.Value = CellValue;
        }

        private void mnu_UpListFntDlg_Click(object sender, EventArgs e)
        {
            this.fontDialog1.Font = this.i_Font_US;

            // A null sender sends the stored upper-list font without showing the dialog. The font
            // name and size go as strings, and each style flag as a boolean.
            if (sender == null || this.fontDialog1.ShowDialog() == DialogResult.OK)
            {
                if (sender != null) { this.i_Font_US = this.fontDialog1.Font; }

                Invalidate();
                TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
                cls.Item["Method"] = "INPUT";
                cls.Item["Mode"] = "CONFIG";
                cls.Item["Action"] = "FONT_UP";
                cls.Item["FontName"] = i_Font_US.FontFamily.Name;
                cls.Item["FontSize"] = i_Font_US.Size.ToString();
                cls.Item["FontBold"] = i_Font_US.Style.HasFlag(FontStyle.Bold);
                cls.Item["FontItalic"] = i_Font_US.Style.HasFlag(FontStyle.Italic);
                cls.Item["FontUnderLine"] = i_Font_US.Style.HasFlag(FontStyle.Underline);
                cls.Item["FontStrikeOut"] = i_Font_US.Style.HasFlag(FontStyle.Strikeout);
                MainCommand_Invoke(cls);
            }
        }
        public static void EnableDoubleBuffer(Control c)
        {
            // DoubleBuffered is a protected property, so it is set through reflection. This works
            // for any Control subclass that inherits it.
            c.GetType().
                GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).
                SetValue(c, true, null);
        }

        #region 操作ハンドラ
        private void mnu_LoListFntDlg_Click(object sender, EventArgs e)
        {
            // Lower-list counterpart of the upper font handler; it sends Action FONT_LO with the
            // lower-list font.
            this.fontDialog1.Font = this.i_Font_LS;

            if (sender == null || this.fontDialog1.ShowDialog() == DialogResult.OK)
            {
                if (sender != null) { this.i_Font_LS = this.fontDialog1.Font; }

                Invalidate();
                TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
                cls.Item["Method"] = "INPUT";
                cls.Item["Mode"] = "CONFIG";
                cls.Item["Action"] = "FONT_LO";
                cls.Item["FontName"] = i_Font_LS.FontFamily.Name;
                cls.Item["FontSize"] = i_Font_LS.Size.ToString();
                cls.Item["FontBold"] = i_Font_LS.Style.HasFlag(FontStyle.Bold);
                cls.Item["FontItalic"] = i_Font_LS.Style.HasFlag(FontStyle.Italic);
                cls.Item["FontUnderLine"] = i_Font_LS.Style.HasFlag(FontStyle.Underline);
                cls.Item["FontStrikeOut"] = i_Font_LS.Style.HasFlag(FontStyle.Strikeout);
                MainCommand_Invoke(cls);
            }
        }


        #endregion

        #endregion

        /// <summary>
        /// Shared by both grids; the sender decides whether the USID or LSID cell is read. The row
        /// is deselected, and a START command with UnlockRequest is sent only when the ID is
        /// non-empty.
        /// </summary>
        private void UpperList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            lock (UpperList)
            {
                try
                {
                    string MsgID = "";
                    if (sender == (object)UpperList)
                    {
                        MsgID = UpperList.Rows[e.RowIndex].Cells["USID"].Value.ToString();
                        UpperList.Rows[e.RowIndex].Selected = false;
                    }
                    if (sender == (object)LowerList)
                    {
                        MsgID = LowerList.Rows[e.RowIndex].Cells["LSID"].Value.ToString();
                        LowerList.Rows[e.RowIndex].Selected = false;
                    }
                    if(MsgID != "")
                    {
                        TelvaNia.JsonConverter cls = new TelvaNia.JsonConverter();
                        cls.Item["Method"] = "INPUT";
                        cls.Item["Mode"] = "FIX";
                        cls.Item["Action"] = "START";
                        cls.Item["Target"] = "INPUTWND";
                        cls.Item["AuthorID"] = MainWindow.InputDataAuthorID;
                        cls.Item["SenderID"] = MainWindow.MyUserID;
                        cls.Item["MsgID"] = MsgID;
                        cls.Item["UnlockRequest"] = true;
                        MainCommand_Invoke(cls);
                    }
                    
                }
                catch
                {
                    return;
                }
            }
        }

        private void InputText_ImeCompositionEnd(object sender, IMMTextBox.ImeCompositionEventArgs e)
        {
            // Clears the stored composition text once the IME composition ends.
            StoreImeText.ImeInputNow = "";
        }

    }
}
