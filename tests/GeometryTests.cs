/*
 * Unit tests of the plane geometry helpers and of globe distance. The Gauss cases compare a
 * position's plane point with fixed coordinates to the centimetre; the easting begins with the
 * zone number, 7 for 37.6° east and 6 for 30.3°. The other tests cover point in polygon,
 * point-to-segment distance, vector arithmetic and great-circle length on a sphere of radius
 * 6372.795 km.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Navigator.Brivetia.Services.MoveFunctions.Tests
{
    public class GeometryTests
    {
        private static NavigatorPoint P(decimal x, decimal y)
        {
            return new NavigatorPoint(x, y);
        }

        [Theory]
        [InlineData(37.6173, 55.7558, 6182348.17, 7413187.97)]
        [InlineData(30.3158, 59.9391, 6650446.43, 6349971.29)]
        public void GaussPointIsTheGostPlaneOfThePosition(decimal longitude, decimal latitude, double x, double y)
        {
            MoveAreaItemType position = new MoveAreaItemType();
            position.Position_Longitude = longitude;
            position.Position_Latitude = latitude;

            NavigatorPoint point = position.GetGaussPoint();

            Assert.Equal(x, (double)point.X, 2);
            Assert.Equal(y, (double)point.Y, 2);
        }

        [Fact]
        public void PointInPolygon()
        {
            NavigatorPolygon square = new NavigatorPolygon(new List<NavigatorPoint> { P(0, 0), P(10, 0), P(10, 10), P(0, 10) });

            Assert.True(square.IsPointInner(P(5, 5)));
            Assert.False(square.IsPointInner(P(15, 5)));
            Assert.False(square.IsPointInner(P(5, -1)));
        }

        /// <summary>
        /// When the perpendicular from the point misses the segment, the distance is to the nearer
        /// end. (-3,4) is 5 from (0,0), and (13,4) is 5 from (10,0).
        /// </summary>
        [Fact]
        public void DistanceFromPointToSegmentTakesTheNearestPart()
        {
            NavigatorSegment segment = new NavigatorSegment(0, 0, 10, 0);

            Assert.Equal(3m, NavigatorUtilities.DistancePointToSegment(P(5, 3), segment));
            Assert.Equal(5m, NavigatorUtilities.DistancePointToSegment(P(-3, 4), segment));
            Assert.Equal(5m, NavigatorUtilities.DistancePointToSegment(P(13, 4), segment));
        }

        [Fact]
        public void VectorArithmetic()
        {
            NavigatorVector vector = new NavigatorVector(1, 2);

            // Both lengths come from 3-4-5 triangles, and the scalar product is 1·3 + 2·4 = 11.
            Assert.Equal(5m, NavigatorUtilities.DistancePointToPoint(P(0, 0), P(3, 4)));
            Assert.Equal(5m, new NavigatorSegment(P(1, 1), P(4, 5)).Length);
            Assert.Equal(11m, NavigatorUtilities.ScalarMultiply(vector, new NavigatorVector(3, 4)));
            NavigatorVector tripled = vector.Multiply(3);
            Assert.Equal(new[] { 3m, 6m }, new[] { tripled.X, tripled.Y });
            NavigatorPoint moved = P(1, 1).Add(vector);
            Assert.Equal(new[] { 2m, 3m }, new[] { moved.X, moved.Y });
        }

        [Fact]
        public void DistanceOnTheGlobeInKilometres()
        {
            // One degree of arc on a sphere of 6372.795 km, about 111.2 km. Both the decimal and
            // the double version are expected to give it, and identical points give exactly 0.
            double degree = Math.PI / 180 * 6372.795;

            Assert.Equal(degree, (double)NavigatorUtilities.SegmentLength(37m, 55m, 37m, 56m), 6);
            Assert.Equal(degree, NavigatorUtilities.SegmentLengthD(10, 0, 11, 0), 6);
            Assert.Equal(0m, NavigatorUtilities.SegmentLength(37m, 55m, 37m, 55m));
        }
    }
}
