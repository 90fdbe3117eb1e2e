/*
 * Holds an effect's position and size, and raises alphaFrame by 0.05 on each update, so 20 updates
 * add 1.0.
 */
using Microsoft.Xna.Framework;

namespace Epsilon
{
    class BumFX
    {
        public Vector2 position;
        public double alphaFrame;
        public float size;

        public BumFX(Vector2 position, float size)
        {
            this.position = position;
            this.size = size;
        }

        public virtual void Update(GameTime gameTime)
        {
            this.alphaFrame += 0.05;
        }
    }
}
