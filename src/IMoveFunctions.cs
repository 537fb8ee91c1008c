/*
 * Declares the operations that MoveHistory implements: opening the two databases, loading a car's
 * filtered position history for a period, and deriving times, durations, distance and speeds from
 * such a position list. It also defines an enumeration of four line guard zone states.
 */
using System;
using System.Collections.Generic;


namespace Navigator.Brivetia.Services.MoveFunctions
{
    interface IMoveFunctions
    {
        Boolean ConnectToDataBases(string GlobeDB_ConnectionString, string UniversalDB_ConnectionString);
        /// <summary>
        /// The returned list is what the other members take as listPosition; they read its order,
        /// times, speeds, stop flags and cumulative distances.
        /// </summary>
        List<MoveAreaItemType> GetMoveHistory(string GarageNumber, DateTime From, DateTime To, int MinimumStopDuration, int MinimumMovingSpeed, string UserName);
        int GetCarSpeedLimit(string GarageNumber);
        DateTime GetStartWorking(List<MoveAreaItemType> listPosition);
        DateTime GetStopWorking(List<MoveAreaItemType> listPosition);
        DateTime GetStartMoving(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed);
        DateTime GetStopMoving(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed);
        int GetMoveDuration(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed);
        int GetShortStopDuration(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed);
        int GetLongStopDuration(List<MoveAreaItemType> listPosition);
        int GetFullDistance(List<MoveAreaItemType> listPosition);
        int GetSheduleSpeed(List<MoveAreaItemType> listPosition, int MinimumMovingSpeed);
        int GetOperationSpeed(List<MoveAreaItemType> listPosition);
        int GetMaxSpeed(List<MoveAreaItemType> listPosition);
        /// <summary>
        /// MaxSpeed is a speed limit, and MoveHistory returns 0 when it is 0.
        /// </summary>
        int GetSpeedExcessDistance(List<MoveAreaItemType> listPosition, int MaxSpeed);
    }

    /// <summary>
    /// Each member has an explicit value from 0 to 3, so its number does not depend on its position
    /// in the list.
    /// </summary>
    public enum LineGuardZoneState
    {
        Norma = 0, 
        Alarm=1, 
        KZ=2, 
        Break=3
    }

}
