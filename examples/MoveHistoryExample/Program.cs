/*
 * Reads one car's filtered track for a period through MoveHistory, prints it point by point, then
 * prints trip figures that MoveHistory derives from that same list. The databases must be
 * connected before the track and the car's speed limit are read. The exit code is 2 for too few
 * arguments, 1 for a failed connection or read or an empty track, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Navigator.Brivetia.Services.MoveFunctions;

namespace MoveHistoryExample
{
    /// <summary>
    /// A move-history report: the filtered track of one car over a period, then its trip figures.
    /// Arguments: garage number, period start, period end [, Globe connection string, Universal connection string].
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Passed to GetMoveHistory as its minimum stop duration.
        /// </summary>
        private const int MinimumStopDuration = 0;
        /// <summary>
        /// This one threshold goes both to GetMoveHistory and to the start-moving, stop-moving,
        /// move-duration, short-stop and schedule-speed calls, so changing it here changes all of
        /// them together.
        /// </summary>
        private const int MinimumMovingSpeed = 5;

        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("Usage: MoveHistoryExample GARAGE_NUMBER FROM TO [GLOBE_CONNECTION UNIVERSAL_CONNECTION]");
                return 2;
            }
            string garageNumber = args[0];
            // Parsed with the invariant culture, so the accepted format does not depend on the
            // machine's locale. A value that cannot be parsed throws here, before any database is
            // opened.
            DateTime from = DateTime.Parse(args[1], CultureInfo.InvariantCulture);
            DateTime to = DateTime.Parse(args[2], CultureInfo.InvariantCulture);
            // Only three arguments are required and each connection string falls back on its own
            // default. A fourth argument alone replaces only the Globe string.
            string globe = args.Length > 3 ? args[3] : "Host=localhost;Database=globe;Username=navigator;Password=navigator";
            string universal = args.Length > 4 ? args[4] : "Host=localhost;Database=universal;Username=navigator;Password=navigator";

            MoveHistory history = new MoveHistory();
            List<MoveAreaItemType> track;
            int speedLimit;
            try
            {
                // The connection, the track query and the speed-limit query share one try block.
                // An exception from any of them ends the run with code 1 instead of crashing.
                if (!history.ConnectToDataBases(globe, universal))
                {
                    Console.WriteLine("Cannot connect to the Globe and Universal databases.");
                    return 1;
                }
                // The current operating-system user name goes in as the last argument.
                track = history.GetMoveHistory(garageNumber, from, to, MinimumStopDuration, MinimumMovingSpeed, Environment.UserName);
                speedLimit = history.GetCarSpeedLimit(garageNumber);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot read the Globe and Universal databases: " + e.Message);
                return 1;
            }
            // The figures below are computed only for a track with at least one point.
            if (track.Count == 0)
            {
                Console.WriteLine("No move history for garage number " + garageNumber + " in that period.");
                return 1;
            }

            Console.WriteLine("time                 latitude   longitude   speed  distance  stop  gauss x       gauss y");
            foreach (MoveAreaItemType point in track)
            {
                NavigatorPoint gauss = point.GetGaussPoint();
                // The invariant culture keeps '.' as the decimal point. For example, a latitude of
                // 55.75 is right-aligned in nine characters as "  55.7500", while the stop flag is
                // left-aligned in four.
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss}  {1,9:0.0000}  {2,10:0.0000}  {3,6:0.0}  {4,8:0}  {5,-4}  {6,12:0.00}  {7,12:0.00}",
                    point.Position_EventTime, point.Position_Latitude, point.Position_Longitude, point.Position_Speed,
                    point.Distance, point.IsStopPoint ? "yes" : "no", gauss.X, gauss.Y));
            }

            Console.WriteLine();
            Console.WriteLine("Start working:          " + history.GetStartWorking(track).ToString("yyyy-MM-dd HH:mm:ss"));
            Console.WriteLine("Stop working:           " + history.GetStopWorking(track).ToString("yyyy-MM-dd HH:mm:ss"));
            Console.WriteLine("Start moving:           " + history.GetStartMoving(track, MinimumMovingSpeed).ToString("yyyy-MM-dd HH:mm:ss"));
            Console.WriteLine("Stop moving:            " + history.GetStopMoving(track, MinimumMovingSpeed).ToString("yyyy-MM-dd HH:mm:ss"));
            Console.WriteLine("Move duration, s:       " + history.GetMoveDuration(track, MinimumMovingSpeed));
            Console.WriteLine("Short stops, s:         " + history.GetShortStopDuration(track, MinimumMovingSpeed));
            Console.WriteLine("Long stops, s:          " + history.GetLongStopDuration(track));
            Console.WriteLine("Full distance, m:       " + history.GetFullDistance(track));
            Console.WriteLine("Schedule speed, km/h:   " + history.GetSheduleSpeed(track, MinimumMovingSpeed));
            Console.WriteLine("Operation speed, km/h:  " + history.GetOperationSpeed(track));
            Console.WriteLine("Max speed, km/h:        " + history.GetMaxSpeed(track));
            Console.WriteLine("Speed limit, km/h:      " + speedLimit);
            Console.WriteLine("Over the limit, m:      " + history.GetSpeedExcessDistance(track, speedLimit));
            return 0;
        }
    }
}
