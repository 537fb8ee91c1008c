/*
 * A two-dimensional decimal vector built from components, from the difference of two points (end
 * minus begin), or as a copy of another vector. It provides its length and scaling by a number.
 */
using System;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class NavigatorVector
    {
        public decimal X;
        public decimal Y;
        
        public NavigatorVector()
        {
            X = 0;
            Y = 0;
        }

        public NavigatorVector(Decimal vx, Decimal vy)
        {
            X = vx;
            Y = vy;
        }

        public NavigatorVector(NavigatorPoint xBegin, NavigatorPoint xEnd)
        {
            X = xEnd.X - xBegin.X;
            Y = xEnd.Y - xBegin.Y;
        }

        public NavigatorVector(NavigatorVector xOriginal)
        {
            X = xOriginal.X;
            Y = xOriginal.Y;
        }

        public Decimal Length
        {
            get
            {
                // The square root goes through double, so the decimal result carries double
                // precision; (3,4) gives 5.
                return ((decimal)Math.Sqrt((Double)(((X * X) + (Y * Y)))));
            }
        }
        /// <summary>
        /// Метод для умножения вектора на число
        /// </summary>
        public NavigatorVector Multiply(Decimal coef)
        {
            // Returns a new vector and leaves this one unchanged: (3,4) times 2 is (6,8).
            return new NavigatorVector(X * coef, Y * coef);
        }
    }
}
