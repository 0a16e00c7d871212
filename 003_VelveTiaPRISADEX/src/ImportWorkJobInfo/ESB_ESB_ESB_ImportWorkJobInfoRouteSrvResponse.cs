using System.Xml.Serialization;

namespace VelveTia.PRISADEX.ImportWorkJobInfo {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")]
    public class ResponseItem {
        
        private string rEQUEST_IDField;
        
        private string pRI_KEYField;
        
        private string c_JOBCODEField;
        
        private string rESERVED_1Field;
        
        private string rESERVED_2Field;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string REQUEST_ID {
            get {
                return this.rEQUEST_IDField;
            }
            set {
                this.rEQUEST_IDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PRI_KEY {
            get {
                return this.pRI_KEYField;
            }
            set {
                this.pRI_KEYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_JOBCODE {
            get {
                return this.c_JOBCODEField;
            }
            set {
                this.c_JOBCODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_1 {
            get {
                return this.rESERVED_1Field;
            }
            set {
                this.rESERVED_1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_2 {
            get {
                return this.rESERVED_2Field;
            }
            set {
                this.rESERVED_2Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")]
    public class ErrorItem {
        
        private string eNTITY_NAMEField;
        
        private string pRI_KEYField;
        
        private string eRROR_MESSAGEField;
        
        private string c_JOBCODEField;
        
        private string rESERVED_1Field;
        
        private string rESERVED_2Field;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ENTITY_NAME {
            get {
                return this.eNTITY_NAMEField;
            }
            set {
                this.eNTITY_NAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PRI_KEY {
            get {
                return this.pRI_KEYField;
            }
            set {
                this.pRI_KEYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ERROR_MESSAGE {
            get {
                return this.eRROR_MESSAGEField;
            }
            set {
                this.eRROR_MESSAGEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_JOBCODE {
            get {
                return this.c_JOBCODEField;
            }
            set {
                this.c_JOBCODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_1 {
            get {
                return this.rESERVED_1Field;
            }
            set {
                this.rESERVED_1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_2 {
            get {
                return this.rESERVED_2Field;
            }
            set {
                this.rESERVED_2Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportWorkJobInfoRouteSrvResponse {
        
        private string sERVICE_FLAGField;
        
        private System.Nullable<decimal> iNSTANCE_IDField;
        
        private string sERVICE_MESSAGEField;
        
        private string eRROR_LEVELField;
        
        private string eRROR_CODEField;
        
        private string rESERVED_1Field;
        
        private string rESERVED_2Field;
        
        private string rESERVED_3Field;
        
        private string rESERVED_4Field;
        
        private string rESERVED_5Field;
        
        private ErrorItem[] errorCollectionField;
        
        private ResponseItem[] responseCollectionField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SERVICE_FLAG {
            get {
                return this.sERVICE_FLAGField;
            }
            set {
                this.sERVICE_FLAGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> INSTANCE_ID {
            get {
                return this.iNSTANCE_IDField;
            }
            set {
                this.iNSTANCE_IDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SERVICE_MESSAGE {
            get {
                return this.sERVICE_MESSAGEField;
            }
            set {
                this.sERVICE_MESSAGEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ERROR_LEVEL {
            get {
                return this.eRROR_LEVELField;
            }
            set {
                this.eRROR_LEVELField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ERROR_CODE {
            get {
                return this.eRROR_CODEField;
            }
            set {
                this.eRROR_CODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_1 {
            get {
                return this.rESERVED_1Field;
            }
            set {
                this.rESERVED_1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_2 {
            get {
                return this.rESERVED_2Field;
            }
            set {
                this.rESERVED_2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_3 {
            get {
                return this.rESERVED_3Field;
            }
            set {
                this.rESERVED_3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_4 {
            get {
                return this.rESERVED_4Field;
            }
            set {
                this.rESERVED_4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_5 {
            get {
                return this.rESERVED_5Field;
            }
            set {
                this.rESERVED_5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ErrorItem[] ErrorCollection {
            get {
                return this.errorCollectionField;
            }
            set {
                this.errorCollectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ResponseItem[] ResponseCollection {
            get {
                return this.responseCollectionField;
            }
            set {
                this.responseCollectionField = value;
            }
        }
    }
}
