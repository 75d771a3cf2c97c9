/*
 * Console front end for VxEventHandler. Main adds a console trace listener, takes the
 * configuration folder from the first argument or the program's folder, and builds the handler
 * from the app settings and three XML files. It then reads typed commands until quit or end of
 * input, and finally disposes the handler and exits. Start deserializes CustomSituations.xml,
 * AlarmConfiguration.xml and Subscriptions.xml, passing null for any that is missing. RunCommands
 * maps each lower-cased command word to one handler call and prints the result; on an exception it
 * prints the error and the help text.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace VxEvents
{
  /// <summary>
  /// Starts the event program: reads the settings and the XML configuration in the folder given
  /// on the command line (default: the program's folder), creates VxEventHandler and takes typed
  /// commands until quit.
  /// </summary>
  static class Program
  {
    static void Main(string[] args)
    {
      Trace.Listeners.Add(new ConsoleTraceListener());
      var folder = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
      var handler = Start(new VxEventMonitorServiceSettings(ConfigurationManager.AppSettings), folder);
      RunCommands(handler, Console.In, Console.Out);
      // Dispose stops VxEventHandler's threads, the Halo listener and the drivers, and logs out.
      handler.Dispose();
      // Exit(0) ends the process even if some foreground thread is still running.
      Environment.Exit(0);
    }

    public static VxEventHandler Start(VxEventMonitorServiceSettings settings, string folder)
    {
      return new VxEventHandler(Read<CustomSituations>(folder, "CustomSituations.xml"), settings,
        Read<AlarmConfiguration>(folder, "AlarmConfiguration.xml"), Read<Subscriptions>(folder, "Subscriptions.xml"));
    }

    /// <summary>A missing file gives null.</summary>
    static T Read<T>(string folder, string fileName) where T : class
    {
      var path = Path.Combine(folder, fileName);
      if (!File.Exists(path))
        return null;
      // A file that exists but does not match T makes Deserialize throw; nothing in Start or Main
      // catches this.
      using (var reader = File.OpenRead(path))
        return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
    }

    public const string Help = "Commands: status | debug LEVEL | camera [NAME] | monitor [NAME] | situations | relay N on|off [DEVICEIP] | save MONITOR | restore MONITOR | offline | outputs | inputs | quit";

    /// <summary>Hands each typed command on to the handler until quit or the end of input.</summary>
    public static void RunCommands(VxEventHandler handler, TextReader input, TextWriter output)
    {
      output.WriteLine(Help);
      string line;
      while ((line = input.ReadLine()) != null)
      {
        // Splits at most once, so for "relay 3 on" the command is "relay" and the rest is "3 on".
        // The rest is trimmed below, so extra spaces after the command word do no harm.
        var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        var command = words.Length > 0 ? words[0].ToLower() : string.Empty;
        var rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        try
        {
          switch (command)
          {
            case "": break;
            case "quit": return;
            case "status": output.WriteLine(handler.GetStatus()); break;
            // A level that is not a number makes Convert.ToInt32 throw a FormatException, which
            // the catch below reports.
            case "debug": handler.SetDebug(Convert.ToInt32(rest)); output.WriteLine("Debug level " + rest); break;
            case "camera": output.WriteLine(handler.GetDataSourceInfo(rest)); break;
            case "monitor": output.WriteLine(handler.GetMonitorInfo(rest)); break;
            case "situations": output.WriteLine(string.Join(Environment.NewLine, handler.GetSituationTypes() ?? new string[0])); break;
            case "relay":
              var relay = rest.Split(' ');
              // Needs at least two words after relay; with fewer, relay[1] throws and the catch
              // reports it. Any state other than "on", in any case, gives 0. The device IP is
              // empty unless a third word is given.
              output.WriteLine(handler.SetRelayState(Convert.ToInt32(relay[0]), relay[1].ToLower() == "on" ? 1 : 0, relay.Length > 2 ? relay[2] : "") ? "Relay set" : "Relay not set");
              break;
            case "save": output.WriteLine(handler.SaveMonitorState(Convert.ToInt32(rest)) ? "Monitor state saved" : "Monitor not found"); break;
            case "restore": output.WriteLine(handler.RestoreMonitorState(Convert.ToInt32(rest)) ? "Monitor state restored" : "No saved state restored"); break;
            case "offline": output.WriteLine(handler.GetAlarmDeviceOffLineStatus()); break;
            case "outputs": output.WriteLine(handler.GetAlarmDeviceOutputData()); break;
            case "inputs": output.WriteLine(handler.GetAlarmDeviceInputData()); break;
            default: output.WriteLine(Help); break;
          }
        }
        catch (Exception ex)
        {
          // A failed command does not end the loop; the next line is read as usual.
          output.WriteLine("Error: " + ex.Message + Environment.NewLine + Help);
        }
      }
    }
  }
}
