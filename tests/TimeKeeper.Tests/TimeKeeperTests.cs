/*
 * Runs the time-keeper task end to end against a Remoting service in the same process, then checks
 * DateTimePrimitive and Remoting on their own. The first test publishes a RecordingService on a
 * free port, pins DateTimePrimitive.Now to a fixed time, runs the task and compares the single
 * recorded report. Its finally block undoes all three of those steps. The second test points the
 * task at a port nobody listens on and reads the warnings that a RecordingTask captures.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using Brarito.NAnt.TimeKeeper.Tasks;
using Brarito.TimeKeeperGateway;
using NAnt.Core;
using Xunit;

// DateTimePrimitive.Now and the "http" channel are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brarito.NAnt.TimeKeeper.Tests
{
    public class TimeKeeperTests
    {
        /// <summary>
        /// Server side of the contract that keeps each call as one pipe-joined string, so a whole
        /// report is checked with a single equality.
        /// </summary>
        private class RecordingService : MarshalByRefObject, ITimeKeeperService
        {
            public readonly List<string> Reports = new List<string>();

            public void ReportTime(long kioskId, String currentKioskTime, String currentKioskTimeZone, Boolean isDaylightSavingsTime)
            {
                Reports.Add(String.Join("|", kioskId, currentKioskTime, currentKioskTimeZone, isDaylightSavingsTime));
            }
        }

        private class RecordingTask : TimeKeeperTask
        {
            public readonly List<string> Logs = new List<string>();

            /// <summary>
            /// Captures each message with its level instead of writing it to the console, so a test
            /// can assert on a warning.
            /// </summary>
            public override void Log(Level messageLevel, string message)
            {
                Logs.Add(messageLevel + ": " + message);
            }
        }

        /// <summary>
        /// Port 0 lets the OS pick an unused loopback port. Stopping the listener frees that port
        /// again, either for the channel to take or to be left with no listener at all.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void TaskReportsKioskTimeZoneAndDaylightSavingToService()
        {
            int port = FreePort();
            HttpServerChannel channel = new HttpServerChannel("test server", port, new BinaryServerFormatterSinkProvider());
            ChannelServices.RegisterChannel(channel, false);
            RecordingService service = new RecordingService();
            RemotingServices.Marshal(service, "TimeKeeper.rem");
            DateTime now = new DateTime(2026, 12, 11, 8, 30, 15);
            // Pinning the clock makes the time the task reports predictable.
            DateTimePrimitive.Now = now;
            try
            {
                TimeKeeperTask task = new TimeKeeperTask();
                task.URL = "http://localhost:" + port + "/TimeKeeper.rem";
                task.TimeOut = 10000;
                task.KioskId = 41;
                task.Execute();

                TimeZone zone = TimeZone.CurrentTimeZone;
                // String.Join formats now and the flag the same way RecordingService does, so the
                // task's time text must match now.ToString() in the current culture.
                Assert.Equal(new[] { String.Join("|", 41, now, zone.StandardName, zone.IsDaylightSavingTime(DateTime.Now)) }, service.Reports);
            }
            finally
            {
                // Restores the live clock and withdraws the service and channel, even when an
                // assertion has failed.
                DateTimePrimitive.Now = null;
                RemotingServices.Disconnect(service);
                ChannelServices.UnregisterChannel(channel);
            }
        }

        [Fact]
        public void UnreachableServiceLogsWarningAndDoesNotThrow()
        {
            RecordingTask task = new RecordingTask();
            task.URL = "http://localhost:" + FreePort() + "/TimeKeeper.rem";
            task.TimeOut = 5000;
            task.KioskId = 42;
            task.Execute();

            // Only the level prefix and the word Exception are checked, not the exact text.
            Assert.Contains(task.Logs, log => log.StartsWith("Warning: ") && log.Contains("Exception"));
        }

        [Fact]
        public void DateTimePrimitiveComparesToSqlDateTimeFixesNowAndSubtracts()
        {
            DateTime time = new DateTime(2026, 12, 11, 8, 30, 15);
            DateTimePrimitive primitive = time;
            Assert.True(primitive.Equals(new SqlDateTime(time)));
            Assert.False(primitive.Equals(new SqlDateTime(time.AddMinutes(1))));
            // 8:30:15 minus 6:30:15 gives exactly two hours.
            Assert.Equal(TimeSpan.FromHours(2), primitive - new DateTimePrimitive(time.AddHours(-2)));

            DateTimePrimitive.Now = primitive;
            try
            {
                // With Now set, GetNow returns that value rather than the clock's.
                Assert.Equal(time, DateTimePrimitive.GetNow());
            }
            finally
            {
                DateTimePrimitive.Now = null;
            }
            DateTime before = DateTime.Now;
            DateTime live = DateTimePrimitive.GetNow();
            // Once Now is reset to null, GetNow must fall between two live readings.
            Assert.InRange(live, before, DateTime.Now);
        }

        [Fact]
        public void PrimitivesAreEqualOnlyWithSameTypeAndText()
        {
            DateTime time = new DateTime(2026, 12, 11, 8, 30, 15);
            // A primitive built from a DateTime and one built from its ToString text compare
            // equal.
            Assert.True(new DateTimePrimitive(time).Equals(new DateTimePrimitive(time.ToString())));
            Assert.False(new DateTimePrimitive(time).Equals(new DateTimePrimitive(time.AddDays(1))));
            // The same text as a plain string is not equal, so the type must match too.
            Assert.False(new DateTimePrimitive(time).Equals(time.ToString()));
        }

        [Fact]
        public void RemotingKeepsDefaultTimeOutUnlessPositiveOneIsGiven()
        {
            Remoting remoting = new Remoting();
            remoting.Initialize(0);
            // A zero timeout leaves the 30000 default in place, while the 5000 below replaces it.
            Assert.Equal(30000, remoting.GetProperties()["timeout"]);
            remoting.Initialize(5000);
            Assert.Equal(5000, remoting.GetProperties()["timeout"]);
        }
    }
}
