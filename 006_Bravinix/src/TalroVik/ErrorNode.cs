/*
 * Carries the row and column of a parse error so that an EXIT node can report them.
 */
namespace Bravinix.TalroVik

{
    public class ErrorNode : Node
    {

        internal int row;
        internal int col;

        public ErrorNode(Parser parser ,object o1, object o2):
            base(parser  )
        {

            row = (int)o1;
            col = (int)o2; 
        }
    }
}
