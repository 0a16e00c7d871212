namespace VelveTia.Wizard.Resources {
    /// <summary>
    ///   A strongly-typed resource class for Strings.resx (the wizard's texts).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("VelveTia.Wizard.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Wizard_Title {
            get {
                return ResourceManager.GetString("Wizard_Title", resourceCulture);
            }
        }
        
        internal static string WizardView_Finish_Msg {
            get {
                return ResourceManager.GetString("WizardView_Finish_Msg", resourceCulture);
            }
        }
        
        internal static string WizardView_Finish_Desc {
            get {
                return ResourceManager.GetString("WizardView_Finish_Desc", resourceCulture);
            }
        }
        
        internal static string WizardView_SubTitle_Lisense {
            get {
                return ResourceManager.GetString("WizardView_SubTitle_Lisense", resourceCulture);
            }
        }
        
        internal static string WizardView_SubTitle_DbType {
            get {
                return ResourceManager.GetString("WizardView_SubTitle_DbType", resourceCulture);
            }
        }
        
        internal static string WizardView_SubTitle_WebServer {
            get {
                return ResourceManager.GetString("WizardView_SubTitle_WebServer", resourceCulture);
            }
        }
        
        internal static string WizardView_SubTitle_PrintServer {
            get {
                return ResourceManager.GetString("WizardView_SubTitle_PrintServer", resourceCulture);
            }
        }
        
        internal static string WizardView_SubTitle_ContentPath {
            get {
                return ResourceManager.GetString("WizardView_SubTitle_ContentPath", resourceCulture);
            }
        }
        
        internal static string WizardView_SubTitle_Finish {
            get {
                return ResourceManager.GetString("WizardView_SubTitle_Finish", resourceCulture);
            }
        }
        
        internal static string WizardView_DbType_MsSql {
            get {
                return ResourceManager.GetString("WizardView_DbType_MsSql", resourceCulture);
            }
        }
        
        internal static string WizardView_DbType_MySql {
            get {
                return ResourceManager.GetString("WizardView_DbType_MySql", resourceCulture);
            }
        }
        
        internal static string TestConnectionError {
            get {
                return ResourceManager.GetString("TestConnectionError", resourceCulture);
            }
        }
        
        internal static string TestConnectionSuccess {
            get {
                return ResourceManager.GetString("TestConnectionSuccess", resourceCulture);
            }
        }
        
        internal static string WizardView_WebServer_CreateAppPoolError {
            get {
                return ResourceManager.GetString("WizardView_WebServer_CreateAppPoolError", resourceCulture);
            }
        }
        
        internal static string WizardView_WebServer_CreateAppPoolSuccessful {
            get {
                return ResourceManager.GetString("WizardView_WebServer_CreateAppPoolSuccessful", resourceCulture);
            }
        }
        
        internal static string WizardView_WebServer_CreateAppPoolResult {
            get {
                return ResourceManager.GetString("WizardView_WebServer_CreateAppPoolResult", resourceCulture);
            }
        }
        
        internal static string WizardView_WebServer_CreateVirtualPathSuccessful {
            get {
                return ResourceManager.GetString("WizardView_WebServer_CreateVirtualPathSuccessful", resourceCulture);
            }
        }
        
        internal static string WizardView_WebServer_CreateVirtualPathFailed {
            get {
                return ResourceManager.GetString("WizardView_WebServer_CreateVirtualPathFailed", resourceCulture);
            }
        }
    }
}
