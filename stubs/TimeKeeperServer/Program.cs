// Stand-in for the TimeKeeper server, which is not to be had here: it takes the kiosks' time reports
// over .NET Remoting and prints each with the kiosk's offset from this server's clock.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Threading;
using Brarito.TimeKeeperGateway;

namespace TimeKeeperServer
{
    public class TimeKeeperService : MarshalByRefObject, ITimeKeeperService
    {
        public void ReportTime(long kioskId, String currentKioskTime, String currentKioskTimeZone, Boolean isDaylightSavingsTime)
        {
            TimeSpan offset = DateTime.Now - DateTime.Parse(currentKioskTime);
            Console.WriteLine("KioskId: {0} Time: {1} TimeZone: {2} IsDayLightSavingTime: {3} Offset: {4}",
                kioskId, currentKioskTime, currentKioskTimeZone, isDaylightSavingsTime, offset);
        }

        // Published for as long as the server runs.
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = Int32.Parse(args[0]);
            ChannelServices.RegisterChannel(new HttpServerChannel("timekeeper", port, new BinaryServerFormatterSinkProvider()), false);
            RemotingServices.Marshal(new TimeKeeperService(), "TimeKeeper.rem");
            Console.WriteLine("TimeKeeper stand-in listening at http://localhost:{0}/TimeKeeper.rem", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
