namespace norvoTec.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Customer_URL {
            get {
                return ((string)(this["Customer_URL"]));
            }
            set {
                this["Customer_URL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ticket")]
        public string ticketPrinter {
            get {
                return ((string)(this["ticketPrinter"]));
            }
            set {
                this["ticketPrinter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("bon")]
        public string bonPrinter {
            get {
                return ((string)(this["bonPrinter"]));
            }
            set {
                this["bonPrinter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("card")]
        public string jkPrinter {
            get {
                return ((string)(this["jkPrinter"]));
            }
            set {
                this["jkPrinter"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/tmp")]
        public string ticketPdfPath {
            get {
                return ((string)(this["ticketPdfPath"]));
            }
            set {
                this["ticketPdfPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/tmp")]
        public string receiptPdfPath {
            get {
                return ((string)(this["receiptPdfPath"]));
            }
            set {
                this["receiptPdfPath"] = value;
            }
        }
    }
}
