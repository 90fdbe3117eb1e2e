/*
 * Models a pickup that fades in over its first updates and is drawn as line art. Update only
 * advances count. Draw turns count into an alpha value, draws a solid outer ring, then adds
 * markings chosen by prizekind through independent if blocks. A kind can match several blocks, so
 * its markings stack. Every shape goes into the caller's LineBatch, so Draw must run between that
 * batch's Begin and End.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Epsilon
{
    class Prize
    {
        /// <summary>
        /// Null matches none of the marking blocks, so a Null prize shows only the outer ring.
        /// </summary>
        public enum prize_kind { Null, DoubleFire, TripleFire, DoubleSpeedFire, TripleSpeedFire, Laser, SpeedLaser, MegaLaser, Energy50, Energy100, Shield50, Shield100, MegaShot, MegaShot2, MegaFire, MegaFire2 };

        public prize_kind prizekind;
        public Vector2 position;
        public int wave;
        public int count;
        public Color color;
        public bool dead;

        public Prize(Vector2 position, Prize.prize_kind prizekind, int wave, Color color)
        {
            this.position = position;
            this.prizekind = prizekind;
            this.wave = wave;
            this.color = color;
            this.count = 0;
            this.dead = false;
        }

        /// <summary>
        /// count rises by one per update with no upper bound, so it sets the fade-in timing and
        /// also keeps growing after the prize is fully opaque.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            this.count++;
        }

        /// <summary>
        /// When editor is true, count is overwritten with 25. The prize then draws fully opaque,
        /// and any later Update continues counting from 25.
        /// </summary>
        public virtual void Draw(GameTime gameTime, LineBatch lineBatch, bool editor)
        {
            Color col;
            if (editor == true)
                count = 25;
            // Above 25 the stored color is used at full opacity. Otherwise alpha is count * 0.04:
            // count 10 gives 0.4 and count 25 gives 1.0. The float overload divides each channel
            // by 255 to bring it into the 0–1 range.
            if (count > 25)
                col = new Color(this.color.R, this.color.G, this.color.B);
            else
                col = new Color(this.color.R / 255f, this.color.G / 255f, this.color.B / 255f, count * 0.04f);
            // A new circle polygon is built on every call and positioned at the prize, so no
            // geometry is kept between frames.
            VectorPolygon circle = VectorPolygon.CreateCircle(position, 16, 5);
            lineBatch.DrawPolygon(circle, col);
            // The speed and mega kinds get an extra dashed ring just inside the outer one. With
            // the markings below, MegaShot gets both this ring and a cross, and MegaFire gets this
            // ring and a small dashed centre circle.
            if (prizekind == Prize.prize_kind.MegaFire2 || prizekind == Prize.prize_kind.MegaFire || prizekind == Prize.prize_kind.MegaShot || prizekind == Prize.prize_kind.DoubleSpeedFire || prizekind == Prize.prize_kind.TripleSpeedFire || prizekind == Prize.prize_kind.SpeedLaser || prizekind == Prize.prize_kind.MegaLaser)
            {
                circle = VectorPolygon.CreateCircle(this.position, 13, 5);
                lineBatch.DrawPolygon(circle, col, true);
            }
            // Two pairs of vertical bars, at x offsets ±4 and ±5, each span y −6 to 6. The close
            // pairs render as two thick strokes.
            if (prizekind == Prize.prize_kind.DoubleFire || prizekind == Prize.prize_kind.DoubleSpeedFire)
            {
                lineBatch.DrawLine(this.position + new Vector2(-4f, -6f), this.position + new Vector2(-4f, 6f), col);
                lineBatch.DrawLine(this.position + new Vector2(4f, -6), this.position + new Vector2(4f, 6), col);
                lineBatch.DrawLine(this.position + new Vector2(-5f, -6f), this.position + new Vector2(-5f, 6f), col);
                lineBatch.DrawLine(this.position + new Vector2(5f, -6f), this.position + new Vector2(5f, 6f), col);
            }
            // These are the double-fire bars plus a centre bar at x 0. The centre line is issued
            // twice at the same coordinates, so it is batched twice.
            if (prizekind == Prize.prize_kind.TripleFire || prizekind == Prize.prize_kind.TripleSpeedFire)
            {
                lineBatch.DrawLine(this.position + new Vector2(0f, -6f), this.position + new Vector2(0f, 6f), col);
                lineBatch.DrawLine(this.position + new Vector2(0f, -6f), this.position + new Vector2(0f, 6f), col);
                lineBatch.DrawLine(this.position + new Vector2(-4f, -6), this.position + new Vector2(-4f, 6), col);
                lineBatch.DrawLine(this.position + new Vector2(4f, -6), this.position + new Vector2(4f, 6), col);
                lineBatch.DrawLine(this.position + new Vector2(-5, -6), this.position + new Vector2(-5, 6), col);
                lineBatch.DrawLine(this.position + new Vector2(5, -6), this.position + new Vector2(5, 6), col);
            }
            // Two parallel diagonals are offset by one unit, giving a thick slanted stroke for the
            // laser kinds.
            if (prizekind == Prize.prize_kind.Laser || prizekind == Prize.prize_kind.SpeedLaser || prizekind == Prize.prize_kind.MegaLaser)
            {
                lineBatch.DrawLine(this.position + new Vector2(-6f, -6f), this.position + new Vector2(6f, 6f), col);
                lineBatch.DrawLine(this.position + new Vector2(-7f, -7f), this.position + new Vector2(5f, 5f), col);
            }
            // A dashed inner circle marks Shield50. Shield100 below adds a solid smaller circle
            // inside the same dashed ring.
            if (prizekind == Prize.prize_kind.Shield50)
            {
                circle = VectorPolygon.CreateCircle(this.position, 12, 5);
                lineBatch.DrawPolygon(circle, col, true);
            }
            // Two diagonals from ±6 cross at the centre, forming an X for both MegaShot kinds.
            if (prizekind == Prize.prize_kind.MegaShot || prizekind == Prize.prize_kind.MegaShot2)
            {
                lineBatch.DrawLine(this.position + new Vector2(-6, -6), this.position + new Vector2(6, 6), col);
                lineBatch.DrawLine(this.position + new Vector2(6, -6), this.position + new Vector2(-6, 6), col);
            }
            if (prizekind == Prize.prize_kind.Shield100)
            {
                circle = VectorPolygon.CreateCircle(this.position, 12, 5);
                lineBatch.DrawPolygon(circle, col, true);
                circle = VectorPolygon.CreateCircle(this.position, 7, 5);
                lineBatch.DrawPolygon(circle, col);
            }
            // Only MegaFire gets this small dashed circle, which tells it apart from MegaFire2.
            if (prizekind == Prize.prize_kind.MegaFire)
            {
                circle = VectorPolygon.CreateCircle(this.position, 4, 5);
                lineBatch.DrawPolygon(circle, col, true);
            }
            // The first two segments form a small plus sign left of centre. The remaining segments
            // are stroked glyph shapes to its right, built from separate start and end points
            // rather than a polygon.
            if (prizekind == Prize.prize_kind.Energy50)
            {
                lineBatch.DrawLine(this.position + new Vector2(-8f, 0f), this.position + new Vector2(-4f, 0f), col);
                lineBatch.DrawLine(this.position + new Vector2(-6f, -4f), this.position + new Vector2(-6f, 4f), col);
                lineBatch.DrawLine(this.position + new Vector2(1f, -7f), this.position + new Vector2(-3f, -7f), col);
                lineBatch.DrawLine(this.position + new Vector2(-3, -7), this.position + new Vector2(-3, -3), col);
                lineBatch.DrawLine(this.position + new Vector2(-3f, -3f), this.position + new Vector2(1f, -3f), col);
                lineBatch.DrawLine(this.position + new Vector2(1f, -3), this.position + new Vector2(1, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(1, 7), this.position + new Vector2(-3, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(3, -7), this.position + new Vector2(7, -7), col);
                lineBatch.DrawLine(this.position + new Vector2(7, -7), this.position + new Vector2(7, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(7, 7), this.position + new Vector2(3, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(3, 7), this.position + new Vector2(3, -7), col);
            }
            // The plus sign matches Energy50. Three narrower glyph shapes follow, spaced from x −2
            // to 8 so all fit within the outer ring.
            if (prizekind == Prize.prize_kind.Energy100)
            {
                lineBatch.DrawLine(this.position + new Vector2(-8f, 0f), this.position + new Vector2(-4f, 0f), col);
                lineBatch.DrawLine(this.position + new Vector2(-6f, -4f), this.position + new Vector2(-6f, 4f), col);
                lineBatch.DrawLine(this.position + new Vector2(-2f, -7f), this.position + new Vector2(-2f, 7f), col);
                lineBatch.DrawLine(this.position + new Vector2(0f, -7f), this.position + new Vector2(3f, -7f), col);
                lineBatch.DrawLine(this.position + new Vector2(3, -7), this.position + new Vector2(3, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(3, 7), this.position + new Vector2(0, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(0, 7), this.position + new Vector2(0, -7), col);
                lineBatch.DrawLine(this.position + new Vector2(5, -7), this.position + new Vector2(8, -7), col);
                lineBatch.DrawLine(this.position + new Vector2(8, -7), this.position + new Vector2(8, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(8, 7), this.position + new Vector2(5, 7), col);
                lineBatch.DrawLine(this.position + new Vector2(5, 7), this.position + new Vector2(5, -7), col);
            }
        }
    }
}
