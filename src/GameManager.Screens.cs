using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;

namespace Epsilon
    {
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public partial class GameManager : Microsoft.Xna.Framework.DrawableGameComponent
        {
        /// <summary>
        /// Update controls in Options layout
        /// </summary>
        /// <param name="gameTime">Game timer instance</param>
        public void UpdateOptions(GameTime gameTime)
            {
            // Runs one frame of the options screen. The world keeps animating behind it, and a
            // mouse release over a button applies that button's setting at once.
            bool clicked = false, clear_buttons = false;

            // menu_count advances once per frame and drives the drift below. With a step of 0.05
            // rad the cos/sin cycle repeats about every 126 frames, moving the world by up to ±0.2
            // in x and ±0.4 in y per frame.
            menu_count++;

            MoveWorld(-0.2f * (float)Math.Cos(menu_count * 0.05f), 0.4f * (float)Math.Sin(menu_count * 0.05f));
            UpdateEnemys(gameTime);
            UpdateEnemysEmmiters(gameTime);
            UpdateShots(gameTime);

            //particles
            for (int c = 0; c < partList.Count; c++)
                {
                // RemoveAt(c--) steps the index back, so the element that slides into slot c is
                // not skipped.
                particle P = partList[c];
                P.Update(gameTime);
                if (P.lifetime == 0)
                    partList.RemoveAt(c--);
                }

            // The ship is pinned at the origin every frame while a menu screen is shown.
            ship.position = new Vector2(0, 0);

            //esc
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && esc_pr == false)
                esc_pr = true;
            // Escape acts on release, with esc_pr latched on press, so one keystroke gives one
            // action. esc_pr is cleared here so the main menu, which quits on the same release
            // pattern, does not see the latch and exit.
            if (Keyboard.GetState().IsKeyUp(Keys.Escape) && esc_pr == true)
                {
                s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                butList.Clear();
                // The config is written before it is read back, so the reload sees the settings
                // changed on this screen.
                SaveCfg();
                LoadCfg();
                screen = screen_kind.Menu;
                CreateMenu();
                esc_pr = false;
      
                // Skipped when the menu track is already playing, so it does not restart from the
                // beginning.
                if (playing_track!="menu")
                    {
                    MediaPlayer.Play(menu_music);
                    MediaPlayer.Volume = MusicVolume * 0.01f;
                    MediaPlayer.IsRepeating =true;
                    playing_track = "menu";
                    }
                }

            // A click is the frame the left button is seen released after a press, so holding the
            // button down triggers nothing.
            if (Mouse.GetState().LeftButton == ButtonState.Pressed && LBPressed == false)
                LBPressed = true;
            if (Mouse.GetState().LeftButton == ButtonState.Released && LBPressed == true)
                {
                LBPressed = false;
                clicked = true;
                }
            for (int c = 0; c < butList.Count; c++)
                {
                Button B = butList[c];
                B.collided = false;
                // Buttons live in an 800x600 layout with position as the top-left corner. The
                // mouse is scaled into that layout by k_width/k_height and compared with the
                // button centre. At 1600x1200 (k = 2) the mouse at (300, 470) maps to (150, 235),
                // the centre of a button at (20, 220) sized (260, 30), so it hits.
                if (Math.Abs(B.position.X - ((Mouse.GetState().X) / k_width) + B.size.X / 2) < B.size.X / 2 &&
                    Math.Abs(B.position.Y - ((Mouse.GetState().Y) / k_height) + B.size.Y / 2) < B.size.Y / 2)
                    B.collided = true;
                if (clicked && B.collided && B.text == "Main Menu")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    butList.Clear();

                    SaveCfg();
                    LoadCfg();

                    screen = screen_kind.Menu;
                    CreateMenu();
                    if (playing_track!="menu")
                        {
                        MediaPlayer.Play(menu_music);
                        MediaPlayer.Volume = MusicVolume * 0.01f;
                        MediaPlayer.IsRepeating =true;
                        playing_track = "menu";
                        }
                    }
                if (clicked && B.collided && B.text == "+")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    // Steps of 10 with these bounds keep a volume that starts on a multiple of 10
                    // between 0 and 100. MediaPlayer.Volume takes 0 to 1, hence the factor 0.01.
                    if (B.tag == 2 && MusicVolume <= 90)
                        {
                        MusicVolume += 10;

                        MediaPlayer.Volume = MusicVolume * 0.01f;
                        }
                    if (B.tag == 3 && SoundVolume <= 90)
                        {
                        SoundVolume += 10;
                        }
                    if (B.tag == 4)//Fullscreen
                        {
                        mGraphics.IsFullScreen = true;
                        mGraphics.ApplyChanges();
                        }
                    if (B.tag == 5)
                        {
                        tv_shader = true;
                        }
                    // gfx_quality stays within 0 to 2.
                    if (B.tag == 6 && gfx_quality < 2)
                        gfx_quality += 1;
                        
                    // Picks the entry after the one matching the current back buffer. If the
                    // current size is the last entry or not in resolutions, the size stays as is,
                    // but the buffers below are still rebuilt.
                    if (B.tag == 1)//Resolution
                        {
                        bool found = false;
                        foreach (Vector2 res in resolutions)
                            {
                            if (found)
                                {
                                mGraphics.PreferredBackBufferWidth = (int)res.X;
                                mGraphics.PreferredBackBufferHeight = (int)res.Y;
                                mGraphics.ApplyChanges();
                                break;
                                }
                            if (mGraphics.PreferredBackBufferWidth == res.X && mGraphics.PreferredBackBufferHeight == res.Y)
                                found = true;
                            }
                        bloomComponent.ReInit();

                        // The render target and resolve texture are sized to the back buffer, so
                        // they are disposed and recreated at the new size. This must follow
                        // ApplyChanges, so PresentationParameters already holds the new size.
                        rTrg.Dispose();
                        colorBuffer.Dispose();
                        PresentationParameters pp = GraphicsDevice.PresentationParameters;
                        width = pp.BackBufferWidth;
                        height = pp.BackBufferHeight;
                        SurfaceFormat format = pp.BackBufferFormat;
                        rTrg = new RenderTarget2D(GraphicsDevice, width, height, 1, format);
                        colorBuffer = new ResolveTexture2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, pp.BackBufferFormat);
                        

                        // Scale from the 800x600 layout to the screen; 1024x768 gives 1.28 on both
                        // axes.
                        k_width = width / 800.0f;
                        k_height = height / 600.0f;
                        }
                    }

                if (clicked && B.collided && B.text == "-")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    if (B.tag == 2 && MusicVolume >= 10)
                        {
                        MusicVolume -= 10;

                        MediaPlayer.Volume = MusicVolume * 0.01f;
                        }
                    if (B.tag == 3 && SoundVolume >= 10)
                        {
                        SoundVolume -= 10;
                        }
                    if (B.tag == 1)//Resolution
                        {
                        bool found = false;
                        // Walks resolutions backwards, so it picks the previous entry. The first
                        // entry has no predecessor and leaves the size unchanged.
                        for (int c1 = resolutions.Count-1; c1 >= 0; c1--)
                            {
                            Vector2 res = resolutions[c1];
                            if (found)
                                {
                                mGraphics.PreferredBackBufferWidth = (int)res.X;
                                mGraphics.PreferredBackBufferHeight = (int)res.Y;
                                mGraphics.ApplyChanges();
                                break;
                                }
                            if (mGraphics.PreferredBackBufferWidth == res.X && mGraphics.PreferredBackBufferHeight == res.Y)
                                found = true;
                            }
                        bloomComponent.ReInit();

                        rTrg.Dispose();
                        colorBuffer.Dispose();
                        PresentationParameters pp = GraphicsDevice.PresentationParameters;
                        width = pp.BackBufferWidth;
                        height = pp.BackBufferHeight;
                        SurfaceFormat format = pp.BackBufferFormat;
                        rTrg = new RenderTarget2D(GraphicsDevice, width, height, 1, format);
                        colorBuffer = new ResolveTexture2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, 1, pp.BackBufferFormat);

                        k_width = width / 800.0f;
                        k_height = height / 600.0f;
                        }
                    if (B.tag == 4)//Fullscreen
                        {
                        mGraphics.IsFullScreen = false;
                        mGraphics.ApplyChanges();
                        }
                    if (B.tag == 5)
                        {
                        tv_shader = false;
                        }
                    if (B.tag == 6 && gfx_quality >0)
                        gfx_quality-=1;
                    }
                }
            if (clear_buttons)
                butList.Clear();
            }

        /// <summary>
        /// Update controls in Level Selecion mode
        /// </summary>
        /// <param name="gameTime">Game timer instance</param>
        public void UpdateSelectLevel(GameTime gameTime)
            {
            // Runs one frame of level selection. Any clicked button other than "Main Menu" starts
            // a new game at level 1, with the difficulty named by its text.
            bool clicked = false, clear_buttons = false;

            menu_count++;

            MoveWorld(-0.2f * (float)Math.Cos(menu_count * 0.05f), 0.4f * (float)Math.Sin(menu_count * 0.05f));
            UpdateEnemys(gameTime);
            UpdateEnemysEmmiters(gameTime);
            UpdateShots(gameTime);

            //particles
            for (int c = 0; c < partList.Count; c++)
                {
                particle P = partList[c];
                P.Update(gameTime);
                if (P.lifetime == 0)
                    partList.RemoveAt(c--);
                }

            ship.position = new Vector2(0, 0);

            //esc
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && esc_pr == false)
                esc_pr = true;
            if (Keyboard.GetState().IsKeyUp(Keys.Escape) && esc_pr == true)
                {
                s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                butList.Clear();
                screen = screen_kind.Menu;
                CreateMenu();
                // Cleared so the main menu's Escape-to-exit does not fire on this same release.
                esc_pr = false;

                if (playing_track!="menu")
                    {
                    MediaPlayer.Play(menu_music);
                    MediaPlayer.Volume = MusicVolume * 0.01f;
                    MediaPlayer.IsRepeating =true;
                    playing_track = "menu";
                    }
                }

            if (Mouse.GetState().LeftButton == ButtonState.Pressed && LBPressed == false)
                LBPressed = true;
            if (Mouse.GetState().LeftButton == ButtonState.Released && LBPressed == true)
                {
                LBPressed = false;
                clicked = true;
                }
            for (int c = 0; c < butList.Count; c++)
                {
                Button B = butList[c];
                B.collided = false;
                if (Math.Abs(B.position.X - ((Mouse.GetState().X) / k_width) + B.size.X / 2) < B.size.X / 2 &&
                    Math.Abs(B.position.Y - ((Mouse.GetState().Y) / k_height) + B.size.Y / 2) < B.size.Y / 2)
                    B.collided = true;
                if (clicked && B.collided && B.text == "Main Menu")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    butList.Clear();
                    screen = screen_kind.Menu;
                    CreateMenu();

                    if (playing_track!="menu")
                        {
                        MediaPlayer.Play(menu_music);
                        MediaPlayer.Volume = MusicVolume * 0.01f;
                        MediaPlayer.IsRepeating =true;
                        playing_track = "menu";
                        }
                    }
                if (clicked && B.collided && B.text != "Main Menu")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    level = 1;
                    SwitchLevel(1);
                    screen = screen_kind.Gameplay;
                    // The list is emptied after the loop instead of here.
                    clear_buttons = true;

                    if (playing_track!="music1")
                        {
                        MediaPlayer.Play(music1);
                        MediaPlayer.Volume = MusicVolume * 0.01f;
                        MediaPlayer.IsRepeating =true;
                        playing_track = "music1";
                        }

                    // A button whose text matches none of these keeps the ship's previous lives
                    // and energy and the previous score.
                    if (B.text == "Easy")
                        {
                        ship.lives = 5;
                        ship.energy_level = 2;
                        disp_score = 0;
                        score = 0;
                        }
                    if (B.text == "Normal")
                        {
                        ship.lives = 4;
                        ship.energy_level = 1;
                        disp_score = 0;
                        score = 0;
                        }
                    if (B.text == "Hard")
                        {
                        ship.lives = 2;
                        ship.energy_level = 0;
                        disp_score = 0;
                        score = 0;
                        }

                    // Must follow the difficulty branches, which set energy_level.
                    ship.ApplyLevel(1, ship.energy_level);
                    }
                }
            if (clear_buttons)
                butList.Clear();
            }

        /// <summary>
        /// Update controls in Main Menu mode
        /// </summary>
        /// <param name="gameTime">Game timer instance</param>
        public void UpdateMenu(GameTime gameTime)
            {
            bool clicked = false, clear_buttons = false;

            menu_count++;

            MoveWorld(-0.2f * (float)Math.Cos(menu_count * 0.05f), 0.4f * (float)Math.Sin(menu_count * 0.05f));
            UpdateEnemys(gameTime);
            UpdateEnemysEmmiters(gameTime);
            UpdateShots(gameTime);

            //particles
            for (int c = 0; c < partList.Count; c++)
                {
                particle P = partList[c];
                P.Update(gameTime);
                if (P.lifetime == 0)
                    partList.RemoveAt(c--);
                }

            ship.position = new Vector2(0, 0);

            //esc
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && esc_pr == false)
                esc_pr = true;
            if (Keyboard.GetState().IsKeyUp(Keys.Escape) && esc_pr == true)
                {
                // Escape on the main menu quits without SaveCfg, unlike the Exit button.
                Game.Exit();
                esc_pr = false;
                }

            if (Mouse.GetState().LeftButton == ButtonState.Pressed && LBPressed == false)
                LBPressed = true;
            if (Mouse.GetState().LeftButton == ButtonState.Released && LBPressed == true)
                {
                LBPressed = false;
                clicked = true;
                }
            for (int c = 0; c < butList.Count; c++)
                {
                Button B = butList[c];
                B.collided = false;
                if (Math.Abs(B.position.X - ((Mouse.GetState().X)/k_width)+B.size.X/2) < B.size.X/2 &&
                    Math.Abs(B.position.Y - ((Mouse.GetState().Y)/k_height)+B.size.Y/2) < B.size.Y/2)
                    B.collided = true;
                if (clicked && B.collided && B.text == "Exit")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    // Settings are written before the game shuts down.
                    SaveCfg();
                    Game.Exit();
                    }
                if (clicked && B.collided && B.text == "Start Game")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    butList.Clear();
                    CreateSelectLevel();
                    screen = screen_kind.SelectLevel;
                    }
                if (clicked && B.collided && B.text == "Options")
                    {
                    s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                    butList.Clear();
                    CreateOptions();
                    screen = screen_kind.Options;
                    }
                }
            if (clear_buttons)
                butList.Clear();
            }

        /// <summary>
        /// Update gameplay / editor controls
        /// </summary>
        /// <param name="gameTime">Game timer instance</param>
        public void UpdateGameplay(GameTime gameTime)
            {
            // start_count gains 4 per frame, so from 0 it passes 99 on the 25th frame. Emitters,
            // enemies and mines stay still until then.
            start_count += 4;
            count += 1;

            // The shown score counts up 5 per frame towards score. A gap that is not a multiple of
            // 5 ends up to 4 above it.
            if (disp_score < score)
                disp_score += 5;
            if (disp_score % 5000 == 0 && disp_score > 0)
                {
                // Raising score by 10 lets disp_score move past the multiple on the next frame.
                // Otherwise, with score = 5000 and disp_score = 5000, the extra life would be
                // granted every frame.
                score += 10;
                ship.lives += 1;
                scorefxList.Add(new ScoreFX(ship.position, "Extra Life", Color.Gold));
                }
            // The credits level ends after 3300 updates (55 s at 60 updates per second) and
            // returns to level selection. This is skipped in the editor.
            if (level == 31 && count > (60 * 55) && !editor)//Credits : end of game
                {
                SwitchLevel(0);
                pause = false;
                level = 0;
                butList.Clear();
                CreateSelectLevel();
                screen = screen_kind.SelectLevel;
                }

            //scorefx
            for (int c = 0; c < scorefxList.Count; c++)
                {
                ScoreFX sf = scorefxList[c];
                sf.Update(gameTime);
                // Score popups are dropped once their count passes 100.
                if (sf.count > 100)
                    scorefxList.RemoveAt(c--);
                }

            if (editor)
                {
                // In the editor only enemies are updated. Shots, walls, prizes and particles stay
                // frozen.
                foreach (Enemy E in enemysList)
                    E.Update(gameTime);
                EditorControls();
                }
            else
                {
                if (!pause)
                    {
                    // The level counts as completed once the last wave is passed with the ship
                    // alive. comp_count then runs up to 85 and stops.
                    if (wave > max_wave && !completed && !ship.dead)
                        {
                        completed = true;
                        comp_count = 0;
                        }
                    if (completed && (comp_count < 85))
                        comp_count += 1;
                    if (ship.dead && ship.hit_count > 0)
                        ship.hit_count -= 1;

                    // Player input and ship movement run only while the ship is alive, on the
                    // gameplay screen, and below level 31, the credits level.
                    if (!ship.dead && screen == screen_kind.Gameplay && (level < 31))
                        {
                        Controls();
                        ship.Update(gameTime);
                        Fill_Grafs();
                        }

                    if (start_count > 99)
                        {
                        UpdateEnemysEmmiters(gameTime);
                        UpdateEnemys(gameTime);
                        UpdateMines(gameTime);
                        }
                    UpdateTrigers(gameTime);

                    foreach (Wall W in wallsList)
                        W.Update(gameTime);

                    UpdatePrizes(gameTime);
                    UpdateShots(gameTime);
                    UpdateLasers(gameTime);

                    UpdateFX(gameTime);

                    //particles
                    for (int c = 0; c < partList.Count; c++)
                        {
                        particle P = partList[c];
                        P.Update(gameTime);
                        if (P.lifetime == 0)
                            partList.RemoveAt(c--);
                        }
                    }

                // The pause buttons are handled both while paused and while the ship is dead.
                if (pause || ship.dead)
                    {
                    bool clicked = false, clear_buttons = false;

                    if (Mouse.GetState().LeftButton == ButtonState.Pressed && LBPressed == false)
                        LBPressed = true;
                    if (Mouse.GetState().LeftButton == ButtonState.Released && LBPressed == true)
                        {
                        LBPressed = false;
                        clicked = true;
                        }

                    for (int c = 0; c < butList.Count; c++)
                        {
                        Button B = butList[c];
                        B.collided = false;
                        if (Math.Abs(B.position.X - ((Mouse.GetState().X) / k_width) + B.size.X / 2) < B.size.X / 2 &&
                            Math.Abs(B.position.Y - ((Mouse.GetState().Y) / k_height) + B.size.Y / 2) < B.size.Y / 2)
                            B.collided = true;
                        if (clicked && B.collided && B.text == "Resume Game")
                            {
                            s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                            clear_buttons = true;
                            pause = false;
                            }
                        if (clicked && B.collided && B.text == "Exit")
                            {
                            s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);

                            // Exit here leaves the level for level selection; it does not quit the
                            // game.
                            SwitchLevel(0);
                            pause = false;
                            level = 0;
                            butList.Clear();
                            CreateSelectLevel();
                            screen = screen_kind.SelectLevel;
                            }
                        if (clicked && B.collided && B.text == "Restart Level")
                            {
                            s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);
                            // Restart reloads the current level number.
                            SwitchLevel(level);
                            clear_buttons = true;
                            pause = false;
                            }
                        if (clicked && B.collided && B.text == "+")
                            {
                            s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);
                            if (B.tag == 2 && MusicVolume <= 90)
                                {
                                MusicVolume += 10;
                                MediaPlayer.Volume = MusicVolume * 0.01f;
                                }
                            if (B.tag == 3 && SoundVolume <= 90)
                                {
                                SoundVolume += 10;
                                }
                            }
                        if (clicked && B.collided && B.text == "-")
                            {
                            s_prize.Play(SoundVolume * 0.01f, 1.0f, 0);
                            if (B.tag == 2 && MusicVolume >= 10)
                                {
                                MusicVolume -= 10;

                                MediaPlayer.Volume = MusicVolume * 0.01f;
                                }
                            if (B.tag == 3 && SoundVolume >= 10)
                                {
                                SoundVolume -= 10;
                                }
                            }
                        }
                    if (clear_buttons)
                        {
                        butList.Clear();
                        // The menu is rebuilt only if screen is already Menu. Otherwise resuming
                        // leaves no buttons.
                        if (screen == screen_kind.Menu)
                            CreateMenu();
                        }
                    }
                }

          
            // In the editor, Escape saves the level and quits on key-down, before the release
            // logic below runs. Level 7 saves to "levels/7.blv".
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && esc_pr == false)
                {
                esc_pr = true;
                if (editor)
                    {
                    SaveLevel(String.Format("levels/{0}.blv", level));
                    Game.Exit();
                    }
                }
            if (Keyboard.GetState().IsKeyUp(Keys.Escape) && esc_pr == true)
                {
                // Pause toggles only while alive on the gameplay screen; otherwise the release
                // just clears the latch. Pausing builds the menu with tag 2 buttons for music
                // volume and tag 3 for sound, matching the checks above.
                if (screen == screen_kind.Gameplay && !ship.dead)
                    {
                    pause = !pause;
                    if (pause)
                        {
                        butList.Add(new Button(new Vector2(20, 220), new Vector2(260, 30), "Resume Game", 0));
                        butList.Add(new Button(new Vector2(20, 280), new Vector2(260, 30), "Exit", 0));
                        
                        butList.Add(new Button(new Vector2(476, 400), new Vector2(35, 30), "+", 2));
                        butList.Add(new Button(new Vector2(430, 400), new Vector2(35, 30), "-", 2));
                        butList.Add(new Button(new Vector2(476, 460), new Vector2(35, 30), "+", 3));
                        butList.Add(new Button(new Vector2(430, 460), new Vector2(35, 30), "-", 3));
                        }
                    else
                        butList.Clear();
                    }
                esc_pr = false;
                }



            // Space while paused quits the whole game, saving the level first in the editor. It is
            // checked on every frame it is held, not on release.
            if (pause && Keyboard.GetState().IsKeyDown(Keys.Space))
                {
                if (editor)
                    SaveLevel(String.Format("levels/{0}.blv", level));
                Game.Exit();
                }

            }

        /// <summary>
        /// Draw current screen layout
        /// </summary>
        public override void Draw(GameTime gameTime)
            {
            // The editor always draws the gameplay view, whatever screen is set.
            if (screen == screen_kind.Gameplay || editor)
                DrawGameplay(gameTime);

            if (screen == screen_kind.Menu)
                DrawMenu(gameTime);

            if (screen == screen_kind.SelectLevel)
                DrawSelectLevel(gameTime);

            if (screen == screen_kind.Options)
                DrawOptions(gameTime);

            if (!editor)
                {
                // With mb_enabled off the blend alpha is 0, so the previous frame adds nothing.
                byte mb_alpha = 0;

                if (mb_enabled)
                    mb_alpha = 240;

                spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None);
                // colorBuffer still holds the previous frame here. Drawn at alpha 240 of 255, it
                // covers about 94% of the new frame and leaves a trail.
                spriteBatch.Draw(colorBuffer, Vector2.Zero, new Color(255, 255, 255, mb_alpha));
                spriteBatch.End();

                // The blended result becomes the previous frame for the next Draw, so trails build
                // up over frames.
                GraphicsDevice.ResolveBackBuffer(colorBuffer);

                spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
                // Blend mode None writes the resolved image back unchanged, so the next steps
                // start from it.
                spriteBatch.Draw(colorBuffer, Vector2.Zero, Color.White);//original image
                spriteBatch.End();

                if (tv_shader)
                    {
                    count_tv++;
                    // Timer advances 0.01 per frame.
                    scanEffect.Parameters["Timer"].SetValue(count_tv * 0.01f);
                    scanEffect.Begin();
                    // SaveState restores the device state when the batch ends.
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred , SaveStateMode.SaveState);
                    EffectPass pass = scanEffect.CurrentTechnique.Passes[0];
                    pass.Begin();

                    // Source and destination cover the full back-buffer size, which is the size
                    // colorBuffer is created with.
                    spriteBatch.Draw(colorBuffer, new Rectangle(0, 0, width, height),
                    new Rectangle(0, 0, width, height),
                    new Color(255, 255, 255));

                    pass.End();

                    spriteBatch.End();
                    scanEffect.End();
                    }
                }
            base.Draw(gameTime);
            }
        }
    }
