using System.Configuration;
using Oblador.Settings;

namespace Oblador.Pipe.DataVisualizer
{
  /// <summary>
  /// The program's saved user settings.
  /// </summary>
  internal sealed class Sets : ApplicationSettingsBase
  {
    private static readonly Sets defaultInstance = (Sets)Synchronized(new Sets());

    public static Sets Default
    {
      get { return defaultInstance; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("COM1")]
    public string PortName
    {
      get { return (string)this["PortName"]; }
      set { this["PortName"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("2")]
    public int TimeScaleIndex
    {
      get { return (int)this["TimeScaleIndex"]; }
      set { this["TimeScaleIndex"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("<WindowSettings />")]
    public WindowSettings Window
    {
      get { return (WindowSettings)this["Window"]; }
      set { this["Window"] = value; }
    }

    public override void Save()
    {
      // Mono saves a setting only when it was assigned, not when its object was changed in place.
      Window = Window;
      base.Save();
    }
  }
}
