/*
 * Represents a line segment that can cycle between visible and hidden with timed fades. Update
 * advances the counters, and only a wall with showing set toggles its state. Draw picks one of
 * three looks from hidden, hide_count and show_count.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class Wall
    {
        public Vector2 node1;
        public Vector2 node2;
        public Color color;
        public bool dead;
        public bool hidden;
        public bool showing;
        public int hide_count;
        public int show_count;
        public int triger_id;
        public int count;
        public Int32 wave;

        public Wall(Vector2 node1, Vector2 node2, Color color, Int32 triger_id,Int32 wave)
        {
            this.node1 = node1;
            this.node2 = node2;
            this.color = color;
            this.triger_id = triger_id;
            this.hidden = false;
            this.wave = wave;
            this.hide_count = 0;
            this.show_count = 100;
            this.showing = false;
            this.count=0;
        }

        /// <summary>
        /// Only the counter for the current state grows, 4 per update, so a fade from 0 to 100
        /// takes 25 updates.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            this.count++;
            if (hidden)
                this.hide_count += 4;
            if (hidden != true)
                this.show_count += 4;

            // A wall with showing set runs a 600-update cycle: it hides at count 300, reappears at
            // 600, and count is then reset. Without showing, count just rises and the wall never
            // toggles.
            if (showing == true)
            {
                // The counters are reset after this update's increment, so the fade starts from
                // exactly 0 on the next update.
                if (this.count == 300)
                {
                    this.hidden = true;
                    this.hide_count = 0;
                    this.show_count = 100;
                }
                if (this.count == 600)
                {
                    this.hidden = false;
                    this.hide_count = 100;
                    this.show_count = 0;
                    this.count = 0;
                }
            }
        }

        public virtual void Draw(GameTime gameTime, LineBatch lineBatch)
        {
            // A fully shown wall gets its main line plus two faint copies at alpha 0.2, shifted 4
            // units along both axes.
            if (this.hidden == false && this.show_count>99)
            {
                lineBatch.DrawLine(node1, node2, color);
                lineBatch.DrawLine(new Vector2(node1.X + 4f, node1.Y + 4f), new Vector2(node2.X + 4f, node2.Y + 4f), new Color(color.R / 255f, color.G / 255f, color.B / 255f, 0.2f));
                lineBatch.DrawLine(new Vector2(node1.X - 4f, node1.Y - 4f), new Vector2(node2.X - 4f, node2.Y - 4f), new Color(color.R / 255f, color.G / 255f, color.B / 255f, 0.2f));
            }
            // The fade-out alpha is (100 − hide_count) * 0.01, so hide_count 40 gives 0.6.
            if (this.hidden == true && this.hide_count > 0)
                lineBatch.DrawLine(node1, node2, new Color(color.R / 255f, color.G / 255f, color.B / 255f, (100 - this.hide_count) * 0.01f));
            // The fade-in alpha is show_count * 0.01. The constructor sets show_count to 100 and
            // hidden to false, so a new wall draws solid at once.
            if (this.hidden == false && this.show_count < 100)
                lineBatch.DrawLine(node1, node2, new Color(color.R / 255f, color.G / 255f, color.B / 255f, this.show_count * 0.01f));

        }
    }
}
