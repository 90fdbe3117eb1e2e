using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    /// <summary>
    /// A menu button in the 800x600 space. The screens hit-test it against the mouse and set
    /// collided; tag tells buttons with the same text apart (the option rows, the volumes).
    /// </summary>
    class Button
    {
        public Vector2 position;
        public Vector2 size;
        public string text;
        public byte tag;
        public bool collided;

        public Button(Vector2 position, Vector2 size, string text, byte tag)
        {
            this.position = position;
            this.size = size;
            this.text = text;
            this.tag = tag;
            this.collided = false;
        }

        /// <summary>
        /// Draws the box outline with the line batch and the text with the sprite batch, beginning
        /// and ending both. The sprite batch works in window pixels, so the text is scaled.
        /// </summary>
        public virtual void Draw(GameTime gameTime, LineBatch lineBatch, SpriteBatch spriteBatch, SpriteFont font, Vector2 scale, bool enabled)
        {
            // Brighter under the mouse, dimmed when the button cannot be used.
            byte alpha = 150;
            if (collided) alpha = 255;
            if (!enabled) alpha = 50;
            Color color = new Color(Color.RoyalBlue.R, Color.RoyalBlue.G, Color.RoyalBlue.B, alpha);

            lineBatch.Begin();
            lineBatch.DrawLine(position, new Vector2(position.X + size.X, position.Y), color);
            lineBatch.DrawLine(new Vector2(position.X + size.X, position.Y), position + size, color);
            lineBatch.DrawLine(position + size, new Vector2(position.X, position.Y + size.Y), color);
            lineBatch.DrawLine(new Vector2(position.X, position.Y + size.Y), position, color);
            lineBatch.End();

            spriteBatch.Begin();
            spriteBatch.DrawString(font, text, (position + new Vector2(10, 5)) * scale, color, 0, Vector2.Zero, scale.X, SpriteEffects.None, 1);
            spriteBatch.End();
        }
    }
}
