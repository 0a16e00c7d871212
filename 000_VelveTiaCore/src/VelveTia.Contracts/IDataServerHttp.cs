/*
 * Declares the data server's WCF web operations: three are GETs (ClientRequest, which takes its
 * query text as one path segment, GetRegInfo and TestConnection) and the rest POST a body to a
 * fixed path. Each POST operation takes a single Stream, so WCF passes the raw request body
 * through unparsed and the implementation must read and parse the JSON text itself. Most replies
 * use the JSON response format. PrintResult sends back nothing, GetPrinterList returns an object
 * that the serializer turns into JSON, and AgentService returns a Stream, which skips
 * serialization.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using VelveTia.BO;

namespace VelveTia.Contracts
{
    /// <summary>
    /// The data server's HTTP interface (webHttpBinding): POST bodies are raw JSON text (send them
    /// as text/plain), replies are JSON strings.
    /// </summary>
    [ServiceContract]
    public interface IDataServerHttp
    {
        /// <summary>GET /ClientRequest/Type=C&amp;ServerName=..&amp;... (one path segment).</summary>
        [OperationContract]
        [WebGet(UriTemplate = "ClientRequest/{queryString}", ResponseFormat = WebMessageFormat.Json)]
        string ClientRequest(string queryString);

        /// <summary>
        /// The string result is serialized as a JSON string, so a reply that already holds JSON
        /// text reaches the client quoted and escaped rather than as a nested object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "LexmarkRequest", ResponseFormat = WebMessageFormat.Json)]
        string LexmarkRequest(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ClientUserLoginOrLogoff", ResponseFormat = WebMessageFormat.Json)]
        string ClientUserLoginOrLogoff(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SendJobInfo", ResponseFormat = WebMessageFormat.Json)]
        string SendJobInfo(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetCardId", ResponseFormat = WebMessageFormat.Json)]
        string GetCardId(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ManualDeleteJob", ResponseFormat = WebMessageFormat.Json)]
        string ManualDeleteJob(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ManualDeleteJobShared", ResponseFormat = WebMessageFormat.Json)]
        string ManualDeleteJobShared(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetPrinterList", ResponseFormat = WebMessageFormat.Json)]
        PrinterList GetPrinterList(Stream stream);

        [OperationContract]
        [WebGet(UriTemplate = "GetRegInfo", ResponseFormat = WebMessageFormat.Json)]
        string GetRegInfo();

        [OperationContract]
        [WebGet(UriTemplate = "TestConnection", ResponseFormat = WebMessageFormat.Json)]
        string TestConnection();

        /// <summary>
        /// A void WebInvoke that is not marked one-way still sends an HTTP reply, with an empty
        /// body, once the operation finishes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PrintResult")]
        void PrintResult(Stream stream);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SetHttpServerPort", ResponseFormat = WebMessageFormat.Json)]
        string SetHttpServerPort(Stream stream);

        /// <summary>Replies with raw UTF-8 text.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "AgentService")]
        Stream AgentService(Stream stream);
    }
}
