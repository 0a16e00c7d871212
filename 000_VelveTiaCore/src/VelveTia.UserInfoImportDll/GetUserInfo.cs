using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using log4net;

namespace VelveTia.UserInfoImportDll
{
    /// <summary>
    /// Directory reader of the user import. OU-mode group names are paths of organizational units
    /// below the domain, "domain\OU\SubOU" (as the wizard's OU tree tags them); each user belongs
    /// to the OU that holds it. The current domain is the one named by USERDNSDOMAIN (the logon
    /// domain; here it points at the local directory server), else the user's domain.
    /// </summary>
    public class GetUserInfo : IGetUserInfo
    {
        private static readonly ILog log = LogManager.GetLogger("ApplicationInfoLog");
        private const string UserFilter = "(|(&(objectClass=user)(!(objectClass=computer)))(objectClass=inetOrgPerson))";
        private const string ComputerFilter = "(|(objectClass=computer)(objectClass=device))";
        private readonly string _cardIdPropName;

        public GetUserInfo()
            : this(null)
        {
        }

        /// <param name="cardIdPropName">directory attribute holding the card ID (none when empty)</param>
        public GetUserInfo(string cardIdPropName)
        {
            _cardIdPropName = cardIdPropName;
        }

        private static string CurrentDomain
        {
            get { return Environment.GetEnvironmentVariable("USERDNSDOMAIN") ?? Environment.UserDomainName; }
        }

        /// <summary>
        /// The root entry of the current domain, or null when it can't be bound.
        /// </summary>
        public DirectoryEntry GetOuDomainInfo()
        {
            return GetOuDomainInfoByInputInfo(CurrentDomain, null, null);
        }

        /// <summary>
        /// The root entry (naming context) of a domain bound with the given account, or null.
        /// </summary>
        public DirectoryEntry GetOuDomainInfoByInputInfo(string domain, string user, string pwd)
        {
            try
            {
                var server = new DirectoryEntry("LDAP://" + domain, user, pwd, AuthenticationTypes.Secure);
                server.RefreshCache(new[] { "defaultNamingContext", "namingContexts" });
                object context = server.Properties["defaultNamingContext"].Value ?? server.Properties["namingContexts"].Value;
                if (context is object[])
                {
                    context = ((object[])context)[0];
                }
                if (context == null)
                {
                    // Bound to the domain head itself.
                    return server;
                }
                var root = new DirectoryEntry("LDAP://" + domain + "/" + context, user, pwd, AuthenticationTypes.Secure);
                root.RefreshCache();
                return root;
            }
            catch (Exception ex)
            {
                log.Error("GetOuDomainInfo " + domain + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Name of the current domain's root entry, e.g. "DC=corp"; empty when unreachable.
        /// </summary>
        public string GetCurrentOuDomainName()
        {
            DirectoryEntry root = GetOuDomainInfo();
            return root == null ? string.Empty : root.Name;
        }

        public string GetOuSubDomainName(string domain, string user, string pwd)
        {
            DirectoryEntry root = GetOuDomainInfoByInputInfo(domain, user, pwd);
            return root == null ? string.Empty : root.Name;
        }

        /// <summary>
        /// All organizational units of the current domain as "domain\OU\SubOU", or null when the
        /// domain can't be bound.
        /// </summary>
        public List<string> GetOuList()
        {
            DirectoryEntry root = GetOuDomainInfo();
            if (root == null)
            {
                return null;
            }
            var list = new List<string>();
            LoadOu(root, "", ref list, ShortName(root.Name));
            return list;
        }

        /// <summary>
        /// Adds the organizational units below entry to list, recursively; parent is the path of
        /// entry ("" for the domain root).
        /// </summary>
        public void LoadOu(DirectoryEntry entry, string parent, ref List<string> list, string domainName)
        {
            foreach (DirectoryEntry child in entry.Children)
            {
                if (child.SchemaClassName == "organizationalUnit")
                {
                    string path = (string.IsNullOrEmpty(parent) ? domainName : parent) + "\\" + ShortName(child.Name);
                    list.Add(path);
                    LoadOu(child, path, ref list, domainName);
                }
            }
        }

        /// <summary>
        /// Users held directly by each OU path of the current domain.
        /// </summary>
        public List<UserInfoSt> LoadUsers(List<string> groups)
        {
            return LoadUsers(GetOuDomainInfo(), groups);
        }

        public List<UserInfoSt> LoadUsersByLoginUserInfo(string domain, List<string> groups, string user, string pwd)
        {
            return LoadUsers(GetOuDomainInfoByInputInfo(domain, user, pwd), groups);
        }

        private List<UserInfoSt> LoadUsers(DirectoryEntry root, List<string> groups)
        {
            var users = new List<UserInfoSt>();
            if (root == null || groups == null)
            {
                return users;
            }
            string domainName = ShortName(root.Name);
            foreach (string group in groups)
            {
                string[] parts = group.Split('\\');
                // Names of other domains (or NT groups in mixed mode) are not in this domain.
                if (!parts[0].Equals(domainName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                DirectoryEntry ou = root;
                for (int i = 1; i < parts.Length; i++)
                {
                    ou = ou.Children.Find("OU=" + parts[i], "organizationalUnit");
                }
                foreach (SearchResult result in Search(ou, UserFilter, SearchScope.OneLevel))
                {
                    users.Add(new UserInfoSt
                    {
                        userName = Value(result, "sAMAccountName") ?? Value(result, "uid"),
                        fullName = Value(result, "displayName") ?? Value(result, "cn"),
                        emailAddr = Value(result, "mail"),
                        cardID = string.IsNullOrEmpty(_cardIdPropName) ? null : Value(result, _cardIdPropName),
                        groupName = group
                    });
                }
            }
            return users;
        }

        /// <summary>
        /// The computers of the current domain, each as an account named after the computer.
        /// </summary>
        public List<UserInfoSt> GetAllLocalMachines()
        {
            var machines = new List<UserInfoSt>();
            DirectoryEntry root = GetOuDomainInfo();
            if (root == null)
            {
                return machines;
            }
            foreach (SearchResult result in Search(root, ComputerFilter, SearchScope.Subtree))
            {
                string name = Value(result, "cn");
                machines.Add(new UserInfoSt { userName = name, fullName = name });
            }
            return machines;
        }

        /// <summary>
        /// The NT groups of the current domain (WinNT provider, Windows only).
        /// </summary>
        public List<string> GetNtGroupList()
        {
            var list = new List<string>();
            try
            {
                var domain = new DirectoryEntry("WinNT://" + Environment.UserDomainName);
                domain.Children.SchemaFilter.Add("group");
                foreach (DirectoryEntry group in domain.Children)
                {
                    list.Add(group.Name);
                }
            }
            catch (Exception ex)
            {
                log.Error("GetNtGroupList: " + ex.Message);
            }
            return list;
        }

        /// <summary>
        /// The members of the given NT groups of the current domain (WinNT provider, Windows only).
        /// </summary>
        public List<UserInfoSt> LoadUserInfoFrmNTGroup(List<string> groups)
        {
            var users = new List<UserInfoSt>();
            foreach (string groupName in groups ?? new List<string>())
            {
                try
                {
                    var group = new DirectoryEntry("WinNT://" + Environment.UserDomainName + "/" + groupName + ",group");
                    foreach (object member in (IEnumerable)group.Invoke("Members"))
                    {
                        var user = new DirectoryEntry(member);
                        if (user.SchemaClassName != "User")
                        {
                            continue;
                        }
                        users.Add(new UserInfoSt
                        {
                            userName = user.Name,
                            fullName = Convert.ToString(user.Properties["FullName"].Value),
                            groupName = groupName
                        });
                    }
                }
                catch (Exception ex)
                {
                    log.Error("LoadUserInfoFrmNTGroup " + groupName + ": " + ex.Message);
                }
            }
            return users;
        }

        private static SearchResultCollection Search(DirectoryEntry root, string filter, SearchScope scope)
        {
            return new DirectorySearcher(root, filter) { SearchScope = scope, PageSize = 500 }.FindAll();
        }

        private static string Value(SearchResult result, string property)
        {
            ResultPropertyValueCollection values = result.Properties[property];
            return values != null && values.Count > 0 ? Convert.ToString(values[0]) : null;
        }

        // "DC=corp" -> "corp"
        private static string ShortName(string name)
        {
            return name.Substring(name.IndexOf('=') + 1);
        }
    }
}
