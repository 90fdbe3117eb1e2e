/*
 * xUnit tests that check circle-circle, circle-segment and segment-segment collision results on
 * small worked inputs, and that polygon transforms always start again from the untransformed
 * points.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Epsilon.Tests
{
    public class CollisionTests
    {
        [Fact]
        public void CirclesIntersectOnlyCloserThanTheirRadii()
        {
            // Centres 15 apart against a radius sum of 20 overlap; at 25 apart they do not.
            Assert.True(Collision.CircleCircleIntersect(new Vector2(0, 0), 10, new Vector2(15, 0), 10));
            Assert.False(Collision.CircleCircleIntersect(new Vector2(0, 0), 10, new Vector2(25, 0), 10));
        }

        [Fact]
        public void ACircleOverASegmentIsPushedOutAlongTheNormal()
        {
            Vector2 a = new Vector2(0, 0), b = new Vector2(100, 0);
            Collision.CircleLineCollisionResult result = new Collision.CircleLineCollisionResult();

            // The circle sits 15 above the segment's middle, so Distance is the overlap 20 − 15 =
            // 5 and Normal points from the segment toward the circle.
            Assert.True(Collision.CircleLineCollide(new Vector2(50, -15), 20, a, b, ref result));
            Assert.Equal(0, result.Normal.X, 3);
            Assert.Equal(-1, result.Normal.Y, 3);
            Assert.Equal(5, result.Distance, 3);

            // Past an end the push is away from that end.
            Assert.True(Collision.CircleLineCollide(new Vector2(106, 8), 20, a, b, ref result));
            // The offset from end b is (6, 8) with length 10, giving normal (0.6, 0.8) and overlap
            // 20 − 10 = 10.
            Assert.Equal(0.6f, result.Normal.X, 3);
            Assert.Equal(0.8f, result.Normal.Y, 3);
            Assert.Equal(10, result.Distance, 3);

            Assert.False(Collision.CircleLineCollide(new Vector2(50, 25), 20, a, b, ref result));
            // This circle is 25 past end b, beyond its radius of 20.
            Assert.False(Collision.CircleLineCollide(new Vector2(125, 0), 20, a, b, ref result));
        }

        [Fact]
        public void SegmentsCrossOnlyWithinBothOfThem()
        {
            Vector2 point;
            // The two diagonals of the 10 by 10 square cross at its centre.
            Assert.True(Collision.LineLineIntersect(new Vector2(0, 0), new Vector2(10, 10), new Vector2(0, 10), new Vector2(10, 0), out point));
            Assert.Equal(new Vector2(5, 5), point);

            // The first segment stops at (4, 4), short of the crossing at (5, 5).
            Assert.False(Collision.LineLineIntersect(new Vector2(0, 0), new Vector2(4, 4), new Vector2(0, 10), new Vector2(10, 0), out point));
            Assert.False(Collision.LineLineIntersect(new Vector2(0, 0), new Vector2(10, 0), new Vector2(0, 5), new Vector2(10, 5), out point));
        }
    }

    public class VectorPolygonTests
    {
        [Fact]
        public void TransformStartsAgainFromPoints()
        {
            VectorPolygon square = VectorPolygon.CreateRect(10);
            Assert.Equal(square.Points, square.TransformedPoints);

            square.Transform(Matrix.CreateTranslation(100, 0, 0));
            square.Transform(Matrix.CreateTranslation(0, 50, 0));

            // Only the second translation shows: (−10, −10) + (0, 50), so the earlier call was
            // discarded.
            Assert.Equal(new Vector2(-10, 40), square.TransformedPoints[0]);
            Assert.Equal(new Vector2(-10, -10), square.Points[0]);
        }
    }
}
