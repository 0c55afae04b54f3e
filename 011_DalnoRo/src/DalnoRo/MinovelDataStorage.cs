using System.Collections.Generic;
using System.Threading;
using static TelvaNia.Minovel_Components;

namespace DalnoRo
{
    /// <summary>
    /// The messages, authors and input states DataProcedure keeps, the orders of the messages (ListDatabase without deleted
    /// ones, ListDatabase_wDel with them), the highest branch number per parent ID, and the locks taken around them.
    /// </summary>
    public class MinovelDataStorage
    {
        public Dictionary<string, ViewDataClass> Data_View = new Dictionary<string, ViewDataClass>();
        public Dictionary<string, AuthorClass> Data_Auth = new Dictionary<string, AuthorClass>();
        public Dictionary<string, InputDataClass> Data_Input = new Dictionary<string, InputDataClass>();
        public List<string> ListDatabase = new List<string>();
        public List<string> ListDatabase_wDel = new List<string>();
        public Dictionary<string, int> ListDatabase_ID = new Dictionary<string, int>();
        public ReaderWriterLockSlim LockObj_View = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_Auth = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_Input = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_List = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_ListwDel = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        public ReaderWriterLockSlim LockObj_ListID = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        /// <summary>Lock wait in milliseconds.</summary>
        public int TimeoutScale = 5000;
        public string LastAuthorID = "";
    }
}
