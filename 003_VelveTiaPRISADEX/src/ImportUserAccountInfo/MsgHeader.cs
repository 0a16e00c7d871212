namespace VelveTia.PRISADEX.ImportUserAccountInfo {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.esbhost.example/MsgHeader/1.0")]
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
}
