// Stand-in for Bravinix.CodeTextBox.CodeTextBox, the designer's code editor control (its source is
// absent from the tree): a RichTextBox that colours the words of its CodeWords_* lists. The lists
// came from the designer forms' lost .resx files, so without them the text shows in one colour.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Bravinix.CodeTextBox
{
    public class CodeTextBox : RichTextBox
    {
        private List<string> codeWords_Comments;
        private List<string> codeWords_Functions;
        private List<string> codeWords_Keywords;
        private List<string> codeWords_ScopeOperators;
        private List<string> codeWords_Types;

        private Color codeColor_Comment = Color.Green;
        private Color codeColor_Function = Color.Black;
        private Color codeColor_Keyword = Color.Blue;
        private Color codeColor_PlainText = Color.Black;
        private Color codeColor_Type = Color.Black;

        private Image codeImage_Class;
        private Image codeImage_Event;
        private Image codeImage_Interface;
        private Image codeImage_Method;
        private Image codeImage_Namespace;
        private Image codeImage_Property;

        // The designer sets the intellisense key and tree but never fills the tree, so they are
        // kept and not shown.
        private Keys intellisenseKey;
        private TreeView intellisenseTree = new TreeView();

        private string stringSeparator;
        private bool colouring;

        #region properties
        public List<string> CodeWords_Comments { get { return codeWords_Comments; } set { codeWords_Comments = value; colourText(); } }
        public List<string> CodeWords_Functions { get { return codeWords_Functions; } set { codeWords_Functions = value; colourText(); } }
        public List<string> CodeWords_Keywords { get { return codeWords_Keywords; } set { codeWords_Keywords = value; colourText(); } }
        public List<string> CodeWords_ScopeOperators { get { return codeWords_ScopeOperators; } set { codeWords_ScopeOperators = value; } }
        public List<string> CodeWords_Types { get { return codeWords_Types; } set { codeWords_Types = value; colourText(); } }

        public Color CodeColor_Comment { get { return codeColor_Comment; } set { codeColor_Comment = value; colourText(); } }
        public Color CodeColor_Function { get { return codeColor_Function; } set { codeColor_Function = value; colourText(); } }
        public Color CodeColor_Keyword { get { return codeColor_Keyword; } set { codeColor_Keyword = value; colourText(); } }
        public Color CodeColor_PlainText { get { return codeColor_PlainText; } set { codeColor_PlainText = value; colourText(); } }
        public Color CodeColor_Type { get { return codeColor_Type; } set { codeColor_Type = value; colourText(); } }

        public Image CodeImage_Class { get { return codeImage_Class; } set { codeImage_Class = value; } }
        public Image CodeImage_Event { get { return codeImage_Event; } set { codeImage_Event = value; } }
        public Image CodeImage_Interface { get { return codeImage_Interface; } set { codeImage_Interface = value; } }
        public Image CodeImage_Method { get { return codeImage_Method; } set { codeImage_Method = value; } }
        public Image CodeImage_Namespace { get { return codeImage_Namespace; } set { codeImage_Namespace = value; } }
        public Image CodeImage_Property { get { return codeImage_Property; } set { codeImage_Property = value; } }

        public Keys IntellisenseKey { get { return intellisenseKey; } set { intellisenseKey = value; } }
        public TreeView IntellisenseTree { get { return intellisenseTree; } }

        /// <summary>
        /// A pattern for the strings of the language (a single character stands for text between
        /// two of it); words inside strings are not coloured.
        /// </summary>
        public string StringSeparator { get { return stringSeparator; } set { stringSeparator = value; colourText(); } }
        #endregion

        protected override void OnTextChanged(EventArgs e)
        {
            if (colouring)
                return;
            colourText();
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Colours the whole text: types, functions and keywords, then strings back to plain text,
        /// then comments from their marker to the end of the line.
        /// </summary>
        private void colourText()
        {
            if (colouring || TextLength == 0)
                return;
            colouring = true;
            int start = SelectionStart;
            int length = SelectionLength;

            SelectAll();
            SelectionColor = codeColor_PlainText;
            colourWords(codeWords_Types, codeColor_Type);
            colourWords(codeWords_Functions, codeColor_Function);
            colourWords(codeWords_Keywords, codeColor_Keyword);
            if (!string.IsNullOrEmpty(stringSeparator))
            {
                string sep = Regex.Escape(stringSeparator);
                colourMatches(stringSeparator.Length == 1 ? sep + "[^" + sep + "]*" + sep : stringSeparator, codeColor_PlainText);
            }
            if (codeWords_Comments != null)
            {
                foreach (string comment in codeWords_Comments)
                    colourMatches(Regex.Escape(comment) + ".*", codeColor_Comment);
            }

            Select(start, length);
            colouring = false;
        }

        private void colourWords(List<string> words, Color color)
        {
            if (words == null || words.Count == 0)
                return;
            List<string> escaped = new List<string>();
            foreach (string word in words)
                escaped.Add(Regex.Escape(word));
            colourMatches(@"\b(" + string.Join("|", escaped.ToArray()) + @")\b", color);
        }

        private void colourMatches(string pattern, Color color)
        {
            foreach (Match match in Regex.Matches(Text, pattern, RegexOptions.IgnoreCase))
            {
                Select(match.Index, match.Length);
                SelectionColor = color;
            }
        }
    }
}
