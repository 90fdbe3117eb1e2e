using System;
using Microsoft.Xna.Framework;

namespace Epsilon
{
    /// <summary>
    /// An outline kept twice: Points in the shape's own space and TransformedPoints, the ones the
    /// line batch draws. Transform always starts again from Points.
    /// </summary>
    class VectorPolygon
    {
        public Vector2[] Points;
        public Vector2[] TransformedPoints;

        public VectorPolygon(Vector2[] points)
        {
            Points = points;
            // Shapes made around a position are drawn as made, without a transform.
            TransformedPoints = (Vector2[])points.Clone();
        }

        public void Transform(Matrix matrix)
        {
            for (int i = 0; i < Points.Length; i++)
                TransformedPoints[i] = Vector2.Transform(Points[i], matrix);
        }

        public static VectorPolygon CreateCircle(Vector2 center, float radius, int points)
        {
            Vector2[] p = new Vector2[points];
            for (int i = 0; i < points; i++)
            {
                float angle = MathHelper.ToRadians(i * 360f / points);
                p[i] = center + new Vector2(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle));
            }
            return new VectorPolygon(p);
        }

        // A square reaching size from its centre on each side.
        public static VectorPolygon CreateRect(float size)
        {
            return new VectorPolygon(new Vector2[] { new Vector2(-size, -size), new Vector2(size, -size),
                new Vector2(size, size), new Vector2(-size, size) });
        }

        // A triangle with its tip on -Y, size from its centre.
        public static VectorPolygon CreateTri(float size)
        {
            float half = size * (float)Math.Cos(MathHelper.ToRadians(30));
            return new VectorPolygon(new Vector2[] { new Vector2(0, -size), new Vector2(half, size / 2),
                new Vector2(-half, size / 2) });
        }

        // A four-pointed star.
        public static VectorPolygon CreateMine()
        {
            return new VectorPolygon(new Vector2[] { new Vector2(0, -10), new Vector2(3, -3), new Vector2(10, 0),
                new Vector2(3, 3), new Vector2(0, 10), new Vector2(-3, 3), new Vector2(-10, 0), new Vector2(-3, -3) });
        }

        // A thin bar along Y, width to each side and length to each end.
        public static VectorPolygon CreateLazer(float width, float length)
        {
            return new VectorPolygon(new Vector2[] { new Vector2(-width, -length), new Vector2(width, -length),
                new Vector2(width, length), new Vector2(-width, length) });
        }

        // A rough rock: ten corners alternating between the full size and three quarters of it.
        public static VectorPolygon CreateAsteroid(float size)
        {
            Vector2[] p = new Vector2[10];
            for (int i = 0; i < p.Length; i++)
            {
                float radius = i % 2 == 0 ? size : size * 0.75f;
                float angle = MathHelper.ToRadians(i * 36f);
                p[i] = new Vector2(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle));
            }
            return new VectorPolygon(p);
        }

        // The hull: an arrow with its nose on -Y, scaled by x_scale and y_scale.
        public static VectorPolygon CreateShipPart1(float x_scale, float y_scale)
        {
            return new VectorPolygon(new Vector2[] { new Vector2(0, -10 * y_scale), new Vector2(6 * x_scale, 6 * y_scale),
                new Vector2(0, 3 * y_scale), new Vector2(-6 * x_scale, 6 * y_scale) });
        }

        // The engine: a small triangle behind the hull's notch.
        public static VectorPolygon CreateShipPart4(float x_scale, float y_scale)
        {
            return new VectorPolygon(new Vector2[] { new Vector2(0, 4 * y_scale), new Vector2(3 * x_scale, 9 * y_scale),
                new Vector2(-3 * x_scale, 9 * y_scale) });
        }
    }
}
