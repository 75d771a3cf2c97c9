// Plays the host's (Net2) part for the Dranetia EvroNor driver, and no more: identity, credentials,
// camera list, and footage in a panel with pause, fast forward, rewind and stop buttons.
// Usage: ExampleHost.exe host port user password
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dranetia.EvroNor.OemDvrMiniDriver;
using Paxton.Net2.OemDvrInterfaces;

namespace ExampleHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            // The exit codes are 2 for wrong usage, 1 for a refused login or an empty or failed
            // camera list, and 0 once the window has closed.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: ExampleHost.exe host port user password");
                return 2;
            }
            // BasicConfigurator sends log4net output to the console, so the driver's log lines
            // appear among this program's own lines.
            log4net.Config.BasicConfigurator.Configure();

            var driver = new DranetiaVxDriver();
            // uint.Parse throws on a port that is not a non-negative number, ending the program
            // before any connection is tried.
            var connection = new OemDvrConnection { HostName = args[0], Port = uint.Parse(args[1]), UserId = args[2], Password = args[3] };
            Console.WriteLine("Supplier: " + driver.GetSupplierIdentity());

            var status = driver.VerifyDvrCredentials(connection);
            Console.WriteLine("Credentials: " + status);
            if (status != OemDvrStatus.Success)
            {
                Console.WriteLine(status == OemDvrStatus.ConnectionFailedUnauthorized
                    ? "The EvroNor system refused the user or password."
                    : "The EvroNor login was refused: the SDK's licence check refuses the driver's licence key (a wrong host or port reads the same).");
                return 1;
            }

            var cameras = new List<OemDvrCamera>();
            status = driver.GetListOfCameras(connection, cameras);
            Console.WriteLine("Cameras: " + status);
            foreach (var camera in cameras)
                Console.WriteLine("  " + camera.CameraId + "  " + camera.CameraName);
            // Stops even when the status is Success if no camera came back, since the footage
            // request below needs at least one.
            if (status != OemDvrStatus.Success || cameras.Count == 0)
                return 1;

            Application.EnableVisualStyles();
            var form = new Form { Text = driver.GetSupplierIdentity(), Width = 960, Height = 600 };
            var videoPanel = new Panel { Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            form.Controls.Add(videoPanel);
            form.Controls.Add(buttons);

            // Each button captures its own text, function and speed, and each click prints the
            // status that ControlFootage returns.
            void AddButton(string text, OemDvrPlaybackFunction function, uint speed)
            {
                var button = new Button { Text = text };
                button.Click += (s, e) => Console.WriteLine(text + ": " + driver.ControlFootage(function, speed));
                buttons.Controls.Add(button);
            }
            AddButton("Pause", OemDvrPlaybackFunction.Pause, 0);
            AddButton("Fast forward", OemDvrPlaybackFunction.FastForward, 400);
            AddButton("Rewind", OemDvrPlaybackFunction.Rewind, 400);
            AddButton("Stop", OemDvrPlaybackFunction.Stop, 0);

            // Playback starts on Shown, after the window and panel are on screen. It sends at most
            // the first 16 cameras, beginning one hour before the current UTC time.
            form.Shown += (s, e) =>
            {
                var request = new OemDvrFootageRequest
                {
                    DvrCameras = cameras.Take(16).ToArray(),
                    PlaybackFunction = OemDvrPlaybackFunction.Forward,
                    PlaybackSpeed = 100,
                    StartTimeUtc = DateTime.UtcNow.AddHours(-1)
                };
                Console.WriteLine("Play: " + driver.PlayFootage(connection, request, videoPanel));
            };
            // Run blocks until the form is closed, after which 0 is returned.
            Application.Run(form);
            return 0;
        }
    }
}
