/*
 * Handles the main form's startup, its command-line switches, saving and loading of its settings,
 * and the trace-log feed. The Shown handler first acts on FunctionCodeAtShowned (restart or exit).
 * It then checks the arguments for "-safe"; without it, the dock theme is applied to the menu and
 * to default-coloured controls. After that, CommandProcedure acts on the remaining switches.
 * Setting_Load and Setting_Save mirror each other through Properties.Settings.Default, including a
 * 12-bit communication-mode mask whose bit order must match in both. LogAttach_Fn appends messages
 * to the trace-log list on that window's UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using Minovel;

namespace Minovel
{
	public partial class Machan_MainWindow : Form
	{
		private void Machan_MainWindow_Shown(object sender, EventArgs e)
		{
			//動的Menu Dock切替
			if (FunctionCodeAtShowned == 1)
			{
				// A value of 1 restarts the application and -1 exits it; the return keeps the rest
				// of the handler from running.
				Application.Restart();
				return;
			}
			else if (FunctionCodeAtShowned == -1)
			{
				Application.Exit();
				return;
			}

			//起動オプション処理の部分
			bool isInBackup = false;
			// Index 0 is the program path, so the scan starts at 1; arguments are lowercased, so
			// "-SAFE" matches too.
			string[] cmds = Environment.GetCommandLineArgs();
			for (int i = 1; i < cmds.Length; i++)
			{
				string vCmd = cmds[i].ToLower();
				switch (vCmd)
				{
					case "-safe":
						isInBackup = true;
						break;
					default:
						break;
				}
			}

			// In safe mode theming is skipped and the method returns right after CommandProcedure,
			// so mnu_DirectionMode is not hidden and the HeartbeatUpdate timer is never enabled.
			if (isInBackup)
			{
				CommandProcedure(sender, e);
				return;
			}
			else
			{
				// Theming runs only when the dock theme supplies a palette.
				if (this.dockPanel1.Theme.ColorPalette != null)
				{
					this.dockPanel1.Theme.ApplyTo(this.MainMenuStrip);
					this.MainMenuStrip.BackColor = this.dockPanel1.Theme.ColorPalette.CommandBarMenuDefault.Background;
					this.AllWindow_Close();
					foreach (var dw in this.dockPanel1.DockWindows)
					{
						// Invoke runs the recoloring synchronously on the thread that owns each
						// dock window.
						dw.Invoke(new Action(() =>
						{
							foreach (var c in GetAllControls(dw))
							{
								// Matching is on the exact lowercased runtime type name, so a
								// subclass with a different type name is not recolored.
								var n = c.GetType().Name.ToLower();
								switch (n)
								{
									case "statubar":
									case "label":
									case "button":
									case "datagridview":
									case "tabcontrol":
									case "tabpage":
									case "groupbox":
									case "textbox":
									case "flowlayoutpanel":
									case "menustrip":
										// Only controls still on the default SystemColors.Control
										// background are recolored, so controls given their own
										// background keep it.
										if (c.BackColor == SystemColors.Control)
										{
											c.ForeColor = this.dockPanel1.Theme.ColorPalette.CommandBarMenuDefault.Text;
											c.BackColor = this.dockPanel1.Theme.ColorPalette.CommandBarMenuDefault.Background;
										}
										break;
								}
							}
						}));
					}
				}
			}

			CommandProcedure(sender, e);

			//方向切替のメニュー表示の安否
			mnu_DirectionMode.Visible = false;
			HeartbeatUpdate.Enabled = true;
		}
		// 画面に含まれるすべてのコントロールを取得する関数
		private static Control[] GetAllControls(Control top)
		{
			// Builds a depth-first, pre-order list: each control comes before its descendants,
			// e.g. a panel holding a button yields [panel, button].
			var controls = new ArrayList();
			foreach (Control control in top.Controls)
			{
				controls.Add(control);
				controls.AddRange(GetAllControls(control));
			}
			return (Control[])controls.ToArray(typeof(Control));
		}

		public void CommandProcedure(object sender, EventArgs e)
		{
			// Reads the arguments again, independently of the Shown handler; unknown switches,
			// including "-safe", are ignored here.
			string[] cmds = Environment.GetCommandLineArgs();
			bool eAPI, eNVDA, ePctalker, eHTML, eMin, eUdCast;
			eAPI = eNVDA = ePctalker = eHTML = eMin = eUdCast = false;

			for (int i = 1; i < cmds.Length; i++)
			{
				string vCmd = cmds[i].ToLower();
				switch (vCmd)
				{
					case "-api":
						eAPI = true;
						break;
					case "-nvda":
						eNVDA = true;
						break;
					case "-pctakler":
						ePctalker = true;
						break;
					case "-html":
						eHTML = true;
						break;
					case "-min":
						eMin = true;
						break;
					case "-udcast":
						eUdCast = true;
						break;
					default:
						break;
				}
			}

			if (eHTML)
			{
				//HttpServerの起動チェック
				mnu_HttpServer.Checked = false;
				mnu_HttpServer_Click(mnu_HttpServer, e);
			}
			//入力元イベント処理
			if (eAPI)
			{
				//API Input
				mnu_ExamInput.Checked = false;
				mnu_ExamInput_Click(sender, e);
			}
			if (eMin)
			{
				//最小化
				this.WindowState = FormWindowState.Minimized;
			}
			if (eUdCast)
			{
				//UDCast, UDTalk機能の起動
				mnu_CaptionLayout_Click(sender, e);
				// Both layout and UDcast line selection run for "-udcast", layout first.
				mnu_CommLineSelect_Click(mnu_UDcast, e);
			}

			//補助プログラム
			if (this.cls_OA_NVDA.AssistProgramRunning() || eNVDA)
			{
				AssistUser_Escort(true);
			}
			if (this.cls_OA_PCTalker.AssistProgramRunning() || ePctalker)
			{
				AssistUser_Escort(false);
			}
		}

		public void Setting_Load()
		{
			// After restoring bounds, a saved top or left that lies beyond the primary screen's
			// height or width is moved to half of it; e.g. with a 1080-pixel-high screen, a saved
			// top of 1500 becomes 540.
			this.Bounds = (Minovel.Properties.Settings.Default.Main_Bounds);
			this.WindowState = Minovel.Properties.Settings.Default.WindowState;
			int isPrimaryScreen_V = Screen.PrimaryScreen.Bounds.Height;
			int isPrimaryScreen_H = Screen.PrimaryScreen.Bounds.Width;
			if (isPrimaryScreen_V < this.Bounds.Top) this.Top = checked(isPrimaryScreen_V / 2);
			if (isPrimaryScreen_H < this.Bounds.Left) this.Left = checked(isPrimaryScreen_H / 2);
			this.Width = this.Bounds.Width;
			this.Height = this.Bounds.Height;

			mnu_TokenWrite_Recv.Checked = Minovel.Properties.Settings.Default.mnu_TokenWrite_Recv_MainWnd;
			mnu_TokenWrite_Trans.Checked = Minovel.Properties.Settings.Default.mnu_TokenWrite_Trans_MainWnd;
			mnu_AutoScroll.Checked = Minovel.Properties.Settings.Default.mnu_AutoScroll_MainWnd;
			mnu_TokenWrite_Adv.Checked = Minovel.Properties.Settings.Default.TokenWrite_Adv_MainWnd;
			mnu_AutoRubi.Checked = Minovel.Properties.Settings.Default.AutoRubi_Mainwnd;
			mnu_PictSendtoPrev.Checked = Minovel.Properties.Settings.Default.mnu_PictSendtoPrev_MainWnd;
			mnu_SendingEditingText.Checked = Minovel.Properties.Settings.Default.SendingEditingText_InputWnd;
			mnu_KakuteiSend.Checked = Minovel.Properties.Settings.Default.mnu_KakuteiSend_MainWnd;
			mnu_Emphasis_FixedPoint.Checked = Minovel.Properties.Settings.Default.mnu_Emphasis_FixedPoint;
			mnu_MSWord_NoRubi.Checked = Minovel.Properties.Settings.Default.mnu_MSWord_NoRubi;
			mnu_ShowMSWord.Checked = Minovel.Properties.Settings.Default.mnu_ShowMSWord;
			mnu_MSWord_Plastic.Checked = Minovel.Properties.Settings.Default.mnu_MSWord_Plastic;
			mnu_SendingEditingRubi.Checked = Minovel.Properties.Settings.Default.mnu_SendingEditingRubi;
			// The HTTP server handler is called only when the saved state differs from the current
			// check state.
			if (Minovel.Properties.Settings.Default.HttpServer_MainWnd != mnu_HttpServer.Checked)
			{
				mnu_HttpServer.Checked = Minovel.Properties.Settings.Default.HttpServer_MainWnd;
				mnu_HttpServer_Click(mnu_HttpServer, null);
			}

			// Bits are tested from 0x0800 down to 0x0001 and each set bit fires its selection
			// handler; e.g. 1025 selects UDcast, then runs the ExamInput handler.
			long loadedCommMode = Minovel.Properties.Settings.Default.CommMode_MainWnd;
			MenuIconViewChanged(Minovel.Properties.Settings.Default.IconViewMode);

			//最後に加え UDCast & UDTalk で一つ選ぶ構造を構築
			if ((loadedCommMode & 0x0800) > 0) mnu_CommLineSelect_Click(mnu_MITAVIAWeb, null);
			if ((loadedCommMode & 0x0400) > 0) mnu_CommLineSelect_Click(mnu_UDcast, null);
			if ((loadedCommMode & 0x0200) > 0) mnu_CommLineSelect_Click(mnu_Machan20, null);
			if ((loadedCommMode & 0x0100) > 0) mnu_CommLineSelect_Click(mnu_Machan30, null);
			if ((loadedCommMode & 0x0080) > 0) mnu_CommLineSelect_Click(mnu_Machan2015, null);
			if ((loadedCommMode & 0x0040) > 0) mnu_CommLineSelect_Click(mnu_IPtalk, null);
			if ((loadedCommMode & 0x0020) > 0) mnu_CommLineSelect_Click(mnu_UDtalk, null);
			if ((loadedCommMode & 0x0010) > 0) mnu_CommLineSelect_Click(mnu_ExUDP, null);
			if ((loadedCommMode & 0x0008) > 0) mnu_CommLineSelect_Click(mnu_Standalone, null);
			if ((loadedCommMode & 0x0004) > 0)
				mnu_CommLineSelect_Click(mnu_UDtalkServerMode, null);
			if ((loadedCommMode & 0x0002) > 0) mnu_CommLineSelect_Click(mnu_MachanWeb, null);
			if ((loadedCommMode & 0x0001) > 0) mnu_ExamInput_Click(mnu_ExamInput, null);

			// True docks the menu at the top, false docks it on the left.
			mnu_MainMenu.Dock = Minovel.Properties.Settings.Default.mnu_MenuPos_MainWnd
				? DockStyle.Top
				: DockStyle.Left;
			// 2 selects Begin, 1 selects YHA, and any other stored value falls back to Full.
			if (Minovel.Properties.Settings.Default.mnu_DMmode == 2)
			{
				mnu_DMode(mnu_DM_Begin, null);
			}
			else if (Minovel.Properties.Settings.Default.mnu_DMmode == 1)
			{
				mnu_DMode(mnu_DM_YHA, null);
			}
			else
			{
				mnu_DMode(mnu_DM_Full, null);
			}
		}
		public void Setting_Save()
		{
			//ウィンドウ設定
			if (this.WindowState == FormWindowState.Normal)
			{
				// When minimized or maximized, RestoreBounds is saved instead, so the next load
				// gets the normal-state size and position.
				Minovel.Properties.Settings.Default.Main_Bounds = (this.Bounds);
			}
			else
			{
				Minovel.Properties.Settings.Default.Main_Bounds = (this.RestoreBounds);
			}
			Minovel.Properties.Settings.Default.WindowState = (this.WindowState);
			//設定の保存
			Minovel.Properties.Settings.Default.mnu_TokenWrite_Recv_MainWnd = mnu_TokenWrite_Recv.Checked;
			Minovel.Properties.Settings.Default.mnu_TokenWrite_Trans_MainWnd = mnu_TokenWrite_Trans.Checked;
			Minovel.Properties.Settings.Default.mnu_AutoScroll_MainWnd = mnu_AutoScroll.Checked;
			Minovel.Properties.Settings.Default.TokenWrite_Adv_MainWnd = mnu_TokenWrite_Adv.Checked;
			Minovel.Properties.Settings.Default.AutoRubi_Mainwnd = mnu_AutoRubi.Checked;
			Minovel.Properties.Settings.Default.HttpServer_MainWnd = mnu_HttpServer.Checked;
			Minovel.Properties.Settings.Default.mnu_PictSendtoPrev_MainWnd = mnu_PictSendtoPrev.Checked;
			Minovel.Properties.Settings.Default.IconViewMode = GetIconViewMode();
			Minovel.Properties.Settings.Default.mnu_KakuteiSend_MainWnd = mnu_KakuteiSend.Checked;
			Minovel.Properties.Settings.Default.SendingEditingText_InputWnd = mnu_SendingEditingText.Checked;
			Minovel.Properties.Settings.Default.mnu_Emphasis_FixedPoint = mnu_Emphasis_FixedPoint.Checked;
			Minovel.Properties.Settings.Default.mnu_MSWord_NoRubi = mnu_MSWord_NoRubi.Checked;
			Minovel.Properties.Settings.Default.mnu_ShowMSWord = mnu_ShowMSWord.Checked;
			Minovel.Properties.Settings.Default.mnu_MSWord_Plastic = mnu_MSWord_Plastic.Checked;
			Minovel.Properties.Settings.Default.mnu_SendingEditingRubi = mnu_SendingEditingRubi.Checked;
			//選択状態
			long saveCommMode = 0;
			// Each flag is shifted in ahead of the next, so the first item (MITAVIAWeb) ends up at
			// 0x0800 and the last (ExamInput) at 0x0001, matching the masks in Setting_Load. For
			// example, UDcast and ExamInput checked give 0x0400 + 0x0001 = 1025. Reordering or
			// adding items here breaks previously saved values.
			saveCommMode <<= 1;
			saveCommMode += (mnu_MITAVIAWeb.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_UDcast.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_Machan20.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_Machan30.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_Machan2015.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_IPtalk.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_UDtalk.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_ExUDP.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_Standalone.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_UDtalkServerMode.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_MachanWeb.Checked ? 1 : 0);
			saveCommMode <<= 1;
			saveCommMode += (mnu_ExamInput.Checked ? 1 : 0);
			Minovel.Properties.Settings.Default.CommMode_MainWnd = saveCommMode;

			//メニュー配置
			Minovel.Properties.Settings.Default.mnu_MenuPos_MainWnd = mnu_MainMenu.Dock == DockStyle.Top ? true : false;

			//強調
			if (mnu_DM_Begin.Checked)
			{
				Minovel.Properties.Settings.Default.mnu_DMmode = 2;
			}
			if (mnu_DM_YHA.Checked)
			{
				Minovel.Properties.Settings.Default.mnu_DMmode = 1;
			}
			if (mnu_DM_Full.Checked)
			{
				Minovel.Properties.Settings.Default.mnu_DMmode = 0;
			}
		}

		/// <summary>
		/// The outer catch swallows every exception, including the one raised if frm_TraceLogWnd is
		/// null when IsHandleCreated is read, so logging never interrupts the caller.
		/// </summary>
		public void LogAttach_Fn(object sender, MachanFunction.StringEventArgs e)
		{
			// Handleが存在しない場合は実施しない
			try
			{
				if (frm_TraceLogWnd.IsHandleCreated)
				{
					// BeginInvoke queues the update on the log window's thread and returns without
					// waiting.
					frm_TraceLogWnd?.BeginInvoke(new Action(() =>
					{
						// BeginUpdate and the EndUpdate in the finally block suspend redrawing
						// while items change.
						frm_TraceLogWnd?.LogList?.BeginUpdate();
						// 500件を超えたら一回クリアして入れ替える
						if (frm_TraceLogWnd?.LogList?.Items?.Count > 500)
						{
							frm_TraceLogWnd?.LogList?.Items?.Clear();
						}
						// LogListがFormの範囲を上回っている場合に自動セット
						try
						{
							// Visible rows are estimated as Height / (ItemHeight + 1); if TopIndex
							// is within that many rows of the end, the view follows new lines.
							// E.g. Height 200 and ItemHeight 19 give 10 rows, so with 100 items a
							// TopIndex of 90 scrolls to the new last item.
							if (frm_TraceLogWnd.LogList.TopIndex >= frm_TraceLogWnd.LogList.Items.Count - (frm_TraceLogWnd.LogList.Height / (frm_TraceLogWnd.LogList.ItemHeight + 1)))
							{
								frm_TraceLogWnd.LogList.Items.AddRange(e.Message);
								frm_TraceLogWnd.LogList.TopIndex = frm_TraceLogWnd.LogList.Items.Count - 1;
							}
							else
							{
								frm_TraceLogWnd.LogList.Items.AddRange(e.Message);
							}
						}
						catch (ExternalException ex)
						{
							Console.WriteLine(ex.Message);
						}
						finally
						{
							frm_TraceLogWnd?.LogList?.EndUpdate();
						}
					}));
				}
			}
			catch
			{
				//なんもしない。
			}
		}
	}
}
