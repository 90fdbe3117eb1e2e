using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    /// <summary>
    /// Background stars in three layers. Each update moves them by the step from the current
    /// position to the target, nearer layers further, and wraps them inside the area.
    /// </summary>
    class Starfield
    {
        Vector2[] stars;
        float[] depth;
        Rectangle area;
        Vector2 current_position;
        Vector2 target_position;

        public Starfield(int count, Rectangle area)
        {
            this.area = area;
            stars = new Vector2[count];
            depth = new float[count];
            Random random = new Random();
            for (int i = 0; i < count; i++)
            {
                stars[i] = new Vector2(area.X + (float)random.NextDouble() * area.Width, area.Y + (float)random.NextDouble() * area.Height);
                // Layers 0.25, 0.5 and 1: the nearest moves with the full step.
                depth[i] = 0.25f * (1 << (i % 3));
            }
        }

        public void SetCurrentPosition(Vector2 position)
        {
            current_position = position;
        }

        public void SetTargetPosition(Vector2 position)
        {
            target_position = position;
        }

        public void Update(float seconds)
        {
            // The step is given per frame of 1/60 s.
            Vector2 step = (target_position - current_position) * (seconds * 60f);
            current_position = target_position;

            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] += step * depth[i];
                if (stars[i].X < area.X) stars[i].X += area.Width;
                if (stars[i].X >= area.X + area.Width) stars[i].X -= area.Width;
                if (stars[i].Y < area.Y) stars[i].Y += area.Height;
                if (stars[i].Y >= area.Y + area.Height) stars[i].Y -= area.Height;
            }
        }

        /// <summary>
        /// Draws the stars inside the 800x600 view as small squares of the texture, scaled to the
        /// window; nearer stars are bigger and brighter.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Texture2D texture, float scaleX, float scaleY)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                if (stars[i].X < 0 || stars[i].X >= 800 || stars[i].Y < 0 || stars[i].Y >= 600) continue;
                int size = depth[i] < 1 ? 1 : 2;
                spriteBatch.Draw(texture, new Rectangle((int)(stars[i].X * scaleX), (int)(stars[i].Y * scaleY), size, size),
                    new Color(255, 255, 255, (byte)(255 * depth[i])));
            }
        }
    }
}
