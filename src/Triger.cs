using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    /// <summary>
    /// A trigger of a wave. Kind 0 hides its wave's enemies and walls with the same id until the
    /// ship touches it; kind 1 hides those walls when touched.
    /// </summary>
    class Triger
    {
        public Vector2 position;
        public int id;
        public int kind;
        public int wave;

        public Triger(Vector2 position, int id, int kind, int wave)
        {
            this.position = position;
            this.id = id;
            this.kind = kind;
            this.wave = wave;
        }

        // Drawn in the editor as its palette entry is: kind 0 red, kind 1 white.
        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
            if (kind == 0) lineBatch.DrawPolygon(VectorPolygon.CreateCircle(position, 10, 4), Color.Red);
            if (kind == 1) lineBatch.DrawPolygon(VectorPolygon.CreateCircle(position, 10, 4), Color.White);
        }
    }
}
