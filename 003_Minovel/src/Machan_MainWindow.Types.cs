using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Minovel
{
    public partial class Machan_MainWindow : Form
    {
        /// <summary>One recorded command of the playback log.</summary>
        public class MemoryData
        {
            public string Text;
            public string InputName;
            public string Raw;
            public TimeSpan Time;
        }

        /// <summary>What MakeMecabMorph returns: the reading, the Morpheme JSON and the morpheme lists.</summary>
        public class MorphResult
        {
            public string KanaData;
            public string MorphData;
            public List<Dictionary<string, string>> MorphList;
            public List<Dictionary<string, string>> MorphList_Original;
        }

        /// <summary>Priority values CommandRequest is called with, named by where the request comes from.</summary>
        public static class REQUEST
        {
            public const int FromCorrectorWnd = 1;
        }
    }
}
