/*
 * Implements the movement-report contract over two data contexts. ConnectToDataBases must succeed
 * first; until both contexts exist, GetMoveHistory and GetCarSpeedLimit throw. GetMoveHistory
 * turns a car's raw positions for a period into a time-ordered list, drops points without
 * coordinates or with a bad GPS status, and runs the list through DistanceFiller, JumpFilter and
 * StopFilter. The statistics methods then read that list's times, speeds, stop flags and
 * cumulative Distance values, and GetSheduleSpeed and GetOperationSpeed are built from the other
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class MoveHistory: IMoveFunctions
    {
        /// <summary>
        /// Both stay null until ConnectToDataBases succeeds; the guards in GetMoveHistory and
        /// GetCarSpeedLimit check both.
        /// </summary>
        public GlobeDataContext GlobeDB = null;
        public UniversalDataContext UniversalDB = null;

        public MoveHistory()
        {
        }

        public Boolean ConnectToDataBases(string GlobeDB_ConnectionString, string UniversalDB_ConnectionString)
        {
            // Any exception is logged and reported as false. If the Globe context is created but
            // the Universal one fails, GlobeDB stays set and UniversalDB stays null, so the guards
            // still throw.
            Boolean result = true;
            try
            {
                GlobeDB = new GlobeDataContext(GlobeDB_ConnectionString);
                UniversalDB = new UniversalDataContext(UniversalDB_ConnectionString);
                // Only the Universal context, which serves the period queries, gets the
                // 1800-second command timeout.
                UniversalDB.CommandTimeout = 1800;
            }
            catch (Exception e)
            {
                NavigatorLogger.MethodError(e, "");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Метод возвращает список точек перемещения
        /// </summary>
        public List<MoveAreaItemType> GetMoveHistory(string GarageNumber, DateTime From, DateTime To, int MinimumStopDuration, int MinimumMovingSpeed, string UserName)
        {
            List<MoveAreaItemType> resultData = new List<MoveAreaItemType>();

            if (GlobeDB == null || UniversalDB == null)
            {
                throw new Exception("Нет подключения к базам данных Globe и(или) Universal!");
            }
            try
            {
                // If the procedure cannot map the garage number for this user, it gives null, and
                // the method then returns an empty list without filtering.
                int? sourceNumber = GlobeDB.Car_GetSourceByGarageNumberExt(GarageNumber, UserName);
                if (sourceNumber.HasValue)
                {
                    // Sorting by event time gives the filters and statistics the chronological
                    // order they rely on.
                    foreach (var xPosition in UniversalDB.ASKA_SelectPeriod(sourceNumber.Value, From, To).OrderBy(r => r.Position_EventTime))
                    {

                        // A zero latitude or longitude is treated as a missing fix, and the point
                        // is skipped.
                        if (xPosition.Position_Latitude == 0 || xPosition.Position_Longitude == 0)
                        {
                            continue;
                        }

                        // The mask 131 is 128+2+1, so the result equals 3 only when bits 1 and 2
                        // are set and bit 128 is clear. Status 7 passes, while 131 or 1 does not.
                        Boolean GpsSatelliteDataCorrect = (xPosition.Position_GPSStatus & 131) == 3;


                        // Если есть спутники и нет признака ошибки в данных (полиномы не посчитаны) и исправен датчик GPS
                        if (GpsSatelliteDataCorrect)
                        {
                            resultData.Add(new MoveAreaItemType(xPosition));
                        }
                    }

                    //фильтруем точки местоположения машин
                    CarEnvironment CarEnv = new CarEnvironment(GlobeDB, GarageNumber, UserName);
                    // The car's JUMPSPEED property sets the jump threshold. A missing, empty or
                    // unparseable value falls back to 250.
                    Int32 jmSpeed = ConvertToInt32(CarEnv["PROPCAR.JUMPSPEED"], 250);
                    // Each processor runs the one it wraps before its own step, so the order is
                    // DistanceFiller, then JumpFilter, then StopFilter.
                    BaseCarPositionsProcessor BFilter = new StopFilter(new JumpFilter(new DistanceFiller(), jmSpeed), MinimumMovingSpeed);

                    resultData = BFilter.DoProcess(resultData);
                }
            }
            catch (Exception)
            {
                // Exceptions pass to the caller unchanged, with their stack trace.
                throw;
            }

            return resultData;
        }

        /// <summary>
        ///  Метод возвращает ограничение скорости для особенного автомобиля
        /// </summary>
        public int GetCarSpeedLimit(string GarageNumber)
        {
            string methodName = "GetCarSpeedLimit";

            if (GlobeDB == null || UniversalDB == null)
            {
                throw new Exception("Нет подключения к базам данных Globe и(или) Universal!");
            }

            // Returns 0 when the car is not found, when the MAXSPEED property is missing or
            // unparseable, or when any error occurs; errors are logged under the method name.
            // GetSpeedExcessDistance treats 0 as no limit.
            int result = 0;
            try
            {
                int? carID = GlobeDB.Car_GetElementIDByGarageNumber(GarageNumber);
                if (carID.HasValue)
                {
                    result = NavigatorUtilities.ConvertToInt32(GlobeDB.GetPropertyValue(carID.Value, "PROPCAR.MAXSPEED"), 0);
                }
            }
            catch (Exception ex)
            {
                NavigatorLogger.MethodError(ex, methodName);
            }

            return result;
        }

        /// <summary>
        /// Метод возвращает время начала рабочего периода
        /// </summary>
        public DateTime GetStartWorking(List<MoveAreaItemType> listPosition)
        {
            // Relies on the list being in time order, as GetMoveHistory returns it. An empty list
            // gives DateTime.MinValue.
            if (listPosition.Count() == 0)
            {
                return DateTime.MinValue;
            }
            else
                return (listPosition.Count > 0) ? listPosition[0].Position_DateTime : DateTime.MinValue;
        }

        /// <summary>
        /// Метод возвращает время окончания рабочего периода
        /// </summary>
        public DateTime GetStopWorking(List<MoveAreaItemType> listPosition)
        {
            // Takes the last element's time, so the same ordering rule applies.
            if (listPosition.Count() == 0)
            {
                return DateTime.MinValue;
            }
            else
                return (listPosition.Count > 0) ? listPosition[listPosition.Count - 1].Position_DateTime : DateTime.MinValue;
        }

        /// <summary>
        /// Метод возвращает время начала движения
        /// </summary>
        public DateTime GetStartMoving(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed)
        {
            if (listPosition.Count() == 0)
            {
                return DateTime.MinValue;
            }

            // Finds the first point that is strictly faster than the threshold; if there is none,
            // the result is DateTime.MinValue.
            MoveAreaItemType item = listPosition.FirstOrDefault(s => s.Position_Speed > MinimumMovingSpeed);
            return item != null ? item.Position_DateTime : DateTime.MinValue;
        }

        /// <summary>
        /// Метод возвращает время окончания движения
        /// </summary>
        public DateTime GetStopMoving(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed)
        {
            if (listPosition.Count() == 0)
            {
                return DateTime.MinValue;
            }

            // Unlike GetStartMoving, when no point exceeds the threshold this falls back to the
            // last point's time instead of MinValue.
            MoveAreaItemType item = listPosition.LastOrDefault(s => s.Position_Speed > MinimumMovingSpeed);
            return (item != null ? item.Position_DateTime : listPosition[listPosition.Count() - 1].Position_DateTime);
        }

        /// <summary>
        /// Метод возвращает время движения
        /// </summary>
        public int GetMoveDuration(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed)
        {
            if (listPosition.Count() == 0)
            {
                return 0;
            }

            int result = 0;
            // Each gap between neighbours is credited by the state of its later point. With
            // threshold 5, points at 10:00 (speed 0) and 10:01 (speed 40, not a stop) add the
            // one-minute gap as counted by DateTimeDistanceModule. Index 0 opens no gap.
            for (int i = 1; i <= listPosition.Count - 1; i++)
            {
                if (!listPosition[i].IsStopPoint) { if (listPosition[i].Position_Speed > MinimumMovingSpeed) result += NavigatorUtilities.DateTimeDistanceModule(listPosition[i].Position_DateTime, listPosition[i - 1].Position_DateTime); }
            }

            return result;
        }

        /// <summary>
        /// Метод возвращает время коротких остановок
        /// </summary>
        public int GetShortStopDuration(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed)
        {
            if (listPosition.Count() == 0)
            {
                return 0;
            }

            int result = 0;
            for (int i = 1; i <= listPosition.Count - 1; i++)
            {
                // Uses the same gap rule as GetMoveDuration, but for non-stop points slower than
                // the threshold. A speed exactly equal to the threshold is counted by neither
                // method.
                if (!listPosition[i].IsStopPoint) { if (listPosition[i].Position_Speed < MinimumMovingSpeed) result += NavigatorUtilities.DateTimeDistanceModule(listPosition[i].Position_DateTime, listPosition[i - 1].Position_DateTime); }
            }

            return result;
        }

        /// <summary>
        /// Метод возвращает время длинных остановок
        /// </summary>
        public int GetLongStopDuration(List<MoveAreaItemType> listPosition)
        {
            if (listPosition.Count() == 0)
            {
                return 0;
            }

            int result = 0;
            for (int i = 1; i <= listPosition.Count - 1; i++)
            {
                // Gaps that end at a stop point count whatever their speed, so this sum never
                // overlaps the two sums above.
                if (listPosition[i].IsStopPoint) result += NavigatorUtilities.DateTimeDistanceModule(listPosition[i].Position_DateTime, listPosition[i - 1].Position_DateTime);
            }

            return result;
        }

        /// <summary>
        /// Метод возвращает пробег машины
        /// </summary>
        public int GetFullDistance(List<MoveAreaItemType> listPosition)
        {
            if (listPosition.Count() == 0)
            {
                return 0;
            }

            // Distance is cumulative along the list, so last minus first is the distance covered,
            // truncated to int.
            return (int)(listPosition[listPosition.Count() - 1].Distance - listPosition[0].Distance);
        }


        /// <summary>
        /// Метод возвращает расписанную среднюю скорость
        /// </summary>
        public int GetSheduleSpeed(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed)
        {
            if (listPosition.Count() == 0)
            {
                return 0;
            }

            double d1 = (GetStopWorking(listPosition) - GetStartWorking(listPosition)).TotalSeconds;
            double d2 = d1 - GetLongStopDuration(listPosition) - GetShortStopDuration(listPosition, MinimumMovingSpeed);
            // The working span in seconds minus long and short stops is the time left for moving.
            // Example: a span of 3600, stops of 600 and 0, and a distance of 50000 give 50000 /
            // 3000 * 3.6 = 60, where 3.6 converts metres per second to kilometres per hour. A
            // non-positive remainder gives 0.
            return (d2 > 0) ? (int)(GetFullDistance(listPosition) / d2 * 3.6) : 0;
        }

        /// <summary>
        /// Метод возвращает эксплутационную скорость
        /// </summary>
        public int GetOperationSpeed(List<MoveAreaItemType> listPosition)
        {
            if (listPosition.Count() == 0)
            {
                return 0;
            }

            double d1 = (GetStopWorking(listPosition) - GetStartWorking(listPosition)).TotalSeconds;

            // Uses the whole working span, stops included, so the same 50000 over 3600 seconds
            // gives 50.
            return (d1 > 0) ? (int)(GetFullDistance(listPosition) / d1 * 3.6) : 0;
        }

        /// <summary>
        /// Метод возвращает максимальную скорость
        /// </summary>
        public int GetMaxSpeed(List<MoveAreaItemType> listPosition)
        {
            if (listPosition.Count() == 0)
            {
                return 0;
            }
            else
                return (int)(listPosition.Max(s => s.Position_Speed));
        }

        /// <summary>
        /// Метод возвращает пробег автомобиля, пройденный со скоростью выше ограниченной
        /// </summary>
        public int GetSpeedExcessDistance(List<MoveAreaItemType> listPosition, int MaxSpeed)
        {
            // A zero limit, which GetCarSpeedLimit returns when it finds no limit, means nothing
            // counts as excess.
            if (listPosition.Count() == 0 || MaxSpeed == 0)
            {
                return 0;
            }

            int result = 0;
            for (int i = 1; i <= listPosition.Count - 1; i++)
            {
                // A segment counts when its later point exceeds the limit; its length is the
                // difference of the cumulative distances.
                if (listPosition[i].Position_Speed > MaxSpeed) result += (int)(listPosition[i].Distance - listPosition[i - 1].Distance);
            }

            return result;
        }
        
        /// <summary>
        /// Rewrites Distance in place as a running total and suppresses implausible jumps; the
        /// first point keeps its Distance as the start value. MaxSpeed is compared with metres per
        /// second after dividing by 3.6, so a limit of 90 becomes 25.
        /// </summary>
        internal void FillDistance(List<MoveAreaItemType> listPositions, int MaxSpeed)
        {
			if (listPositions.Count > 1)
			{
				for (int i = 1; i <= listPositions.Count - 1; i++)
				{
                    // If either end lacks coordinates, the point inherits the previous total and
                    // adds nothing.
                    if (listPositions[i - 1].Position_Longitude == 0 || listPositions[i - 1].Position_Latitude == 0 || listPositions[i].Position_Longitude == 0 || listPositions[i].Position_Latitude == 0)
                    { 
						listPositions[i].Distance = listPositions[i - 1].Distance;
					}
					else
                    {
						double d = ((double)NavigatorUtilities.SegmentLength(listPositions[i - 1].Position_Longitude, listPositions[i - 1].Position_Latitude, listPositions[i].Position_Longitude, listPositions[i].Position_Latitude)) * 1000d;
						double dd = ((listPositions[i].Position_DateTime - listPositions[i - 1].Position_DateTime).TotalSeconds);
						double speed = 0d;
						// A zero or negative time step leaves speed at 0, so the step is accepted
						// as plausible.
						if (dd > 0)
						{
							speed = d / dd;
						}
						// Example with MaxSpeed 90: 1000 m in 20 s is 50 m/s, which is over 25, so
						// a jump starts at i.
						if (speed > MaxSpeed / 3.6)
						{
							// Scans forward for the first point whose straight distance from point
							// i-1, over the time since i-1, is within the limit. That point gets
							// i-1's total plus the direct distance. Every point passed on the way
							// gets i-1's total and coordinates. If no point qualifies, all
							// remaining points are snapped to i-1.
							for (int j = i; j < listPositions.Count; j++)
							{
								d = (double)(NavigatorUtilities.SegmentLength(listPositions[i - 1].Position_Longitude, listPositions[i - 1].Position_Latitude, listPositions[j].Position_Longitude, listPositions[j].Position_Latitude)) * 1000d;
                                dd = ((listPositions[j].Position_DateTime - listPositions[i - 1].Position_DateTime).TotalSeconds);
								speed = 0d;
								if (dd > 0)
								{
									speed = d / dd;
								}
								if (speed <= MaxSpeed / 3.6)
								{
									listPositions[j].Distance = listPositions[i - 1].Distance + d;
									// Setting i to j makes the outer loop's increment continue
									// after j.
									i = j;
									break;
								}
								else
								{
									listPositions[j].Distance = listPositions[i - 1].Distance;
									listPositions[j].Position_Latitude = listPositions[i - 1].Position_Latitude;
									listPositions[j].Position_Longitude = listPositions[i - 1].Position_Longitude;
								}
							}
						}
						else
						{
							listPositions[i].Distance = listPositions[i - 1].Distance + d;
						}
					}
				}
			}
        }
        
        /// <summary>
        /// Flags long stops in place. From each point slower than MinimumMovingSpeed, it extends
        /// over the following slow points and sums time starting from the point before the run; if
        /// the total exceeds MinimumStopDuration minutes, it flags the run. The first and last
        /// points never start a run, and the extension stops once k reaches Count - 2.
        /// </summary>
        internal void FillStopPoints(List<MoveAreaItemType> listPositions, int MinimumStopDuration, int MinimumMovingSpeed)
        {
            if (listPositions.Count > 1)
            {
                //закрашивание остановок
                for (int i = 1; i <= listPositions.Count - 2; i++)
                    if (listPositions[i].Position_Speed < MinimumMovingSpeed)
                    {
                        TimeSpan ts = listPositions[i].Position_DateTime - listPositions[i - 1].Position_DateTime;
                        int k = i + 1;
                        while ((listPositions[k].Position_Speed < MinimumMovingSpeed))
                        {
                            ts += (listPositions[k].Position_DateTime - listPositions[k - 1].Position_DateTime);
                            k++;
                            if (k >= listPositions.Count() - 2) break;
                        }
                        // Example with MinimumStopDuration 5 and seven points: 10:00 moving;
                        // 10:02, 10:05 and 10:09 at speed 0; then 10:10, 10:11 and 10:12 moving.
                        // The run from index 1 sums 2+3+4 = 9 minutes, which is above 5, so
                        // indexes 1 to 3 are flagged.
                        if (ts.TotalMinutes > MinimumStopDuration) { for (int j = i; j <= k - 1; j++) listPositions[j].IsStopPoint = true; }
                        // Resuming at k - 1 lets the loop's increment move on to k, the first
                        // point after the run.
                        i = k - 1;
                    }
            }
        }

        public static Int32 ConvertToInt32(String s, Int32 defValue)
        {
            // Null or empty input returns the default, and format, argument and overflow errors do
            // too. So abc or an out-of-range number gives defValue, while 300 gives 300.
            if (s == null || s.Length < 1) return defValue;
            Int32 retVal = 0;
            try
            {
                retVal = Convert.ToInt32(s);
            }
            catch (ArgumentException)
            {
                retVal = defValue;
            }
            catch (FormatException)
            {
                retVal = defValue;
            }
            catch (OverflowException)
            {
                retVal = defValue;
            }
            return retVal;
        }

    }
}
