/*
 * One enemy on the field: the constructor fills in shape, size, damping, energy, score, hit and
 * firing values from its kind, Update advances it by one frame, and Draw renders it as line
 * polygons through LineBatch. Both methods share the frame counter count. Update holds the enemy
 * still for its first 25 frames, while Draw grows it in over its first 40 frames with shrinking
 * blue rings and later uses count to drive a pulsing stretch. A hidden enemy is skipped by both
 * methods, so its position and counters stay frozen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class Enemy
    {
        public Vector2 position;
		/// <summary>
		/// Per-frame displacement; Update multiplies it by trenie before adding it to position.
		/// </summary>
		public Vector2 velocity = Vector2.Zero;
        /// <summary>
        /// Position before the latest move, saved at the start of each visible Update.
        /// </summary>
        public Vector2 old_position;
		public Color color;
		/// <summary>
		/// Countdown that Update lowers by one per visible frame and holds at zero.
		/// </summary>
		public int pathfind_count;
		/// <summary>
		/// While nonzero, Update zeroes velocity and lowers it by one, so the enemy stands still
		/// for that many frames.
		/// </summary>
		public int stop_count;
		public int triger_id;
		public int hit;
		public int score;
		/// <summary>
		/// Set only for Boss1 and Boss2, to 5000; every other kind leaves it 0.
		/// </summary>
		public int max_energy;
		public int energy;
		/// <summary>
		/// Frames updated while visible; Update uses it for the spawn hold and Draw for the grow-in
		/// and pulse.
		/// </summary>
		public int count;
		public int wave;
	    /// <summary>
	    /// Climbs by one per visible Update; fire_delay beside it is set per kind.
	    /// </summary>
	    public int fire_count;
        public int fire_delay;
		public int rot_dir;
		/// <summary>
		/// Frame counter advanced like count; Draw shows Boss2's blue rings once it reaches 1100.
		/// </summary>
		public int boss_count;
		public int boss_seq;
		/// <summary>
		/// Rotation in degrees read by Draw; the main outline adds 90 to it.
		/// </summary>
		public float draw_angle;
        public float angle;
        /// <summary>
        /// Velocity damping applied every frame: 0.6 keeps 60% of the speed, and 0 (the Lazer
        /// kinds) cancels any velocity before it moves the enemy.
        /// </summary>
        public float trenie;
		public float shot_speed;
        /// <summary>
        /// Outline for this kind, transformed and drawn again for each layer in Draw.
        /// </summary>
        public VectorPolygon polygone;
        /// <summary>
        /// Size per kind, kept apart from the polygon; Draw sizes Boss2's rings from it.
        /// </summary>
        public float radius;
        /// <summary>
        /// Cleared at the start of each visible Update.
        /// </summary>
        public bool collided;
		/// <summary>
		/// When true, Update and Draw do nothing at all.
		/// </summary>
		public bool hidden;
		public bool move_by_waypoint;
		public enemy_kind kind;



        /// <summary>
        /// Fields no branch sets keep their defaults: fire_delay 20, and shot_speed and max_energy
        /// 0. The checks are separate ifs on distinct values, so at most one matches;
        /// enemy_kind.Null matches none and leaves polygone null with all stats at zero.
        /// </summary>
        public Enemy(Vector2 position, enemy_kind kind, Color color, int wave, int triger_id)
        {
            this.position = position;
            this.kind = kind;
            this.color = color;
            this.wave = wave;
	        fire_count = 0;
	        fire_delay = 20;
	        rot_dir = 0;
	        this.triger_id = triger_id;
	        hidden = false;
	        stop_count = 0;
	        pathfind_count = 0;

	        if (kind == enemy_kind.Square)
	        {
		        polygone = VectorPolygon.CreateRect(16);
		        radius = 20;
		        trenie = 0.6f;
		        energy = 50;
		        score = 15;
		        hit = 5;
	        }
	        // Double and Big variants reuse the base shape; their second outline comes from Draw.
	        if (kind == enemy_kind.DoubleSquare)
	        {
		        polygone = VectorPolygon.CreateRect(16);
		        radius = 22;
		        trenie = 0.65f;
		        energy = 100;
		        score = 20;
		        hit = 10;
	        }
	        if (kind == enemy_kind.BigDoubleSquare)
	        {
		        polygone = VectorPolygon.CreateRect(29);
		        radius = 29;
		        trenie = 0.3f;
		        energy = 400;
		        score = 250;
		        hit = 100;
	        }
	        // Shooting kinds add shot_speed; Square, DoubleSquare, BigDoubleSquare, Circle and
	        // Sixer leave it 0.
	        if (kind == enemy_kind.Tri)
	        {
		        polygone = VectorPolygon.CreateTri(14);
		        radius = 22;
		        trenie = 0.75f;
		        energy = 50;
		        fire_delay = 40;
		        shot_speed = 10;
		        score = 25;
		        hit = 10;
	        }
	        if (kind == enemy_kind.DoubleTri)
	        {
		        polygone = VectorPolygon.CreateTri(14);
		        radius = 22;
		        trenie = 0.8f;
		        energy = 100;
		        fire_delay = 35;
		        shot_speed = 12;
		        score = 30;
		        hit = 15;
	        }
	        if (kind == enemy_kind.BigDoubleTri)
	        {
		        polygone = VectorPolygon.CreateTri(29);
		        radius = 29;
		        trenie = 0.5f;
		        energy = 500;
		        fire_delay = 25;
		        shot_speed = 12;
		        score = 300;
		        hit = 125;
	        }
	        if (kind == enemy_kind.Circle)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 14, 14);
		        radius = 22;
		        trenie = 0.8f;
		        energy = 50;
		        score = 30;
		        hit = 15;
	        }
	        if (kind == enemy_kind.DoubleCircle)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 14, 14);
		        radius = 22;
		        trenie = 0.85f;
		        energy = 100;
		        fire_delay = 70;
		        shot_speed = 10;
		        score = 50;
		        hit = 20;
	        }
	        if (kind == enemy_kind.BigDoubleCircle)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 29, 29);
		        radius = 29;
		        trenie = 0.3f;
		        energy = 600;
		        fire_delay = 25;
		        shot_speed = 12;
		        score = 400;
		        hit = 125;
	        }
	        // Sixer shapes come from CreateCircle with a count of 6 rather than from a dedicated
	        // factory.
	        if (kind == enemy_kind.Sixer)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 14, 6);
		        radius = 22;
		        trenie = 0.85f;
		        fire_delay = 75;
		        energy = 50;
		        score = 40;
		        hit = 25;
	        }
	        if (kind == enemy_kind.DoubleSixer)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 14, 6);
		        radius = 22;
		        trenie = 0.9f;
		        energy = 100;
		        fire_delay = 75;
		        shot_speed = 12;
		        score = 75;
		        hit = 30;
	        }
	        if (kind == enemy_kind.BigDoubleSixer)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 29, 6);
		        radius = 29;
		        trenie = 0.3f;
		        energy = 650;
		        fire_delay = 20;
		        shot_speed = 12;
		        score = 500;
		        hit = 150;
	        }
	        // Lazer kinds have zero trenie, so velocity never moves them, and the shortest
	        // fire_delay of 6; they differ only in energy here and in spin direction in Draw.
	        if (kind == enemy_kind.Lazer)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 16, 5);
		        radius = 22;
		        trenie = 0;
		        energy = 75;
		        score = 100;
		        hit = 15;
		        fire_delay = 6;
		        shot_speed = 14;
	        }
	        if (kind == enemy_kind.Lazer2)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 16, 5);
		        radius = 22;
		        trenie = 0;
		        energy = 100;
		        score = 100;
		        hit = 15;
		        fire_delay = 6;
		        shot_speed = 14;
	        }
	        if (kind == enemy_kind.Lazer3)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 16, 5);
		        radius = 22;
		        trenie = 0;
		        energy = 400;
		        score = 100;
		        hit = 15;
		        fire_delay = 6;
		        shot_speed = 14;
	        }
	        if (kind == enemy_kind.Lazer4)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 16, 5);
		        radius = 22;
		        trenie = 0;
		        energy = 400;
		        score = 100;
		        hit = 15;
		        fire_delay = 6;
		        shot_speed = 14;
	        }
	        // Bosses start with energy 10000, twice max_energy; Draw's energy bar reads energy,
	        // not max_energy.
	        if (kind == enemy_kind.Boss1)
	        {
		        polygone = VectorPolygon.CreateCircle(Vector2.Zero, 40, 5);
		        radius = 40;
		        trenie = 0.35f;
		        energy = 10000;
		        max_energy = 5000;
		        score = 2500;
		        hit = 10000;
	        }
	        if (kind == enemy_kind.Boss2)
	        {
		        polygone = VectorPolygon.CreateAsteroid(60);
		        radius = 60;
		        trenie = 0.4f;
		        energy = 10000;
		        max_energy = 5000;
		        score = 3000;
		        hit = 15000;
		        // Boss2 is the only kind that sets angle.
		        angle = -90;
	        }
        }

        public virtual void Update(GameTime gameTime)
        {
            if (!hidden)
            {
	            collided = false;
	            old_position = position;

	            // For the first 25 frames any velocity is discarded, so a freshly spawned enemy
	            // holds still while Draw grows it in.
	            if (count < 25)
					velocity = Vector2.Zero;
				// Damping runs before the move, so the step taken is already reduced: velocity 10
				// with trenie 0.6 moves 6 this frame and 3.6 the next if nothing adds more.
				velocity *= trenie;

				// Checked after damping, so a pending stop overrides any movement this frame.
				if (stop_count != 0)
				{
					stop_count--;
					velocity = Vector2.Zero;
				}

				position.X += velocity.X;
				position.Y += velocity.Y;

				if (pathfind_count != 0)
					pathfind_count--;
	            // Counters advance only while visible, so a hidden enemy resumes its spawn and
	            // firing timing where it left off.
	            count++;
	            boss_count++;
				fire_count++;
            }
        }

        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
            if (!hidden)
            {
	            // scale ramps 0.025 per frame: count 0 gives 0, count 20 gives 0.5, and from count
	            // 40 on it stays 1.
	            float scale = 1f;
	            if (count < 40)
					scale = 0.025f * count;

	            // Blue whose alpha is 0.01 times count, e.g. 0.2 at count 20; only the spawn rings
	            // below use it.
	            Color color2 = new Color(Color.Blue.R, Color.Blue.G, Color.Blue.B, 0.01f * count);

	            if (count < 40)
	            {
		            // Each ring shrinks toward radius 10 as scale grows: the first ring is 110 at
		            // count 0, 60 at count 20 and nears 10 as count approaches 40.
		            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(position, 100 - 100 * scale + 10, 24), color2, false);
		            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(position, 84 - 84 * scale + 10, 24), color2, false);
		            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(position, 128 - 128 * scale + 10, 24), color2, false);
	            }

                // The main layer faces draw_angle plus 90 degrees; Lazer and Lazer2 ignore
                // draw_angle and spin 2 degrees per frame in opposite directions.
                Matrix rotation = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 90));
		        if (kind == enemy_kind.Lazer)
					rotation = Matrix.CreateRotationZ(MathHelper.ToRadians(count * 2));
		        if (kind == enemy_kind.Lazer2)
					rotation = Matrix.CreateRotationZ(MathHelper.ToRadians(-count * 2));
		        // Pulsing stretch: with c = |0.25·cos(10·count degrees)|, x scales by scale·(1+c)
		        // and y by scale·(1.4−c); count 0 gives 1.25 by 1.15, count 9 gives 1.0 by 1.4,
		        // and the pattern repeats every 18 frames.
		        Matrix scale2 = Matrix.CreateScale(scale * (1f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.4f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 1);
                // XNA multiplies row vectors, so points are rotated first, then stretched along
                // screen axes, then moved to position.
                Matrix matrix = rotation * scale2 * Matrix.CreateTranslation(position.X, position.Y, 0);
                
                
                polygone.Transform(matrix);

                lineBatch.DrawPolygon(polygone, color);



                // Double and Big kinds draw the shape a second time at another angle: the squares
                // 45 degrees off the main layer, DoubleTri 15 and BigDoubleTri 5.
                if (kind == enemy_kind.DoubleSquare)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 45));
                    matrix = rotation1 * scale2 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }
                if (kind == enemy_kind.BigDoubleSquare)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 45));
                    matrix = rotation1 * scale2 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }
                if (kind == enemy_kind.DoubleTri)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 15 + 90));
                    matrix = rotation1 * scale2 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }
                if (kind == enemy_kind.BigDoubleTri)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 5 + 90));
                    matrix = rotation1 * scale2 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }

                // A single Tri gets a second, slightly larger copy (base 1.1 and 1.5 instead of 1
                // and 1.4) at the same angle, giving nested outlines.
                if (kind == enemy_kind.Tri)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 90));
                    Matrix scale3 = Matrix.CreateScale(scale * (1.1f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.5f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 1.1f);
                    matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
					lineBatch.DrawPolygon(polygone, color);
                }
                // Circle and Sixer doubles add a smaller copy (base 0.8 and 1.2); the Sixers also
                // turn it 45 degrees.
                if (kind == enemy_kind.DoubleCircle)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle));
                    Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
                    matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }
                if (kind == enemy_kind.BigDoubleCircle)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle));
                    Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
                    matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }
                if (kind == enemy_kind.DoubleSixer)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 45));
                    Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
                    matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }
                if (kind == enemy_kind.BigDoubleSixer)
                {
                    Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 45));
                    Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
                    matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
                    polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
                }
		        // The second Lazer layer spins at 4 degrees per frame, twice the first; Lazer3 and
		        // Lazer4 spin only in this layer, since their main layer follows draw_angle.
		        if (kind == enemy_kind.Lazer)
				{
					Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(count * 4));
		            Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
		            matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
		            polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
				}
		        if (kind == enemy_kind.Lazer2)
				{
					Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(-count * 4));
		            Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
		            matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
		            polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
				}
		        if (kind == enemy_kind.Lazer3)
				{
					Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(count * 4));
		            Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
		            matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
		            polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
				}
		        if (kind == enemy_kind.Lazer4)
				{
					Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(-count * 4));
		            Matrix scale3 = Matrix.CreateScale(scale * (0.8f + Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), scale * (1.2f - Math.Abs(0.25f * (float)Math.Cos(MathHelper.ToRadians(count * 10)))), 0.8f);
		            matrix = rotation1 * scale3 * Matrix.CreateTranslation(position.X, position.Y, 0);
		            polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
				}
		        // Bosses add a layer turned 45 degrees plus two red circles of radius 30 and 29
		        // under the same matrix, so they pulse and turn with the body.
		        if (kind == enemy_kind.Boss1 || kind == enemy_kind.Boss2)
				{
					Matrix rotation1 = Matrix.CreateRotationZ(MathHelper.ToRadians(draw_angle + 45));
		            matrix = rotation1 * scale2 * Matrix.CreateTranslation(position.X, position.Y, 0);
		            polygone.Transform(matrix);
		            lineBatch.DrawPolygon(polygone, color);
					VectorPolygon temp2 = VectorPolygon.CreateCircle(Vector2.Zero, 30, 12);
					temp2.Transform(matrix);
					lineBatch.DrawPolygon(temp2, Color.Red, true);
					VectorPolygon temp3 = VectorPolygon.CreateCircle(Vector2.Zero, 29, 12);
					temp3.Transform(matrix);
					lineBatch.DrawPolygon(temp3, Color.Red, true);

					// Here the cosine takes radians, 0.1 per frame; with Boss2's radius of 60 the
					// two rings swing between 76 and 86 and between 78 and 88.
					if (kind == enemy_kind.Boss2 && boss_count >= 1100)
					{
						lineBatch.DrawPolygon(VectorPolygon.CreateCircle(position, radius + 16 + Math.Abs(10 * (float)Math.Cos(boss_count * 0.1f)), 22), Color.Blue, false);
						lineBatch.DrawPolygon(VectorPolygon.CreateCircle(position, radius + 18 + Math.Abs(10 * (float)Math.Cos(-boss_count * 0.1f)), 22), Color.Blue, false);
					}

					if (kind == enemy_kind.Boss1)
					{
						// Energy bar at 0.01 pixels per energy point, starting 50 left of centre:
						// 10000 energy spans 100 pixels and ends 50 to the right. Boss2's bar sits
						// 90 above rather than 60, beyond its radius of 60.
						lineBatch.DrawLine(position + new Vector2(-50, -60), position + new Vector2(-50 + energy * 0.01f, -60), Color.Yellow);
						lineBatch.DrawLine(position + new Vector2(-50, -61), position + new Vector2(-50 + energy * 0.01f, -61), Color.Red);
					}
					if (kind == enemy_kind.Boss2)
					{
						lineBatch.DrawLine(position + new Vector2(-50, -90), position + new Vector2(-50 + energy * 0.01f, -90), Color.Yellow);
						lineBatch.DrawLine(position + new Vector2(-50, -91), position + new Vector2(-50 + energy * 0.01f, -91), Color.Red);
					}
				}
            }
        }

        /// <summary>
        /// Null comes first, so default(enemy_kind) and any unset kind value are Null.
        /// </summary>
        public enum enemy_kind
        {
	        Null,
            Square,
            DoubleSquare,
            Tri,
            DoubleTri,
            Circle,
            DoubleCircle,
            Sixer,
            DoubleSixer,
            Lazer,
            Lazer2,
            Lazer3,
            Lazer4,
            BigDoubleSquare,
            BigDoubleTri,
			BigDoubleCircle,
			BigDoubleSixer,
			Boss1,
            Boss2
        }
    }
}
