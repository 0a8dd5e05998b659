/*
 * Exercises the TalroVik script engine in two ways: `run` parses a script into a WorkSpace,
 * executes its `__ENTRYP__` procedure and returns the PRINT output, while `runStartScreen` wraps
 * the script in a talrovik `mapScript` and runs it through `TalroVik.runScriptStartScreen`. The
 * start-screen tests expect true where the script ends up setting `cancel` to TRUE. The remaining
 * tests check precedence, loops, procedures, conversions and how syntax errors are reported.
 */
using System.IO;
using System.Text;
using Bravinix.ProjectObjectModel;
using Bravinix.TalroVik;
using Xunit;

namespace Program.Tests
{
    public class TalroVikTests
    {
        // Runs a script as TalroVik does (parse into the workspace's data, then __ENTRYP__) and
        // returns what its PRINT statements wrote.
        private static string run(string script)
        {
            WorkSpace ws = new WorkSpace();
            StringBuilder output = new StringBuilder();
            ws.setOutput(output);
            Parser parser = new Parser(new StringReader(script), false, ws.getWorkSpaceData());
            // `yyparse` returns 0 and leaves `errorMsg` null only on a clean parse; a script with
            // a syntax error can still be initialized and run, so checking both makes `run` fail
            // early instead.
            Assert.Equal(0, parser.yyparse());
            Assert.Null(parser.errorMsg);
            // `initialize` takes in the parsed program and must come between `yyparse` and the
            // `exec` of the entry procedure, as it does in both places here.
            ws.initialize(parser);
            parser.getProc("__ENTRYP__").exec(ws);
            return output.ToString();
        }

        private static bool runStartScreen(string script)
        {
            mapScript s = new mapScript();
            s.type = mapScriptType.talrovik;
            s.script = script;
            return new TalroVik(s, "test").runScriptStartScreen(false);
        }

        [Fact]
        public void ScriptWithFunctionLoopSelectAndBuiltInsRunsThroughTalroVik()
        {
            // Traced: the squares of 1 to 4 give 30, `LEFT$` gives "yes", which `UCASE$` turns
            // into "YES", and `MOD(7, 3)` adds 1, so `total` is 31 and `cancel` is set; `square`
            // is called before its FUNCTION block appears.
            Assert.True(runStartScreen(
                "total = 0\n" +
                "FOR i = 1 TO 4\n" +
                "  total = total + square(i)\n" +
                "NEXT i\n" +
                "SELECT CASE UCASE$(LEFT$(\"yes please\", 3))\n" +
                "  CASE \"NO\"\n" +
                "    total = 0\n" +
                "  CASE \"YES\"\n" +
                "    total = total + MOD(7, 3)\n" +
                "END SELECT\n" +
                "IF total = 31 AND LEN(\"abc\") = 3 THEN cancel = TRUE\n" +
                "FUNCTION square(n)\n" +
                "  square = n * n\n" +
                "END FUNCTION\n"));
            // Without top-level statements main runs; a runtime error goes to onerror.
            Assert.True(runStartScreen("SUB main()\n  cancel = TRUE\nEND SUB\n"));
            // The division by zero in `main` raises a runtime error, and only `onerror` sets
            // `cancel`.
            Assert.True(runStartScreen("SUB main\n  x = 1 / 0\nEND SUB\nSUB onerror\n  cancel = TRUE\nEND SUB\n"));
        }

        [Fact]
        public void ExpressionsFollowPrecedenceAndPrintJoinsItsParts()
        {
            // `1 + 6 - 2`, so `*` and `/` bind tighter, and the quotient prints as "5" with no
            // fraction.
            Assert.Equal("5", run("PRINT 1 + 2 * 3 - 4 / 2"));
            Assert.Equal("-10", run("PRINT -(2 + 3) * 2"));
            // `a` and `A` are the same variable, and `&` turns 1 into text; `;` joins with
            // nothing, `,` puts spaces in between, and `'` starts a comment.
            Assert.Equal("x1y   z", run("a = \"x\"\nprint A & 1; \"y\", \"z\" ' comment"));
            // True prints as 1 and false as 0; `"A" = "a"` is true, so text compares without case.
            Assert.Equal("100111", run("PRINT 3 > 2; 2 >= 3; 1 <> 1; \"A\" = \"a\"; 1 < 2; 2 <= 2"));
            // The last part prints 1, so `=` is evaluated before `NOT`, giving `NOT (1 = 2)`.
            Assert.Equal("010111", run("PRINT TRUE AND FALSE; TRUE OR FALSE; TRUE XOR TRUE; FALSE XNOR FALSE; NOT FALSE; NOT 1 = 2"));
            Assert.Equal("1", run("PRINT unknown = NULL"));
        }

        [Fact]
        public void ConditionsAndLoopsTakeTheirBranches()
        {
            Assert.Equal("big", run("x = 5\nIF x > 3 THEN\n PRINT \"big\"\nELSE\n PRINT \"small\"\nEND IF\nIF x < 3 THEN\n PRINT \"no\"\nEND"));
            Assert.Equal("b", run("IF 1 = 2 THEN PRINT \"a\" ELSE PRINT \"b\""));
            // i=2 skips its PRINT through CONTINUE, and EXIT leaves the loop at i=4 before
            // printing, so "13" is printed and then "|4".
            Assert.Equal("13|4", run("i = 0\nWHILE i < 5\n i = i + 1\n IF i = 2 THEN CONTINUE\n IF i = 4 THEN EXIT\n PRINT i\nWEND\nPRINT \"|\"; i"));
            // The second loop runs once although `j < 3` is already false, because the condition
            // is tested after the body: 10 becomes 11.
            Assert.Equal("3|11", run("i = 0\nDO\n i = i + 1\nLOOP UNTIL i >= 3\nj = 10\nDO\n j = j + 1\nLOOP WHILE j < 3\nPRINT i; \"|\"; j"));
            Assert.Equal("1,4,7,10,", run("FOR i = 1 TO 10 STEP 3\n PRINT i; \",\"\nNEXT"));
            // BREAK leaves only the inner loop: i=1 prints 1, i=2 prints 12, i=3 prints 123.
            Assert.Equal("112123", run("FOR i = 1 TO 3\n FOR j = 1 TO 3\n  IF j > i THEN BREAK\n  PRINT j\n NEXT\nNEXT"));
            Assert.Equal("onetwomanymany", run("FOR i = 1 TO 4\nSELECT CASE i\n CASE 1\n  PRINT \"one\"\n CASE 2\n  PRINT \"two\"\n CASE ELSE\n  PRINT \"many\"\nEND SELECT\nNEXT"));
            Assert.Equal("2", run("SELECT CASE \"Abc\"\nCASE \"x\"\n PRINT 1\nCASE \"ABC\"\n PRINT 2\nEND SELECT"));
        }

        [Fact]
        public void ProceduresBindArgumentsInOrder()
        {
            // Both CALL and a bare call bind arguments by position.
            Assert.Equal("a2b3", run("CALL show(\"a\", 2)\nshow(\"b\", 3)\nSUB show(t, n)\n PRINT t; n\nEND SUB"));
            // A FUNCTION returns whatever was assigned to its own name, and a call with no
            // arguments needs no parentheses.
            Assert.Equal("6", run("PRINT five + 1\nFUNCTION five\n five = 5\nEND FUNCTION"));
        }

        [Fact]
        public void SyntaxErrorIsReportedWithItsLine()
        {
            Parser parser = new Parser(new StringReader("PRINT 1\nx = (2 +\nPRINT 3"), false, new WorkSpace().getWorkSpaceData());
            // "x = (2 +" is 8 characters long, so the error sits at column 9, where the line ends.
            Assert.Equal(1, parser.yyparse());
            Assert.Equal("syntax error in line 2 column 9 at EOL", parser.errorMsg);

            parser = new Parser(new StringReader("IF x THEN\n PRINT 1\n"), false, new WorkSpaceData());
            Assert.Equal(1, parser.yyparse());
            Assert.Contains("end-of-file", parser.errorMsg);

            // The rest of the script is still read; the bad line reports its place when run.
            WorkSpace ws = new WorkSpace();
            parser = new Parser(new StringReader("y = 1\nx = )\ny = 2"), false, ws.getWorkSpaceData());
            parser.yyparse();
            // Column 5 is where ')' stands in "x = )".
            Assert.Equal("syntax error in line 2 column 5 at ')'", parser.errorMsg);
            ws.initialize(parser);
            parser.getProc("__ENTRYP__").exec(ws);
            Assert.Equal(" @ 2 5\n", ws.errors[0]);
            // `y` is 2, so the statements after the bad line still ran.
            Assert.Equal(2, ws.getVar("y").IVal);
        }

        [Fact]
        public void ForWithNegativeStepCountsDown()
        {
            Assert.Equal("3,2,1,", run("FOR i = 3 TO 1 STEP -1\n PRINT i; \",\"\nNEXT"));
        }

        [Fact]
        public void DateAddAddsToAMillisecondTimestamp()
        {
            // One day after 1970-01-02 00:00 UTC, in milliseconds since 1970.
            Assert.Equal("172800000", run("PRINT DATEADD(86400000, \"day\", 1)"));
        }

        /// <summary>
        /// `CINT(7.9)` prints 7, and the unassigned `nothing` gives empty text, so the first line
        /// prints "12", "7", "" and then "|".
        /// </summary>
        [Fact]
        public void ValuesReadAsAnotherTypeConvertInsteadOfFailing()
        {
            // Numbers and the empty value read as text, text read as a number and as a condition.
            Assert.Equal("127|twot", run("PRINT LEFT$(12345, 2); CINT(7.9); UCASE$(nothing); \"|\"\n" +
                "SELECT CASE \"2\"\nCASE 2\n PRINT \"two\"\nEND SELECT\nIF \"true\" THEN PRINT \"t\""));
        }
    }
}
