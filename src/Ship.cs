/*
 * Models the player's ship: position, facing, motion damping, weapon cooldowns and the
 * level-dependent limits. ApplyLevel loads the per-level numbers. Update runs once per frame,
 * counting cooldowns down and scaling velocity by trenie. Draw renders an optional fading gold
 * double ring, the rotated hull and engine, and three cooldown bars at fixed screen coordinates.
 * trenie starts at zero, so ApplyLevel has to run before Update or the first Update wipes out
 * velocity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class Ship
    {
        public Vector2 position = Vector2.Zero;
        public Vector2 velocity = Vector2.Zero;
        public float angle;
        public float x_speed = 0f;
        public float y_speed = 0f;
        public float pre_x_speed = 0f;
        public float pre_y_speed = 0f;

        public float trenie;
        public float radius=0f;
        public Int32 energy_level=0;
        public Int32 lives;
        public Int32 level;
        public Int32 energy;
        public Int32 fire_level;
        public Int32 laser_level;
        public Int32 max_fire_delay;
        public Int32 fire_delay;
        public Int32 max_laser_delay;
        public Int32 laser_delay;
        public Int32 max_mine_delay;
        public Int32 mine_delay;
        public Int32 mine_level;
        public Int32 after_wave_count;
        public Int32 max_after_wave_count;
        public Byte hit_count;
        public bool dead;

        public Ship(Vector2 position, float angle)
        {
            this.position = position;
            this.angle = angle;
            this.radius = 20f;
            this.after_wave_count = 0;
            this.max_after_wave_count = 125;
            fire_level = 1;
            laser_level = 0;
            mine_level = 0;
            hit_count = 0;

        }

        public virtual void ApplyLevel(Int32 level,Int32 energy_level)
        {
            this.level = level;
            // trenie grows by 0.0025 per level: level 0 gives 0.86 and level 4 gives 0.87, so
            // higher levels keep more velocity on each update.
            trenie = 0.86f + 0.0025f * level;
            // Each energy_level step adds 25, so energy_level 2 gives 75 + 50 = 125.
            energy = 75 + energy_level * 25;
            max_after_wave_count = 125 + level * 25;
            // The checks run in order and the last match wins: levels 1–4 give 8, 5–9 give 7, and
            // 10 or more give 6.
            if (level > 0)
                max_fire_delay = 8;
            if (level > 4)
                max_fire_delay = 7;
            if (level > 9)
                max_fire_delay = 6;            
            // Cooldowns start at their maxima, so fire_delay needs max_fire_delay updates to reach
            // zero.
            fire_delay = max_fire_delay;
            max_laser_delay = 0;
            max_mine_delay = 0;
            laser_delay = max_laser_delay;
            mine_delay = max_mine_delay;
            this.dead = false;
            this.fire_level = 1;
            this.laser_level = 0;
            this.mine_level = 0;
            this.after_wave_count = 0;
            this.max_after_wave_count = 125;
        }

        /// <summary>
        /// The three weapon delays stop at zero. after_wave_count has no such guard and keeps
        /// decreasing on every update.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            if (fire_delay != 0)
                fire_delay--;
            if (this.laser_delay != 0)
                this.laser_delay--;
            if (this.mine_delay != 0)
                this.mine_delay--;
            if (hit_count != 0)
                hit_count -= 2;
            // The current speeds are copied before they are multiplied, so pre_x_speed and
            // pre_y_speed always hold the previous update's values.
            this.pre_x_speed = this.x_speed;
            this.pre_y_speed = this.y_speed;
            this.x_speed *= this.velocity.X;
            this.y_speed *= this.velocity.Y;
            // Velocity decays geometrically: with trenie 0.86, a speed of 10 becomes 8.6 after one
            // update and about 7.4 after two.
            this.velocity *= this.trenie;
            this.after_wave_count--;
        }

        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
           

            // The rings show only while after_wave_count is positive. Their alpha works out to
            // after_wave_count / max_after_wave_count, so 50 of 125 gives 0.4. The cosine term
            // makes each size wobble by one unit.
            if (this.after_wave_count > 0)
            {
                lineBatch.DrawPolygon(VectorPolygon.CreateCircle(this.position, 20f + (float)Math.Cos(this.after_wave_count * 0.1f), 16), new Color(Color.Gold.R / 255f, Color.Gold.G / 255f, Color.Gold.B / 255f, 1.0f - (float)(this.max_after_wave_count - this.after_wave_count) / this.max_after_wave_count));
                lineBatch.DrawPolygon(VectorPolygon.CreateCircle(this.position, 22f + (float)Math.Cos(this.after_wave_count * 0.1f), 16), new Color(Color.Gold.R / 255f, Color.Gold.G / 255f, Color.Gold.B / 255f, 1.0f - (float)(this.max_after_wave_count - this.after_wave_count) / this.max_after_wave_count));

            }
            VectorPolygon hull = VectorPolygon.CreateShipPart1(2f, 2.4f);
            VectorPolygon engine = VectorPolygon.CreateShipPart4(1.6f, 2f);
            // Rotation is multiplied before translation, so the parts turn about their own origin
            // and then move to position. The −90 degree offset shifts where angle 0 points.
            Matrix rotation = Matrix.CreateRotationZ(MathHelper.ToRadians(-90f + this.angle));
            Matrix rotationMatrix = rotation * Matrix.CreateTranslation(this.position.X, this.position.Y, 0f);
            hull.Transform(rotationMatrix);
            engine.Transform(rotationMatrix);
            lineBatch.DrawPolygon(hull, Color.Lime);
            lineBatch.DrawPolygon(engine, Color.Red);

            // Лазер
            lineBatch.DrawLine(new Vector2(40f, 580f), new Vector2(40 + 2 * this.max_laser_delay - 2 * this.laser_delay, 580f), Color.Gold);
            // Each bar is two lines on adjacent rows, starting at x 40. The laser bar grows by 2
            // units for every step its delay has counted down.
            lineBatch.DrawLine(new Vector2(40f, 581f), new Vector2(40 + 2 * this.max_laser_delay - 2 * this.laser_delay, 581f), Color.Gold);

            // крупный огонь
            lineBatch.DrawLine(new Vector2(40f, 569f), new Vector2(40 + 10 * this.max_fire_delay - 10 * this.fire_delay, 569f), Color.Red);
            // The fire bar grows 10 units per step: with max_fire_delay 8 and fire_delay 3 it ends
            // at 40 + 80 − 30 = 90, and it is longest when fire_delay reaches zero.
            lineBatch.DrawLine(new Vector2(40f, 570f), new Vector2(40 + 10 * this.max_fire_delay - 10 * this.fire_delay, 570f), Color.Red);
            
            // мины
            lineBatch.DrawLine(new Vector2(40f, 558f), new Vector2(40 + 2 * this.max_mine_delay - 2 * this.mine_delay, 558f), Color.Lime);
            // The mine bar uses the same 2-unit scale as the laser bar, so it has zero length
            // whenever mine_delay equals max_mine_delay.
            lineBatch.DrawLine(new Vector2(40f, 559f), new Vector2(40 + 2 * this.max_mine_delay - 2 * this.mine_delay, 559f), Color.Lime);
        }
    }
}
