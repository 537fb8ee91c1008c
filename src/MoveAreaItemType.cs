/*
 * Holds one tracked position as a flat object, filled either with neutral defaults or from an
 * ASKA_SelectPeriodResult record. It also carries IsStopPoint, Distance, EngineStatus and
 * IsJumpPoint, which neither constructor reads from a record; both constructors start them as
 * false, 0, Norma and false. GetGaussPoint projects the stored longitude and latitude to plane
 * coordinates through one CoordinateProcessor shared by all instances.
 */
using System;
using Navigator.Brivetia.Library.Calculator;
using Navigator.Brivetia.Services.MoveFunctions.Properties;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class MoveAreaItemType
    {
        /// <summary>
        /// Static and public, so a single processor is shared by every MoveAreaItemType and by any
        /// other code that reads this field.
        /// </summary>
        public static CoordinateProcessor theGauss = new CoordinateProcessor();
        public MoveAreaItemType()
        {
            Position_GUID = string.Empty;
            Position_EventTime = DateTime.MinValue;
            Position_DateTime = DateTime.MinValue;
            Position_GPSStatus = 0;
            Position_Latitude = 0;
            Position_Longitude = 0;
            Position_Speed = 0;
            Position_Direction = 0;
            Position_Signal = 0;
            Position_SourceID = 0;
            Position_ADUT = 0;
            IsStopPoint = false;
            Distance = 0;
            EngineStatus = LineGuardZoneState.Norma;
            IsJumpPoint = false;
        }
        public MoveAreaItemType(ASKA_SelectPeriodResult xRecord)
        {
            Position_GUID = xRecord.Position_GUID;
            Position_EventTime = xRecord.Position_EventTime;
            Position_DateTime = xRecord.Position_DateTime;
            Position_GPSStatus = xRecord.Position_GPSStatus;
            Position_Latitude = xRecord.Position_Latitude;
            Position_Longitude = xRecord.Position_Longitude;
            // Speed is the only field scaled on copy, by 1.85: a record speed of 10 is stored as
            // 18.5.
            Position_Speed = xRecord.Position_Speed * 1.85;
            Position_Direction = xRecord.Position_Direction;
            Position_Signal = xRecord.Position_Signal;
            Position_SourceID = xRecord.Position_SourceID;
            Position_ADUT = xRecord.Position_ADUT;
            IsStopPoint = false;
            Distance = 0;
            EngineStatus = LineGuardZoneState.Norma;
            IsJumpPoint = false;
        }
        public string Position_GUID { get; set; }
        public DateTime Position_EventTime { get; set; }
        public DateTime Position_DateTime { get; set; }
        public int Position_GPSStatus { get; set; }
        public decimal Position_Latitude { get; set; }
        public decimal Position_Longitude { get; set; }
        public double Position_Speed { get; set; }
        public int Position_Direction { get; set; }
        public int Position_Signal { get; set; }
        public int Position_SourceID { get; set; }
        public int Position_ADUT { get; set; }
        public bool IsStopPoint { get; set; }
        public double Distance { get; set; }
        public LineGuardZoneState EngineStatus { get; set; }
        public bool IsJumpPoint { get; set; }
        public NavigatorPoint GetGaussPoint()
        {
            // AngularPoint is built longitude first, then latitude; the plane result's X and Y go
            // into the NavigatorPoint in that order.
            PlainPoint xBuff = theGauss.AngularToPlainGOST(new AngularPoint(this.Position_Longitude, this.Position_Latitude));
            return new NavigatorPoint(xBuff.X, xBuff.Y);
        }
    }
}
