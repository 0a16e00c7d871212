namespace VelveTia.PRISADEX.ImportOrgInfo {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportOrgInfoRouteSrvRequest {
        
        private MsgHeader msgHeaderField;
        
        private ESB_ESB_ESB_ImportOrgInfoRouteSrvInputItem[] eSB_ESB_ESB_ImportOrgInfoRouteSrvInputCollectionField;
        
        public MsgHeader MsgHeader {
            get {
                return this.msgHeaderField;
            }
            set {
                this.msgHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ESB_ESB_ESB_ImportOrgInfoRouteSrvInputItem[] ESB_ESB_ESB_ImportOrgInfoRouteSrvInputCollection {
            get {
                return this.eSB_ESB_ESB_ImportOrgInfoRouteSrvInputCollectionField;
            }
            set {
                this.eSB_ESB_ESB_ImportOrgInfoRouteSrvInputCollectionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/MsgHeader/1.0")]
    public class MsgHeader {
        
        private string aPP_IDField;
        
        private string aPP_NAMEField;
        
        private string mOD_IDField;
        
        private string mOD_NAMEField;
        
        private string tOKENField;
        
        private System.Nullable<decimal> uSERIDField;
        
        private string uSERNAMEField;
        
        private System.Nullable<System.DateTime> sUBMITDATEField;
        
        private System.Nullable<decimal> pAGE_SIZEField;
        
        private System.Nullable<decimal> cURRENT_PAGEField;
        
        private System.Nullable<decimal> tOTAL_RECORDField;
        
        private string rOUTE_CODE1Field;
        
        private string rOUTE_CODE2Field;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string APP_ID {
            get {
                return this.aPP_IDField;
            }
            set {
                this.aPP_IDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string APP_NAME {
            get {
                return this.aPP_NAMEField;
            }
            set {
                this.aPP_NAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MOD_ID {
            get {
                return this.mOD_IDField;
            }
            set {
                this.mOD_IDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MOD_NAME {
            get {
                return this.mOD_NAMEField;
            }
            set {
                this.mOD_NAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TOKEN {
            get {
                return this.tOKENField;
            }
            set {
                this.tOKENField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> USERID {
            get {
                return this.uSERIDField;
            }
            set {
                this.uSERIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string USERNAME {
            get {
                return this.uSERNAMEField;
            }
            set {
                this.uSERNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> SUBMITDATE {
            get {
                return this.sUBMITDATEField;
            }
            set {
                this.sUBMITDATEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> PAGE_SIZE {
            get {
                return this.pAGE_SIZEField;
            }
            set {
                this.pAGE_SIZEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> CURRENT_PAGE {
            get {
                return this.cURRENT_PAGEField;
            }
            set {
                this.cURRENT_PAGEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> TOTAL_RECORD {
            get {
                return this.tOTAL_RECORDField;
            }
            set {
                this.tOTAL_RECORDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ROUTE_CODE1 {
            get {
                return this.rOUTE_CODE1Field;
            }
            set {
                this.rOUTE_CODE1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ROUTE_CODE2 {
            get {
                return this.rOUTE_CODE2Field;
            }
            set {
                this.rOUTE_CODE2Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")]
    public class ResponseItem {
        
        private string rEQUEST_IDField;
        
        private string pRI_KEYField;
        
        private string c_ORGCODEField;
        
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
        public string C_ORGCODE {
            get {
                return this.c_ORGCODEField;
            }
            set {
                this.c_ORGCODEField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")]
    public class ErrorItem {
        
        private string eNTITY_NAMEField;
        
        private string pRI_KEYField;
        
        private string eRROR_MESSAGEField;
        
        private string c_ORGCODEField;
        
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
        public string C_ORGCODE {
            get {
                return this.c_ORGCODEField;
            }
            set {
                this.c_ORGCODEField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportOrgInfoRouteSrvResponse {
        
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
