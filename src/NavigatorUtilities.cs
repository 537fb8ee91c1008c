/*
 * Provides static helpers of several kinds: builders that add typed SqlCommand parameters, and
 * SqlDataReader getters that fall back to a default on DBNull. It also has string converters that
 * catch parse errors and return a default, and packed-number comparisons for version strings and
 * dotted IP text. Rounding these out are a lock-guarded message ID generator, one-element XML wrap
 * and unwrap, plane point-to-segment geometry, spherical distance between longitude/latitude
 * pairs, and degree, radian and DU conversions. The reader, version, IP and DU helpers reuse
 * ConvertToInt32 and ConvertToDecimal, so the fallback rules of those two flow into their results.
 * The only shared state is lastMessageTime, guarded by messageIDLock.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.MoveFunctions
{
	public class NavigatorUtilities
	{
		public NavigatorUtilities()
		{
		}

		/// <summary>
		/// Builds text of the form "SQL : text : name=[value]; " for logging. A C# null value
		/// prints a marker, while DBNull.Value prints as empty brackets because its ToString
		/// returns an empty string.
		/// </summary>
		public static string ParametersToString( SqlCommand refCmd )
		{
			string sText = "SQL : " + refCmd.CommandText + " : ";

			foreach(SqlParameter param in refCmd.Parameters)
			{
				sText += param.ParameterName + "=[" + (param.Value==null?"(NULL!!!)":param.Value.ToString()) + "]; ";
			}

			return sText;
		}


		/// <summary>
		/// Each AddParam helper adds the parameter, then looks it up again by name to set
		/// IsNullable and Value. The overloads without a value argument send DBNull.Value.
		/// </summary>
		public static void AddParamTimeNull( SqlCommand refCmd, string NameParam, DateTime ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.DateTime);
			refCmd.Parameters[NameParam].IsNullable = true;
			refCmd.Parameters[NameParam].Value = ValueParam;
		}

		public static void AddParamTimeNull( SqlCommand refCmd, string NameParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.DateTime);
			refCmd.Parameters[NameParam].IsNullable = true;
			refCmd.Parameters[NameParam].Value = DBNull.Value;
		}

		public static void AddParamTime( SqlCommand refCmd, string NameParam, DateTime ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.DateTime);
			refCmd.Parameters[NameParam].IsNullable = false;
			refCmd.Parameters[NameParam].Value = ValueParam;
		}

		public static void AddParamDecimal( SqlCommand refCmd, string NameParam, byte Scale, byte Precision, decimal ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.Decimal);
			refCmd.Parameters[NameParam].IsNullable = false;
			refCmd.Parameters[NameParam].Value = ValueParam;
		}

		public static void AddParamDecimalNull( SqlCommand refCmd, string NameParam, byte Scale, byte Precision, decimal ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.Decimal);
			refCmd.Parameters[NameParam].IsNullable = true;
			refCmd.Parameters[NameParam].Value = ValueParam;
		}


		public static void AddParamDecimalNull( SqlCommand refCmd, string NameParam, byte Scale, byte Precision )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.Decimal);
			refCmd.Parameters[NameParam].IsNullable = true;
			refCmd.Parameters[NameParam].Value = DBNull.Value;
		}

		/// <summary>
		/// A null input is still sent as DBNull.Value here. This helper differs from
		/// AddParamStringNull only in the IsNullable flag.
		/// </summary>
		public static void AddParamString( SqlCommand refCmd, string NameParam, int SizeParam, string ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar, SizeParam);
			refCmd.Parameters[NameParam].IsNullable = false;
            if (ValueParam == null)
            {
                refCmd.Parameters[NameParam].Value = System.DBNull.Value;
            }
            else
            {
                refCmd.Parameters[NameParam].Value = ValueParam;
            }
		}

		public static void AddParamCLob( SqlCommand refCmd, string NameParam, string ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar );
			refCmd.Parameters[NameParam].IsNullable = true;
			// The cast to object lets ?? choose between a string and DBNull.Value. No size is
			// given, so SqlClient takes the size from the value.
			refCmd.Parameters[NameParam].Value = (object)ValueParam ?? System.DBNull.Value;
		}

		public static void AddParamStringNull( SqlCommand refCmd, string NameParam, int SizeParam, string ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar, SizeParam);
			refCmd.Parameters[NameParam].IsNullable = true;
            if (ValueParam == null)
            {
                refCmd.Parameters[NameParam].Value = System.DBNull.Value;
            }
            else
            {
                refCmd.Parameters[NameParam].Value = ValueParam;
            }
		}	


		public static void AddParamStringNull( SqlCommand refCmd, string NameParam, int SizeParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.NVarChar, SizeParam);
			refCmd.Parameters[NameParam].IsNullable = true;
			refCmd.Parameters[NameParam].Value = System.DBNull.Value;
		}

		
		public static void AddParamInt( SqlCommand refCmd, string NameParam, int ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.Int);
			refCmd.Parameters[NameParam].IsNullable = false;
			refCmd.Parameters[NameParam].Value = ValueParam;
		}

		public static void AddParamIntNull( SqlCommand refCmd, string NameParam, int ValueParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.Int);
			refCmd.Parameters[NameParam].IsNullable = true;
			refCmd.Parameters[NameParam].Value = ValueParam;
		}

		public static void AddParamIntNull( SqlCommand refCmd, string NameParam )
		{
			refCmd.Parameters.Add(NameParam, SqlDbType.Int);
			refCmd.Parameters[NameParam].IsNullable = true;
			refCmd.Parameters[NameParam].Value = DBNull.Value;
		}

		/// <summary>
		/// Tests x against an inclusive band of y plus or minus y * PerCent, with PerCent as a
		/// fraction. For y = 100 and PerCent = 0.05 the band is 95..105, so x = 104 gives true and
		/// x = 106 gives false.
		/// </summary>
		public static bool ComapareDecimal(decimal x, decimal y, decimal PerCent)
		{
			decimal rezDif = y * PerCent;
			decimal l1 = y - rezDif;
			decimal l2 = y + rezDif;

			return (decimal.Compare(x, l1) >= 0 && decimal.Compare(x, l2) <= 0);
		}

		/// <summary>
		/// GetOrdinal throws IndexOutOfRangeException for an unknown column name, so the name-based
		/// getters fail rather than return their default.
		/// </summary>
		public static bool TestValueSpecified( SqlDataReader refReader, string FieldName )
		{
			int Pos = refReader.GetOrdinal(FieldName);
			return !refReader.IsDBNull(Pos);
		}


		public static string GetValueString( SqlDataReader refReader, string FieldName, string defValue )
		{
			int Pos = refReader.GetOrdinal(FieldName);
			return refReader.IsDBNull(Pos) ? defValue : refReader.GetString(Pos);
		}

		public static string GetValueString(SqlDataReader refReader, int nField, string defValue)
		{
			return refReader.IsDBNull(nField) ? defValue : refReader.GetString(nField);
		}

		public static int GetValueInt( SqlDataReader refReader, string FieldName, int defValue )
		{
			int nField = refReader.GetOrdinal(FieldName);
			// Reads the value as text and parses it, so any column whose text is an integer works.
			// A decimal such as 3.5, or a number beyond int range, falls back to defValue.
			return refReader.IsDBNull(nField)?defValue:ConvertToInt32(refReader.GetValue(nField).ToString(), defValue);
		}

		public static int GetValueInt(SqlDataReader refReader, int nField, int defValue)
		{
			return refReader.IsDBNull(nField) ? defValue : ConvertToInt32(refReader.GetValue(nField).ToString(), defValue);
		}

		public static decimal GetValueDecimal( SqlDataReader refReader, string FieldName, decimal defValue )
		{
			int nField = refReader.GetOrdinal(FieldName);
			// GetDecimal does no conversion, so the column must already be decimal/numeric.
			// Otherwise it throws InvalidCastException instead of returning defValue.
			return refReader.IsDBNull(nField) ? defValue : refReader.GetDecimal(nField);
		}

		public static decimal GetValueDecimal(SqlDataReader refReader, int nField, decimal defValue )
		{
			return refReader.IsDBNull(nField) ? defValue : refReader.GetDecimal(nField);
		}

		/// <summary>
		/// Returns false and sets 0 on DBNull, so callers can tell a missing value from a stored
		/// zero.
		/// </summary>
		public static bool GetValueDecimalEx( SqlDataReader refReader, string FieldName, ref decimal decimalValue )
		{
			int nField = refReader.GetOrdinal(FieldName);
			if (refReader.IsDBNull(nField))
			{
				decimalValue = 0m;
				return false;
			}
			else
			{
				decimalValue = refReader.GetDecimal(nField);
				return true;
			}
		}

		public static bool GetValueDecimalEx(SqlDataReader refReader, int nField, ref decimal decimalValue)
		{
			if (refReader.IsDBNull(nField))
			{
				decimalValue = 0m;
				return false;
			}
			else
			{
				decimalValue = refReader.GetDecimal(nField);
				return true;
			}
		}

		public static DateTime GetValueDateTime(SqlDataReader refReader, string FieldName, DateTime defValue)
		{
			int nField = refReader.GetOrdinal(FieldName);
			return refReader.IsDBNull(nField) ? defValue : refReader.GetDateTime(nField);
		}

		public static DateTime GetValueDateTime(SqlDataReader refReader, int nField, DateTime defValue)
		{
			return refReader.IsDBNull(nField)?defValue:refReader.GetDateTime(nField);		
		}

		/// <summary>
		/// Follows the same pattern for dates: DBNull gives false and DateTime.MinValue.
		/// </summary>
		public static bool GetValueDateTimeEx(SqlDataReader refReader, string FieldName, ref DateTime dateValue)
		{
			int nField = refReader.GetOrdinal(FieldName);
			if (refReader.IsDBNull(nField))
			{
				dateValue = DateTime.MinValue;
				return false;
			}
			else
			{
				dateValue = refReader.GetDateTime(nField);
				return true;
			}
		}

		public static bool GetValueDateTimeEx( SqlDataReader refReader, int nField, ref DateTime dateValue )
		{
			if (refReader.IsDBNull(nField))
			{
				dateValue = DateTime.MinValue;
				return false;
			}
			else
			{
				dateValue = refReader.GetDateTime(nField);
				return true;
			}
		}

		public static int DateTimeDistance(DateTime xFirst, DateTime xSecond)
		{
			// Gives signed seconds, positive when xFirst is later. Convert.ToInt32 rounds half to
			// even, so 2.5 s gives 2 and 3.5 s gives 4. A span beyond int.MaxValue seconds throws
			// OverflowException.
			int nRezult = Convert.ToInt32(xFirst.Subtract(xSecond).TotalSeconds);
            return nRezult;
		}

		public static int DateTimeDistanceModule(DateTime xFirst, DateTime xSecond)
		{
			int xDif = Convert.ToInt32(xFirst.Subtract(xSecond).TotalSeconds);
			return (xDif >= 0)?xDif:-xDif;
		}

        /// <summary>
        /// Returns defValue for null, empty, non-numeric or out-of-range text. For example, "42"
        /// gives 42, while "abc" or "3000000000" give defValue.
        /// </summary>
        public static int ConvertToInt32(string s, int defValue)
		{
			if ( s == null || s.Length < 1 )
				return defValue;

			int nResult = 0;

			// ArgumentNullException derives from ArgumentException, so its catch must come before
			// the broader one or the code does not compile.
			try
			{
				nResult = Convert.ToInt32( s );
			}
			catch( ArgumentNullException )
			{
				nResult = defValue;
			}
			catch( ArgumentException )
			{
				nResult = defValue;
			}
			catch( System.FormatException )
			{
				nResult = defValue;
			}
			catch( System.OverflowException )
			{
				nResult = defValue;
			}

			return nResult;
		}

		/// <summary>
		/// DateTime.Parse follows the current culture, so the same text can parse differently, or
		/// fall back to defValue, under other regional settings.
		/// </summary>
		public static DateTime ConvertToDateTime(string s, DateTime defValue)
		{
			DateTime dtResult = defValue;

			if ( s != null && s.Length > 0 )
			{
				try
				{
					dtResult = DateTime.Parse( s );
				}
				catch( ArgumentNullException )
				{
					dtResult = defValue;
				}
				catch( ArgumentException )
				{
					dtResult = defValue;
				}
				catch( System.FormatException )
				{
					dtResult = defValue;
				}
				catch(System.OverflowException)
				{
					dtResult = defValue;
				}
			}
			
			return dtResult;
		}

		/// <summary>
		/// decimal.Parse uses the current culture's decimal separator, so "1.5" returns defValue
		/// where that separator is a comma. ParseAgreeValue inherits this behaviour.
		/// </summary>
		public static decimal ConvertToDecimal(string s, decimal defValue)
		{
			if ( s == null || s.Length < 1 ) 
				return defValue;

			decimal sResult = 0m;

			try
			{
				sResult = decimal.Parse( s );
			}
			catch( ArgumentException )
			{
				sResult = defValue;
			}
			catch( FormatException )
			{
				sResult = defValue;
			}
			catch( System.OverflowException )
			{
				sResult = defValue;
			}

			return sResult;
		}

		public static decimal ConvertToDecimal(string s)
		{
			return ConvertToDecimal(s, 0m);
		}

		public static TimeSpan ConvertToTimeSpan(int nValue, TimeSpan tsDefault)
		{
			TimeSpan tsResult = tsDefault;

			// Only positive counts convert: 90 gives 1:30, while zero or a negative nValue returns
			// tsDefault.
			if (nValue > 0)
			{
				try
				{
					tsResult = TimeSpan.FromSeconds(nValue);
				}
				catch(ArgumentException)
				{
					tsResult = tsDefault;
				}
				catch(OverflowException)
				{
					tsResult = tsDefault;
				}
			}

			return tsResult;
		}
        
		public static DateTime CreateDateTime( DateTime DateValue, DateTime TimeValue )
		{
			// Takes year, month and day from DateValue, and hour through millisecond from
			// TimeValue. Sub-millisecond ticks are dropped, and the result has Unspecified Kind.
			return new DateTime( 
				DateValue.Year, DateValue.Month, DateValue.Day,
				TimeValue.Hour, TimeValue.Minute, TimeValue.Second,
				TimeValue.Millisecond
				);
		}

		/// <summary>
		/// Преобразует массив байт в строку
		/// </summary>
		/// <param name="MsgId">Преобразуемый массив</param>
		/// <returns>Результат</returns>
		public static string ByteArrayToString(byte[] MsgId)
		{
			// Null gives an empty string. Each byte becomes two uppercase hex digits, so { 0x0A,
			// 0xFF } yields "0AFF".
			if (MsgId == null)
				return string.Empty;

			int nLenght = MsgId.Length;

			string sResult = string.Empty;

			for (int i = 0; i < nLenght; i++)
			{
				sResult += MsgId[i].ToString("X2");
			}

			return sResult;
		}

		/// <summary>
		/// Генерируем уникальный идентификатор для сообщения
		/// </summary>
		/// <returns>Уникальный идентификатор</returns>
		public static string GenerateMessageID()
		{
			// Under the lock, each ID is strictly later than the one before: if the clock has not
			// passed lastMessageTime, one tick is added instead. The seven fraction digits match
			// the 100 ns tick, so a one-tick step always changes the text. IDs are unique only
			// within this process, and because of the two-digit year they sort by time only within
			// one century.
			lock (messageIDLock)
			{
				DateTime now = DateTime.UtcNow;
				lastMessageTime = now > lastMessageTime ? now : lastMessageTime.AddTicks(1);
				return lastMessageTime.ToString("yyMMddHHmmssfffffff");
			}
		}

		/// <summary>
		/// These are shared by every GenerateMessageID call. Because lastMessageTime starts at
		/// MinValue, the first call takes the current UTC time.
		/// </summary>
		private static readonly object messageIDLock = new object();
		private static DateTime lastMessageTime = DateTime.MinValue;

		/// <summary>
		/// Сравнивает строковые значения версий приложения
		/// </summary>
		/// <param name="First">Первый параметр для сравнения</param>
		/// <param name="Second">Второй параметр для сравнения</param>
		/// <returns>-1 - если Первая версия младше второй, 
		///					0 - если версии равны,
		///					1 - если Первая версия старше второй</returns>
		public static int CompareSoftwareVersion(string First, string Second)
		{
			// Compares versions as weighted numbers, not as text. "1.2.3" becomes 100020003 and
			// "1.10.0" becomes 100100000, so the result is -1. Missing parts count as zero, which
			// makes "1.2" equal "1.2.0".
			decimal x1 = VersionToDecimal(First);
			decimal x2 = VersionToDecimal(Second);

			return x1 > x2 ? 1 : (x1 == x2 ? 0 : -1);
		}
        
		/// <summary>
		/// Превращает строковый формат версии в младший формат версии - число.
		/// </summary>
		/// <param name="SoftwareVersion">Строковый формат версии</param>
		/// <returns>Младший формат версии</returns>
		public static int VersionToInteger(string SoftwareVersion)
		{
			int nResult = 0;

			char[] sep = new char[]{'.'};

			string[] s = SoftwareVersion.Split(sep);
			if (s.Length > 0)
			{
				nResult += (ConvertToInt32(s[0], 0) * 10000000);

				if (s.Length > 1)
				{
					nResult += (ConvertToInt32(s[1], 0) * 100000);

					if (s.Length > 2)
					{
						nResult += (ConvertToInt32(s[2], 0) * 100);

						if (s.Length > 3)
						{
							nResult += ConvertToInt32(s[3], 0);
						}
					}
				}
			}

			return nResult;
		}

		/// <summary>
		/// Превращает строковый формат версии в старший формат версии - Decimal.
		/// </summary>
		/// <param name="SoftwareVersion">Строковый формат версии</param>
		/// <returns>Старший формат версии</returns>
		public static decimal VersionToDecimal(string SoftwareVersion)
		{
			decimal nResult = 0m;

			char[] sep = new char[] { '.' };

			// Uses weights of 100,000,000, 10,000, 1 and 0.0001, so each part after the first must
			// stay under 10,000 for the ordering to hold. A null string throws from Split.
			string[] s = SoftwareVersion.Split(sep);
			if (s.Length > 0)
			{
				nResult += (ConvertToDecimal(s[0]) * 100000000);

				if (s.Length > 1)
				{
					nResult += (ConvertToDecimal(s[1]) * 10000);

					if (s.Length > 2)
					{
						nResult += ConvertToDecimal(s[2]);

						if (s.Length > 3)
						{
							nResult += (ConvertToDecimal(s[3]) * 0.0001m);
						}
					}
				}
			}

			return nResult;
		}

		/// <summary>
		/// Сравнивает строковые значения адресов ip.
		/// Можно использовать свойство с маской
		/// </summary>
		/// <param name="First">Первый параметр для сравнения</param>
		/// <param name="Second">Второй параметр для сравнения</param>
		/// <returns>
		/// -1 - если Первый IP меньше второго, 
		///  0 - если равны,
		///  1 - если Первый IP больше второго
		/// </returns>
		public static int CompareIPAdress(string First, string Second)
		{
			uint x1 = (uint)IPAddressToInteger(First);
			uint x2 = (uint)IPAddressToInteger(Second);

			return x1 > x2 ? 1 : (x1 == x2 ? 0 : -1);
		}

		/// <summary>
		/// Преобразует спец. строку с IP адресом в число
		/// </summary>
		/// <param name="IPAddressAsString">IP адрес в строке</param>
		/// <returns>IP адрес в число</returns>
		public static int IPAddressToInteger(string IPAddressAsString)
		{
			int nResult = 0;

			char[] sep = new char[] { '.' };

			string[] s = IPAddressAsString.Split(sep);
			if (s.Length > 0)
			{
				nResult = ConvertToInt32(s[0], 0);

				if (s.Length > 1)
				{
					nResult <<= 8;
					nResult |= ConvertToInt32(s[1], 0);

					if (s.Length > 2)
					{
						nResult <<= 8;
						nResult |= ConvertToInt32(s[2], 0);

						if (s.Length > 3)
						{
							nResult <<= 8;
							nResult |= ConvertToInt32(s[3], 0);
						}
					}
				}
			}

			return nResult;
		}

		/// <summary>
		/// Проверяет строку на пустое значение
		/// </summary>
		/// <param name="sValue">Проверяемая строка</param>
		/// <returns>True если строка пустая</returns>
		public static bool AskNull(string sValue)
		{
			// Only null or a zero-length string gives true; whitespace-only text counts as
			// non-empty.
			return !(sValue != null && sValue.Length >= 1);
		}

		/// <summary>
		/// Проверяем строку на пустое значение, если строка окажется пустой - вернет 
		/// сразу же значение по-умолчанию
		/// </summary>
		/// <param name="sValue">Проверяемая строка</param>
		/// <param name="sDef">Значение по умолчанию</param>
		/// <returns>Результат анализа</returns>
		public static string TestNull(string sValue, string sDef)
		{
			// Only null is replaced; an empty string is returned as is.
			return sValue == null ? sDef : sValue;
		}

		/// <summary>
		/// Проверяем значение строки на пустое значение, если строка пустая - возвращает
		/// пустую строку
		/// </summary>
		/// <param name="sValue">Строка на проверки</param>
		/// <returns>Результат преобразования</returns>
		public static string TestNull(string sValue)
		{
			return sValue == null ? string.Empty : sValue;
		}

		/// <summary>
		/// XmlDocument does the escaping, so WrapTag("a", "x&lt;y") returns
		/// "&lt;a&gt;x&amp;lt;y&lt;/a&gt;". A TagName that is not a valid XML name throws
		/// XmlException.
		/// </summary>
		public static string WrapTag(string TagName, string Value)
		{
			// Создаем объект XmlDocument
			XmlDocument xmlDoc = new XmlDocument();
			// Создаем элемент
			XmlNode docNode = xmlDoc.CreateElement(TagName);
			// Добавляем текст в элемент
			XmlNode docText = xmlDoc.CreateTextNode(Value);
			// Добавляем в элемент дочерний узел
			docNode.AppendChild(docText);
			// Добавляем вновь созданный элемент в существующий
			xmlDoc.AppendChild(docNode);
			return xmlDoc.OuterXml;
		}

		public static List<string> UnWrapTag(string theXML)
		{
			// Создаем объект XmlDocument
			XmlDocument xmlDoc = new XmlDocument();
			// A null resolver stops LoadXml from fetching external DTDs or entities named in the
			// input.
			xmlDoc.XmlResolver = null;
			// Открываем документ в поток
			xmlDoc.LoadXml(theXML);

			// Returns the root element name and its InnerText, which joins the text of all
			// descendants. This reverses WrapTag: "<a>x&lt;y</a>" gives "a" and "x<y".
			return new List<string>(new string[] { 
				xmlDoc.DocumentElement == null ? string.Empty : xmlDoc.DocumentElement.Name, 
				xmlDoc.DocumentElement == null ? string.Empty : xmlDoc.DocumentElement.InnerText == null ? string.Empty : xmlDoc.DocumentElement.InnerText });
		}

		#region Расстояние от точки до отрезка

		/// <summary>
        /// Расстояние от точки до отрезка
        /// </summary>
        /// <param name="xPoint">Точка</param>
        /// <param name="xSegment">Отрезок</param>
        /// <returns>Расстояние от точки до отрезка</returns>
        public static decimal DistancePointToSegment(NavigatorPoint xPoint, NavigatorSegment xSegment)
        {
            // Projects the point onto the segment. If c1 is at most zero, BeginPoint is nearest;
            // if c2 <= c1, EndPoint is nearest; otherwise b = c1 / c2 falls between 0 and 1 and
            // locates the foot of the perpendicular. A zero-length segment makes c1 zero, so the
            // first branch returns before c2 can be a divisor. With end-minus-begin vectors,
            // segment (0,0)-(4,0) and point (1,3) give c1 = 4, c2 = 16, b = 0.25 and foot (1,0).
            NavigatorVector v = xSegment.Vector;
            NavigatorVector w = new NavigatorVector(xSegment.BeginPoint, xPoint);
            decimal c1 = ScalarMultiply(w, v);
            if (decimal.Compare(c1, 0) <= 0)
            {
                return DistancePointToPoint(xPoint, xSegment.BeginPoint);
            }
            decimal c2 = ScalarMultiply(v, v);
            if (decimal.Compare(c2, c1) <= 0)
            {
                return DistancePointToPoint(xPoint, xSegment.EndPoint);
            }
            decimal b = decimal.Divide(c1, c2);
            NavigatorPoint xPs = xSegment.BeginPoint.Add(v.Multiply(b));
            decimal nDistance = DistancePointToPoint(xPoint, xPs);
            return nDistance;
        }

        /// <summary>
        /// Расстояние от точки до точки
        /// </summary>
        /// <param name="xFromPoint">От точки</param>
        /// <param name="xToPoint">До точки</param>
        /// <returns>Расстояние от точки до точки в метрах</returns>
        public static decimal DistancePointToPoint(NavigatorPoint xFromPoint, NavigatorPoint xToPoint)
        {
            NavigatorVector vSegment = new NavigatorVector(xFromPoint, xToPoint);
            return vSegment.Length;
        }

        /// <summary>
        /// Скалярное умножение
        /// </summary>
        /// <param name="v">Исходный вектор</param>
        /// <param name="w">Исходный вектор</param>
        /// <returns>Результат скалярного умножения</returns>
        public static decimal ScalarMultiply(NavigatorVector v, NavigatorVector w)
        {
            return decimal.Add(decimal.Multiply(v.X, w.X), decimal.Multiply(v.Y, w.Y));
        }

		#endregion

		/// <summary>
		/// Takes longitude before latitude for each point and converts degrees to radians in
		/// decimal. It then computes the central angle as atan2(sqrt(y² + x²), sin·sin +
		/// cos·cos·cos Δlong), a form that stays accurate for both very short and near-antipodal
		/// pairs, and multiplies it by 6372.795. Example: two equator points one degree of
		/// longitude apart give an angle of about 0.0174533 and a result of about 111.23.
		/// </summary>
		public static decimal SegmentLength(decimal dLongX, decimal dLatX, decimal dLongY, decimal dLatY)
		{
			double lat1 = Convert.ToDouble(ToRadian(dLatX));
			double lat2 = Convert.ToDouble(ToRadian(dLatY));
			double long1 = Convert.ToDouble(ToRadian(dLongX));
			double long2 = Convert.ToDouble(ToRadian(dLongY));
			double dlong = long2 - long1;
			double d1 = System.Math.Sin(lat1);
			double d2 = System.Math.Sin(lat2);
			double d3 = System.Math.Cos(lat1);
			double d4 = System.Math.Cos(lat2);
			double d5 = System.Math.Sin(dlong);
			double d6 = System.Math.Cos(dlong);
			double y = d4 * d5;
			double x = d3 * d2 - d1 * d4 * d6;
			double rad = System.Math.Atan2(System.Math.Sqrt(y * y + x * x), d1 * d2 + d3 * d4 * d6);
			return Decimal.Multiply(Convert.ToDecimal(rad), 6372.795m);		
		}

		/// <summary>
		/// Applies the same formula in double throughout, skipping the decimal conversions of
		/// SegmentLength, so its result can differ from SegmentLength's in the last digits.
		/// </summary>
		public static double SegmentLengthD(double dLongX, double dLatX, double dLongY, double dLatY)
        {
            double lat1 = ToRadianD(dLatX);
            double lat2 = ToRadianD(dLatY);
            double long1 = ToRadianD(dLongX);
            double long2 = ToRadianD(dLongY);
            double dlong = long2 - long1;
            double d1 = System.Math.Sin(lat1);
            double d2 = System.Math.Sin(lat2);
            double d3 = System.Math.Cos(lat1);
            double d4 = System.Math.Cos(lat2);
            double d5 = System.Math.Sin(dlong);
            double d6 = System.Math.Cos(dlong);
            double y = d4 * d5;
            double x = d3 * d2 - d1 * d4 * d6;
            double rad = System.Math.Atan2(System.Math.Sqrt(y * y + x * x), d1 * d2 + d3 * d4 * d6);
            return rad * 6372.795;
        }

		/// <summary>
		/// Преобразование угла в DU
		/// </summary>
		/// <param name="s">Строка</param>
		/// <param name="defValue">Значение по умочанию</param>
		/// <returns>Угол в DU</returns>
		public static int ParseAgreeValue(string s, int defValue)
		{
			// Converts decimal degrees to DU at 36,000 per degree (10000 * 36 / 10). For example,
			// "55.5" gives 55 * 36000 + 0.5 * 36000 = 1,998,000, with the sign reapplied
			// afterwards. Decimal.ToInt32 truncates any remaining fraction. defValue is passed to
			// ConvertToDecimal as degrees, so unparsable text yields defValue * 36000, not
			// defValue.
			decimal decValue = ConvertToDecimal(s, defValue);
			int nSignValue = (decValue < 0) ? (-1) : (1);
			decimal decModValue = (nSignValue == -1) ? (-decValue) : (decValue);
			decimal decTruncValue = Decimal.Truncate(decModValue);
			decimal decDoubleValue = (decModValue - decTruncValue) * 10000 * 36 / 10;
			return nSignValue * (Decimal.ToInt32(decTruncValue) * 36000 + Decimal.ToInt32(decDoubleValue));
		}

		/// <summary>
		/// Преобразует значение долготы и широты из DU в строку.
		/// </summary>
		/// <param name="Value">Значение</param>
		/// <returns>Результат</returns>
		public static string FormatAgree(int Value)
		{
			// Splits DU into degrees, minutes and seconds at 600 DU per minute and 10 DU per
			// second. For example, 1,998,000 is 3330 minutes, which prints as "55~30'00''".
			// Leftover DU under 10 are dropped, and a negative value with magnitude below 10
			// prints without the minus sign.
			bool bFlag = Value < 0;
			if (bFlag)
			{
				Value = -Value;
				if (Value < 10)
				{
					bFlag = false;
				}
			}
			int N, Ost;
			N = Value;
			Ost = N % 600;
			N = (N - Ost) / 600;
			int Min;
			Min = N % 60;
			int Gr;
			Gr = (N - Min) / 60;
			Ost = Ost / 10;
			string Result = (bFlag ? "-" : string.Empty) + Gr.ToString() + "~" + Min.ToString("0#") + "'" + Ost.ToString("0#") + "''";
			return Result;
		}

		public static decimal FromDUToGratuate(int theDU)
		{
			// Casting to decimal before dividing avoids integer division, so 18,000 gives 0.5
			// rather than 0.
			return (decimal)theDU / 36000;
		}

		public static decimal FromDUToGratuate(decimal theDU)
		{
			return theDU / 36000;
		}

		public static decimal ToRadian(decimal dGrad)
		{
            // Convert.ToDecimal(Math.PI) keeps 15 significant digits, which limits the precision
            // of every radian value.
            return (Convert.ToDecimal(Math.PI) * dGrad) / 180;
		}

		public static double ToRadianD(double dGrad)
		{
			return (Math.PI * dGrad) / 180;
		}
	}
}
