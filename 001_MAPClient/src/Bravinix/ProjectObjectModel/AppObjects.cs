namespace Bravinix.ProjectObjectModel {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("project", Namespace="", IsNullable=false)]
    public class mapProject {
        
        private mapApplications applicationsField;
        
        private mapDeploy deployField;
        
        private mapDeploy[] deploysField;
        
        private mapDeploy simdeployField;
        
        private mapDBInfo dbinfoField;
        
        private mapLanguageResource[] languagesField;
        
        private mapServerType dbservertypeField;
        
        private string iconField;
        
        private string iconalertField;
        
        private string iconnotificationField;
        
        private string nameField;
        
        private string lastsavedbyField;
        
        private string xsdversionField;
        
        private string idletimeloginField;
        
        private mapDeviceValidationTypes validatedeviceField;
        
        private bool pushField;
        
        private bool androidPushField;
        
        private string androidPushSenderField;
        
        private string versionField;
        
        private bool upgradeNotificationField;
        
        private mapGPSActivity gpsmodeField;
        
        private int gpsreadintervalField;
        
        private mapThemes themeField;
        
        private string initialAppField;
        
        private bool useBESField;
        
        private string debugurlField;
        
        private string lastpublishtypeField;
        
        private string licenseField;
        
        private string connectionretriesField;
        
        private string wngField;
        
        public mapProject() {
            this.xsdversionField = "0";
            this.idletimeloginField = "1440";
            this.validatedeviceField = mapDeviceValidationTypes.PIN;
            this.pushField = false;
            this.androidPushField = false;
            this.androidPushSenderField = "";
            this.upgradeNotificationField = true;
            this.gpsmodeField = mapGPSActivity.off;
            this.gpsreadintervalField = 0;
            this.themeField = mapThemes.Classic;
            this.useBESField = false;
            this.connectionretriesField = "3";
        }
        
        /// <remarks/>
        public mapApplications applications {
            get {
                return this.applicationsField;
            }
            set {
                this.applicationsField = value;
            }
        }
        
        /// <remarks/>
        public mapDeploy deploy {
            get {
                return this.deployField;
            }
            set {
                this.deployField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("deploys", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapDeploy[] deploys {
            get {
                return this.deploysField;
            }
            set {
                this.deploysField = value;
            }
        }
        
        /// <remarks/>
        public mapDeploy simdeploy {
            get {
                return this.simdeployField;
            }
            set {
                this.simdeployField = value;
            }
        }
        
        /// <remarks/>
        public mapDBInfo dbinfo {
            get {
                return this.dbinfoField;
            }
            set {
                this.dbinfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("languages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapLanguageResource[] languages {
            get {
                return this.languagesField;
            }
            set {
                this.languagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapServerType dbservertype {
            get {
                return this.dbservertypeField;
            }
            set {
                this.dbservertypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string iconalert {
            get {
                return this.iconalertField;
            }
            set {
                this.iconalertField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string iconnotification {
            get {
                return this.iconnotificationField;
            }
            set {
                this.iconnotificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lastsavedby {
            get {
                return this.lastsavedbyField;
            }
            set {
                this.lastsavedbyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("0")]
        public string xsdversion {
            get {
                return this.xsdversionField;
            }
            set {
                this.xsdversionField = value;
            }
        }

        /// <remarks/>
		[System.ComponentModel.DefaultValueAttribute("1440")]
		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
		public string idletimelogin {
			get {
				return this.idletimeloginField;
			}
			set {
				this.idletimeloginField = value;
			}
		}
		[System.ComponentModel.DefaultValueAttribute(mapDeviceValidationTypes.PIN)]
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public mapDeviceValidationTypes validatedevice {
			get {
				return this.validatedeviceField;
			}
			set {
				this.validatedeviceField = value;
			}
		}

		/// <remarks/>
		[System.ComponentModel.DefaultValueAttribute(false)]
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool push {
			get {
				return this.pushField;
			}
			set {
				this.pushField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool androidPush {
			get {
				return this.androidPushField;
			}
			set {
				this.androidPushField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute("")]
		public string androidPushSender {
			get {
				return this.androidPushSenderField;
			}
			set {
				this.androidPushSenderField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool upgradeNotification {
            get {
                return this.upgradeNotificationField;
            }
            set {
                this.upgradeNotificationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapGPSActivity.off)]
        public mapGPSActivity gpsmode {
            get {
                return this.gpsmodeField;
            }
            set {
                this.gpsmodeField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int gpsreadinterval {
            get {
                return this.gpsreadintervalField;
            }
            set {
                this.gpsreadintervalField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(mapThemes.Classic)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public mapThemes theme {
            get {
                return this.themeField;
            }
            set {
                this.themeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string initialApp {
            get {
                return this.initialAppField;
            }
            set {
                this.initialAppField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useBES {
            get {
                return this.useBESField;
            }
            set {
                this.useBESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string debugurl {
            get {
                return this.debugurlField;
            }
            set {
                this.debugurlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lastpublishtype {
            get {
                return this.lastpublishtypeField;
            }
            set {
                this.lastpublishtypeField = value;
            }
        }
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string license
		{
			get
			{
				return this.licenseField;
			}
			set
			{
				this.licenseField = value;
			}
		}

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("3")]
        public string connectionretries {
            get {
                return this.connectionretriesField;
            }
            set {
                this.connectionretriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapApplications {
        
        private mapApplication[] applicationField;
        
        private mapStartScreen startscreenField;
        
        private string dummyField;
        
        private string wngField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("application")]
        public mapApplication[] application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapStartScreen startscreen {
            get {
                return this.startscreenField;
            }
            set {
                this.startscreenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dummy {
            get {
                return this.dummyField;
            }
            set {
                this.dummyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapMetaData {
        
        private mapTable tableField;
        
        private mapTable[] secondarytablesField;
        
        private mapTable[] rowobjectsField;
        
        private mapSynchPolicySettings[] synchsettingslistField;
        
        private string wngField;
        
        /// <remarks/>
        public mapTable table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable=false)]
        public mapTable[] secondarytables {
            get {
                return this.secondarytablesField;
            }
            set {
                this.secondarytablesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable=false)]
        public mapTable[] rowobjects {
            get {
                return this.rowobjectsField;
            }
            set {
                this.rowobjectsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("synchsettings", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapSynchPolicySettings[] synchsettingslist {
            get {
                return this.synchsettingslistField;
            }
            set {
                this.synchsettingslistField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapTable {
        
        private mapTableSql tablesqlField;
        
        private mapTableField[] fieldsField;
        
        private mapSynchPolicy[] synchPoliciesField;
        
        private mapTable[] joinedtablesField;
        
        private mapTable[] detailtablesField;
        
        private string nameField;
        
        private string sqlnameField;
        
        private metatabletypes metatabletypeField;
        
        private bool readonlyField;
        
        private bool splittableField;
        
        private mapTableLocation tablelocationField;
        
        private string querysqlField;
        
        private string joinparentfieldField;
        
        private string joinfieldField;
        
        private string wngField;
        
        public mapTable() {
            this.metatabletypeField = metatabletypes.db;
            this.readonlyField = false;
            this.splittableField = false;
            this.tablelocationField = mapTableLocation.ServerSide;
        }
        
        /// <remarks/>
        public mapTableSql tablesql {
            get {
                return this.tablesqlField;
            }
            set {
                this.tablesqlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("field", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapTableField[] fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("synchPolicy", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapSynchPolicy[] synchPolicies {
            get {
                return this.synchPoliciesField;
            }
            set {
                this.synchPoliciesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable=false)]
        public mapTable[] joinedtables {
            get {
                return this.joinedtablesField;
            }
            set {
                this.joinedtablesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("table", IsNullable=false)]
        public mapTable[] detailtables {
            get {
                return this.detailtablesField;
            }
            set {
                this.detailtablesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sqlname {
            get {
                return this.sqlnameField;
            }
            set {
                this.sqlnameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(metatabletypes.db)]
        public metatabletypes metatabletype {
            get {
                return this.metatabletypeField;
            }
            set {
                this.metatabletypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool @readonly {
            get {
                return this.readonlyField;
            }
            set {
                this.readonlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool splittable {
            get {
                return this.splittableField;
            }
            set {
                this.splittableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(mapTableLocation.ServerSide)]
        public mapTableLocation tablelocation {
            get {
                return this.tablelocationField;
            }
            set {
                this.tablelocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string querysql {
            get {
                return this.querysqlField;
            }
            set {
                this.querysqlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string joinparentfield {
            get {
                return this.joinparentfieldField;
            }
            set {
                this.joinparentfieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string joinfield {
            get {
                return this.joinfieldField;
            }
            set {
                this.joinfieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapTableSql {
        
        private string selectField;
        
        private string updateField;
        
        private string insertField;
        
        private bool select_overrideField;
        
        private bool update_overrideField;
        
        private bool insert_overrideField;
        
        private string wngField;

        public mapTableSql() {
            this.select_overrideField = false;
            this.update_overrideField = false;
            this.insert_overrideField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string select {
            get {
                return this.selectField;
            }
            set {
                this.selectField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string update {
            get {
                return this.updateField;
            }
            set {
                this.updateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string insert {
            get {
                return this.insertField;
            }
            set {
                this.insertField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool select_override {
            get {
                return this.select_overrideField;
            }
            set {
                this.select_overrideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool update_override {
            get {
                return this.update_overrideField;
            }
            set {
                this.update_overrideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool insert_override {
            get {
                return this.insert_overrideField;
            }
            set {
                this.insert_overrideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapResourceItem {
        
        private string idField;
        
        private string valField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapLanguageResource {
        
        private mapResourceItem[] itemsField;
        
        private string idField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("items", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapResourceItem[] items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

    /// <remarks/>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	public class mapDBInfo {
		
		private bool isConnectStringEditedField;
		
		private string connectStringField;
		
		private string connectStringEncField;
		
		private string oDBCDatabaseNameField;
		
		private string oDBCUserNameField;
		
		private string oDBCPasswordField;
		
		private string oDBCPasswordEncField;
        
        private string dSNField;
        
        public mapDBInfo() {
            this.isConnectStringEditedField = false;
        }
		[System.ComponentModel.DefaultValueAttribute(false)]
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool isConnectStringEdited {
			get {
				return this.isConnectStringEditedField;
			}
			set {
				this.isConnectStringEditedField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ConnectString {
			get {
				return this.connectStringField;
			}
			set {
				this.connectStringField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ConnectStringEnc {
			get {
				return this.connectStringEncField;
			}
			set {
				this.connectStringEncField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ODBCDatabaseName {
			get {
				return this.oDBCDatabaseNameField;
			}
			set {
				this.oDBCDatabaseNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ODBCUserName {
			get {
				return this.oDBCUserNameField;
			}
			set {
				this.oDBCUserNameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ODBCPassword {
			get {
				return this.oDBCPasswordField;
			}
			set {
				this.oDBCPasswordField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ODBCPasswordEnc {
			get {
				return this.oDBCPasswordEncField;
			}
			set {
				this.oDBCPasswordEncField = value;
			}
		}
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DSN {
            get {
                return this.dSNField;
            }
            set {
                this.dSNField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class namevaluepair {
        
        private string nameField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
	public class mapDeploy {
		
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
        
        public mapDeploy() {
            this.useexistingdbField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("param", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public namevaluepair[] @params {
            get {
                return this.paramsField;
            }
            set {
                this.paramsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbjdbcurl {
            get {
                return this.dbjdbcurlField;
            }
            set {
                this.dbjdbcurlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbmachinename {
            get {
                return this.dbmachinenameField;
            }
            set {
                this.dbmachinenameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbusername {
            get {
                return this.dbusernameField;
            }
            set {
                this.dbusernameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbpassword {
            get {
                return this.dbpasswordField;
            }
            set {
                this.dbpasswordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbpasswordenc {
            get {
                return this.dbpasswordencField;
            }
            set {
                this.dbpasswordencField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbdatabasename {
            get {
                return this.dbdatabasenameField;
            }
            set {
                this.dbdatabasenameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataserverurl {
            get {
                return this.dataserverurlField;
            }
            set {
                this.dataserverurlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataserverroot {
            get {
                return this.dataserverrootField;
            }
            set {
                this.dataserverrootField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataserverappname {
            get {
                return this.dataserverappnameField;
            }
            set {
                this.dataserverappnameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dbserverclass {
            get {
                return this.dbserverclassField;
            }
            set {
                this.dbserverclassField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool useexistingdb {
            get {
                return this.useexistingdbField;
            }
            set {
                this.useexistingdbField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimserverurl {
            get {
                return this.pushrimserverurlField;
            }
            set {
                this.pushrimserverurlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimclienturl {
            get {
                return this.pushrimclienturlField;
            }
            set {
                this.pushrimclienturlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimappid {
            get {
                return this.pushrimappidField;
            }
            set {
                this.pushrimappidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimpw {
            get {
                return this.pushrimpwField;
            }
            set {
                this.pushrimpwField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pushrimnotifyurl {
            get {
                return this.pushrimnotifyurlField;
            }
            set {
                this.pushrimnotifyurlField = value;
            }
        }

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string pushrimusername
		{
			get
			{
				return this.pushrimusernameField;
			}
			set
			{
				this.pushrimusernameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string pushrimport
		{
			get
			{
				return this.pushrimportField;
			}
			set
			{
				this.pushrimportField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string classname
		{
			get
			{
				return this.classnameField;
			}
			set
			{
				this.classnameField = value;
			}
		}
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapStartScreen {
        
        private string htmlField;
        
        private string wngField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string html {
            get {
                return this.htmlField;
            }
            set {
                this.htmlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapActionList {
        
        private mapAction[] actionsField;

        private string nameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("action", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapAction[] actions {
            get {
                return this.actionsField;
            }
            set {
                this.actionsField = value;
            }
        }

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class mapTab {
        
        private mapColorsCType colorsField;
        
        private mapField tabtitleField;
        
        private mapFields fieldsField;
        
        private mapMenuItem[] menuitemsField;
        
        private string nameField;
        
        private bool activeField;
        
        private int sizeField;
        
        private string shortcutField;
        
        private string wngField;

        private bool visibleheaderField;
		
        private bool boldField;

		public mapTab() {
            this.nameField = "tab";
            this.activeField = true;
            this.sizeField = 70;
            this.visibleheaderField = true;
            this.boldField = false;
        }
        
        /// <remarks/>
        public mapColorsCType colors {
            get {
                return this.colorsField;
            }
            set {
                this.colorsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public mapField tabtitle {
            get {
                return this.tabtitleField;
            }
            set {
                this.tabtitleField = value;
            }
        }
        
        /// <remarks/>
        public mapFields fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("menuitem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public mapMenuItem[] menuitems {
            get {
                return this.menuitemsField;
            }
            set {
                this.menuitemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute("tab")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(70)]
        public int size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string shortcut {
            get {
                return this.shortcutField;
            }
            set {
                this.shortcutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string wng {
            get {
                return this.wngField;
            }
            set {
                this.wngField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool visibleheader {
            get {
                return this.visibleheaderField;
            }
            set {
                this.visibleheaderField = value;
            }
        }
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool bold {
			get {
				return this.boldField;
			}
			set {
				this.boldField = value;
			}
		}
	}
}
