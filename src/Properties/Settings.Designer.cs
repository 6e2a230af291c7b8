namespace Branevik.PhotoManager.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseGroupPhotoDescriptions {
            get {
                return ((bool)(this["UseGroupPhotoDescriptions"]));
            }
            set {
                this["UseGroupPhotoDescriptions"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutomaticallyRecycleImages {
            get {
                return ((bool)(this["AutomaticallyRecycleImages"]));
            }
            set {
                this["AutomaticallyRecycleImages"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutomaticallyOptimizeImages {
            get {
                return ((bool)(this["AutomaticallyOptimizeImages"]));
            }
            set {
                this["AutomaticallyOptimizeImages"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool HasSavedChanges {
            get {
                return ((bool)(this["HasSavedChanges"]));
            }
            set {
                this["HasSavedChanges"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Name")]
        public string SortBy_Option {
            get {
                return ((string)(this["SortBy_Option"]));
            }
            set {
                this["SortBy_Option"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SortBy_Ascending {
            get {
                return ((bool)(this["SortBy_Ascending"]));
            }
            set {
                this["SortBy_Ascending"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int ThumbnailViewMaxCount {
            get {
                return ((int)(this["ThumbnailViewMaxCount"]));
            }
            set {
                this["ThumbnailViewMaxCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("202, 202")]
        public global::System.Drawing.Size ThumbnailSize {
            get {
                return ((global::System.Drawing.Size)(this["ThumbnailSize"]));
            }
            set {
                this["ThumbnailSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MainFormWindowMaximized {
            get {
                return ((bool)(this["MainFormWindowMaximized"]));
            }
            set {
                this["MainFormWindowMaximized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1061, 605")]
        public global::System.Drawing.Size MainFormWindowSize {
            get {
                return ((global::System.Drawing.Size)(this["MainFormWindowSize"]));
            }
            set {
                this["MainFormWindowSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point MainFormWindowLocation {
            get {
                return ((global::System.Drawing.Point)(this["MainFormWindowLocation"]));
            }
            set {
                this["MainFormWindowLocation"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentlyHistoryList {
            get {
                return ((string)(this["RecentlyHistoryList"]));
            }
            set {
                this["RecentlyHistoryList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedDirectory {
            get {
                return ((string)(this["LastUsedDirectory"]));
            }
            set {
                this["LastUsedDirectory"] = value;
            }
        }
    }
}
