namespace VelveTia.PRISADEX.ImportUserAccountInfo {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.esbhost.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportUserAccountInfoRouteSrvRequest {
        private MsgHeader msgHeaderField;

        private ESB_ESB_ESB_ImportUserAccountInfoRouteSrvInputItem[] eSB_ESB_ESB_ImportUserAccountInfoRouteSrvInputCollectionField;

        public MsgHeader MsgHeader {
            get {
                return this.msgHeaderField;
            }
            set {
                this.msgHeaderField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ESB_ESB_ESB_ImportUserAccountInfoRouteSrvInputItem[] ESB_ESB_ESB_ImportUserAccountInfoRouteSrvInputCollection {
            get {
                return this.eSB_ESB_ESB_ImportUserAccountInfoRouteSrvInputCollectionField;
            }
            set {
                this.eSB_ESB_ESB_ImportUserAccountInfoRouteSrvInputCollectionField = value;
            }
        }
    }
}
