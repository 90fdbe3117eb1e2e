/*
 * A straight-line projectile: Update records old_position, subtracts speed times the cosine and
 * sine of angle in degrees, and lowers dead_time by one. Draw builds fresh polygons every frame
 * from position and angle, with a larger two-shape look for power 998 and 999.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class Shot
    {
        public Vector2 position;
        public Vector2 old_position;
        public float angle;
        public float speed;
	    public int power;
        public Color color;
        public bool enemy_shot;
	    public bool powered;
	    public int dead_time = 350;

        public Shot(Vector2 position, float angle, int power, bool enemy_shot, Color color, float speed, bool powered)
        {
            this.position = position;
            // old_position starts at the spawn point, so the first frame's previous point is where
            // the shot was created.
            old_position = position;
            this.angle = angle;
	        this.power = power;
            this.enemy_shot = enemy_shot;
            this.color = color;
            this.speed = speed;
            this.powered = powered;

            if (enemy_shot)
            {
                position.X -= 10 * speed * (float)Math.Cos(MathHelper.ToRadians(angle));
                position.Y -= 10 * speed * (float)Math.Sin(MathHelper.ToRadians(angle));
            }
			// Every shot starts with 1000 frames of dead_time, whatever the field initializer
			// holds.
			dead_time = 1000;
        }

        public virtual void Update(GameTime gameTime)
        {
            old_position = position;

            // The direction is subtracted, so angle 0 moves left and 90 moves up in screen
            // coordinates, where y grows downward.
            position.X -= speed * (float)Math.Cos(MathHelper.ToRadians(angle));
            position.Y -= speed * (float)Math.Sin(MathHelper.ToRadians(angle));
	        dead_time--;
        }

        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
	        VectorPolygon temp = VectorPolygon.CreateLazer(1, 2);
	        VectorPolygon temp0 = null;
            Matrix rotation = Matrix.CreateRotationZ(MathHelper.ToRadians(-90 + angle));
            Matrix matrix = rotation * Matrix.CreateTranslation(position.X, position.Y, 0);

            temp.Transform(matrix);

            // Power 998 and 999 mark special shots drawn as two asteroid shapes around the shot.
            if (power == 999 || power == 998)
            {
                // These replace the lazer shape: an outline of size 9 in the shot's color and one
                // of size 6 in red, both under the same rotation and translation.
                temp = VectorPolygon.CreateAsteroid(9);
                temp.Transform(matrix);
                temp0 = VectorPolygon.CreateAsteroid(6);
                temp0.Transform(matrix);
		        lineBatch.DrawPolygon(temp0, Color.Red);
            }

            lineBatch.DrawPolygon(temp, color);
        }
}
}
