using System;
using Microsoft.Xna.Framework;

namespace Epsilon
{
    /// <summary>
    /// Overlap tests between circles and line segments, shared by the ship, enemies, shots,
    /// lasers, triggers and the editor.
    /// </summary>
    static class Collision
    {
        /// <summary>
        /// Filled by CircleLineCollide: the circle is pushed out of the segment by Normal * Distance.
        /// </summary>
        public struct CircleLineCollisionResult
        {
            #region Fields

            public float Distance;
            public Vector2 Normal;

            #endregion
        }

        public static bool CircleCircleIntersect(Vector2 center1, float radius1, Vector2 center2, float radius2)
        {
            float radius = radius1 + radius2;
            return (center1 - center2).LengthSquared() < radius * radius;
        }

        /// <summary>
        /// True when the circle overlaps segment a-b. Normal points from the nearest point of the
        /// segment to the centre, and Distance is how deep the circle reaches past it.
        /// </summary>
        public static bool CircleLineCollide(Vector2 center, float radius, Vector2 a, Vector2 b, ref CircleLineCollisionResult result)
        {
            Vector2 ab = b - a;
            float t = 0;
            if (ab.LengthSquared() > 0)
                t = Math.Clamp(Vector2.Dot(center - a, ab) / ab.LengthSquared(), 0f, 1f);
            Vector2 away = center - (a + ab * t);
            float distance = away.Length();
            if (distance >= radius) return false;

            // A centre lying on the segment itself is pushed out sideways.
            if (distance == 0) away = new Vector2(-ab.Y, ab.X);
            away.Normalize();
            result.Normal = away;
            result.Distance = radius - distance;
            return true;
        }

        /// <summary>
        /// True when segment a-b crosses segment c-d; point is where. Parallel segments never cross.
        /// </summary>
        public static bool LineLineIntersect(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out Vector2 point)
        {
            point = Vector2.Zero;
            Vector2 r = b - a;
            Vector2 s = d - c;
            float denominator = r.X * s.Y - r.Y * s.X;
            if (denominator == 0) return false;

            float t = ((c.X - a.X) * s.Y - (c.Y - a.Y) * s.X) / denominator;
            float u = ((c.X - a.X) * r.Y - (c.Y - a.Y) * r.X) / denominator;
            if (t < 0 || t > 1 || u < 0 || u > 1) return false;

            point = a + r * t;
            return true;
        }
    }
}
