namespace VelveTia.PRISADEX {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://esb.example/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest {
        
        private MsgHeader msgHeaderField;
        
        private ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputItem[] eSB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputCollectionField;
        
        public MsgHeader MsgHeader {
            get {
                return this.msgHeaderField;
            }
            set {
                this.msgHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputItem[] ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputCollection {
            get {
                return this.eSB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputCollectionField;
            }
            set {
                this.eSB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputCollectionField = value;
            }
        }
    }
}
