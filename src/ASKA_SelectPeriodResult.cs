/*
 * Holds one position row as a plain LINQ to SQL result shape. Each Column attribute maps a
 * property to its SQL type and, through Storage, to the private field that LINQ to SQL fills
 * directly when it materializes a row. The class has no Table attribute and no key column, so it
 * only carries values, with no change tracking or notifications. Every setter simply assigns when
 * the value differs. Every mapped column is declared NOT NULL, so the value-type properties need
 * no nullable wrappers.
 */
using System;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;

namespace Navigator.Brivetia.Services.MoveFunctions
{
	public class ASKA_SelectPeriodResult
	{
		
		/// <summary>
		/// Each backing field is named in a Storage argument below, so renaming a field without
		/// updating its attribute breaks materialization.
		/// </summary>
		private int _Position_ID;
		
		private string _Position_GUID;
		
		private System.DateTime _Position_EventTime;
		
		private System.DateTime _Position_DateTime;
		
		private int _Position_GPSStatus;
		
		private decimal _Position_Latitude;
		
		private decimal _Position_Longitude;
		
		private int _Position_Speed;
		
		private int _Position_Direction;
		
		private int _Position_Signal;
		
		private int _Position_SourceID;
		
		private int _Position_ADUT;
		
		private int _Position_ObjectStatus;
		
		/// <summary>
		/// Leaves every field at its default (zero numbers, a null GUID string and
		/// default(DateTime)) until LINQ to SQL or a caller sets it.
		/// </summary>
		public ASKA_SelectPeriodResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_ID", DbType="Int NOT NULL")]
		public int Position_ID
		{
			get
			{
				return this._Position_ID;
			}
			set
			{
				// The inequality check has no effect beyond skipping a redundant write, since
				// there is no change event to suppress; the same pattern repeats in every setter.
				if ((this._Position_ID != value))
				{
					this._Position_ID = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false tells LINQ to SQL the column never holds null, but the field is still
		/// null on a freshly constructed instance. NVarChar(48) limits the stored text to 48
		/// characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_GUID", DbType="NVarChar(48) NOT NULL", CanBeNull=false)]
		public string Position_GUID
		{
			get
			{
				return this._Position_GUID;
			}
			set
			{
				if ((this._Position_GUID != value))
				{
					this._Position_GUID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_EventTime", DbType="DateTime NOT NULL")]
		public System.DateTime Position_EventTime
		{
			get
			{
				return this._Position_EventTime;
			}
			set
			{
				if ((this._Position_EventTime != value))
				{
					this._Position_EventTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_DateTime", DbType="DateTime NOT NULL")]
		public System.DateTime Position_DateTime
		{
			get
			{
				return this._Position_DateTime;
			}
			set
			{
				if ((this._Position_DateTime != value))
				{
					this._Position_DateTime = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_GPSStatus", DbType="Int NOT NULL")]
		public int Position_GPSStatus
		{
			get
			{
				return this._Position_GPSStatus;
			}
			set
			{
				if ((this._Position_GPSStatus != value))
				{
					this._Position_GPSStatus = value;
				}
			}
		}
		
		/// <summary>
		/// Decimal(22,10) keeps 10 digits after the point and 12 before it, and the property uses
		/// decimal rather than double to match the column type.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Latitude", DbType="Decimal(22,10) NOT NULL")]
		public decimal Position_Latitude
		{
			get
			{
				return this._Position_Latitude;
			}
			set
			{
				if ((this._Position_Latitude != value))
				{
					this._Position_Latitude = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Longitude", DbType="Decimal(22,10) NOT NULL")]
		public decimal Position_Longitude
		{
			get
			{
				return this._Position_Longitude;
			}
			set
			{
				if ((this._Position_Longitude != value))
				{
					this._Position_Longitude = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Speed", DbType="Int NOT NULL")]
		public int Position_Speed
		{
			get
			{
				return this._Position_Speed;
			}
			set
			{
				if ((this._Position_Speed != value))
				{
					this._Position_Speed = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Direction", DbType="Int NOT NULL")]
		public int Position_Direction
		{
			get
			{
				return this._Position_Direction;
			}
			set
			{
				if ((this._Position_Direction != value))
				{
					this._Position_Direction = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_Signal", DbType="Int NOT NULL")]
		public int Position_Signal
		{
			get
			{
				return this._Position_Signal;
			}
			set
			{
				if ((this._Position_Signal != value))
				{
					this._Position_Signal = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_SourceID", DbType="Int NOT NULL")]
		public int Position_SourceID
		{
			get
			{
				return this._Position_SourceID;
			}
			set
			{
				if ((this._Position_SourceID != value))
				{
					this._Position_SourceID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_ADUT", DbType="Int NOT NULL")]
		public int Position_ADUT
		{
			get
			{
				return this._Position_ADUT;
			}
			set
			{
				if ((this._Position_ADUT != value))
				{
					this._Position_ADUT = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Position_ObjectStatus", DbType="Int NOT NULL")]
		public int Position_ObjectStatus
		{
			get
			{
				return this._Position_ObjectStatus;
			}
			set
			{
				if ((this._Position_ObjectStatus != value))
				{
					this._Position_ObjectStatus = value;
				}
			}
		}
	}
}
