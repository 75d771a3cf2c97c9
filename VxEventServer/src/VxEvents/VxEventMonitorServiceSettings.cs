using System;
using System.Collections.Specialized;

namespace VxEvents
{
  /// <summary>
  /// The program's settings, read from the appSettings of its settings file
  /// (VxEventServer.exe.config). IntegrationId is set at run time by the registration.
  /// </summary>
  class VxEventMonitorServiceSettings
  {
    private readonly string _userName;
    private readonly string _password;

    public VxEventMonitorServiceSettings(NameValueCollection appSettings)
    {
      DebugLevel = Convert.ToInt32(appSettings["DebugLevel"] ?? "0");
      VxCoreAddress = appSettings["VxCoreAddress"];
      VxCorePort = Convert.ToInt32(appSettings["VxCorePort"] ?? "443");
      IntegrationPort = Convert.ToInt32(appSettings["IntegrationPort"] ?? "0");
      _userName = appSettings["UserName"];
      _password = appSettings["Password"];
    }

    public int DebugLevel { get; set; }
    public string VxCoreAddress { get; set; }
    public int VxCorePort { get; set; }
    public int IntegrationPort { get; set; }
    public string IntegrationId { get; set; }

    public string GetUserName()
    {
      return _userName;
    }

    public string GetPassword()
    {
      return _password;
    }
  }
}
