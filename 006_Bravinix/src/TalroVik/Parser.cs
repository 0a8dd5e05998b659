/*
 * Parses by recursive descent with one token of lookahead. yychar holds the current token and
 * yylval its text, and the Lexer refreshes both on each yylex call, so every parse method starts
 * on its own first token and leaves the following token unread. Statements go through line, block
 * and statement, and expressions go through expr down to primary in precedence order. A mismatch
 * calls syntaxError, which records the position and throws FormatException. The nearest enclosing
 * line catches it, skips to the end of the line and yields an EXIT node, so parsing goes on and
 * the later errors are logged too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Bravinix.TalroVik
{
    using Bravinix.Utils;

    /// <summary>
    /// Reads a TalroVik script into Node trees, byacc style: yyparse reads the whole script and
    /// yyerror keeps the first syntax error in errorMsg. Each SUB or FUNCTION becomes a BLK node
    /// and the statements outside them one ENTRYP node; both register themselves through putProc
    /// in the WorkSpaceData given. A line with a syntax error is skipped to its end and kept as an
    /// EXIT node holding the line and column of the error.
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Set by the first yyerror only, and read by yyparse for its result.
        /// </summary>
        public string errorMsg = null;
        /// <summary>
        /// Written by the Lexer for every token, before lexer.yylex returns, so it always holds the
        /// text of yychar.
        /// </summary>
        internal ParserVal yylval;
        private Lexer lexer;
        private bool yydebug;
        private WorkSpaceData wsdata;
        /// <summary>
        /// The lookahead token; 0 means the end of the script.
        /// </summary>
        private int yychar;
        /// <summary>
        /// Copied from the lexer when the error is raised, because skipping the rest of the line
        /// moves lexer.line and lexer.column on before the EXIT node is built.
        /// </summary>
        private int errorRow;
        private int errorCol;
        /// <summary>
        /// Static and built on first use, so all parsers share one table.
        /// </summary>
        private static Dictionary<int, string> yyname;

        public Parser(TextReader reader, bool debug, WorkSpaceData wsdata)
        {
            // The lexer gets this parser so it can set yylval. No token is read until yyparse.
            lexer = new Lexer(reader, this);
            yydebug = debug;
            this.wsdata = wsdata;
        }

        public Node getProc(string name)
        {
            return wsdata.getProc(name);
        }

        public void putProc(string name, Node proc)
        {
            wsdata.putProc(name, proc);
        }

        /// <summary>
        /// The name of a token or node type, for messages and the log.
        /// </summary>
        public static string getName(int t)
        {
            if (yyname == null)
            {
                Dictionary<int, string> names = new Dictionary<int, string>();
                names[0] = "end-of-file";
                // SYMBOL constants are short, so the boxed value must be unboxed as short; a
                // direct (int) cast would throw InvalidCastException. Substring(2) drops the s_
                // prefix, so s_WEND is named WEND.
                foreach (FieldInfo f in typeof(SYMBOL).GetFields())
                    names[(short)f.GetValue(null)] = f.Name.Substring(2);
                // GetFields returns only public fields, so the internal line and column fields are
                // left out.
                foreach (FieldInfo f in typeof(Lexer).GetFields())
                    names[(int)f.GetValue(null)] = f.Name;
                // E constants that reuse a token number keep the keyword's name: SELECT is already
                // named by SYMBOL. Only new numbers such as BLK or STMTS take E's name.
                foreach (FieldInfo f in typeof(E).GetFields())
                    if (!names.ContainsKey((int)f.GetValue(null)))
                        names[(int)f.GetValue(null)] = f.Name;
                // The E.Bool values are not added here because they equal SYMBOL numbers that are
                // already named.
                foreach (E.OP op in Enum.GetValues(typeof(E.OP)))
                    names[(int)op] = op.ToString();
                yyname = names;
            }
            if (yyname.ContainsKey(t))
                return yyname[t];
            // An unnamed token below 256 is a single character, shown quoted: 40 gives '('.
            // Anything else is shown as its number.
            return t < 256 ? "'" + (char)t + "'" : t.ToString();
        }

        /// <summary>
        /// Returns 0 when the script parsed without error, else 1 with the error in errorMsg.
        /// </summary>
        public int yyparse()
        {
            List<Node> stmts = new List<Node>();
            // Primes the lookahead; every parse method below expects yychar to be loaded.
            yylex();
            while (yychar != 0)
            {
                if (accept(Lexer.EOL))
                    continue;
                // A top-level SUB gives null because its BLK node is built inside sub.
                Node stmt = line(true);
                if (stmt != null)
                    stmts.Add(stmt);
            }
            // A script holding only SUBs gets no ENTRYP node.
            if (stmts.Count > 0)
            {
                new Node(this, E.ENTRYP, list(stmts));
            }
            // The script is read to its end even after an error, so 1 can come with a complete set
            // of nodes.
            return errorMsg == null ? 0 : 1;
        }

        public void yyerror(string s)
        {
            if (errorMsg == null)
                errorMsg = s;
            // Every error is logged, though only the first is kept.
            Logger.log(s);
        }

        private int yylex()
        {
            yychar = lexer.yylex();
            if (yydebug)
                Logger.log("token " + getName(yychar) + " " + yylval.sval);
            return yychar;
        }

        private bool accept(int token)
        {
            // Consumes the token only on a match; on a mismatch, yychar and yylval stay as they
            // are.
            if (yychar != token)
                return false;
            yylex();
            return true;
        }

        private void expect(int token)
        {
            if (!accept(token))
                syntaxError();
        }

        private void syntaxError()
        {
            errorRow = lexer.line;
            errorCol = lexer.column;
            string near = (yychar == 0 || yychar == Lexer.EOL) ? getName(yychar) : "'" + yylval.sval + "'";
            yyerror("syntax error in line " + errorRow + " column " + errorCol + " at " + near);
            // The throw abandons the whole statement; the catch in line uses no part of the
            // exception.
            throw new FormatException(near);
        }

        /// <summary>
        /// One statement and the end of its line; a SUB only at the top level, where it gives no
        /// statement.
        /// </summary>
        private Node line(bool top)
        {
            try
            {
                Node stmt = null;
                // Only top-level lines accept SUB. Inside a block, SUB reaches statement, which
                // has no case for it and so raises a syntax error.
                if (top && yychar == SYMBOL.s_SUB)
                    sub();
                else
                    stmt = statement();
                // The last line may end at end of script without a newline.
                if (yychar != 0)
                    expect(Lexer.EOL);
                return stmt;
            }
            catch (FormatException)
            {
                // Stops at the EOL without consuming it; yyparse or block then takes it as a blank
                // line. An error in a WHILE or IF header is caught here, so its body lines are
                // then read as separate lines.
                while (yychar != Lexer.EOL && yychar != 0)
                    yylex();
                return new Node(this, E.EXIT, errorRow, errorCol);
            }
        }

        /// <summary>
        /// The lines up to one that starts with one of the given words, which is left unread.
        /// </summary>
        private Node block(params int[] enders)
        {
            List<Node> stmts = new List<Node>();
            // The ending word is left for the caller, which consumes it with yylex or expect.
            while (Array.IndexOf(enders, yychar) < 0)
            {
                // Reaching end of script before an ending word throws up to the enclosing line.
                if (yychar == 0)
                    syntaxError();
                if (!accept(Lexer.EOL))
                    stmts.Add(line(false));
            }
            return list(stmts);
        }

        /// <summary>
        /// Chains statements for Stmts: the first in child 1, the rest in child 0. No statements
        /// give a node of type 0, which exec passes over.
        /// </summary>
        private Node list(List<Node> stmts)
        {
            Node n = null;
            // Builds from last to first so the first statement is at the head. For [a, b, c] it
            // gives STMTS(STMTS(STMTS(null, c), b), a).
            for (int i = stmts.Count - 1; i >= 0; i--)
                n = new Node(this, E.STMTS, n, stmts[i]);
            return n == null ? new Node(this) : n;
        }

        private void sub()
        {
            yylex();
            // The name is taken before expect, because expect moves yylval on to the next token.
            string name = yylval.sval;
            expect(Lexer.ID);
            List<string> names = new List<string>();
            // The parentheses are optional; "SUB f" and "SUB f()" both give an empty parameter
            // list.
            if (accept('('))
            {
                if (yychar != ')')
                {
                    do
                    {
                        names.Add(yylval.sval);
                        expect(Lexer.ID);
                    } while (accept(','));
                }
                expect(')');
            }
            expect(Lexer.EOL);
            // An inner IF ... END IF consumes its own END inside its own block, so only the SUB's
            // END ends this body.
            Node body = block(SYMBOL.s_END);
            // Consumes END; the SUB after it is optional.
            yylex();
            accept(SYMBOL.s_SUB);
            // the parameter names are chained first to last through child 0, as CallP reads them
            Node pars = null;
            for (int i = names.Count - 1; i >= 0; i--)
            {
                Node par = new Node(this, Lexer.ID, names[i]);
                par.child[0] = pars;
                pars = par;
            }
            new Node(this, E.BLK, name, body, pars);
        }

        private Node statement()
        {
            // Taken before any yylex, for the ID case; OPEN reuses the variable for the number
            // after AS.
            string name = yylval.sval;
            Node cond, body;
            switch (yychar)
            {
                case SYMBOL.s_IF:
                    return ifThen();
                case SYMBOL.s_WHILE:
                    yylex();
                    cond = expr();
                    expect(Lexer.EOL);
                    body = block(SYMBOL.s_WEND);
                    yylex();
                    return new Node(this, E.WHILE, cond, body);
                case SYMBOL.s_DO:
                    yylex();
                    expect(Lexer.EOL);
                    body = block(SYMBOL.s_LOOP);
                    yylex();
                    // DO runs the body again while its condition holds, so UNTIL is negated
                    if (accept(SYMBOL.s_UNTIL))
                        cond = new Node(this, (int)E.OP.bool_op, expr(), null, (int)E.Bool.NOT);
                    else if (accept(SYMBOL.s_WHILE))
                        cond = expr();
                    else
                        cond = new Node(this, (int)E.Bool.TRUE);
                    // A bare LOOP gives a TRUE condition.
                    return new Node(this, E.DO, cond, body);
                case SYMBOL.s_FOR:
                    return forNext();
                case SYMBOL.s_SELECT:
                    return selectCase();
                case SYMBOL.s_BREAK:
                    yylex();
                    return new Node(this, E.BREAK);
                case SYMBOL.s_CONTINUE:
                    yylex();
                    return new Node(this, E.CONTINUE);
                case SYMBOL.s_PRINT:
                    // ';' joins the parts directly, ',' with FORMAT's spacing
                    yylex();
                    body = expr();
                    while (yychar == ';' || yychar == ',')
                    {
                        // PRINT a; b, c gives FORMAT(STRING_COMP(a, b), c), nested to the left.
                        int t = yychar == ';' ? (int)E.OP.STRING_COMP : E.FORMAT;
                        yylex();
                        body = new Node(this, t, body, expr());
                    }
                    return new Node(this, E.PRINT, body);
                case SYMBOL.s_OPEN:
                    yylex();
                    body = expr();
                    expect(SYMBOL.s_AS);
                    // In OPEN "x" AS 1, the node keeps the text "1".
                    name = yylval.sval;
                    expect(Lexer.NUMBER);
                    return new Node(this, E.OPEN, body, name);
                case SYMBOL.s_CALL:
                    yylex();
                    name = yylval.sval;
                    expect(Lexer.ID);
                    // The arguments are optional, so CALL f gives a CALLP node with a null PARAM
                    // chain.
                    return new Node(this, E.STMT, new Node(this, E.CALLP, name, param(yychar == '(' ? arguments() : new List<Node>())));
                case Lexer.ID:
                    yylex();
                    // At statement level, the first '=' assigns. In x = y = 1, the second '=' is a
                    // comparison, so x receives y = 1.
                    if (accept('='))
                        return new Node(this, E.VAR, name, expr());
                    if (yychar != '(')
                        return new Node(this, E.STMT, new Node(this, Lexer.ID, name));
                    List<Node> args = arguments();
                    // Exactly one index followed by '=' is an element assignment, as in a(i) = 5.
                    // Any other parenthesised form is a call.
                    if (args.Count == 1 && accept('='))
                        return new Node(this, E.VAR_ARRAY, name, args[0], expr());
                    return new Node(this, E.STMT, new Node(this, E.CALLP, name, param(args)));
            }
            syntaxError();
            return null;
        }

        /// <summary>
        /// IF cond THEN statement [ELSE statement] on one line, or IF cond THEN, lines, [ELSE,
        /// lines,] END [IF].
        /// </summary>
        private Node ifThen()
        {
            yylex();
            Node cond = expr();
            expect(SYMBOL.s_THEN);
            Node then, other = null;
            // A THEN not followed by EOL means the one-line form, as in IF c THEN x = 1 ELSE y =
            // 2.
            if (!accept(Lexer.EOL))
            {
                // statement rather than line, so the EOL is left for the enclosing line to expect.
                then = statement();
                if (accept(SYMBOL.s_ELSE))
                    other = statement();
            }
            else
            {
                // The block stops at ELSE or END; the word that stops it is left for the accept
                // and yylex below.
                then = block(SYMBOL.s_ELSE, SYMBOL.s_END);
                if (accept(SYMBOL.s_ELSE))
                {
                    expect(Lexer.EOL);
                    other = block(SYMBOL.s_END);
                }
                // Consumes END; the IF after it is optional.
                yylex();
                accept(SYMBOL.s_IF);
            }
            if (other == null)
                return new Node(this, E.IFTHEN, cond, then);
            return new Node(this, E.CONDIZIONE, cond, then, other);
        }

        private Node forNext()
        {
            yylex();
            string name = yylval.sval;
            expect(Lexer.ID);
            expect('=');
            Node start = expr();
            expect(SYMBOL.s_TO);
            Node limit = expr();
            Node step = null;
            if (accept(SYMBOL.s_STEP))
                step = expr();
            expect(Lexer.EOL);
            Node body = block(SYMBOL.s_NEXT);
            yylex();
            // NEXT may repeat a variable name, which is read and dropped.
            accept(Lexer.ID);
            // Without STEP, the node is FOR; with STEP, the STEP node carries the step expression
            // before the body.
            if (step == null)
                return new Node(this, E.FOR, name, start, limit, body);
            return new Node(this, E.STEP, name, start, limit, step, body);
        }

        /// <summary>
        /// SELECT CASE expr, then CASE value blocks and a last CASE ELSE block, END [SELECT]. Each
        /// case block keeps the next one in val; the last keeps the CASE ELSE lines.
        /// </summary>
        private Node selectCase()
        {
            yylex();
            expect(SYMBOL.s_CASE);
            Node selector = expr();
            expect(Lexer.EOL);
            List<Node> values = new List<Node>();
            List<Node> bodies = new List<Node>();
            Node other = null;
            // Skips blank lines between SELECT CASE and the first CASE; blank lines between cases
            // are skipped by block.
            while (accept(Lexer.EOL))
            {
            }
            while (accept(SYMBOL.s_CASE))
            {
                // CASE ELSE must come last: the break leaves the loop, and END is expected
                // straight after its lines.
                if (accept(SYMBOL.s_ELSE))
                {
                    expect(Lexer.EOL);
                    other = block(SYMBOL.s_END);
                    break;
                }
                values.Add(expr());
                expect(Lexer.EOL);
                // Each body stops at the next CASE or at END, leaving CASE for the accept in the
                // loop test.
                bodies.Add(block(SYMBOL.s_CASE, SYMBOL.s_END));
            }
            expect(SYMBOL.s_END);
            accept(SYMBOL.s_SELECT);
            // Built backward so each block links to the one after it. Values [1, 2] with ELSE
            // lines E give CASEBLK(next CASEBLK(next E, 2, body2), 1, body1).
            for (int i = values.Count - 1; i >= 0; i--)
                other = new Node(this, E.CASEBLK, other, values[i], bodies[i]);
            // With no CASE and no ELSE, the SELECT gets an empty node rather than null.
            return new Node(this, E.SELECT, selector, other == null ? new Node(this) : other);
        }

        /// <summary>
        /// '(' [expr {',' expr}] ')'
        /// </summary>
        private List<Node> arguments()
        {
            List<Node> args = new List<Node>();
            expect('(');
            // For "()" the list is empty.
            if (yychar != ')')
            {
                do
                {
                    args.Add(expr());
                } while (accept(','));
            }
            expect(')');
            return args;
        }

        /// <summary>
        /// The PARAM chain Param pushes in order: the value in child 0, the next PARAM in child 1.
        /// No arguments give null.
        /// </summary>
        private Node param(List<Node> args)
        {
            Node n = null;
            // [x, y] gives PARAM(x, PARAM(y, null)).
            for (int i = args.Count - 1; i >= 0; i--)
                n = new Node(this, E.PARAM, args[i], n);
            return n;
        }

        // expressions, lowest precedence first: OR XOR XNOR, AND, NOT, comparisons, &, + -, * /,
        // unary -

        private Node expr()
        {
            Node n = andExpr();
            // The loop groups to the left: a OR b XOR c gives (a OR b) XOR c.
            while (yychar == SYMBOL.s_OR || yychar == SYMBOL.s_XOR || yychar == SYMBOL.s_XNOR)
            {
                // the token numbers are the E.Bool codes
                int op = yychar;
                yylex();
                n = new Node(this, (int)E.OP.bool_op, n, andExpr(), op);
            }
            return n;
        }

        private Node andExpr()
        {
            Node n = notExpr();
            while (accept(SYMBOL.s_AND))
                n = new Node(this, (int)E.OP.bool_op, n, notExpr(), (int)E.Bool.AND);
            return n;
        }

        private Node notExpr()
        {
            if (accept(SYMBOL.s_NOT))
                return new Node(this, (int)E.OP.bool_op, notExpr(), null, (int)E.Bool.NOT);
            return compare();
        }

        private Node compare()
        {
            Node n = concat();
            // Comparisons chain to the left: a < b < c compares the result of a < b with c.
            while (true)
            {
                E.OP op;
                switch (yychar)
                {
                    case '=': op = E.OP.EQ; break;
                    case Lexer.NE: op = E.OP.NE; break;
                    case '>': op = E.OP.GT; break;
                    case '<': op = E.OP.LT; break;
                    case Lexer.GE: op = E.OP.GE; break;
                    case Lexer.LE: op = E.OP.LE; break;
                    default: return n;
                }
                yylex();
                n = new Node(this, E.COMPLESSO, n, concat(), (int)op);
            }
        }

        private Node concat()
        {
            Node n = sum();
            // & binds looser than + and -, so "a" & 1 + 2 gives "a" & (1 + 2).
            while (accept('&'))
                n = new Node(this, (int)E.OP.STRING_COMP, n, sum());
            return n;
        }

        private Node sum()
        {
            Node n = term();
            while (yychar == '+' || yychar == '-')
            {
                int t = yychar == '+' ? E.PLUS : E.MINUS;
                yylex();
                // The loop groups to the left: 8 - 3 - 2 gives (8 - 3) - 2, which is 3.
                n = new Node(this, t, n, term());
            }
            return n;
        }

        private Node term()
        {
            Node n = unary();
            while (yychar == '*' || yychar == '/')
            {
                int t = yychar == '*' ? E.MUL : E.DIV;
                yylex();
                n = new Node(this, t, n, unary());
            }
            return n;
        }

        private Node unary()
        {
            // Unary minus binds tighter than * and /, so -a * b gives (-a) * b.
            if (accept('-'))
                return new Node(this, E.NEGATE, unary());
            return primary();
        }

        private Node primary()
        {
            // The text is taken before yylex overwrites yylval.
            string text = yylval.sval;
            int t = yychar;
            switch (t)
            {
                case Lexer.NUMBER:
                case Lexer.STRING:
                    yylex();
                    return new Node(this, t, text);
                case SYMBOL.s_TRUE:
                case SYMBOL.s_FALSE:
                    // the keyword tokens are the E.Bool node types
                    yylex();
                    return new Node(this, t);
                case Lexer.ID:
                    yylex();
                    // In an expression, a name followed by '(' is always built as CALLP, with its
                    // arguments as a PARAM chain.
                    if (yychar == '(')
                        return new Node(this, E.CALLP, text, param(arguments()));
                    return new Node(this, Lexer.ID, text);
                case '(':
                    yylex();
                    // Parentheses make no node of their own; the grouping survives only in the
                    // shape of the tree.
                    Node n = expr();
                    expect(')');
                    return n;
            }
            syntaxError();
            return null;
        }
    }
}
