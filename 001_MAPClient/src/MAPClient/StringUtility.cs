using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text;

namespace MAPClient
{
	/// <summary>
	///  A list of static utility functions that receive and return a string.
	///  These include functions for things like splitting a string on a the 
	///  occurence of a certain substring, or encoding a string according to 
	///  some encoding scheme.
	/// </summary>
	public class StringUtility {


        public static string replaceAll(string aInput, string aOldPattern,
            string aNewPattern)
        {
		    StringBuilder result = new StringBuilder();
            
            int pos = 0;
            int idx = 0;
		    // Matches do not overlap, because scanning resumes after each replaced occurrence.
		    // "aaa" with "aa" replaced by "b" gives "ba".
		    while ((idx = aInput.IndexOf(aOldPattern, pos)) >= 0)
		    {
			    result.Append(aInput.Substring(pos, idx - pos));
                result.Append(aNewPattern);
			    pos = idx + aOldPattern.Length;
		    }
		    result.Append(aInput.Substring(pos));
		    return result.ToString();
        }


        //***********************************************************************

         private static translate[] specialchars =
     {

         new translate(' ', "%20"),
         new translate('$', "%24"),
         new translate('&', "%26"),
         new translate('+', "%2B"),
         new translate(',', "%2C"),
         new translate('/', "%2F"),
         new translate(':', "%3A"),
         new translate(';', "%3B"),
         new translate('=', "%3D"),
         new translate('?', "%3F"),
         new translate('@', "%40"),
         new translate(' ', "%20"),
         new translate('"', "%22"),
         new translate('<', "%3C"),
         new translate('>', "%3E"),
         new translate('#', "%23"),
         new translate('%', "%25"),
         new translate('{', "%7B"),
         new translate('}', "%7D"),
         new translate('|', "%7C"),
         new translate('\\', "%5C"),
         new translate('^', "%5E"),
         new translate('~', "%7E"),
         new translate('[', "%5B"),
         new translate(']', "%5D"),
         new translate('`', "%60")
     };

        /**
         * replace special chars with encoded push (for http post local string)
         * <a href="http://www.w3schools.com/tags/ref_urlencode.asp">http://www.w3schools.com/tags/ref_urlencode.asp</a>
         * @param str
         * @return
         */
        public static string replaceForHTTPPost(string str)
        {
            // A null input gives an empty string rather than an exception.
            if (str == null)
                return "";
            StringBuilder strBuff = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                char a = (str.ToCharArray())[i];
                int ia = (int)a;
                // Control characters and everything outside printable ASCII become '%' plus the
                // hex of the UTF-16 code unit, padded to two digits. Tab (9) gives "%09" and 'é'
                // (233) gives "%E9". A unit above 255 gives more digits, e.g. 0x20AC gives
                // "%20AC".
                if (ia < 32 || ia >= 127) // ascii based
                {
                    strBuff.Append("%");
                    String hex = ia.ToString("x");
                    if (hex.Length == 1)
                        hex = "0" + hex;
                    strBuff.Append(hex.ToUpper());
                    continue;
                }

                // A character added here also needs an entry in specialchars for
                // unReplaceForHTTPPost and replaceXMLChars to turn it back.
                if (a == '$') strBuff.Append("%24");
                else if (a == '&') strBuff.Append("%26");
                else if (a == '+') strBuff.Append("%2B");
                else if (a == ',') strBuff.Append("%2C");
                else if (a == '/') strBuff.Append("%2F");
                else if (a == ':') strBuff.Append("%3A");
                else if (a == ';') strBuff.Append("%3B");
                else if (a == '=') strBuff.Append("%3D");
                else if (a == '?') strBuff.Append("%3F");
                else if (a == '@') strBuff.Append("%40");
                else if (a == ' ') strBuff.Append("%20");
                else if (a == '"') strBuff.Append("%22");
                else if (a == '<') strBuff.Append("%3C");
                else if (a == '>') strBuff.Append("%3E");
                else if (a == '#') strBuff.Append("%23");
                else if (a == '%') strBuff.Append("%25");
                else if (a == '{') strBuff.Append("%7B");
                else if (a == '}') strBuff.Append("%7D");
                else if (a == '|') strBuff.Append("%7C");
                else if (a == '\\') strBuff.Append("%5C");
                else if (a == '^') strBuff.Append("%5E");
                else if (a == '~') strBuff.Append("%7E");
                else if (a == '[') strBuff.Append("%5B");
                else if (a == ']') strBuff.Append("%5D");
                else if (a == '`') strBuff.Append("%60");
                else strBuff.Append(a);
            }
            return strBuff.ToString();
        }

        public static string unReplaceForHTTPPost(String _string)
        {
            StringBuilder rs = new StringBuilder();
            char[] cs = _string.ToCharArray();
            for (int x = 0; x < cs.Length; x++)
            {
                char c = cs[x];
                // Only sequences whose first hex digit is 0-9 and which appear in specialchars are
                // decoded. Anything else, such as "%09", is copied through unchanged. Lower-case
                // hex matches because of ToUpper.
                if (c == '%'
                        && x + 2 < cs.Length
                        && char.IsDigit(cs[x + 1])
                        && "0123456789ABCDEF".IndexOf(char.ToUpper(cs[x + 2])) != -1)
                {
                    bool found = false;
                    String currString = _string.Substring(x, 3).ToUpper();
                    for (int y = 0; y < specialchars.Length; y++)
                    {
                        translate tt = specialchars[y];
                        if (tt.y == currString)
                        {
                            rs.Append(tt.x);
                            found = true;
                            // Skip the two hex digits. The loop's x++ then moves past the third
                            // character.
                            x = x + 2;  
                            break;
                        }

                    }
                    if (found) continue;
                }
                rs.Append(c);
                continue;
            }
            return rs.ToString();
        }

        /**
         * replace single special chars with encoded chars(for XML Writing/Reading)
         *
         * <a href="http://www.w3schools.com/tags/ref_urlencode.asp">http://www.w3schools.com/tags/ref_urlencode.asp</a>
         * <p>
         * ampersand (&) - &amp;
         * less than (<) - &lt;
         * <p>
         * greater than (>) - &gt;
         * double quotation (") - &quot;
         * <p>
         * single quotation (') - &apos;
         * @param str
         * @return
         */
        public static string replaceXMLTags(string str)
        {
            // str must not be null, because ToCharArray is called on it. replaceForHTTPPost
            // instead maps null to "".
            StringBuilder strBuff = new StringBuilder();

            char[] charArray = str.ToCharArray();
            for (int i = 0; i < str.Length; i++)
            {
                char a = charArray[i];
                // All characters are escaped in a single pass, so existing entities are escaped
                // again: "&lt;" becomes "&amp;lt;".
                if (a == '&')
                {
                    strBuff.Append("&amp;");
                }
                else if (a == '<')
                {
                    strBuff.Append("&lt;");
                }
                else if (a == '>')
                {
                    strBuff.Append("&gt;");
                }
                else if (a == '"')
                {
                    strBuff.Append("&quot;");
                }
                else if (a == '\'')
                {
                    strBuff.Append("&apos;");
                }
                else
                {
                    strBuff.Append(a);
                }
            }

            return strBuff.ToString();
        }
        

        /**
         * Replace percent-encoded sequences with the characters they stand for
         *
         * @param str
         * @return
         */
        public static string replaceXMLChars(string str)
        {
            // Entries are applied in table order, and the result depends on it. "%2520" ends as
            // "%20" because "%20" is handled before "%25", while "%257B" ends as "{" because "%7B"
            // comes after. Replace is case-sensitive, so "%2f" is left as is.
            for (int i = 0; i < specialchars.Length; i++)
            {
                str = (str.Replace(specialchars[i].y, specialchars[i].getXString()));
            }
            return str;
        }

        /// <summary>
        /// Empty parts are kept and the result always has at least one element. "a,,b" split on ","
        /// gives "a", "", "b", and "a," gives "a", "".
        /// </summary>
        public static String[] split(String str, String c)
        {
            List<String> replaceList = new List<String>();
            int index = 0;
            int indexof = str.IndexOf(c, index);
            while (indexof != -1)
            {
                replaceList.Add(str.Substring(index, indexof - (index)));
                index = indexof + c.Length;
                indexof = str.IndexOf(c, index);
            }
            replaceList.Add(str.Substring(index));
            return replaceList.ToArray();
        }



        // word wrap utility functions for textboxes

		/// <summary>
		/// Wrap text in terms of its displayed width on a control
		/// </summary>
		/// <param name="originalText">Original text output to Text Box</param>
		/// <param name="pixelWidth">Pixel width of control</param>
		/// <param name="control">Control that corresponds to container of output text. Font and font size are extracted from this</param>
		/// <returns>number of text lines after word wrapping.</returns>
		public static int Wrap( string originalText, int pixelWidth , Control control )
		{
			List<string> textLines = null;
			return WrapperByPixelWidth( originalText, pixelWidth, ref textLines, control );
		}

		/// <summary>
		/// Wrap text in terms of a fixed number of characters.
		/// </summary>
		/// <param name="originalText">Original text output to Text Box</param>
		/// <param name="characterWidth">Maximum allowed width in number of characters</param>
		/// <returns>number of text lines after word wrapping.</returns>
		public static int Wrap( string originalText, int characterWidth )
		{
			List<string> textLines = null;
			return WrapperByCharacters( originalText, characterWidth, ref textLines );
		}

		/// <summary>
		/// From the original text string, parse out the text by paragraphs. 
		/// Standardize this with respect to paragraph delimiters \r\n, \r, \n. 
		/// </summary>
		/// <param name="originalText">Original text string that will be parsed by paragraphs</param>
		/// <returns>String array of paragraphs</returns>
		static private string[] getParagraphs( string originalText )
		{
			// "\r\n" is replaced before "\r" so a Windows line end counts as one break, not two.
			// Tabs become spaces because BreakLines splits only on ' '. An empty input yields one
			// empty paragraph, so the count is at least 1.
			originalText = originalText.Replace( "\r\n", "\n" );
			originalText = originalText.Replace( "\r", "\n" );
			originalText = originalText.Replace( "\t", " " );
			return originalText.Split( '\n' );
		}

		/// <summary>
		/// Wrap text by pixelwidth on a control.
		/// </summary>
		/// <param name="originalText">Orignial text.</param>
		/// <param name="maxWidth">Maximum width of line.  The width may end up being less.</param>
		/// <param name="textLines_ref">List of text lines.</param>
		/// <param name="control">Control that the text will be displayed in.  Must be correct so that we can create
		/// a graphics. object for calling MeasureString and extracting font info.</param>
		/// <returns>The number of text lines.</returns>
		static private int WrapperByPixelWidth( string originalText, int maxWidth, ref List<string> textLines_ref, Control control )
		{

			string[] paragraphs = getParagraphs( originalText );

			List<string> textLines = new List<string>();
			Graphics g = control.CreateGraphics();

			for ( int i = 0; i < paragraphs.Length; i++ )
			{
				// A paragraph that fits is kept whole. An empty one still counts as one line.
				if ( ( g.MeasureString( paragraphs[i], control.Font ) ).Width <= maxWidth )
				{
					textLines.Add( paragraphs[i] );
				}
				else
				{
					string[] lines = BreakLines( paragraphs[i], maxWidth, control, g );

					for ( int j = 0; j < lines.Length; j++ )
						textLines.Add( lines[j] );
				}
			}
			g.Dispose();
			// The list is handed back only when the caller passes a non-null one. Both Wrap
			// overloads pass null and use only the count.
			if ( textLines_ref != null )
				textLines_ref = textLines;

			return textLines.Count;
		}

		/// <summary>
		/// Wrap text by number of characters.
		/// </summary>
		/// <param name="originalText">Original text.</param>
		/// <param name="maxWidth">Maximum line width.  Result text may have lesser number of characters.</param>
		/// <param name="textLines_ref">List of text lines.</param>
		/// <returns>The number of text lines.</returns>
		static private int WrapperByCharacters( string originalText, int maxWidth, ref List<string> textLines_ref )
		{

			string[] paragraphs = getParagraphs( originalText );

			List<string> textLines = new List<string>();

			for ( int i = 0; i < paragraphs.Length; i++ )
			{

				if ( paragraphs[i].Length <= maxWidth )
				{
					textLines.Add( paragraphs[i] );
				}
				else
				{
					string[] lines = BreakLines( paragraphs[i], maxWidth );

					for ( int j = 0; j < lines.Length; j++ )
						textLines.Add( lines[j] );
				}
			}
			if ( textLines_ref != null )
				textLines_ref = textLines;

			return textLines.Count;
		}

		/// <summary>
		/// Place word breaks by measuring the linear pixel width of the continguous 
		/// sequence of characters delimited by spaces (' ', '\t')
		/// </summary>
		/// <param name="originalText">Original string that needs to be broken up into lines determined by character run-lengths</param>
		/// <param name="maxWidth">Maximum Pixel Width per line.</param>
		/// <param name="control">Control whose font is used for measuring.</param>
		/// <param name="g">Graphics object used for measuring.</param>
		/// <returns>An array of strings, each corresponding to a single text line breakdown.</returns>
		static private string[] BreakLines( string originalText, int maxWidth, Control control, Graphics g )
		{

			string[] words = originalText.Split( ' ' );
			int i = 0;
			string previousValidLineText = "", lineText = "";
			List<string> textLines = new List<string>();

			while ( i < words.Length )
			{
				// Consecutive spaces give empty words, which are skipped, so runs of spaces
				// collapse to one. A trailing empty word flushes the pending line.
				if ( words[i] == "" )
				{
					i++;
					//if its the last word don't lose the empty string.
					if ( i == words.Length )
						textLines.Add( lineText );

					continue;
				}

				previousValidLineText = lineText;

				if ( lineText == "" )
				{
					lineText = words[i];
				}
				else
				{
					lineText = lineText + ' ' + words[i];
				}

				SizeF actualSize = g.MeasureString( lineText, control.Font );
				if ( actualSize.Width <= maxWidth )
				{
					i++;
					//if its the last word add it and move on.
					if ( i == words.Length )
						textLines.Add( lineText );
				}
				else if ( previousValidLineText == "" )
				{
					// Reached only when a single word alone is wider than maxWidth. Its pieces go
					// straight into textLines and lineText is cleared, so the next word always
					// starts a new line.
					if ( ( g.MeasureString( lineText, control.Font ) ).Width > maxWidth )
						recursiveBreakWord( lineText, textLines, control, g, maxWidth );

					i++;
					lineText = "";
				}
				else
				{
					// i is not advanced, so the word that did not fit is tried again at the start
					// of a fresh line.
					textLines.Add( previousValidLineText );
					lineText = "";
				}
			}
			string[] lines = new string[textLines.Count];
			textLines.CopyTo( lines, 0 );
			return lines;
		}

		/// <summary>
		/// Recursive method for splitting a word correctly.  This forces words that are too long to be split by pixel width,
		/// one character at a time.
		/// </summary>
		/// <param name="word"></param>
		static private void recursiveBreakWord( string word, List<string> textLines, Control control, Graphics g, int maxWidth )
		{
			// The characters are reversed because recursiveBreakWord_priv rebuilds the word from
			// its innermost call outward, so the original first character is measured first and
			// lines fill from the front. With room for two characters, "abcde" gives "ab" and "cd"
			// from the recursion, then "e" is added here.
			char[] chars_reversed = word.ToCharArray();
			System.Array.Reverse( chars_reversed );
			char[] chars = new StringBuilder( new string( chars_reversed ) ).ToString().ToCharArray();

			StringBuilder firstPart = recursiveBreakWord_priv( new StringBuilder( new string( chars ) ), textLines, control, g, maxWidth );
			if ( firstPart.Length > 0 )
			{
				textLines.Add( firstPart.ToString() );
			}
		}

		/// <summary>
		/// Recursion depth equals the word length. Each level appends its character to the piece
		/// returned from deeper levels. When that would exceed maxWidth, the piece is closed as a
		/// line and a new piece starts with this character.
		/// </summary>
		static private StringBuilder recursiveBreakWord_priv( StringBuilder word, List<string> textLine, Control control, Graphics g, int maxWidth )
		{
			if ( word.Length > 0 )
			{
				char firstChar = word[0];
				word.Remove( 0, 1 );
				StringBuilder innerPiece = recursiveBreakWord_priv( word, textLine, control, g, maxWidth );
				if ( g.MeasureString( innerPiece.ToString() + ( firstChar ), control.Font ).Width > maxWidth )
				{
					textLine.Add( innerPiece.ToString() );
					return new StringBuilder( firstChar.ToString() );
				}
				else
				{
					innerPiece.Append( firstChar );
					return innerPiece;
				}
			}
			else
				return new StringBuilder();
		}

		/// <summary>
		/// Place word breaks by counting the number of characters of the continguous sequence and breaking up lines at 
		/// specific character counts.
		/// </summary>
		/// <param name="originalText"></param>
		/// <param name="maxWidth"></param>
		/// <returns></returns>
		static private string[] BreakLines( string originalText, int maxWidth )
		{
			string[] words = originalText.Split( ' ' );
			int i = 0;
			string previousValidLineText = "", lineText = "";
			List<string> textLines = new List<string>();

			while ( i < words.Length )
			{
				// Empty words from repeated spaces are skipped as in the pixel version, and a
				// trailing one flushes the pending line.
				if ( words[i] == "" )
				{
					i++;
					//if its the last word don't lose the empty string.
					if ( i == words.Length )
						textLines.Add( lineText );

					continue;
				}

				previousValidLineText = lineText;

				if ( lineText == "" )
				{
					lineText = words[i];
				}
				else
				{
					lineText = lineText + ' ' + words[i];
				}

				if ( lineText.Length <= maxWidth )
				{
					i++;
					//if its the last word add it and move on.
					if ( i == words.Length )
						textLines.Add( lineText );
				}
				else if ( previousValidLineText == "" )
				{
					// Unlike the pixel version, the remainder stays in lineText and the next word
					// may join it. With maxWidth 5, "abcdefg hi" gives "abcde" and "fg hi".
					while ( lineText.Length > maxWidth )
					{
						textLines.Add( lineText.Substring( 0, maxWidth ) );
						lineText = lineText.Substring( maxWidth, lineText.Length - maxWidth );
					}

					i++;
					//if its the last word don't lose the remainder.
					if ( i == words.Length )
						textLines.Add( lineText );
				}
				else
				{
					// i is not advanced, so the word is retried on a new line.
					textLines.Add( previousValidLineText );
					lineText = "";
				}
			}
			string[] lines = new string[textLines.Count];
			textLines.CopyTo( lines, 0 );
			return lines;
		}



        /**
          * parse a url-string and extract params and their values to a hashmap
          * @param query
          * @return
          */
        public static Dictionary<String, String> parseUrlParams(string query)
        {
            try
            {
                // Empty parts are skipped and a part without '=' gets an empty value. A null query
                // throws, and the catch then logs and returns null. Text after a second '='
                // is dropped, a repeated name keeps its last value, and values are not
                // percent-decoded.
                String[] params1 = query.Split(new char[] { '&' });
                Dictionary<String, String> tmp = new Dictionary<string, string>();
                for (int i = 0; i < params1.Length; i++)
                {
                    String param = params1[i];
                    if (param.Length == 0) continue;
                    String[] pair = param.Split(new char[] { '=' });
                    String paramName = pair[0];
                    String paramValue = pair.Length > 1 ? pair[1] : "";
                    tmp[paramName] = paramValue;
                }
                return tmp;
            }
            catch (Exception)
            {
                Logger.error(("Error in url parser " + query));
                return null;
            }

        }


	}



    /// <summary>
    /// Pairs a character (x) with its percent-encoded form (y). Used as the lookup entries in
    /// specialchars.
    /// </summary>
    class translate
    {
        public char x;
        public String y;

        public translate(char x, String y)
        {
            this.x = x;
            this.y = y;
        }

        public String getXString()
        {
            return new string(x, 1);
        }

        public static string[] wordWrap(string text, int width, Font f)
        {
            return new string[] { text };
        }
    }
}
