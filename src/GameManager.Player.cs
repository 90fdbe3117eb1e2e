/*
 * Handles the player's side of each frame. Controls reads keyboard and mouse to move between
 * levels, restart after death, aim, fire the gun, laser and mine weapons, steer, and push the ship
 * off walls. UpdatePrizes lets the ship collect prizes in the current wave, and each prize sets
 * the weapon levels and cooldowns that Controls reads. UpdateLasers moves the beams Controls
 * creates, cuts them short at walls, damages enemies they cross and removes beams that have
 * expired. The three methods share the partial class's ship, wave, level, entity lists and volume
 * settings, and the ship is moved by passing its velocity to MoveWorld rather than by changing
 * ship.position here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Epsilon
{
    public partial class GameManager : DrawableGameComponent
    {
        public void Controls()
        {
            // Space only does something here once completed is set, either by play elsewhere or by
            // the F12 key below.
            if (Keyboard.GetState().IsKeyDown(Keys.Space) && completed)
            {
                // The track changes as levels 10 and 20 are left, so music2 starts with level 11
                // and music3 with level 21. Volumes are scaled by 0.01, so a MusicVolume of 80
                // becomes a MediaPlayer volume of 0.8.
                if (level == 10)
                {
                    MediaPlayer.Play(music2);
                    MediaPlayer.Volume = MusicVolume * 0.01f;
                    MediaPlayer.IsRepeating = true;
                    playing_track = "music2";
                }
                if (level == 20)
                {
                    MediaPlayer.Play(music3);
                    MediaPlayer.Volume = MusicVolume * 0.01f;
                    MediaPlayer.IsRepeating = true;
                    playing_track = "music3";
                }

                // Levels up to 30 advance by one. Finishing level 31 or above plays the prize
                // sound, loads level 0, rebuilds the level-select buttons from an emptied butList
                // and switches the screen to level select.
                if (level < 31) SwitchLevel(level + 1);
                else
                {
                    s_prize.Play(SoundVolume * 0.01f, 1f, 0);
                    SwitchLevel(0);
                    pause = false;
                    level = 0;
                    butList.Clear();
                    CreateSelectLevel();
                    screen = screen_kind.SelectLevel;
                }
            }


            // F12 completes the level at once, and F11 adds 10 energy on every frame the key is
            // held.
            if (Keyboard.GetState().IsKeyDown(Keys.F12))
            {
                completed = true;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.F11))
            {
                ship.energy += 10;
            }

            // While the ship is dead, Space reloads the current level instead of advancing.
            if (ship.dead && Keyboard.GetState().IsKeyDown(Keys.Space))
            {
                SwitchLevel(level);
            }

            if (!ship.dead)
            {

                MouseState state = Mouse.GetState();
                // Mouse pixels are divided by k_width and k_height to reach world units, and the
                // angle points from the cursor to the ship. For example, with the ship at
                // (100,100) and the scaled cursor at (200,100), aimX is -100, aimY is 0 and the
                // angle is 180, so the shot spawn below at X = 100 - 10*cos(180°) = 110 lies
                // toward the cursor.
                float aimX = ship.position.X - state.X / k_width;
                float aimY = ship.position.Y - state.Y / k_height;
                ship.angle = MathHelper.ToDegrees((float)Math.Atan2(aimY, aimX));


                // Firing resets fire_delay to max_fire_delay, so the rate of fire comes from the
                // cooldown a prize last set.
                if (ship.fire_delay == 0 && state.LeftButton == ButtonState.Pressed)
                {

                    ship.fire_delay = ship.max_fire_delay;

                    // Level 1 fires one shot from just ahead of the ship.
                    if (ship.fire_level == 1)
                    {
                        shotsList.Add(new Shot(new Vector2(ship.position.X - 10 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), ship.position.Y - 8 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), ship.angle, 20, false, Color.Gold, 15, false));
                    }
                    // Level 2 swaps sin and cos to place two shots on either side of the aim line,
                    // angled 3 degrees apart from it.
                    if (ship.fire_level == 2)
                    {
                        shotsList.Add(new Shot(new Vector2(ship.position.X - 10 * (float)Math.Sin(MathHelper.ToRadians(ship.angle)), ship.position.Y + 6 * (float)Math.Cos(MathHelper.ToRadians(ship.angle))), ship.angle - 3, 20, false, Color.Gold, 15, false));
                        shotsList.Add(new Shot(new Vector2(ship.position.X + 10 * (float)Math.Sin(MathHelper.ToRadians(ship.angle)), ship.position.Y - 6 * (float)Math.Cos(MathHelper.ToRadians(ship.angle))), ship.angle + 3, 20, false, Color.Gold, 15, false));
                    }
                    // Level 3 is the centre shot of level 1 plus the two side shots of level 2.
                    if (ship.fire_level == 3)
                    {
                        shotsList.Add(new Shot(new Vector2(ship.position.X - 10 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), ship.position.Y - 8 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), ship.angle, 20, false, Color.Gold, 15, false));
                        shotsList.Add(new Shot(new Vector2(ship.position.X - 10 * (float)Math.Sin(MathHelper.ToRadians(ship.angle)), ship.position.Y + 8 * (float)Math.Cos(MathHelper.ToRadians(ship.angle))), ship.angle - 3, 20, false, Color.Gold, 15, false));
                        shotsList.Add(new Shot(new Vector2(ship.position.X + 10 * (float)Math.Sin(MathHelper.ToRadians(ship.angle)), ship.position.Y - 8 * (float)Math.Cos(MathHelper.ToRadians(ship.angle))), ship.angle + 3, 20, false, Color.Gold, 15, false));
                    }
                    // Levels 4 and 5 fire a single centre shot that differs from level 1 only in
                    // the third Shot argument and, for level 5, in colour.
                    if (ship.fire_level == 4)
                    {
                        shotsList.Add(new Shot(new Vector2(ship.position.X - 10 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), ship.position.Y - 8 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), ship.angle, 999, false, Color.Gold, 15, false));
                    }
                    if (ship.fire_level == 5)
                    {
                        shotsList.Add(new Shot(new Vector2(ship.position.X - 10 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), ship.position.Y - 8 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), ship.angle, 998, false, Color.Firebrick, 15, false));
                    }
                    s_shot.Play(SoundVolume * 0.01f, 0, 0);
                }
                // The laser shares the left mouse button with the gun but has its own cooldown, so
                // both can fire in the same frame.
                if (ship.laser_level > 0 && ship.laser_delay == 0 && state.LeftButton == ButtonState.Pressed)
                {
                    // The beam runs from 22 units ahead of the ship to 1000 units along the aim,
                    // and UpdateLasers later shortens it at walls. Its colour follows
                    // max_laser_delay: the 80 and 40 set by the Laser and SpeedLaser prizes give
                    // RoyalBlue, and the 1 set by MegaLaser gives Plum.
                    ship.laser_delay = ship.max_laser_delay;
                    if (ship.max_laser_delay > 5) lasersList.Add(new Laser(ship.position + new Vector2(-22 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), -22 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), ship.position + new Vector2(-1000 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), -1000 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), Color.RoyalBlue));
                    if (ship.max_laser_delay < 2) lasersList.Add(new Laser(ship.position + new Vector2(-22 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), -22 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), ship.position + new Vector2(-1000 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), -1000 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), Color.Plum));
                    s_shot.Play(SoundVolume * 0.01f, -1, 0);
                }
                // The mine sends 360/15 = 24 shots at 15 degree steps starting from 180, covering
                // the full circle around the ship. Level 2 differs only in the third Shot argument
                // and in colour.
                if (ship.mine_level > 0 && ship.mine_delay == 0 && state.LeftButton == ButtonState.Pressed)
                {
                    ship.mine_delay = ship.max_mine_delay;

                    if (ship.mine_level == 1)
                    {
                        cabum(ship.position, Color.Lime, 0f, 10);
                        for (int i = 0; i < 360 / 15; i++)
                        {
                            shotsList.Add(new Shot(ship.position, 180 + i * 15, 50, false, Color.Lime, 20, true));
                        }
                    }
                    if (ship.mine_level == 2)
                    {
                        cabum(ship.position, Color.RoyalBlue, 0f, 10);
                        for (int i = 0; i < 360 / 15; i++)
                        {
                            shotsList.Add(new Shot(ship.position, 180 + i * 15, 100, false, Color.RoyalBlue, 20, true));
                        }
                    }
                    s_shot.Play(SoundVolume * 0.01f, -1, 0);
                }
                // Each held key adds 1 to the velocity on every frame, and no damping is applied
                // here.
                if (Keyboard.GetState().IsKeyDown(Keys.W))
                {
                    ship.velocity.Y -= 1f;
                }
                if (Keyboard.GetState().IsKeyDown(Keys.S))
                {
                    ship.velocity.Y += 1f;
                }
                if (Keyboard.GetState().IsKeyDown(Keys.A))
                {
                    ship.velocity.X -= 1f;
                }
                if (Keyboard.GetState().IsKeyDown(Keys.D))
                {
                    ship.velocity.X += 1f;
                }
                MoveWorld(ship.velocity.X, ship.velocity.Y);
                // The trail particle is placed 10 units on the opposite side from where shots
                // spawn, and only while some velocity component is larger than 0.1.
                if (Math.Abs(ship.velocity.X) > 0.1f || Math.Abs(ship.velocity.Y) > 0.1f)
                    partList.Add(new particle(new Vector2(ship.position.X + 10 * (float)Math.Cos(MathHelper.ToRadians(ship.angle)), ship.position.Y + 10 * (float)Math.Sin(MathHelper.ToRadians(ship.angle))), Color.Gold, -ship.angle, 5));

                // One result object is reused for every wall test.
                Collision.CircleLineCollisionResult cr = new Collision.CircleLineCollisionResult();
                for (int i = 0; i < wallsList.Count; i++)
                {
                    Wall wall = wallsList[i];
                    // Walls count if they belong to the current wave or have trigger id 0. The
                    // ship's circle is pushed out along the contact normal by the overlap distance.
                    if (!wall.hidden && (wall.wave == wave || wall.triger_id == 0) && Collision.CircleLineCollide(ship.position, ship.radius, wall.node1, wall.node2, ref cr))
                    {
                        // Each wall the ship touches applies its own push in list order, so in a
                        // corner where two walls meet the world is moved twice in one frame.
                        MoveWorld((cr.Normal * cr.Distance).X, (cr.Normal * cr.Distance).Y);
                    }
                }
            }
        }
        /// <summary>
        /// Only prizes in the current wave are updated or can be collected, and the pickup radius
        /// is fixed at 16.
        /// </summary>
        public void UpdatePrizes(GameTime gameTime)
        {
            // lastKind holds the kind of the last prize collected this frame and stays Null if
            // nothing was picked up.
            Prize.prize_kind lastKind = Prize.prize_kind.Null;
            for (int i = 0; i < prizesList.Count; i++)
            {
                Prize p = prizesList[i];
                if (p.wave == wave) p.Update(gameTime);

                if (p.wave == wave && Collision.CircleCircleIntersect(ship.position, ship.radius, p.position, 16f))
                {
                    s_prize.Play(SoundVolume * 0.01f, 1f, 0);
                    // Weapon prizes replace the current settings rather than adding to them.
                    // Picking up TripleFire after DoubleSpeedFire, for example, gives fire_level 3
                    // but raises max_fire_delay from 6 back to 8.
                    if (p.prizekind == Prize.prize_kind.DoubleFire)
                    {
                        ship.fire_level = 2; ship.max_fire_delay = 8;
                        scorefxList.Add(new ScoreFX(ship.position, "Double Gun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.TripleFire)
                    {
                        ship.fire_level = 3; ship.max_fire_delay = 8;
                        scorefxList.Add(new ScoreFX(ship.position, "Triple Gun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.DoubleSpeedFire)
                    {
                        ship.fire_level = 2; ship.max_fire_delay = 6;
                        scorefxList.Add(new ScoreFX(ship.position, "Double SpeedGun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.TripleSpeedFire)
                    {
                        ship.fire_level = 3; ship.max_fire_delay = 6;
                        scorefxList.Add(new ScoreFX(ship.position, "Triple SpeedGun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.MegaFire)
                    {
                        ship.fire_level = 4; ship.max_fire_delay = 40;
                        scorefxList.Add(new ScoreFX(ship.position, "BombGun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.MegaFire2)
                    {
                        ship.fire_level = 5; ship.max_fire_delay = 20;
                        scorefxList.Add(new ScoreFX(ship.position, "Advanced BombGun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.Laser)
                    {
                        // Laser and mine prizes also set the current delay to its maximum, so a
                        // newly granted weapon starts at its full cooldown.
                        ship.laser_level = 1; ship.max_laser_delay = 80; ship.laser_delay = ship.max_laser_delay;
                        scorefxList.Add(new ScoreFX(ship.position, "Laser Gun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.SpeedLaser)
                    {
                        ship.laser_level = 1; ship.max_laser_delay = 40; ship.laser_delay = ship.max_laser_delay;
                        scorefxList.Add(new ScoreFX(ship.position, "Laser SpeedGun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.MegaLaser)
                    {
                        ship.laser_level = 1; ship.max_laser_delay = 1; ship.laser_delay = ship.max_laser_delay;
                        scorefxList.Add(new ScoreFX(ship.position, "Laser MegaGun Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.MegaShot)
                    {
                        ship.mine_level = 1; ship.max_mine_delay = 100; ship.mine_delay = ship.max_mine_delay;
                        scorefxList.Add(new ScoreFX(ship.position, "MegaShot Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.MegaShot2)
                    {
                        ship.mine_level = 2; ship.max_mine_delay = 50; ship.mine_delay = ship.max_mine_delay;
                        scorefxList.Add(new ScoreFX(ship.position, "MegaSpeedShot Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.Energy50)
                    {
                        ship.energy += 50;
                        scorefxList.Add(new ScoreFX(ship.position, "+50 Energy", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.Energy100)
                    {
                        ship.energy += 100;
                        scorefxList.Add(new ScoreFX(ship.position, "+100 Energy", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.Shield50)
                    {
                        // Shields overwrite after_wave_count, so taking Shield50 while a Shield100
                        // count of 200 is running drops the count to 100.
                        ship.after_wave_count = 100;
                        scorefxList.Add(new ScoreFX(ship.position, "Shield Activated", Color.Gold));
                    }
                    if (p.prizekind == Prize.prize_kind.Shield100)
                    {
                        ship.after_wave_count = 200;
                        scorefxList.Add(new ScoreFX(ship.position, "Shield Activated", Color.Gold));
                    }
                    p.dead = true;
                    lastKind = p.prizekind;
                    cabum(p.position, p.color, 0f, 10);
                    // The decrement keeps i on the element that slides into the removed slot.
                    prizesList.RemoveAt(i--);
                }
            }
            // Other prizes of the same kind in this wave are marked dead before KillPrizes runs,
            // except the energy and shield kinds. If two kinds are collected in one frame, only
            // the duplicates of the later kind are marked.
            foreach (Prize p in prizesList)
            {
                if (p.prizekind == lastKind && p.wave == wave && p.prizekind != Prize.prize_kind.Shield100 &&
                       p.prizekind != Prize.prize_kind.Shield50 && p.prizekind != Prize.prize_kind.Energy50 &&
                            p.prizekind != Prize.prize_kind.Energy100) p.dead = true;
            }
            KillPrizes();
        }
        public void UpdateLasers(GameTime gameTime)
        {
            Vector2 intr = new Vector2();
            Collision.CircleLineCollisionResult cr = new Collision.CircleLineCollisionResult();
            for (int i = 0; i < lasersList.Count; i++)
            {
                // The beam is updated first and then clipped against walls.
                Laser l = lasersList[i];
                l.Update(gameTime);
                foreach (Wall wall in wallsList)
                {
                    // Every wall the beam crosses moves node2 to the crossing point, except yellow
                    // walls, which let it pass. Because the segment only gets shorter, the beam
                    // ends at the nearest crossed wall whatever the order of wallsList. Sparks
                    // appear at the end point on every frame, and larger ones on the frame
                    // life_count is 1.
                    if (!wall.hidden && Collision.LineLineIntersect(l.node1, l.node2, wall.node1, wall.node2, out intr) && wall.color != Color.Yellow)
                    {
                        l.node2 = intr;
                        cabum(l.node2, Color.RoyalBlue, 0f, 5);
                        if (l.life_count == 1) cabum(l.node2, Color.RoyalBlue, 0f, 10);
                    }
                }
                for (int index = 0; index < enemysList.Count; index++)
                {
                    Enemy e = enemysList[index];
                    // Enemies are hit only when they are visible, belong to the current wave and
                    // have a count above 25.
                    if (!e.hidden && e.wave == wave && e.count > 25)
                    {
                        if (Collision.CircleLineCollide(e.position, e.radius, l.node1, l.node2, ref cr))
                        {
                            // A crossing beam removes 50 energy on every frame it overlaps, and
                            // the enemy dies only once its energy is below zero. Energy 100 falls
                            // to 50, then 0, then -50, so it dies on the third frame of contact.
                            e.energy -= 50;
                            if (e.energy < 0)
                            {
                                // Big kinds split into four smaller enemies of the same colour and
                                // wave, placed 15 units left, right, below and above. They are
                                // appended to enemysList, so this loop reaches them before it
                                // ends.
                                if (e.kind == Enemy.enemy_kind.BigDoubleSquare)
                                {
                                    cabum(e.position, Color.RoyalBlue, 0f, 60);
                                    enemysList.Add(new Enemy(new Vector2(e.position.X - 15, e.position.Y), Enemy.enemy_kind.DoubleSquare, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X + 15, e.position.Y), Enemy.enemy_kind.DoubleSquare, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y + 15), Enemy.enemy_kind.DoubleSquare, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y - 15), Enemy.enemy_kind.DoubleSquare, e.color, e.wave, 0));
                                }
                                if (e.kind == Enemy.enemy_kind.BigDoubleTri)
                                {
                                    cabum(e.position, Color.RoyalBlue, 0f, 60);
                                    enemysList.Add(new Enemy(new Vector2(e.position.X - 15, e.position.Y), Enemy.enemy_kind.DoubleTri, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X + 15, e.position.Y), Enemy.enemy_kind.DoubleTri, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y + 15), Enemy.enemy_kind.DoubleTri, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y - 15), Enemy.enemy_kind.DoubleTri, e.color, e.wave, 0));
                                }
                                if (e.kind == Enemy.enemy_kind.BigDoubleCircle)
                                {
                                    cabum(e.position, Color.RoyalBlue, 0f, 60);
                                    enemysList.Add(new Enemy(new Vector2(e.position.X - 15, e.position.Y), Enemy.enemy_kind.DoubleCircle, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X + 15, e.position.Y), Enemy.enemy_kind.DoubleCircle, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y + 15), Enemy.enemy_kind.DoubleCircle, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y - 15), Enemy.enemy_kind.DoubleCircle, e.color, e.wave, 0));
                                }
                                if (e.kind == Enemy.enemy_kind.BigDoubleSixer)
                                {
                                    cabum(e.position, Color.RoyalBlue, 0f, 60);
                                    enemysList.Add(new Enemy(new Vector2(e.position.X - 15, e.position.Y), Enemy.enemy_kind.DoubleSixer, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X + 15, e.position.Y), Enemy.enemy_kind.DoubleSixer, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y + 15), Enemy.enemy_kind.DoubleSixer, e.color, e.wave, 0));
                                    enemysList.Add(new Enemy(new Vector2(e.position.X, e.position.Y - 15), Enemy.enemy_kind.DoubleSixer, e.color, e.wave, 0));
                                }
                                score += e.score;
                                scorefxList.Add(new ScoreFX(e.position, String.Format("+{0}", e.score), Color.White));
                                cabum(e.position, Color.RoyalBlue, 0f, 60);
                                // The decrement keeps index valid after the removal.
                                enemysList.RemoveAt(index--);
                                s_explo.Play(SoundVolume * 0.01f, 0, 0);
                            }
                        }
                    }
                }
                // An expired beam still gets its wall and enemy pass on its final frame before it
                // is removed, and i is decremented for the same reason as index above.
                if (l.life_count == 0) lasersList.RemoveAt(i--);
            }
        }

    }
}
