/*
 * Lists the states and step commands a debugger status can report.
 */
namespace Bravinix.AppBuilder.Library
{
    public enum DebuggerStatusAction
    {
        Started,
        BreakPoint,
        Run,
        StepInto,
        StepOut,
        StepOver,
        Stop
    }
}
