using System;
using System.Collections.Generic;
using System.Threading;
using static TelvaNia.Minovel_Components;

namespace Minovel
{
    /// <summary>
    /// The messages, authors and input states of one conversation, with the orders they are listed in
    /// (ListDatabase without deleted ones, ListDatabase_wDel with them) and the locks DataProcedure takes.
    /// </summary>
    public class MachanDataStorage : IDisposable
    {
        public Dictionary<string, ViewDataClass> Data_View = new Dictionary<string, ViewDataClass>();
        public Dictionary<string, AuthorClass> Data_Auth = new Dictionary<string, AuthorClass>();
        public Dictionary<string, InputDataClass> Data_Input = new Dictionary<string, InputDataClass>();
        public SynchronizedCollection<string> ListDatabase = new SynchronizedCollection<string>();
        public SynchronizedCollection<string> ListDatabase_wDel = new SynchronizedCollection<string>();
        public Dictionary<string, SortedList<int, int>> ListDatabase_ID = new Dictionary<string, SortedList<int, int>>();
        public ReaderWriterLockSlim LockObj_View = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_Auth = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_Input = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_List = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_ListID = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_ListwDel = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>Lock wait in milliseconds.</summary>
        public int TimeoutScale = 5000;
        public string LastAuthorID = "";

        public void Dispose()
        {
            foreach (var l in new[] { LockObj_View, LockObj_Auth, LockObj_Input, LockObj_List, LockObj_ListID, LockObj_ListwDel }) l.Dispose();
        }
    }
}
