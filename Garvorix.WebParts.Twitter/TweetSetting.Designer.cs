namespace Garvorix.WebParts.Twitter {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class TweetSetting : global::System.Configuration.ApplicationSettingsBase {
        
        private static TweetSetting defaultInstance = ((TweetSetting)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new TweetSetting())));
        
        public static TweetSetting Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://registration.vendor.example/webservices/activation.asmx")]
        public string WebServiceURL {
            get {
                return ((string)(this["WebServiceURL"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ratings")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string ProductCode {
            get {
                return ((string)(this["ProductCode"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("Twitter Web Part has been activated. <BR>Please refresh your browser to see Twitter " +
            "Web Part.<BR>&nbsp;")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string MsgActivationSuccess {
            get {
                return ((string)(this["MsgActivationSuccess"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("We apologize for the inconvenience but the web part activation failed. Please contact" +
            " your SharePoint Administrator or products@vendor.example for support.")]
        public string MsgActivationFail {
            get {
                return ((string)(this["MsgActivationFail"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<BR>Please configure Twitter WebPart Settings properties in Tool part<BR><BR>")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string MsgConfigure {
            get {
                return ((string)(this["MsgConfigure"]));
            }
        }
    }
}
