/*
 * Word-wraps text to a pixel width measured with a Graphics and Font, returning the lines joined
 * by "\n" and their count through lines. Tokens from one starting with "<" through one containing
 * ">" stay on the current line without measuring.
 */
namespace Bravinix.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Drawing;

	public class StringUtils
	{
		
		public static string Wrap(string text, Font font, int width, Graphics graphics, out int lines)
		{
			//replace out carriage returns
			text = text.Replace("\n", " ");
			text = text.Replace("\r", " ");			
			// A space added after . > , and ; makes each of them a break point once the text is
			// split on spaces.
			text = text.Replace(".", ". ");
			text = text.Replace(">", "> ");
			text = text.Replace("\t", " ");
			text = text.Replace(",", ", ");
			text = text.Replace(";", "; ");
			
			//split on these char stc.

			string[] words = (text).Split(new char[] { ' ' });
			int wordLength = 0;
			List<string> line_list = new List<string>();
			string currentLine = "";
			bool inTag = false;

			// Iterate through all words.
			foreach (string word in words)
			{
				if (word.Length > 0)
				{
                    if (word.Substring(0, 1) == "<")
					{
						inTag = true;
					}

					if (inTag == true)
					{
						// end tag?
						if (currentLine.EndsWith("."))
						{
							// Inside a tag, a word after a line ending in a period is glued on
							// with no space, undoing the space added above, so "x.<b>" stays
							// "x.<b>".
							currentLine += word;
						}
                        
						else
							currentLine = currentLine + " " + word;

						if (word.IndexOf(">") > -1)
						{
							inTag = false;
						}
					}
					else
					{

						int currLineWidth = (int)graphics.MeasureString(currentLine + " " + word, font).Width;

                     

						if (currLineWidth < width)
						{
							currentLine = currentLine + " " + word;
							wordLength += word.Length + 1;
						}
						else
						{ //new line

							line_list.Add(currentLine);

							currentLine = word;
							wordLength = word.Length;
						}
					}

				}
			}

			// add last line in case we have words that did not appear in new lines
			if (currentLine != "")
				line_list.Add(currentLine);

			// Construct full string.
			StringBuilder sb = new StringBuilder();
			foreach (string line in line_list)
			{
				sb.Append(line);
				sb.Append("\n");
			}

			// The first line begins with a space because words are joined to the initially empty
			// line with one; TrimStart with an empty array strips that leading white space.
			lines = line_list.Count;

			// Return string.
			return sb.ToString().TrimStart(new char[0]);
	
		}
	}
}
