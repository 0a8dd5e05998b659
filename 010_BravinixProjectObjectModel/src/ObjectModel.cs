using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using AESEncryption;

namespace Bravinix.ProjectObjectModel
{
#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategory("code")]
    public class mapResourceItem : mapObject
    {

        private string idField;

        private string valField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((this.project != null) && (this.idField != value))
                {
                    project.dirty = true;
                }
                this.idField = value;
                this.notifyChange("idField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string val
        {
            get
            {
                return this.valField;
            }
            set
            {
                if ((this.project != null) && (this.valField != value))
                {
                    project.dirty = true;
                }
                this.valField = value;
                this.notifyChange("valField");
            }
        }

        public mapResourceItem deepcopy()
        {
            return null;
        }

        public override void DeleteMe()
        {
            throw new System.Exception();
        }



        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this.project = project;
            _parent = p;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategory("code")]
    public class mapLanguageResource : mapObject
    {

        private mapResourceItem[] itemsField;

        private string idField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        Dictionary<string, string> m_resources = null;

        [System.Xml.Serialization.XmlElementAttribute("items", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapResourceItem[] items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                if ((this.project != null) && (this.itemsField != value))
                {
                    project.dirty = true;
                }
                this.itemsField = value;
                this.notifyChange("itemsField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((this.project != null) && (this.idField != value))
                {
                    project.dirty = true;
                }
                this.idField = value;
                this.notifyChange("idField");
            }
        }

        internal Dictionary<string, string> getResources()
        {
            if (m_resources == null)
                m_resources = new Dictionary<string, string>();
            return m_resources;
        }
        internal void ClearResources()
        {
            m_resources = null;
        }
        public override mapObject deepcopyArray()
        {
            return null;
        }

        public void afterLoad()
        {
            m_resources = new Dictionary<string,string>();
            if (items != null)
                foreach (mapResourceItem it in items)
                    m_resources.Add(it.id, it.val);
        }
        /// <summary>
        /// Allows to quickly set a resource string by this language
        /// </summary>
        /// <param name="resid">The resource id</param>
        /// <param name="value">The resource string value in this language</param>
        public void setResourceString(string resid, string value)
        {
            if (m_resources == null)
                m_resources = new Dictionary<string, string>();

            if (this.ContainsKey(resid))
            {
                for (int i = 0; i < items.Length; ++i)
                    if (items[i].id == resid)
                        items[i].val = value;
            }
            else //create new entry
            {
                mapResourceItem o = new mapResourceItem();
                o.id = resid;
                o.val = value;
                items = mapArrays.InsertAtEnd<mapResourceItem>(items, o);
            }

            m_resources[resid] = value;
            project.dirty = true;
        }

        public bool ContainsKey(string resid)
        {
            if (m_resources == null)
                return false;
            if (!m_resources.ContainsKey(resid))
                return false;
            return true;
        }
        public string getResourceString(string res)
        {
            if (!this.ContainsKey(res))
                return null;
            return m_resources[res];
        }
        internal void removeResource(string res)
        {
            m_resources.Remove(res);
        }

        public override void DeleteMe()
        {
            throw new System.Exception();
        }
        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }
        internal void buildDictionary()
        {
            this.m_resources = new Dictionary<string, string>();
            if (items != null)
                foreach (mapResourceItem mri in items)
                {
                    m_resources[mri.id] = mri.val;
                }
        }

        public override string ToString()
        {
            return id;
        }
        public override void setParentReferences(mapObject p, mapProject project)
        {
            this.project = project;
            _parent = p;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategory("code")]
    public class mapDBInfo : mapObject
    {

        private bool isConnectStringEditedField;

        private string connectStringField;

        private string connectStringEncField;

        private string oDBCDatabaseNameField;

        private string oDBCUserNameField;

        private string oDBCPasswordField;

        private string oDBCPasswordEncField;

        private string dSNField;

        public mapDBInfo()
        {
            this.isConnectStringEditedField = false;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool isConnectStringEdited
        {
            get
            {
                return this.isConnectStringEditedField;
            }
            set
            {
                if ((this.project != null) && (this.isConnectStringEditedField != value))
                {
                    project.dirty = true;
                }
                this.isConnectStringEditedField = value;
                this.notifyChange("isConnectStringEditedField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ConnectString
        {
            get
            {
                return this.connectStringField;
            }
            set
            {
                if ((this.project != null) && (this.connectStringField != value))
                {
                    project.dirty = true;
                }
                this.connectStringField = value;
                this.notifyChange("connectStringField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ConnectStringEnc
        {
            get
            {
                return this.connectStringEncField;
            }
            set
            {
                if ((this.project != null) && (this.connectStringEncField != value))
                {
                    project.dirty = true;
                }
                this.connectStringEncField = value;
                this.notifyChange("connectStringEncField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ODBCDatabaseName
        {
            get
            {
                return this.oDBCDatabaseNameField;
            }
            set
            {
                if ((this.project != null) && (this.oDBCDatabaseNameField != value))
                {
                    project.dirty = true;
                }
                this.oDBCDatabaseNameField = value;
                this.notifyChange("oDBCDatabaseNameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ODBCUserName
        {
            get
            {
                return this.oDBCUserNameField;
            }
            set
            {
                if ((this.project != null) && (this.oDBCUserNameField != value))
                {
                    project.dirty = true;
                }
                this.oDBCUserNameField = value;
                this.notifyChange("oDBCUserNameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ODBCPassword
        {
            get
            {
                return this.oDBCPasswordField;
            }
            set
            {
                if ((this.project != null) && (this.oDBCPasswordField != value))
                {
                    project.dirty = true;
                }
                this.oDBCPasswordField = value;
                this.notifyChange("oDBCPasswordField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ODBCPasswordEnc
        {
            get
            {
                return this.oDBCPasswordEncField;
            }
            set
            {
                if ((this.project != null) && (this.oDBCPasswordEncField != value))
                {
                    project.dirty = true;
                }
                this.oDBCPasswordEncField = value;
                this.notifyChange("oDBCPasswordEncField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DSN
        {
            get
            {
                return this.dSNField;
            }
            set
            {
                if ((this.project != null) && (this.dSNField != value))
                {
                    project.dirty = true;
                }
                this.dSNField = value;
                this.notifyChange("dSNField");
            }
        }

        public override void DeleteMe()
        {
            return;
        }



        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }

        override public void notifyChange(string propname)
        {
            if (project != null)
                project.resetDbDatabase();
            base.notifyChange(propname);
        }

        public override string ToString()
        {
            return "mapDBInfo";
        }
        public string decryptedConnectString()
        {
            if ((ConnectStringEnc == null) || (ConnectStringEnc == ""))
                return "";
            return EncryptDecrypt.decrypt2(ConnectStringEnc);
        }
        public void encryptConnectString(string val)
        {
            ConnectStringEnc = EncryptDecrypt.encrypt2(val);
        }
        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
            // if any password are in plain text, change them into encrypted
            if (ConnectStringEnc == null && !IsEmpty(ConnectString))
            {
                ConnectStringEnc = EncryptDecrypt.encrypt2(ConnectString);
                ConnectString = null;
            }

            if (ODBCPasswordEnc == null && !IsEmpty(ODBCPassword))
            {
                ODBCPasswordEnc = EncryptDecrypt.encrypt2(ODBCPassword);
                ODBCPassword = null;
            }
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategory("code")]
    public class namevaluepair : mapObject
    {

        private string nameField;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.project != null) && (this.nameField != value))
                {
                    project.dirty = true;
                }
                this.nameField = value;
                this.notifyChange("nameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                if ((this.project != null) && (this.valueField != value))
                {
                    project.dirty = true;
                }
                this.valueField = value;
                this.notifyChange("valueField");
            }
        }

        public override void DeleteMe()
        {
            return;
        }



        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategory("code")]
    public class mapDeploy : mapObject
    {

        private namevaluepair[] paramsField;

        private string nameField;

        private string dbjdbcurlField;

        private string dbmachinenameField;

        private string dbusernameField;

        private string dbpasswordField;

        private string dbpasswordencField;

        private string dbdatabasenameField;

        private string dataserverurlField;

        private string dataserverrootField;

        private string dataserverappnameField;

        private string dbserverclassField;

        private bool useexistingdbField;

        private string pushrimserverurlField;

        private string pushrimclienturlField;

        private string pushrimappidField;

        private string pushrimpwField;

        private string pushrimnotifyurlField;

        private string pushrimusernameField;

        private string pushrimportField;

        private string classnameField;

        [XmlIgnore]
        public string warningMsg;

        [XmlIgnore]
        private bool m_scriptDebug;

        public mapDeploy()
        {
            this.useexistingdbField = false;
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("param", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public namevaluepair[] @params
        {
            get
            {
                return this.paramsField;
            }
            set
            {
                if ((this.project != null) && (this.paramsField != value))
                {
                    project.dirty = true;
                }
                this.paramsField = value;
                this.notifyChange("paramsField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.project != null) && (this.nameField != value))
                {
                    project.dirty = true;
                }
                this.nameField = value;
                this.notifyChange("nameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbjdbcurl
        {
            get
            {
                return this.dbjdbcurlField;
            }
            set
            {
                if ((this.project != null) && (this.dbjdbcurlField != value))
                {
                    project.dirty = true;
                }
                this.dbjdbcurlField = value;
                this.notifyChange("dbjdbcurlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbmachinename
        {
            get
            {
                return this.dbmachinenameField;
            }
            set
            {
                if ((this.project != null) && (this.dbmachinenameField != value))
                {
                    project.dirty = true;
                }
                this.dbmachinenameField = value;
                this.notifyChange("dbmachinenameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbusername
        {
            get
            {
                return this.dbusernameField;
            }
            set
            {
                if ((this.project != null) && (this.dbusernameField != value))
                {
                    project.dirty = true;
                }
                this.dbusernameField = value;
                this.notifyChange("dbusernameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbpassword
        {
            get
            {
                return this.dbpasswordField;
            }
            set
            {
                if ((this.project != null) && (this.dbpasswordField != value))
                {
                    project.dirty = true;
                }
                this.dbpasswordField = value;
                this.notifyChange("dbpasswordField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbpasswordenc
        {
            get
            {
                return this.dbpasswordencField;
            }
            set
            {
                if ((this.project != null) && (this.dbpasswordencField != value))
                {
                    project.dirty = true;
                }
                this.dbpasswordencField = value;
                this.notifyChange("dbpasswordencField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbdatabasename
        {
            get
            {
                return this.dbdatabasenameField;
            }
            set
            {
                if ((this.project != null) && (this.dbdatabasenameField != value))
                {
                    project.dirty = true;
                }
                this.dbdatabasenameField = value;
                this.notifyChange("dbdatabasenameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataserverurl
        {
            get
            {
                return this.dataserverurlField;
            }
            set
            {
                if ((this.project != null) && (this.dataserverurlField != value))
                {
                    project.dirty = true;
                }
                this.dataserverurlField = value;
                this.notifyChange("dataserverurlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataserverroot
        {
            get
            {
                return this.dataserverrootField;
            }
            set
            {
                if ((this.project != null) && (this.dataserverrootField != value))
                {
                    project.dirty = true;
                }
                this.dataserverrootField = value;
                this.notifyChange("dataserverrootField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataserverappname
        {
            get
            {
                return this.dataserverappnameField;
            }
            set
            {
                if ((this.project != null) && (this.dataserverappnameField != value))
                {
                    project.dirty = true;
                }
                this.dataserverappnameField = value;
                this.notifyChange("dataserverappnameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbserverclass
        {
            get
            {
                return this.dbserverclassField;
            }
            set
            {
                if ((this.project != null) && (this.dbserverclassField != value))
                {
                    project.dirty = true;
                }
                this.dbserverclassField = value;
                this.notifyChange("dbserverclassField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValue(false)]
        public bool useexistingdb
        {
            get
            {
                return this.useexistingdbField;
            }
            set
            {
                if ((this.project != null) && (this.useexistingdbField != value))
                {
                    project.dirty = true;
                }
                this.useexistingdbField = value;
                this.notifyChange("useexistingdbField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimserverurl
        {
            get
            {
                return this.pushrimserverurlField;
            }
            set
            {
                if ((this.project != null) && (this.pushrimserverurlField != value))
                {
                    project.dirty = true;
                }
                this.pushrimserverurlField = value;
                this.notifyChange("pushrimserverurlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimclienturl
        {
            get
            {
                return this.pushrimclienturlField;
            }
            set
            {
                if ((this.project != null) && (this.pushrimclienturlField != value))
                {
                    project.dirty = true;
                }
                this.pushrimclienturlField = value;
                this.notifyChange("pushrimclienturlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimappid
        {
            get
            {
                return this.pushrimappidField;
            }
            set
            {
                if ((this.project != null) && (this.pushrimappidField != value))
                {
                    project.dirty = true;
                }
                this.pushrimappidField = value;
                this.notifyChange("pushrimappidField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimpw
        {
            get
            {
                return this.pushrimpwField;
            }
            set
            {
                if ((this.project != null) && (this.pushrimpwField != value))
                {
                    project.dirty = true;
                }
                this.pushrimpwField = value;
                this.notifyChange("pushrimpwField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimnotifyurl
        {
            get
            {
                return this.pushrimnotifyurlField;
            }
            set
            {
                if ((this.project != null) && (this.pushrimnotifyurlField != value))
                {
                    project.dirty = true;
                }
                this.pushrimnotifyurlField = value;
                this.notifyChange("pushrimnotifyurlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimusername
        {
            get
            {
                return this.pushrimusernameField;
            }
            set
            {
                if ((this.project != null) && (this.pushrimusernameField != value))
                {
                    project.dirty = true;
                }
                this.pushrimusernameField = value;
                this.notifyChange("pushrimusernameField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimport
        {
            get
            {
                return this.pushrimportField;
            }
            set
            {
                if ((this.project != null) && (this.pushrimportField != value))
                {
                    project.dirty = true;
                }
                this.pushrimportField = value;
                this.notifyChange("pushrimportField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string classname
        {
            get
            {
                return this.classnameField;
            }
            set
            {
                if ((this.project != null) && (this.classnameField != value))
                {
                    project.dirty = true;
                }
                this.classnameField = value;
                this.notifyChange("classnameField");
            }
        }

        [XmlIgnore]
        public bool scriptDebug
        {
            get { return this.m_scriptDebug; }
            set { this.m_scriptDebug = value; }
        }

        public override void DeleteMe()
        {
            return;
        }


        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            return false;
        }
        public bool isUniitialized()
        {
            return IsEmpty(dbpasswordenc) && IsEmpty(dbdatabasename) && IsEmpty(dbmachinename) && IsEmpty(dbusername);
        }

        public override string ToString()
        {
            return name;
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this._parent = p;
            this.project = project;
            if (@params != null)
            {
                foreach (namevaluepair param in this.@params)
                    param.setParentReferences(this, project);
            }

            // if any password are in plain text, change them into encrypted
            if (dbpasswordenc == null && !IsEmpty(dbpassword))
            {
                dbpasswordenc = EncryptDecrypt.encrypt2(dbpassword);
                dbpassword = null;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategory("code")]
    public class mapStartScreen : mapObject
    {

        private string htmlField;

        private string wngField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string html
        {
            get
            {
                return this.htmlField;
            }
            set
            {
                if ((this.project != null) && (this.htmlField != value))
                {
                    project.dirty = true;
                }
                this.htmlField = value;
                this.notifyChange("htmlField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng
        {
            get
            {
                return this.wngField;
            }
            set
            {
                if ((this.project != null) && (this.wngField != value))
                {
                    project.dirty = true;
                }
                this.wngField = value;
                this.notifyChange("wngField");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string res_html
        {
            get
            {
                return getResourceString(html);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string[] res_htmls
        {
            get
            {
                return getResourceStrings(html);
            }
            set
            {
                html = setResourceStrings(htmlField, value);
            }
        }

        public override void DeleteMe()
        {
            return;
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool bRet = false;
            if (reset)
            {
                this.wng = null;
                this.ignoredWarnings = null;
            }
            return bRet;
        }
        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            html = addResourceString(resourceids, html, create);
        }
        public override void removeResourceStrings(bool remove)
        {
            html = deleteResourceString(html, remove);
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            this.project = project;
            _parent = p;
            if (html != null)
            {
                html = html.Replace("#?app-", "http://project?app=");
                html = html.Replace("http://app#?", "http://project?app=");
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategory("code")]
    public class mapActionList : mapObject
    {

        private mapAction[] actionsField;

        private string nameField;

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("action", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public mapAction[] actions
        {
            get
            {
                return this.actionsField;
            }
            set
            {
                if ((this.project != null) && (this.actionsField != value))
                {
                    project.dirty = true;
                }
                this.actionsField = value;
                this.notifyChange("actionsField");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.project != null) && (this.nameField != value))
                {
                    project.dirty = true;
                }
                this.nameField = value;
                this.notifyChange("nameField");
            }
        }

        public mapActionList deepcopy(bool createNewId)
        {
            return new mapActionList();
        }

        public override void DeleteMe()
        {
            throw new System.Exception();
        }

        internal override bool Check(string prefix, List<CheckError> errors, bool reset)
        {
            bool bRet = false;
            if (this.actions != null)
            {
                foreach (mapAction a in this.actions)
                    bRet |= a.Check(prefix, errors, reset);
            }

            return bRet;
        }

        [XmlIgnore]
        public mapApplications parent
        {
            get
            {
                return (mapApplications)_parent;
            }
            set
            {
                _parent = value;
            }
        }

        public override string ToString()
        {
            return IsEmpty(name) ? "mapActionList unnamed " : name;
        }
        public override void getResourceStrings(List<string> resourceids, bool create)
        {
            if (this.actions != null)
            {
                foreach (mapAction a in this.actions)
                    a.getResourceStrings(resourceids, create);
            }
        }
        public override void removeResourceStrings(bool remove)
        {
            if (this.actions != null)
            {
                foreach (mapAction a in this.actions)
                    a.removeResourceStrings(remove);
            }
        }

        public override void setParentReferences(mapObject p, mapProject project)
        {
            if (this.actions != null)
            {
                foreach (mapAction a in this.actions)
                    a.setParentReferences(this, project);
            }
            this.project = project;
            _parent = p;
        }

    }
#pragma warning restore 1591
}
