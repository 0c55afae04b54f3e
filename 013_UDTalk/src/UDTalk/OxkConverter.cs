/*
 * Converts subtitle text with inline brace tags into HTML (makeHTML) or plain text
 * (makeHTMLtoText). Both first rewrite "{\r1}base{\r2}reading{\r0}" runs, then use a regex to
 * split the string into tag and text pieces. The pieces are grouped into StringBuilder segments
 * around "{\i1" and "{\i0" italic tags and "{\c" colour tags, and the segments are joined.
 * makeHTML inserts the result and the layout strings into an HTML template. Range is a
 * location/length pair that uses -1 for not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace UDTalk
{

	class OxkConverter
	{
		private class Range
		{
			public int location;
			public int length;

			public const int NotFound = -1;

			public static Range makeRange(int location, int length)
			{
				Range range = new Range();
				range.location = location;
				range.length = length;
				return range;
			}

			/// <summary>
			/// Only range.location is used: the search runs from there to the end of source, and
			/// range.length is ignored.
			/// </summary>
			public static Range rangeOf(string source, string target, Range range)
			{
				int index = source.IndexOf(target, range.location);
				if (index >= 0)
				{
					return makeRange(index, target.Count());
				}
				else
				{
					return makeRange(Range.NotFound, 0);
				}
			}

			/// <summary>
			/// Replaces the characters from location up to location plus length with target.
			/// </summary>
			public static string replaceRange(string source, Range range, string target)
			{
				string prefix = source.Substring(0, range.location);
				string suffix = source.Substring(range.location + range.length);
				return prefix + target + suffix;
			}
		}

		public static string makeHTML(string data, string arrangement, string alignment, string fontSize, string width, string html = "{$subtitle}" )
		{
			String result = data;
			result = result.Replace(" ", "&nbsp");
			// Escapes are replaced before any tag parsing, so escapes inside ruby runs are
			// converted too.
			result = result.Replace("\\N", "<br />");
			result = result.Replace("\\D", "ー");

			Range range;
			range = Range.makeRange(0, result.Count());
			while (true)
			{
				// Example: "{\r1}AB{\r2}ab{\r0}" becomes "<ruby><rb>AB</rb><rt>ab</rt></ruby>",
				// and the search resumes right after the inserted markup. An {\r1} without a later
				// {\r2} and {\r0} is left in place, and the search moves past it.
				Range r1 = Range.rangeOf(result, "{\\r1}", range);
				if (r1.location == Range.NotFound)
				{
					break;
				}
				range.location = r1.location + r1.length;
				range.length = result.Count() - range.location;

				Range r2 = Range.rangeOf(result, "{\\r2}", range);
				if (r2.location != Range.NotFound)
				{
					range.location = r2.location + r2.length;
					range.length = result.Count() - range.location;

					Range r0 = Range.rangeOf(result, "{\\r0}", range);
					if (r0.location != Range.NotFound)
					{
						int s = r1.location + r1.length;
						String kanji = result.Substring(s, r2.location - s);
						int f = r2.location + r2.length;
						String kana = result.Substring(f, r0.location - f);
						string replace = String.Format("<ruby><rb>{0}</rb><rt>{1}</rt></ruby>", kanji, kana);
						result = Range.replaceRange(result, Range.makeRange(r1.location, r0.location - r1.location + r0.length), replace);

						range.location = r1.location + replace.Count();
						range.length = result.Count() - range.location;
					}
				}
			}
			// The non-greedy match makes each "{...}" tag its own piece, with the text between
			// tags as separate pieces in order. For example, "x{\i1}y" gives "x", "{\i1}", "y".
			// Ruby markup has no braces, so it passes through as text.
			Regex regex = new Regex(@"\{.+?\}", RegexOptions.Multiline);
			MatchCollection results = regex.Matches(result);
			List<String> ss = new List<string>();
			int lastLocation = 0;
			foreach (Match match in results)
			{
				Range ra = Range.makeRange(match.Index, match.Value.Count());
				if ( ra.location - lastLocation > 0)
				{
					String prefix = result.Substring(lastLocation, ra.location - lastLocation);
					ss.Add(prefix);
				}
				String replace = result.Substring(ra.location, ra.length);
				ss.Add(replace);
				lastLocation = ra.location + ra.length;
			}
			if (result.Count() - lastLocation > 0)
			{
				String prefix = result.Substring(lastLocation, result.Count() - lastLocation);
				ss.Add(prefix);
			}
			// Segments are built only when there are two or more pieces. A single piece (plain
			// text or one lone tag) is used verbatim, and an empty string stays empty.
			if (ss.Count() > 1)
			{
				List<StringBuilder> sss = new List<StringBuilder>();
				StringBuilder sb = null;
				foreach (String m in ss)
				{
					// Taken together, the two ifs always open a new segment, whatever sb held
					// before, and that segment starts with "<i>".
					if (m.StartsWith("{\\i1"))
					{
						if (sb != null)
						{
							sb = new StringBuilder();
							sss.Add(sb);
						}
						if (sb == null)
						{
							sb = new StringBuilder();
							sss.Add(sb);
						}
						sb.Append("<i>");
					}
					else if (m.StartsWith("{\\i0"))
					{
						// Closes the current segment with </i> and starts a new one for the text
						// that follows. Before any segment exists, the tag is dropped.
						if (sb != null)
						{
							sb.Append("</i>");
							sb = new StringBuilder();
							sss.Add(sb);
						}
					}
					else if (m.StartsWith("{\\c"))
					{
						// A colour tag becomes its own segment. If the last segment is a freshly
						// opened bare "<i>", the colour goes in front of it so the font element
						// wraps the italic one. sb still points at the italic segment, so the
						// following text continues there.
						if (sss.Count() > 0 && sss.Last().ToString().Equals("<i>") == true)
						{
							sss.Insert(sss.Count() - 1, new StringBuilder(m));
						}
						else
						{
							sss.Add(new StringBuilder(m));
						}
					}
					else
					{
						// Any piece that is not an italic or colour tag is appended as text,
						// including unrecognised tags such as an unmatched {\r1}.
						if (sb == null)
						{
							sb = new StringBuilder();
							sss.Add(sb);
						}                        
						sb.Append(m);
					}
				}
				// An italic segment never closed by {\i0}, such as one cut off by another {\i1} or
				// the end of input, gets </i> appended here.
				foreach (StringBuilder s in sss)
				{
					if (s.ToString().StartsWith("<i>") == true)
					{
						if (s.ToString().EndsWith("</i>") == false)
						{
							s.Append("</i>");
						}
					}
				}

				StringBuilder out1 = new StringBuilder();
				String colorString = null;
				foreach (StringBuilder s in sss)
				{
					string str = s.ToString();
					if (str.StartsWith("{\\c"))
					{
						// Characters 7 through 12 of the tag are taken as the six-digit colour
						// value. A "{\c" tag shorter than 13 characters throws here.
						string colorFormat = str.Substring(7, 6);
						string color;
						// A colour after an earlier one first closes the previous font element, so
						// font elements never nest.
						if (colorString != null)
						{
							color = string.Format("</font><font color=\"#{0}\">", colorFormat);
						}
						else
						{ 
							color = string.Format("<font color=\"#{0}\">", colorFormat);
						}
						out1.Append(color);
						colorString = str;
					}
					else
					{
						out1.Append(str);
					}
				}
				// fontが閉じられていない場合はここで閉じる。
				if (colorString != null)
				{
					out1.Append("</font>");
				}
				result = out1.ToString();
			}
			else if (ss.Count() == 0)
			{
			}
			else
			{
				result = ss[0];
			}

			// {$subtitle} is filled before {$width}, {$arrangement} and {$alignment}, so those
			// placeholders are also replaced if they appear inside the subtitle text.
			html = html.Replace("{$fontSize}", fontSize);
			html = html.Replace("{$subtitle}", result);
			html = html.Replace("{$width}", width);
			html = html.Replace("{$arrangement}", arrangement);
			html = html.Replace("{$alignment}", alignment);

			return html;
		}

		/// <summary>
		/// Follows the same steps as makeHTML but produces text. "\N" becomes a newline and "\D" is
		/// removed. Ruby runs keep only the base text, italic and colour tags emit nothing, and
		/// spaces are left unchanged.
		/// </summary>
		public static String makeHTMLtoText(String data )
		{
			String result = data;
			result = result.Replace("\\N", "\n");
			result = result.Replace("\\D", "");

			Range range;
			range = Range.makeRange(0, result.Count());
			while (true)
			{
				Range r1 = Range.rangeOf(result, "{\\r1}", range);
				if (r1.location == Range.NotFound)
				{
					break;
				}
				range.location = r1.location + r1.length;
				range.length = result.Count() - range.location;

				Range r2 = Range.rangeOf(result, "{\\r2}", range);
				if (r2.location != Range.NotFound)
				{
					range.location = r2.location + r2.length;
					range.length = result.Count() - range.location;

					Range r0 = Range.rangeOf(result, "{\\r0}", range);
					if (r0.location != Range.NotFound)
					{
						int s = r1.location + r1.length;
						String kanji = result.Substring(s, r2.location - s);
						int f = r2.location + r2.length;
						String kana = result.Substring(f, r0.location - f);
						// Example: "{\r1}AB{\r2}ab{\r0}" becomes "AB", and the reading is
						// discarded.
						string replace = string.Format("{0}", kanji);
						result = Range.replaceRange(result, Range.makeRange(r1.location, r0.location - r1.location + r0.length), replace);

						range.location = r1.location + replace.Count();
						range.length = result.Count() - range.location;
					}
				}
			}
			Regex regex = new Regex(@"\{.+?\}", RegexOptions.Multiline);
			MatchCollection results = regex.Matches(result);
			List<String> ss = new List<string>();
			int lastLocation = 0;
			foreach (Match match in results)
			{
				Range ra = Range.makeRange(match.Index, match.Value.Count());
				if (ra.location - lastLocation > 0)
				{
					String prefix = result.Substring(lastLocation, ra.location - lastLocation);
					ss.Add(prefix);
				}
				String replace = result.Substring(ra.location, ra.length);
				ss.Add(replace);
				lastLocation = ra.location + ra.length;
			}
			if (result.Count() - lastLocation > 0)
			{
				String prefix = result.Substring(lastLocation, result.Count() - lastLocation);
				ss.Add(prefix);
			}
			if (ss.Count() > 1)
			{
				List<StringBuilder> sss = new List<StringBuilder>();
				StringBuilder sb = null;
				foreach (String m in ss)
				{
					if (m.StartsWith("{\\i1"))
					{
						if (sb != null)
						{
							sb = new StringBuilder();
							sss.Add(sb);
						}
						if (sb == null)
						{
							sb = new StringBuilder();
							sss.Add(sb);
						}
					}
					else if (m.StartsWith("{\\i0"))
					{
						if (sb != null)
						{
							sb = new StringBuilder();
							sss.Add(sb);
						}
					}
					else if (m.StartsWith("{\\c"))
					{
						if (sss.Count() > 0 && sss.Last().ToString().Equals("<i>") == true)
						{
							sss.Insert(sss.Count() - 1, new StringBuilder(m));
						}
						else
						{
							sss.Add(new StringBuilder(m));
						}
					}
					else
					{
						if (sb == null)
						{
							sb = new StringBuilder();
							sss.Add(sb);
						}
						sb.Append(m);
					}
				}

				StringBuilder out1 = new StringBuilder();
				String colorString = null;
				foreach (StringBuilder s in sss)
				{
					string str = s.ToString();
					if (str.StartsWith("{\\c"))
					{
						// Colour tags add nothing to the text. As in makeHTML, a "{\c" tag shorter
						// than 13 characters throws at the Substring.
						string colorFormat = str.Substring(7, 6);
						string color = "";
						out1.Append(color);
						colorString = str;
					}
					else
					{
						out1.Append(str);
					}
				}
				result = out1.ToString();
			}
			else if (ss.Count() == 0)
			{
			}
			else
			{
				result = ss[0];
			}
			return result;
		}

	}
}
