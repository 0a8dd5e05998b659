/*
 * Builds a SOAP client proxy at run time from a web service's WSDL and treats the types of that
 * proxy as tables. The constructor starts a BackgroundWorker and then shows a modal progress form,
 * so it returns only once that form is closed. The worker downloads and parses the description,
 * imports it into a CodeDOM unit, compiles that unit in memory and stores the resulting assembly.
 * It sends progress text to the form through ReportProgress. The completion handler closes the
 * form only when an assembly exists, and getTableNames and DBTableWebService read that assembly
 * afterwards.
 */
using System;
using System.Reflection;
using System.Web.Services.Description;
using System.Net;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace Bravinix.DBMetadata
{
    public class DBDatabaseWebService : DBDatabase
    {
        DBServerWebService dbServer;
        ProgressForm progressfrm;
        BackgroundWorker worker = new BackgroundWorker();

        private string sdName;
        private Assembly assembly;

        private Type service;

        /// <summary>
        /// Passes an empty name to the base class; tables are found by type name instead.
        /// </summary>
        public DBDatabaseWebService(DBServerWebService srv)
            : base("")
        {
            this.dbServer = srv;
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            this.progressfrm = new ProgressForm("Accessing web service, please wait");
            this.assembly = null;
            worker.RunWorkerAsync();
            // Blocks here until the form is closed; the completion handler closes it only after a
            // successful build.
            progressfrm.ShowDialog();
        }

        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When the build failed, the assembly is still null and the form stays open showing
            // the reported messages; exceptions from Close are ignored.
            if (this.assembly != null)
            {
                try
                {
                    this.progressfrm.Close();
                }
                catch (Exception )
                {

                }
            }
        }

        public Assembly getAssembly()
        {
            return this.assembly;
        }

        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressfrm.addText(e.UserState.ToString());
            // Pumps pending window messages so the added text is painted while the modal form is
            // waiting.
            System.Windows.Forms.Application.DoEvents();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // dbServer.Connect is the URL of the WSDL document. Only the first service it
                // describes is used, and that service's name is later the type name looked up in
                // the compiled assembly.
                Uri sUri = new Uri(dbServer.Connect);
                WebRequest wReq = WebRequest.Create(sUri);
                Stream objStrm = wReq.GetResponse().GetResponseStream();
                ServiceDescription sd = ServiceDescription.Read(objStrm);
                this.sdName = sd.Services[0].Name;
                worker.ReportProgress(20, "Generating Proxy \r\n");
                ServiceDescriptionImporter sdi = new ServiceDescriptionImporter();
                sdi.AddServiceDescription(sd, String.Empty, String.Empty);
                sdi.ProtocolName = "Soap";
                sdi.CodeGenerationOptions = CodeGenerationOptions.GenerateProperties;
                worker.ReportProgress(30, "Generating assembly  \r\n");
                CodeNamespace cn = new CodeNamespace();
                CodeCompileUnit ccup = new CodeCompileUnit();
                ccup.Namespaces.Add(cn);

                // Any import warning skips compilation: the warning flags are reported and
                // assembly stays null, so getTableNames returns an empty array.
                ServiceDescriptionImportWarnings sdiret = sdi.Import(cn, ccup);
                if (sdiret == 0)
                {
                    StringWriter sw = new StringWriter(System.Globalization.CultureInfo.CurrentCulture);
                    CSharpCodeProvider cscp = new CSharpCodeProvider();
                    cscp.GenerateCodeFromNamespace(cn, sw, new CodeGeneratorOptions());
                    

                    worker.ReportProgress(40, "Compiling assembly \r\n");
                    String[] references =
                    {
                        "System.Web.Services.dll",
                        "System.Xml.dll",
                        "System.Data.dll"
                    };
                    CompilerParameters parameters = new CompilerParameters(references);
                    parameters.GenerateExecutable = false;
                    parameters.GenerateInMemory = true;
                    parameters.TreatWarningsAsErrors = false;
                    parameters.WarningLevel = 4;
                    CompilerResults r = new CompilerResults(new TempFileCollection());
                    r = cscp.CompileAssemblyFromDom(parameters, new CodeCompileUnit[] { ccup });
                    if (r.Errors.HasErrors)
                    {
                        foreach (Object o in r.Errors)
                        {
                            worker.ReportProgress(90, o.ToString());
                        }
                    }
                    assembly = r.CompiledAssembly;
                    this.service = assembly.GetType(this.sdName);
                }
                else
                {
                    worker.ReportProgress(100, sdiret);
                }
            }
            catch (Exception ec)
            {
                // Any failure, from the download to the type lookup, ends up here as a message
                // plus the full exception text.
                worker.ReportProgress(100, "\r\n" + ec.Message + "\r\n\r\n" + ec.ToString());
            }
        }

        protected override DBTable loadTable(string strTable, string actualtblname)
        {
            return new DBTableWebService(strTable, actualtblname, this);
        }

        public string[] getDatabaseNames()
        {
            return new string[] { };
        }

        public override string[] getTableNames()
        {
            // Returns the simple name of every exported proxy type, the service class included, in
            // the order reflection gives them.
            if (this.assembly != null)
            {
                String[] types = null;
                Type[] t = assembly.GetExportedTypes();
                types = new String[t.Length];
                int i = 0;
                foreach (Type type in t)
                {
                    types[i++] = type.Name;
                }
                return types;
            }

            return new string[] { }; 
        }

    }

}
