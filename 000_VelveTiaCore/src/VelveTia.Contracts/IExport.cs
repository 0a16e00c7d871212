/*
 * Declares three SOAP operations for outside tools: GetPrintLog takes a user, group, printer,
 * server, address, computer, document name and a start and end time, Validate takes a name and
 * password, and GetEncryptStr takes a uid.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using VelveTia.BO;

namespace VelveTia.Contracts
{
    /// <summary>
    /// Print-log export for outside tools (SOAP, basicHttpBinding).
    /// </summary>
    [ServiceContract]
    public interface IExport
    {
        [OperationContract]
        List<BOPrintLog> GetPrintLog(string username, string groupname, string printername, string servername, string ipaddress, string computer, string docname, DateTime start, DateTime end);

        [OperationContract]
        bool Validate(string username, string password);

        [OperationContract]
        string GetEncryptStr(string uid);
    }
}
