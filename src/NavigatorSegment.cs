/*
 * Stores a line segment as two endpoints. Each constructor creates new NavigatorPoint objects
 * rather than keeping the points or segment passed in. Vector builds a new end-minus-begin vector
 * on every access, and Length takes that vector's length, so both reflect later edits to the
 * endpoints.
 */
using System;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class NavigatorSegment
    {
        public NavigatorPoint BeginPoint;
        public NavigatorPoint EndPoint;

        public NavigatorSegment()
        {
            BeginPoint = new NavigatorPoint();
            EndPoint = new NavigatorPoint();
        }

        public NavigatorSegment(NavigatorPoint xBegin, NavigatorPoint xEnd)
        {
            BeginPoint = new NavigatorPoint(xBegin);
            EndPoint = new NavigatorPoint(xEnd);
        }

        public NavigatorSegment(Decimal a_x, Decimal a_y, Decimal b_x, Decimal b_y)
        {
            BeginPoint = new NavigatorPoint(a_x, a_y);
            EndPoint = new NavigatorPoint(b_x, b_y);
        }

        public NavigatorSegment(NavigatorSegment xOriginal)
        {
            BeginPoint = new NavigatorPoint(xOriginal.BeginPoint);
            EndPoint = new NavigatorPoint(xOriginal.EndPoint);
        }

        public NavigatorVector Vector
        {
            get
            {
                return new NavigatorVector(BeginPoint, EndPoint);
            }
        }

        public decimal Length
        {
            get { return Vector.Length; }
        }
    }
}
