/*
 * Converts subtitle text carrying inline brace tags into HTML (makeHTML) or into plain text
 * (makeHTMLtoText), using the nested Range helper for index-based search and splicing. Both
 * methods run the same pipeline. First come simple escape replacements, then a loop that rewrites
 * each {\r1}base{\r2}reading{\r0} group. A regex then splits the text into literal runs and brace
 * tags, and a final pass groups those tokens into segments by italic and color tags. makeHTML
 * wraps the segments in i and font elements and fills the placeholders of a caller-supplied
 * template. makeHTMLtoText drops all markup and finally strips anything that looks like an HTML
 * tag. The methods are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UDTalk
{
    public class OxkConverter
    {
        /// <summary>
        /// Returns the template with {$subtitle} replaced by the converted text and {$fontSize},
        /// {$width}, {$arrangement} and {$alignment} by the matching arguments; with the default
        /// template the result is just the converted text.
        /// </summary>
        public static string makeHTML(string data, string arrangement, string alignment, string fontSize, string width, string html = "{$subtitle}")
        {
            string newText = data;
            newText = newText.Replace(" ", "&nbsp");

            ///　改行　＞　<br />
            newText = newText.Replace("\\N", "<br />");

            ///　分かち書き ＞ ー
            newText = newText.Replace("\\D", "ー");

            // cRange holds where the next marker search starts; Range.rangeOf reads only its
            // location, and the length is kept in step with the remaining text.
            Range cRange = Range.makeRange(0, newText.Count());

            ///　振り仮名　＞　ruby
            while (true)
            {
                // Each pass looks for a complete {\r1}…{\r2}…{\r0} group in that order. If {\r2}
                // or {\r0} is missing, the search start has already moved past the marker just
                // found, so continue retries from there, and the loop ends once no further {\r1}
                // exists.
                var first_1 = Range.rangeOf(newText, "{\\r1}", cRange);
                if (first_1.location == Range.NotFound)
                {
                    break;
                }

                cRange.location = first_1.location + first_1.length;
                cRange.length = newText.Count() - cRange.location;

                var first_2 = Range.rangeOf(newText, "{\\r2}", cRange);
                if (first_2.location == Range.NotFound)
                {
                    continue;
                }

                cRange.location = first_2.location + first_2.length;
                cRange.length = newText.Count() - cRange.location;

                var first_0 = Range.rangeOf(newText, "{\\r0}", cRange);
                if (first_0.location == Range.NotFound)
                {
                    continue;
                }

                // 文字部分
                var t101 = first_1.location + first_1.length;
                // Example: for {\r1}漢字{\r2}かんじ{\r0} each marker is 5 characters, so the base
                // starts at 5 with length 7-5=2, the reading starts at 12 with length 15-12=3, and
                // the replaced range runs from 0 for 15-0+5=20 characters.
                var t102 = first_2.location - t101;
                var t10 = newText.Substring(t101, t102);

                // 読み部分
                var t201 = first_2.location + first_2.length;
                var t202 = first_0.location - t201;
                var t20 = newText.Substring(t201, t202);

                // ruby 文字列
                var t30 = String.Format("<ruby><rb>{0}</rb><rt>{1}</rt></ruby>", t10, t20);

                // 置き換え
                newText = Range.replaceRange(newText, Range.makeRange(first_1.location, first_0.location - first_1.location + first_0.length), t30);

                // 次へ
                cRange.location = first_1.location + t30.Count();
                // Restarting just after the inserted ruby markup keeps its new tags and the
                // already converted text from being searched again.
                cRange.length = newText.Count() - cRange.location;
            }

            // The non-greedy pattern matches each shortest {…} span, so {\i1}a{\i0} yields two
            // separate tags; '.' does not cross a line break, and Multiline has no effect because
            // the pattern has no ^ or $.
            var regex = new Regex("\\{.+?\\}", RegexOptions.Multiline);

            MatchCollection matchs = regex.Matches(newText);

            // blankStartLocation marks the end of the previous tag, so the text between tags
            // becomes its own token; tokens are literal runs and whole tags in source order, and
            // no literal token is ever empty.
            int blankStartLocation = 0;

            var tokens = new List<string>();

            foreach (Match m in matchs)
            {
                // マッチした部分の range
                var mr = Range.makeRange(m.Index, m.Value.Count());

                if ((mr.location - blankStartLocation) > 0)
                {
                    // 通常文字列部分
                    var blankString = newText.Substring(blankStartLocation, mr.location - blankStartLocation);
                    tokens.Add(blankString);
                }

                // 装飾部分
                var formatedString = newText.Substring(mr.location, mr.length);
                tokens.Add(formatedString);

                // 開始位置を更新
                blankStartLocation = mr.location + mr.length;
            }

            // 最後の残り
            if ((newText.Count() - blankStartLocation) > 0)
            {
                // Text after the last tag, or the whole text when there is no tag, becomes the
                // final token.
                var blankString = newText.Substring(blankStartLocation, newText.Count() - blankStartLocation);
                tokens.Add(blankString);
            }

            // 以下変換

            // トークンが複数ある場合のみ　html ⇒ 文字列に戻す
            if (tokens.Count() > 1)
            {
                // With two or more tokens the tags are interpreted: styles holds the output
                // segments in order, and cStyle is the segment that plain text is currently
                // appended to.
                var styles = new List<StringBuilder>();

                StringBuilder cStyle = null;

                foreach (var token in tokens)
                {
                    // 斜体装飾子
                    if (token.StartsWith("{\\i1"))
                    {
                        // 先に以前の項目を閉じる
                        if (cStyle != null)
                        {
                            cStyle = new StringBuilder();
                            styles.Add(cStyle);
                        }

                        // いったん空の項目を作りいれる
                        if (cStyle == null)
                        {
                            cStyle = new StringBuilder();
                            styles.Add(cStyle);
                        }

                        // Both branches above leave cStyle as a new empty segment, so <i> is
                        // always the first text of the segment an italic start opens.
                        cStyle.Append("<i>");
                        continue;
                    }

                    // 斜体解除
                    if (token.StartsWith("{\\i0"))
                    {
                        // An italic end closes the current segment and opens a new empty one for
                        // the following text; with no open segment the tag is simply dropped.
                        if (cStyle != null)
                        {
                            cStyle.Append("</i>");
                            cStyle = new StringBuilder();
                            styles.Add(cStyle);
                        }
                        continue;
                    }

                    // 色
                    if (token.StartsWith("{\\c"))
                    {
                        // <i> の前に入れる
                        if (styles.Any() && styles.Last().ToString().Equals("<i>"))
                        {
                            // When the last segment is exactly <i>, that is italic was just opened
                            // and no text has followed, the color tag is placed before it so the
                            // later font element encloses the <i>. The tag stays a segment of its
                            // own, and cStyle is not changed.
                            styles.Insert(styles.Count() - 1, new StringBuilder(token));
                        }
                        else
                        {
                            // 無条件の挿入
                            styles.Add(new StringBuilder(token));
                        }

                        continue;
                    }

                    // cStyle の初期化
                    if (cStyle == null)
                    {
                        cStyle = new StringBuilder();
                        styles.Add(cStyle);
                    }

                    // Any other token, literal text or an unrecognised tag such as a {\r1} left
                    // from an incomplete ruby group, is appended verbatim to the current segment.
                    cStyle.Append(token);
                }

                // Segments opened by {\i1} that never met {\i0}, for example because another {\i1}
                // or the end of the tokens came first, receive their closing </i> here.
                foreach (var style in styles)
                {
                    if (style.ToString().StartsWith("<i>"))
                    {
                        if (style.ToString().EndsWith("</i>") == false)
                        {
                            style.Append("</i>");
                        }
                    }
                }

                // HTML 化 Font color
                var newHtml = new StringBuilder();

                // currentColor only records whether a font element is open: the first color tag
                // opens one, each later color tag closes it and opens the next, and a single
                // </font> is added at the end.
                string currentColor = null;

                foreach (var style in styles)
                {
                    var code = style.ToString();

                    if (code.StartsWith("{\\c"))
                    {
                        // The six characters from index 7 of the tag are written after # as the
                        // color value.
                        var color = code.Substring(7, 6);

                        if (currentColor != null)
                        {
                            newHtml.Append(String.Format("</font><font color=\"#{0}\">", color));
                        }
                        else
                        {
                            newHtml.Append(String.Format("<font color=\"#{0}\">", color));
                        }
                        currentColor = code;
                        continue;
                    }

                    newHtml.Append(code);
                }

                // 閉じタグをつける
                if (currentColor != null)
                {
                    newHtml.Append("</font>");
                }

                newText = newHtml.ToString();

            }
            else if (tokens.Count() == 0)
            {
                // No tokens is only possible for empty text, which is left unchanged.
                ;
            }
            else
            {
                // A single token is the whole text, either plain text or one tag, and is kept
                // verbatim.
                newText = tokens[0];
            }

            // Placeholders are replaced one after another, each on the result of the previous
            // replacement.
            html = html.Replace("{$fontSize}", fontSize);
            html = html.Replace("{$subtitle}", newText);
            html = html.Replace("{$width}", width);
            html = html.Replace("{$arrangement}", arrangement);
            html = html.Replace("{$alignment}", alignment);

            return html;
        }

        /// <summary>
        /// Returns the caption as plain text: \N becomes a newline, \D is removed, ruby groups keep
        /// only the base text, italic and color tags are discarded, and finally every span from
        /// &lt; followed by a word character or / up to the next &gt; is deleted.
        /// </summary>
        public static string makeHTMLtoText(string data)
        {
            string newText = data;

            ///　改行　＞　\n
            newText = newText.Replace("\\N", "\n");

            ///　分かち書き ＞ 空文字
            newText = newText.Replace("\\D", "");

            // The ruby loop works exactly as in makeHTML, except that each group is replaced by
            // its base text alone.
            Range cRange = Range.makeRange(0, newText.Count());

            ///　振り仮名　
            while (true)
            {
                var first_1 = Range.rangeOf(newText, "{\\r1}", cRange);
                if (first_1.location == Range.NotFound)
                {
                    break;
                }

                cRange.location = first_1.location + first_1.length;
                cRange.length = newText.Count() - cRange.location;

                var first_2 = Range.rangeOf(newText, "{\\r2}", cRange);
                if (first_2.location == Range.NotFound)
                {
                    continue;
                }

                cRange.location = first_2.location + first_2.length;
                cRange.length = newText.Count() - cRange.location;

                var first_0 = Range.rangeOf(newText, "{\\r0}", cRange);
                if (first_0.location == Range.NotFound)
                {
                    continue;
                }

                // 文字部分
                var t101 = first_1.location + first_1.length;
                var t102 = first_2.location - t101;
                var t10 = newText.Substring(t101, t102);

                // 読み部分
                var t201 = first_2.location + first_2.length;
                var t202 = first_0.location - t201;
                var t20 = newText.Substring(t201, t202);

                // 文字部分のみ残す
                var t30 = String.Format("{0}", t10);

                // 置き換え
                newText = Range.replaceRange(newText, Range.makeRange(first_1.location, first_0.location - first_1.location + first_0.length), t30);

                // 次へ
                cRange.location = first_1.location + t30.Count();
                // The replacement is only the base text, so the next search resumes right after
                // it.
                cRange.length = newText.Count() - cRange.location;
            }

            // Because \N has become a real newline here, a brace span running across it is not
            // matched and stays literal text.
            var regex = new Regex("\\{.+?\\}", RegexOptions.Multiline);

            MatchCollection matchs = regex.Matches(newText);

            int blankStartLocation = 0;

            var tokens = new List<string>();

            foreach (Match m in matchs)
            {
                // マッチした部分の range
                var mr = Range.makeRange(m.Index, m.Value.Count());

                if ((mr.location - blankStartLocation) > 0)
                {
                    // 通常文字列部分
                    var blankString = newText.Substring(blankStartLocation, mr.location - blankStartLocation);
                    tokens.Add(blankString);
                }

                // 装飾部分
                var formatedString = newText.Substring(mr.location, mr.length);
                tokens.Add(formatedString);

                // 開始位置を更新
                blankStartLocation = mr.location + mr.length;
            }

            // 最後の残り
            if ((newText.Count() - blankStartLocation) > 0)
            {
                var blankString = newText.Substring(blankStartLocation, newText.Count() - blankStartLocation);
                tokens.Add(blankString);
            }

            // 以下変換

            // トークンが複数ある場合のみ　装飾を取り除く
            if (tokens.Count() > 1)
            {
                // Segments are built as in makeHTML, but italic tags only split segments and add
                // no markup.
                var styles = new List<StringBuilder>();

                StringBuilder cStyle = null;

                foreach (var token in tokens)
                {
                    // 斜体装飾子
                    if (token.StartsWith("{\\i1"))
                    {
                        // 先に以前の項目を閉じる
                        if (cStyle != null)
                        {
                            cStyle = new StringBuilder();
                            styles.Add(cStyle);
                        }

                        // いったん空の項目を作りいれる
                        if (cStyle == null)
                        {
                            cStyle = new StringBuilder();
                            styles.Add(cStyle);
                        }
                        continue;
                    }

                    // 斜体解除
                    if (token.StartsWith("{\\i0"))
                    {
                        if (cStyle != null)
                        {
                            cStyle = new StringBuilder();
                            styles.Add(cStyle);
                        }
                        continue;
                    }

                    // 色
                    if (token.StartsWith("{\\c"))
                    {
                        // <i> の前に入れる
                        if (styles.Any() && styles.Last().ToString().Equals("<i>"))
                        {
                            styles.Insert(styles.Count() - 1, new StringBuilder(token));
                        }
                        else
                        {
                            // 無条件の挿入
                            styles.Add(new StringBuilder(token));
                        }

                        continue;
                    }

                    // cStyle の初期化
                    if (cStyle == null)
                    {
                        cStyle = new StringBuilder();
                        styles.Add(cStyle);
                    }

                    cStyle.Append(token);
                }

                // 色指定を取り除く
                var newHtml = new StringBuilder();

                string currentColor = null;

                // Color tags contribute nothing to the output; the other segments are concatenated
                // in order.
                foreach (var style in styles)
                {
                    var code = style.ToString();

                    if (code.StartsWith("{\\c"))
                    {
                        var color = code.Substring(7, 6);
                        String fontTagString = "";

                        newHtml.Append(fontTagString);
                        currentColor = code;
                        continue;
                    }

                    newHtml.Append(code);
                }

                newText = newHtml.ToString();

            }
            else if (tokens.Count() == 0)
            {
                ;
            }
            else
            {
                newText = tokens[0];
            }

            var pattern = "<[\\w/].*?>"; // タグ全般を判定する正規表現
            // Singleline lets a tag span lines; this also removes <br /> and any markup already
            // present in the input, while unrecognised brace tags remain.
            newText = Regex.Replace(newText, pattern, string.Empty, RegexOptions.Singleline);

            return newText;
        }

        /// <summary>
        /// Mutable start and length pair used for index arithmetic on strings; location is NotFound
        /// (-1) after a failed search.
        /// </summary>
        public class Range
        {
            public const int NotFound = -1;

            public int location;
            public int length;

            public static Range makeRange(int location, int length)
            {
                var range = new Range();
                range.location = location;
                range.length = length;
                return range;
            }

            // range の開始位置以降で target を検索する
            public static Range rangeOf(string source, string target, Range range)
            {
                // Only range.location is used as the search start; range.length is ignored, so the
                // search always runs to the end of source.
                var result = source.IndexOf(target, range.location);

                if (result >= 0)
                {
                    return makeRange(result, target.Count());
                }

                return makeRange(NotFound, 0);
            }

            // range 範囲を targetで置き換え
            public static string replaceRange(string source, Range range, string target)
            {
                // The range.length characters starting at range.location are replaced; the range
                // must lie within source or Substring throws.
                var prefix = source.Substring(0, range.location);
                var suffix = source.Substring(range.location + range.length);

                return prefix + target + suffix;
            }

        }
    }
}
