// Stand-in for NMeCab (LibNMeCab), the MeCab morphological analyser: hands the work to the native libmecab
// (Debian's libmecab2) with the IPADIC dictionary found at DicDir.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NMeCab
{
    public class MeCabParam
    {
        public string DicDir = "";
        public string[] UserDic = new string[0];
    }

    public class MeCabNode
    {
        public MeCabNode Prev, Next;
        public string Surface, Feature;
        public uint CharType;
        public int Length, RLength;
    }

    public class MeCabTagger : IDisposable
    {
        const string Lib = "libmecab.so.2";
        [DllImport(Lib)] static extern IntPtr mecab_new(int argc, IntPtr[] argv);
        [DllImport(Lib)] static extern IntPtr mecab_strerror(IntPtr mecab);
        [DllImport(Lib)] static extern IntPtr mecab_sparse_tostr2(IntPtr mecab, byte[] str, UIntPtr len);
        [DllImport(Lib)] static extern IntPtr mecab_sparse_tonode2(IntPtr mecab, byte[] str, UIntPtr len);
        [DllImport(Lib)] static extern void mecab_destroy(IntPtr mecab);

        IntPtr mecab;

        public static MeCabTagger Create(MeCabParam param)
        {
            string dic = (param.DicDir ?? "").Replace('\\', '/');
            var args = new List<string> { "mecab", "-d", dic };
            foreach (var u in param.UserDic ?? new string[0])
                args.AddRange(new[] { "-u", Path.Combine(dic, u.Replace('\\', '/')) });
            var argv = new IntPtr[args.Count];
            try
            {
                for (int i = 0; i < argv.Length; i++) argv[i] = ToUtf8(args[i]);
                IntPtr m = mecab_new(argv.Length, argv);
                if (m == IntPtr.Zero) throw new ArgumentException(dic + ": " + FromUtf8(mecab_strerror(IntPtr.Zero), -1));
                return new MeCabTagger { mecab = m };
            }
            finally { foreach (var p in argv) Marshal.FreeHGlobal(p); }
        }

        public string Parse(string str)
        {
            byte[] b = Encoding.UTF8.GetBytes(str);
            return FromUtf8(mecab_sparse_tostr2(mecab, b, (UIntPtr)b.Length), -1);
        }

        public MeCabNode ParseToNode(string str)
        {
            byte[] b = Encoding.UTF8.GetBytes(str);
            MeCabNode first = null, last = null;
            int p = IntPtr.Size;
            for (IntPtr n = mecab_sparse_tonode2(mecab, b, (UIntPtr)b.Length); n != IntPtr.Zero; n = Marshal.ReadIntPtr(n, p))
            {
                IntPtr surface = Marshal.ReadIntPtr(n, 6 * p);
                int space = (ushort)Marshal.ReadInt16(n, 8 * p + 6) - (ushort)Marshal.ReadInt16(n, 8 * p + 4);
                var node = new MeCabNode
                {
                    Prev = last,
                    Surface = FromUtf8(surface, (ushort)Marshal.ReadInt16(n, 8 * p + 4)),
                    Feature = FromUtf8(Marshal.ReadIntPtr(n, 7 * p), -1),
                    CharType = Marshal.ReadByte(n, 8 * p + 14)
                };
                // Length and RLength count characters; RLength also counts the white space before the word.
                node.Length = node.Surface.Length;
                node.RLength = node.Length + (space > 0 ? FromUtf8(surface - space, space).Length : 0);
                if (last == null) first = node; else last.Next = node;
                last = node;
            }
            return first;
        }

        public void Dispose()
        {
            if (mecab != IntPtr.Zero) mecab_destroy(mecab);
            mecab = IntPtr.Zero;
        }

        static IntPtr ToUtf8(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s + "\0");
            IntPtr p = Marshal.AllocHGlobal(b.Length);
            Marshal.Copy(b, 0, p, b.Length);
            return p;
        }

        static string FromUtf8(IntPtr p, int len)
        {
            if (p == IntPtr.Zero) return null;
            if (len < 0) for (len = 0; Marshal.ReadByte(p, len) != 0; len++) { }
            byte[] b = new byte[len];
            Marshal.Copy(p, b, 0, len);
            return Encoding.UTF8.GetString(b);
        }
    }
}
