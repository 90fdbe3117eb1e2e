/*
 * A score label that rises and fades: each Update moves it up by 2·speed while speed shrinks 5%
 * per frame. It also rebuilds the color from the stored base color with alpha (99 − count)/100,
 * which reaches zero at count 99.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class ScoreFX
    {
        public Vector2 position;
        private Color color;
        private Color basecolor;
        public int count;
        private string score;
        private float speed = 0.98f;

        public ScoreFX(Vector2 position, string score, Color color)
        {
            this.position = position;
            this.score = score;
            count = 0;
            basecolor = color;
            this.color = color;
        }

        public virtual void Update(GameTime gameTime)
        {
            count++;
            position.Y -= 2 * speed;
            speed *= 0.95f;
	        color = new Color(basecolor.R / 255f, basecolor.G / 255f, basecolor.B / 255f, (99 - count) * 0.01f);
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch, SpriteFont font, Vector2 scale)
        {
            // position is kept unscaled and multiplied by scale here, so both placement and text
            // size follow the same factor.
            spriteBatch.DrawString(font, score, position * scale, color, 0, Vector2.Zero, scale, SpriteEffects.None, 1);
        }
    }
}
