using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dranetia.EvroNor.OemDvrMiniDriver;
using MediaController;
using Paxton.Net2.OemDvrInterfaces;
using VxSdkNet;
using Xunit;
using static Paxton.Net2.OemDvrInterfaces.OemDvrPlaybackFunction;

namespace Tests
{
    /// <summary>
    /// The DVR driver through its host calls. Behind the licence check the test puts an
    /// opened system into the driver's static session; every test clears the driver's statics.
    /// </summary>
    public unsafe class DriverTests : IDisposable
    {
        const string Lobby = "6f1c2a10-0001-4c1e-9a51-000000000001", CarPark = "6f1c2a10-0002-4c1e-9a51-000000000002",
            LoadingBay = "6f1c2a10-0003-4c1e-9a51-000000000003", ServerRoom = "6f1c2a10-0004-4c1e-9a51-000000000004";
        static readonly DateTime Start = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
        static readonly OemDvrConnection Admin = Connection("admin", "admin-pass", 443);
        readonly DranetiaVxDriver driver = new DranetiaVxDriver();
        readonly Panel panel = new Panel();

        static OemDvrConnection Connection(string user, string password, uint port) =>
            new OemDvrConnection { HostName = "127.0.0.1", Port = port, UserId = user, Password = password };

        /// <summary>
        /// The target passed is null because the fields are static; the getter and setter overloads
        /// share the name and differ only by arity.
        /// </summary>
        static object Static(string name) => TestSystem.Field(typeof(DranetiaVxDriver), name).GetValue(null);
        static void Static(string name, object value) => TestSystem.Field(typeof(DranetiaVxDriver), name).SetValue(null, value);

        /// <summary>The session the driver keeps after a login as admin that passed the licence check.</summary>
        static VXSystem BehindTheCheck()
        {
            var system = TestSystem.Open();
            Static("vxSystem", system);
            Static("vxSystemIp", "127.0.0.1");
            Static("vxSystemUser", "admin");
            Static("vxSystemPassword", "admin-pass");
            return system;
        }

        /// <summary>
        /// The viewer is disposed before the system it plays from. Then all five fields are nulled,
        /// because otherwise the next test would start with this test's session already open.
        /// </summary>
        public void Dispose()
        {
            (Static("videoViewer") as IDisposable)?.Dispose();
            (Static("vxSystem") as IDisposable)?.Dispose();
            foreach (var name in new[] { "videoViewer", "vxSystem", "vxSystemIp", "vxSystemUser", "vxSystemPassword" })
                Static(name, null);
            panel.Dispose();
        }

        /// <summary>
        /// This is only valid after a PlayFootage call has created the viewer; while the field is
        /// null, reading it throws.
        /// </summary>
        static List<VideoCell> Cells => ((VideoViewer)Static("videoViewer")).VideoCells;

        /// <summary>The stand-in player behind a cell's control; null when it has none or it was released.</summary>
        static IController* Player(VideoCell cell) => cell.MediaControl == null ? null : (IController*)TestSystem.GetPointer(cell.MediaControl, "_control");

        /// <summary>
        /// The native string is read up to its terminating zero byte.
        /// </summary>
        static string Text(sbyte* s) => new string(s);

        /// <summary>
        /// Every footage call runs as Admin and draws into this test's panel.
        /// </summary>
        OemDvrStatus PlayFootage(OemDvrFootageRequest request) => driver.PlayFootage(Admin, request, panel);

        /// <summary>
        /// Each id becomes a camera whose id and name are both that id. One id string may join
        /// several ids with '|', and the driver splits them. PlaybackSpeed is in hundredths: 150
        /// plays at 1.5.
        /// </summary>
        OemDvrStatus Play(OemDvrPlaybackFunction function, uint speed, params string[] ids) =>
            PlayFootage(new OemDvrFootageRequest
            {
                DvrCameras = ids.Select(id => new OemDvrCamera(id, id)).ToArray(),
                PlaybackFunction = function,
                PlaybackSpeed = speed,
                StartTimeUtc = Start
            });

        [Fact]
        public void SupplierIdentityIsDranetiaEvroNor()
        {
            Assert.Equal("Dranetia EvroNor", driver.GetSupplierIdentity());
        }

        [Fact]
        public void VerifyMapsAWrongPasswordToUnauthorizedAndTheRightOneMeetsTheLicenceCheck()
        {
            Assert.Equal(OemDvrStatus.ConnectionFailedUnauthorized, driver.VerifyDvrCredentials(Connection("admin", "wrong", 443)));
            // Port 0 falls back to 443; the stand-in answers on 443 only, other ports fail to connect.
            Assert.Equal(OemDvrStatus.ConnectionFailedUnauthorized, driver.VerifyDvrCredentials(Connection("admin", "wrong", 0)));
            // The login is refused at the licence key: the host is told bad credentials, no session stays.
            Assert.Equal(OemDvrStatus.ConnectionFailedBadCredentials, driver.VerifyDvrCredentials(Admin));
            // The refused login must not leave a session in the static field.
            Assert.Null(Static("vxSystem"));
        }

        [Fact]
        public void SessionIsReusedForTheSameHostUserAndPasswordOnly()
        {
            var system = BehindTheCheck();
            // Same host, user and password: the planted system is kept rather than replaced.
            Assert.Equal(OemDvrStatus.Success, driver.VerifyDvrCredentials(Connection("ADMIN", "admin-pass", 443)));
            Assert.Same(system, Static("vxSystem"));

            // The same user with a wrong password logs in anew and is refused.
            Assert.Equal(OemDvrStatus.ConnectionFailedUnauthorized, driver.VerifyDvrCredentials(Connection("admin", "wrong", 443)));
            Assert.Null(Static("vxSystem"));
            // The session is planted again so the next step starts from a live session.
            BehindTheCheck();

            // Another user logs in anew, which meets the licence check and ends the session.
            Assert.Equal(OemDvrStatus.ConnectionFailedBadCredentials, driver.VerifyDvrCredentials(Connection("operator", "operator-pass", 443)));
            Assert.Null(Static("vxSystem"));
            Assert.Equal("", Static("vxSystemUser"));
        }

        [Fact]
        public void CameraListAppendsTheVideoSourcesToTheHostsList()
        {
            var cameras = new List<OemDvrCamera> { new OemDvrCamera("host-1", "Host's own") };
            // With no session, the driver reports no camera list and leaves the host's list
            // untouched.
            Assert.Equal(OemDvrStatus.NoCameraList, driver.GetListOfCameras(Admin, cameras));
            Assert.Single(cameras);

            BehindTheCheck();
            Assert.Equal(OemDvrStatus.Success, driver.GetListOfCameras(Admin, cameras));
            // The video sources are appended after the host's own entry, not put in its place.
            Assert.Equal(new[] { "host-1", Lobby, CarPark, LoadingBay, ServerRoom }, cameras.Select(c => c.CameraId));
            Assert.Equal("Lobby Entrance", cameras[1].CameraName);
        }

        [Fact]
        public void ForwardSeeksEveryCellToTheStartThenPlaysThemAtTheSpeed()
        {
            BehindTheCheck();
            // The second camera splits into "unknown" and ServerRoom, giving three ids. The
            // smallest square that holds three is 2×2, so four cells.
            Assert.Equal(OemDvrStatus.Success, Play(Forward, 150, LoadingBay, "unknown|" + ServerRoom));

            // The viewer is the panel's only control.
            Assert.Same(Static("videoViewer"), panel.Controls.Cast<object>().Single());
            Assert.Equal(4, Cells.Count);
            foreach (var cell in new[] { Cells[0], Cells[2] })
            {
                var player = Player(cell);
                // Speed 150 becomes 1.5. The position is Start in ISO form. Each player draws into
                // the handle of its own cell's panel.
                Assert.Equal(IController.Playback, player->mode);
                Assert.Equal(1.5f, player->speed);
                Assert.Equal("2026-03-04T05:06:07.000Z", Text(player->position));
                Assert.Equal(cell.Panel.Handle, player->window);
            }
            // An unknown id leaves its cell empty and the next id keeps its own cell. A non-multicast
            // RTSP interface is preferred; a multicast-only one is still used.
            Assert.Null(Cells[1].MediaControl);
            Assert.Null(Cells[3].MediaControl);
            Assert.Equal("di-3-rtsp", Text(Player(Cells[0])->dataInterface->id));
            Assert.Equal("di-4-rtsp-mc", Text(Player(Cells[2])->dataInterface->id));
        }

        [Theory]
        [InlineData(1, 1)]
        [InlineData(4, 4)]
        [InlineData(5, 9)]
        [InlineData(10, 16)]
        public void GridIsTheSmallestSquareForTheIdCount(int ids, int cells)
        {
            BehindTheCheck();
            Assert.Equal(OemDvrStatus.Success, Play(Forward, 100, string.Join("|", Enumerable.Repeat(Lobby, ids))));
            Assert.Equal(cells, Cells.Count);
            // Each id plays in its own cell at speed 100/100 = 1; any remaining cells stay without
            // a player.
            Assert.Equal(ids, Cells.Count(c => Player(c) != null && Player(c)->speed == 1));
        }

        [Fact]
        public void RequestsWithoutCamerasOrWithMoreThanSixteenIdsAreRefused()
        {
            BehindTheCheck();
            // An empty request leaves DvrCameras unset, and an empty array is refused the same
            // way.
            Assert.Equal(OemDvrStatus.NoCameraSpecified, PlayFootage(new OemDvrFootageRequest()));
            Assert.Equal(OemDvrStatus.NoCameraSpecified, Play(Forward, 100));
            // Sixteen cameras, one of them split by '|': seventeen ids.
            Assert.Equal(OemDvrStatus.TooManyCameras, Play(Forward, 100, Enumerable.Repeat(Lobby, 15).Append(Lobby + "|" + Lobby).ToArray()));
            Assert.Null(Static("videoViewer"));

            // Exactly sixteen ids are accepted and fill a 4×4 grid.
            Assert.Equal(OemDvrStatus.Success, Play(Forward, 100, Enumerable.Repeat(Lobby, 16).ToArray()));
            Assert.Equal(16, Cells.Count(c => Player(c) != null && Player(c)->speed == 1));
        }

        [Theory]
        [InlineData(FastForward, 300u, 3f)]
        [InlineData(Rewind, 200u, -2f)]
        [InlineData(Pause, 100u, 0f)]
        [InlineData(Stop, 100u, null)]
        public void PlayFootageAppliesTheFunctionToEveryCell(OemDvrPlaybackFunction function, uint speed, float? expected)
        {
            BehindTheCheck();
            Assert.Equal(OemDvrStatus.Success, Play(function, speed, Lobby, CarPark));
            foreach (var cell in Cells.Take(2))
            {
                if (expected == null)
                    Assert.Null(cell.MediaControl);
                else
                    Assert.Equal(expected.Value, Player(cell)->speed);
            }
        }

        [Fact]
        public void ControlFootageActsOnEveryCellThatPlays()
        {
            // When no viewer exists yet, the call returns a failure status instead of throwing.
            Assert.Equal(OemDvrStatus.FootageFailureConnected, driver.ControlFootage(Pause, 0)); // nothing plays yet: no throw

            BehindTheCheck();
            // Three cameras give a 2×2 grid whose fourth cell stays empty.
            Play(Forward, 100, Lobby, CarPark, LoadingBay);
            // Checks the three playing cells, then checks that the empty fourth cell still gained
            // no control.
            void Expect(int mode, float speed)
            {
                foreach (var cell in Cells.Take(3))
                {
                    Assert.Equal(mode, Player(cell)->mode);
                    Assert.Equal(speed, Player(cell)->speed);
                }
                Assert.Null(Cells[3].MediaControl);
            }
            // Mode stays Playback throughout. Pause sets speed 0, FastForward at 400 sets 4, and
            // Rewind at 250 sets -2.5.
            Assert.Equal(OemDvrStatus.Success, driver.ControlFootage(Pause, 0));
            Expect(IController.Playback, 0);
            driver.ControlFootage(FastForward, 400);
            Expect(IController.Playback, 4);
            driver.ControlFootage(Rewind, 250);
            Expect(IController.Playback, -2.5f);
            driver.ControlFootage(Stop, 0);
            // Stop releases each cell's player and clears its camera id.
            Assert.All(Cells.Take(3), cell => Assert.True(Player(cell) == null && cell.CameraId == ""));
        }

        [Fact]
        public void LaterRequestsGetAGridThatHoldsThemOnTheirPanel_AndForwardLeavesEarlierCellsAlone()
        {
            BehindTheCheck();
            Play(Forward, 100, Lobby, CarPark);
            driver.ControlFootage(Pause, 0);
            // Fewer cameras: the grid stays, the cell this request does not fill stays paused.
            Assert.Equal(OemDvrStatus.Success, Play(Forward, 100, LoadingBay));
            Assert.Equal(new[] { 1f, 0f }, Cells.Take(2).Select(c => Player(c)->speed));

            // More cameras than cells: a new grid, every camera plays.
            Assert.Equal(OemDvrStatus.Success, Play(Forward, 100, Lobby, CarPark, LoadingBay, ServerRoom, Lobby));
            // Five ids exceed the four cells, so a new 3×3 grid of nine cells is built.
            Assert.Equal(9, Cells.Count);
            Assert.Equal(5, Cells.Count(c => Player(c) != null && Player(c)->speed == 1));

            // Another panel: the grid moves there.
            using (var other = new Panel())
            {
                Assert.Equal(OemDvrStatus.Success, driver.PlayFootage(Admin, new OemDvrFootageRequest { DvrCameras = new[] { new OemDvrCamera(Lobby, Lobby) },
                    PlaybackFunction = Forward, PlaybackSpeed = 100, StartTimeUtc = Start }, other));
                // The same viewer is moved onto the new panel and is removed from the old one.
                Assert.Same(Static("videoViewer"), other.Controls.Cast<object>().Single());
                Assert.Empty(panel.Controls);
            }
        }

        [Fact]
        public void FootagePlaysAgainAfterItWasStopped()
        {
            BehindTheCheck();
            Play(Forward, 100, Lobby);
            driver.ControlFootage(Stop, 0);
            // A cell whose player was released by Stop gets a new player on the next Forward
            // request.
            Assert.Equal(OemDvrStatus.Success, Play(Forward, 100, Lobby));
            Assert.Equal(1f, Player(Cells[0])->speed);
        }

        [Fact]
        public void ControlFootageReachesTheCellsThatPlayAfterOneWasStopped()
        {
            BehindTheCheck();
            Play(Forward, 100, Lobby, CarPark);
            // Stop with one id releases only cell 0. ControlFootage must still find cell 1, which
            // keeps playing, and pause it.
            Play(Stop, 0, Lobby);
            driver.ControlFootage(Pause, 0);
            Assert.Equal(0f, Player(Cells[1])->speed);
        }
    }
}
