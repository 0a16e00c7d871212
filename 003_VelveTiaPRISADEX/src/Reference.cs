using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace VelveTia.PRISADEX {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.18020")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvBinding", Namespace="http://www.esb-hub.example/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/1.0")]
    public interface IESB_ESB_ESB_ImportEmpBasicInfoRouteSrvBinding {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/v1/process", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.WebMethodAttribute()]
        [return: System.Xml.Serialization.XmlElementAttribute("ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvResponse", Namespace="http://www.esb-hub.example/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/1.0")]
        ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvResponse process([System.Xml.Serialization.XmlElementAttribute("ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest", Namespace="http://www.esb-hub.example/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/1.0")] ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest);
    }
}
namespace VelveTia.PRISADEX.ImportOrgInfo
{
    [GeneratedCode("wsdl", "4.0.30319.18020")]
    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")]
    public class ESB_ESB_ESB_ImportOrgInfoRouteSrvInputItem
    {
        private decimal? pRI_KEYField;

        private string oPERATE_TYPEField;

        private string c_ORGNAMEField;

        private string c_OLD_ORGCODEField;

        private string c_ORGCODEField;

        private decimal? c_ORGTYPEField;

        private string c_OLD_CHARGECODEField;

        private string c_CHARGECODEField;

        private string c_OLD_ORGPARENTCODEField;

        private string c_ORGPARENTCODEField;

        private string c_OLD_ORGPARENTLEADField;

        private string c_ORGPARENTLEADField;

        private string c_AVAILABLEField;

        private decimal? c_SORTField;

        private string c_KEYField;

        private string c_REMARKField;

        private string c_STATUSField;

        private string oRGIDField;

        private string kOSTLField;

        private string kOSTLTField;

        private string c_ONEUNITField;

        private string c_TWOUNITField;

        private string c_THREEUNITField;

        private string c_FOURUNITField;

        private string c_FIVEUNITField;

        private string iS_TEMP_ORGField;

        private DateTime? c_OPERATORTIMEField;

        private string fD_PRIMARY_KEYField;

        private string fD_STATUSField;

        private DateTime? fD_EXCUTE_TIMEField;

        private string fD_IS_UPDATEDField;

        private string fD_UPDATE_EMP_NOField;

        private DateTime? fD_UPDATE_TIMEField;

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

        [XmlElement(IsNullable = true)]
        public decimal? PRI_KEY { get { return pRI_KEYField; } set { pRI_KEYField = value; } }

        [XmlElement(IsNullable = true)]
        public string OPERATE_TYPE { get { return oPERATE_TYPEField; } set { oPERATE_TYPEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_ORGNAME { get { return c_ORGNAMEField; } set { c_ORGNAMEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_OLD_ORGCODE { get { return c_OLD_ORGCODEField; } set { c_OLD_ORGCODEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_ORGCODE { get { return c_ORGCODEField; } set { c_ORGCODEField = value; } }

        [XmlElement(IsNullable = true)]
        public decimal? C_ORGTYPE { get { return c_ORGTYPEField; } set { c_ORGTYPEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_OLD_CHARGECODE { get { return c_OLD_CHARGECODEField; } set { c_OLD_CHARGECODEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_CHARGECODE { get { return c_CHARGECODEField; } set { c_CHARGECODEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_OLD_ORGPARENTCODE { get { return c_OLD_ORGPARENTCODEField; } set { c_OLD_ORGPARENTCODEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_ORGPARENTCODE { get { return c_ORGPARENTCODEField; } set { c_ORGPARENTCODEField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_OLD_ORGPARENTLEAD { get { return c_OLD_ORGPARENTLEADField; } set { c_OLD_ORGPARENTLEADField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_ORGPARENTLEAD { get { return c_ORGPARENTLEADField; } set { c_ORGPARENTLEADField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_AVAILABLE { get { return c_AVAILABLEField; } set { c_AVAILABLEField = value; } }

        [XmlElement(IsNullable = true)]
        public decimal? C_SORT { get { return c_SORTField; } set { c_SORTField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_KEY { get { return c_KEYField; } set { c_KEYField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_REMARK { get { return c_REMARKField; } set { c_REMARKField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_STATUS { get { return c_STATUSField; } set { c_STATUSField = value; } }

        [XmlElement(IsNullable = true)]
        public string ORGID { get { return oRGIDField; } set { oRGIDField = value; } }

        [XmlElement(IsNullable = true)]
        public string KOSTL { get { return kOSTLField; } set { kOSTLField = value; } }

        [XmlElement(IsNullable = true)]
        public string KOSTLT { get { return kOSTLTField; } set { kOSTLTField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_ONEUNIT { get { return c_ONEUNITField; } set { c_ONEUNITField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_TWOUNIT { get { return c_TWOUNITField; } set { c_TWOUNITField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_THREEUNIT { get { return c_THREEUNITField; } set { c_THREEUNITField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_FOURUNIT { get { return c_FOURUNITField; } set { c_FOURUNITField = value; } }

        [XmlElement(IsNullable = true)]
        public string C_FIVEUNIT { get { return c_FIVEUNITField; } set { c_FIVEUNITField = value; } }

        [XmlElement(IsNullable = true)]
        public string IS_TEMP_ORG { get { return iS_TEMP_ORGField; } set { iS_TEMP_ORGField = value; } }

        [XmlElement(IsNullable = true)]
        public DateTime? C_OPERATORTIME { get { return c_OPERATORTIMEField; } set { c_OPERATORTIMEField = value; } }

        [XmlElement(IsNullable = true)]
        public string FD_PRIMARY_KEY { get { return fD_PRIMARY_KEYField; } set { fD_PRIMARY_KEYField = value; } }

        [XmlElement(IsNullable = true)]
        public string FD_STATUS { get { return fD_STATUSField; } set { fD_STATUSField = value; } }

        [XmlElement(IsNullable = true)]
        public DateTime? FD_EXCUTE_TIME { get { return fD_EXCUTE_TIMEField; } set { fD_EXCUTE_TIMEField = value; } }

        [XmlElement(IsNullable = true)]
        public string FD_IS_UPDATED { get { return fD_IS_UPDATEDField; } set { fD_IS_UPDATEDField = value; } }

        [XmlElement(IsNullable = true)]
        public string FD_UPDATE_EMP_NO { get { return fD_UPDATE_EMP_NOField; } set { fD_UPDATE_EMP_NOField = value; } }

        [XmlElement(IsNullable = true)]
        public DateTime? FD_UPDATE_TIME { get { return fD_UPDATE_TIMEField; } set { fD_UPDATE_TIMEField = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_1 { get { return rESERVED_1Field; } set { rESERVED_1Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_2 { get { return rESERVED_2Field; } set { rESERVED_2Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_3 { get { return rESERVED_3Field; } set { rESERVED_3Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_4 { get { return rESERVED_4Field; } set { rESERVED_4Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_5 { get { return rESERVED_5Field; } set { rESERVED_5Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_6 { get { return rESERVED_6Field; } set { rESERVED_6Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_7 { get { return rESERVED_7Field; } set { rESERVED_7Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_8 { get { return rESERVED_8Field; } set { rESERVED_8Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_9 { get { return rESERVED_9Field; } set { rESERVED_9Field = value; } }

        [XmlElement(IsNullable = true)]
        public string RESERVED_10 { get { return rESERVED_10Field; } set { rESERVED_10Field = value; } }
    }

}

namespace VelveTia.PRISADEX.ImportOrgInfo
{
    [WebServiceBinding(Name = "ESB_ESB_ESB_ImportOrgInfoRouteSrvBinding", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")]
    [GeneratedCode("wsdl", "4.0.30319.18020")]
    public interface IESB_ESB_ESB_ImportOrgInfoRouteSrvBinding
    {
        [SoapDocumentMethod("/ESB_ESB_ESB_ImportOrgInfoRouteSrv/v1/process", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [WebMethod]
        [return: XmlElement("ESB_ESB_ESB_ImportOrgInfoRouteSrvResponse", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")]
        ESB_ESB_ESB_ImportOrgInfoRouteSrvResponse process([XmlElement("ESB_ESB_ESB_ImportOrgInfoRouteSrvRequest", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportOrgInfoRouteSrv/1.0")] ESB_ESB_ESB_ImportOrgInfoRouteSrvRequest ESB_ESB_ESB_ImportOrgInfoRouteSrvRequest);
    }

}

namespace VelveTia.PRISADEX.ImportUserAccountInfo
{
    [WebServiceBinding(Name = "ESB_ESB_ESB_ImportUserAccountInfoRouteSrvBinding", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")]
    [GeneratedCode("wsdl", "4.0.30319.18020")]
    public interface IESB_ESB_ESB_ImportUserAccountInfoRouteSrvBinding
    {
        [SoapDocumentMethod("/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/v1/process", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [WebMethod]
        [return: XmlElement("ESB_ESB_ESB_ImportUserAccountInfoRouteSrvResponse", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")]
        ESB_ESB_ESB_ImportUserAccountInfoRouteSrvResponse process([XmlElement("ESB_ESB_ESB_ImportUserAccountInfoRouteSrvRequest", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportUserAccountInfoRouteSrv/1.0")] ESB_ESB_ESB_ImportUserAccountInfoRouteSrvRequest ESB_ESB_ESB_ImportUserAccountInfoRouteSrvRequest);
    }

}
namespace VelveTia.PRISADEX.ImportWorkJobInfo
{
    [WebServiceBinding(Name = "ESB_ESB_ESB_ImportWorkJobInfoRouteSrvBinding", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")]
    [GeneratedCode("wsdl", "4.0.30319.18020")]
    public interface IESB_ESB_ESB_ImportWorkJobInfoRouteSrvBinding
    {
        [SoapDocumentMethod("/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/v1/process", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [WebMethod]
        [return: XmlElement("ESB_ESB_ESB_ImportWorkJobInfoRouteSrvResponse", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")]
        ESB_ESB_ESB_ImportWorkJobInfoRouteSrvResponse process([XmlElement("ESB_ESB_ESB_ImportWorkJobInfoRouteSrvRequest", Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportWorkJobInfoRouteSrv/1.0")] ESB_ESB_ESB_ImportWorkJobInfoRouteSrvRequest ESB_ESB_ESB_ImportWorkJobInfoRouteSrvRequest);
    }

}
