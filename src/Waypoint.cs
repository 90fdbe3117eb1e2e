/*
 * Stores a map point with its wave, a ves value, distance and visit flags. Draw renders it as a
 * mine-shaped marker whose colour depends on see.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class Waypoint
    {
        public Vector2 position;
        public Int32 wave;
        public Int32 ves;
        public float dist_to_hero;
        public bool visited;
        public bool see;

        public Waypoint(Vector2 position, Int32 wave)
        {
            this.position = position;
            this.wave = wave;
            // ves starts at 999999 and visited at false; no other code here changes them.
            this.ves = 999999;
            this.visited = false;
        }

        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
            VectorPolygon spinner = VectorPolygon.CreateMine();
            Matrix rotationMatrix = Matrix.CreateTranslation(this.position.X, this.position.Y, 0f);
            spinner.Transform(rotationMatrix);
            // The two checks are exclusive, so exactly one colour is drawn: Beige when see is
            // true, Yellow otherwise.
            if (see == true)
                lineBatch.DrawPolygon(spinner, Color.Beige);
            if (see != true)
                lineBatch.DrawPolygon(spinner, Color.Yellow);
        }
    }
}
