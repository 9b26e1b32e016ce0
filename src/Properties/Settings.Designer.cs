namespace Wassapp.Properties
{
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
  internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

    public static Settings Default
    {
      get
      {
        return defaultInstance;
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("c.whatsapp.net")]
    public string ChatHost
    {
      get
      {
        return ((string)(this["ChatHost"]));
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("443")]
    public int ChatPort
    {
      get
      {
        return ((int)(this["ChatPort"]));
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("https://v.whatsapp.net/v2/")]
    public string RegisterUrl
    {
      get
      {
        return ((string)(this["RegisterUrl"]));
      }
    }

    [global::System.Configuration.ApplicationScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("https://mms.whatsapp.net/client/upload.php")]
    public string MediaUrl
    {
      get
      {
        return ((string)(this["MediaUrl"]));
      }
    }
  }
}
