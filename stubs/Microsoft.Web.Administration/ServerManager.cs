// Stand-in for the IIS 7+ configuration API (Microsoft.Web.Administration), which no package
// serves. Only the members the wizard calls (008 SysConfig.CreateOsaAppPool). It is a build-time
// stand-in: the wizard does not ship it; IIS hosts have the real assembly. Pools live in memory.
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public enum ManagedPipelineMode
    {
        Integrated
    }

    public enum ProcessModelIdentityType
    {
        LocalSystem
    }

    public class ApplicationPoolProcessModel
    {
        public ProcessModelIdentityType IdentityType { get; set; }
    }

    public class ApplicationPool
    {
        private readonly ApplicationPoolProcessModel _processModel = new ApplicationPoolProcessModel();

        public string ManagedRuntimeVersion { get; set; }

        public ManagedPipelineMode ManagedPipelineMode { get; set; }

        public bool Enable32BitAppOnWin64 { get; set; }

        public ApplicationPoolProcessModel ProcessModel
        {
            get { return _processModel; }
        }
    }

    public class ApplicationPoolCollection
    {
        private readonly Dictionary<string, ApplicationPool> _pools = new Dictionary<string, ApplicationPool>();

        /// <summary>
        /// The pool of that name; the wizard creates it first (through the metabase), here it is
        /// made on first use.
        /// </summary>
        public ApplicationPool this[string name]
        {
            get
            {
                ApplicationPool pool;
                if (!_pools.TryGetValue(name, out pool))
                {
                    pool = new ApplicationPool();
                    _pools[name] = pool;
                }
                return pool;
            }
        }
    }

    public class ServerManager
    {
        private readonly ApplicationPoolCollection _applicationPools = new ApplicationPoolCollection();

        public ApplicationPoolCollection ApplicationPools
        {
            get { return _applicationPools; }
        }

        /// <summary>
        /// There is no IIS configuration store here to write to.
        /// </summary>
        public void CommitChanges()
        {
        }
    }
}
