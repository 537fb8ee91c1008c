/*
 * Measures and flags a list of MoveAreaItemType positions in place. Subclasses implement DoProcess
 * and Info, and can reuse FillDistanse for a running distance total, StopPoints to mark long slow
 * spans, and JumpPoints to mark fixes reached at an implausible speed. A zero latitude or
 * longitude is treated as a missing fix. Intervals are always taken between neighbouring items, so
 * the list must be in time order.
 */
using System;
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public abstract class BaseCarPositionsProcessor
    {
        public abstract string Info { get; }

        public abstract List<MoveAreaItemType> DoProcess(List<MoveAreaItemType> Positions);

        /// <summary>
        /// Returns the SegmentLength between the two items multiplied by 1000. FillDistanse
        /// accumulates this scaled value.
        /// </summary>
        protected decimal CalcDistanse(MoveAreaItemType CarPositionInfo1, MoveAreaItemType CarPositionInfo2)
        {
            decimal dResult = NavigatorUtilities.SegmentLength(CarPositionInfo1.Position_Longitude, CarPositionInfo1.Position_Latitude,
                CarPositionInfo2.Position_Longitude, CarPositionInfo2.Position_Latitude) * 1000;

            return dResult;
        }

        protected List<MoveAreaItemType> FillDistanse(List<MoveAreaItemType> listCarPosition)
        {
            decimal dDistanse = 0m;
            int iLast = 0;
            // A list with zero or one item comes back unchanged. Item 0 never gets a Distance, and
            // iLast starts there as the last usable fix.
            if (listCarPosition.Count > 0)
            {
                for (int i = 1; i < listCarPosition.Count; i++)
                {
                   
                    // An item with a zero coordinate takes the running total and does not become
                    // iLast, so the next good item is measured from the last good one. For A,
                    // B(0,0), C: B gets A's total, and C gets that total plus A→C.
                    if (listCarPosition[i].Position_Longitude == 0 | listCarPosition[i].Position_Latitude==0)
                    {
                        listCarPosition[i].Distance = Convert.ToDouble(dDistanse);
                        continue;
                    }

                    // If item 0 itself lacks coordinates, the first good item adds nothing and
                    // only becomes the new starting point.
                    if (listCarPosition[iLast].Position_Longitude != 0 && listCarPosition[iLast].Position_Latitude != 0)
                        dDistanse += CalcDistanse(listCarPosition[iLast], listCarPosition[i]);
                    listCarPosition[i].Distance = Convert.ToDouble(dDistanse);
                    iLast = i;
                }

            }

            return listCarPosition;
        }

        public void StopPoints(List<MoveAreaItemType> listCarPosition, 
            int MinimumStopDuration, int MinimumMovingSpeed)
        {
            // Items at or below MinimumMovingSpeed start a candidate stop. The first and last
            // items are never used to start one.
            for (int i = 1; i <= listCarPosition.Count-2; i++)
            {
                if (listCarPosition[i].Position_Speed <= MinimumMovingSpeed)
                {
                    // если мы встретили точку, где машина стоит
                    // проверим, как долго она тут находится
                    TimeSpan tsPause = listCarPosition[i].Position_DateTime -
                        listCarPosition[i - 1].Position_DateTime;
                    int j = i + 1;
                    // The pause includes the arrival interval from the item before i. The scan
                    // stops at the first faster item, or once j reaches Count - 2.
                    while (listCarPosition[j].Position_Speed <= MinimumMovingSpeed)
                    {
                        tsPause += (listCarPosition[j].Position_DateTime -
                            listCarPosition[j - 1].Position_DateTime);
                        j++;
                        if (j >= listCarPosition.Count-2) 
                            break;
                    }
                    // A pause strictly longer than MinimumStopDuration minutes marks items i to j
                    // - 1. Example: eight items one minute apart with speeds 40,0,0,0,40,40,40,40
                    // and thresholds 2 and 5. Starting at i = 1, the pause sums to 3 minutes and j
                    // stops at 4, so items 1 to 3 are marked. Scanning then resumes at item 4.
                    if (tsPause.TotalMinutes > MinimumStopDuration)
                    {
                        for (int p = i; p <= j - 1; p++)
                        {
                            listCarPosition[p].IsStopPoint = true;
                        }
                    }

                    // перепрыгиваем на точку после остановки
                    i = j - 1;
                }
            }
        }

        public void JumpPoints(List<MoveAreaItemType> Positions, int JumpSpeed)
        {
            if (Positions.Count > 1)
            {
                int i = 1;

                while (i <= Positions.Count - 1)
                {
                    // If either item lacks coordinates, the pair is not judged and Distance is
                    // carried forward from the previous item.
                    if (Positions[i-1].Position_Longitude == 0 || Positions[i - 1].Position_Latitude == 0 ||
                        Positions[i].Position_Longitude == 0 || Positions[i].Position_Latitude == 0)
                    {
                        Positions[i].Distance = Positions[i - 1].Distance;
                    }
                    else
                    {
                        double dDistance = Convert.ToDouble(
                            NavigatorUtilities.SegmentLength(Positions[i - 1].Position_Longitude, Positions[i - 1].Position_Latitude,
                                Positions[i].Position_Longitude, Positions[i].Position_Latitude)) * 1000.0;

                        double dSeconds = (Positions[i].Position_DateTime-Positions[i - 1].Position_DateTime).TotalSeconds;

                        double dSpeed = 0;
                        if (dSeconds > 0)
                            dSpeed = dDistance / dSeconds;


                        // The implied speed is the scaled distance divided by seconds, compared
                        // with JumpSpeed / 3.6, the usual km/h to m/s factor. With JumpSpeed 180
                        // the limit is 50, so 1000 over 10 seconds is a jump. A zero or negative
                        // interval leaves the speed at 0, so it is never a jump.
                        if (dSpeed > JumpSpeed / 3.6) // вот это скачок
                        {
                            // Marks items as jumps until the first one within the limit. Because i
                            // is reassigned inside the loop, the first check pairs j with the item
                            // just before it, and each later check pairs j with the item two
                            // places back. The outer loop resumes after the last j visited.
                            for (int j = i; j < Positions.Count; j++) // попробуем упростить задачу
                            {
                                dDistance = Convert.ToDouble(NavigatorUtilities.SegmentLength
                                    (Positions[i - 1].Position_Longitude, Positions[i - 1].Position_Latitude,
                                        Positions[j].Position_Longitude, Positions[j].Position_Latitude)) * 1000.0;
                                dSeconds = (Positions[j].Position_DateTime - Positions[i - 1].Position_DateTime).TotalSeconds;
                                dSpeed = 0;
                                if (dSeconds > 0)
                                    dSpeed = dDistance / dSeconds;

                                if (dSpeed <= JumpSpeed / 3.6)
                                {
                                    Positions[j].IsJumpPoint = false; // не прыжок
                                    i = j;
                                    break;
                                }

                                Positions[j].IsJumpPoint = true; // прыжок   
                                i = j;
                            }
                        }
                        else
                        {
                            Positions[i].IsJumpPoint = false; // не прыжок
                        }

                    }

                    i = i + 1;
                }
            }
            

        }
    }
}
