/*
 * Draws the three non-gameplay screens of GameManager: the main menu, the game mode selection
 * screen and the options screen. Each method draws its layers in the same order. First comes the
 * starfield through spriteBatch, then a scrolling double grid and a hexagonal cursor through
 * lineBatch, then text in a second spriteBatch pass, then the buttons in butList, and last the
 * bloom when bloom_enable is set. Each method begins and ends every batch it opens itself. The
 * grid offsets, menu_count, the object lists and the settings shown on screen are only read here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Epsilon
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public partial class GameManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Besides the grid and cursor, the main menu draws live game objects (enemies of the
        /// current wave, shots, particles and walls) behind the title text, so the menu shows the
        /// scene as it stands.
        /// </summary>
        public void DrawMenu(GameTime gameTime)
        {
            Color color = new Color();
            color.R = 20 ;
            color.G = 220;
            color.B = 220;
            color.A = 40;

            // The starfield goes in its own sprite batch before any lines, so it stays behind the
            // grid and everything else.
            spriteBatch.Begin();
            starfield.Draw(spriteBatch, starTexture, k_width, k_height);
            spriteBatch.End();

            lineBatch.Begin();
            // Draws two overlaid grids with 21 lines per axis. The 40-unit grid spans 0 to 800 (x
            // = 20 gives 800), and the 45-unit grid reaches 900, past the 800 by 600 area. For
            // example, x = 3 places horizontal lines at 120 + offset_y and 135 + offset_y.
            // Vertical lines subtract offset_x, so the two offsets scroll the grid in opposite
            // screen senses on each axis.
            for (int x = 0; x < 21; x++)
            {
                // The colour is reset on every pass because the second half of the loop changes
                // it. This keeps the first pair of lines blue, while the second pair is a fainter
                // cyan-green.
                color.R = 20;
                color.G = 20;
                color.B = 220;
                color.A = 20;

                lineBatch.DrawLine(new Vector2(0, x * 40 + offset_y),
                                           new Vector2(800, x * 40 + offset_y), color);

                lineBatch.DrawLine(new Vector2(x * 40 - offset_x, 0),
                                          new Vector2(x * 40 - offset_x, 600), color);

                color.R = 20;
                color.G = 220;
                color.B = 220;
                color.A = 30;

                lineBatch.DrawLine(new Vector2(0, x * 45 + offset_y),
                                           new Vector2(800, x * 45 + offset_y), color);

                lineBatch.DrawLine(new Vector2(x * 45 - offset_x, 0),
                                          new Vector2(x * 45 - offset_x, 600), color);
            }

            foreach (Enemy item in enemysList)
            {
                // Only enemies whose wave matches the current wave are drawn; the others stay in
                // enemysList.
                if (item.wave == wave) item.Draw(gameTime, lineBatch);
            }

            foreach (Shot item_s in shotsList)
            {
                item_s.Draw(gameTime, lineBatch);
            }
            foreach (particle item_p in partList)
            {
                item_p.Draw(gameTime, lineBatch);
            }
            foreach (Wall item_w in wallsList)
            {
                // A visible wall is drawn when it belongs to the current wave or has triger_id 0,
                // which keeps it on screen in every wave.
                if ((item_w.wave == wave || item_w.triger_id == 0) && !item_w.hidden) item_w.Draw(gameTime, lineBatch);
                // A hidden wall keeps being drawn while hide_count is below 100. The hidden test
                // is the opposite of the one in the line above, so a wall is drawn at most once
                // per frame.
                if (item_w.hide_count < 100 && item_w.hidden) item_w.Draw(gameTime, lineBatch);
            }

            // The cursor is two concentric six-sided polygons with radii 8 and 7. The mouse
            // position is divided by k_width and k_height, while text positions are multiplied by
            // them. This puts the cursor in the same fixed 800 by 600 coordinates the grid lines
            // use.
            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width,
                                        Mouse.GetState().Y / k_height), 8f, 6), Color.Gold, true);
            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width,
                                        Mouse.GetState().Y / k_height), 7f, 6), Color.Gold, true);
            lineBatch.End();


            spriteBatch.Begin();
            // The title rotation is -0.02 times cos(menu_count * 0.05). It rocks between -0.02 and
            // +0.02 radians and repeats about every 126 steps of menu_count (2π / 0.05). The
            // subtitle uses the same expression, so the two sway together.
            spriteBatch.DrawString(font, "Epsilon", new Vector2(20 * k_width, 40 * k_height), Color.RoyalBlue, -0.02F * (float)Math.Cos(menu_count * 0.05f),
                                     Vector2.Zero, 3.6f * k_width, SpriteEffects.None, 1);

            spriteBatch.DrawString(font, "by Sam Rivers", new Vector2(160f * k_width, 120f * k_height), Color.Salmon, -0.02F * (float)Math.Cos(menu_count * 0.05f),
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);

            spriteBatch.DrawString(font, "Pixel Forge Team 2010", new Vector2(20f * k_width, 520 * k_height), Color.Salmon, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, "www.pixelforge.example", new Vector2(20f * k_width, 560 * k_height), Color.RoyalBlue, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            spriteBatch.End();

            // Buttons are drawn after both batches have ended. Each button gets lineBatch,
            // spriteBatch, the font and the scale vector (k_width, k_height).
            foreach (Button item in butList)
            {
                item.Draw(gameTime, lineBatch, spriteBatch, font, new Vector2(k_width, k_height), true);
            }

            // Bloom is drawn last, so it comes after every other layer of the frame.
            if (bloom_enable) bloomComponent.Draw(gameTime);
            
        }

        /// <summary>
        /// The selection screen repeats the starfield, grid and cursor layers but draws no game
        /// objects. It adds only a title and the mode buttons.
        /// </summary>
        public void DrawSelectLevel(GameTime gameTime)
        {
            Color color = new Color();
            color.R = 20;
            color.G = 220;
            color.B = 220;
            color.A = 40;

            spriteBatch.Begin();
            starfield.Draw(spriteBatch, starTexture, k_width, k_height);
            spriteBatch.End();

            lineBatch.Begin();
            for (int x = 0; x < 21; x++)
            {
                color.R = 20;
                color.G = 20;
                color.B = 220;
                color.A = 20;

                lineBatch.DrawLine(new Vector2(0, x * 40 + offset_y),
                                           new Vector2(800, x * 40 + offset_y), color);

                lineBatch.DrawLine(new Vector2(x * 40 - offset_x, 0),
                                          new Vector2(x * 40 - offset_x, 600), color);

                color.R = 20;
                color.G = 220;
                color.B = 220;
                color.A = 30;

                lineBatch.DrawLine(new Vector2(0, x * 45 + offset_y),
                                           new Vector2(800, x * 45 + offset_y), color);

                lineBatch.DrawLine(new Vector2(x * 45 - offset_x, 0),
                                          new Vector2(x * 45 - offset_x, 600), color);
            }


            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width,
                                        Mouse.GetState().Y / k_height), 8f, 6), Color.Gold, true);
            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width,
                                        Mouse.GetState().Y / k_height), 7f, 6), Color.Gold, true);
            lineBatch.End();


            spriteBatch.Begin();
            spriteBatch.DrawString(font, "Select Game Mode", new Vector2(20 * k_width, 40 * k_height), Color.LightCoral, 0f,
                                     Vector2.Zero, 2.6f * k_width, SpriteEffects.None, 1);

            spriteBatch.End();

            foreach (Button item in butList)
            {
                // A button's tag is compared with finished_levels to choose the final flag passed
                // to Button.Draw. For example, with finished_levels = 2, buttons tagged 0, 1 and 2
                // get true and a button tagged 3 gets false.
                if (item.tag <= finished_levels)
                {
                    item.Draw(gameTime, lineBatch, spriteBatch, font, new Vector2(k_width, k_height), true);
                }
                else item.Draw(gameTime, lineBatch, spriteBatch, font, new Vector2(k_width, k_height), false);
            }

            if (bloom_enable) bloomComponent.Draw(gameTime);
            
        }


        /// <summary>
        /// The options screen shows current settings as gray labels at x 20 with salmon values
        /// beside them. Each row's y position is scaled by k_height.
        /// </summary>
        public void DrawOptions(GameTime gameTime)
        {
            Color color = new Color();
            color.R = 20;
            color.G = 220;
            color.B = 220;
            color.A = 40;

            spriteBatch.Begin();
            starfield.Draw(spriteBatch, starTexture, k_width, k_height);
            spriteBatch.End();

            lineBatch.Begin();
            for (int x = 0; x < 21; x++)
            {
                color.R = 20;
                color.G = 20;
                color.B = 220;
                color.A = 20;

                lineBatch.DrawLine(new Vector2(0, x * 40 + offset_y),
                                           new Vector2(800, x * 40 + offset_y), color);

                lineBatch.DrawLine(new Vector2(x * 40 - offset_x, 0),
                                          new Vector2(x * 40 - offset_x, 600), color);

                color.R = 20;
                color.G = 220;
                color.B = 220;
                color.A = 30;

                lineBatch.DrawLine(new Vector2(0, x * 45 + offset_y),
                                           new Vector2(800, x * 45 + offset_y), color);

                lineBatch.DrawLine(new Vector2(x * 45 - offset_x, 0),
                                          new Vector2(x * 45 - offset_x, 600), color);
            }


            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width, 
                                        Mouse.GetState().Y / k_height), 8f, 6), Color.Gold , true);
            lineBatch.DrawPolygon(VectorPolygon.CreateCircle(new Vector2(Mouse.GetState().X / k_width, 
                                        Mouse.GetState().Y / k_height), 7f, 6), Color.Gold, true);
            lineBatch.End();


            spriteBatch.Begin();
            // Shows the description of the default graphics adapter as reported by XNA.
            spriteBatch.DrawString(font, GraphicsAdapter.DefaultAdapter.Description, new Vector2(20 * k_width, 185 * k_height), Color.SandyBrown, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);

            spriteBatch.DrawString(font, "Resolution: ", new Vector2(20f * k_width, 225 * k_height), Color.Gray, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            // Shows the preferred back buffer size held by mGraphics, not a size measured from the
            // device.
            spriteBatch.DrawString(font, String.Format("{0} x {1}", mGraphics.PreferredBackBufferWidth, mGraphics.PreferredBackBufferHeight),
                                     new Vector2(230f * k_width, 225 * k_height), Color.Salmon, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);

            spriteBatch.DrawString(font, "Full Screen: ", new Vector2(20f * k_width, 275 * k_height), Color.Gray, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            string s = "Yes";
            // The full-screen and TV shader rows both default to "Yes" and switch to "No" only
            // when the matching flag is false.
            if (!mGraphics.IsFullScreen) s = "No";
            spriteBatch.DrawString(font, s,
                                     new Vector2(280f * k_width, 275 * k_height), Color.Salmon, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);

            spriteBatch.DrawString(font, "TV Shader:", new Vector2(20f * k_width, 325 * k_height), Color.Gray, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            s = "Yes";
            if (!tv_shader) s = "No";
            spriteBatch.DrawString(font, s,
                                     new Vector2(280f * k_width, 325 * k_height), Color.Salmon, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);

            // Maps gfx_quality to text: 0 gives "Low", 2 gives "High", and any other value,
            // including 1 or an out-of-range number, gives "Medium".
            s = "Medium";
            if (gfx_quality == 0) s = "Low";
            if (gfx_quality == 2) s = "High";
            spriteBatch.DrawString(font, "Graphics Quality: ", new Vector2(20f * k_width, 375 * k_height), Color.Gray, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s,
                                     new Vector2(280f * k_width, 375 * k_height), Color.Salmon, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);

            // Music volume is drawn at y 475, below sound volume at y 425, even though it comes
            // first in the code. Screen order follows the y values, not the call order.
            spriteBatch.DrawString(font, "Music Volume: ", new Vector2(20f * k_width, 475 * k_height), Color.Gray, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, String.Format("{0}", MusicVolume),
                                     new Vector2(280f * k_width, 475 * k_height), Color.Salmon, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);

            spriteBatch.DrawString(font, "Sound Volume: ", new Vector2(20f * k_width, 425 * k_height), Color.Gray, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, String.Format("{0}", SoundVolume),
                                     new Vector2(280f * k_width, 425 * k_height), Color.Salmon, 0f,
                                     Vector2.Zero, 1f * k_width, SpriteEffects.None, 1);


            // The "Options" heading is drawn in the same batch as the setting rows. Draw order
            // within this batch does not change what is visible, because no text overlaps.
            spriteBatch.DrawString(font, "Options", new Vector2(20 * k_width, 40 * k_height), Color.LightGreen, 0f,
                                     Vector2.Zero, 2.6f * k_width, SpriteEffects.None, 1);

            spriteBatch.End();

            foreach (Button item in butList)
            {

                    // Every options button is passed true, unlike the selection screen, which sets
                    // the flag from finished_levels.
                    item.Draw(gameTime, lineBatch, spriteBatch, font, new Vector2(k_width, k_height), true);
            }

            // As on the other screens, bloom is applied only when bloom_enable is set and comes
            // after the buttons.
            if (bloom_enable) bloomComponent.Draw(gameTime);
            
        }
    }
}
