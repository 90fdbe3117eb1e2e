/*
 * Models a short-lived spark that moves along a fixed angle in degrees, slows each update and
 * counts its lifetime down. All instances share one static Random.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class particle
    {
        public float angle;
        public int lifetime;
        public float speed;
        public Color color;
        public Vector2 position;
        private static Random random = new Random();

        public particle(Vector2 position, Color color, float angle, int lifetime)
        {
            this.position = position;
            this.color = color;
            // Integer truncation adds between 0 and 9 updates of life.
            this.lifetime = lifetime + (int)(10.0 * random.NextDouble());

            // The starting speed is between 1 and 3.5.
            this.speed = 1f + 2.5f * (float)random.NextDouble();
            this.angle = angle;
        }

        public virtual void Update(GameTime gameTime)
        {
            // Y is subtracted, so positive angles move upward on a screen whose Y axis points
            // down. Each step moves 4 * speed units.
            this.position.X += 4f * this.speed * (float)Math.Cos(MathHelper.ToRadians(this.angle));
            this.position.Y -= 4f * this.speed * (float)Math.Sin(MathHelper.ToRadians(this.angle));
            // Speed shrinks by 22% per update: 2 becomes 1.56, then about 1.22. Lifetime only
            // counts down here and is never checked in this class.
            this.speed *= 0.78f;
            this.lifetime--;
        }

        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
            VectorPolygon vectorPolygon = VectorPolygon.CreateLazer(2f, 1f);
            // The rotation uses −angle, matching the subtracted Y movement so the shape lines up
            // with its direction of travel.
            Matrix rotation = Matrix.CreateRotationZ(MathHelper.ToRadians(-90f - this.angle));
            Matrix rotationMatrix = rotation * Matrix.CreateTranslation(this.position.X, this.position.Y, 0f);
            vectorPolygon.Transform(rotationMatrix);
            lineBatch.DrawPolygon(vectorPolygon, this.color);
        }
    }
}
