using System;

namespace Navigator.Brivetia.Library.Calculator
{
    /// <summary>
    /// Точка в географических координатах (градусы)
    /// </summary>
    public class AngularPoint
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="longitude">Долгота</param>
        /// <param name="latitude">Широта</param>
        public AngularPoint(decimal longitude, decimal latitude)
        {
            Longitude = longitude;
            Latitude = latitude;
        }

        /// <summary>
        /// Долгота
        /// </summary>
        public decimal Longitude;

        /// <summary>
        /// Широта
        /// </summary>
        public decimal Latitude;
    }

    /// <summary>
    /// Точка в плоских прямоугольных координатах Гаусса-Крюгера (метры)
    /// </summary>
    public class PlainPoint
    {
        /// <summary>
        /// Абсцисса (на север)
        /// </summary>
        public decimal X;

        /// <summary>
        /// Ордината (на восток, с номером зоны впереди)
        /// </summary>
        public decimal Y;
    }

    /// <summary>
    /// Пересчёт координат
    /// </summary>
    public class CoordinateProcessor
    {
        /// <summary>
        /// Плоские координаты Гаусса-Крюгера по ГОСТ Р 51794-2001
        /// (эллипсоид Красовского, шестиградусные зоны)
        /// </summary>
        /// <param name="xPoint">Точка в географических координатах</param>
        /// <returns>Точка в плоских координатах</returns>
        public PlainPoint AngularToPlainGOST(AngularPoint xPoint)
        {
            double L = (double)xPoint.Longitude;
            double B = (double)xPoint.Latitude * Math.PI / 180;
            int n = (int)Math.Floor((6 + L) / 6);
            double l = (L - (3 + 6 * (n - 1))) / 57.29577951;
            double l2 = l * l;
            double s2 = Math.Pow(Math.Sin(B), 2);
            double s4 = s2 * s2;
            double s6 = s4 * s2;

            double x = 6367558.4968 * B - Math.Sin(2 * B) * (16002.8900 + 66.9607 * s2 + 0.3515 * s4
                - l2 * (1594561.25 + 5336.535 * s2 + 26.790 * s4 + 0.149 * s6
                + l2 * (672483.4 - 811219.9 * s2 + 5420.0 * s4 - 10.6 * s6
                + l2 * (278194 - 830174 * s2 + 572434 * s4 - 16010 * s6
                + l2 * (109500 - 574700 * s2 + 863700 * s4 - 398600 * s6)))));

            double y = (5 + 10 * n) * 100000.0 + l * Math.Cos(B) * (6378245 + 21346.1415 * s2 + 107.1590 * s4 + 0.5977 * s6
                + l2 * (1070204.16 - 2136826.66 * s2 + 17.98 * s4 - 11.99 * s6
                + l2 * (270806 - 1523417 * s2 + 1327645 * s4 - 21701 * s6
                + l2 * (79690 - 866190 * s2 + 1730360 * s4 - 945460 * s6))));

            PlainPoint xResult = new PlainPoint();
            xResult.X = (decimal)x;
            xResult.Y = (decimal)y;
            return xResult;
        }
    }
}
