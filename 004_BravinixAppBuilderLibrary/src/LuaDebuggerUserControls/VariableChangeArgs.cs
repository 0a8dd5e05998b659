/*
 * Carries an edited local variable's name, new value and type code.
 */
namespace Bravinix.AppBuilder.Library.LuaDebuggerUserControls
{
	public class VariableChangeArgs
	{
		public string VariableName;
		public string NewValue;
		public string TypeString;
		
		public VariableChangeArgs()
		{
		}
	}
	
}
