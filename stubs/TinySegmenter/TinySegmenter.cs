// Stand-in for TinySegmenterDotNet, a Japanese word splitter: hands the splitting to MeCab (the NMeCab
// stand-in over libmecab) with the IPADIC dictionary in Dic\ipadic beside the program.
using System.Collections.Generic;
using System.IO;
using NMeCab;

namespace TinySegmenterDotNet
{
    public class TinySegmenter
    {
        public string[] Segment(string input)
        {
            var param = new MeCabParam { DicDir = Path.Combine(Path.GetDirectoryName(typeof(TinySegmenter).Assembly.Location), "Dic", "ipadic") };
            var words = new List<string>();
            using (var tagger = MeCabTagger.Create(param))
                for (var n = tagger.ParseToNode(input); n != null; n = n.Next)
                    if (!string.IsNullOrEmpty(n.Surface)) words.Add(n.Surface);
            return words.ToArray();
        }
    }
}
