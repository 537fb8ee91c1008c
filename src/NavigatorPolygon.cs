/*
 * Holds a polygon as an ordered list of vertices and tests whether a point lies inside it. The
 * list and copy constructors build new NavigatorPoint objects through its copy constructor, so the
 * polygon does not hold the point objects of its source. IsPointInner applies the even-odd ray
 * casting rule to the ring of vertices.
 */
using System.Collections.Generic;

namespace Navigator.Brivetia.Services.MoveFunctions
{
    public class NavigatorPolygon
    {
        public List<NavigatorPoint> thePoints;

        public NavigatorPolygon()
        {
            thePoints = new List<NavigatorPoint>();
        }
        
        public NavigatorPolygon(List<NavigatorPoint> xPointList)
        {
            thePoints = new List<NavigatorPoint>();
            foreach (NavigatorPoint p in xPointList)
            {
                thePoints.Add(new NavigatorPoint(p));
            };
        }

        public NavigatorPolygon(NavigatorPolygon xOriginal)
        {
            thePoints = new List<NavigatorPoint>();
            foreach (NavigatorPoint p in xOriginal.thePoints)
            {
                thePoints.Add(new NavigatorPoint(p));
            };
        }

        public bool IsPointInner(NavigatorPoint navigatorPoint)
        {
            // Copies the coordinates and repeats the first vertex at the end, so edge i always
            // runs from vertex i to vertex i+1, including the closing edge. An empty polygon makes
            // thePoints[0] throw.
            List<decimal> x = new List<decimal>();
            List<decimal> y = new List<decimal>();

            foreach (NavigatorPoint p in thePoints)
            {
                x.Add(p.X);
                y.Add(p.Y);
            };

            x.Add(thePoints[0].X);
            y.Add(thePoints[0].Y);

            int i = 0;
            bool inside = false;

            do
            {
                bool a1 = navigatorPoint.Y > y[i];
                bool a2 = navigatorPoint.Y <= y[i + 1];

                // True when the edge straddles the point's horizontal line, half-open as y[i] < Y
                // <= y[i+1] or the reverse. The edge's two Y values then differ, so the division
                // below never divides by zero.
                if (!(a1 && !a2) && !(a2 && !a1))
                {
                    // True when the point lies left of where the edge crosses its line, meaning a
                    // ray towards positive X crosses the edge and flips the parity. For the square
                    // (0,0),(2,0),(2,2),(0,2) and point (1,1), only the edge at x = 2 crosses, so
                    // the result is true.
                    bool a3 = navigatorPoint.X - x[i] < (navigatorPoint.Y - y[i]) * (x[i + 1] - x[i]) / (y[i + 1] - y[i]);
                    if (a3)
                    {
                        inside = !inside;
                    }
                }
                i++;
            } while (i <= thePoints.Count - 1);
            return inside;
        }
    }
}
