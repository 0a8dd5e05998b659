/*
 * Represents a parsed script as a tree that runs by walking it. A parser action calls the
 * constructor that matches its operand count, and each constructor fills child and val by node
 * type. BLK and ENTRYP nodes also register themselves through parser.putProc. exec switches on
 * type to a private evaluator, which runs its children recursively and builds a Value. Evaluators
 * share WorkSpace state: breakFlag and contFlag carry BREAK and CONTINUE from the statement that
 * set them up to the enclosing loop or procedure, and ws.stack holds the SELECT subject and call
 * arguments.
 */
using System;
using System.Collections;
using System.Text;


namespace Bravinix.TalroVik
{
    using Bravinix.Utils;

    public class Node
    {
        /// <summary>
        /// Node kind, matched against Lexer token codes and E constants. Id and CallP overwrite it
        /// for the duration of a library call and then put it back.
        /// </summary>
        private int _type;
        /// <summary>
        /// Layout depends on type and on which constructor built the node. Some slots may stay
        /// null, for example an absent parameter list or else-branch.
        /// </summary>
        private Node[] _child;
        /// <summary>
        /// Payload that differs by type: literal text for NUMBER, ID and STRING; a name for VAR,
        /// CALLP and BLK; a boxed operator code for bool_op and COMPLESSO; the loop variable for
        /// FOR and STEP. CaseBLK casts it to Node and runs it as the fallback.
        /// </summary>
        private System.Object _val;
        internal int type { get { return _type; } set { _type = value; } }
        internal Node[] child { get { return _child; } set { _child = value; } }
        internal object val { get { return _val; } set { _val = value; } }
         

        /// <summary>
        /// Leaves type at 0 with no children and no payload; ErrorNode builds on this one.
        /// </summary>
        public Node(Parser parser)
        {
        }

        /// <summary>
        /// Leaves child null, which suits only types whose evaluator reads no child, such as TRUE,
        /// FALSE, CONTINUE and BREAK.
        /// </summary>
        public Node(Parser parser, int t)
        {
            type = t;
        }

        public Node(Parser parser, int t, System.Object o1)
        {
            // The one-slot array is allocated even for literal types, whose slot then stays empty.
            child = new Node[1];
            type = t;

            switch (type)
            {
                case Lexer.NUMBER:
                case Lexer.ID:
                case 301:
                case 303:
                case Lexer.STRING:
                    if (val == null)
                        val = o1;
                    break;
                // The entry point is stored in the parser's procedure table under the fixed key
                // "__ENTRYP__" instead of a script-given name.
                case E.ENTRYP:
                    child[0] = (Node)o1;
                    parser.putProc("__ENTRYP__", this);
                    break;
                // A one-operand OPEN takes the default layout: operand in child[0], val left null.
                case E.OPEN:
                default:
                    child[0] = (Node)o1;
                    break;
            }
        }

        public Node(Parser parser, int t, System.Object o1, System.Object o2)
        {
            type = t;
            switch (type)
            {

                // o1 is the name kept in val, and o2 is optional. When o2 is null, child stays
                // null, and CallP and Input test for that before reading child[0].
                case E.VAR:
                case E.INPUT:
                case E.CALLP:
                    val = o1;
                    if (o2 != null)
                    {
                        child = new Node[1];
                        child[0] = (Node)o2;
                    }
                    break;
                // o1 and o2 are the row and column; ErrorNode casts them to int, so they must be
                // boxed ints or the cast throws.
                case E.EXIT:
                    child = new Node[1];
                    child[0] = new ErrorNode(parser, o1, o2);
                    break;
                // o1 is the file expression; o2 is kept in val and later passed, as a string, as
                // the second argument of ws.openFile.
                case E.OPEN:
                    child = new Node[1];
                    val = o2;
                    child[0] = (Node)o1;
                    break;
                // Binary layout: the left operand goes in child[0] and the right in child[1].
                // Minus, Div and the comparisons depend on that order.
                default:
                    child = new Node[2];
                    child[0] = (Node)o1;
                    child[1] = (Node)o2;
                    break;
            }
        }

        /// <summary>
        /// Binary node with an operator code in val. Bool and Predicate cast val back to int, so b
        /// picks the operation; for example, a COMPLESSO node with val E.OP.GT runs GT.
        /// </summary>
        public Node(Parser parser, int t, System.Object o1, System.Object o2, int b)
        {

            type = t;
            val = b;
            child = new Node[2];
            child[0] = (Node)o1;
            child[1] = (Node)o2;
        }

        public Node(Parser parser, int t, System.Object o1, System.Object o2, System.Object o3)
        {
            type = t;
            switch (type)
            {

                // Name in val, index in child[0], new value in child[1]. exec evaluates the index
                // before the value.
                case E.VAR_ARRAY:
                    child = new Node[2];
                    child[0] = (Node)o2;
                    child[1] = (Node)o3;
                    val = o1;
                    break;
                // Procedure definition: name in val, body in child[0], optional parameter chain in
                // child[1]. CallP walks that chain through each node's child[0] and collects each
                // val as a parameter name.
                case E.BLK:
                    child = new Node[2];
                    val = o1;
                    child[0] = (Node)o2;
                    if (o3 != null)
                    {
                        child[1] = (Node)o3;
                    }
                    parser.putProc(val.ToString(), this);
                    break;
                case 305:
                    child = new Node[2];
                    if (o2 != null)
                    {
                        child[0] = (Node)o2;
                    }
                    child[1] = (Node)o3;
                    val = o1;
                    break;
                // Three-slot layout, used for example by CONDIZIONE as condition, then-branch and
                // else-branch.
                default:
                    child = new Node[3];
                    child[0] = (Node)o1;
                    child[1] = (Node)o2;
                    child[2] = (Node)o3;
                    break;
            }
        }

        /// <summary>
        /// First operand becomes val and the rest become three children. This matches FOR, which
        /// reads val as the loop variable and child[0..2] as start, end and body.
        /// </summary>
        public Node(Parser parser, int t, System.Object o2, System.Object o4, System.Object o6, System.Object o8)
        {
            type = t;
            switch (type)
            {
                default:
                    child = new Node[3];
                    val = o2;
                    child[0] = (Node)o4;
                    child[1] = (Node)o6;
                    child[2] = (Node)o8;
                    break;
            }
        }

        /// <summary>
        /// Matches STEP, which reads val as the loop variable, then start, end, step and body from
        /// child[0..3] in that order.
        /// </summary>
        public Node(Parser parser, int t, System.Object o2, System.Object o4, System.Object o6, System.Object o8, System.Object o10)
        {
            child = new Node[4];
            type = t;
            val = o2;
            child[0] = (Node)o4;
            child[1] = (Node)o6;
            child[2] = (Node)o8;
            child[3] = (Node)o10;
        }


        /// <summary>
        /// Expression types return their Value. Statement types such as STMT, VAR, VAR_ARRAY and
        /// OPEN leave d null, and so does any type with no case.
        /// </summary>
        public Value exec(WorkSpace ws)
        {

            // The log message string is built on every exec call, whether or not anything is
            // written.
            Logger.log(" exec " + Parser.getName(type) + " " + (val == null ? "" : val.ToString()));
            Value d = null;
            switch (type)
            {
                case E.ENTRYP: return Entryp(ws);
                case E.MINUS: d = Minus(ws);
                    break;
                case E.NEGATE: d = Negate(ws);
                    break;
                case E.PLUS: d = Plus(ws);
                    break;
                case E.MUL: d = Mul(ws);
                    break;
                case E.DIV: d = Div(ws);
                    break;
                case (int)E.Bool.TRUE:
                    d = Boolean(ws, true);
                    break;
                case (int)E.Bool.FALSE:
                    d = Boolean(ws, false);
                    break;
                case Lexer.NUMBER: d = Number(ws);
                    break;
                case Lexer.ID: d = Id(ws.Parser, ws);
                    break;
                case (int)E.OP.bool_op: d = Bool(ws);
                    break;
                case E.COMPLESSO: d = Predicate(ws);
                    break;
                case E.SELECT: d = Select(ws);
                    break;
                // Runs the single statement and drops its value.
                case E.STMT: child[0].exec(ws);
                    break;
                case E.CASEBLK: d = CaseBLK(ws);
                    break;
                // The right-hand side is evaluated first, then stored under the name object in
                // val.
                case E.VAR: ws.putVar(val, child[0].exec(ws));
                    break;
                case E.VAR_ARRAY:
                    Value index = child[0].exec(ws);
                    ws.putArrayElement(val, index, child[1].exec(ws));
                    break;
                case Lexer.STRING: d = String(ws);
                    break;
                case (int)E.OP.STRING_COMP: d = StringExp(ws, (int)E.OP.STRING_COMP);
                    break;
                case E.FORMAT: d = StringExp(ws, E.FORMAT);
                    break;
                case E.PRINT: d = Print(ws);
                    break;
                case E.INPUT: d = Input(ws);
                    break;
                case E.IFTHEN: d = Condition(ws, E.IFTHEN);
                    break;
                case E.CONDIZIONE: d = Condition(ws, E.CONDIZIONE);
                    break;
                case E.CONTINUE: d = Condition(ws, E.CONTINUE);
                    break;
                case E.BREAK: d = Condition(ws, E.BREAK);
                    break;
                case E.WHILE: d = Condition(ws, E.WHILE);
                    break;
                case E.DO: d = Condition(ws, E.DO);
                    break;
                case E.FOR: d = Condition(ws, E.FOR);
                    break;
                case E.STEP: d = Step(ws);
                    break;
                case E.STMTS: d = Stmts(ws);
                    break;
                case E.PARAM: d = Param(ws);
                    break;
                case E.CALLP: d = CallP(ws);
                    break;
                case E.BLK: d = Sub(ws);
                    break;
                
                // The first child must yield a Value with a usable SVal, and val must not be null.
                case E.OPEN: ws.openFile(child[0].exec(ws).SVal, val.ToString());
                    break;

                case E.EXIT: d = Error(ws);
                    break;
            }
            return d;
        }

        private Value Minus(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            // Left runs before right, so side effects occur in source order.
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            // Example: INT 7 and FLT 2.5 give FLT, so the result is 7.0 - 2.5 = 4.5.
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value(lval.FVal - val.FVal);
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value(lval.LVal - val.LVal);
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value(lval.IVal - val.IVal);
            }
            else
            {
                // Reached when getArithType finds no numeric pair, for instance text minus number.
                throw (new System.Exception("invalid operands " + lval.ToString() + " " + val.ToString()));
            }
        }

        private Value Plus(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            // Two texts concatenate before any numeric check, so "1" + "2" gives "12".
            if (lval.Type == Value.ObjectTypes.TXT && val.Type == Value.ObjectTypes.TXT)
            {
                return new Value(lval.SVal + val.SVal);
            }
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value(lval.FVal + val.FVal);
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value(lval.LVal + val.LVal);
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value(lval.IVal + val.IVal);
            }
            else
            {
                // A pair with no numeric type falls back to joining the operands' SVal texts
                // instead of throwing.
                return new Value(lval.SVal + val.SVal);
            }
        }

        private Value Mul(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            // Same type choice as Minus: FLT if either side is FLT, then INT, then LNG.
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value(lval.FVal * val.FVal);
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value(lval.LVal * val.LVal);
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value(lval.IVal * val.IVal);
            }
            else
            {
                throw (new System.Exception("invalid operands " + lval.ToString() + " " + val.ToString()));
            }
        }

        private Value Div(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            // The division operator is chosen by the operand type, so the INT branch divides using
            // the IVal operator, not FVal.
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value(lval.FVal / val.FVal);
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value(lval.LVal / val.LVal);
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value(lval.IVal / val.IVal);
            }
            else
            {
                throw (new System.Exception("invalid operands " + lval.ToString() + " " + val.ToString()));
            }
        }

        private Value Negate(WorkSpace ws)
        {
            Value val = null;
            val = child[0].exec(ws);
            // Only FLT, LNG and INT can be negated; any other operand type throws.
            if (val.Type == Value.ObjectTypes.FLT)
            {
                return new Value(-val.FVal);
            }
            else if (val.Type == Value.ObjectTypes.LNG)
            {
                return new Value(0 - val.LVal);
            }
            else if (val.Type == Value.ObjectTypes.INT)
            {
                return new Value(0 - val.IVal);
            }
            else
            {
                throw (new System.Exception("invalid operand " + val.ToString()));
            }
        }

        private Value Number(WorkSpace ws)
        {
            // A dot marks a float literal; anything else must fit Int32 or Parse throws
            // OverflowException. Float literals are parsed with the invariant culture, so the dot
            // is always the decimal point.
            if (val.ToString().IndexOf(".") != -1)
            {
                // Example: "3.5" becomes 3.5 as a double, while "12" takes the Int32 path. "1e5"
                // has no dot, so Int32.Parse rejects it with FormatException.
                double valore = Double.Parse(val.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                return new Value(valore);
            }
            return new Value(Int32.Parse(val.ToString()));
        }


        private Value Entryp(WorkSpace ws)
        {
            // Runs the whole program body.
            child[0].exec(ws);

            // Clears flags a top-level BREAK or CONTINUE left set, so they don't reach whatever
            // the workspace runs next.
            ws.breakFlag = false;
            ws.contFlag = false;


            return null;
        }

        private Value Boolean(WorkSpace ws, bool flag)
        {
            return new Value(flag);
        }

        private Value FileNumber(WorkSpace ws)
        {
            return new Value(val.ToString());
        }
        private Value Id(Parser parser, WorkSpace ws)
        {
            int libr = 0;
            Value valore_ritorno;

            // The upper-cased form is used only for the NULL test and the procedure lookup. getVar
            // receives the original val.
            string _val = val.ToString().ToUpper();

            // The word NULL, in any case, evaluates to the empty Value, not to a variable.
            if (val is string && _val == "NULL")
            {
                return new Value();
            }
            // Library names take precedence over procedures and variables of the same name. type
            // is swapped to the library code because ws.execLib receives this node, and it is
            // restored afterwards.
            if ((libr = WorkSpace.libraryContains(val)) != 0)
            {
                int tmp_tipo = type;
                type = libr;
                libr = 0;
                valore_ritorno = ws.execLib(this);
                type = tmp_tipo;
            }
            else if (ws.getProc(_val) != null)
            {

                // A procedure named without parentheses runs with no arguments. Its result is read
                // back from the variable that carries the procedure's own name.
                ws.getProc(_val).exec(ws);
                valore_ritorno = ws.getVar(val);
            }
            else if ((valore_ritorno = ws.getVar(val)) == null)
            {
                valore_ritorno = null;
            }

            // An unknown name, or one whose lookup yields null, evaluates to Value(0).
            if (valore_ritorno != null)
            {
                return valore_ritorno;
            }
            return new Value(0);
        }



        private Value Bool(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            // val holds the operator code as a boxed int, which the constructor taking int b
            // stores.
            switch ((int)this.val)
            {
                case (int)E.Bool.AND:
                    // Both operands are always evaluated before combining, so the right side's
                    // side effects happen even when the left side already decides the result.
                    lval = child[0].exec(ws);
                    val = child[1].exec(ws);
                    return new Value(lval.BVal && val.BVal);
                case (int)E.Bool.OR:
                    lval = child[0].exec(ws);
                    val = child[1].exec(ws);
                    return new Value(lval.BVal || val.BVal);
                case (int)E.Bool.XOR:
                    lval = child[0].exec(ws);
                    val = child[1].exec(ws);
                    // True when exactly one side is true: true XOR false gives true, true XOR true
                    // gives false.
                    return new Value((!lval.BVal && val.BVal) || (lval.BVal && !val.BVal));
                case (int)E.Bool.EXP:
                    lval = child[0].exec(ws);
                    val = child[1].exec(ws);
                    // True when both sides are equal: true EXP true and false EXP false give true,
                    // while true EXP false gives false.
                    return new Value((!lval.BVal && !val.BVal) || (lval.BVal && val.BVal));
                case (int)E.Bool.NOT:
                    lval = child[0].exec(ws);
                    return new Value(!lval.BVal);
                // An unrecognised operator code yields null, not a Value.
                default: return null;
            }
        }

        private Value Predicate(WorkSpace ws)
        {

            // Same boxed-int operator code as Bool; an unknown code returns null.
            switch ((int)val)
            {
                case (int)E.OP.EQ: return EQ(ws);
                case (int)E.OP.NE: return NE(ws);
                case (int)E.OP.GT: return GT(ws);
                case (int)E.OP.LT: return LT(ws);
                case (int)E.OP.GE: return GE(ws);
                case (int)E.OP.LE: return LE(ws);
                default: return null;
            }
        }

        private Value EQ(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);

            // NUL is tested before anything else: two NULs are equal, and NUL is never equal to a
            // non-NUL value.
            if (lval.Type == Value.ObjectTypes.NUL)
            {
                if (val.Type == Value.ObjectTypes.NUL)
                {
                    return new Value(true);
                }
                else
                {
                    return new Value(false);
                }
            }
            else if (val.Type == Value.ObjectTypes.NUL)
            {
                return new Value(false);
            }
            if (lval.Type == Value.ObjectTypes.TXT && val.Type == Value.ObjectTypes.TXT)
            {
                // Text equality ignores case, so "abc" EQ "ABC" is true.
                return new Value(lval.SVal.ToUpper().Equals(val.SVal.ToUpper()));
            }
            if (lval.Type == Value.ObjectTypes.OBJ && val.Type == Value.ObjectTypes.OBJ)
            {
                // Two OBJ values are compared with == on OVal.
                return new Value(lval.OVal == val.OVal);
            }
            // Mixed numbers compare after the type choice, so INT 2 EQ FLT 2.0 goes through FLT
            // and is true.
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value(lval.FVal == val.FVal);
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value(lval.LVal == val.LVal);
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value(lval.IVal == val.IVal);
            }
            else
            {
                // Any other pairing falls back to a case-insensitive comparison of the SVal texts.
                return new Value(lval.SVal.ToUpper().Equals(val.SVal.ToUpper()));
            }
        }

        private Value NE(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            // Unlike EQ, there is no NUL or OBJ branch, so such operands go through getArithType
            // and then the SVal fallback.
            if (lval.Type == Value.ObjectTypes.TXT && val.Type == Value.ObjectTypes.TXT)
            {
                return new Value(!lval.SVal.ToUpper().Equals(val.SVal.ToUpper()));
            }
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value(!(lval.FVal == val.FVal));
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value(!(lval.LVal == val.LVal));
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value(!(lval.IVal == val.IVal));
            }
            else
            {
                return new Value(!lval.SVal.ToUpper().Equals(val.SVal.ToUpper()));
            }
        }

        private Value GT(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            // Ordering works only on numeric operands; two texts, for example, throw.
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value((lval.FVal > val.FVal));
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value((lval.LVal > val.LVal));
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value((lval.IVal > val.IVal));
            }
            else
            {
                throw (new System.Exception("invalid operands GT " + lval.ToString() + " " + val.ToString()));
            }
        }

        private Value LT(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value((lval.FVal < val.FVal));
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value((lval.LVal < val.LVal));
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value((lval.IVal < val.IVal));
            }
            else
            {
                throw (new System.Exception("invalid operands LT " + lval.ToString() + " " + val.ToString()));
            }
        }

        private Value GE(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value((lval.FVal >= val.FVal));
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value((lval.LVal >= val.LVal));
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value((lval.IVal >= val.IVal));
            }
            else
            {
                throw (new System.Exception("invalid operands GE " + lval.ToString() + " " + val.ToString()));
            }
        }

        private Value LE(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            Value.ObjectTypes formato = getArithType(lval, val);
            if (formato == Value.ObjectTypes.FLT)
            {
                return new Value((lval.FVal <= val.FVal));
            }
            else if (formato == Value.ObjectTypes.LNG)
            {
                return new Value((lval.LVal <= val.LVal));
            }
            else if (formato == Value.ObjectTypes.INT)
            {
                return new Value((lval.IVal <= val.IVal));
            }
            else
            {
                throw (new System.Exception("invalid operands LE " + lval.ToString() + " " + val.ToString()));
            }
        }

        private Value Select(WorkSpace ws)
        {
            // The subject value stays on top of ws.stack while the case blocks in child[1] run, so
            // each CaseBLK can peek at it. It is popped afterwards.
            ws.stack.Add(child[0].exec(ws));
            child[1].exec(ws);
            SupportClass.StackSupport.Pop(ws.stack);
            return new Value();
        }

        private Value CaseBLK(WorkSpace ws)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            // Peeks at the SELECT subject without popping; Select owns the push and the pop.
            val = ws.stack[ws.stack.Count - 1];
            if (lval.Type == Value.ObjectTypes.TXT && val.Type == Value.ObjectTypes.TXT)
            {
                // Text labels match the subject without regard to case.
                if (lval.SVal.ToUpper().Equals(val.SVal.ToUpper()))
                {
                    // On a match this block's body runs and the chain stops, so only the first
                    // matching case executes.
                    return child[1].exec(ws);
                }
                else if (this.val != null)
                {
                    ((Node)this.val).exec(ws);
                }
            }
            else
            {
                Value _lval = child[0].exec(ws);
                // A numeric label is compared with the subject's FVal: an INT label through IVal,
                // a FLT label through FVal.
                if (_lval.Type == Value.ObjectTypes.INT && _lval.IVal == ws.stack[ws.stack.Count - 1].FVal)
                {
                    return child[1].exec(ws);
                }
                else if (_lval.Type == Value.ObjectTypes.FLT && _lval.FVal == ws.stack[ws.stack.Count - 1].FVal)
                {
                    return child[1].exec(ws);
                }
                else if (this.val != null)
                {
                    ((Node)this.val).exec(ws);
                }
            }
            return new Value();
        }

        private Value String(WorkSpace ws)
        {
            return new Value(val.ToString());
        }


        private Value StringExp(WorkSpace ws, int type)
        {
            Value val = null;
            Value lval = null;
            lval = child[0].exec(ws);
            val = child[1].exec(ws);
            if (type == (int)E.OP.STRING_COMP)
            {
                // Joins the two operands' ToString texts directly.
                return new Value(lval.ToString() + val.ToString());
            }
            else if (type == E.FORMAT)
            {
                // Joins with three spaces, so "a" and "b" give "a   b".
                return new Value(lval.ToString() + "   " + val.ToString());
            }
            return null;
        }

        private Value Input(WorkSpace ws)
        {
            // The prompt is the first child's SVal followed by "?", for example "Name?".
            String prompt = "?";
            if ((child != null && child[0] != null))
            {
                prompt = child[0].exec(ws).SVal + prompt;
            }

            StringBuilder retString = new StringBuilder();
            String s = "";
            if ((child != null && child.Length > 1 && child[1] != null))
            {
                Value val = (Value)child[0].exec(ws);
                s = val.SVal;
                retString.Append(s);
            }

            return new Value(s);
        }

        private Value Condition(WorkSpace ws, int type)
        {
            switch (type)
            {
                #region WHILE
                case E.WHILE:
                    // The condition is re-evaluated before every pass.
                    while (child[0].exec(ws).BVal)
                    {
                        child[1].exec(ws);
                        // CONTINUE only ends the rest of the current pass (Stmts stops when it
                        // sees the flag), so the flag is cleared here.
                        if (ws.contFlag)
                        {
                            ws.contFlag = false;
                        }
                        if (ws.breakFlag)
                        {
                            // The break flag is cleared as the loop exits, so BREAK leaves only
                            // the innermost loop.
                            ws.breakFlag = false;
                            return null;
                        }
                    }
                    break;
                #endregion
                
                #region IFTHEN
                case E.IFTHEN:
                    if (child[0].exec(ws).BVal)
                    {
                        child[1].exec(ws);
                    }
                    else
                    {
                        // A false condition returns null, while a true one ends with an empty
                        // Value.
                        return null;
                    }
                    break;
                #endregion

                #region CONDIZIONE
                case E.CONDIZIONE:
                    if (child[0].exec(ws).BVal)
                    {
                        child[1].exec(ws);
                    }
                    else
                    {
                        child[2].exec(ws);
                    }
                    break;
                #endregion

                #region CONTINUE
                // CONTINUE and BREAK only set flags; Stmts skips the remaining statements, and the
                // nearest loop clears the flag.
                case E.CONTINUE: ws.contFlag = true;
                    break;
                #endregion
                
                #region DO_LOOP
                case E.DO:
                    do
                    {
                        // The body runs before the first test, so a DO loop always runs at least
                        // once.
                        child[1].exec(ws);
                        if (ws.contFlag)
                        {
                            ws.contFlag = false;
                        }
                        if (ws.breakFlag)
                        {
                            ws.breakFlag = false;
                            return null;
                        }
                    } while (child[0].exec(ws).BVal);
                    break;
                #endregion
                
                #region BREAK
                case E.BREAK: ws.breakFlag = true;
                    break;
                #endregion

                #region FOR
                case E.FOR:
                    // The start value's type picks an integer or a floating loop. Any other start
                    // type runs no passes.
                    Value valore = child[0].exec(ws);
                    if (valore.Type == Value.ObjectTypes.INT)
                    {
                        int start = valore.IVal;
                        // The end bound in child[1] is re-evaluated on every pass, so a body that
                        // changes it changes the number of passes. Example: start 1, end 3 gives
                        // 1, 2, 3.
                        for (int i = start; i <= child[1].exec(ws).IVal; i++)
                        {
                            // The loop variable is rewritten from i on every pass, so the body
                            // assigning to it does not change the count.
                            ws.putVar(val, new Value(i));
                            child[2].exec(ws);
                            if (ws.contFlag)
                            {
                                ws.contFlag = false;
                            }
                            if (ws.breakFlag)
                            {
                                ws.breakFlag = false;
                                return null;
                            }
                        }
                    }
                    else if (valore.Type == Value.ObjectTypes.FLT)
                    {
                        double start = valore.FVal;
                        // The step is always 1. Example: start 0.5, end 2 gives 0.5 and 1.5.
                        for (double i = start; i <= child[1].exec(ws).FVal; i++)
                        {
                            ws.putVar(val, new Value(i));
                            child[2].exec(ws);
                            if (ws.contFlag)
                            {
                                ws.contFlag = false;
                            }
                            if (ws.breakFlag)
                            {
                                ws.breakFlag = false;
                                return null;
                            }
                        }
                    }
                    break;
                #endregion
            }
            return new Value();

        }

        private Value Step(WorkSpace ws)
        {
            Value val = child[0].exec(ws);
            if (val.Type == Value.ObjectTypes.INT)
            {
                int i = val.IVal;
                // Unlike FOR, the end and step are evaluated once, before the loop starts.
                int step = (int)child[2].exec(ws).IVal;
                int max = (int)child[1].exec(ws).IVal;
                // Counts downward for a negative step and upward otherwise; a zero step never
                // ends.
                for (; step < 0 ? i >= max : i <= max; i += step)
                {
                    ws.putVar(this.val, new Value(i));
                    child[3].exec(ws);
                    if (ws.contFlag)
                    {
                        ws.contFlag = false;
                    }
                    if (ws.breakFlag)
                    {
                        ws.breakFlag = false;
                        return null;
                    }
                }
            }
            else if (val.Type == Value.ObjectTypes.FLT)
            {
                double i = val.FVal;
                double step = child[2].exec(ws).FVal;
                double max = child[1].exec(ws).FVal;
                // Example: start 0, end 1, step 0.25 gives 0, 0.25, 0.5, 0.75, 1.
                for (; step < 0 ? i >= max : i <= max; i += step)
                {
                    ws.putVar(this.val, new Value(i));
                    child[3].exec(ws);
                    if (ws.contFlag)
                    {
                        ws.contFlag = false;
                    }
                    if (ws.breakFlag)
                    {
                        ws.breakFlag = false;
                        return null;
                    }
                }
            }
            else
            {
                // Only an INT or FLT start value is accepted.
                throw (new System.Exception("invalid operand for .. step"));
            }
            return new Value();
        }

        private Value Stmts(WorkSpace ws)
        {
            // child[1] runs before child[0], which holds the rest of the statement list.
            child[1].exec(ws);
            // A pending CONTINUE or BREAK skips the rest of the list and leaves the flag set, for
            // the enclosing loop or procedure to clear.
            if (ws.contFlag)
            {
                return null;
            }
            if (ws.breakFlag)
            {
                return null;
            }
            if (child[0] != null)
            {
                child[0].exec(ws);
            }
            return new Value();
        }

        private Value Param(WorkSpace ws)
        {
            // Walks the argument chain: each node holds one argument expression in child[0] and
            // the next PARAM node in child[1].
            Node gt = this;
            ws.paramNumber = 0;
            // Arguments are pushed in source order, so for f(1, 2, 3) the stack gets 1, 2, 3 and
            // paramNumber ends at 3.
            ws.stack.Add(gt.child[0].exec(ws));
            ws.paramNumber++;
            while (gt.child[1] != null)
            {
                gt = gt.child[1];
                ws.stack.Add(gt.child[0].exec(ws));
                ws.paramNumber++;
            }

            return new Value();
        }

        private Value CallP(WorkSpace ws)
        {
            int libr = 0;
            Node proc = null;
            // Library names win over procedures, with the same temporary type swap as Id.
            if ((libr = WorkSpace.libraryContains(val)) != 0)
            {
                int tmp_tipo = type;
                type = libr;
                libr = 0;

                Value v = ws.execLib(this);
                type = tmp_tipo;
                return v;
            }
            else if ((proc = ws.getProc(val.ToString())) != null)
            {
                Node proc2 = null;
                Node _param = null;
                System.Collections.ArrayList _atmp = null;

                // Parameters are bound only when the call has an argument list and the procedure
                // declares parameters.
                if ((child != null) && (proc.child[1] != null))
                {
                    proc2 = proc.child[1];
                    _param = child[0];
                    // Evaluates the arguments onto ws.stack through Param.
                    _param.exec(ws);

                    // Collects the parameter names in declaration order.
                    _atmp = new System.Collections.ArrayList();
                    _atmp.Add(proc2.val);
                    while (proc2.child[0] != null)
                    {
                        proc2 = proc2.child[0];
                        _atmp.Add(proc2.val);
                    }

                    // Names and arguments are both popped from the end, so they pair up. For
                    // parameters (a, b) and arguments (1, 2), b gets 2 and then a gets 1. The
                    // counts must match: extra arguments stay on ws.stack, and too few take older
                    // stack entries or make Pop throw on an empty stack.
                    while (_atmp.Count > 0)
                    {
                        ws.putVar(SupportClass.StackSupport.Pop(_atmp), SupportClass.StackSupport.Pop(ws.stack));
                    }
                }


                proc.exec(ws);
                // The result is the variable named after the procedure. It is deleted afterwards,
                // so the next call does not start with a leftover result.
                Value retValue = ws.getVar(val);
                ws.delVar(val);
                return retValue;
            }
            else if (ws.getSymTab().ContainsKey(val.ToString().ToUpper()))
            {
                if (child == null)
                {
                    ws.error("[ERROR] UNKOWN: " + val + "()");
                    ws.contFlag = false;
                    ws.breakFlag = true;
                    return null;
                }
                child[0].exec(ws);
                return new Value();
            }
            // A name found nowhere is reported, and then the call throws.
            ws.error(" no value in " + val.ToString());
            throw new System.Exception(" not found " + val);
        }

        private Value Sub(WorkSpace ws)
        {
            // The procedure body runs, and then both flags are cleared so a BREAK inside the
            // procedure does not end a loop in the caller.
            child[0].exec(ws);
            ws.breakFlag = false;
            ws.contFlag = false;
            return new Value();
        }

        private Value Error(WorkSpace ws)
        {
            ErrorNode _gt;
            _gt = (ErrorNode)child[0];
            // Reports the position as " @ row col" followed by a newline.
            ws.error(" @ " + _gt.row + " " + _gt.col + "\n");
            return new Value();
        }

        private Value Print(WorkSpace ws)
        {
            Node _node = child[0];
            ws.print(_node.exec(ws).ToString());
            return new Value();
        }

        internal static Value.ObjectTypes getArithType(Value lval, Value rval)
        {
            // Precedence: FLT if either side is FLT and the other is numeric, then INT, then LNG.
            // So INT with LNG gives INT, because the INT checks come first.
            if (lval.Type == Value.ObjectTypes.FLT && rval.Numeric)
            {
                return Value.ObjectTypes.FLT;
            }
            else if (lval.Numeric && rval.Type == Value.ObjectTypes.FLT)
            {
                return Value.ObjectTypes.FLT;
            }
            else if (lval.Type == Value.ObjectTypes.INT && rval.Numeric)
            {
                return Value.ObjectTypes.INT;
            }
            else if (lval.Numeric && rval.Type == Value.ObjectTypes.INT)
            {
                return Value.ObjectTypes.INT;
            }
            else if (lval.Type == Value.ObjectTypes.LNG && rval.Numeric)
            {
                return Value.ObjectTypes.LNG;
            }
            else if (lval.Numeric && rval.Type == Value.ObjectTypes.LNG)
            {
                return Value.ObjectTypes.LNG;
            }
            else if (lval.Numeric && rval.Numeric)
            {
                // Two numeric values of some other type are handled as FLT.
                return Value.ObjectTypes.FLT;
            }
            // No numeric pair gives the enum's zero value; callers take their fallback branch
            // unless that equals FLT, LNG or INT.
            return 0;
        }
    }
}
