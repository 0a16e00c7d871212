/*
 * Holds one prepared HttpHelper together with the job id it concerns. Request sends it once and
 * writes either the reply or the exception to the "DataServerLog" logger, and never throws. That
 * makes it fit to run as a thread's entry method.
 */
using System;
using log4net;

namespace VelveTia.Common
{
    /// <summary>
    /// Sends one release/delete message to a print server (U-service or VSentinel) on its own
    /// thread; the outcome is only logged.
    /// </summary>
    public class RequestUserviceHelper
    {
        private static readonly ILog log = LogManager.GetLogger("DataServerLog");
        private readonly HttpHelper _http;
        private readonly string _jobId;
        /// <summary>
        /// Used only in the success log line, next to the reply.
        /// </summary>
        private readonly string _pcPrintSettingOrigConfig;

        public RequestUserviceHelper(HttpHelper http, string jobId, string pcPrintSettingOrigConfig)
        {
            _http = http;
            _jobId = jobId;
            _pcPrintSettingOrigConfig = pcPrintSettingOrigConfig;
        }

        public void Request()
        {
            try
            {
                // The URL, method and body are whatever the HttpHelper holds when this runs, so it
                // must be fully set first. Each call makes a single attempt.
                string result = _http.Request();
                log.Info(string.Format("Request UService {0} for job {1} returned: {2}, original config: {3}", _http.HttpUrl, _jobId, result, _pcPrintSettingOrigConfig));
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Request UService {0} for job {1} failed.", _http.HttpUrl, _jobId), ex);
            }
        }
    }
}
