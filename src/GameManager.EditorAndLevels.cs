/*
 * Runs the level editor and the level lifecycle for the game component. EditorControls reads
 * keyboard and mouse on each call to pick presets, place or erase walls, enemies, triggers,
 * waypoints and prizes on a 10-pixel grid, change the edited wave and trigger id, and pan every
 * object. SwitchLevel chains FreeLevel, LoadLevel, InitLevel and ApplyTrigers, and the middle
 * mouse button runs InitLevel then ApplyTrigers to leave the editor. ApplyTrigers, GoTrigers and
 * KillTrigers hide and reveal enemies and walls that share a trigger id and wave. Fill_Grafs and
 * Wp_Step rank waypoints by line-of-sight hops from the ship, and the Create methods fill butList
 * with menu buttons.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input; 


namespace Epsilon
{
    public partial class GameManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// Values are cast to byte and passed as a button's last constructor argument, as the Main
        /// Menu buttons below do with Menu, which is 0 as the first value.
        /// </summary>
        public enum screen_kind { Menu, Gameplay, Pause, SelectLevel, Options };

        #endregion

        #region Methods
        /// <summary>
        /// Handles one frame of editor input. Key presses are rate-limited by key_delay: the preset
        /// keys set it to 4, the wave and trigger keys set it to 15, and it is decremented once per
        /// call. A held key therefore repeats every few calls rather than every call. LBPressed
        /// carries the left button's state between calls, so objects are placed once on release
        /// instead of on every frame the button is held.
        /// </summary>
        public void EditorControls()
        {
            MouseState mouse_state = Mouse.GetState();

            if (Keyboard.GetState().IsKeyDown(Keys.Left) && key_delay < 0)
            {
                key_delay = 4;
                // Moves the selection to the previous preset. The loop needs no early exit because
                // the newly selected preset sits at an index already scanned. At index 0 nothing
                // changes.
                for (int i = 0; i < presetsList.Count; i++)
                {
                    Preset pr = presetsList[i];
                    if (pr.selected)
                        if (i > 0)
                        {
                            pr.selected = false;
                            pr = presetsList[i - 1];
                            pr.selected = true;
                            current_preset = pr;
                        }
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.Right) && key_delay < 0)
            {
                key_delay = 4;
                // Setting i to Count ends the scan. Without it the loop would reach the newly
                // selected next preset, find it selected and keep advancing to the end of the
                // list.
                for (int i = 0; i < presetsList.Count; i++)
                {
                    Preset pr = presetsList[i];
                    if (pr.selected)
                        if (i < presetsList.Count - 1)
                        {
                            pr.selected = false;
                            pr = presetsList[i + 1];
                            pr.selected = true;
                            i = presetsList.Count;
                            current_preset = pr;
                        }
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.Q) && key_delay < 0)
            {
                key_delay = 4;
                // Q and Z move the selection 20 presets back or forward, and only when that index
                // exists. For example, from index 25 Q selects 5, while from index 15 nothing
                // happens.
                for (int i = 0; i < presetsList.Count; i++)
                {
                    Preset pr = presetsList[i];
                    if (pr.selected)
                        if (i >= 20)
                        {
                            pr.selected = false;
                            pr = presetsList[i - 20];
                            pr.selected = true;
                            current_preset = pr;
                        }
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.Z) && key_delay < 0)
            {
                key_delay = 4;
                for (int i = 0; i < presetsList.Count; i++)
                {
                    Preset pr = presetsList[i];
                    if (pr.selected)
                        if (i < presetsList.Count - 20)
                        {
                            pr.selected = false;
                            pr = presetsList[i + 20];
                            pr.selected = true;
                            i = presetsList.Count;
                            current_preset = pr;
                        }
                }
            }



            // Leaving the editor resets the level state, which also sets wave back to 0.
            // ApplyTrigers here therefore hides the objects linked to wave 0 triggers.
            if (mouse_state.MiddleButton == ButtonState.Pressed)
            {
                editor = false;
                InitLevel();
                ApplyTrigers(wave);
            }

            // Positions are snapped with integer division to the centre of a 10-pixel cell. A
            // cursor at x 37 gives (37 / 10) * 10 + 5 = 35.
            if (current_preset.kind == Preset.obj_kind.Wall)
            {
                // On the first pressed frame the wall starts at the snapped cursor. The next check
                // also passes in that same frame, so node2 is snapped at once. It then follows the
                // cursor until release adds the wall to wallsList.
                if (mouse_state.LeftButton == ButtonState.Pressed && !LBPressed)
                {
                    LBPressed = true;
                    editor_wall = new Wall(new Vector2(((mouse_state.X / 10) * 10) + 5, ((mouse_state.Y / 10) * 10) + 5), new Vector2(mouse_state.X, mouse_state.Y), current_preset.color, triger_id, wave);
                }

                if (mouse_state.LeftButton == ButtonState.Pressed && LBPressed)
                {
                    editor_wall.node2.X = (mouse_state.X / 10) * 10 + 5;
                    editor_wall.node2.Y = (mouse_state.Y / 10) * 10 + 5;
                }

                if (mouse_state.LeftButton == ButtonState.Released && LBPressed)
                {
                    LBPressed = false;
                    wallsList.Add(editor_wall);
                    editor_wall = null;
                }

                // Erasing marks a wall in any wave as dead in three cases: either diagonal of a 10
                // by 10 square around the cursor crosses it, or a 5-radius circle at node1
                // overlaps a 10-radius circle at the cursor. The second loop removes the marked
                // walls, stepping i back so the element shifted into slot i is not skipped.
                if (mouse_state.RightButton == ButtonState.Pressed)
                {
                    foreach (Wall wa in wallsList)
                    {
                        Vector2 out_v;
                        if (Collision.LineLineIntersect(new Vector2(mouse_state.X - 5, mouse_state.Y - 5),
                        new Vector2(mouse_state.X + 5, mouse_state.Y + 5), wa.node1, wa.node2, out out_v))
                        {
                            wa.dead = true;
                        }
                        if (Collision.LineLineIntersect(new Vector2(mouse_state.X + 5, mouse_state.Y - 5),
                        new Vector2(mouse_state.X - 5, mouse_state.Y + 5), wa.node1, wa.node2, out out_v))
                        {
                            wa.dead = true;
                        }
                        if (Collision.CircleCircleIntersect(wa.node1, 5, new Vector2(mouse_state.X, mouse_state.Y), 10)) wa.dead = true;
                    }

                    for (int i = 0; i < wallsList.Count; i++)
                    {
                        var wa = wallsList[i];
                        if (wa.dead) wallsList.RemoveAt(i--);
                    }
                }
            }

            // Enemies, triggers, waypoints and prizes are placed once per click, on the frame the
            // left button is released. Each is put at the snapped cursor cell and tagged with the
            // current wave.
            if (current_preset.kind == Preset.obj_kind.Enemy)
            {
                if (mouse_state.LeftButton == ButtonState.Pressed && !LBPressed)
                {
                    LBPressed = true;
                }

                if (mouse_state.LeftButton == ButtonState.Released && LBPressed)
                {
                    LBPressed = false;
                    enemysList.Add(new Enemy(new Vector2(((mouse_state.X / 10) * 10) + 5, ((mouse_state.Y / 10) * 10) + 5), current_preset.enemy_kind, current_preset.color, wave, triger_id));
                }

                if (mouse_state.RightButton == ButtonState.Pressed)
                {
                    // Only enemies in the current wave whose centre lies within their radius of
                    // the cursor on both axes are zeroed. The removal pass then drops every enemy
                    // whose energy is 0.
                    foreach (Enemy en in enemysList)
                    {
                        if (en.wave == wave && Math.Abs((double)en.position.X - mouse_state.X) < en.radius
                            && Math.Abs((double)en.position.Y - mouse_state.Y) < en.radius) en.energy = 0;
                    }
                    for (int i = 0; i < enemysList.Count; i++)
                    {
                        var en = enemysList[i];
                        if (en.energy == 0) enemysList.RemoveAt(i--);
                    }

                }
            }

            if (current_preset.kind == Preset.obj_kind.Triger)
            {
                if (mouse_state.LeftButton == ButtonState.Pressed && !LBPressed)
                {
                    LBPressed = true;
                }

                if (mouse_state.LeftButton == ButtonState.Released && LBPressed)
                {
                    LBPressed = false;
                    trigersList.Add(new Triger(new Vector2(((mouse_state.X / 10) * 10) + 5, ((mouse_state.Y / 10) * 10) + 5), triger_id, current_preset.triger_kind, wave));
                }

                if (mouse_state.RightButton == ButtonState.Pressed)
                {
                    // Triggers and prizes are erased within a 100 by 100 square around the cursor,
                    // and only in the current wave. The waypoint pass below ignores the wave.
                    for (int i = 0; i < trigersList.Count; i++)
                    {
                        var tr = trigersList[i];
                        if (tr.wave == wave && Math.Abs((double)tr.position.X - mouse_state.X) < 50
                            && Math.Abs((double)tr.position.Y - mouse_state.Y) < 50) trigersList.RemoveAt(i--);
                    }
                }
            }

            if (current_preset.kind == Preset.obj_kind.Waypoint)
            {
                if (mouse_state.LeftButton == ButtonState.Pressed && !LBPressed)
                {
                    LBPressed = true;
                }

                if (mouse_state.LeftButton == ButtonState.Released && LBPressed)
                {
                    LBPressed = false;
                    wpList.Add(new Waypoint(new Vector2(((mouse_state.X / 10) * 10) + 5, ((mouse_state.Y / 10) * 10) + 5),wave));
                }

                if (mouse_state.RightButton == ButtonState.Pressed)
                {
                    for (int i = 0; i < wpList.Count; i++)
                    {
                        var tr = wpList[i];
                        if (Math.Abs((double)tr.position.X - mouse_state.X) < 50
                            && Math.Abs((double)tr.position.Y - mouse_state.Y) < 50) wpList.RemoveAt(i--);
                    }
                }
            }

            if (current_preset.kind == Preset.obj_kind.Prize)
            {
                if (mouse_state.LeftButton == ButtonState.Pressed && !LBPressed)
                {
                    LBPressed = true;
                }

                if (mouse_state.LeftButton == ButtonState.Released && LBPressed)
                {
                    LBPressed = false;
                    prizesList.Add(new Prize(new Vector2(((mouse_state.X / 10) * 10) + 5, ((mouse_state.Y / 10) * 10) + 5), current_preset.prize_kind, wave, current_preset.color));
                }

                if (mouse_state.RightButton == ButtonState.Pressed)
                {
                    for (int i = 0; i < prizesList.Count; i++)
                    {
                        var pr = prizesList[i];
                        if (pr.wave == wave && Math.Abs((double)pr.position.X - mouse_state.X) < 50
                            && Math.Abs((double)pr.position.Y - mouse_state.Y) < 50) prizesList.RemoveAt(i--);
                    }
                }
            }

            // This is the single per-call countdown shared by every rate-limited key.
            key_delay--;

            if (Keyboard.GetState().IsKeyDown(Keys.Up) && key_delay < 0)
            {
                wave++;
                key_delay = 15;
            }

            // This key cannot move the wave below 0.
            if (Keyboard.GetState().IsKeyDown(Keys.Down) && key_delay < 0 && wave > 0)
            {
                wave--;
                key_delay = 15;
            }

            if (Keyboard.GetState().IsKeyDown(Keys.PageUp) && key_delay < 0)
            {
                triger_id++;
                key_delay = 15;
            }

            if (Keyboard.GetState().IsKeyDown(Keys.PageDown) && key_delay < 0)
            {
                triger_id--;
                key_delay = 15;
            }

            // Panning moves every object instead of a camera. Holding W adds 10 to each Y, and
            // holding D subtracts 10 from each X, so the view scrolls 10 pixels per call. When
            // opposite keys are both held, S and D win because they are checked later.
            float shift_x = 0, shift_y = 0;

            if (Keyboard.GetState().IsKeyDown(Keys.W))
            {
                shift_y = +10;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.S))
            {
                shift_y = -10;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.A))
            {
                shift_x = -10;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.D))
            {
                shift_x = +10;
            }

            foreach (Wall wa in wallsList)
            {
                wa.node1.X -= shift_x;
                wa.node2.X -= shift_x;
                wa.node1.Y += shift_y;
                wa.node2.Y += shift_y;
            }

            foreach (Enemy en in enemysList)
            {
                en.position.X -= shift_x;
                en.position.Y += shift_y;
            }

            foreach (Prize pr in prizesList)
            {
                pr.position.X -= shift_x;
                pr.position.Y += shift_y;
            }

            foreach (Triger tr in trigersList)
            {
                tr.position.X -= shift_x;
                tr.position.Y += shift_y;
            }

            foreach (Waypoint wa in wpList)
            {
                wa.position.X -= shift_x;
                wa.position.Y += shift_y;
            }

            // Only node1 of a wall being dragged is shifted, because node2 is reset to the cursor
            // on each call while the button is held.
            if (editor_wall != null)
            {
                editor_wall.node1.X -= shift_x;
                editor_wall.node1.Y += shift_y;
            }

        }

        /// <summary>
        /// For each kind 0 trigger of wave_this, enemies with the same trigger id and wave are
        /// hidden. Walls with that id and wave are hidden too, unless their trigger id is 0, and
        /// their hide_count is set to 100. GoTrigers later reveals them.
        /// </summary>
        public void ApplyTrigers(int wave_this)
        {
            foreach (Triger tr in trigersList)
            {
                if (tr.wave == wave_this)
                {
                    foreach (Enemy en in enemysList)
                        if (tr.kind == 0 && en.triger_id == tr.id && en.wave == wave_this) en.hidden = true;

                    foreach (Wall wa in wallsList)
                        if (tr.kind == 0 && wa.triger_id == tr.id && wa.wave == wave_this && wa.triger_id != 0)
                        {
                            wa.hidden = true;
                            wa.hide_count = 100;
                        }
                }
            }
        }

        /// <summary>
        /// Clears a wave. Every trigger of that wave is removed. Each visible wall of the wave with
        /// a nonzero trigger id is hidden, with hide_count reset to 0 and show_count set to 100.
        /// </summary>
        public void KillTrigers(int wave_this)
        {
            for (int i = 0; i < trigersList.Count; i++)
            {
                var tr = trigersList[i];
                if (wave_this == tr.wave)
                {
                    trigersList.RemoveAt(i--);
                }
            }

            foreach (Wall wa in wallsList)
                if (wa.triger_id != 0 && wa.wave == wave_this && !wa.hidden)
                {
                    wa.hidden = true;
                    wa.hide_count = 0;
                    wa.show_count = 100;
                }
        }

        /// <summary>
        /// Fires trigger tr_id in wave_this, and its triggers are removed. Every enemy with that id
        /// is unhidden, whatever its wave. The wave's matching walls are shown for kind 0 or hidden
        /// for kind 1, with their counters set in opposite ways.
        /// </summary>
        public void GoTrigers(int tr_id, int wave_this, int tr_kind)
        {
            //delete triger
            for (int i = 0; i < trigersList.Count; i++)
            {
                var tr = trigersList[i];
                if (tr.id == tr_id && wave_this == tr.wave)
                {
                    trigersList.RemoveAt(i--);
                }
            }

            foreach (Enemy en in enemysList)
                if (en.triger_id == tr_id) en.hidden = false;

            foreach (Wall wa in wallsList)
                if (wa.triger_id == tr_id && tr_kind == 0 && wa.wave == wave_this && wa.hidden)
                {
                    wa.hidden = false;
                    wa.show_count = 0;
                    wa.hide_count = 100;
                }

            foreach (Wall wa in wallsList)
                if (wa.triger_id == tr_id && tr_kind == 1 && wa.wave == wave_this && !wa.hidden)
                {
                    wa.hidden = true;
                    wa.hide_count = 0;
                    wa.show_count = 100;
                }
        }

        /// <summary>
        /// finished_levels only grows, and SaveCfg runs only when it does. FreeLevel comes before
        /// LoadLevel so nothing from the previous level stays in the lists. InitLevel comes before
        /// ApplyTrigers because it resets wave to 0 and converts emitter enemies first. For level 3
        /// the file read is levels/3.blv.
        /// </summary>
        public void SwitchLevel(int level_sw)
        {
            if (level_sw > finished_levels)
            {
                finished_levels = level_sw;
                SaveCfg();
            }

            level = level_sw;
            FreeLevel();
            LoadLevel("levels/" + level + ".blv");

            InitLevel();
            ApplyTrigers(wave);

            ship.position = new Vector2(400, 300);
        }

        /// <summary>
        /// Empties every per-level list. butList, presetsList and the ship are left as they are.
        /// </summary>
        public void FreeLevel()
        {
            prizesList.Clear();
            wpList.Clear();
            shotsList.Clear();
            minesList.Clear();
            lasersList.Clear();
            partList.Clear();
            enemysList.Clear();
            emmitersList.Clear();
            fxList.Clear();
            trigersList.Clear();
            wallsList.Clear();
        }

        /// <summary>
        /// Resets the per-level counters, wave and triger_id, and reapplies the ship's current
        /// level and energy level.
        /// </summary>
        public void InitLevel()
        {
            completed = false;
            comp_count = 0;
            start_count = 0;
            count = 0;
            wave = 0;
            triger_id = 0;
            ship.ApplyLevel(ship.level, ship.energy_level);

            for (int i = 0; i < enemysList.Count; i++)
            {
                var en = enemysList[i];
                en.fire_count = 0;
                en.count = 0;

                // Enemies with a trigger id of 20 or more become enemy emitters at the same
                // position and leave enemysList. i is stepped back so the next enemy is not
                // skipped.
                if (en.triger_id >= 20)
                {
                    emmitersList.Add(new EnemyEmmiter(en.position, en.kind, en.wave, en.triger_id, en.color));
                    enemysList.RemoveAt(i--);
                }

                // Above level 25, the four laser kinds get trenie set to 0.4.
                if (level > 25 && (en.kind == Enemy.enemy_kind.Lazer || en.kind == Enemy.enemy_kind.Lazer2
                    || en.kind == Enemy.enemy_kind.Lazer3 || en.kind == Enemy.enemy_kind.Lazer4))
                {
                    en.trenie = 0.4f;
                }
            }

            // Random.Next excludes its upper bound, so each enemy starts with a fire_count from
            // -120 to -1 and enemies do not all share one value.
            Random rnd = new Random();
            foreach (Enemy en in enemysList) 
            {
                en.fire_count = rnd.Next(-120, 0);
            }

            // Walls with trigger id 19 get id 0 and showing set to true, so Wp_Step counts them as
            // blocking once they are visible.
            foreach (Wall wa in wallsList)
            {
                if (wa.triger_id == 19)
                {
                    wa.triger_id = 0;
                    wa.showing = true;
                }

            }
        }

        /// <summary>
        /// Appends the three main menu buttons to butList without clearing it. Each button's last
        /// argument is 0.
        /// </summary>
        public void CreateMenu()
        {
            butList.Add(new Button(new Vector2(20, 220), new Vector2(260, 30), "Start Game", 0));
            butList.Add(new Button(new Vector2(20, 280), new Vector2(260, 30), "Options", 0));
            butList.Add(new Button(new Vector2(20, 340), new Vector2(260, 30), "Exit", 0));
        }

        /// <summary>
        /// Adds six pairs of + and - buttons at x 476 and x 430, with ids 1 to 6. The pairs are
        /// ordered by id rather than by row: id 2 sits lowest at y 470. A Main Menu button with id
        /// screen_kind.Menu is added last.
        /// </summary>
        public void CreateOptions()
        {
            butList.Add(new Button(new Vector2(476, 220), new Vector2(35, 30), "+", 1));
            butList.Add(new Button(new Vector2(430, 220), new Vector2(35, 30), "-", 1));

            butList.Add(new Button(new Vector2(476, 470), new Vector2(35, 30), "+", 2));
            butList.Add(new Button(new Vector2(430, 470), new Vector2(35, 30), "-", 2));

            butList.Add(new Button(new Vector2(476, 420), new Vector2(35, 30), "+", 3));
            butList.Add(new Button(new Vector2(430, 420), new Vector2(35, 30), "-", 3));

            butList.Add(new Button(new Vector2(476, 270), new Vector2(35, 30), "+", 4));
            butList.Add(new Button(new Vector2(430, 270), new Vector2(35, 30), "-", 4));

            butList.Add(new Button(new Vector2(476, 320), new Vector2(35, 30), "+", 5));
            butList.Add(new Button(new Vector2(430, 320), new Vector2(35, 30), "-", 5));

            butList.Add(new Button(new Vector2(476, 370), new Vector2(35, 30), "+", 6));
            butList.Add(new Button(new Vector2(430, 370), new Vector2(35, 30), "-", 6));

            butList.Add(new Button(new Vector2(20, 520), new Vector2(260, 30), "Main Menu", (byte)screen_kind.Menu));
        }

        /// <summary>
        /// Adds a Main Menu button and three difficulty buttons. All four carry id 0, since Menu is
        /// the first enum value.
        /// </summary>
        public void CreateSelectLevel()
        {
            butList.Add(new Button(new Vector2(20, 520), new Vector2(260, 30), "Main Menu", (byte)screen_kind.Menu));

            butList.Add(new Button(new Vector2(20, 220), new Vector2(260, 30), "Easy", 0));
            butList.Add(new Button(new Vector2(20, 280), new Vector2(260, 30), "Normal", 0));
            butList.Add(new Button(new Vector2(20, 340), new Vector2(260, 30), "Hard", 0));
        }

        /// <summary>
        /// Spawns 2 * num particles in a ring: white ones at multiples of 360 / num degrees
        /// (integer division) and coloured ones offset by 45 degrees. With num 10 the step is 36,
        /// so white particles get 0, 36 ... 324 and coloured ones 45, 81 ... 369. A num above 9
        /// also adds a BumFX.
        /// </summary>
        public void cabum(Vector2 position, Color color, float angle, int num)
        {
            if (num > 9) fxList.Add(new BumFX(new Vector2(position.X, position.Y), 0.2f));

            for (int j = 0; j < num; j++)
            {
                partList.Add(new particle(new Vector2(position.X, position.Y),
                        Color.White, j * (360 / num), 5));

                partList.Add(new particle(new Vector2(position.X, position.Y),
                        color, 45 + (j * (360 / num)), 5));
            }
        }

        /// <summary>
        /// Removes prizes flagged dead, each with a 10-particle burst that also adds a BumFX. i is
        /// stepped back after each removal.
        /// </summary>
        public void KillPrizes()
        {
            int i;
            for (i = 0; i < prizesList.Count; i++)
            {
                var pr = prizesList[i];
                if (pr.dead == true) 
                {
                    cabum(pr.position, pr.color, 0, 10);
                    prizesList.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Resets every waypoint to the unreached weight 9999, then ranks waypoints by hops from
        /// the ship. Waypoints the ship can see get weight 1, weights go up to 10, and any waypoint
        /// not reached keeps 9999.
        /// </summary>
        public void Fill_Grafs()
        {
            foreach (Waypoint wp in wpList)
            {
                wp.ves = 9999;
                wp.visited = false;
            }

            Wp_Step(ship.position, 1, false);
        }

        /// <summary>
        /// Gives weight ves to each waypoint that has a larger weight and a clear line from
        /// new_position. Only walls that are visible and have trigger id 0 block that line. With
        /// one_step false, the ranking then grows outward: pass i runs a single step from each
        /// waypoint of weight ves + i - 1. Starting from 1, the passes assign weights 2 to 10, so
        /// no weight ever passes 10.
        /// </summary>
        public void Wp_Step(Vector2 new_position, int ves, bool one_step)
        {
            Vector2 out_v;
            bool result = true;

            foreach (Waypoint wp in wpList)
                if (wp.ves > ves)
                {
                    result = true;
                    foreach (Wall wall_w in wallsList)
                        if ((wall_w.hidden == false && wall_w.triger_id == 0) && Collision.LineLineIntersect(new_position, wp.position, wall_w.node1, wall_w.node2, out out_v))
                        {
                            result = false;
                        }

                    if (result) { wp.ves = ves; wp.visited = true; }
                }

            if (one_step) return;
            for (int i = 1; i < 10; i++)
            {
                foreach (Waypoint wp in wpList)
                    if (wp.ves == ves + i - 1) Wp_Step(wp.position, ves + i, true);
            }
        }
        #endregion
    }
}
