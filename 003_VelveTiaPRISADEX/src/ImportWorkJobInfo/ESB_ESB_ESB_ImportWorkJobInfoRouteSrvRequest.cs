namespace VelveTia.PRISADEX.ImportWorkJobInfo {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportWorkJobInfoRouteSrvRequest {
        
        private MsgHeader msgHeaderField;
        
        private ESB_ESB_ESB_ImportWorkJobInfoRouteSrvInputItem[] eSB_ESB_ESB_ImportWorkJobInfoRouteSrvInputCollectionField;
        
        public MsgHeader MsgHeader {
            get {
                return this.msgHeaderField;
            }
            set {
                this.msgHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ESB_ESB_ESB_ImportWorkJobInfoRouteSrvInputItem[] ESB_ESB_ESB_ImportWorkJobInfoRouteSrvInputCollection {
            get {
                return this.eSB_ESB_ESB_ImportWorkJobInfoRouteSrvInputCollectionField;
            }
            set {
                this.eSB_ESB_ESB_ImportWorkJobInfoRouteSrvInputCollectionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportWorkJobInfoRouteSrvInputItem {
        
        private System.Nullable<decimal> pRI_KEYField;
        
        private string oPERATE_TYPEField;
        
        private string c_JOBNAMEField;
        
        private string c_OLD_ORGCODEField;
        
        private string c_ORGCODEField;
        
        private string c_OLD_JOBCODEField;
        
        private string c_JOBCODEField;
        
        private string c_IS_RESPONSIBLEField;
        
        private string c_AVAILABLEField;
        
        private System.Nullable<decimal> c_SORTField;
        
        private string c_KEYField;
        
        private string c_REMARKField;
        
        private string c_STATUSField;
        
        private string jOBIDField;
        
        private string iS_TEMP_JOBField;
        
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
        public string C_JOBNAME {
            get {
                return this.c_JOBNAMEField;
            }
            set {
                this.c_JOBNAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string C_OLD_ORGCODE {
            get {
                return this.c_OLD_ORGCODEField;
            }
            set {
                this.c_OLD_ORGCODEField = value;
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
        public string C_IS_RESPONSIBLE {
            get {
                return this.c_IS_RESPONSIBLEField;
            }
            set {
                this.c_IS_RESPONSIBLEField = value;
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
        public string JOBID {
            get {
                return this.jOBIDField;
            }
            set {
                this.jOBIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IS_TEMP_JOB {
            get {
                return this.iS_TEMP_JOBField;
            }
            set {
                this.iS_TEMP_JOBField = value;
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
