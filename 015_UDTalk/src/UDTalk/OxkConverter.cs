/*
 * Converts one subtitle line written with brace tags into an HTML fragment and places it in a
 * template. First, spaces, line breaks and a long-vowel mark are rewritten, and ruby markup
 * {\r1}base{\r2}reading{\r0} becomes <ruby> elements. The text is then cut at the remaining brace
 * tags. Italic tags {\i1}/{\i0} become <i> spans and colour tags {\c...} become <font color>
 * elements. The nested Range class supplies the index arithmetic for the ruby search.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace UDTalk
{
	class OxkConverter
	{
		public static String makeHTML( String data, String arrangement, String alignment, String fontSize, String width, String html = "{$subtitle}" )
		{
			String target = data;
			// Spaces become the literal "&nbsp" before any tag parsing, so spaces inside brace
			// tags are rewritten too.
			target = target.Replace(" ", "&nbsp");
			target = target.Replace(@"\N", "<br />");
			target = target.Replace(@"\D", "ー");
			
			Range searchRange = Range.makeRange( 0, target.Count() );
			// Each pass searches for {\r1} from searchRange.location onward, and the start always
			// moves past what was just found, so the loop ends. Example: "{\r1}漢{\r2}かん{\r0}"
			// becomes "<ruby><rb>漢</rb><rt>かん</rt></ruby>", and scanning resumes after the
			// inserted tag.
			while (true)
			{
				Range baseTextBeginRange = Range.rangeOf( target, @"{\r1}", searchRange );
				if ( baseTextBeginRange.location == Range.NotFound )
				{
					//見つからなかったら終了
					break;
				}

				searchRange.location = baseTextBeginRange.location + baseTextBeginRange.length;
				searchRange.length = target.Count() - searchRange.location;
				Range rubyTextBeginRange = Range.rangeOf( target, @"{\r2}", searchRange );
				// If {\r2} or {\r0} is missing, the markers stay as text and the search continues
				// past them.
				if ( rubyTextBeginRange.location != Range.NotFound )
				{
					searchRange.location = rubyTextBeginRange.location + rubyTextBeginRange.length;
					searchRange.length = target.Count() - searchRange.location;
					Range rubyTextEndRange = Range.rangeOf( target, @"{\r0}", searchRange );

					if ( rubyTextEndRange.location != Range.NotFound )
					{
						int baseTextLocation = baseTextBeginRange.location + baseTextBeginRange.length;
						String baseText = target.Substring( baseTextLocation, rubyTextBeginRange.location - baseTextLocation );
						int rubyTextLocation = rubyTextBeginRange.location + rubyTextBeginRange.length;
						String rubyText = target.Substring( rubyTextLocation, rubyTextEndRange.location - rubyTextLocation );

						String makedRubyTag = String.Format("<ruby><rb>{0}</rb><rt>{1}</rt></ruby>", baseText, rubyText);
						target = Range.replaceRange( target, Range.makeRange(baseTextBeginRange.location, rubyTextEndRange.location-baseTextBeginRange.location+rubyTextEndRange.length), makedRubyTag );

						searchRange.location = baseTextBeginRange.location + (int)makedRubyTag.Count();
						searchRange.length = target.Count() - searchRange.location;
					}
				}
			}

			// The lazy match takes the shortest {...} run, and . does not cross a newline;
			// Multiline only changes ^ and $.
			Regex oxkRegex = new Regex(@"\{.+?\}", RegexOptions.Multiline);
			MatchCollection mc = oxkRegex.Matches(target);

			List<String> separatedList = new List<string>();
			int beginSearchLocation = 0;
			foreach (Match m in mc)
			{
				Range matchRange = Range.makeRange( m.Index, m.Value.Count() );
				if(matchRange.location - beginSearchLocation > 0) {
					String prefix = target.Substring( beginSearchLocation, matchRange.location - beginSearchLocation );
					separatedList.Add( prefix );
				}
				String oxkTag = target.Substring(matchRange.location, matchRange.length);
				separatedList.Add( oxkTag );
				beginSearchLocation = matchRange.location + matchRange.length;
			}
			if( target.Count() - beginSearchLocation > 0) {
				String postfix = target.Substring(beginSearchLocation, target.Count() - beginSearchLocation);
				separatedList.Add( postfix );
			}
			
			if(separatedList.Count() > 1)
			{
				List<StringBuilder> combinatedPairList = new List<StringBuilder>();
				StringBuilder beforeStringBuilder = null;
				foreach (String separatedStr in separatedList)
				{
					// Every {\i1 opens a fresh segment that starts with <i>, whatever was open
					// before.
					if(separatedStr.StartsWith( @"{\i1" ) == true)
					{
						if(beforeStringBuilder != null) {
							beforeStringBuilder = new StringBuilder();
							combinatedPairList.Add( beforeStringBuilder );
						}
						if(beforeStringBuilder == null) {
							beforeStringBuilder = new StringBuilder();
							combinatedPairList.Add( beforeStringBuilder );
						}
						beforeStringBuilder.Append("<i>");
					}
					else if(separatedStr.StartsWith( @"{\i0" ) == true)
					{
						// A {\i0 with no open segment is dropped.
						if(beforeStringBuilder != null) {
							beforeStringBuilder.Append("</i>");
							beforeStringBuilder = new StringBuilder();
							combinatedPairList.Add( beforeStringBuilder );
						}
					}
					else if(separatedStr.StartsWith( @"{\c" ))
					{
						// Colour tags get their own entry. If italic was just opened with no text
						// yet, the colour is inserted before it, so the <font> wraps the <i>.
						if(combinatedPairList.Count() > 0 && combinatedPairList.Last().ToString().Equals("<i>"))
						{
							combinatedPairList.Insert( combinatedPairList.Count() - 1, new StringBuilder(separatedStr) );
						}
						else
						{
							combinatedPairList.Add( new StringBuilder(separatedStr) );
						}
					}
					else
					{
						// Plain text and any unrecognised brace tag are appended as they are to
						// the current segment.
						if(beforeStringBuilder == null) {
							beforeStringBuilder = new StringBuilder();
							combinatedPairList.Add( beforeStringBuilder );
						}
						beforeStringBuilder.Append( separatedStr );
					}
				}
				// Closes italic segments left open by a missing {\i0}.
				foreach (StringBuilder combinatedPair in combinatedPairList)
				{
					if(combinatedPair.ToString().StartsWith("<i>") == true && combinatedPair.ToString().EndsWith("</i>") == false) {
						combinatedPair.Append("</i>");
					}
				}
			
				//font-colorにする。
				StringBuilder resultStringBuilder = new StringBuilder();
				String afterString = null;
				foreach (StringBuilder combinatedPair in combinatedPairList)
				{
					String value = combinatedPair.ToString();
					if(value.StartsWith( @"{\c" ))
					{
						// The colour is the six characters starting at index 7 of the tag, so a
						// tag shorter than 13 characters makes Substring throw.
						String colorString = value.Substring(7, 6);
						String makedFontColorTag;
						// afterString only marks that a <font> is already open, so each later
						// colour closes it first, and the single </font> after the loop closes the
						// last one.
						if(afterString != null) {
							makedFontColorTag = String.Format("</font><font color=\"#{0}\">", colorString);
						} else {
							makedFontColorTag = String.Format("<font color=\"#{0}\">", colorString);
						}
						resultStringBuilder.Append( makedFontColorTag );
						afterString = value;
					}
					else
					{
						resultStringBuilder.Append( value );
					}
				}
				if(afterString != null) resultStringBuilder.Append( "</font>" );
				data = resultStringBuilder.ToString();
			}
			else
			{
				// A single piece is either the whole text or one tag, and it passes through
				// unchanged; no pieces means the text was empty.
				if(separatedList.Count() == 0) {
					data = target;
				} else {
					data = separatedList[ 0 ];
				}
			}

			// Placeholders are replaced in this order, so placeholder text inside the subtitle is
			// also replaced by the later width, arrangement and alignment calls.
			html = html.Replace( "{$fontSize}", fontSize );
			html = html.Replace( "{$subtitle}", data );
			html = html.Replace( "{$width}", width );
			html = html.Replace( "{$arrangement}", arrangement );
			html = html.Replace( "{$alignment}", alignment );
			return html;
		}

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
			/// Searches from range.location to the end of source and ignores range.length. On a
			/// miss it returns location NotFound with length 0.
			/// </summary>
			public static Range rangeOf(String source, String target, Range range)
			{
				int targetLocation = source.IndexOf(target, range.location);
				if(targetLocation >= 0) return makeRange( targetLocation, target.Count() );
				return makeRange(-1, 0);
			}
			/// <summary>
			/// Replaces the range's characters with target; the range must lie within source or
			/// Substring throws.
			/// </summary>
			public static String replaceRange(String source, Range range, String target)
			{
				String first = source.Substring(0, range.location);
				String second = source.Substring(range.location + range.length);
				
				String result = first + target + second;
				return result;
			}
		}
	}
}
