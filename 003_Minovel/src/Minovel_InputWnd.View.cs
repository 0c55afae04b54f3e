/*
 * Input side of a dockable typing window: a timer tick takes the text box contents plus any
 * pending IME composition, applies line-break options and hands an INPUT/DATA message to
 * MainCommand_Invoke. The other handlers keep menu check states, the upper and lower near-view
 * lists and a few flags on MainWindow and PlaybackWnd in step. mnu_ViewLine_Click rebuilds both
 * lists from MainWindow.InputFwdRevLineCount. mnu_FixSending_CheckedChanged and
 * mnu_ShowNearView_CheckedChanged call each other, and a null sender ends the chain.
 */
using System;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TelvaNia;

namespace Minovel
{
	public partial class Machan_InputWnd : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		private void TextUpdate_Tick(object sender, EventArgs e)
		{
			// The timer runs once per start, so each tick sends at most one message.
			this.TextUpdate.Enabled = false;
			this.TextCounter.Text = this.InputText.Text.Length.ToString() + "文字";
			if (this.mnu_BraillAssist.Checked || !this.EnableEdit)
			{
				return;
			}
			// A pending cancel swallows exactly one tick and is then cleared, so the next tick
			// sends normally.
			if (this.CancelSendText)
			{
				this.CancelSendText = false;
				return;
			}
			// A new message ID, with the user name sent first, is created only when an IME
			// composition has begun; until then the early return below stops anything from being
			// sent.
			if (this.MainWindow.MyInputID == "" && !string.IsNullOrEmpty(this.StoreImeText.ImeInputNow))
			{
				this.SendUserName();
				this.MainWindow.MyInputID = Guid.NewGuid().ToString();
			}
			if (this.MainWindow.MyInputID == "")
			{
				return;
			}
			string text = this.InputText.Text;
			if (this.StoreImeText.ImeInputNow != null)
			{
				// The uncommitted IME text is spliced in at the caret, so partners see what is
				// being typed before it is confirmed.
				text = text.Insert(this.InputText.SelectionStart, this.StoreImeText.ImeInputNow);
			}
			if (this.EnableEdit && sender == this.mnu_Ret_Insert)
			{
				text = "\r\n" + text;
			}
			string text2 = text;
			// The regex adds CRLF after a sentence end (。！？, plus half-width ! and ? in the second
			// pattern) unless another closer or a newline follows. Example: "はい。そう" becomes
			// "はい。\r\nそう", and "「はい。」そう" becomes "「はい。」\r\nそう".
			if (this.mnu_Ret_Kuten.Checked)
			{
				if (this.mnu_RejectHarfChar.Checked)
				{
					text2 = Regex.Replace(text2, "([。！？](?![。」\\)\\）！？\\r\\n]))|([。！？][」\\)\\）](?![\\r\\n]))", "$&\r\n", RegexOptions.Multiline);
				}
				else
				{
					text2 = Regex.Replace(text2, "([。\\!\\?！？](?![。」\\)\\）\\!\\?！？\\r\\n]))|([。\\!\\?！？][」\\)\\）](?![\\r\\n]))", "$&\r\n", RegexOptions.Multiline);
				}
				text = text2;
			}
			// If no author is set yet, the local user becomes the author of this input.
			if (this.MainWindow.InputDataAuthorID == "")
			{
				this.MainWindow.InputDataAuthorID = this.MainWindow.MyUserID;
				this.MainWindow.InputDataAuthorName = this.MainWindow.MyScreenName;
			}

			JsonConverter jsObject = new JsonConverter();
			jsObject.Item["Method"] = "INPUT";
			jsObject.Item["AuthorID"] = MainWindow.InputDataAuthorID;
			jsObject.Item["SenderID"] = MainWindow.MyUserID;
			if (this.mnu_FixSending.Checked)
			{
				jsObject.Item["Action"] = "MONITOR";
			}
			else
			{
				jsObject.Item["Action"] = "SET";
			}
			// FIXED means no composition is pending and KEYIN means an IME composition is still
			// open; this matches the null-or-empty test above.
			if (StoreImeText.ImeInputNow == null || StoreImeText.ImeInputNow == "")
			{
				jsObject.Item["InputStatus"] = "FIXED";
			}
			else
			{
				jsObject.Item["InputStatus"] = "KEYIN";
			}
			jsObject.Item["Mode"] = "DATA";
			jsObject.Item["MsgID"] = MainWindow.MyInputID;
			jsObject.Item["MsgTxt"] = text;
			// An empty CR goes out when Enter mode is checked and RETURN when it is not, the same
			// inverse that mnu_Ret_Enter_CheckedChanged writes to PlaybackWnd.CRmode.
			jsObject.Item["CR"] = mnu_Ret_Enter.Checked ? "" : "RETURN";
			jsObject.Item["X1"] = InputText.SelectionStart;
			jsObject.Item["X2"] = 0;
			MainCommand_Invoke(jsObject);
		}

		/// <summary>
		/// Picks the line count from the clicked item, or from the checked one when sender is null.
		/// It then rebuilds the list buffers and grids and re-applies the colour and font settings.
		/// </summary>
		private void mnu_ViewLine_Click(object sender, EventArgs e)
		{
			try
			{
				object[] array = new object[]
				{
				this.mnu_ViewLine2,
				this.mnu_ViewLine3,
				this.mnu_ViewLine5,
				this.mnu_ViewLine10
				};
				// Called with null from other handlers, so the current menu choice is reused. If
				// none is checked, the stored count stays.
				if (sender == null)
				{
					object[] array2 = array;
					for (int i = 0; i < array2.Length; i++)
					{
						ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)array2[i];
						if (toolStripMenuItem.Checked)
						{
							sender = toolStripMenuItem;
							break;
						}
					}
				}
				int num = this.MainWindow.InputFwdRevLineCount;
				// The loop checks only the matching item, which makes the four items act as radio
				// buttons. A sender that is not one of them unchecks all four and keeps the stored
				// count.
				if (sender != null)
				{
					object[] array3 = array;
					for (int j = 0; j < array3.Length; j++)
					{
						ToolStripMenuItem toolStripMenuItem2 = (ToolStripMenuItem)array3[j];
						if (toolStripMenuItem2 == sender)
						{
							toolStripMenuItem2.Checked = true;
							string name = toolStripMenuItem2.Name;
							switch (name)
							{
							case "mnu_ViewLine2":
								num = 2;
								break;
							case "mnu_ViewLine3":
								num = 3;
								break;
							case "mnu_ViewLine5":
								num = 5;
								break;
							case "mnu_ViewLine10":
								num = 10;
								break;
							}
						}
						else
						{
							toolStripMenuItem2.Checked = false;
						}
					}
				}
				// Fixed-sending mode always shows a single line, whatever was chosen.
				if (this.mnu_FixSending.Checked)
				{
					num = 1;
				}
				this.MainWindow.InputFwdRevLineCount = num;
				// Each row buffer holds three strings, and both lists get exactly num rows, so the
				// buffers and RowCount stay the same length.
				this.LS_Data.Clear();
				this.US_Data.Clear();
				for (int i = 0; i < this.MainWindow.InputFwdRevLineCount; i += 1)
				{
					this.LS_Data.Add(new string[3]);
					this.US_Data.Add(new string[3]);
				}
				this.LowerList.RowCount = num;
				this.UpperList.RowCount = num;
				// Both panels are reset to one third of the window height before the resize
				// handlers lay them out.
				this.LowerPanel.Height = (int)((double)base.Height / 3.0);
				this.UpperPanel.Height = (int)((double)base.Height / 3.0);
				this.LowerPanel_Resize(sender, e);
				this.UpperPanel_Resize(sender, e);
				this.mnu_BackDlg_Click(null, e);
				this.mnu_ForeDlg_Click(null, e);
				this.mnu_FontDlg_Click(null, e);
				this.UpddateListAll();
			}
			catch (Exception ex)
			{
				this.MainWindow.cls_Function.LogRecoder("mnu_ViewLine", "ERROR", ex.Message, ex.StackTrace, ex);
			}
		}

		private void UpperList_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			if (this.LowerList.Columns.Count > 1) // under Mono this fires in InitializeComponent, before LowerList has columns
				this.LowerList.Columns[1].Width = this.UpperList.Columns[1].Width;
		}

		private void LowerList_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			// Mirrors UpperList_ColumnWidthChanged so the text column keeps the same width in both
			// lists.
			this.UpperList.Columns[1].Width = this.LowerList.Columns[1].Width;
		}

		/// <summary>
		/// Walks the menu tree recursively and recolours every item whose runtime type name is
		/// exactly ToolStripMenuItem. Subclasses and separators are skipped, along with their
		/// children.
		/// </summary>
		private void WindowMenuUpdate(ToolStripItemCollection RootItem)
		{
			int i = 0;
			while (i < RootItem.Count)
			{
				if (!(RootItem[i].GetType().Name != "ToolStripMenuItem"))
				{
					ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)RootItem[i];
					if (RootItem[i].GetType().Name == "ToolStripMenuItem")
					{
						ColorControl(toolStripMenuItem, null);
					}
					if (toolStripMenuItem.DropDownItems.Count > 0)
					{
						this.WindowMenuUpdate(toolStripMenuItem.DropDownItems);
					}
				}
				i++;
			}
		}

		private void mnu_ShowNearView_CheckedChanged(object sender, EventArgs e)
		{
			this.UpperSplit.Visible = this.mnu_ShowNearView.Checked;
			this.UpperPanel.Visible = this.mnu_ShowNearView.Checked;
			this.LowerPanel.Visible = this.mnu_ShowNearView.Checked;
			this.LowerSplit.Visible = this.mnu_ShowNearView.Checked;
			if (this.mnu_ShowNearView.Checked)
			{
				// Showing the near view rebuilds the lists so their row count and buffers match
				// the current setting.
				this.mnu_ViewLine_Click(null, e);
			}
			this.UpperPanel_Resize(null, null);
			this.LowerPanel_Resize(null, null);
			this.UpddateListAll();
			this.ColorControl(this.mnu_ShowNearView, e);
			// Passes null so fixed-sending logic runs without calling back into this handler.
			this.mnu_FixSending_CheckedChanged(null, e);
		}

		private void mun_OneLine_Click(object sender, EventArgs e)
		{
			this.mnu_OneLine.Checked = !this.mnu_OneLine.Checked;
			if (this.mnu_OneLine.Checked)
			{
				this.UpperList.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
				this.LowerList.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
			}
			else
			{
				this.UpperList.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
				this.LowerList.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
			}
			this.UpddateListAll();
			this.ColorControl(this.mnu_OneLine, e);
		}

		private void mnu_Assist_DropDownOpening(object sender, EventArgs e)
		{
			this.WindowMenuUpdate(this.mnu_Assist.DropDownItems);
		}

		private void mnu_Respeak_DropDownOpening(object sender, EventArgs e)
		{
			this.WindowMenuUpdate(this.mnu_Respeak.DropDownItems);
		}

		private void mnu_HTMLtagRemoved_CheckedChanged(object sender, EventArgs e)
		{
			// The flag lives on MainWindow and is written on that window's thread through Invoke.
			this.MainWindow.Invoke(new Action(() =>
			{
				this.MainWindow.cls_Function.HTMLremoveMode = this.mnu_HTMLtagRemoved.Checked;
			}));
		}

		private void mnu_FIxPoint_OwnOnly_Click(object sender, EventArgs e)
		{
			// Flips between the two items so exactly one of own-only and all is checked.
			if (this.mnu_FIxPoint_OwnOnly.Checked)
			{
				this.mnu_FIxPoint_OwnOnly.Checked = false;
				this.mnu_FIxPoint_ALL.Checked = true;
				return;
			}
			this.mnu_FIxPoint_OwnOnly.Checked = true;
			this.mnu_FIxPoint_ALL.Checked = false;
		}

		private void InputHeightCalc(object sender, EventArgs e)
		{
		}

		private void mnu_ChangeTalkerMark_Click(object sender, EventArgs e)
		{
			// Adds the speaker mark "／" only when the text is empty or does not already start with
			// it. The caret moves one place to stay on the same character: "abc" with caret at 2
			// becomes "／abc" with caret at 3.
			if ((this.InputText.Text.Length > 0 && this.InputText.Text.Substring(0, 1) != "／") || this.InputText.Text == "")
			{
				int selectionStart = this.InputText.SelectionStart;
				this.InputText.Text = this.InputText.Text.Insert(0, "／");
				this.InputText.SelectionStart = selectionStart + 1;
			}
		}

		private void UnselectTimer_Tick(object sender, EventArgs e)
		{
			// One-shot: collapses the current selection to its end point, leaving the caret after
			// the selected text.
			this.CurSelUnset.Enabled = false;
			TextBoxBase textBox = this.InputText;
			textBox.SelectionStart += this.InputText.SelectionLength;
			this.InputText.SelectionLength = 0;
		}

		private void mnu_FixSending_CheckedChanged(object sender, EventArgs e)
		{
			// Fixed-sending forces the near view off and disables it, and it enables partner
			// reset. mnu_ViewLine_Click then drops the lists to one line.
			if (this.mnu_FixSending.Checked)
			{
				this.MainWindow.InputModeLabel.Text = "送信モード：確定時表示（連係入力）";
				this.mnu_ShowNearView.Checked = false;
				this.mnu_ShowNearView.Enabled = false;
				this.mnu_PartnerUnselect.Enabled = true;
				this.mnu_ViewLine_Click(null, e);
				this.UpperSplit.Visible = true;
				this.UpperPanel.Visible = true;
				// A non-null sender means a real menu change. The near-view handler is then run
				// with null so it does not call back here.
				if (sender != null)
				{
					this.mnu_ShowNearView_CheckedChanged(null, e);
				}
				this.mnu_ViewLine_Click(null, e);
				return;
			}
			this.MainWindow.InputModeLabel.Text = "送信モード：即時表示（通常入力）";
			this.mnu_ShowNearView.Enabled = true;
			if (sender != null)
			{
				this.mnu_ShowNearView_CheckedChanged(null, e);
			}
			this.mnu_PartnerUnselect.Enabled = false;
		}

		public void ShowCaret()
		{
			try
			{
				Machan_InputWnd.NativeMethods.ShowCaret(this.InputText.Handle);
			}
			catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
			{
				// No user32 (Mono on Linux): the text box shows its own caret.
			}
		}

		/// <summary>
		/// P/Invoke entry for the user32 ShowCaret call, which returns whether the caret was shown.
		/// </summary>
		internal static class NativeMethods
		{
			[DllImport("user32.dll")]
			[return: MarshalAs(UnmanagedType.Bool)]
			internal static extern bool ShowCaret(IntPtr hWnd);
		}

		public void CloseStatuChange(bool State)
		{
			this.mnu_WindowClose.Visible = State;
		}

		private void mnu_Ret_Enter_CheckedChanged(object sender, EventArgs e)
		{
			// Enter mode and CRmode are opposites; the write runs on PlaybackWnd's thread.
			this.PlaybackWnd.Invoke(new Action(() =>
			{
				this.PlaybackWnd.CRmode = !this.mnu_Ret_Enter.Checked;
			}));
		}

		private void mnu_PartnerUnselect_Click(object sender, EventArgs e)
		{
			// Asks for the partner link of PartnerID to be reset. It carries no text or message
			// ID, unlike the DATA messages from the timer.
			JsonConverter jsObject = new JsonConverter();
			jsObject.Item["Method"] = "INPUT";
			jsObject.Item["Mode"] = "PARTNER";
			jsObject.Item["Action"] = "RESET";
			jsObject.Item["SenderID"] = this.MainWindow.MyUserID;
			jsObject.Item["AuthorID"] = this.PartnerID;
			MainCommand_Invoke(jsObject);
		}

		private void Machan_InputWnd_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer components container before the base dock content.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
