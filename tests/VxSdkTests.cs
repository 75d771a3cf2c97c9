/*
 * Exercises the VxSdkNet client against the system that TestSystem.Open creates past the licence
 * check: login results, data source filtering, device and situation changes, event subscription,
 * monitor cells and PTZ triggers. Each test opens its own system in a using block and disposes it
 * at the end. Most changes are made through an object the system returned and then checked on a
 * fresh query to the system, which shows they were written back rather than kept only on the
 * returned copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VxSdkNet;
using Xunit;

namespace Tests
{
    public class VxSdkTests
    {
        [Fact]
        public void LoginChecksThePasswordThenRefusesTheLicence()
        {
            // The wrong password fails first; with the right one an empty key and any other key
            // both fail, so neither gives OK, which is why the other tests use TestSystem.Open
            // instead of Login.
            using (var system = new VXSystem("127.0.0.1", 443, true, ""))
            {
                Assert.Equal(Results.Value.Unauthorized, system.Login("admin", "wrong"));
                Assert.Equal(Results.Value.SdkLicenseKeyEmpty, system.Login("admin", "admin-pass"));
            }
            using (var system = new VXSystem("127.0.0.1", 443, true, "ANY-KEY"))
                Assert.Equal(Results.Value.SdkLicenseKeyInvalid, system.Login("admin", "admin-pass"));
        }

        [Fact]
        public void DataSourcesFilteredByTypeAreTheVideoOnes()
        {
            using (var system = TestSystem.Open())
            {
                // Filtering by type video gives the four cameras and leaves out the microphone.
                var video = system.GetDataSources(new Dictionary<Filters.Value, string> { { Filters.Value.Type, "video" } });
                // Results are sorted before comparing, so their order is not relied on.
                Assert.Equal(new[] { 1, 2, 3, 4 }, video.Select(d => d.Number).OrderBy(n => n));
                Assert.DoesNotContain(video, d => d.Name == "Lobby Microphone");
            }
        }

        [Fact]
        public void AddedDeviceIsListedAndKeepsItsChanges()
        {
            using (var system = TestSystem.Open())
            {
                var added = new NewDevice { Name = "VX Event Monitor Service", Ip = "127.0.0.1", Port = 8080, Version = "1.0", Type = Device.Types.Integration };
                Assert.Equal(Results.Value.OK, system.AddDevice(added));

                // Single also proves the device was added once.
                var device = system.Devices.Single(d => d.Name == added.Name);
                Assert.Equal(8080, device.Port);
                Assert.Equal("127.0.0.1", device.Ip);
                Assert.Equal(Device.Types.Integration, device.Type);

                // Setting properties on the returned Device writes through; the fetch by Id below
                // sees the new values.
                device.Port = 9090;
                device.Version = "2.0";
                var again = system.Devices.Single(d => d.Id == device.Id);
                Assert.Equal(9090, again.Port);
                Assert.Equal("2.0", again.Version);
            }
        }

        [Fact]
        public void SituationIsAddedChangedAndDeleted()
        {
            using (var system = TestSystem.Open())
            {
                const string type = "external/test_alarm";
                Assert.Equal(Results.Value.OK, system.AddSituation(new NewSituation
                {
                    Type = type, Name = "Test Alarm", SourceDeviceId = "dev-0003", IsAckNeeded = true, ShouldLog = true,
                    Severity = 4, AutoAcknowledge = 60, SnoozeIntervals = new List<int> { 30, 60 }
                }));

                var situation = system.Situations.Single(s => s.Type == type);
                Assert.Equal("Test Alarm", situation.Name);
                Assert.Equal("dev-0003", situation.SourceDeviceId);
                Assert.True(situation.IsAckNeeded && situation.ShouldLog);
                // Flags left unset in NewSituation come back false.
                Assert.False(situation.ShouldNotify || situation.ShouldPopupBanner || situation.ShouldAudiblyNotify || situation.ShouldExpandBanner);
                Assert.Equal(4, situation.Severity);
                Assert.Equal(60, situation.AutoAcknowledge);
                Assert.Equal(new[] { 30, 60 }, situation.SnoozeIntervals);

                situation.Name = "Renamed";
                situation.IsAckNeeded = false;
                situation.ShouldNotify = true;
                situation.ShouldExpandBanner = true;
                situation.Severity = 7;
                situation.AutoAcknowledge = 5;
                situation.SnoozeIntervals = new List<int> { 10 };

                var changed = system.Situations.Single(s => s.Type == type);
                Assert.Equal("Renamed", changed.Name);
                Assert.False(changed.IsAckNeeded);
                // ShouldLog stays true from the add, as only the other flags were changed.
                Assert.True(changed.ShouldNotify && changed.ShouldExpandBanner && changed.ShouldLog);
                Assert.False(changed.ShouldPopupBanner || changed.ShouldAudiblyNotify);
                Assert.Equal(7, changed.Severity);
                Assert.Equal(5, changed.AutoAcknowledge);
                Assert.Equal(new[] { 10 }, changed.SnoozeIntervals);

                Assert.Equal(Results.Value.OK, system.DeleteSituation(changed));
                Assert.DoesNotContain(system.Situations, s => s.Type == type);
                // Six remain after the delete, as many as before the add.
                Assert.Equal(6, system.Situations.Count);
            }
        }

        [Fact]
        public void SubscriberReceivesInjectedEventsOfItsTypesOnly()
        {
            var received = new List<Event>();
            using (var system = TestSystem.Open())
            {
                var alarm = system.Situations.Where(s => s.Type == "external/alarm_active").ToList();
                // Only the alarm_active situation is subscribed, so the motion event below must
                // not arrive.
                Assert.Equal(Results.Value.OK, system.SubscribeToEventsByType(e => received.Add(e), alarm));

                var time = new DateTime(2025, 3, 4, 5, 6, 7, DateTimeKind.Utc);
                Assert.Equal(Results.Value.OK, system.InjectEvent(new NewEvent
                {
                    SituationType = "external/alarm_active", SourceDeviceId = "dev-0001", Time = time,
                    Properties = { new KeyValuePair<string, string>("Threshold", "40") }
                }));
                Assert.Equal(Results.Value.OK, system.InjectEvent(new NewEvent { SituationType = "system/motion_detected", SourceDeviceId = "dev-0001", Time = time }));

                // No wait is needed: the event is delivered before InjectEvent returns.
                var vxEvent = Assert.Single(received);
                Assert.Equal("external/alarm_active", vxEvent.SituationType);
                Assert.Equal("dev-0001", vxEvent.SourceDeviceId);
                Assert.Equal(time, vxEvent.Time);
                // Injected events arrive needing acknowledgement, and their properties arrive as
                // sent.
                Assert.Equal(Event.AckStates.AckNeeded, vxEvent.AckState);
                Assert.Equal(new[] { new KeyValuePair<string, string>("Threshold", "40") }, vxEvent.Properties);

                Assert.Equal(Results.Value.OK, system.UnsubscribeToEvents());
                system.InjectEvent(new NewEvent { SituationType = "external/alarm_active", SourceDeviceId = "dev-0001", Time = time });
                // After unsubscribing, an injected event no longer reaches the callback.
                Assert.Single(received);
            }
        }

        [Fact]
        public void MonitorLayoutAndCellSourceAndTimeAreKept()
        {
            using (var system = TestSystem.Open())
            {
                // Both functions query the system again on every call, so each assertion reads
                // stored state.
                Func<Monitor> monitor = () => system.Monitors.Single(m => m.Number == 2);
                Func<MonitorCell> cell = () => monitor().MonitorCells.Single(c => c.Index == 2);
                var camera = system.DataSources.Single(d => d.Number == 4);

                monitor().Layout = Monitor.Layouts.CellLayout2x2;
                Assert.Equal(Monitor.Layouts.CellLayout2x2, monitor().Layout);

                cell().DataSourceId = camera.Id;
                Assert.Equal(camera.Id, cell().DataSourceId);

                var past = new DateTime(2025, 1, 2, 3, 4, 5, DateTimeKind.Utc);
                cell().Time = past;
                Assert.Equal(past, cell().Time);

                Assert.Equal(Results.Value.OK, cell().GoToLive());
                // GoToLive resets Time to DateTime.MinValue and keeps the camera.
                Assert.Equal(DateTime.MinValue, cell().Time);
                Assert.Equal(camera.Id, cell().DataSourceId);

                Assert.Equal(Results.Value.OK, cell().Disconnect());
                // Disconnect leaves an empty data source id.
                Assert.Equal("", cell().DataSourceId);
            }
        }

        [Fact]
        public void PresetAndPatternAreTriggeredByName()
        {
            using (var system = TestSystem.Open())
            {
                // Camera 2 has a PTZ controller with named presets and patterns; Single fails if a
                // name is missing or repeated.
                var ptz = system.DataSources.Single(d => d.Number == 2).PTZController;

                Assert.Equal(Results.Value.OK, ptz.TriggerPreset(ptz.Presets.Single(p => p.Name == "Barrier")));
                Assert.Equal(Results.Value.OK, ptz.TriggerPattern(ptz.Patterns.Single(p => p.Name == "Perimeter Tour")));
            }
        }
    }
}
