/*
 * Holds a file name and a line number, each with its own get and set method.
 */
namespace MAPClient
{
  public class Breakpoint
  {
    private string fileName;
    private int lineNumber;

    /// <summary>
    /// Neither value is checked, so a null name or a negative line number is stored as given.
    /// </summary>
    public Breakpoint(string fileName, int lineNumber)
    {
      this.fileName = fileName;
      this.lineNumber = lineNumber;
    }

    public string getFileName()
    {
      return this.fileName;
    }
    public void setFileName(string fileName)
    {
      this.fileName = fileName;
    }
    public int getLineNumber()
    {
      return this.lineNumber;
    }
    public void setLineNumber(int lineNumber)
    {
      this.lineNumber = lineNumber;
    }
  }
}
