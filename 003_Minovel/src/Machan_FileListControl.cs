/*
 * Lists the files of a folder the user picks, with per-extension icons and per-file thumbnails for
 * images, and turns the user's choice on a file into a command sent to the main window. Loading a
 * folder fills FileList, where each item's Text is the file name and its Name is the full path. A
 * selection change swaps the panel's context menu by extension, and each menu handler reads the
 * selected item's Name into a JsonConverter whose keys route it. Every command then goes through
 * MainCommand_Invoke to MainWindow.CommandRequest. A user close only hides the panel, so the
 * loaded list stays alive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TelvaNia;

namespace Minovel
{
	 /// <summary>
	 /// A dockable panel whose handlers all act on the single selected item of FileList
	 /// (MultiSelect is false), so SelectedItems[0] is the only item they read.
	 /// </summary>
	 public class Machan_FileListControl : WeifenLuo.WinFormsUI.Docking.DockContent
	 {
		/// <summary>
		/// Receives every command built here and supplies MyUserID and DrawPictID to each one, so
		/// it must be set before any menu handler runs.
		/// </summary>
		public Machan_MainWindow MainWindow = null;
		public Machan_Config_Wnd cls_Config = null;

		private System.ComponentModel.IContainer components = null;
		private System.IO.FileSystemWatcher fileSystemWatcher1;
		private System.Windows.Forms.ListView FileList;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ImageList imageList_Lerge;
		private System.Windows.Forms.ToolStripMenuItem mnu_Folder;
		private System.Windows.Forms.ToolStripMenuItem mnu_ShowType;
		private System.Windows.Forms.ToolStripMenuItem mnu_ShowList;
		private System.Windows.Forms.ToolStripMenuItem mnu_ShowIcon;
		private System.Windows.Forms.ContextMenuStrip ImageMenu;
		private System.Windows.Forms.ToolStripMenuItem mnu_LoadBP;
		private System.Windows.Forms.ToolStripMenuItem mnu_LoadTegaki;
		private System.Windows.Forms.ContextMenuStrip TextMenu;
		private System.Windows.Forms.ToolStripMenuItem mnu_LoadTxt1;
		private System.Windows.Forms.ToolStripMenuItem mnu_LoadTxt2;
		private System.Windows.Forms.ToolStripMenuItem mnu_LoadTxt3;
		private System.Windows.Forms.ContextMenuStrip OxkMenu;
		private System.Windows.Forms.ToolStripMenuItem mnu_LoadOxk;
		private System.Windows.Forms.ContextMenuStrip OleMenu;
		private System.Windows.Forms.ToolStripMenuItem mnu_Preview;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mnu_Preview3;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnu_Preview2;
		private System.Windows.Forms.ToolStripMenuItem mnu_WindowClose;
		private System.Windows.Forms.ImageList imageList_Small;
		private System.Windows.Forms.ContextMenuStrip SettingMenu;
		private System.Windows.Forms.ToolStripMenuItem mnu_SettingLoad;
		private System.Windows.Forms.ToolStripMenuItem mnu_SendPict;
		private System.Windows.Forms.ToolStripMenuItem mnu_ShowLargeIcon;
		private System.Windows.Forms.ToolStripMenuItem mnu_ShowTile;

		/// <summary>
		/// Initial folder passed to SelectDirectory, taken from the process's current directory
		/// when the panel is constructed.
		/// </summary>
		public string NowSelectDir = Directory.GetCurrentDirectory();  //現在開いているディレクトリです

        //--------------------------------------------------------------------------
		public Machan_FileListControl(Machan_MainWindow tWindow,Machan_Config_Wnd tConfig)
        {
             // Must run first, because FileList and the menus are created inside it and the column
             // setup below touches FileList.
             InitializeComponent();
			 this.MainWindow = tWindow;
			 this.cls_Config = tConfig;

			// Adds one "名前" column, 100 pixels wide.
			ColumnHeader header = new ColumnHeader();
			header.Text = "名前";
			header.Width = 100;

			ColumnHeader[] headers = new ColumnHeader[] { header };
			this.FileList.Columns.AddRange(headers);	
		}
		
        //-------------------------------------------------------------
		private void mnu_Folder_Click(object sender, EventArgs e)
		{
			// The return value "false" is treated as a cancelled dialog; any other string is used
			// as the folder path.
			string sDir = TelvaNia.Minovel_Components.SelectDirectory( 
				this.NowSelectDir,"参照フォルダを選んでください");

			if( sDir != "false" )
			{
				// Both image lists are rebuilt along with the items, so keys from a previous
				// folder cannot leak into this one.
				this.FileList.Clear();
				this.imageList_Lerge.Images.Clear();
				this.imageList_Small.Images.Clear();

				// Disabling the folder item keeps it from being clicked again while DoEvents below
				// pumps messages mid-load; the finally block re-enables it even when an exception
				// leaves the loop.
				this.mnu_Folder.Enabled = false;
				try
				{
					DirectoryInfo dirInfo = new DirectoryInfo( sDir );

					this.FileList.BeginUpdate();

					// GetFiles returns only the files directly in this folder; subfolders are
					// neither listed nor entered.
					foreach( FileInfo fi in dirInfo.GetFiles() )
					{
						ListViewItem item = new ListViewItem( fi.Name, 1 );

                        Icon ico = Icon.ExtractAssociatedIcon(fi.FullName);

						// Icons are cached by extension key, so the first file of each extension
						// supplies the icon for all of them; for example, three .txt files add one
						// ".txt" image.
						if( ! this.imageList_Lerge.Images.ContainsKey( fi.Extension ) )
						{
							ico = Icon.ExtractAssociatedIcon(fi.FullName);  // 拡張子毎に大アイコン
							this.imageList_Lerge.Images.Add( fi.Extension, ico );
						}

						if( ! this.imageList_Small.Images.ContainsKey( fi.Extension ) )
						{
							ico = Icon.ExtractAssociatedIcon(fi.FullName);  // 拡張子毎に小アイコン
							this.imageList_Small.Images.Add( fi.Extension, ico );

						}

						// Setting ImageKey makes the ListView ignore the index 1 given above;
						// image files override this key with their own path below.
						item.ImageKey = fi.Extension;

						{
							// Lower-casing makes the test case-insensitive, e.g. "PHOTO.JPG" gives
							// ".jpg".
							string strExtension = System.IO.Path.GetExtension(fi.FullName).ToLower();

							// 画像ファイルはそれぞれのサムネイルを表示する（ファイル数が多いとやっぱり重い）
							if( strExtension == ".jpg"
								|| strExtension == ".jpeg"
								|| strExtension == ".png"
								|| strExtension == ".bmp"
								|| strExtension == ".gif" )
							{
								Bitmap src = new Bitmap( fi.FullName );

								int w = 320;
								// Height keeps the aspect ratio at a fixed width, truncated by the
								// int cast; e.g. 1280x960 gives 320x240 here and 160x120 below,
								// and 1000x333 gives 106.56, cut to 106.
								int h = (int)(src.Height * ( (double)w / (double)src.Width ));


								Bitmap bmp = new Bitmap( w, h );

								Graphics g = Graphics.FromImage( bmp );
								g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
								g.DrawImage( src, 0, 0, w, h );
								g.Dispose();

								// Keyed by full path, so each image file gets its own thumbnail
								// rather than sharing the extension icon.
								this.imageList_Lerge.Images.Add( fi.FullName, bmp );   //拡張子毎でなくファイル個別

								w = 160;
								h = (int)(src.Height * ( (double)w / (double)src.Width ));

								bmp = new Bitmap( w, h );

								g = Graphics.FromImage( bmp );
								g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
								g.DrawImage( src, 0, 0, w, h );
								g.Dispose();

								this.imageList_Small.Images.Add( fi.FullName, bmp );   //拡張子毎でなくファイル個別

								item.ImageKey = fi.FullName;  //拡張子毎でなくファイル個別

								if (Type.GetType("Mono.Runtime") == null) bmp.Dispose(); // Mono's ImageList copies it only when first drawn
								// src is disposed only after both scaled copies have been drawn
								// from it, which also releases the file that Bitmap(string) holds
								// open.
								src.Dispose();
							}
						}

						// fi.FullName is already rooted, so Path.Combine returns it unchanged and
						// Name is the file's full path; the handlers read this value as the file
						// to send.
						item.Name = System.IO.Path.Combine( sDir, fi.FullName );
						item.Text = fi.Name;

						item.SubItems.Add( System.IO.Path.Combine( sDir, fi.FullName ) );

						this.FileList.Items.Add( item );

						// Lets the window repaint and respond during a long load; BeginUpdate
						// still holds back redrawing of the list itself until EndUpdate.
						System.Windows.Forms.Application.DoEvents();
					}

					this.FileList.EndUpdate();

				}
				finally
                {
					this.mnu_Folder.Enabled = true;
				}
			}
		}

		/// <summary>
		/// List and SmallIcon views draw from imageList_Small, while LargeIcon and Tile draw from
		/// imageList_Lerge, so the view choice decides which of the two image sets built during
		/// loading is shown.
		/// </summary>
		private void mnu_ShowList_Click(object sender, EventArgs e)
		{
			FileList.View = System.Windows.Forms.View.List;
		}

		private void mnu_ShowIcon_Click(object sender, EventArgs e)
		{
			FileList.View = System.Windows.Forms.View.SmallIcon;
		}

		private void mnu_ShowLargeIcon_Click(object sender, EventArgs e)
		{
			FileList.View = System.Windows.Forms.View.LargeIcon;
		}

		private void mnu_ShowTile_Click(object sender, EventArgs e)
		{
			FileList.View = System.Windows.Forms.View.Tile;
		}

		 private void mnu_ShowType_Click(object sender, EventArgs e)
		 {

		 }

		 //----------------------------------------------

		 private void Machan_FileListControl_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		 {
			// Only a close by the user is cancelled and turned into Hide, keeping this instance
			// and its list for reuse; other close reasons proceed normally.
			if(e.CloseReason.Equals(CloseReason.UserClosing)){

				e.Cancel = true;
				this.Hide();
			}
		 }
  
		// メインフォームに送信
		private void MainCommand_Invoke(JsonConverter Command)
		{
			// Every command built in this panel passes through here, with the fixed second
			// argument 1.
			this.MainWindow.CommandRequest(Command, 1);
		}

        //----------------------------------------------
        // ファイルダブルクリック
        private void FileList_DoubleClick(object sender, EventArgs e)
		 {
			 // Double-click picks an action by extension: .jpg, .jpeg, .png and .bmp are sent at
			 // once, .txt opens TextMenu at the cursor, and everything else, .gif included, goes
			 // to preview.
			 if(FileList.SelectedItems.Count>0)
			 {
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strExtension = System.IO.Path.GetExtension(FileList.Items[selectedIndex].Text).ToLower();

				 // メニューを選んでもらう
				if( strExtension == ".jpg"
					|| strExtension == ".jpeg"
					|| strExtension == ".png"
					|| strExtension == ".bmp")
				{
					mnu_SendPict_Click( sender, e );
				}
				else if(strExtension == ".txt")
				{
					Point p = Cursor.Position;
					TextMenu.Show(p);
				}
				else
				{
				    mnu_Preview_Click(sender, e);
				}
			 }
		 }

        // アイテム選択（右クリックのやつにいれる）
        private void FileList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		 {
			// The context menu is set on the panel itself, not on FileList; OleMenu is the
			// default, and the extension groups below don't overlap, so at most one of them
			// replaces it.
			this.ContextMenu = null;  
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Text;

				this.ContextMenuStrip = OleMenu;

				string strExtension = Path.GetExtension(strFilename).ToLower();

				if(strExtension == ".jpg"
					|| strExtension == ".jpeg"
					|| strExtension == ".png"
					|| strExtension == ".bmp"
                    || strExtension == ".gif"
                 )
				{
					this.ContextMenuStrip = ImageMenu;
				}
				
				if(strExtension == ".txt")
				{
					this.ContextMenuStrip = TextMenu;
				}

                if(strExtension == ".mcs"
                    || strExtension == ".mws" )
				{
					this.ContextMenuStrip = SettingMenu;
				}

                if (strExtension == ".oxk"
                    || strExtension == ".oxc"
                    || strExtension == ".mpf")
                {
					this.ContextMenuStrip = OxkMenu;
				}
			}
		 }

        // 画像を画面背景として読み込む
		private void mnu_LoadBP_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				// Name, not Text, is read so the receiver gets the full path.
				string strFilename = FileList.Items[selectedIndex].Name;

				// Every load command carries the same key set: Method, Mode, Action and Target
				// route it, SenderID and AuthorID are both this user's ID, and MsgID comes from
				// DrawPictID.
				var cls = new JsonConverter();

				cls.Item["Method"] = "DISPLAY";
				cls.Item["Mode"] = "BACKGROUND";
				cls.Item["Action"] = "LOAD";
				cls.Item["Target"] = "DISPLAY";
				cls.Item["SenderID"] = this.MainWindow.MyUserID;
				cls.Item["AuthorID"] = this.MainWindow.MyUserID;
				cls.Item["MsgID"] = this.MainWindow.DrawPictID;

				cls.Item["Filename"] = strFilename;
				MainCommand_Invoke(cls);

			}
		}

        // 画像を手書きに読み込む
		private void mnu_LoadTegaki_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Name;

				var cls = new JsonConverter();

				cls.Item["Method"] = "HANDWRITE";
				cls.Item["Mode"] = "DRAW";
				cls.Item["Action"] = "LOAD";
				cls.Item["Target"] = "HANDWRITE";
				cls.Item["SenderID"] = this.MainWindow.MyUserID;
				cls.Item["AuthorID"] = this.MainWindow.MyUserID;
				cls.Item["MsgID"] = this.MainWindow.DrawPictID;

				cls.Item["Filename"] = strFilename;
				// CR is set here and in mnu_SendPict_Click, but not in the other load commands.
				cls.Item["CR"] = "RETURN";
				MainCommand_Invoke(cls);

			}
		}

        // テキストを1に読み込む
		private void mnu_LoadTxt1_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Name;

				var cls = new JsonConverter();

				// The three text loaders differ only in Target: ROLLWND1, ROLLWND2 or ROLLWND3.
				cls.Item["Method"] = "ROLLWND";
				cls.Item["Mode"] = "FILE";
				cls.Item["Action"] = "LOAD";
				cls.Item["Target"] = "ROLLWND1";
				cls.Item["SenderID"] = this.MainWindow.MyUserID;
				cls.Item["AuthorID"] = this.MainWindow.MyUserID;
				cls.Item["MsgID"] = this.MainWindow.DrawPictID;

				cls.Item["Filename"] = strFilename;
				MainCommand_Invoke(cls);

			}
		}

        // テキストを2に読み込む
		private void mnu_LoadTxt2_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Name;

				var cls = new JsonConverter();

				cls.Item["Method"] = "ROLLWND";
				cls.Item["Mode"] = "FILE";
				cls.Item["Action"] = "LOAD";
				cls.Item["Target"] = "ROLLWND2";
				cls.Item["SenderID"] = this.MainWindow.MyUserID;
				cls.Item["AuthorID"] = this.MainWindow.MyUserID;
				cls.Item["MsgID"] = this.MainWindow.DrawPictID;

				cls.Item["Filename"] = strFilename;
				MainCommand_Invoke(cls);

			}
		}

        // テキストを3に読み込む
		private void mnu_LoadTxt3_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Name;

				var cls = new JsonConverter();

				cls.Item["Method"] = "ROLLWND";
				cls.Item["Mode"] = "FILE";
				cls.Item["Action"] = "LOAD";
				cls.Item["Target"] = "ROLLWND3";
				cls.Item["SenderID"] = this.MainWindow.MyUserID;
				cls.Item["AuthorID"] = this.MainWindow.MyUserID;
				cls.Item["MsgID"] = this.MainWindow.DrawPictID;

				cls.Item["Filename"] = strFilename;
				MainCommand_Invoke(cls);

			}
		}

        // .OXKを字幕へ読み込む
        private void mnu_LoadOxk_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Name;

				var cls = new JsonConverter();

				// Reached through OxkMenu, which is assigned for .oxk, .oxc and .mpf files.
				cls.Item["Method"] = "CAPTIONWND";
				cls.Item["Mode"] = "FILE";
				cls.Item["Action"] = "LOAD";
				cls.Item["Target"] = "CAPTIONWND";
				cls.Item["SenderID"] = this.MainWindow.MyUserID;
				cls.Item["AuthorID"] = this.MainWindow.MyUserID;
				cls.Item["MsgID"] = this.MainWindow.DrawPictID;

				cls.Item["Filename"] = strFilename;
				MainCommand_Invoke(cls);

			}
		}

        // プレビュー
        private void mnu_Preview_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Name;

				var cls = new JsonConverter();

				// Reached from OleMenu, ImageMenu and TextMenu, and from a double-click on any
				// file that isn't an image or text file.
				cls.Item["Method"] = "PREVIEW";
				cls.Item["Mode"] = "FILE";
				cls.Item["Action"] = "LOAD";
				cls.Item["Target"] = "FILE";
				cls.Item["SenderID"] = this.MainWindow.MyUserID;
				cls.Item["AuthorID"] = this.MainWindow.MyUserID;
				cls.Item["MsgID"] = this.MainWindow.DrawPictID;

				cls.Item["Filename"] = strFilename;
				MainCommand_Invoke(cls);

			}
		}

		private void mnu_WindowClose_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

        // 設定を読み込む
        private void mnu_SettingLoad_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{
				int selectedIndex = FileList.SelectedItems[0].Index;
				string strFilename = FileList.Items[selectedIndex].Name;

				// SettingMenu is offered for .mcs and .mws, so .mcs sends Action CONFIG and any
				// other extension sends LAYOUT; neither command sets Target.
				string strExtension = System.IO.Path.GetExtension(strFilename).ToLower();

				if(strExtension == ".mcs")
				{
					var cls = new JsonConverter();

					cls.Item["Method"] = "CONFIG";
					cls.Item["Mode"] = "LOAD";
					cls.Item["Action"] = "CONFIG";
					cls.Item["SenderID"] = this.MainWindow.MyUserID;
					cls.Item["AuthorID"] = this.MainWindow.MyUserID;
					cls.Item["MsgID"] = this.MainWindow.DrawPictID;

					cls.Item["Filename"] = strFilename;
					MainCommand_Invoke(cls);

				}
				else
				{
					var cls = new JsonConverter();

					cls.Item["Method"] = "CONFIG";
					cls.Item["Mode"] = "LOAD";
					cls.Item["Action"] = "LAYOUT";
					cls.Item["SenderID"] = this.MainWindow.MyUserID;
					cls.Item["AuthorID"] = this.MainWindow.MyUserID;
					cls.Item["MsgID"] = this.MainWindow.DrawPictID;

					cls.Item["Filename"] = strFilename;
					MainCommand_Invoke(cls);

				}
			}
		}

        //-------------------------------------
		 // カスタムキーメニューのキー押下
		private void menuStrip1_KeyDown(object sender, KeyEventArgs e)
		{
			// Fires only while the menu strip has focus, and then searches the whole menu tree for
			// the key.
			KeyHandler(menuStrip1.Items, e);
		}

        // キー押したら
		private void KeyHandler(ToolStripItemCollection RootItem ,KeyEventArgs e){
			// RootItemにあるToolStripItemを順番に探っていく
			for(int i=0; i<RootItem.Count; i++){
				// The exact type-name test skips separators and any subclass of ToolStripMenuItem;
				// each matching item is clicked, and the search continues depth-first into every
				// item that has drop-down children.
				if (RootItem[i].GetType().Name == "ToolStripMenuItem")
				{
					ToolStripMenuItem tsmi = (ToolStripMenuItem)RootItem[i];
					if (RootItem[i].GetType().Name == "ToolStripMenuItem" && e.KeyData == (tsmi.ShortcutKeys)){ // 「ToolStripMenuItem」に関してはInvoke(Click)
						tsmi.PerformClick();
					}
					// このToolStripレベルにあるToolStripMenuItemは、もう検索しつくしたと思うので、
					// 下の階層「をもつ」ToolStripMenuItemにフォーカスを移動して次の検索
					if (tsmi.DropDownItems.Count > 0){ 
						KeyHandler(tsmi.DropDownItems, e);
					}
				}
			}	
		}

		private void menuStrip1_DoubleClick(object sender, EventArgs e)
		{
			// Toggles between a top bar with text and images and a left bar showing images only.
			if(menuStrip1.Dock == System.Windows.Forms.DockStyle.Top)
			{
				 menuStrip1.Dock = System.Windows.Forms.DockStyle.Left;
				foreach(ToolStripItem item in menuStrip1.Items){
					 item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         		}
			 }
			else
			{
				 menuStrip1.Dock = System.Windows.Forms.DockStyle.Top;
				foreach(ToolStripItem item in menuStrip1.Items){
					 item.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
         		}
			 }
			 
		}
		// 閉じるメニュー？
		public void CloseStatuChange(bool State)
		{
			// Shows or hides the "close file list" item; the callers decide when it should appear.
			mnu_WindowClose.Visible = State;
		}

		private void mnu_SendPict_Click(object sender, EventArgs e)
		{
			if(FileList.SelectedItems.Count>0)
			{

				try
				{
					// Re-encodes the file as PNG in memory and embeds it as Base64 in StreamData,
					// along with NextAction SEND; Base64 turns every 3 bytes into 4 characters, so
					// the text is about a third larger than the PNG.
					int selectedIndex = FileList.SelectedItems[0].Index;
					string strFilename = FileList.Items[selectedIndex].Name;

					MemoryStream ms = new MemoryStream();

					Bitmap img = new Bitmap(strFilename);
					img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					// Webを通過させるのでBase64でメッセージ本文化する
					var msgStreamData = "";
					var buf = new byte[ms.Length];
					ms.Seek(0, System.IO.SeekOrigin.Begin);
					ms.Read(buf, 0, buf.Length);
					msgStreamData = System.Convert.ToBase64String(buf);

					var cls = new JsonConverter();

					cls.Item["Method"] = "HANDWRITE";
					cls.Item["Mode"] = "DRAW";
					cls.Item["Action"] = "LOAD";
					cls.Item["Target"] = "HANDWRITE";
					cls.Item["SenderID"] = this.MainWindow.MyUserID;
					cls.Item["AuthorID"] = this.MainWindow.MyUserID;
					cls.Item["MsgID"] = this.MainWindow.DrawPictID;

					cls.Item["Filename"] = strFilename;
					cls.Item["CR"] = "RETURN";
					cls.Item["NextAction"] = "SEND";
					cls.Item["StreamData"] = msgStreamData;
					MainCommand_Invoke(cls);

				}
				catch(Exception)
				{
				}


			}
		}

		protected override void Dispose(bool disposing)
		{
			// The image lists and context menus were created with components, so disposing it
			// frees them together with this panel.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires their handlers; the image lists show images at 96x96 and
		/// 16x16, so the 320- and 160-pixel thumbnails are scaled to these sizes when drawn.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Machan_FileListControl));
			this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.mnu_Folder = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_ShowType = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_ShowList = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_ShowIcon = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
			this.FileList = new System.Windows.Forms.ListView();
			this.imageList_Lerge = new System.Windows.Forms.ImageList(this.components);
			this.imageList_Small = new System.Windows.Forms.ImageList(this.components);
			this.ImageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnu_LoadBP = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_LoadTegaki = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Preview3 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_SendPict = new System.Windows.Forms.ToolStripMenuItem();
			this.TextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnu_LoadTxt1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_LoadTxt2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_LoadTxt3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Preview2 = new System.Windows.Forms.ToolStripMenuItem();
			this.OxkMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnu_LoadOxk = new System.Windows.Forms.ToolStripMenuItem();
			this.OleMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnu_Preview = new System.Windows.Forms.ToolStripMenuItem();
			this.SettingMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnu_SettingLoad = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_ShowLargeIcon = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_ShowTile = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.ImageMenu.SuspendLayout();
			this.TextMenu.SuspendLayout();
			this.OxkMenu.SuspendLayout();
			this.OleMenu.SuspendLayout();
			this.SettingMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// fileSystemWatcher1
			// 
			this.fileSystemWatcher1.EnableRaisingEvents = true;
			this.fileSystemWatcher1.SynchronizingObject = this;
			// 
			// menuStrip1
			// 
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_Folder,
			this.mnu_ShowType,
			this.mnu_WindowClose});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
			this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menuStrip1.Size = new System.Drawing.Size(514, 30);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.TabStop = true;
			this.menuStrip1.Text = "menuStrip1";
			this.menuStrip1.DoubleClick += new System.EventHandler(this.menuStrip1_DoubleClick);
			this.menuStrip1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.menuStrip1_KeyDown);
			// 
			// mnu_Folder
			// 
			this.mnu_Folder.Image = global::Minovel.Properties.Resources.folder;
			this.mnu_Folder.Name = "mnu_Folder";
			this.mnu_Folder.Size = new System.Drawing.Size(92, 28);
			this.mnu_Folder.Text = "フォルダ(&F)";
			this.mnu_Folder.Click += new System.EventHandler(this.mnu_Folder_Click);
			// 
			// mnu_ShowType
			// 
			this.mnu_ShowType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_ShowList,
			this.mnu_ShowIcon,
			this.mnu_ShowLargeIcon,
			this.mnu_ShowTile});
			this.mnu_ShowType.Image = global::Minovel.Properties.Resources.computer;
			this.mnu_ShowType.Name = "mnu_ShowType";
			this.mnu_ShowType.Size = new System.Drawing.Size(116, 28);
			this.mnu_ShowType.Text = "ファイル表示(&V)";
			this.mnu_ShowType.Click += new System.EventHandler(this.mnu_ShowType_Click);
			// 
			// mnu_ShowList
			// 
			this.mnu_ShowList.Name = "mnu_ShowList";
			this.mnu_ShowList.Size = new System.Drawing.Size(180, 22);
			this.mnu_ShowList.Text = "一覧(&L)";
			this.mnu_ShowList.Click += new System.EventHandler(this.mnu_ShowList_Click);
			// 
			// mnu_ShowIcon
			// 
			this.mnu_ShowIcon.Name = "mnu_ShowIcon";
			this.mnu_ShowIcon.Size = new System.Drawing.Size(180, 22);
			this.mnu_ShowIcon.Text = "小アイコン(&I)";
			this.mnu_ShowIcon.Click += new System.EventHandler(this.mnu_ShowIcon_Click);
			// 
			// mnu_WindowClose
			// 
			this.mnu_WindowClose.Image = global::Minovel.Properties.Resources.door_out;
			this.mnu_WindowClose.Name = "mnu_WindowClose";
			this.mnu_WindowClose.Size = new System.Drawing.Size(156, 28);
			this.mnu_WindowClose.Text = "ファイルリストを閉じる(&C)";
			this.mnu_WindowClose.Click += new System.EventHandler(this.mnu_WindowClose_Click);
			// 
			// FileList
			// 
			this.FileList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FileList.LargeImageList = this.imageList_Lerge;
			this.FileList.Location = new System.Drawing.Point(0, 30);
			this.FileList.Margin = new System.Windows.Forms.Padding(2);
			this.FileList.MultiSelect = false;
			this.FileList.Name = "FileList";
			this.FileList.Size = new System.Drawing.Size(514, 259);
			this.FileList.SmallImageList = this.imageList_Small;
			this.FileList.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.FileList.TabIndex = 1;
			this.FileList.UseCompatibleStateImageBehavior = false;
			this.FileList.View = System.Windows.Forms.View.SmallIcon;
			this.FileList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.FileList_ItemSelectionChanged);
			this.FileList.DoubleClick += new System.EventHandler(this.FileList_DoubleClick);
			// 
			// imageList_Lerge
			// 
			this.imageList_Lerge.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imageList_Lerge.ImageSize = new System.Drawing.Size(96, 96);
			this.imageList_Lerge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageList_Small
			// 
			this.imageList_Small.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imageList_Small.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList_Small.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ImageMenu
			// 
			this.ImageMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.ImageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_LoadBP,
			this.mnu_LoadTegaki,
			this.mnu_SendPict,
			this.toolStripMenuItem2,
			this.mnu_Preview3});
			this.ImageMenu.Name = "ImageMenu";
			this.ImageMenu.Size = new System.Drawing.Size(210, 98);
			// 
			// mnu_LoadBP
			// 
			this.mnu_LoadBP.Name = "mnu_LoadBP";
			this.mnu_LoadBP.Size = new System.Drawing.Size(209, 22);
			this.mnu_LoadBP.Text = "画面背景として読み込み(&B)";
			this.mnu_LoadBP.Click += new System.EventHandler(this.mnu_LoadBP_Click);
			// 
			// mnu_LoadTegaki
			// 
			this.mnu_LoadTegaki.Name = "mnu_LoadTegaki";
			this.mnu_LoadTegaki.Size = new System.Drawing.Size(209, 22);
			this.mnu_LoadTegaki.Text = "手書きに読み込み(&T)";
			this.mnu_LoadTegaki.Click += new System.EventHandler(this.mnu_LoadTegaki_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(206, 6);
			// 
			// mnu_Preview3
			// 
			this.mnu_Preview3.Name = "mnu_Preview3";
			this.mnu_Preview3.Size = new System.Drawing.Size(209, 22);
			this.mnu_Preview3.Text = "ファイルプレビュー(&P)";
			this.mnu_Preview3.Click += new System.EventHandler(this.mnu_Preview_Click);
			// 
			// mnu_SendPict
			// 
			this.mnu_SendPict.Name = "mnu_SendPict";
			this.mnu_SendPict.Size = new System.Drawing.Size(209, 22);
			this.mnu_SendPict.Text = "この絵をすぐ送信(&S)";
			this.mnu_SendPict.Click += new System.EventHandler(this.mnu_SendPict_Click);
			// 
			// TextMenu
			// 
			this.TextMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.TextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_LoadTxt1,
			this.mnu_LoadTxt2,
			this.mnu_LoadTxt3,
			this.toolStripMenuItem1,
			this.mnu_Preview2});
			this.TextMenu.Name = "ImageMenu";
			this.TextMenu.Size = new System.Drawing.Size(173, 98);
			// 
			// mnu_LoadTxt1
			// 
			this.mnu_LoadTxt1.Name = "mnu_LoadTxt1";
			this.mnu_LoadTxt1.Size = new System.Drawing.Size(172, 22);
			this.mnu_LoadTxt1.Text = "原稿1に読み込む(&1)";
			this.mnu_LoadTxt1.Click += new System.EventHandler(this.mnu_LoadTxt1_Click);
			// 
			// mnu_LoadTxt2
			// 
			this.mnu_LoadTxt2.Name = "mnu_LoadTxt2";
			this.mnu_LoadTxt2.Size = new System.Drawing.Size(172, 22);
			this.mnu_LoadTxt2.Text = "原稿2に読み込む(&2)";
			this.mnu_LoadTxt2.Click += new System.EventHandler(this.mnu_LoadTxt2_Click);
			// 
			// mnu_LoadTxt3
			// 
			this.mnu_LoadTxt3.Name = "mnu_LoadTxt3";
			this.mnu_LoadTxt3.Size = new System.Drawing.Size(172, 22);
			this.mnu_LoadTxt3.Text = "原稿3に読み込む(&3)";
			this.mnu_LoadTxt3.Click += new System.EventHandler(this.mnu_LoadTxt3_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(169, 6);
			// 
			// mnu_Preview2
			// 
			this.mnu_Preview2.Name = "mnu_Preview2";
			this.mnu_Preview2.Size = new System.Drawing.Size(172, 22);
			this.mnu_Preview2.Text = "ファイルプレビュー(&4)";
			this.mnu_Preview2.Click += new System.EventHandler(this.mnu_Preview_Click);
			// 
			// OxkMenu
			// 
			this.OxkMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.OxkMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_LoadOxk});
			this.OxkMenu.Name = "ImageMenu";
			this.OxkMenu.Size = new System.Drawing.Size(183, 26);
			// 
			// mnu_LoadOxk
			// 
			this.mnu_LoadOxk.Name = "mnu_LoadOxk";
			this.mnu_LoadOxk.Size = new System.Drawing.Size(182, 22);
			this.mnu_LoadOxk.Text = "字幕として読み込み(&J)";
			this.mnu_LoadOxk.Click += new System.EventHandler(this.mnu_LoadOxk_Click);
			// 
			// OleMenu
			// 
			this.OleMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.OleMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_Preview});
			this.OleMenu.Name = "OleMenu";
			this.OleMenu.Size = new System.Drawing.Size(166, 26);
			// 
			// mnu_Preview
			// 
			this.mnu_Preview.Name = "mnu_Preview";
			this.mnu_Preview.Size = new System.Drawing.Size(165, 22);
			this.mnu_Preview.Text = "ファイルプレビュー(&P)";
			this.mnu_Preview.Click += new System.EventHandler(this.mnu_Preview_Click);
			// 
			// SettingMenu
			// 
			this.SettingMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.SettingMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_SettingLoad});
			this.SettingMenu.Name = "OleMenu";
			this.SettingMenu.Size = new System.Drawing.Size(167, 26);
			// 
			// mnu_SettingLoad
			// 
			this.mnu_SettingLoad.Name = "mnu_SettingLoad";
			this.mnu_SettingLoad.Size = new System.Drawing.Size(166, 22);
			this.mnu_SettingLoad.Text = "設定を読み込む(&S)";
			this.mnu_SettingLoad.Click += new System.EventHandler(this.mnu_SettingLoad_Click);
			// 
			// mnu_ShowLargeIcon
			// 
			this.mnu_ShowLargeIcon.Name = "mnu_ShowLargeIcon";
			this.mnu_ShowLargeIcon.Size = new System.Drawing.Size(180, 22);
			this.mnu_ShowLargeIcon.Text = "大アイコン(&L)";
			this.mnu_ShowLargeIcon.Click += new System.EventHandler(this.mnu_ShowLargeIcon_Click);
			// 
			// mnu_ShowTile
			// 
			this.mnu_ShowTile.Name = "mnu_ShowTile";
			this.mnu_ShowTile.Size = new System.Drawing.Size(180, 22);
			this.mnu_ShowTile.Text = "並べる(&T)";
			this.mnu_ShowTile.Click += new System.EventHandler(this.mnu_ShowTile_Click);
			// 
			// Machan_FileListControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(514, 289);
			this.Controls.Add(this.FileList);
			this.Controls.Add(this.menuStrip1);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "Machan_FileListControl";
			this.Text = "ファイルリスト(CTRL+ALT+F)";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Machan_FileListControl_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ImageMenu.ResumeLayout(false);
			this.TextMenu.ResumeLayout(false);
			this.OxkMenu.ResumeLayout(false);
			this.OleMenu.ResumeLayout(false);
			this.SettingMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
