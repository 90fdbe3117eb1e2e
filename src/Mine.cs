/*
 * Holds a mine's state and draws it as a spinning, pulsing polygon, while Update advances its
 * animation counter and counts life_time down.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Epsilon
{
    class Mine
    {
        public Vector2 position;
        public bool dead = false;
        public int hit;
        public int life_time;
        public int count;
        public bool enemy = false;

        public Mine(Vector2 position, int life_time, int hit, bool enemy)
        {
            this.position = position;
            this.hit = hit;
            this.life_time = life_time;
            this.count = 0;
            this.enemy = enemy;
        }

        public virtual void Update(GameTime gameTime)
        {
            count++;
            life_time--;
        }

        /// <summary>
        /// The mine polygon is created fresh on each draw and transformed in place. Its scale grows
        /// by 0.04 per update and reaches full size at count 25. The X and Y factors pulse between
        /// 1 and 1.25 and between 1.15 and 1.4 of that scale, repeating every 18 updates. The mine
        /// turns 4 degrees per update.
        /// </summary>
        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
            VectorPolygon mineOne = VectorPolygon.CreateMine();

            float scale = 1.0f;
            if (count < 25) scale = 0.04f * count;
            Matrix scaling = Matrix.CreateScale(scale * (1f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))),
                scale * (1.4f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 1.0f);
            Matrix rotation = Matrix.CreateRotationZ(MathHelper.ToRadians(count * 4));
            Matrix mine_matrix = rotation * scaling * Matrix.CreateTranslation(this.position.X, this.position.Y, 0);
            mineOne.Transform(mine_matrix);
            // Enemy mines are gold; the player's mines are lime while hit is below 150 and royal
            // blue above it.
            if (enemy)
                lineBatch.DrawPolygon(mineOne, Color.Gold);

            if (!enemy && hit < 150)
                lineBatch.DrawPolygon(mineOne, Color.Lime);
            if (!enemy && hit > 150)
                lineBatch.DrawPolygon(mineOne, Color.RoyalBlue);
        }
    }
}
