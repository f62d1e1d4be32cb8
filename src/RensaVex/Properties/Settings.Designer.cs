namespace RensaVex.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection MostRecentlyUsedFiles {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["MostRecentlyUsedFiles"]));
            }
            set {
                this["MostRecentlyUsedFiles"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.Specialized.StringCollection MostRecentlyUsedTemplates {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["MostRecentlyUsedTemplates"]));
            }
            set {
                this["MostRecentlyUsedTemplates"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BasicShellSettings {
            get {
                return ((string)(this["BasicShellSettings"]));
            }
            set {
                this["BasicShellSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TraceFontFamily {
            get {
                return ((string)(this["TraceFontFamily"]));
            }
            set {
                this["TraceFontFamily"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("11")]
        public double TraceFontSize {
            get {
                return ((double)(this["TraceFontSize"]));
            }
            set {
                this["TraceFontSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TraceFontWeight {
            get {
                return ((string)(this["TraceFontWeight"]));
            }
            set {
                this["TraceFontWeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TraceFontStyle {
            get {
                return ((string)(this["TraceFontStyle"]));
            }
            set {
                this["TraceFontStyle"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RibbonQATCustomization {
            get {
                return ((string)(this["RibbonQATCustomization"]));
            }
            set {
                this["RibbonQATCustomization"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<global::System.Windows.Point> SavedWindowPosition {
            get {
                return ((global::System.Nullable<global::System.Windows.Point>)(this["SavedWindowPosition"]));
            }
            set {
                this["SavedWindowPosition"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<global::System.Windows.Size> SavedWindowSize {
            get {
                return ((global::System.Nullable<global::System.Windows.Size>)(this["SavedWindowSize"]));
            }
            set {
                this["SavedWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<global::System.Windows.WindowState> SavedWindowState {
            get {
                return ((global::System.Nullable<global::System.Windows.WindowState>)(this["SavedWindowState"]));
            }
            set {
                this["SavedWindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnergyAnalyzerIndependencyInstance {
            get {
                return ((bool)(this["EnergyAnalyzerIndependencyInstance"]));
            }
            set {
                this["EnergyAnalyzerIndependencyInstance"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastViewSizes {
            get {
                return ((string)(this["LastViewSizes"]));
            }
            set {
                this["LastViewSizes"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InitialDashboardState {
            get {
                return ((string)(this["InitialDashboardState"]));
            }
            set {
                this["InitialDashboardState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double NewUIDropDownAutofillResetTimer {
            get {
                return ((double)(this["NewUIDropDownAutofillResetTimer"]));
            }
            set {
                this["NewUIDropDownAutofillResetTimer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool HideInContextGuidanceButtons {
            get {
                return ((bool)(this["HideInContextGuidanceButtons"]));
            }
            set {
                this["HideInContextGuidanceButtons"] = value;
            }
        }
    }
}
