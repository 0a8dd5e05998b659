namespace Bravinix.TalroVik
{
    /// <summary>
    /// Node types of the parse tree, in the parser's token number space so Parser.getName names
    /// them too. A node built for a keyword uses the keyword's token number.
    /// </summary>
    public class E
    {
        public const int SELECT = SYMBOL.s_SELECT;
        public const int OPEN = SYMBOL.s_OPEN;
        /// <summary>
        /// Built through Node's three-argument constructor case 305: val is the next case block,
        /// child 0 the case value and child 1 the body.
        /// </summary>
        public const int CASEBLK = 305;
        public const int PRINT = SYMBOL.s_PRINT;
        public const int IFTHEN = SYMBOL.s_IF;
        public const int FOR = SYMBOL.s_FOR;
        public const int STEP = SYMBOL.s_STEP;
        public const int BREAK = SYMBOL.s_BREAK;
        public const int CONTINUE = SYMBOL.s_CONTINUE;
        public const int DO = SYMBOL.s_DO;
        public const int WHILE = SYMBOL.s_WHILE;
        public const int ENTRYP = 331;
        public const int BLK = 332;
        public const int STMTS = 333;
        public const int STMT = 334;
        public const int VAR = 335;
        public const int VAR_ARRAY = 336;
        public const int CALLP = 337;
        public const int PARAM = 338;
        public const int MINUS = 339;
        public const int NEGATE = 340;
        public const int PLUS = 341;
        public const int MUL = 342;
        public const int DIV = 343;
        public const int COMPLESSO = 344;
        public const int FORMAT = 345;
        public const int INPUT = 346;
        public const int CONDIZIONE = 347;
        public const int EXIT = 348;

        /// <summary>
        /// TRUE and FALSE are node types; the others are the operator codes a bool_op node keeps
        /// in val. Each is the token number of its keyword (EXP is XNOR).
        /// </summary>
        public enum Bool
        {
            TRUE = SYMBOL.s_TRUE,
            FALSE = SYMBOL.s_FALSE,
            AND = SYMBOL.s_AND,
            OR = SYMBOL.s_OR,
            XOR = SYMBOL.s_XOR,
            EXP = SYMBOL.s_XNOR,
            NOT = SYMBOL.s_NOT
        }

        /// <summary>
        /// bool_op and STRING_COMP are node types; EQ to LE are the comparison codes a COMPLESSO
        /// node keeps in val.
        /// </summary>
        public enum OP
        {
            bool_op = 349,
            EQ,
            NE,
            GT,
            LT,
            GE,
            LE,
            STRING_COMP
        }
    }
}
