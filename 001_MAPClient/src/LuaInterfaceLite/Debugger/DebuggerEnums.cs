/*
 * Enums for the Lua debugger: its state, the actions it can be asked to take, and the status it
 * reports.
 */
namespace LuaInterfaceLite.Debugger
{
	/// <summary>
	/// Debugger Enums
	/// </summary>
	public enum LuaDebuggerState
	{
		Disabled = 0,
		Running = 1,
		Stopped = 2,
	}
	/// <summary>
	/// Debugger Actions
	/// </summary>
	public enum DebuggerActions
	{ 
		Run = 0,
		Stop = 1,
		StepInto = 2,
		StepOver = 3,
		StepOut = 4
	}

	/// <summary>
	/// The numbering differs from DebuggerActions: Run is 0 there and 2 here.
	/// </summary>
	public enum DebuggerStatusAction
	{ 
		Started = 0,
		BreakPoint = 1,
		Run = 2,
		StepInto = 3,
		StepOut = 4,
		StepOver = 5,
		Stop = 6
	}

	
}
