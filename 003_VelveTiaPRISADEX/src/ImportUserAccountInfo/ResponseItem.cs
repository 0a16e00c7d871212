namespace VelveTia.PRISADEX.ImportUserAccountInfo {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.esbhost.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")]
    public class ResponseItem {
        private string rEQUEST_IDField;
        private string pRI_KEYField;
        private string c_LOGINNAMEField;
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
}
