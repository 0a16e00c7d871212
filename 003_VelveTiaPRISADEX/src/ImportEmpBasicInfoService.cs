/*
 * Handles the ESB's employee import call. Every record is logged, passed to
 * PRISADEXCommonHelper.ImportUser, and put into either the reply's imported list (PRI_KEY and
 * C_CODE) or its error list with a message. A failing record does not stop the others, and the
 * reply's flag and message sum up both lists.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;

namespace VelveTia.PRISADEX
{
    /// <summary>
    /// The ESB's employee route (ImportEmpBasicInfoService.asmx): each record of the request goes to
    /// PRISADEXCommonHelper.ImportUser; the reply lists the imported ones and the failed ones.
    /// </summary>
    [WebService(Namespace = "http://www.esb-hub.example/ESB_ESB_ESB_ImportEmpBasicInfoRouteSrv/1.0")]
    public class ImportEmpBasicInfoService : WebService, IESB_ESB_ESB_ImportEmpBasicInfoRouteSrvBinding
    {
        /// <summary>
        /// Runs once per application domain, before the first instance is made, so logging is set
        /// up before process writes to it.
        /// </summary>
        static ImportEmpBasicInfoService()
        {
            // log4net reads the host's config (web.config in the site).
            PRISADEXLogHelper.SetConfig();
        }

        public ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvResponse process(ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest)
        {
            // A missing request or collection counts as no records, and the reply then says "0
            // imported, 0 failed" with SERVICE_FLAG "TRUE".
            var items = ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest?.ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputCollection ?? new ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputItem[0];
            var done = new List<ResponseItem>();
            var errors = new List<ErrorItem>();
            foreach (var item in items)
            {
                // PRI_KEY may be absent, and priKey is then null both in the log and in the reply
                // item.
                string priKey = item.PRI_KEY?.ToString();
                // message stays null only when ImportUser returns true without throwing; a false
                // return or an exception sets it and sends the record to the error list.
                string message = null;
                PRISADEXLogHelper.WriteInfoLog(string.Format("ESB record {0}: OPERATE_TYPE {1}, C_LOGINNAME {2}, C_CODE {3}, C_NAME {4}, C_UNITNAME {5}, CUCIMIDMumber {6}",
                    priKey, item.OPERATE_TYPE, item.C_LOGINNAME, item.C_CODE, item.C_NAME, item.C_UNITNAME, item.CUCIMIDMumber));
                try
                {
                    if (!PRISADEXCommonHelper.ImportUser(item))
                    {
                        message = string.Format("OPERATE_TYPE {0} of {1} not applied", item.OPERATE_TYPE, item.C_LOGINNAME);
                    }
                }
                catch (Exception ex)
                {
                    PRISADEXLogHelper.WriteErrorLog(string.Format("Import record {0} error", priKey), ex);
                    // The exception is logged in full, and only its message goes back to the
                    // caller.
                    message = ex.Message;
                }
                if (message == null)
                {
                    done.Add(new ResponseItem { PRI_KEY = priKey, C_CODE = item.C_CODE });
                }
                else
                {
                    errors.Add(new ErrorItem { ENTITY_NAME = "EmpBasicInfo", PRI_KEY = priKey, C_CODE = item.C_CODE, ERROR_MESSAGE = message });
                }
            }
            // SERVICE_FLAG is "TRUE" only when nothing failed; e.g. three records with one failing
            // give "2 imported, 1 failed" and "FALSE".
            return new ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvResponse
            {
                SERVICE_FLAG = errors.Count == 0 ? "TRUE" : "FALSE",
                SERVICE_MESSAGE = string.Format("{0} imported, {1} failed", done.Count, errors.Count),
                ResponseCollection = done.ToArray(),
                ErrorCollection = errors.ToArray()
            };
        }
    }
}
