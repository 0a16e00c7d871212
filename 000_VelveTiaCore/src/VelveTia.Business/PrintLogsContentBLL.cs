using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    /// <summary>
    /// The text read from print jobs' XPS files (PrintLogsContent).
    /// </summary>
    public static class PrintLogsContentBLL
    {
        /// <summary>
        /// The JobIDs that have stored content.
        /// </summary>
        public static List<int> GetContentIDAndPuJobID()
        {
            return new CommonDal().GetEntities<PrintLogsContentEntity>("").Select(c => c.Pu_JobID).ToList();
        }

        public static void InsertPrintLog(PrintLogsContentEntity content)
        {
            new CommonDal().SaveEntity(content);
        }
    }
}
