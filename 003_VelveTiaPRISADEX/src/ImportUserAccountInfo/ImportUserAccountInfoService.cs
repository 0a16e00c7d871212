namespace VelveTia.PRISADEX.ImportUserAccountInfo {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")]
    public class ErrorItem {
        
        private string eNTITY_NAMEField;
        
        private string pRI_KEYField;
        
        private string eRROR_MESSAGEField;
        
        private string c_LOGINNAMEField;
        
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
        public string C_LOGINNAME {
            get {
                return this.c_LOGINNAMEField;
            }
            set {
                this.c_LOGINNAMEField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportUserAccountInfoRouteSrvResponse {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportUserAccountInfoRouteSrvInputItem {
        
        private System.Nullable<decimal> pRI_KEYField;
        
        private string oPERATE_TYPEField;
        
        private string c_NAMEField;
        
        private string c_LOGINNAMEField;
        
        private string c_CODEField;
        
        private string pASSWORDField;
        
        private string c_UNITCODEField;
        
        private string c_JOBCODEField;
        
        private string c_MOBILEField;
        
        private string c_EMAILField;
        
        private string c_AVAILABLEField;
        
        private string c_STATUSField;
        
        private string c_TELEPHONEField;
        
        private string c_EMPLOYEESTATUSField;
        
        private string c_ZHIJIField;
        
        private string c_JOBNAMEField;
        
        private string c_UNITNAMEField;
        
        private string iS_TEMP_EMPField;
        
        private string cIM_PERMISSIONField;
        
        private string cMI_PERMISSION_DESCField;
        
        private System.Nullable<System.DateTime> c_OPERATORTIMEField;
        
        private string fD_UPDATE_EMP_NOField;
        
        private System.Nullable<System.DateTime> fD_UPDATE_TIMEField;
        
        private string rESERVED_1Field;
        
        private string rESERVED_2Field;
        
        private string rESERVED_3Field;
        
        private string rESERVED_4Field;
        
        private string rESERVED_5Field;
        
        private string rESERVED_6Field;
        
        private string rESERVED_7Field;
        
        private string rESERVED_8Field;
        
        private string rESERVED_9Field;
        
        private string rESERVED_10Field;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> PRI_KEY {
            get {
                return this.pRI_KEYField;
            }
            set {
                this.pRI_KEYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OPERATE_TYPE {
            get {
                return this.oPERATE_TYPEField;
            }
            set {
                this.oPERATE_TYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_NAME {
            get {
                return this.c_NAMEField;
            }
            set {
                this.c_NAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_LOGINNAME {
            get {
                return this.c_LOGINNAMEField;
            }
            set {
                this.c_LOGINNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_CODE {
            get {
                return this.c_CODEField;
            }
            set {
                this.c_CODEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PASSWORD {
            get {
                return this.pASSWORDField;
            }
            set {
                this.pASSWORDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_UNITCODE {
            get {
                return this.c_UNITCODEField;
            }
            set {
                this.c_UNITCODEField = value;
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
        public string C_MOBILE {
            get {
                return this.c_MOBILEField;
            }
            set {
                this.c_MOBILEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_EMAIL {
            get {
                return this.c_EMAILField;
            }
            set {
                this.c_EMAILField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_AVAILABLE {
            get {
                return this.c_AVAILABLEField;
            }
            set {
                this.c_AVAILABLEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_STATUS {
            get {
                return this.c_STATUSField;
            }
            set {
                this.c_STATUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_TELEPHONE {
            get {
                return this.c_TELEPHONEField;
            }
            set {
                this.c_TELEPHONEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_EMPLOYEESTATUS {
            get {
                return this.c_EMPLOYEESTATUSField;
            }
            set {
                this.c_EMPLOYEESTATUSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_ZHIJI {
            get {
                return this.c_ZHIJIField;
            }
            set {
                this.c_ZHIJIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_JOBNAME {
            get {
                return this.c_JOBNAMEField;
            }
            set {
                this.c_JOBNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_UNITNAME {
            get {
                return this.c_UNITNAMEField;
            }
            set {
                this.c_UNITNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IS_TEMP_EMP {
            get {
                return this.iS_TEMP_EMPField;
            }
            set {
                this.iS_TEMP_EMPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CIM_PERMISSION {
            get {
                return this.cIM_PERMISSIONField;
            }
            set {
                this.cIM_PERMISSIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CMI_PERMISSION_DESC {
            get {
                return this.cMI_PERMISSION_DESCField;
            }
            set {
                this.cMI_PERMISSION_DESCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> C_OPERATORTIME {
            get {
                return this.c_OPERATORTIMEField;
            }
            set {
                this.c_OPERATORTIMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FD_UPDATE_EMP_NO {
            get {
                return this.fD_UPDATE_EMP_NOField;
            }
            set {
                this.fD_UPDATE_EMP_NOField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> FD_UPDATE_TIME {
            get {
                return this.fD_UPDATE_TIMEField;
            }
            set {
                this.fD_UPDATE_TIMEField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_6 {
            get {
                return this.rESERVED_6Field;
            }
            set {
                this.rESERVED_6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_7 {
            get {
                return this.rESERVED_7Field;
            }
            set {
                this.rESERVED_7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_8 {
            get {
                return this.rESERVED_8Field;
            }
            set {
                this.rESERVED_8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_9 {
            get {
                return this.rESERVED_9Field;
            }
            set {
                this.rESERVED_9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string RESERVED_10 {
            get {
                return this.rESERVED_10Field;
            }
            set {
                this.rESERVED_10Field = value;
            }
        }
    }
}
