/*
 * Keeps the shared MinovelDataStorage collections in step with each other. Posts go into the
 * Data_View map, into two ordered ID lists (ListDatabase and ListDatabase_wDel), and into a table
 * of the highest branch number seen for each parent ID; author and input records each live in
 * their own map. Most methods take the matching lock object from the storage, waiting up to
 * TimeoutScale, and release it in a finally block. DataAdd for posts uses the "parent:branch"
 * shape of an ID to decide where the ID goes in the ordered lists, and DataSearch_View and
 * DataParse_View later walk those lists by position to find neighbouring posts. Clear resets the
 * post side, and AuthorsInitialize resets the author and input side.
 */
using static TelvaNia.Minovel_Components;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Security;
using System.Windows.Forms;

namespace DalnoRo
{
    /// <summary>
    /// データの操作はすべてこのクラスで行う
    /// </summary>
    public class DataProcedure
    {
        /// <summary>
        /// データを初期化する
        /// </summary>
        /// <param name="Mds"></param>
        public void Clear(MinovelDataStorage Mds)
        {
            // The post map, both ordered ID lists and the per-parent branch table are cleared
            // together, so no list is left holding IDs whose posts are gone.
            var DAT1 = Mds.Data_View;
            var DAT2 = Mds.ListDatabase;
            var DAT3 = Mds.ListDatabase_wDel;
            var DAT4 = Mds.ListDatabase_ID;

            // All four write locks are attempted before anything is checked. Each flag records
            // whether its own lock was taken, so the finally block releases only the locks that
            // are actually held.
            bool heldView = Mds.LockObj_View.TryEnterWriteLock(Mds.TimeoutScale);
            bool heldList = Mds.LockObj_List.TryEnterWriteLock(Mds.TimeoutScale);
            bool heldListwDel = Mds.LockObj_ListwDel.TryEnterWriteLock(Mds.TimeoutScale);
            bool heldListID = Mds.LockObj_ListID.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {
                // If any lock timed out, nothing is cleared and the call returns silently, leaving
                // all four collections unchanged.
                if (!(heldView && heldList && heldListwDel && heldListID)) return;
                DAT1.Clear();
                DAT2.Clear();
                DAT3.Clear();
                DAT4.Clear();
            }
            finally
            {
                if (heldView) Mds.LockObj_View.ExitWriteLock();
                if (heldList) Mds.LockObj_List.ExitWriteLock();
                if (heldListwDel) Mds.LockObj_ListwDel.ExitWriteLock();
                if (heldListID) Mds.LockObj_ListID.ExitWriteLock();
            }
        }


        /// <summary>
        /// 表示者リストを初期化する
        /// </summary>
        /// <param name="Mds"></param>
        public void AuthorsInitialize(MinovelDataStorage Mds)
        {
            var DAT1 = Mds.Data_Auth;
            var DAT2 = Mds.Data_Input;

            Mds.LockObj_Auth.TryEnterWriteLock(Mds.TimeoutScale);
            Mds.LockObj_Input.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {
                // Only the author map and the input map are reset; posts and their ordered lists
                // stay as they are.
                DAT1.Clear();
                DAT2.Clear();
            }
            finally
            {
                Mds.LockObj_Auth.ExitWriteLock();
                Mds.LockObj_Input.ExitWriteLock();
            }
        }


        /// <summary>
        /// 表示者情報を取り出す
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Key">キー</param>
        /// <returns></returns>
        public AuthorClass DataSearch_Author(MinovelDataStorage Mds, string Key)
        {
            var DAT = Mds.Data_Auth;

            Mds.LockObj_Auth.TryEnterReadLock(Mds.TimeoutScale);
            try
            {
                // An empty key never matches, even when an entry is stored under it, and an
                // unknown key gives null instead of throwing.
                if (DAT.ContainsKey(Key) == true && Key != "")
                {
                    return DAT[Key];
                }
                return null;
            }
            finally
            {
                Mds.LockObj_Auth.ExitReadLock();
            }
        }


        /// <summary>
        /// 投稿情報を取り出す
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Key">キー</param>
        /// <returns></returns>
        public ViewDataClass DataSearch_View(MinovelDataStorage Mds, string Key)
        {
            var DAT = Mds.Data_View;

            Mds.LockObj_View.TryEnterReadLock(Mds.TimeoutScale);
            try
            {
                // Same lookup rule as the author search: an empty or unknown key gives null.
                if (DAT.ContainsKey(Key) == true && Key != "")
                {
                    return DAT[Key];
                }
                return null;
            }
            finally
            {
                Mds.LockObj_View.ExitReadLock();
            }
        }


        /// <summary>
        /// 投稿情報を相対位置で取り出す
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Key">キー</param>
        /// <returns></returns>
        public ViewDataClass DataSearch_View(MinovelDataStorage Mds, string Key, int Offset, bool isFwd, bool isLoop, bool withDel = true)
        {
            int point1;
            bool valuecheck;
            Mds.LockObj_View.TryEnterReadLock(Mds.TimeoutScale);
            Mds.LockObj_ListwDel.TryEnterReadLock(Mds.TimeoutScale);
            var DAT1 = Mds.Data_View;
            var DAT2 = Mds.ListDatabase;
            // withDel, which defaults to true, makes the walk use ListDatabase_wDel as the order;
            // false walks ListDatabase instead.
            if (withDel) { DAT2 = Mds.ListDatabase_wDel; }
            try
            {
                // With a known key, the result is the post Offset places after it (isFwd) or
                // before it in the chosen list. Example: in list [a,b,c] with Key b, Offset 1
                // forward gives index 2, which is post c.
                if (DAT1.ContainsKey(Key) == true && Key != "")
                {
                    point1 = DAT2.IndexOf(Key) + Offset;
                    if (!isFwd) { point1 = DAT2.IndexOf(Key) - Offset; }
                    valuecheck = true;
                    // Without isLoop, any position outside the list gives null. With isLoop, a
                    // negative position is pulled up to the first entry, but a position past the
                    // end still gives null. Example: in [a,b,c], Key b with Offset 3 backward
                    // gives -2, which is null without looping and a with looping.
                    if (!isLoop)
                    {
                        if (point1 < 0) { return null; }
                        if (DAT2.Count <= point1) { return null; }
                    }
                    else
                    {
                        if (point1 < 0) { point1 = 0; }
                        if (DAT2.Count <= point1 || point1 < 0) { valuecheck = false; }
                    }

                    if (valuecheck && DAT2.Count > point1 && point1 >= 0)
                    {
                        // The list can hold an ID whose post is no longer in Data_View; in that
                        // case null is returned rather than a later post.
                        if (DAT1.ContainsKey(DAT2[point1]) == true)
                        { return DAT1[DAT2[point1]]; }
                        return null;
                    }
                    return null;
                }

                // An unknown non-empty key gives null, so only the empty key reaches the
                // absolute-position branch below.
                if (DAT1.ContainsKey(Key) == false && Key != "") {
                    return null;
                }
                // With an empty key, positions count from the ends of the list. Forward uses
                // Offset-2, so Offset 2 is the first entry. Backward uses Count-Offset, so with 3
                // entries Offset 1 is index 2, the last entry.
                int point2 = Offset-2;
                if (!isFwd) { point2 = DAT2.Count - Offset; }
                valuecheck = true;
                if (!isLoop)
                {
                    if (point2 < 0) { return null; }
                    if (DAT2.Count <= point2) { return null; }
                }
                else
                {
                    if (point2 < 0) { point2 = 0; }
                    // When the list is empty, the clamped position 0 is still out of range, so
                    // valuecheck becomes false and null is returned.
                    if (DAT2.Count <= point2 || point2 < 0) { valuecheck = false; }
                }

                if (valuecheck)
                {
                    if (DAT1.ContainsKey(DAT2[point2]) == true)
                    { return DAT1[DAT2[point2]]; }
                    return null;
                }
                return null;
            }
            finally
            {
                Mds.LockObj_View.ExitReadLock();
                Mds.LockObj_ListwDel.ExitReadLock();
            }
        }
        /// <summary>
        /// Shortens a line for display by dropping characters from the front and putting two dots
        /// before the remaining tail. ratio compares the text width plus the marker width with 95%
        /// of the draw area; when ratio is above 1, that share of characters is cut. Example: 100
        /// characters at 900 px, a 30 px marker and a 600 px area give 930/570 ≈ 1.63, so cutp =
        /// ceil(100 - 61.3) = 39 and the last 61 characters follow "..". Null text, or CalcEnable
        /// set to false, returns the input unchanged.
        /// </summary>
        public string AdjustToFormWidth(string MessageText, int DrawAreaWidth, Font DrawFont, bool CalcEnable)
        {
            if ((CalcEnable) && (MessageText != null))
            {
                Size DotSize = TextRenderer.MeasureText("..　", DrawFont);
                Size CutSize = TextRenderer.MeasureText(MessageText, DrawFont);
                // When DrawAreaWidth is 0, the division gives positive infinity, cutp equals the
                // text length, and the result is just "..".
                double ratio = (CutSize.Width + DotSize.Width) / ((double)DrawAreaWidth * 0.95);
                if (ratio > 1)
                {
                    int cutp = (int)Math.Ceiling(MessageText.Length - (MessageText.Length / ratio));
                    MessageText = ".." + MessageText.Substring(cutp, MessageText.Length - cutp);
                }
            }
            return MessageText;
        }
        /// <summary>
        /// 投稿情報について、表示に必要なデータ抽出を行う
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Key">キー</param>
        /// <param name="Upper">上側の表示データ</param>
        /// <param name="Lower">下側の表示データ</param>
        public void DataParse_View(MinovelDataStorage Mds, string Key, ref ArrayList Upper, ref ArrayList Lower, bool ReplaceCR, Font UpperFont, Font LowerFont, int DrawWidth)
        {
            // Fills two display windows around Key using the order in ListDatabase_wDel. Upper
            // gets the posts before Key, with the nearest one in Upper's last slot; Lower gets the
            // posts after Key, with the nearest one in slot 0. Each slot is an existing string[]
            // edited in place: [0] holds MsgID, [1] the author name found by LockerID, and [2] the
            // message text. Only posts whose MsgType is "TEXT" are shown.
            Mds.LockObj_View.TryEnterReadLock(Mds.TimeoutScale);
            Mds.LockObj_ListwDel.TryEnterReadLock(Mds.TimeoutScale);
            var DAT1 = Mds.Data_View;
            var DAT2 = Mds.ListDatabase_wDel;
            int point = 0;
            try
            {

                //上側のデータ出し
                //現在位置（ポインタ）を取得する。
                if ((DAT2.Contains(Key) == true) && (Key != ""))
                {
                    // Upper starts one entry before Key. With an empty or unlisted key it starts
                    // at the last entry, so Upper shows the newest posts.
                    point = DAT2.IndexOf(Key) - 1;
                }
                else
                {
                    point = DAT2.Count - 1;
                }

                // ByPass counts the non-TEXT posts skipped so far, so each later slot starts that
                // many entries further back and no post appears twice.
                int ByPass = 0;
                for (int pp = 0; pp<Upper.Count; pp++)
                {
                    // Slots that would reach past the start of the list are blanked.
                    if (point - pp < 0)
                    {
                        string[] ss = (string[])Upper[Upper.Count - 1 - pp];
                        ss[0] = ""; ss[1] = ""; ss[2] = "";
                        Upper[Upper.Count - 1 - pp] = ss;
                    }
                    else
                    {
                        var DAT0 = Mds.Data_Auth;
                        ViewDataClass AC0 = null;
                        // Steps back until a TEXT post is found. A negative index, or an ID
                        // missing from Data_View, throws; the catch turns that into null, which
                        // ends the search and leaves the slot blank.
                        do
                        {
                            try
                            {
                                AC0 = DAT1[DAT2[point - pp - ByPass]];
                                ByPass++;
                            }
                            catch { AC0 = null;ByPass++; }
                        } while ((AC0 != null) && (AC0.MsgType != "TEXT"));
                        // Every pass adds one to ByPass, including the pass that found the post,
                        // so one is taken back. Example: at pp 0, one skipped entry followed by a
                        // hit leaves ByPass at 1, so pp 1 reads point-2.
                        ByPass--;

                        string[] ss = (string[])Upper[Upper.Count - 1 - pp];
                        if (AC0 != null)
                        {
                            ss[0] = AC0.MsgID;
                            // The name is empty when LockerID has no author record.
                            ss[1] = (DAT0.ContainsKey(AC0.LockerID) == true) ? DAT0[AC0.LockerID].Name : "";
                            ss[2] = AC0.MsgData;
                            // ReplaceCR also turns width trimming on, because it is passed to
                            // AdjustToFormWidth as CalcEnable.
                            if (ReplaceCR) { ss[2] = ss[2].Replace("\r\n", "⏎"); }
                            ss[2] = AdjustToFormWidth(ss[2], DrawWidth, UpperFont, ReplaceCR);
                        }
                        else
                        {
                            ss[0] = ""; ss[1] = ""; ss[2] = "";
                        }
                        Upper[Upper.Count - 1 - pp] = ss;
                    }
                }

                //下側のデータ出し
                //現在位置（ポインタ）を取得する。
                if ((DAT2.Contains(Key) == true) && (Key != ""))
                {
                    // Lower starts one entry after Key. With an empty or unlisted key it starts at
                    // Count, so every Lower slot is blanked.
                    point = DAT2.IndexOf(Key) + 1;
                }
                else
                {
                    point = DAT2.Count;
                }

                ByPass = 0;
                for (int pp = 0; pp < Lower.Count; pp++)
                {
                    if (point + pp >= DAT2.Count)
                    {
                        string[] ss = (string[])Lower[pp];
                        ss[0] = ""; ss[1] = ""; ss[2] = "";
                        Lower[pp] = ss;
                    }
                    else
                    {
                        var DAT0 = Mds.Data_Auth;
                        ViewDataClass AC0 = null;
                        do
                        {
                            try
                            {
                                // Uses the same skip logic as Upper but steps forward; running
                                // past the end throws and gives a blank slot.
                                AC0 = DAT1[DAT2[point + pp + ByPass]];
                                ByPass++;
                            }
                            catch { AC0 = null;ByPass++; }
                        } while ((AC0 != null) && (AC0.MsgType != "TEXT"));
                        ByPass--;

                        string[] ss = (string[])Lower[pp];
                        if (AC0 != null)
                        {
                            ss[0] = AC0.MsgID;
                            ss[1] = (DAT0.ContainsKey(AC0.LockerID) == true) ? DAT0[AC0.LockerID].Name : "";
                            ss[2] = AC0.MsgData;
                            // Line breaks in Lower are marked with a different glyph from the one
                            // used in Upper.
                            if (ReplaceCR) { ss[2] = ss[2].Replace("\r\n", "↲"); }
                            ss[2] = AdjustToFormWidth(ss[2], DrawWidth, LowerFont, ReplaceCR);
                        }
                        else
                        {
                            ss[0] = ""; ss[1] = ""; ss[2] = "";
                        }
                        Lower[pp] = ss;
                    }
                }
            }
            finally
            {
                Mds.LockObj_View.ExitReadLock();
                Mds.LockObj_ListwDel.ExitReadLock();
            }
        }


        /// <summary>
        /// 入力情報を取り出す
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Key">キー</param>
        /// <returns></returns>
        public InputDataClass DataSearch_Input(MinovelDataStorage Mds, string Key)
        {
            var DAT = Mds.Data_Input;

            Mds.LockObj_Input.TryEnterReadLock(Mds.TimeoutScale);
            try
            {
                // Same rule as the other lookups: an empty or unknown key gives null.
                if (DAT.ContainsKey(Key) == true && Key != "")
                {
                    return DAT[Key];
                }
                return null;
            }
            finally
            {
                Mds.LockObj_Input.ExitReadLock();
            }
        }


        
        /// <summary>
        /// データの更新を行う。
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Item">更新情報</param>
        /// <param name="MyUserID">自分のユーザID</param>
        public void DataAdd(MinovelDataStorage Mds, AuthorClass Item, string MyUserID)
        {
            if (Mds == null) return;
            var DAT = Mds.Data_Auth;

            if (DAT == null) return;
            if (Item == null) return;

            Mds.LockObj_Auth.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {
                // Records with an empty ID are ignored; otherwise any record stored under the ID
                // is replaced by Item.
                if (Item.ID != "")
                {
                    while (DAT.ContainsKey(Item.ID))
                    {
                        DAT.Remove(Item.ID);
                    }
                    DAT.Add(Item.ID, Item);
                }
            }
            finally
            {
                Mds.LockObj_Auth.ExitWriteLock();
            }
        }
        /// <summary>
        /// Returns the author of the most recent post whose MsgID was new when DataAdd stored it;
        /// replacing an existing post does not change this value.
        /// </summary>
        public string GetLastAuthorID(MinovelDataStorage Mds)
        {
            return Mds.LastAuthorID;
        }
        /// <summary>
        /// Returns the part before the first colon, or the whole ID when there is no colon.
        /// Example: "12:3" gives "12".
        /// </summary>
        public string Get_DivideMainID(string ID)
        {
            if (ID.IndexOf(":") < 0)
            {
                return ID;
            }
            else
            {
                return ID.Substring(0, ID.IndexOf(":"));
            }
        }
        /// <summary>
        /// Returns the number after the first colon, or 0 when there is no colon or the rest is not
        /// an integer. Example: "12:3" gives 3, while "12:x" and "1:2:3" both give 0.
        /// </summary>
        public int Get_DivideSubID(string ID)
        {
            if (ID.IndexOf(":") < 0)
            {
                return 0;
            }
            else
            {
                int r;
                Int32.TryParse(ID.Substring(ID.IndexOf(":") + 1), out r);
                return r;
            }
        }
        /// <summary>
        /// データを追加する。既存のIDの場合は、そのIDのデータを削除して再登録する。
        /// </summary>
        /// <param name="Mds">データ保管領域</param>
        /// <param name="Item">新規情報</param>
        public string DataAdd(MinovelDataStorage Mds, ViewDataClass Item)
        {
            // IDPointer is the ID the post now follows in the ordered lists. It stays empty when
            // the post comes first, when it has no MsgID, or when the call aborts.
            string IDPointer = "";
            if (Mds == null) { return IDPointer; }
            var DAT1 = Mds.Data_View;
            var DAT2 = Mds.ListDatabase;
            var DAT3 = Mds.ListDatabase_wDel;
            var DAT4 = Mds.ListDatabase_ID;

            if (DAT1 == null) { return IDPointer; }
            if (Item == null) { return IDPointer; }

            bool heldView = Mds.LockObj_View.TryEnterWriteLock(Mds.TimeoutScale);
            bool heldList = Mds.LockObj_List.TryEnterWriteLock(Mds.TimeoutScale);
            bool heldListwDel = Mds.LockObj_ListwDel.TryEnterWriteLock(Mds.TimeoutScale);
            bool heldListID = Mds.LockObj_ListID.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {
                // A timed-out lock aborts the whole add before Item is touched.
                if (!(heldView && heldList && heldListwDel && heldListID)) { return IDPointer; }
                // LastDate is whole seconds since the epoch parsed here: the difference between
                // UtcNow ticks and the epoch's ticks, divided by ten million ticks per second and
                // stored in 32 bits.
                Item.LastDate = (UInt32)((DateTime.UtcNow.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000);
                if (Item.FirstDate == 0) { Item.FirstDate = Item.LastDate; }
                // FIN or DIRECT marks the post as finished; MsgFirstData keeps the first text seen
                // and is set only once.
                if ((Item.LastStatus == "FIN") || (Item.LastStatus == "DIRECT"))
                {
                    Item.DataWasFin = true;
                    if (Item.MsgFirstData == null) { Item.MsgFirstData = Item.MsgData; }
                }
                if (Item.MsgID != "")
                {
                    if (!DAT1.ContainsKey(Item.MsgID)) { Mds.LastAuthorID = Item.AuthorID; }
                    // Replacing a stored post keeps its original FirstDate, so FirstDate marks the
                    // first arrival and LastDate the latest one.
                    while (DAT1.ContainsKey(Item.MsgID))
                    {
                        Item.FirstDate = DAT1[Item.MsgID].FirstDate;
                        DAT1.Remove(Item.MsgID);
                    }
                    if (Item.LockerID == null) Item.LockerID = "";
                    DAT1.Add(Item.MsgID, Item);

                    //同一親ID（1:2）ごとに最大の枝番を記録する
                    //Key番号の先頭数字（コロンでブランチする件数）
                    string ParentKey = Get_DivideMainID(Item.MsgID);

                    //Key番号の二番目以降の数字（ブランチ内部の番号）
                    int SubKey = Get_DivideSubID(Item.MsgID);

                    //最上階層の中で最大のID
                    string MaxValue = ParentKey+":00";

                    // ListDatabase_ID holds the highest branch number seen for each parent.
                    // MaxValue is built from the value before this item updates it, so a new ID
                    // goes after the previous highest branch. Example: with 2 stored for "5",
                    // adding "5:03" gives MaxValue "5:02" and stores 3.
                    if (DAT4.ContainsKey(ParentKey))
                    {
                        //二重登録
                        int stackvalue = DAT4[ParentKey];
                        // D2 pads the branch number to two digits, so MaxValue is found in the
                        // lists only when stored IDs use the same padding; otherwise the new ID is
                        // appended.
                        MaxValue = string.Format("{0}:{1:D2}",ParentKey,stackvalue);

                        //常時最大値を記録しておく
                        if (stackvalue < SubKey)
                        {
                            stackvalue = SubKey;
                            DAT4[ParentKey] = stackvalue;
                        }
                    }
                    else
                    {
                        //はじめて登録すべき最上位ID
                        DAT4.Add(ParentKey, SubKey);
                    }

                    // A new ID is inserted right after MaxValue when that entry exists and is not
                    // the last one. Otherwise the ID is appended and IDPointer becomes the
                    // previous last entry, or stays empty for an empty list.
                    if (DAT3.IndexOf(Item.MsgID) < 0)
                    {
                        //上記の場合は新規追加なので、最後に記録すべき。
                        if (DAT3.Contains(MaxValue))
                        {
                            if (DAT3.IndexOf(MaxValue)+1 < DAT3.Count) {
                                DAT3.Insert(DAT3.IndexOf(MaxValue)+1, Item.MsgID);
                                IDPointer = MaxValue;
                            }
                            else
                            {
                                if (DAT3.Count > 0) { IDPointer = DAT3[DAT3.Count - 1]; }
                                DAT3.Add(Item.MsgID);
                            }
                        }
                        else
                        {
                            if (DAT3.Count > 0) { IDPointer = DAT3[DAT3.Count - 1]; }
                            DAT3.Add(Item.MsgID);
                        }
                    }
                    else
                    {
                        // An ID already in the list keeps its place; IDPointer becomes its
                        // predecessor, or stays as it is when the ID is at index 0.
                        if (DAT3.IndexOf(Item.MsgID) > 0)
                        {
                            IDPointer = DAT3[DAT3.IndexOf(Item.MsgID) - 1];
                        }
                    }

                    //新規追加と一緒に挿入も行う！
                    if (DAT2.IndexOf(Item.MsgID) < 0)
                    {
                        // ListDatabase gets the same placement, and any IDPointer it sets replaces
                        // the one from ListDatabase_wDel. The two lists can differ because DataDel
                        // removes posts only from ListDatabase_wDel.
                        if (DAT2.Contains(MaxValue))
                        {
                            if (DAT2.IndexOf(MaxValue) + 1 < DAT2.Count)
                            {
                                DAT2.Insert(DAT2.IndexOf(MaxValue) + 1, Item.MsgID);
                                IDPointer = MaxValue;
                            }
                            else
                            {
                                if (DAT2.Count > 0) { IDPointer = DAT2[DAT2.Count - 1]; }
                                DAT2.Add(Item.MsgID);
                            }
                        }
                        else
                        {
                            if (DAT2.Count > 0) { IDPointer = DAT2[DAT2.Count - 1]; }
                            DAT2.Add(Item.MsgID);
                        }
                    }
                    else
                    {
                        if (DAT2.IndexOf(Item.MsgID) > 0)
                        {
                            IDPointer = DAT2[DAT2.IndexOf(Item.MsgID) - 1];
                        }
                    }
                }


            }
            finally
            {
                if (heldView) Mds.LockObj_View.ExitWriteLock();
                if (heldList) Mds.LockObj_List.ExitWriteLock();
                if (heldListwDel) Mds.LockObj_ListwDel.ExitWriteLock();
                if (heldListID) Mds.LockObj_ListID.ExitWriteLock();
            }
            return IDPointer;
        }


        /// <summary>
        /// データを追加する。既存のIDの場合は、そのIDのデータを削除して再登録する。
        /// </summary>
        /// <param name="Mds">データ保管領域</param>
        /// <param name="Item">新規情報</param>
        public async void DataAdd(MinovelDataStorage Mds, InputDataClass Item, string MyUserID, bool VoiceStatusChanged = false)
        {
            if (Mds == null) return;
            var DAT = Mds.Data_Input;

            if (DAT == null) return;
            if (Item == null) return;

            Mds.LockObj_Input.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {

                // Input records are keyed by AuthorID, one per author. An empty AuthorID is
                // ignored, and an existing record is replaced.
                if (Item.AuthorID != "")
                {
                    while (DAT.ContainsKey(Item.AuthorID))
                    {
                        DAT.Remove(Item.AuthorID);
                    }
                    DAT.Add(Item.AuthorID, Item);
                }
            }
            finally
            {
                Mds.LockObj_Input.ExitWriteLock();
            }
        }


        /// <summary>
        /// 形式的なデータの削除を行う。
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Item">更新情報</param>
        public void DataDel(MinovelDataStorage Mds, AuthorClass Item)
        {
            if (Mds == null) return;
            var DAT = Mds.Data_Auth;

            if (DAT == null) return;
            if (Item == null) return;

            Mds.LockObj_Auth.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {
                // Removes the record by ID; an ID that is not stored leaves the map unchanged.
                if (DAT.ContainsKey(Item.ID))
                {
                    DAT.Remove(Item.ID);
                }
            }
            finally
            {
                Mds.LockObj_Auth.ExitWriteLock();
            }
        }


        /// <summary>
        /// 形式的なデータの削除を行う。
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Item">更新情報</param>
        public void DataDel(MinovelDataStorage Mds, ViewDataClass Item)
        {
            if (Mds == null) return;
            var DAT1 = Mds.Data_View;
            var DAT3 = Mds.ListDatabase_wDel;

            if (DAT1 == null) return;
            if (Item == null) return;

            Mds.LockObj_View.TryEnterWriteLock(Mds.TimeoutScale);
            Mds.LockObj_ListwDel.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {
                // The post leaves Data_View and ListDatabase_wDel, but its ID stays in
                // ListDatabase and ListDatabase_ID. A walk over ListDatabase then reaches an ID
                // with no post, and DataSearch_View returns null at that position.
                if (DAT1.ContainsKey(Item.MsgID))
                {
                    DAT1.Remove(Item.MsgID);
                }
                if (DAT3.IndexOf(Item.MsgID) >= 0)
                {
                    DAT3.Remove(Item.MsgID);
                }
            }
            finally
            {
                Mds.LockObj_View.ExitWriteLock();
                Mds.LockObj_ListwDel.ExitWriteLock();
            }
        }

        /// <summary>
        /// 形式的なデータの削除を行う。
        /// </summary>
        /// <param name="Mds">データ</param>
        /// <param name="Item">更新情報</param>
        public void DataDel(MinovelDataStorage Mds, InputDataClass Item)
        {
            if (Mds == null) return;
            var DAT = Mds.Data_Input;

            if (DAT == null) return;
            if (Item == null) return;

            Mds.LockObj_Input.TryEnterWriteLock(Mds.TimeoutScale);
            try
            {
                // Removes the record stored under the item's AuthorID, if there is one.
                if (DAT.ContainsKey(Item.AuthorID))
                {
                    while (DAT.ContainsKey(Item.AuthorID))
                    {
                        DAT.Remove(Item.AuthorID);
                    }
                }
            }
            finally
            {
                Mds.LockObj_Input.ExitWriteLock();
            }
        }
    }
}
