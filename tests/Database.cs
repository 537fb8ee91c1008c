/*
 * Helpers that seed the two local PostgreSQL databases for the integration tests. Every helper
 * goes through Scalar, which opens a new connection for each call and binds its values by position
 * as @p0, @p1 and so on. AddCar writes rows into the globe database in the order their references
 * need: state, status, element, car, then properties. AddPosition writes one GPS row into the
 * universal database, which the history tests read back by source id and period.
 */
using System;
using Npgsql;

namespace Navigator.Brivetia.Services.MoveFunctions.Tests
{
    /// <summary>
    /// The local databases that db/setup.sh creates, and the rows the tests put into them.
    /// </summary>
    internal static class Database
    {
        /// <summary>
        /// Both strings use the same local server and user, and only the database name differs; the
        /// tests connect with exactly these two.
        /// </summary>
        public const string Globe = "Host=localhost;Database=globe;Username=navigator;Password=navigator";
        public const string Universal = "Host=localhost;Database=universal;Username=navigator;Password=navigator";

        /// <summary>
        /// Runs any statement and returns the first column of the first row, or null when there is
        /// none, so it also serves for plain DELETE and INSERT statements.
        /// </summary>
        public static object Scalar(string connectionString, string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        // A null argument is sent as DBNull, which is how AddCar stores a car
                        // without a source number.
                        command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
                    }
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// A car with its element (state 1, the given status) and properties, given as code, value pairs;
        /// returns the element id.
        /// </summary>
        public static int AddCar(string garageNumber, int? sourceNumber, int statusId, params string[] properties)
        {
            // Removing any earlier car with this garage number first lets a test run again with
            // the same number.
            Scalar(Globe, "DELETE FROM dbo.Cars WHERE Car_GarageNumber = @p0", garageNumber);
            // ON CONFLICT DO NOTHING lets every car, and every rerun, share the single state row
            // with id 1 and one row per status id.
            Scalar(Globe, "INSERT INTO dbo.ElementStates VALUES (1, 'Работает', 'STATE.WORK', NULL, NULL) ON CONFLICT DO NOTHING");
            Scalar(Globe, "INSERT INTO dbo.ElementStatuses VALUES (@p0, 'Статус ' || @p0, 'STATUS.' || @p0, NULL) ON CONFLICT DO NOTHING", statusId);
            // RETURNING gives back the generated element id, which the car row and each property
            // value then point at.
            int elementId = (int)Scalar(Globe, "INSERT INTO dbo.Elements (Element_Name, Element_Code, Element_Info, ElementState_ID, ElementStatus_ID) " +
                "VALUES ('Машина ' || @p0, 'CAR.' || @p0, 'Info ' || @p0, 1, @p1) RETURNING Element_ID", garageNumber, statusId);
            Scalar(Globe, "INSERT INTO dbo.Cars (Car_SourceNumber, Car_GarageNumber, Car_Marka, Car_RegCode, Element_ID) VALUES (@p0, @p1, 'ГАЗ', 'A123BC', @p2)",
                sourceNumber, garageNumber, elementId);
            // Properties arrive as flat code, value pairs, so the loop steps by two and the array
            // must hold an even count.
            for (int i = 0; i < properties.Length; i += 2)
            {
                // A property code is created only when absent; its value row then finds the code's
                // id by looking it up.
                Scalar(Globe, "INSERT INTO dbo.AppProperties (AppProperty_Code) SELECT @p0 WHERE NOT EXISTS (SELECT 1 FROM dbo.AppProperties WHERE AppProperty_Code = @p0)", properties[i]);
                Scalar(Globe, "INSERT INTO dbo.ValueElementProperties (ValueElementProperty_Value, AppProperty_ID, Element_ID) " +
                    "SELECT @p0, AppProperty_ID, @p1 FROM dbo.AppProperties WHERE AppProperty_Code = @p2", properties[i + 1], elementId, properties[i]);
            }
            return elementId;
        }

        public static void AddPosition(int sourceId, DateTime time, decimal latitude, decimal longitude, int speed, int gpsStatus)
        {
            Scalar(Universal, "INSERT INTO dbo.Positions (Position_GUID, Position_EventTime, Position_DateTime, Position_GPSStatus, Position_Latitude, " +
                "Position_Longitude, Position_Speed, Position_Direction, Position_Signal, Position_SourceID, Position_ADUT, Position_ObjectStatus) " +
                "VALUES (gen_random_uuid()::text, @p0, @p0, @p1, @p2, @p3, @p4, 0, 0, @p5, 0, 0)", time, gpsStatus, latitude, longitude, speed, sourceId);
        }
    }
}
