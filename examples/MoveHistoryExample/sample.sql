-- Sample for the move-history example: car 101 (source 501) with PROPCAR.MAXSPEED and PROPCAR.JUMPSPEED,
-- and its track of 2026-03-02: driving, a stop of four minutes, one jump, driving again.
-- Load with: PGPASSWORD=navigator psql -h localhost -U navigator -d globe -f examples/MoveHistoryExample/sample.sql
\set ON_ERROR_STOP on
\connect globe
INSERT INTO dbo.ElementStates VALUES (1, 'Working', 'STATE.WORK', NULL, NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.ElementStatuses VALUES (1, 'Active', 'STATUS.ACTIVE', NULL) ON CONFLICT DO NOTHING;
INSERT INTO dbo.AppProperties (AppProperty_Name, AppProperty_Code) VALUES ('Speed limit', 'PROPCAR.MAXSPEED'), ('Jump speed', 'PROPCAR.JUMPSPEED');
WITH element AS (
    INSERT INTO dbo.Elements (Element_Name, Element_Code, Element_Info, ElementState_ID, ElementStatus_ID)
    VALUES ('Bus 101', 'CAR.101', 'Sample car', 1, 1) RETURNING Element_ID
), car AS (
    INSERT INTO dbo.Cars (Car_SourceNumber, Car_GarageNumber, Car_Marka, Car_RegCode, Element_ID)
    SELECT 501, '101', 'PAZ', 'A101AA', Element_ID FROM element
)
INSERT INTO dbo.ValueElementProperties (ValueElementProperty_Value, AppProperty_ID, Element_ID)
SELECT v.value, a.AppProperty_ID, element.Element_ID
FROM element, (VALUES ('PROPCAR.MAXSPEED', '60'), ('PROPCAR.JUMPSPEED', '150')) AS v(code, value)
JOIN dbo.AppProperties a ON a.AppProperty_Code = v.code;

\connect universal
INSERT INTO dbo.Positions (Position_GUID, Position_EventTime, Position_DateTime, Position_GPSStatus, Position_Latitude,
    Position_Longitude, Position_Speed, Position_Direction, Position_Signal, Position_SourceID, Position_ADUT, Position_ObjectStatus)
SELECT gen_random_uuid()::text, t, t, 3, lat, 37.6173, speed, 0, 0, 501, 0, 0
FROM (VALUES
    (timestamp '2026-03-02 08:00', 55.7500, 25), ('2026-03-02 08:01', 55.7575, 27), ('2026-03-02 08:02', 55.7655, 35),
    ('2026-03-02 08:03', 55.7730, 30), ('2026-03-02 08:04', 55.7730, 0), ('2026-03-02 08:06', 55.7730, 0),
    ('2026-03-02 08:08', 55.7730, 0), ('2026-03-02 08:09', 55.9000, 30), ('2026-03-02 08:10', 55.7805, 28),
    ('2026-03-02 08:11', 55.7880, 33), ('2026-03-02 08:12', 55.7955, 27)
) AS track(t, lat, speed);
