/*
 * A brief beam between two points: the constructor gives it 10 frames of life_count, Update lowers
 * that by one per call, and Draw strokes the segment twice, with the second copy shifted by (2,
 * 2).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class Laser
    {
        public int life_count;
        public Vector2 node1;
        public Vector2 node2;
		public Color color;
        
        public Laser(Vector2 node1, Vector2 node2, Color color)
        {
	        this.node1 = node1;
	        this.node2 = node2;
	        life_count = 10;
            this.color = color;
        }

        public virtual void Update(GameTime gameTime)
        {
            life_count--;
        }

        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
            lineBatch.DrawLine(node1, node2, color);
	        lineBatch.DrawLine(node1 + new Vector2(2, 2), node2 + new Vector2(2, 2), color);
        }

    }
}
