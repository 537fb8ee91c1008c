namespace Navigator.Brivetia.Services.MoveFunctions
{
    /// <summary>
    /// ---------------------------------------------------------------------------------------
    /// ---------------------------------------------------------------------------------------
    /// Класс для описания точки в евклидовом пространстве
    /// </summary>
    public class NavigatorPoint
    {
        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        public NavigatorPoint()
        {
            X = 0m;
            Y = 0m;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dx">X-я координата</param>
        /// <param name="dy">Y-я координата</param>
        public NavigatorPoint(decimal dx, decimal dy)
        {
            X = dx;
            Y = dy;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="xOriginal">Исходный объект</param>
        public NavigatorPoint(NavigatorPoint xOriginal)
        {
            // xOriginal must not be null. The copy is independent because X and Y are decimal
            // values.
            X = xOriginal.X;
            Y = xOriginal.Y;
        }
        #endregion

        #region ВНУТРЕННИЕ ПЕРЕМЕННЫЕ КЛАССА

        /// <summary>
        /// X-я координата точки
        /// </summary>
        public decimal X;

        /// <summary>
        /// Y-я координата точки
        /// </summary>
        public decimal Y;

		#endregion

        #region ПУБЛИЧНЫЕ МЕТОДЫ

        /// <summary>
        /// Суммирует координаты с с координатами указанного вектора
        /// </summary>
        /// <param name="xVector">Вектор-слогаемое</param>
        public NavigatorPoint Add(NavigatorVector xVector)
        {
            // This returns a new point and leaves this one unchanged, e.g. (1.5, 2) plus (0.5, -1)
            // gives (2.0, 1). decimal.Add throws OverflowException if a sum exceeds the decimal
            // range.
            NavigatorPoint xPoint = new NavigatorPoint(decimal.Add(X, xVector.X), decimal.Add(Y, xVector.Y));
            return xPoint;
        }
        #endregion

		
    }
}
