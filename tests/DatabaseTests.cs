/*
 * Integration tests that run MoveHistory, CarEnvironment and the two data contexts against the
 * seeded local databases. The assembly attribute turns off parallel runs because the tests share
 * those databases and the global Trace listeners. Each test first seeds its own rows through
 * Database, using garage numbers and source ids that belong to it alone, then connects and checks
 * what comes back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Navigator.Brivetia.Services.MoveFunctions.Tests
{
    public class DatabaseTests
    {
        /// <summary>
        /// Fails the calling test at once if either connection string is rejected.
        /// </summary>
        private static MoveHistory Connected()
        {
            MoveHistory history = new MoveHistory();
            Assert.True(history.ConnectToDataBases(Database.Globe, Database.Universal));
            return history;
        }

        /// <summary>
        /// A malformed globe string makes ConnectToDataBases return false and report through Trace
        /// instead of throwing. The listener is removed in finally so it cannot capture output from
        /// later tests.
        /// </summary>
        [Fact]
        public void ConnectToDataBasesTakesLocalDatabasesAndLogsMalformedString()
        {
            Assert.NotNull(Connected().GlobeDB);

            StringWriter log = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                Assert.False(new MoveHistory().ConnectToDataBases("Host=localhost;No Such Key=1", Database.Universal));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Contains("FuelHistory library: Error in : ", log.ToString());
        }

        /// <summary>
        /// The eleven rows of source 7001 inside the period exercise each filter. Minute 2 is a
        /// jump beyond the JUMPSPEED of 150. Minute 5 has no latitude. Minute 7 has GPS status 130.
        /// The zero-speed run from minute 4 to minute 8 collapses to its two ends. This leaves
        /// minutes 0, 1, 3, 4, 8, 9 and 10. The row an hour earlier and the row of source 7002 must
        /// not appear at all.
        /// </summary>
        [Fact]
        public void GetMoveHistoryFiltersTheTrackThroughTheWholeChain()
        {
            Database.AddCar("G-1", 7001, 1, "PROPCAR.JUMPSPEED", "150");
            // Positions are cleared by source id so that reruns do not pile up duplicate rows.
            Database.Scalar(Database.Universal, "DELETE FROM dbo.Positions WHERE Position_SourceID IN (7001, 7002)");
            DateTime t = new DateTime(2026, 3, 2, 10, 0, 0);
            // Inserted out of order: the history comes ordered by event time.
            Database.AddPosition(7001, t.AddMinutes(10), 55.7700m, 37.6m, 30, 3);
            Database.AddPosition(7001, t.AddMinutes(9), 55.7650m, 37.6m, 30, 7);
            Database.AddPosition(7001, t.AddMinutes(8), 55.7600m, 37.6m, 0, 3);
            Database.AddPosition(7001, t.AddMinutes(7), 55.7600m, 37.6m, 0, 130);   // GPS status fails the mask
            Database.AddPosition(7001, t.AddMinutes(6), 55.7600m, 37.6m, 0, 3);
            Database.AddPosition(7001, t.AddMinutes(5), 0m, 37.6m, 0, 3);           // no coordinates
            Database.AddPosition(7001, t.AddMinutes(4), 55.7600m, 37.6m, 0, 3);
            Database.AddPosition(7001, t.AddMinutes(3), 55.7600m, 37.6m, 30, 3);
            Database.AddPosition(7001, t.AddMinutes(2), 55.8500m, 37.6m, 30, 3);    // jump
            Database.AddPosition(7001, t.AddMinutes(1), 55.7550m, 37.6m, 30, 3);
            Database.AddPosition(7001, t, 55.7500m, 37.6m, 30, 3);
            Database.AddPosition(7001, t.AddHours(-1), 55.7500m, 37.6m, 30, 3);     // before the period
            Database.AddPosition(7002, t.AddMinutes(3), 55.7500m, 37.6m, 30, 3);    // another source

            MoveHistory history = Connected();
            List<MoveAreaItemType> track = history.GetMoveHistory("G-1", t, t.AddMinutes(10), 0, 5, "user");

            Assert.Equal(new[] { 0, 1, 3, 4, 8, 9, 10 }, track.Select(p => (int)(p.Position_EventTime - t).TotalMinutes));
            Assert.Equal(new[] { false, false, false, true, true, false, false }, track.Select(p => p.IsStopPoint));
            // Speed comes back multiplied by 1.85, so the stored 30 reads as 55.5.
            Assert.Equal(30 * 1.85, track[0].Position_Speed, 6);
            // Four steps of 0.005 degrees of latitude, in metres.
            Assert.Equal(4 * 0.005 * Math.PI / 180 * 6372795, track[6].Distance, 0);

            // An unknown garage number gives an empty track, while a MoveHistory that never
            // connected throws.
            Assert.Empty(history.GetMoveHistory("NO-SUCH-CAR", t, t.AddMinutes(10), 0, 5, "user"));
            Assert.ThrowsAny<Exception>(() => new MoveHistory().GetMoveHistory("G-1", t, t.AddMinutes(10), 0, 5, "user"));
        }

        /// <summary>
        /// MAXSPEED is read as a number. A car without that property and an unknown car both give
        /// 0, and an unconnected MoveHistory throws.
        /// </summary>
        [Fact]
        public void GetCarSpeedLimitReadsMaxSpeedProperty()
        {
            Database.AddCar("G-2", 7003, 1, "PROPCAR.MAXSPEED", "90");
            Database.AddCar("G-3", 7004, 1);
            MoveHistory history = Connected();

            Assert.Equal(90, history.GetCarSpeedLimit("G-2"));
            Assert.Equal(0, history.GetCarSpeedLimit("G-3"));
            Assert.Equal(0, history.GetCarSpeedLimit("NO-SUCH-CAR"));
            Assert.ThrowsAny<Exception>(() => new MoveHistory().GetCarSpeedLimit("G-2"));
        }

        /// <summary>
        /// The status code follows the status id passed to AddCar, so 2 yields STATUS.2. A property
        /// the car lacks reads as an empty string, and a car stored with a null source number
        /// reports -1.
        /// </summary>
        [Fact]
        public void CarEnvironmentReadsTheCarCardAndItsProperties()
        {
            int elementId = Database.AddCar("G-4", 7005, 2, "PROPCAR.MAXSPEED", "80");
            Database.AddCar("G-5", null, 1);
            Database.AddCar("G-6", 7006, 3);
            GlobeDataContext globe = Connected().GlobeDB;

            CarEnvironment car = new CarEnvironment(globe, "G-4", "user");
            Assert.Equal(elementId, car.Element_ID);
            Assert.True(car.ID > 0);
            Assert.Equal(new[] { "CAR.G-4", "Машина G-4", "STATE.WORK", "STATUS.2", "Info G-4", "G-4", "ГАЗ", "A123BC" },
                new[] { car.Code, car.Name, car.StateCode, car.StatusCode, car.Info, car.GarageNumber, car.Marka, car.RegCode });
            Assert.Equal(7005, car.SourceNumber);
            Assert.Equal("80", car["PROPCAR.MAXSPEED"]);
            Assert.Equal("", car["PROPCAR.JUMPSPEED"]);

            Assert.Equal(-1, new CarEnvironment(globe, "G-5", "user").SourceNumber);
            Assert.Null(new CarEnvironment(globe, "G-6", "user").GarageNumber);
        }

        /// <summary>
        /// The parameterless constructors read their connection strings from the test configuration
        /// file, which must point at the same local databases, since the car seeded here has to be
        /// found. No positions are seeded for source 7007, so its period is empty.
        /// </summary>
        [Fact]
        public void ContextsTakeConnectionStringsFromTheConfigFile()
        {
            int elementId = Database.AddCar("G-7", 7007, 1);

            Assert.Equal(elementId, new GlobeDataContext().Car_GetElementIDByGarageNumber("G-7"));
            Assert.Empty(new UniversalDataContext().ASKA_SelectPeriod(7007, DateTime.MinValue, DateTime.MaxValue));
        }
    }
}
