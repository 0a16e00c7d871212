namespace VelveTia.PRISADEX {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.esbhost.example/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/1.0")]
    public class ErrorItem {
        private string eNTITY_NAMEField;
        private string pRI_KEYField;
        private string eRROR_MESSAGEField;
        private string c_CODEField;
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
        public string C_CODE {
            get {
                return this.c_CODEField;
            }
            set {
                this.c_CODEField = value;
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
}
