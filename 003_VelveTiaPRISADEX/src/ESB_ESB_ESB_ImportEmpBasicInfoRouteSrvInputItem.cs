namespace VelveTia.PRISADEX {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.esbhost.example/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputItem {
        private System.Nullable<decimal> pRI_KEYField;
        private string oPERATE_TYPEField;
        private string c_NAMEField;
        private string c_LOGINNAMEField;
        private string c_CODEField;
        private string cUCIMIDMumberField;
        private string cUICMumberField;
        private string c_OLD_UNITCODEField;
        private string c_UNITCODEField;
        private string c_OLD_JOBCODEField;
        private string c_JOBCODEField;
        private string c_OLD_PARTTIMEJOBField;
        private string c_PARTTIMEJOBField;
        private string c_MOBILEField;
        private string c_EMAILField;
        private string c_AVAILABLEField;
        private System.Nullable<decimal> c_SORTField;
        private string c_KEYField;
        private string c_REMARKField;
        private string c_STATUSField;
        private System.Nullable<System.DateTime> iNT_DATETIMEField;
        private string eMPIDField;
        private string c_TELEPHONEField;
        private string c_EXTENSIONField;
        private string c_ORIGINField;
        private string c_EMPLOYEESTATUSField;
        private string c_ZHIJIField;
        private string c_JOBNAMEField;
        private string c_UNITNAMEField;
        private byte[] c_PHOTOField;
        private string c_PERSGField;
        private string c_PERSKField;
        private string iS_TEMP_EMPField;
        private System.Nullable<System.DateTime> c_OPERATORTIMEField;
        private string fD_PRIMARY_KEYField;
        private string fD_STATUSField;
        private System.Nullable<System.DateTime> fD_EXCUTE_TIMEField;
        private string fD_IS_UPDATEDField;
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
        public string CUCIMIDMumber {
            get {
                return this.cUCIMIDMumberField;
            }
            set {
                this.cUCIMIDMumberField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CUICMumber {
            get {
                return this.cUICMumberField;
            }
            set {
                this.cUICMumberField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_OLD_UNITCODE {
            get {
                return this.c_OLD_UNITCODEField;
            }
            set {
                this.c_OLD_UNITCODEField = value;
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
        public string C_OLD_JOBCODE {
            get {
                return this.c_OLD_JOBCODEField;
            }
            set {
                this.c_OLD_JOBCODEField = value;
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
        public string C_OLD_PARTTIMEJOB {
            get {
                return this.c_OLD_PARTTIMEJOBField;
            }
            set {
                this.c_OLD_PARTTIMEJOBField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_PARTTIMEJOB {
            get {
                return this.c_PARTTIMEJOBField;
            }
            set {
                this.c_PARTTIMEJOBField = value;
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
        public System.Nullable<decimal> C_SORT {
            get {
                return this.c_SORTField;
            }
            set {
                this.c_SORTField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_KEY {
            get {
                return this.c_KEYField;
            }
            set {
                this.c_KEYField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_REMARK {
            get {
                return this.c_REMARKField;
            }
            set {
                this.c_REMARKField = value;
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
        public System.Nullable<System.DateTime> INT_DATETIME {
            get {
                return this.iNT_DATETIMEField;
            }
            set {
                this.iNT_DATETIMEField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string EMPID {
            get {
                return this.eMPIDField;
            }
            set {
                this.eMPIDField = value;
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
        public string C_EXTENSION {
            get {
                return this.c_EXTENSIONField;
            }
            set {
                this.c_EXTENSIONField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_ORIGIN {
            get {
                return this.c_ORIGINField;
            }
            set {
                this.c_ORIGINField = value;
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
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] C_PHOTO {
            get {
                return this.c_PHOTOField;
            }
            set {
                this.c_PHOTOField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_PERSG {
            get {
                return this.c_PERSGField;
            }
            set {
                this.c_PERSGField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_PERSK {
            get {
                return this.c_PERSKField;
            }
            set {
                this.c_PERSKField = value;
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
        public System.Nullable<System.DateTime> C_OPERATORTIME {
            get {
                return this.c_OPERATORTIMEField;
            }
            set {
                this.c_OPERATORTIMEField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FD_PRIMARY_KEY {
            get {
                return this.fD_PRIMARY_KEYField;
            }
            set {
                this.fD_PRIMARY_KEYField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FD_STATUS {
            get {
                return this.fD_STATUSField;
            }
            set {
                this.fD_STATUSField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> FD_EXCUTE_TIME {
            get {
                return this.fD_EXCUTE_TIMEField;
            }
            set {
                this.fD_EXCUTE_TIMEField = value;
            }
        }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FD_IS_UPDATED {
            get {
                return this.fD_IS_UPDATEDField;
            }
            set {
                this.fD_IS_UPDATEDField = value;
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
