/*
 * Unit tests, on tracks built in memory, of the trip statistics on MoveHistory and of the position
 * filter chain. Point builds a position a set number of minutes after a fixed start, with equal
 * event and position times and a preset speed, distance and stop flag. Filter builds the same
 * chain that the database test goes through: StopFilter with 5 around JumpFilter with 150 around
 * DistanceFiller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Navigator.Brivetia.Services.MoveFunctions.Tests
{
    public class TrackTests
    {
        private static readonly DateTime Start = new DateTime(2026, 3, 2, 10, 0, 0);

        /// <summary>
        /// A zero latitude also zeroes the longitude, so such a point stands for a fix without
        /// coordinates.
        /// </summary>
        private static MoveAreaItemType Point(int minute, decimal latitude, double speed, double distance = 0, bool stop = false)
        {
            MoveAreaItemType point = new MoveAreaItemType();
            point.Position_DateTime = Start.AddMinutes(minute);
            point.Position_EventTime = point.Position_DateTime;
            point.Position_Latitude = latitude;
            point.Position_Longitude = latitude == 0 ? 0 : 37.6m;
            point.Position_Speed = speed;
            point.Distance = distance;
            point.IsStopPoint = stop;
            return point;
        }

        private static List<MoveAreaItemType> Filter(List<MoveAreaItemType> track)
        {
            return new StopFilter(new JumpFilter(new DistanceFiller(), 150), 5).DoProcess(track);
        }

        /// <summary>
        /// The track spans 7 minutes and its last distance is 3000 m. Over the 180 s of movement
        /// that is 3 km in 1/20 h, which gives 60 km/h. Over the whole 420 s it is about 25.7 km/h,
        /// which comes back as 25. Movement starts at minute 1, the first speed above 5. A limit of
        /// 0 counts no excess distance.
        /// </summary>
        [Fact]
        public void TripStatisticsOfATrack()
        {
            List<MoveAreaItemType> track = new List<MoveAreaItemType>
            {
                Point(0, 55.75m, 0), Point(1, 55.75m, 60, 1000), Point(2, 55.75m, 90, 2500),
                Point(5, 55.75m, 0, 2500, true), Point(6, 55.75m, 3, 2500), Point(7, 55.75m, 40, 3000)
            };
            MoveHistory history = new MoveHistory();

            Assert.Equal(Start, history.GetStartWorking(track));
            Assert.Equal(Start.AddMinutes(7), history.GetStopWorking(track));
            Assert.Equal(Start.AddMinutes(1), history.GetStartMoving(track, 5));
            Assert.Equal(Start.AddMinutes(7), history.GetStopMoving(track, 5));
            Assert.Equal(180, history.GetMoveDuration(track, 5));
            Assert.Equal(60, history.GetShortStopDuration(track, 5));
            Assert.Equal(180, history.GetLongStopDuration(track));
            Assert.Equal(3000, history.GetFullDistance(track));
            Assert.Equal(60, history.GetSheduleSpeed(track, 5));
            Assert.Equal(25, history.GetOperationSpeed(track));
            Assert.Equal(90, history.GetMaxSpeed(track));
            Assert.Equal(2500, history.GetSpeedExcessDistance(track, 50));
            Assert.Equal(0, history.GetSpeedExcessDistance(track, 0));
        }

        /// <summary>
        /// Times fall back to DateTime.MinValue and every figure to 0, so no statistic throws on an
        /// empty list.
        /// </summary>
        [Fact]
        public void TripStatisticsOfAnEmptyTrackAreEmpty()
        {
            List<MoveAreaItemType> track = new List<MoveAreaItemType>();
            MoveHistory history = new MoveHistory();

            Assert.Equal(DateTime.MinValue, history.GetStartWorking(track));
            Assert.Equal(DateTime.MinValue, history.GetStopWorking(track));
            Assert.Equal(DateTime.MinValue, history.GetStartMoving(track, 5));
            Assert.Equal(DateTime.MinValue, history.GetStopMoving(track, 5));
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 0 }, new[]
            {
                history.GetMoveDuration(track, 5), history.GetShortStopDuration(track, 5), history.GetLongStopDuration(track),
                history.GetFullDistance(track), history.GetSheduleSpeed(track, 5), history.GetOperationSpeed(track),
                history.GetMaxSpeed(track), history.GetSpeedExcessDistance(track, 50)
            });
        }

        /// <summary>
        /// Minute 2 lies about 10 km north of its neighbours, and the test expects JumpFilter with
        /// 150 to drop it. The standing points from minute 4 to minute 8 keep only their ends.
        /// Distance is then refilled in steps of 0.005° of latitude, about 556 m each, so both stop
        /// ends carry the same total of 2 steps.
        /// </summary>
        [Fact]
        public void FilterChainDropsJumpsCollapsesStopsAndFillsDistance()
        {
            List<MoveAreaItemType> track = new List<MoveAreaItemType>
            {
                Point(0, 55.750m, 50), Point(1, 55.755m, 50), Point(2, 55.850m, 50), Point(3, 55.760m, 50),
                Point(4, 55.760m, 0), Point(6, 55.760m, 0), Point(8, 55.760m, 0), Point(9, 55.765m, 50), Point(10, 55.770m, 50)
            };
            BaseCarPositionsProcessor chain = new StopFilter(new JumpFilter(new DistanceFiller(), 150), 5);

            List<MoveAreaItemType> result = chain.DoProcess(track);

            Assert.Equal(new[] { 0, 1, 3, 4, 8, 9, 10 }, result.Select(p => p.Position_DateTime.Minute));
            Assert.Equal(new[] { 0, 1, 2, 2, 2, 3, 4 }, result.Select(p => (int)Math.Round(p.Distance / 556.15)));
            // Info joins each processor's description, outermost first, each one followed by \n\r.
            Assert.Equal("Фильтр стоянок.\n\rФильтр отскоков.\n\rКласс для заполнения пути.\n\r", chain.Info);
        }

        /// <summary>
        /// The point after the jump is also far from the last good point, so both minute 2 and
        /// minute 3 are expected to go.
        /// </summary>
        [Fact]
        public void JumpRunningToTheEndOfTheTrackIsDropped()
        {
            List<MoveAreaItemType> track = new List<MoveAreaItemType>
            {
                Point(0, 55.750m, 50), Point(1, 55.755m, 50), Point(2, 55.950m, 50), Point(3, 55.960m, 50)
            };

            Assert.Equal(new[] { 0, 1 }, Filter(track).Select(p => p.Position_DateTime.Minute));
        }

        /// <summary>
        /// A stop that runs to the end keeps only minutes 2 and 5, and both are marked as stop
        /// points.
        /// </summary>
        [Fact]
        public void StopRunningToTheEndOfTheTrackKeepsItsFirstAndLastPoints()
        {
            List<MoveAreaItemType> track = new List<MoveAreaItemType>
            {
                Point(0, 55.750m, 50), Point(1, 55.755m, 50), Point(2, 55.760m, 0), Point(3, 55.760m, 0), Point(4, 55.760m, 0), Point(5, 55.760m, 0)
            };

            List<MoveAreaItemType> result = Filter(track);

            Assert.Equal(new[] { 0, 1, 2, 5 }, result.Select(p => p.Position_DateTime.Minute));
            Assert.Equal(new[] { false, false, true, true }, result.Select(p => p.IsStopPoint));
        }

        /// <summary>
        /// A point without coordinates is never flagged as a jump, nor are its neighbours, even
        /// across a whole degree. The first point's 100 m is expected to carry through to the
        /// third. DoProcess steps over the coordinate-free point and ignores its preset 999. The
        /// 0.01° steps of about 1112 m give totals of 1, 1 and 2 steps. An empty list passes the
        /// whole chain and stays empty.
        /// </summary>
        [Fact]
        public void PointsWithoutCoordinatesAreNoJumpsAndAnEmptyTrackStaysEmpty()
        {
            List<MoveAreaItemType> track = new List<MoveAreaItemType> { Point(0, 55.75m, 50, 100), Point(1, 0m, 50), Point(2, 56.75m, 50) };

            new DistanceFiller().JumpPoints(track, 150);

            Assert.All(track, p => Assert.False(p.IsJumpPoint));
            Assert.Equal(100, track[2].Distance);

            track = new DistanceFiller().DoProcess(new List<MoveAreaItemType> { Point(0, 55.75m, 50), Point(1, 55.76m, 50), Point(2, 0m, 50, 999), Point(3, 55.77m, 50) });
            Assert.Equal(new[] { 1, 1, 2 }, track.Skip(1).Select(p => (int)Math.Round(p.Distance / 1112.3)));
            Assert.Empty(Filter(new List<MoveAreaItemType>()));
        }
    }
}
