/*
 * Edits a map project's connect string through a modal dialog in a property grid. EditValue fills
 * frmEditConnectString from the project's selected database info, decrypting the stored ODBC
 * password first. On OK it writes the dialog fields back, re-encrypts the password, marks the
 * project dirty and returns the dialog's connect string. Cancel, or a missing editor service,
 * returns the value unchanged.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using AESEncryption;
using Bravinix.ProjectObjectModel;
using System.Windows.Forms.Design;

namespace Bravinix.AppBuilder.Library
{
    public class ConnectStringTypeEditor : UITypeEditor
    {
        IWindowsFormsEditorService editorService;

        /// <summary>
        /// Modal makes the property grid show an ellipsis button, and that button calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(
                      ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override Object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, Object value)
        {
            if (provider != null)
            {
                editorService = provider.GetService(
                  typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }
            // The edited object must be a MapProjectProperty; its project supplies and receives
            // every field the dialog shows.
            mapProject project = ((MapProjectProperty)context.Instance).MapProject;
            if (editorService != null)
            {
                
                string oldConnectString = (string)value;
                
                frmEditConnectString frm = new frmEditConnectString();
                frm.ConnectString = oldConnectString;               
                frm.ServerType = project.dbservertype;
                frm.ConnectString = oldConnectString;
                frm.DataBaseName = project.seldbinfo.ODBCDatabaseName;
                frm.Password = EncryptDecrypt.decrypt2(project.seldbinfo.ODBCPasswordEnc);
                frm.UserName = project.seldbinfo.ODBCUserName;
                frm.DSN = project.seldbinfo.DSN;
                frm.isConnectionStringSpecified = project.seldbinfo.isConnectStringEdited;
                // Only OK copies the dialog back, so on cancel the project and its dirty flag stay
                // untouched.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    project.seldbinfo.DSN = frm.DSN;
                    project.seldbinfo.ODBCDatabaseName = frm.DataBaseName;
                    // The project keeps the password encrypted, so it is stored with encrypt2 to
                    // match the decrypt2 used when the dialog was filled.
                    project.seldbinfo.ODBCPasswordEnc = EncryptDecrypt.encrypt2(frm.Password);
                    project.seldbinfo.ODBCUserName = frm.UserName;
                    project.dbservertype = frm.ServerType;
                    project.seldbinfo.isConnectStringEdited = frm.isConnectionStringSpecified;
                    project.dirty = true;
                    return frm.ConnectString;
                }
                // return the value unchanged
                return oldConnectString;
            }
            // return the value unchanged
            return value;
        }
        
        /// <summary>
        /// False means the grid draws no preview box next to the value.
        /// </summary>
        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
