// Stand-in for OpenNETCF.Diagnostics.FileVersionInfo: hands on to the framework's own.
namespace OpenNETCF.Diagnostics
{
    public class FileVersionInfo
    {
        private System.Diagnostics.FileVersionInfo info;

        private FileVersionInfo(System.Diagnostics.FileVersionInfo info)
        {
            this.info = info;
        }

        public static FileVersionInfo GetVersionInfo(string fileName)
        {
            return new FileVersionInfo(System.Diagnostics.FileVersionInfo.GetVersionInfo(fileName));
        }
    }
}
