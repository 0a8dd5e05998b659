using System;
using System.IO;
using System.Text;

namespace Bravinix.TalroVik
{
    /// <summary>
    /// Splits a script into tokens for the Parser. Words are looked up with WorkSpace.lookup, so a
    /// reserved word comes back as its SYMBOL and any other word as ID; a trailing $ belongs to the
    /// word (LEFT$). A ' starts a comment up to the end of the line. Single-character operators
    /// are their own character code, as in yacc. The token text goes to the parser's yylval.
    /// </summary>
    public class Lexer
    {
        public const int NUMBER = 257;
        public const int STRING = 258;
        public const int ID = SYMBOL.s_ID;
        public const int EOL = 260;
        public const int NE = 261;
        public const int LE = 262;
        public const int GE = 264;

        private TextReader reader;
        private Parser yyparser;
        /// <summary>
        /// Line and column of the last token read, counted from 1.
        /// </summary>
        internal int line = 1;
        internal int column;
        private int nextLine = 1;
        private int nextColumn = 1;

        public Lexer(TextReader reader, Parser yyparser)
        {
            this.reader = reader;
            this.yyparser = yyparser;
        }

        private int read()
        {
            int c = reader.Read();
            nextColumn++;
            if (c == '\n')
            {
                nextLine++;
                nextColumn = 1;
            }
            return c;
        }

        /// <summary>
        /// Returns the next token, 0 at the end of the script.
        /// </summary>
        public int yylex()
        {
            int c = reader.Peek();
            while (c == ' ' || c == '\t' || c == '\r' || c == '\'')
            {
                if (c == '\'')
                {
                    while (c != '\n' && c != -1)
                    {
                        read();
                        c = reader.Peek();
                    }
                }
                else
                {
                    read();
                    c = reader.Peek();
                }
            }
            line = nextLine;
            column = nextColumn;
            if (c == -1)
            {
                yyparser.yylval = new ParserVal("");
                return 0;
            }
            read();
            StringBuilder text = new StringBuilder();
            text.Append((char)c);
            int token = c;
            if (c == '\n')
            {
                token = EOL;
            }
            else if (Char.IsDigit((char)c))
            {
                bool dot = false;
                while (Char.IsDigit((char)reader.Peek()) || (reader.Peek() == '.' && !dot))
                {
                    dot |= reader.Peek() == '.';
                    text.Append((char)read());
                }
                token = NUMBER;
            }
            else if (Char.IsLetter((char)c) || c == '_')
            {
                while (Char.IsLetterOrDigit((char)reader.Peek()) || reader.Peek() == '_')
                {
                    text.Append((char)read());
                }
                if (reader.Peek() == '$')
                {
                    text.Append((char)read());
                }
                token = WorkSpace.lookup(text.ToString());
            }
            else if (c == '"')
            {
                // an unterminated string is left to the parser as an unexpected '"'
                while (reader.Peek() != '"' && reader.Peek() != '\n' && reader.Peek() != -1)
                {
                    text.Append((char)read());
                }
                if (reader.Peek() == '"')
                {
                    read();
                    text.Remove(0, 1);
                    token = STRING;
                }
            }
            else if (c == '<' && reader.Peek() == '>')
            {
                text.Append((char)read());
                token = NE;
            }
            else if (c == '<' && reader.Peek() == '=')
            {
                text.Append((char)read());
                token = LE;
            }
            else if (c == '>' && reader.Peek() == '=')
            {
                text.Append((char)read());
                token = GE;
            }
            yyparser.yylval = new ParserVal(text.ToString());
            return token;
        }
    }
}
