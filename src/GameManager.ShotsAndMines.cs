/*
 * Runs the per-frame gameplay for shots, mines and enemy emitters inside the partial GameManager.
 * UpdateShots moves each shot, leaves trails for the two special shot powers, and resolves hits
 * against the ship, walls and enemies. UpdateMines damages and knocks back the ship on contact and
 * splits large mines when they go off. UpdateEnemysEmmiters spawns enemies for the current wave.
 * All three share the game's lists, the ship, wave and score. They walk their lists by index and
 * remove with RemoveAt(i--), so no element is skipped; because Count is read again on each pass,
 * items appended during a loop are also processed in the same frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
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
        /// A shot is marked for removal by setting dead_time to 20, and the check for that runs
        /// only after the ship, wall and enemy tests. So one shot can hit a wall and an enemy in
        /// the same frame, and a special shot can then burst twice, giving 24 children.
        /// </summary>
        public void UpdateShots(GameTime gameTime)
        {
            Vector2 v;
            // Starts as LightGray and takes the colour of the last wall or enemy hit; the enemy
            // explosion further down is drawn in this colour.
            Color linecolor = Color.LightGray;
            // update shoot
            for (int i = 0; i < shotsList.Count; i++)
            {
                Shot sh = shotsList[i];
                // Shots appended below, the 12-way bursts, come after this index and so are also
                // updated and collision-tested in this same pass.
                sh.Update(gameTime);
                // add particle
                if (sh.power == 999) partList.Add(new particle(new Vector2(sh.position.X + 10 * (float)Math.Cos(MathHelper.ToRadians(sh.angle)), sh.position.Y + 10 * (float)Math.Sin(MathHelper.ToRadians(sh.angle))), Color.Gold, -sh.angle, 5));
                // Powers 999 and 998 mark special shots rather than damage amounts; each frame
                // they drop a particle 10 units ahead along their angle, e.g. angle 90 gives cos
                // 0, sin 1, so the particle goes at (X, Y + 10).
                if (sh.power == 998) partList.Add(new particle(new Vector2(sh.position.X + 10 * (float)Math.Cos(MathHelper.ToRadians(sh.angle)), sh.position.Y + 10 * (float)Math.Sin(MathHelper.ToRadians(sh.angle))), Color.Firebrick, -sh.angle, 5));
                // enemy shot hits the ship
                if ((!ship.dead) && (sh.enemy_shot) && (Collision.CircleCircleIntersect(ship.position, ship.radius, sh.position, 4)))
                {
                    // While after_wave_count is above zero the ship takes no energy loss and no
                    // damage popup, but the shot still dies and the sound still plays.
                    if (ship.after_wave_count <= 0)
                    {
                        ship.energy -= sh.power;
                        ship.hit_count = 40;
                    }
                    sh.dead_time = 20;
                    // The volume argument is SoundVolume scaled by 0.01, so a setting of 100 plays
                    // at full volume 1.0; pitch 0 and pan 0 are centred.
                    s_explo.Play(SoundVolume * 0.01f, 0, 0);
                    if (ship.after_wave_count <= 0) scorefxList.Add(new ScoreFX(ship.position, String.Format("-{0}", sh.power), Color.Gold));
                    if (ship.energy <= 0)
                    {
                        // A pitch of -1 plays the same explosion an octave lower to mark the
                        // ship's destruction.
                        s_explo.Play(SoundVolume * 0.01f, -1, 0);
                        ship.energy = 0;
                        ship.dead = true;
                        // Restart is offered only while lives stays at or above zero: a ship hit
                        // with 0 lives drops to -1 and only Exit is added.
                        ship.lives--;
                        if (ship.lives >= 0) butList.Add(new Button(new Vector2(20, 280), new Vector2(260, 30), "Restart Level", 0));
                        butList.Add(new Button(new Vector2(20, 340), new Vector2(260, 30), "Exit", 0));

                        cabum(ship.position, sh.color, 0, 120);
                        scorefxList.Add(new ScoreFX(ship.position, "Ship Destroyed", Color.YellowGreen));
                    }
                }
                // Try to Shot in Wall
                foreach (Wall w in wallsList)
                    if ((w.hidden == false) && ((w.wave == wave) || (w.triger_id == 0)) && (Collision.LineLineIntersect(sh.old_position, sh.position, w.node1, w.node2, out v)))
                    {
                        // Yellow walls let shots pass. Walls count only if visible and in the
                        // current wave or with triger_id 0. The segment from old_position to
                        // position is tested, so a fast shot cannot jump through a wall between
                        // frames.
                        if (w.color != Color.Yellow)
                        {
                            linecolor = w.color;
                            sh.dead_time = 20;
                            // create tri &6 shot
                            if ((sh.power == 999) || (sh.power == 998))
                            {
                                sh.dead_time = 20;
                                // Twelve shots at n * 30 degrees cover 0 to 330, a full ring.
                                // Their powers of 100 and 50 are not 999 or 998, so the children
                                // never burst again.
                                for (int n = 0; n < 12; n++)
                                {
                                    if (sh.power == 999) shotsList.Add(new Shot(sh.old_position, n * 30, 100, false, Color.Lime, 10, false));
                                    if (sh.power == 998) shotsList.Add(new Shot(sh.position, n * 30, 50, false, Color.RoyalBlue, 10, false));
                                }
                            }
                        }
                    }

                // One result object is reused by ref for every enemy test of this shot.
                Collision.CircleLineCollisionResult data = new Collision.CircleLineCollisionResult();
                // add shot collisitons with enemys
                for (int j = 0; j < enemysList.Count; j++)
                {
                    Enemy en = enemysList[j];
                    // Only player shots are tested, and only against visible enemies of the
                    // current wave.
                    if (((en.hidden == false) && (en.wave == wave)) && (sh.enemy_shot == false))
                    {
                        if (Collision.CircleLineCollide(en.position, en.radius, sh.position, sh.old_position, ref data))
                        {
                            // A Boss2 whose boss_count has reached 1100 reflects the shot: it
                            // turns 180 degrees, steps back to old_position and becomes an enemy
                            // shot. The check below then skips damage, later enemies ignore it,
                            // and from the next frame it can hit the ship.
                            if ((en.boss_count >= 1100) && (en.kind == Enemy.enemy_kind.Boss2))
                            {
                                sh.angle += 180;
                                sh.position = sh.old_position;
                                sh.enemy_shot = true;
                                sh.color = Color.RoyalBlue;
                            }

                            if (sh.enemy_shot == false)
                            {
                                // decrement enemy ensrgy
                                if ((sh.power != 999) && (sh.power != 998)) en.energy -= sh.power;

                                // create tri &6 shot
                                if ((sh.power == 999) || (sh.power == 998)) en.energy -= 50;
                                // Powered shots pierce: an enemy hit does not end them, except
                                // when they are special shots, which are ended just below.
                                if (sh.powered == false) sh.dead_time = 20;
                                if ((sh.power == 999) || (sh.power == 998))
                                {
                                    sh.dead_time = 20;
                                    for (int n = 0; n < 12; n++)
                                    {
                                        if (sh.power == 999) shotsList.Add(new Shot(sh.old_position, n * 30, 100, false, Color.Lime, 10, false));
                                        if (sh.power == 998) shotsList.Add(new Shot(sh.position, n * 30, 50, false, Color.RoyalBlue, 10, false));
                                    }
                                }

                                linecolor = en.color;

                                // destroy enemys
                                if (en.energy < 0)
                                {
                                    // Reached only when energy is below zero, so an enemy left at
                                    // exactly 0 survives. The four Big kinds split into four
                                    // smaller kinds placed 15 units left, right, below and above,
                                    // with the same colour and wave. Being appended, they may be
                                    // hit by this same shot later in the loop.
                                    if (en.kind == Enemy.enemy_kind.BigDoubleSquare)
                                    {
                                        cabum(en.position, linecolor, 0, 60);
                                        enemysList.Add(new Enemy(new Vector2(en.position.X - 15, en.position.Y), Enemy.enemy_kind.DoubleSquare, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X + 15, en.position.Y), Enemy.enemy_kind.DoubleSquare, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y + 15), Enemy.enemy_kind.DoubleSquare, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y - 15), Enemy.enemy_kind.DoubleSquare, en.color, en.wave, 0));
                                    }
                                    if (en.kind == Enemy.enemy_kind.BigDoubleTri)
                                    {
                                        cabum(en.position, linecolor, 0, 60);
                                        enemysList.Add(new Enemy(new Vector2(en.position.X - 15, en.position.Y), Enemy.enemy_kind.DoubleTri, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X + 15, en.position.Y), Enemy.enemy_kind.DoubleTri, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y + 15), Enemy.enemy_kind.DoubleTri, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y - 15), Enemy.enemy_kind.DoubleTri, en.color, en.wave, 0));
                                    }
                                    if (en.kind == Enemy.enemy_kind.BigDoubleCircle)
                                    {
                                        cabum(en.position, linecolor, 0, 60);
                                        enemysList.Add(new Enemy(new Vector2(en.position.X - 15, en.position.Y), Enemy.enemy_kind.DoubleCircle, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X + 15, en.position.Y), Enemy.enemy_kind.DoubleCircle, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y + 15), Enemy.enemy_kind.DoubleCircle, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y - 15), Enemy.enemy_kind.DoubleCircle, en.color, en.wave, 0));
                                    }
                                    if (en.kind == Enemy.enemy_kind.BigDoubleSixer)
                                    {
                                        cabum(en.position, linecolor, 0, 60);
                                        enemysList.Add(new Enemy(new Vector2(en.position.X - 15, en.position.Y), Enemy.enemy_kind.DoubleSixer, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X + 15, en.position.Y), Enemy.enemy_kind.DoubleSixer, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y + 15), Enemy.enemy_kind.DoubleSixer, en.color, en.wave, 0));
                                        enemysList.Add(new Enemy(new Vector2(en.position.X, en.position.Y - 15), Enemy.enemy_kind.DoubleSixer, en.color, en.wave, 0));
                                    }
                                    score += en.score;
                                    scorefxList.Add(new ScoreFX(en.position, String.Format("+{0}", en.score), Color.White));
                                    cabum(en.position, linecolor, 0, 60);
                                    // Removal follows the split, and j-- makes the next pass read
                                    // the element that slid into this index.
                                    enemysList.RemoveAt(j--);
                                    s_explo.Play(SoundVolume * 0.01f, 0, 0);
                                }
                            }
                        }
                    }
                }
                // Runs after every test, so the small explosion appears at the shot's previous
                // position.
                if (sh.dead_time == 20)
                {
                    cabum(sh.old_position, sh.color, 0, 5);
                    shotsList.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// A mine goes off when it touches the ship or when its life_time runs out; touching forces
        /// life_time to 0, so both lead to the same detonation branch below.
        /// </summary>
        public void UpdateMines(GameTime gameTime)
        {
            for (int i = 0; i < minesList.Count; i++)
            {
                Mine mn = minesList[i];
                mn.Update(gameTime);

                float dist = (ship.position - mn.position).Length();
                // Mines within 20 units trigger only if enemy is set, so the child mines created
                // below, with enemy false, never hurt the ship; a destroyed ship is not hit again.
                if ((dist <= 20) && (ship.after_wave_count < 10) && (mn.enemy) && (ship.dead == false))
                {
                    // Setting life_time to 0 makes this mine detonate and leave the list later in
                    // this same pass.
                    mn.life_time = 0;
                    ship.energy -= mn.hit;
                    cabum(mn.position, Color.Gold, 0, 9);
                    s_explo.Play(SoundVolume * 0.01f, -1, 0);
                    scorefxList.Add(new ScoreFX(ship.position, String.Format("-{0}", mn.hit), Color.Gold));
                    if (ship.energy <= 0)
                    {
                        ship.energy = 0;
                        ship.dead = true;
                        ship.lives--;
                        if (ship.lives >= 0) butList.Add(new Button(new Vector2(20, 280), new Vector2(260, 30), "Restart Level", 0));
                        butList.Add(new Button(new Vector2(20, 340), new Vector2(260, 30), "Exit", 0));

                        cabum(ship.position, Color.Gold, 0, 120);
                        scorefxList.Add(new ScoreFX(ship.position, "Ship Destroyed", Color.YellowGreen));
                    }
                    // Knocks the ship back at speed 4 (400 * 0.01) using its negated angle: angle
                    // 0 gives velocity (4, 0), angle 90 gives (0, -4).
                    ship.velocity.X = 400 * 0.01f * (float)Math.Cos(MathHelper.ToRadians(-ship.angle));
                    ship.velocity.Y = 400 * 0.01f * (float)Math.Sin(MathHelper.ToRadians(-ship.angle));
                }

                if (mn.life_time <= 0)
                {
                    cabum(mn.position, Color.Gold, 0, 9);

                    // Mines with hit above 150 split into four mines 20 units off on each
                    // diagonal. The children have hit 100, so they never split again, and enemy
                    // false, so they never hurt the ship. Being appended, they are also updated
                    // this frame.
                    if (mn.hit > 150)
                    {
                        minesList.Add(new Mine(new Vector2(mn.position.X - 20, mn.position.Y - 20), 200, 100, false));
                        minesList.Add(new Mine(new Vector2(mn.position.X + 20, mn.position.Y - 20), 200, 100, false));
                        minesList.Add(new Mine(new Vector2(mn.position.X + 20, mn.position.Y + 20), 200, 100, false));
                        minesList.Add(new Mine(new Vector2(mn.position.X - 20, mn.position.Y + 20), 200, 100, false));
                    }

                    // The continue only skips to the next pass, so i-- and the following index
                    // increment land on the mine that moved into this slot.
                    minesList.RemoveAt(i--); continue;
                }
            }
        }

        /// <summary>
        /// Enemies are spawned only by emitters whose wave equals the current wave.
        /// </summary>
        public void UpdateEnemysEmmiters(GameTime gameTime)
        {
            for (int i = 0; i < emmitersList.Count; i++)
            {
                EnemyEmmiter em = emmitersList[i];
                // Emitters for other waves stay in the list untouched until their wave comes.
                if (em.wave == wave)
                {
                    em.Update(gameTime);

                    // spawn enemy from emmiter
                    if (em.spawn_count >= em.spawn_period)
                    {
                        fxList.Add(new BumFX(em.position, 0.2f));
                        // New enemies get a last argument of 200, where the pieces from a split
                        // enemy get 0.
                        enemysList.Add(new Enemy(em.position, em.kind, em.color, em.wave, 200));

                        em.need_to_spawn--;
                        // Resetting the counter restarts the spawn period; em.Update is the only
                        // thing that advances it.
                        em.spawn_count = 0;
                    }
                    // With need_to_spawn 3, the third spawn brings it to 0 and the emitter is
                    // removed in that same frame. An emitter that starts at 0 or below is dropped
                    // on its first update unless it has already reached its period, in which case
                    // it spawns once first.
                    if (em.need_to_spawn <= 0) emmitersList.RemoveAt(i--);
                }
            }
        }
    }
}
