namespace Bravinix.TalroVik
{
    /// <summary>
    /// Token numbers of the reserved words, as WorkSpace.lookup returns them. Any other word is
    /// s_ID. The numbers are the parser's token numbers, so the lexer hands them on unchanged.
    /// </summary>
    public class SYMBOL
    {
        public const short s_ID = 259;
        public const short s_SUB = 263;
        public const short s_NEXT = 265;
        public const short s_LOOP = 267;
        public const short s_UNTIL = 268;
        public const short s_SELECT = 271;
        public const short s_CASE = 272;
        public const short s_TRUE = 274;
        public const short s_FALSE = 275;
        public const short s_OPEN = 279;
        public const short s_AS = 280;
        public const short s_WEND = 295;
        public const short s_CALL = 301;
        public const short s_PRINT = 306;
        public const short s_IF = 308;
        public const short s_THEN = 309;
        public const short s_ELSE = 310;
        public const short s_END = 311;
        public const short s_FOR = 312;
        public const short s_TO = 313;
        public const short s_STEP = 314;
        public const short s_OR = 318;
        public const short s_AND = 319;
        public const short s_XOR = 320;
        public const short s_XNOR = 321;
        public const short s_NOT = 322;
        public const short s_BREAK = 323;
        public const short s_CONTINUE = 324;
        public const short s_DO = 329;
        public const short s_WHILE = 330;
    }
}
