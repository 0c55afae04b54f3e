/*
 * Keeps the view messages, authors and input states held in a MachanDataStorage consistent under
 * that store's reader-writer locks, and mirrors author and input changes into the partner window's
 * row list on that window's UI thread. The view-data DataAdd places each new message ID in the
 * wDel list after the ID with the same main part and the next lower sub number, or else by
 * FirstDate. It then copies that position into ListDatabase, while the view-data DataDel removes
 * an ID only from the dictionary and the wDel list. DataSearch_View and DataParse_View read back
 * by position around a key, and DataParse_View fills caller-owned row arrays that are trimmed with
 * AdjustToFormWidth. Where a method takes several locks it takes them in one order, View, List,
 * ListwDel, ListID, and Auth before Input.
 */
namespace Minovel
{
    using static TelvaNia.Minovel_Components;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    /// <summary>
    /// Has no fields of its own; every method receives the store, and the windows it touches, as
    /// arguments.
    /// </summary>
    public class DataProcedure
    {
        /// <summary>
        /// Empties the view dictionary, both ordered ID lists and the ID map together; authors and
        /// input states are left to AuthorsInitialize.
        /// </summary>
        public void Clear(MachanDataStorage Mds)
        {
            if (Mds == null)
            {
                return;
            }

            Dictionary<string, ViewDataClass> m_Data_View = Mds.Data_View;
            SynchronizedCollection<string> m_ListDatabase = Mds.ListDatabase;
            SynchronizedCollection<string> m_ListDatabase_wDel = Mds.ListDatabase_wDel;
            Dictionary<string, SortedList<int, int>> m_ListDatabase_ID = Mds.ListDatabase_ID;

            // Each acquisition result is kept so that the finally block releases only the locks
            // actually obtained within TimeoutScale.
            bool heldView = Mds.LockObj_View.TryEnterWriteLock(Mds.TimeoutScale);

            bool heldList = Mds.LockObj_List.TryEnterWriteLock(Mds.TimeoutScale);

            bool heldListwDel = Mds.LockObj_ListwDel.TryEnterWriteLock(Mds.TimeoutScale);

            bool heldListID = Mds.LockObj_ListID.TryEnterWriteLock(Mds.TimeoutScale);

            try
            {
                // Clears only when all four write locks are held, so the dictionary and the lists
                // are never emptied separately; if any lock times out, nothing is cleared.
                if (heldView && heldList && heldListwDel && heldListID)
                {
                    m_Data_View.Clear();

                    m_ListDatabase.Clear();
                    m_ListDatabase_wDel.Clear();

                    m_ListDatabase_ID.Clear();
                }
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
        /// Empties the partner window's row list first and then clears the author and input
        /// dictionaries, with both write locks held across both steps.
        /// </summary>
        public void AuthorsInitialize(MachanDataStorage Mds, Machan_PartnerWnd pInpuwWnd)
        {
            if (Mds == null)
            {
                return;
            }

            Dictionary<string, AuthorClass> m_Data_Auth = Mds.Data_Auth;
            Dictionary<string, InputDataClass> m_Data_Input = Mds.Data_Input;


            Mds.LockObj_Auth.TryEnterWriteLock(Mds.TimeoutScale);

            Mds.LockObj_Input.TryEnterWriteLock(Mds.TimeoutScale);

            try
            {
                if (pInpuwWnd.Created)
                {
                    // Invoke, unlike the BeginInvoke used elsewhere in this class, blocks until
                    // the UI thread has emptied the list, so the grid is already empty before the
                    // dictionaries are cleared.
                    pInpuwWnd.Invoke(new Action(() =>
                    {
                        pInpuwWnd.InputListDB.Clear();

                        // The grid's RowCount is set back to the backing list's count, now zero,
                        // so no rows from the old list remain counted.
                        pInpuwWnd.InputList.RowCount = pInpuwWnd.InputListDB.Count;

                        pInpuwWnd.Invalidate();                      
                    }));

                }

                m_Data_Auth.Clear();
                m_Data_Input.Clear();

            }
            finally
            {
                Mds.LockObj_Auth.ExitWriteLock();

                Mds.LockObj_Input.ExitWriteLock();
            }
        }

        /// <summary>
        /// Looks up an author by ID under the Auth read lock; a missing key and an empty-string key
        /// both give null.
        /// </summary>
        public AuthorClass DataSearch_Author(MachanDataStorage Mds, string Key)
        {
            if (Mds == null)
            {
                return null;
            }

            Dictionary<string, AuthorClass> m_Data_Auth = Mds.Data_Auth;

            Mds.LockObj_Auth.TryEnterReadLock(Mds.TimeoutScale);

            try
            {
                AuthorClass pAuthor = null;

                m_Data_Auth.TryGetValue(Key, out pAuthor);

                // An empty key yields null even if something is stored under it; the author
                // DataAdd never stores under an empty ID.
                return (Key != "" ) ? pAuthor : null;
            }
            finally
            {
                Mds.LockObj_Auth.ExitReadLock();
            }
        }

        /// <summary>
        /// Same lookup pattern as DataSearch_Author, keyed by message ID in the view dictionary.
        /// </summary>
        public ViewDataClass DataSearch_View(MachanDataStorage Mds, string Key)
        {
            if (Mds == null)
            {
                return null;
            }

            Dictionary<string, ViewDataClass> m_Data_View = Mds.Data_View;

            Mds.LockObj_View.TryEnterReadLock(Mds.TimeoutScale);

            try
            {
                ViewDataClass pData = null;

                m_Data_View.TryGetValue(Key, out pData);

                return (Key != "") ? pData : null;

            }
            finally
            {
                Mds.LockObj_View.ExitReadLock();
            }            
        }

        /// <summary>
        /// Returns the message that lies Offset positions after (isFwd) or before Key in the wDel
        /// list, or in ListDatabase when withDel is false. Example with list [A,B,C]: Key B, Offset
        /// 1, forward gives C and backward gives A; Key B, Offset 2, forward gives null.
        /// </summary>
        public ViewDataClass DataSearch_View(MachanDataStorage Mds, string Key, int Offset, bool isFwd, bool isLoop, bool withDel = true)
        {
            if (Mds == null)
            {
                return null;
            }

            Mds.LockObj_View.TryEnterReadLock(Mds.TimeoutScale);

            Mds.LockObj_ListwDel.TryEnterReadLock(Mds.TimeoutScale);
            
            Dictionary<string, ViewDataClass> m_Data_View = (Mds != null) ? Mds.Data_View : null;
            SynchronizedCollection<string> m_ListDatabase = (Mds != null) ? Mds.ListDatabase : null; 

            // withDel, true by default, switches the walk to the wDel list, the list that the view
            // DataAdd orders and the view DataDel prunes.
            if (withDel)
            {
                m_ListDatabase = Mds.ListDatabase_wDel;
            }

            try
            {
                ViewDataClass pData = null;

                m_Data_View.TryGetValue(Key, out pData);

                // The key names a stored message, so positions are counted from that key's place
                // in the chosen list.
                if (pData != null)
                {
                    // If Key is in the dictionary but absent from the chosen list, IndexOf gives
                    // -1, so a forward walk starts as if from just before the first item.
                    int get_idx = m_ListDatabase.IndexOf(Key) + Offset;

                    if (!isFwd)
                    {
                        get_idx = m_ListDatabase.IndexOf(Key) - Offset;
                    }

                    bool next_exist = true;

                    // Without isLoop, any index outside the list ends the search with null.
                    if (!isLoop)
                    {
                        if (get_idx < 0)
                        {
                            return null;
                        }

                        if (m_ListDatabase.Count <= get_idx)
                        {
                            return null;
                        }
                    }

                    // With isLoop, an index below zero is clamped to the first item, but an index
                    // past the end still gives null below. Example: Key A in [A,B,C], backward
                    // Offset 1 gives -1, which becomes 0, so A itself is returned.
                    if (get_idx < 0)
                    {
                        get_idx = 0;
                    }

                    if (m_ListDatabase.Count <= get_idx || get_idx < 0)
                    {
                        next_exist = false;
                    }

                    if (next_exist && m_ListDatabase.Count > get_idx && get_idx >= 0)
                    {
                        pData = null;

                        m_Data_View.TryGetValue(m_ListDatabase[get_idx], out pData);

                        return pData;
                    }
                    else
                    {
                        return null;
                    }
                    

                }
                    

                // A non-empty key that is not stored gives null; only the empty key reaches the
                // positional path below.
                if (Key != "")
                {
                    return null;
                }

                // With an empty Key, forward counts from the start with Offset minus 2 (Offset 2
                // gives index 0, Offset 3 gives index 1), and backward counts from the end (Offset
                // 1 gives Count-1, the last item).
                int get_idx_new = Offset - 2;

                if (!isFwd)
                {
                    get_idx_new = m_ListDatabase.Count - Offset;
                }

                bool next_exist_new = true;

                // The same bounds rules apply as for a found key. With isLoop, forward Offset 1
                // gives -1, which is clamped to the first item.
                if (!isLoop)
                {
                    if (get_idx_new < 0)
                    {
                        return null;
                    }

                    if (m_ListDatabase.Count <= get_idx_new)
                    {
                        return null;
                    }
                }

                if (get_idx_new < 0)
                {
                    get_idx_new = 0;
                }

                if (m_ListDatabase.Count <= get_idx_new || get_idx_new < 0)
                {
                    next_exist_new = false;
                }

                if (next_exist_new)
                {
                    pData = null;

                    m_Data_View.TryGetValue(m_ListDatabase[get_idx_new], out pData);

                    return pData;
                }
                else
                {
                    return null;
                }


            }
            finally
            {
                Mds.LockObj_View.ExitReadLock();
                Mds.LockObj_ListwDel.ExitReadLock();
            }
        }

        /// <summary>
        /// Shortens text that would overflow the draw area by cutting characters from the front and
        /// prefixing "..", so the end of the text stays visible. Text is returned unchanged when
        /// CalcEnable is false or the text is null.
        /// </summary>
        public string AdjustToFormWidth(string MessageText, int DrawAreaWidth, Font DrawFont, bool CalcEnable)
        {
            if (CalcEnable && MessageText != null)
            {
                Size DotdotSpaceSize = TextRenderer.MeasureText("..　", DrawFont);

                Size DataSize = TextRenderer.MeasureText(MessageText, DrawFont);

                // This ratio includes the width of the ".." marker and leaves a 5% margin.
                // Example: text 900 px wide, marker 30 px and area 800 px give 930 / 760 ≈ 1.224,
                // so the text is cut.
                double measure = (double)(DataSize.Width + DotdotSpaceSize.Width) / (double)(DrawAreaWidth * 0.95);

                if (measure > 1)
                {
                    // Removes a share of characters in proportion to the overflow, assuming
                    // characters of roughly equal width. Example: 100 characters at ratio 1.224
                    // give ceil(100 - 81.7) = 19 removed, leaving the last 81 characters after
                    // "..". Mixed-width text can therefore end up slightly wider or narrower than
                    // the area.
                    int remove_char_count = (int)Math.Ceiling((double)MessageText.Length - (double)(MessageText.Length / measure));

                    MessageText = ".." + MessageText.Substring(remove_char_count, MessageText.Length - remove_char_count);
                }
            }

            return MessageText;
        }


        /// <summary>
        /// Fills Upper with the TEXT messages before Key and Lower with those after it, in place.
        /// Each element is a string[] holding message ID, author name (looked up through LockerID)
        /// and text, and rows with nothing to show are set to empty strings. Both lists keep their
        /// lengths; only their arrays' contents are rewritten.
        /// </summary>
        public void DataParse_View(MachanDataStorage Mds, string Key, ref System.Collections.ArrayList Upper, ref System.Collections.ArrayList Lower, bool ReplaceCR, Font UpperFont, Font LowerFont, int DrawWidth)
        {
            if (Mds == null)
            {
                return;
            }

            Mds.LockObj_View.TryEnterReadLock(Mds.TimeoutScale);

            Mds.LockObj_ListwDel.TryEnterReadLock(Mds.TimeoutScale);
            
            Dictionary<string, ViewDataClass> m_Data_View = Mds.Data_View;
            SynchronizedCollection<string> m_ListDatabase_wDel = Mds.ListDatabase_wDel;
            
            try
            {
                // Upper starts one position before Key. An empty or unknown key starts at the last
                // index instead, so Upper then shows the tail of the list.
                int StartIdx = 0;
                if (m_ListDatabase_wDel.Contains(Key) && Key != "")
                {
                    StartIdx = m_ListDatabase_wDel.IndexOf(Key) - 1;
                }
                else
                {
                    StartIdx = m_ListDatabase_wDel.Count - 1;
                }

                int ids = 0;

                // Upper is filled from its last element upward: cnt 0 writes Upper[Count-1], the
                // row nearest Key.
                for (int cnt = 0; cnt < Upper.Count; cnt++)
                {
                    if (StartIdx - cnt < 0)
                    {
                        // Rows that would fall before the start of the list are blanked.
                        string[] s = (string[])Upper[Upper.Count - 1 - cnt];
                        s[0] = "";
                        s[1] = "";
                        s[2] = "";
                        Upper[Upper.Count - 1 - cnt] = s;
                    }
                    else
                    {
                        Dictionary<string, AuthorClass> m_Data_Auth = Mds.Data_Auth;
                        ViewDataClass pData = null;
                        // Steps back through the list until a TEXT message or null is found. ids
                        // keeps counting across rows, so non-TEXT items skipped for one row are
                        // not examined again for the next.
                        do
                        {
                            try
                            {
                                // An index below zero gives null, and a list ID missing from the
                                // dictionary throws KeyNotFoundException, which the catch turns
                                // into null. Either way the search for this row stops and the row
                                // is blanked.
                                pData = (StartIdx - cnt - ids < 0) ? null : m_Data_View[m_ListDatabase_wDel[StartIdx - cnt - ids]];                            
                                ids++;
                            }
                            catch {
                                pData = null;
                                ids++;
                            }

                        }
                        while (pData != null && pData.MsgType != "TEXT");
                        // Undoes the extra step taken past the accepted item. Example: StartIdx 5,
                        // position 5 not TEXT, position 4 TEXT: ids reaches 2 and drops to 1, so
                        // row cnt 1 starts at 5-1-1 = 3.
                        ids--;
                        string[] s = (string[])Upper[Upper.Count - 1 - cnt];
                        if (pData != null)
                        {
                            s[0] = pData.MsgID;

                            // An unknown LockerID shows an empty name; the view DataAdd replaces a
                            // null LockerID with "" before storing.
                            if (m_Data_Auth.ContainsKey(pData.LockerID))
                            {
                                s[1] = m_Data_Auth[pData.LockerID].Name;
                            }
                            else
                            {
                                s[1] = "";
                            }


                            s[2] = pData.MsgData;
                            // ReplaceCR turns CRLF line breaks into a single marker character so
                            // each row stays on one line. It also switches on width trimming in
                            // AdjustToFormWidth.
                            if (ReplaceCR)
                            {
                                s[2] = s[2].Replace("\r\n", "⏎");
                            }

                 
                            s[2] = AdjustToFormWidth(s[2], DrawWidth, UpperFont, ReplaceCR);
                          
                        }
                        else
                        {
                            s[0] = "";
                            s[1] = "";
                            s[2] = "";
                        }
                        Upper[Upper.Count - 1 - cnt] = s;
                    }
                }

                // Lower starts one position after Key. An empty or unknown key starts at Count, so
                // every Lower row is blanked.
                if (m_ListDatabase_wDel.Contains(Key) && Key != "")
                {
                    StartIdx = m_ListDatabase_wDel.IndexOf(Key) + 1;
                }
                else
                {
                    StartIdx = m_ListDatabase_wDel.Count;
                }

                ids = 0;

                // Lower is filled top-down: row 0 is the message nearest after Key.
                for (int cnt = 0; cnt < Lower.Count; cnt++)
                {
                    if (StartIdx + cnt >= m_ListDatabase_wDel.Count)
                    {
                        string[] s = (string[])Lower[cnt];
                        s[0] = "";
                        s[1] = "";
                        s[2] = "";
                        Lower[cnt] = s;
                    }
                    else
                    {
                        Dictionary<string, AuthorClass> m_Data_Auth = Mds.Data_Auth;
                        ViewDataClass pData = null;
                        do
                        {
                            try
                            {
                                // The forward counterpart of the Upper search: positions at or
                                // past Count give null, and a missing dictionary entry is caught
                                // as null.
                                pData = (StartIdx + cnt + ids < m_ListDatabase_wDel.Count) ? m_Data_View[m_ListDatabase_wDel[StartIdx + cnt + ids]] : null;                            
                                ids++;
                            }
                            catch{
                                pData = null;
                                ids++;
                            }
                        }
                        while (pData != null && pData.MsgType != "TEXT");
                        ids--;
                        string[] s = (string[])Lower[cnt];
                        if (pData != null)
                        {
                            s[0] = pData.MsgID;

                            if (m_Data_Auth.ContainsKey(pData.LockerID))
                            {
                                s[1] = m_Data_Auth[pData.LockerID].Name;
                            }
                            else
                            {
                                s[1] = "";
                            }


                            s[2] = pData.MsgData;
                            if (ReplaceCR)
                            {
                                // Lower rows use a different line-break marker from Upper rows.
                                s[2] = s[2].Replace("\r\n", "↲");
                            }


                            s[2] = AdjustToFormWidth(s[2], DrawWidth, LowerFont, ReplaceCR);
                        }
                        else
                        {
                            s[0] = "";
                            s[1] = "";
                            s[2] = "";
                        }
                        Lower[cnt] = s;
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
        /// Looks up an input state by author ID under the Input read lock; an empty key gives null.
        /// </summary>
        public InputDataClass DataSearch_Input(MachanDataStorage Mds, string Key)
        {
            if (Mds == null)
            {
                return null;
            }

            Dictionary<string, InputDataClass> m_Data_Input = Mds.Data_Input;
            Mds.LockObj_Input.TryEnterReadLock(Mds.TimeoutScale); 

            try
            {
                InputDataClass pData = null;

                m_Data_Input.TryGetValue(Key, out pData);

                return (Key != "" ) ? pData : null;
            }
            finally
            {
                Mds.LockObj_Input.ExitReadLock();
            }
        }


        /// <summary>
        /// Stores or replaces an author under its ID, ignoring empty IDs. It then queues an update
        /// on the partner window's UI thread that refreshes rows with that AuthorID, or adds a row
        /// when none exists.
        /// </summary>
        public void DataAdd(MachanDataStorage Mds, AuthorClass Item, Machan_PartnerWnd pPartnerWnd, string MyUserID)
        {
            if (Mds == null)
            {
                return;
            }

            Dictionary<string, AuthorClass> m_Data_Auth = Mds.Data_Auth;

            if (m_Data_Auth == null)
            {
                return;
            }

            if (Item == null)
            {
                return;
            }
            
            Mds.LockObj_Auth.TryEnterWriteLock(Mds.TimeoutScale);          
               
            try
            {    
                if (Item.ID != "")
                {
                    while (m_Data_Auth.Remove(Item.ID)) ;

                    m_Data_Auth[Item.ID] = Item;
                }
            }
            finally
            {
               Mds.LockObj_Auth.ExitWriteLock();
            }

            // The window update is queued with BeginInvoke after the Auth lock is released, so the
            // caller does not wait for the UI thread.
            if (pPartnerWnd != null && pPartnerWnd.Created)
            {
                pPartnerWnd.BeginInvoke(new Action(() =>
                {
                    IEnumerable<Machan_PartnerWnd.MemoryData> ret_ex = pPartnerWnd.InputListDB.Where(p => p.AuthorID == Item.ID);
                    List<Machan_PartnerWnd.MemoryData> exist_item = ret_ex?.ToList();

                    if (exist_item.Any())
                    {
                        foreach (Machan_PartnerWnd.MemoryData pMem in exist_item)
                        {
                            // Rows marked "―" keep that mark; other rows get "◎". Setting LastDate
                            // to now restarts the staleness timing that the input DataAdd applies
                            // to the other rows.
                            if (pMem.LinkStatus != "―")
                            {
                                pMem.LinkStatus = "◎";
                            }
                            pMem.LastDate = DateTime.Now;                                             
                            pMem.AuthorName = Item.Name;
                            pMem.MicStatus = "";
                        }
                    }
                    else 
                    {
                        // With mnu_ViewMine checked, only the user's own ID gets a new row;
                        // unchecked, only other users' IDs do. An empty ID never adds a row.
                        if ((pPartnerWnd.mnu_ViewMine.Checked && Item.ID == MyUserID && Item.ID != "") || (!pPartnerWnd.mnu_ViewMine.Checked && Item.ID != MyUserID && Item.ID != ""))
                        {                          
                            // The initial link mark depends on whether ToolName contains the
                            // tested text, case-insensitively. A null ToolName makes the lifted
                            // comparison false, which gives "―".
                            Machan_PartnerWnd.MemoryData w = new Machan_PartnerWnd.MemoryData()
                            {
                                LinkStatus = (Item?.ToolName?.ToLower()?.IndexOf("udtalk") >= 0) ? "◎" : "―",
                                Message = "",
                                LastDate = DateTime.Now,
                                AuthorName = Item.Name,
                                InputText = "",
                                MicStatus = "",
                                EditCount = 0,
                                AuthorID = Item.ID
                            };

                            pPartnerWnd.InputListDB.Add(w);
                        }
                    }

                    // RowCount is re-synced from the backing list after any add, so the grid
                    // counts the new row.
                    pPartnerWnd.InputList.RowCount = pPartnerWnd.InputListDB.Count;

                    pPartnerWnd.InputList.Invalidate();
                }));
            }                
        }

        /// <summary>
        /// Returns the AuthorID of the message most recently new to the view dictionary; the view
        /// DataAdd sets it only for first-time IDs.
        /// </summary>
        public string GetLastAuthorID(MachanDataStorage Mds)
        {
            if (Mds == null)
            {
                return null;
            }

            return Mds.LastAuthorID;
        }

        /// <summary>
        /// Returns the part before the first colon, or the whole ID if it has none. Example: "12:3"
        /// gives "12".
        /// </summary>
        public string Get_DivideMainID(string ID)
        {
            if (ID.IndexOf(":") < 0)
            {
                return ID;
            }

            return ID.Substring(0, ID.IndexOf(":"));
        }

        /// <summary>
        /// Returns the number after the first colon, or 0 if there is no colon or the rest does not
        /// parse. Examples: "12:3" gives 3, "12" gives 0, and "12:3:4" gives 0 because "3:4" is not
        /// a number.
        /// </summary>
        public int Get_DivideSubID(string ID)
        {
            if (ID.IndexOf(":") < 0)
            {
                return 0;
            }

            int sub_id;

            int.TryParse(ID.Substring(ID.IndexOf(":") + 1), out sub_id);

            return sub_id;
        }
     
        /// <summary>
        /// Stores a view message and places its ID in the wDel list and ListDatabase under all four
        /// write locks. It returns the ID the message ended up after, or "TOP" for the front. It
        /// returns "" when nothing was placed (null item, empty MsgID, or a lock not obtained) and
        /// null when Mds is null.
        /// </summary>
        public string DataAdd(MachanDataStorage Mds, ViewDataClass Item)
        {
            if (Mds == null)
            {
                return null;
            }

            string ret_reason = "";

            if (Mds == null)
            {
                return ret_reason;
            }

            Dictionary<string, ViewDataClass> m_Data_View = Mds.Data_View;
            SynchronizedCollection<string> m_ListDatabase = Mds.ListDatabase;
            SynchronizedCollection<string> m_ListDatabase_wDel = Mds.ListDatabase_wDel;
            
            if (m_Data_View == null)
            {
                return ret_reason;
            }

            if (Item == null)
            {
                return ret_reason;
            }

            bool heldView = Mds.LockObj_View.TryEnterWriteLock(Mds.TimeoutScale);

            bool heldList = Mds.LockObj_List.TryEnterWriteLock(Mds.TimeoutScale);

            bool heldListwDel = Mds.LockObj_ListwDel.TryEnterWriteLock(Mds.TimeoutScale);

            bool heldListID = Mds.LockObj_ListID.TryEnterWriteLock(Mds.TimeoutScale);

            try
            {
                if (heldView && heldList && heldListwDel && heldListID)
                {
                    // DateTime ticks are 100 ns, so dividing the difference from 1970 by 1e7 gives
                    // seconds, with a fractional part, as a double.
                    Item.LastDate = (double)(DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks) / 1e7;

                    // FirstDate is set only on first sight; for an existing ID it is overwritten
                    // below with the stored value.
                    if (Item.FirstDate == 0)
                    {
                        Item.FirstDate = Item.LastDate;
                    }

                    // A FIN or DIRECT status marks the message final and, once only while
                    // MsgFirstData is still null, saves its first final text and sub data.
                    if (Item.LastStatus == "FIN" || Item.LastStatus == "DIRECT")
                    {
                        Item.DataWasFin = true;

                        if (Item.MsgFirstData == null)
                        {
                            Item.MsgFirstData = Item.MsgData;

                            Item.MsgFirstDataEx = Item.MsgSubData;
                        }
                    }

                    if (Item.MsgID != "")
                    {
                        // LastAuthorID changes only for IDs new to the dictionary, so edits to an
                        // existing message leave it alone.
                        if (m_Data_View.ContainsKey(Item.MsgID) == false)
                        {
                            Mds.LastAuthorID = Item.AuthorID;

                        }

                        // Replacing an entry carries over its stored FirstDate, so the FirstDate
                        // ordering below keeps first-arrival time; dictionary keys are unique, so
                        // this runs at most once.
                        while (m_Data_View.ContainsKey(Item.MsgID))
                        {
                            Item.FirstDate = m_Data_View[Item.MsgID].FirstDate;
                            
                            m_Data_View.Remove(Item.MsgID);
                        }

                        if(Item.LockerID == null)
                        {
                            Item.LockerID = "";
                        }

                        m_Data_View.Add(Item.MsgID, Item);


                        // Finds the anchor for a new ID among the IDs with the same main part.
                        // Example: wDel [5:0, 7:0, 5:1] and new 5:2 give same-main [5:0, 5:1], and
                        // the last with a lower sub is 5:1. A new 5:0 with none lower gives "TOP",
                        // and no same-main IDs leaves prev_key as "".
                        string t_Main_ID = Get_DivideMainID(Item.MsgID);

                        int t_Sub_ID = Get_DivideSubID(Item.MsgID);

                        string prev_key  = "";

                        int offset_for = 1;

                        List<string> sorted_div_sub_list = m_ListDatabase_wDel.Where(n => Get_DivideMainID(n) == t_Main_ID).ToList();

                        if (sorted_div_sub_list.Any() == true)
                        {
                            string pre_key = sorted_div_sub_list.LastOrDefault(n => Get_DivideSubID(n) < t_Sub_ID);

                            prev_key = (pre_key == null) ? "TOP" : pre_key;
                        }

                        if (m_ListDatabase_wDel.IndexOf(Item.MsgID) < 0)
                        {
                            // Inserts right after the anchor only when the anchor is not the last
                            // entry. An anchor at the end, or an empty anchor, falls through to
                            // the FirstDate scan.
                            if (m_ListDatabase_wDel.Contains(prev_key) && m_ListDatabase_wDel.IndexOf(prev_key) + 1 < m_ListDatabase_wDel.Count && prev_key != "TOP")
                            {
                                m_ListDatabase_wDel.Insert(m_ListDatabase_wDel.IndexOf(prev_key) + 1, Item.MsgID);

                                ret_reason = prev_key;
                            }
                            else if (m_ListDatabase_wDel.Count > 0 && m_ListDatabase_wDel.Count - offset_for < m_ListDatabase_wDel.Count && m_ListDatabase_wDel.Count - 1 >= 0 && prev_key != "TOP") 
                            {  //  この判定が付かないと、リストの末尾が選択されそうになるとき、Countが-1や0になるため、Exceptionが出るよ！
                                bool for_fin = false;

                                // Scans from the end for the last entry whose FirstDate is not
                                // later than the new one and inserts after it; if every entry is
                                // later, inserts at the front. Example: FirstDates [10, 20, 30]
                                // and new 25 stop at 20, giving [10, 20, 25, 30].
                                for (int cnt = m_ListDatabase_wDel.Count - 1; cnt >= 0; cnt--)
                                {
                                    if (Item?.FirstDate >= m_Data_View[m_ListDatabase_wDel[cnt]]?.FirstDate)
                                    {
                                        for_fin = true;

                                        ret_reason = m_ListDatabase_wDel[cnt];

                                        m_ListDatabase_wDel.Insert(m_ListDatabase_wDel.IndexOf(ret_reason) + 1, Item.MsgID);           

                                        break;
                                    }
                                }

                                if (!for_fin)
                                {
                                    ret_reason = "TOP";

                                    m_ListDatabase_wDel.Insert(0, Item.MsgID);
                                }
                            }
                            else
                            {
                                // Reached when the wDel list is empty or the same-main group has
                                // no lower sub, so the ID goes first.
                                ret_reason = "TOP";

                                m_ListDatabase_wDel.Insert(0, Item.MsgID);
                            }


                            
                            // Copies the wDel placement into ListDatabase, at the front for "TOP"
                            // or after the same anchor when ListDatabase holds it.
                            if (ret_reason == "TOP")
                            {
                                m_ListDatabase.Insert(0, Item.MsgID);
                            }
                            else if (ret_reason == "LAST")
                            {
                                m_ListDatabase.Add(Item.MsgID);
                            }
                            else if (m_ListDatabase.IndexOf(ret_reason) >= 0)
                            {
                                m_ListDatabase.Insert(m_ListDatabase.IndexOf(ret_reason) + 1, Item.MsgID);
                            }
                            else
                            {
                                // The anchor is missing from ListDatabase, so this walks back
                                // through wDel from two positions before the new ID, one position
                                // before being the anchor itself, to the nearest ID that
                                // ListDatabase does hold. Example: wDel [A,B,C,X] and ListDatabase
                                // [A]: C is the anchor, B is missing, and A is found, so X goes
                                // after A. With no match the front is used.
                                int offset = 2;

                                while (m_ListDatabase_wDel.IndexOf(Item.MsgID) - offset >= 0)
                                {
                                    ret_reason = m_ListDatabase_wDel[m_ListDatabase_wDel.IndexOf(Item.MsgID) - offset];

                                    if (m_ListDatabase.IndexOf(ret_reason) >= 0)
                                    {
                                        m_ListDatabase.Insert(m_ListDatabase.IndexOf(ret_reason) + 1, Item.MsgID);

                                        break;
                                    }

                                    offset++;

                                    ret_reason = "TOP";
                                }

                                if (ret_reason == "TOP")
                                {
                                    m_ListDatabase.Insert(0, Item.MsgID);
                                }
                                
                            }
                        
                        }

                        else
                        {
                            // The ID is already in wDel, so its wDel position is kept. The
                            // preceding wDel ID, or "TOP" at index 0, becomes the anchor for the
                            // ListDatabase cases below.
                            ret_reason = m_ListDatabase_wDel.IndexOf(Item.MsgID) > 0 ? m_ListDatabase_wDel[m_ListDatabase_wDel.IndexOf(Item.MsgID) - 1] : "TOP";

                            if (ret_reason == "TOP")
                            {
                                if (m_ListDatabase.IndexOf(Item.MsgID) < 0)
                                {
                                    m_ListDatabase.Insert(0, Item.MsgID);
                                }
                            }
                            else if (ret_reason == "LAST")
                            {
                                m_ListDatabase.Add(Item.MsgID);
                            }
                            else if (m_ListDatabase.IndexOf(ret_reason) >= 0)
                            {
                            }
                            else
                            {
                                int offset = 2;

                                while (m_ListDatabase_wDel.IndexOf(Item.MsgID) - offset >= 0)
                                {
                                    ret_reason = m_ListDatabase_wDel[m_ListDatabase_wDel.IndexOf(Item.MsgID) - offset];

                                    if (m_ListDatabase.IndexOf(ret_reason) >= 0)
                                    {
                                        m_ListDatabase.Insert(m_ListDatabase.IndexOf(ret_reason) + 1, Item.MsgID);

                                        break;
                                    }

                                    offset++;

                                    ret_reason = "TOP";
                                }

                                if (ret_reason == "TOP")
                                {
                                    m_ListDatabase.Insert(0, Item.MsgID);
                                }
                            }                        
                        }                    
                    }
                }
            }
            finally
            {
                // Releases only the locks that were obtained.
                if (heldView) Mds.LockObj_View.ExitWriteLock();

                if (heldList) Mds.LockObj_List.ExitWriteLock();

                if (heldListwDel) Mds.LockObj_ListwDel.ExitWriteLock();

                if (heldListID) Mds.LockObj_ListID.ExitWriteLock();
            }

            return ret_reason;
        }


        /// <summary>
        /// Sets Message on the first row whose AuthorID matches, on the window's UI thread and
        /// without waiting. The loop is bounded by both the grid's RowCount and the list's length.
        /// </summary>
        public void StatusUpdate(Machan_PartnerWnd pInpuwWnd, string UniqueIdentity , string Status)
        {
            if (pInpuwWnd == null)
            {
                return;
            }

            if (pInpuwWnd.Created)
            {
                pInpuwWnd.BeginInvoke(new Action(() =>
                {
                    bool changed = false;

                    for (int cnt = 0; cnt < pInpuwWnd.InputList.RowCount; cnt++)
                    {

                        if (pInpuwWnd.InputListDB.Count > cnt && changed == false)
                        {
                            if (pInpuwWnd.InputListDB[cnt].AuthorID == UniqueIdentity)
                            {
                                pInpuwWnd.InputListDB[cnt].Message = Status;
                                changed = true;
                                pInpuwWnd.InputList.Invalidate();
                                break;
                            }
                        }

                    }

                }));
            }
        }

        /// <summary>
        /// Stores an input state under its AuthorID, ignoring empty IDs, and returns early if any
        /// window argument is null. Afterwards it queues up to three UI updates: partner rows, the
        /// input window's partner row, and, when VoiceStatusChanged, the voice queue.
        /// </summary>
        public void DataAdd(MachanDataStorage Mds, InputDataClass Item, Machan_InputWnd pInputWnd, Machan_PartnerWnd pPartnerWnd, Machan_VoiceQue pVoiceQue, string MyUserID, bool VoiceStatusChanged = false)
        {
            if (Mds == null)
            {
                return;
            }

            Dictionary<string, InputDataClass> m_Data_Input = Mds.Data_Input;
            if (m_Data_Input == null)
            {
                return;
            }

            if (Item == null)
            {
                return;
            }
            if (pInputWnd == null)
            {
                return;
            }
            if (pPartnerWnd == null)
            {
                return;
            }
            if (pVoiceQue == null)
            {
                return;
            }

            Mds.LockObj_Input.TryEnterWriteLock(Mds.TimeoutScale);

            try
            {
                {
                    if (Item.AuthorID != "")
                    {
                        while (m_Data_Input.Remove(Item.AuthorID)) ;

                        m_Data_Input[Item.AuthorID] = Item;
                    }
                }
            }
            finally
            {
                Mds.LockObj_Input.ExitWriteLock();
            }

            if (pPartnerWnd != null && pPartnerWnd.Created)
            {            
                pPartnerWnd.BeginInvoke(new Action(() =>
                {
                    bool changed = false;

                    // Visits every row. The matching row takes the new input values, and each
                    // other row has its link mark aged by how long ago its grid LastDate cell was
                    // set.
                    for (int cnt = 0; cnt < pPartnerWnd.InputListDB.Count; cnt++)
                    {

                        if (pPartnerWnd.InputListDB[cnt].AuthorID == Item.AuthorID)
                        {
                            if (pPartnerWnd.InputListDB[cnt].LinkStatus != "―")
                            {
                                pPartnerWnd.InputListDB[cnt].LinkStatus = "◎";
                            }

                            pPartnerWnd.InputListDB[cnt].LastDate = DateTime.Now;

                            pPartnerWnd.InputListDB[cnt].AuthorName = Item.InputName;

                            pPartnerWnd.InputListDB[cnt].InputText = Item.InputText;

                            pPartnerWnd.InputListDB[cnt].MicStatus = Item.VoiceStatus;

                            pPartnerWnd.InputListDB[cnt].EditCount = Item.EditCount;

                            changed = true;
                        }
                        else
                        {
                            DateTime LastLastUpdate = new DateTime(0);

                            try
                            {
                                if (pPartnerWnd.InputList.RowCount > cnt)
                                {
                                    // A null cell falls back to boxed 0, which cannot be cast to
                                    // DateTime. The resulting exception is caught by the empty
                                    // catch, and that row is left unchanged.
                                    LastLastUpdate = (DateTime)(pPartnerWnd?.InputList?.Rows[cnt]?.Cells["LastDate"]?.Value ?? (object)0);

                                    TimeSpan diffLU = DateTime.Now - LastLastUpdate;

                                    // The checks run in order and the last one that passes wins.
                                    // Example: 10 s gives "○", 14 s gives "△", 20 s gives "？", and
                                    // 5 s leaves the mark as it was; rows marked "―" never age.
                                    if (pPartnerWnd.InputListDB[cnt].LinkStatus != "―")
                                    {
                                        if (diffLU.TotalSeconds > 8)
                                        {
                                            pPartnerWnd.InputListDB[cnt].LinkStatus = "○";
                                        }
                                        if (diffLU.TotalSeconds > 12)
                                        {
                                            pPartnerWnd.InputListDB[cnt].LinkStatus = "△";
                                        }
                                        if (diffLU.TotalSeconds > 16)
                                        {
                                            pPartnerWnd.InputListDB[cnt].LinkStatus = "？";
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
    
                    }

                    if (changed == false)
                    {
                        // With mnu_ViewMine checked, any non-empty ID adds a row, including other
                        // users'. Unchecked, the user's own ID is excluded, which differs from the
                        // author DataAdd filter.
                        if ((pPartnerWnd.mnu_ViewMine.Checked && Item.AuthorID != "") || (!pPartnerWnd.mnu_ViewMine.Checked && Item.AuthorID != MyUserID && Item.AuthorID != ""))
                        {  
                            Machan_PartnerWnd.MemoryData w = new Machan_PartnerWnd.MemoryData()
                            {
                                LinkStatus = "◎",
                                Message = "",
                                LastDate = DateTime.Now,
                                AuthorName = Item.InputName,
                                InputText = Item.InputText,
                                MicStatus = Item.VoiceStatus,
                                EditCount = Item.EditCount,
                                AuthorID = Item.AuthorID
                            };

                            pPartnerWnd.InputListDB.Add(w);
                        }
                    }


                    pPartnerWnd.InputList.RowCount = pPartnerWnd.InputListDB.Count;

                    pPartnerWnd.InputList.Invalidate();
                }));
            }

            if (pInputWnd != null && pInputWnd.Created)
            {
                pInputWnd.BeginInvoke(new Action(() =>
                {
                    if (pInputWnd.PartnerID == Item.AuthorID)
                    {
                        // Only the first element of US_PartnerData is rewritten, with ID, name and
                        // text. A null InputText stays null because of the ?. call.
                        string[] s = (string[])pInputWnd.US_PartnerData[0];

                        s[0] = Item.InputID;

                        s[1] = Item.InputName;
                    
                        s[2] = Item.InputText;

                        s[2] = s[2]?.Replace("\r\n", "⏎");

                        pInputWnd.UpperList.Invalidate();
                    }
                }));
            }

            if (pVoiceQue.Created && VoiceStatusChanged)
            {
                // Task.Run moves the blocking Invoke off the calling thread, so the caller does
                // not wait for the voice queue's UI thread.
                _ = Task.Run(new Action(() =>
                  {
                      pVoiceQue.Invoke(new Action(() =>
                      {
                          pVoiceQue.UpdateVoiceStatus(Item.AuthorID, Item.VoiceStatus, Item.VoiceType);
                      }));
                  })).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Removes the author under the Auth lock, then queues removal of its partner row on the UI
        /// thread. The scan starts from the bottom and stops after the first matching row.
        /// </summary>
        public void DataDel(MachanDataStorage Mds, AuthorClass Item, Machan_PartnerWnd pPartnerWnd)
        {
            if (Mds == null)
            {
                return;
            }

            Dictionary<string, AuthorClass> m_Data_Auth = Mds.Data_Auth;

            if (m_Data_Auth == null)
            {
                return;
            }

            if (Item == null)
            {
                return;
            }

            Mds.LockObj_Auth.TryEnterWriteLock(Mds.TimeoutScale);

            try
            {
                while (m_Data_Auth.Remove(Item.ID)) ;
            }
            finally
            {
                Mds.LockObj_Auth.ExitWriteLock();
            }

            if (pPartnerWnd.Created)
            {
                pPartnerWnd.BeginInvoke(new Action(() =>
                {
                    int cnt2 = pPartnerWnd.InputListDB.Count;

                    for (int cnt = cnt2 - 1; cnt >= 0; cnt--)
                    {
                        if (pPartnerWnd.InputListDB[cnt].AuthorID == Item.ID)
                        {
                            try
                            {
                                pPartnerWnd.InputListDB.RemoveAt(cnt);

                                cnt2--;

                                // RowCount is set from the decremented local count, which tracks
                                // the list's length after RemoveAt.
                                pPartnerWnd.InputList.RowCount = cnt2;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    }

                }));
            }
        }


        /// <summary>
        /// Removes the message from the view dictionary and the wDel list only. ListDatabase and
        /// ListDatabase_ID keep the ID, so a walk through ListDatabase that lands on it finds no
        /// view data.
        /// </summary>
        public void DataDel(MachanDataStorage Mds, ViewDataClass Item)
        {
            if (Mds == null)
            {
                return;
            }

            Dictionary<string, ViewDataClass> m_Data_View = Mds.Data_View;
            SynchronizedCollection<string> m_ListDatabase_wDel = Mds.ListDatabase_wDel;

            if (m_Data_View == null)
            {
                return;
            }

            if (Item == null)
            {
                return;
            }

            Mds.LockObj_View.TryEnterWriteLock(Mds.TimeoutScale);

            Mds.LockObj_ListwDel.TryEnterWriteLock(Mds.TimeoutScale);

            try
            {
                m_Data_View.Remove(Item.MsgID);

                m_ListDatabase_wDel.Remove(Item.MsgID);
            }
            finally
            {
                Mds.LockObj_View.ExitWriteLock();

                Mds.LockObj_ListwDel.ExitWriteLock();
            }
        }

        /// <summary>
        /// Removes the matching row from the partner list and grid, on its UI thread, stopping at
        /// the first match from the bottom.
        /// </summary>
        public void DataDel(MachanDataStorage Mds, InputDataClass Item, Machan_PartnerWnd pInpuwWnd)
        {
            if (Mds == null)
            {
                return;
            }

            Dictionary<string, InputDataClass> m_Data_Input = Mds.Data_Input;
            if (m_Data_Input == null)
            {
                return;
            }

            if (Item == null)
            {
                return;
            }

            // The stored input state is removed under the Input write lock before the row removal
            // is queued, so the row disappears only after the data is gone.
            Mds.LockObj_Input.TryEnterWriteLock(Mds.TimeoutScale);

            try
            {
                while (m_Data_Input.Remove(Item.AuthorID)) ;
            }
            finally
            {
                Mds.LockObj_Input.ExitWriteLock();
            }

            if (pInpuwWnd.Created)
            {
                pInpuwWnd.BeginInvoke(new Action(() =>
                {
                    for (int cnt = pInpuwWnd.InputListDB.Count - 1; cnt >= 0; cnt--)
                    {
                        if (pInpuwWnd.InputListDB[cnt].AuthorID == Item.AuthorID)
                        {
                            pInpuwWnd.InputListDB.RemoveAt(cnt);
                            pInpuwWnd.InputList.RowCount = pInpuwWnd.InputListDB.Count;
                            break;
                        }
                    }
                }));
            }
        }
    }

}
