/*
 * Runs one frame of enemy behaviour for the current wave, plus the removal of finished explosion
 * effects. UpdateEnemys walks enemysList by index and, for each enemy in the current wave, applies
 * mine hits and ship rams, then steers it. It steers straight at the ship when the path is clear
 * and toward a waypoint when it isn't, then runs boss phases and weapon fire, and resolves
 * overlaps with other enemies and with walls. Enemies, shots, mines, score popups, buttons and
 * effects are added to the shared lists as it goes. The wave advances only after a frame in which
 * no enemy or emitter of the current wave remains.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Epsilon
{
  public partial class GameManager : Microsoft.Xna.Framework.DrawableGameComponent
  {
    /// <summary>
    /// Each pass over an enemy reads and writes fields shared with other members of the class:
    /// ship, the wave counter, score and the object lists. Later steps in a pass overwrite velocity
    /// and angle set by earlier ones, so the order of the regions decides the final movement.
    /// </summary>
    public void UpdateEnemys(GameTime gameTime)
    {
      // These only receive the out intersection points from the line tests; res is reused by ref
      // for every wall test in the wall collision step.
      Vector2 intersection = new Vector2(0, 0);
      Vector2 intersection2 = new Vector2(0, 0);
      Collision.CircleLineCollisionResult res = new Collision.CircleLineCollisionResult();

      // Counts the current-wave enemies seen this frame; the respawn step adds emitters to it to
      // decide whether the wave is over.
      int count_enemy = 0;
      // Count is read again on every iteration, so enemies appended during the loop, such as split
      // children or boss spawns, are visited later in the same frame.
      for (int i = 0; i < enemysList.Count; i++)
      {
        Enemy enemy = enemysList[i];

        // Enemies of other waves are neither updated nor counted.
        if (enemy.wave == wave)
        {
          #region Физика игрока и врагов
          enemy.Update(gameTime);
          // Set once a mine destroys this enemy, so no further mine or ram destroys it again.
          bool killed = false;

          foreach (Mine mine in minesList)
          {
            if (!killed && !enemy.hidden && mine.enemy == false && enemy.wave == wave)
            {
              // Mines use a fixed radius of 12 here, whatever their size.
              if (Collision.CircleCircleIntersect(enemy.position, enemy.radius, mine.position, 12))
              {
                // The mine is spent on contact by zeroing its life_time, even when the enemy
                // survives.
                enemy.energy = enemy.energy - mine.hit;
                mine.life_time = 0;
                cabum(enemy.position, Color.Lime, 0, 60);

                // Strictly below zero: an enemy with 30 energy hit by a 30-point mine is left at 0
                // and survives.
                if (enemy.energy < 0)
                {
                  if (enemy.kind == Enemy.enemy_kind.BigDoubleSquare)
                  {
                    cabum(enemy.position, Color.Lime, 0, 60);
                    // Each big kind splits into four of its smaller kind, placed 15 units left,
                    // right, below and above the dead enemy, with the same colour and wave.
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X - 15, enemy.position.Y), Enemy.enemy_kind.DoubleSquare, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X + 15, enemy.position.Y), Enemy.enemy_kind.DoubleSquare, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y + 15), Enemy.enemy_kind.DoubleSquare, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y - 15), Enemy.enemy_kind.DoubleSquare, enemy.color, enemy.wave, 0));
                  }

                  if (enemy.kind == Enemy.enemy_kind.BigDoubleTri)
                  {
                    cabum(enemy.position, Color.Lime, 0, 60);
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X - 15, enemy.position.Y), Enemy.enemy_kind.DoubleTri, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X + 15, enemy.position.Y), Enemy.enemy_kind.DoubleTri, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y + 15), Enemy.enemy_kind.DoubleTri, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y - 15), Enemy.enemy_kind.DoubleTri, enemy.color, enemy.wave, 0));
                  }

                  if (enemy.kind == Enemy.enemy_kind.BigDoubleCircle)
                  {
                    cabum(enemy.position, Color.Lime, 0, 60);
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X - 15, enemy.position.Y), Enemy.enemy_kind.DoubleCircle, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X + 15, enemy.position.Y), Enemy.enemy_kind.DoubleCircle, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y + 15), Enemy.enemy_kind.DoubleCircle, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y - 15), Enemy.enemy_kind.DoubleCircle, enemy.color, enemy.wave, 0));
                  }

                  if (enemy.kind == Enemy.enemy_kind.BigDoubleSixer)
                  {
                    cabum(enemy.position, Color.Lime, 0, 60);
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X - 15, enemy.position.Y), Enemy.enemy_kind.DoubleSixer, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X + 15, enemy.position.Y), Enemy.enemy_kind.DoubleSixer, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y + 15), Enemy.enemy_kind.DoubleSixer, enemy.color, enemy.wave, 0));
                    enemysList.Add(new Enemy(new Vector2(enemy.position.X, enemy.position.Y - 15), Enemy.enemy_kind.DoubleSixer, enemy.color, enemy.wave, 0));
                  }

                  // Score is awarded only on mine kills; an enemy destroyed by ramming the ship
                  // gives no score.
                  score = score + enemy.score;
                  scorefxList.Add(new ScoreFX(enemy.position, String.Format("+{0}", enemy.score), Color.White));
                  cabum(enemy.position, Color.Lime, 0, 60);
                  // The decrement keeps i pointing at the element that slides into this slot, so
                  // no enemy is skipped.
                  enemysList.RemoveAt(i--);
                  killed = true;
                  s_explo.Play(SoundVolume * 0.01f, 0, 0);
                };
              }
            }
          };

          // Incremented even when a mine destroyed the enemy above, so the wave cannot end on the
          // same frame as its last kill.
          count_enemy++;

          // While after_wave_count is positive after a wave change, the ship takes no ram damage.
          if (!killed && !enemy.hidden && ship.after_wave_count <= 0 && ship.dead == false)
          {
            if (Collision.CircleCircleIntersect(ship.position, ship.radius, enemy.position, enemy.radius))
            {
              ship.energy = ship.energy - enemy.hit;
              ship.hit_count = 40;
              scorefxList.Add(new ScoreFX(ship.position, String.Format("-{0}", enemy.hit), Color.Gold));

              if (ship.energy <= 0)
              {
                s_explo.Play(SoundVolume * 0.01f, -1, 0);
                ship.energy = 0;
                ship.dead = true;
                // The Restart button is added only while lives stay at or above zero: with 1 life
                // left it drops to 0 and both buttons appear; with 0 it drops to -1 and only Exit
                // appears.
                ship.lives--;

                if (ship.lives >= 0) butList.Add(new Button(new Vector2(20, 280), new Vector2(260, 30), "Restart Level", 0));
                butList.Add(new Button(new Vector2(20, 340), new Vector2(260, 30), "Exit", 0));
                cabum(ship.position, enemy.color, 0, 120);
                scorefxList.Add(new ScoreFX(ship.position, "Ship Destroyed", Color.YellowGreen));
              };

              // Zeroing energy makes the check below always pass, so a ram always destroys the
              // enemy.
              enemy.energy = 0;
              // The ship is knocked back at speed 4 along the enemy's heading.
              ship.velocity.X = 4 * (float)Math.Cos(MathHelper.ToRadians(enemy.angle));
              ship.velocity.Y = 4 * (float)Math.Sin(MathHelper.ToRadians(enemy.angle));

              if (enemy.energy <= 0)
              {
                cabum(enemy.position, enemy.color, 0, 60);
                // An enemy already removed by a mine this frame never gets here.
                enemysList.RemoveAt(i--);
                s_explo.Play(SoundVolume * 0.01f, 0, 0);
              }
            }
          }

          //-------------- Проверяем, находится ли игрок в зоне видимости врага ------------//

          bool isVisibleIn = true;
          bool isYellowLine = false;

          // The ship counts as hidden if the enemy-to-ship segment crosses any shown wall whose
          // triger_id is 0.
          foreach (Wall wall_line in wallsList)
          {
            if (!wall_line.hidden && wall_line.triger_id == 0)
            {
              if (Collision.LineLineIntersect(enemy.position, ship.position, wall_line.node1, wall_line.node2, out intersection))
              {
                isVisibleIn = false;
              };
            }
          };

          // Any shown yellow wall crossing that segment also counts, whether or not it blocks
          // sight.
          foreach (Wall wall_line in wallsList)
          {
            if (wall_line.color == Color.Yellow && !wall_line.hidden)
            {
              if (Collision.LineLineIntersect(enemy.position, ship.position, wall_line.node1, wall_line.node2, out intersection))
              {
                isYellowLine = true;
              };
            }
          };

          if (ship.dead) isVisibleIn = false;

          // Across a yellow wall the enemy turns to face the ship but its movement is left to the
          // branches below.
          if (isYellowLine)
          {
            float cx = ship.position.X - enemy.position.X;
            float cy = ship.position.Y - enemy.position.Y;
            enemy.draw_angle = MathHelper.ToDegrees((float)Math.Atan2(cy, cx));
          }

          // With clear sight the enemy heads straight for the ship at speed 4, and movement and
          // facing match.
          if (isVisibleIn)
          {
            float cx = ship.position.X - enemy.position.X;
            float cy = ship.position.Y - enemy.position.Y;
            enemy.angle = MathHelper.ToDegrees((float)Math.Atan2(cy, cx));
            enemy.draw_angle = enemy.angle;

            enemy.velocity.X = 4 * (float)Math.Cos(MathHelper.ToRadians(enemy.angle));
            enemy.velocity.Y = 4 * (float)Math.Sin(MathHelper.ToRadians(enemy.angle));
          }
          else
          {
            // Without sight the enemy picks a visible waypoint, moves toward it and keeps facing
            // the ship.
            enemy.move_by_waypoint = false;
            int min_ves = 999, k = 999;
            float min_dist = 1000000;

            for (int j = 0; j < wpList.Count; j++)
            {
              Waypoint wp = wpList[j];
              wp.see = false;
              bool in_sight = true;

              foreach (Wall w_line in wallsList)
              {
                if (w_line.triger_id == 0 && Collision.LineLineIntersect(enemy.position, wp.position, w_line.node1, w_line.node2, out intersection2))
                {
                  in_sight = false;
                }
              };

              if (in_sight)
              {
                wp.see = true;
                // dist_to_hero is the waypoint-to-ship distance; a waypoint is taken only with a
                // lower ves and no farther from the ship than the one chosen so far.
                wp.dist_to_hero = (ship.position - wp.position).Length();

                // The pick depends on list order. If A (ves 5, 100 from ship) comes before B (ves
                // 3, 150 from ship), A is taken and B is then rejected for being farther, although
                // its ves is lower.
                if (wp.ves < min_ves && wp.dist_to_hero <= min_dist)
                {
                  min_dist = wp.dist_to_hero;
                  min_ves = wp.ves;
                  k = j;
                }
              };
            };

            // k stays at 999 when no waypoint is visible; a dead ship also stops waypoint
            // steering.
            if (k != 999 && ship.dead == false)
            {
              float cx = ship.position.X - enemy.position.X;
              float cy = ship.position.Y - enemy.position.Y;
              enemy.draw_angle = MathHelper.ToDegrees((float)Math.Atan2(cy, cx));

              float dx = wpList[k].position.X - enemy.position.X;
              float dy = wpList[k].position.Y - enemy.position.Y;
              enemy.angle = MathHelper.ToDegrees((float)Math.Atan2(dy, dx));

              enemy.velocity.X = 4 * (float)Math.Cos(MathHelper.ToRadians(enemy.angle));
              enemy.velocity.Y = 4 * (float)Math.Sin(MathHelper.ToRadians(enemy.angle));

              enemy.move_by_waypoint = true;
            };

            // With no usable waypoint the enemy keeps its current angle at speed 4.
            if (!enemy.move_by_waypoint)
            {
              enemy.velocity.X = 4 * (float)Math.Cos(MathHelper.ToRadians(enemy.angle));
              enemy.velocity.Y = 4 * (float)Math.Sin(MathHelper.ToRadians(enemy.angle));
            };
          };
          #endregion

          #region ai шефа
          // Boss1 cycles through phases keyed on boss_count. From 200 it fires radial volleys,
          // from 300 it spawns DoubleSquare enemies, from 400 it pauses, and at 600 it restarts
          // the cycle.
          if (enemy.kind == Enemy.enemy_kind.Boss1)
          {
            // Phases switch on exact equality, so each switch happens only on the frame boss_count
            // equals that value.
            if (enemy.boss_count == 200)
            {
              enemy.trenie = 0.75f;
              enemy.boss_seq = 1;
              enemy.fire_delay = 10;
              enemy.fire_count = 0;
            };

            if (enemy.boss_count == 300)
            {
              enemy.trenie = 0.35f;
              enemy.boss_seq = 2;
              enemy.fire_delay = 15;
              enemy.fire_count = 0;
            };

            if (enemy.boss_count == 400)
            {
              enemy.boss_seq = 2;
              // A delay this large keeps fire_count from ever exceeding it, which pauses the
              // spawning of phase 2.
              enemy.fire_delay = 999999999;
              enemy.fire_count = 0;
            };

            if (enemy.boss_count == 600)
            {
              enemy.move_by_waypoint = false;
              enemy.boss_seq = 0;
              enemy.boss_count = 0;
            };

            // The boss branches reset fire_count before the general fire step runs, so that step
            // cannot also fire on the same frame.
            if (enemy.fire_count > enemy.fire_delay && enemy.fire_delay != 0 && enemy.boss_seq == 2)
            {
              enemy.fire_count = 0;
              enemysList.Add(new Enemy(enemy.position, Enemy.enemy_kind.DoubleSquare, Color.RoyalBlue, wave, 0));
            };

            if (enemy.fire_count > enemy.fire_delay && enemy.fire_delay != 0 && enemy.boss_seq == 1)
            {
              enemy.fire_count = 0;
              // 12 shots spaced 30° apart cover the full circle.
              for (int j = 0; j < 12; j++)
              {
                // Shots start at the same +180 offset from draw_angle that the general fire step
                // uses.
                shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.draw_angle + 180 + j * 30, 10, true, enemy.color, 15, false));
              }
            };
          };
          #endregion

          #region ai спелеса
          // Boss2 always faces the ship. From 200 it spawns Sixers, phase 2 starts at 500, from
          // 800 it fires rotating shot pairs, from 1100 it stops and regains energy, and at 1500
          // its cycle restarts.
          if (enemy.kind == Enemy.enemy_kind.Boss2)
          {
            float cx = ship.position.X - enemy.position.X;
            float cy = ship.position.Y - enemy.position.Y;
            enemy.draw_angle = MathHelper.ToDegrees((float)Math.Atan2(cy, cx));

            if (enemy.boss_count == 200)
            {
              // trenie grows by 0.1 per wave, so wave 2 gives 0.65.
              enemy.trenie = 0.45f + 0.1f * wave;
              enemy.boss_seq = 1;
              enemy.fire_delay = 10;
              enemy.fire_count = 0;
            };

            if (enemy.boss_count == 500)
            {
              enemy.boss_seq = 2;
              enemy.fire_delay = 10;
            };

            if (enemy.boss_count == 800)
            {
              enemy.boss_seq = 3;
              enemy.trenie = 0.4f + 0.1f * wave;
              enemy.fire_delay = 2;
              enemy.fire_count = 0;
            };

            // Because this uses >=, it runs on every frame from 1100 up to and including 1500. It
            // adds 3 × (wave + 1) energy per frame while energy is under 15000, so wave 1 gains 6
            // per frame.
            if (enemy.boss_count >= 1100)
            {
              enemy.boss_seq = 4;
              enemy.trenie = 0;
              enemy.fire_delay = 999999;
              enemy.fire_count = 0;
              if (enemy.energy < 15000) enemy.energy += 3 * (wave + 1);
            };

            // Resetting boss_count to 0 restarts the cycle, so the 200 threshold triggers again
            // later.
            if (enemy.boss_count == 1500)
            {
              enemy.boss_seq = 0;
              enemy.trenie = 0.45f + 0.1f * wave;
              enemy.fire_delay = 999999;
              enemy.fire_count = 0;
              enemy.boss_count = 0;
            };

            if (enemy.fire_count > enemy.fire_delay && enemy.fire_delay != 0 && enemy.boss_seq == 3)
            {
              enemy.fire_count = 0;
              // The pair points 180° apart and sweeps wave + 1 degrees per boss_count step. At
              // boss_count 810 in wave 1 the angles are 1530 and 1710, which are 90° and 270°.
              shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.boss_count * (wave + 1) - 90, 20, true, enemy.color, 15, false));
              shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.boss_count * (wave + 1) + 90, 20, true, enemy.color, 15, false));
            };

            if (enemy.fire_count > enemy.fire_delay && enemy.fire_delay != 0 && enemy.boss_seq == 1)
            {
              enemy.fire_count = 0;
              enemysList.Add(new Enemy(enemy.position, Enemy.enemy_kind.Sixer, Color.RoyalBlue, wave, 0));
            };
          };
          #endregion

          #region Огонь врагов
          // A fire_delay of 0 disables firing. Otherwise the counter is reset whenever it passes
          // the delay, even for kinds that have no branch below.
          if (enemy.fire_count > enemy.fire_delay && enemy.fire_delay != 0)
          {
            enemy.fire_count = 0;

            // Every aimed shot uses draw_angle + 180, the same direction convention as the boss
            // shots.
            if (enemy.kind == Enemy.enemy_kind.Tri)
              shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.draw_angle + 180, 5, true, enemy.color, enemy.shot_speed, false));

            if (enemy.kind == Enemy.enemy_kind.DoubleTri)
            {
              // The two shots start on either side of the enemy, offset across its facing by 10
              // and 8 units, and spread 5° outward each.
              shotsList.Add(new Shot(new Vector2(enemy.position.X - 10 * (float)Math.Sin(MathHelper.ToRadians(enemy.draw_angle + 180)), enemy.position.Y + 8 * (float)Math.Cos(MathHelper.ToRadians(enemy.draw_angle + 180))), enemy.draw_angle + 180 - 5, 10, true, enemy.color, enemy.shot_speed, false));
              shotsList.Add(new Shot(new Vector2(enemy.position.X + 10 * (float)Math.Sin(MathHelper.ToRadians(enemy.draw_angle + 180)), enemy.position.Y - 8 * (float)Math.Cos(MathHelper.ToRadians(enemy.draw_angle + 180))), enemy.draw_angle + 180 + 5, 10, true, enemy.color, enemy.shot_speed, false));
            };

            if (enemy.kind == Enemy.enemy_kind.BigDoubleTri)
            {
              shotsList.Add(new Shot(new Vector2(enemy.position.X - 15 * (float)Math.Sin(MathHelper.ToRadians(enemy.draw_angle + 180)), enemy.position.Y + 15 * (float)Math.Cos(MathHelper.ToRadians(enemy.draw_angle + 180))), enemy.draw_angle + 180 - 5, 10, true, enemy.color, enemy.shot_speed, false));
              shotsList.Add(new Shot(new Vector2(enemy.position.X + 15 * (float)Math.Sin(MathHelper.ToRadians(enemy.draw_angle + 180)), enemy.position.Y - 15 * (float)Math.Cos(MathHelper.ToRadians(enemy.draw_angle + 180))), enemy.draw_angle + 180 + 5, 10, true, enemy.color, enemy.shot_speed, false));
            };

            if (enemy.kind == Enemy.enemy_kind.DoubleCircle)
            {
              for (int j = 0; j < 6; j++)
              {
                shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.draw_angle + 180 + j * 90, 10, true, enemy.color, enemy.shot_speed, false));
              }
            };

            if (enemy.kind == Enemy.enemy_kind.BigDoubleCircle || enemy.kind == Enemy.enemy_kind.BigDoubleSixer)
            {
              for (int j = 0; j < 6; j++)
              {
                // Six shots 60° apart, each starting 30 units from the centre on the side opposite
                // its own angle.
                shotsList.Add(new Shot(new Vector2(enemy.position.X - 30 * (float)Math.Cos(MathHelper.ToRadians(enemy.draw_angle + 180 + j * 60)), enemy.position.Y - 30 * (float)Math.Sin(MathHelper.ToRadians(enemy.draw_angle + 180 + j * 60))), enemy.draw_angle + 180 + j * 60, 10, true, enemy.color, enemy.shot_speed, false));
              }
            };

            if (enemy.kind == Enemy.enemy_kind.Sixer)
            {
              // A Sixer drops a mine where it stands and sets stop_count to 25 instead of
              // shooting.
              enemy.stop_count = 25;
              minesList.Add(new Mine(new Vector2(enemy.position.X, enemy.position.Y), 200, 30, true));
            };

            if (enemy.kind == Enemy.enemy_kind.DoubleSixer)
            {
              for (int j = 0; j < 8; j++)
              {
                shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.draw_angle + 180 + j * 45, 15, true, enemy.color, enemy.shot_speed, false));
              }
            };

            // The laser kinds aim by enemy.count rather than at the ship. Lazer2 and Lazer4 use
            // its negative, and Lazer3 and Lazer4 add a second shot 180° away.
            if (enemy.kind == Enemy.enemy_kind.Lazer) shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.count, 10, true, enemy.color, enemy.shot_speed, false));
            if (enemy.kind == Enemy.enemy_kind.Lazer2) shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), -enemy.count, 10, true, enemy.color, enemy.shot_speed, false));

            if (enemy.kind == Enemy.enemy_kind.Lazer3)
            {
              shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.count, 10, true, enemy.color, enemy.shot_speed, false));
              shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), enemy.count + 180, 10, true, enemy.color, enemy.shot_speed, false));
            };
            if (enemy.kind == Enemy.enemy_kind.Lazer4)
            {
              shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), -enemy.count, 10, true, enemy.color, enemy.shot_speed, false));
              shotsList.Add(new Shot(new Vector2(enemy.position.X, enemy.position.Y), -enemy.count - 180, 10, true, enemy.color, enemy.shot_speed, false));
            };
          };
          #endregion

          #region Столкновение врагов между собой (одинаковой волны)
          // Each enemy checks every other visible enemy of the current wave. A pair is therefore
          // handled twice per frame, once from each side.
          foreach (Enemy enemy_ in enemysList)
          {
            if (enemy_.position != enemy.position && !enemy.hidden && !enemy_.hidden && enemy_.wave == wave && enemy_ != enemy)
            {
              if (Collision.CircleCircleIntersect(enemy_.position, enemy_.radius, enemy.position, enemy.radius))
              {
                Vector2 offset = enemy_.position - enemy.position;

                float dist_sq = offset.LengthSquared();

                float msum = enemy_.radius + enemy.radius;
                if (dist_sq < msum * msum)
                {
                  // Inside the overlap the factor is negative, so the other enemy is pushed away.
                  // Because offset is not yet normalized, the push scales with distance: radii of
                  // 10 each at distance 15 give an overlap factor of -5 and a 0.75-unit push.
                  Vector2 vec = offset * ((float)Math.Sqrt(dist_sq) - msum);
                  enemy_.position = enemy_.position - vec * 0.01f;
                }

                offset.Normalize();

                float a1 = Vector2.Dot(enemy_.velocity, offset);
                float a2 = Vector2.Dot(enemy.velocity, offset);

                // The factor reduces to a1 - a2; applying it to both swaps the velocity components
                // along the contact normal, as in an equal-mass elastic hit. The heading-based
                // velocities set below then overwrite the result.
                float optimizedP = (2.0f * (a1 - a2)) / (2);

                enemy_.velocity -= optimizedP * offset;
                enemy.velocity += optimizedP * offset;

                // The seed comes from gameTime, which is fixed for this call, so every Random
                // created here in one frame yields the same sequence.
                Random rnd = new Random((int)gameTime.TotalRealTime.Ticks);

                enemy.collided = true;
                // On a first contact rot_dir is 0, so there is no turn until it has been set to ±1
                // below; later colliding frames turn 10° per frame in that direction.
                enemy.angle = enemy.angle + 10 * enemy.rot_dir;

                enemy.velocity.X = 4 * (float)Math.Cos(MathHelper.ToRadians(enemy.angle));
                enemy.velocity.Y = 4 * (float)Math.Sin(MathHelper.ToRadians(enemy.angle));

                if (enemy.rot_dir == 0)
                {
                  // Values 201 to 399 give -1 and 0 to 200 give 1, so turning right is slightly
                  // more likely.
                  enemy.rot_dir = rnd.Next(0, 400);
                  if (enemy.rot_dir > 200)
                  {
                    enemy.rot_dir = -1;
                  }
                  else
                  {
                    enemy.rot_dir = 1;
                  }
                };


                enemy_.collided = true;
                enemy_.angle = enemy_.angle + 10 * enemy_.rot_dir;

                enemy_.velocity.X = 4 * (float)Math.Cos(MathHelper.ToRadians(enemy_.angle));
                enemy_.velocity.Y = 4 * (float)Math.Sin(MathHelper.ToRadians(enemy_.angle));

                if (enemy_.rot_dir == 0)
                {
                  enemy_.rot_dir = rnd.Next(0, 400);
                  if (enemy_.rot_dir > 200)
                  {
                    enemy_.rot_dir = -1;
                  }
                  else
                  {
                    enemy_.rot_dir = 1;
                  }
                }
              }
            }
          };
          #endregion Столкновения врагов между собой

          #region Столкновение врагов со стенами
          // Cleared before the wall tests, so only a wall contact on this frame keeps rot_dir
          // below.
          enemy.collided = false;

          foreach (Wall wall_line in wallsList)
          {
            // Shown walls block enemies if they belong to the current wave or have triger_id 0.
            if (!wall_line.hidden && (wall_line.wave == wave || wall_line.triger_id == 0))
            {
              if (Collision.CircleLineCollide(enemy.position, enemy.radius, wall_line.node1, wall_line.node2, ref res))
              {
                // Removes the velocity component along the contact normal and moves the enemy out
                // along it by res.Distance.
                float sa = Vector2.Dot(enemy.velocity, res.Normal);
                enemy.velocity -= 1.0f * sa * res.Normal;
                enemy.position += res.Normal * res.Distance;

                // Enemies steering by waypoint only slide along the wall; the rest also turn.
                if (!enemy.move_by_waypoint)
                {
                  Random rnd = new Random((int)gameTime.TotalRealTime.Ticks);

                  enemy.collided = true;
                  // Boss2 reverses its heading on a wall instead of turning gradually.
                  if (enemy.kind != Enemy.enemy_kind.Boss2) enemy.angle = enemy.angle + 10 * enemy.rot_dir;
                  if (enemy.kind == Enemy.enemy_kind.Boss2) enemy.angle = enemy.angle + 180;
                  enemy.velocity.X = 4 * (float)Math.Cos(MathHelper.ToRadians(enemy.angle));
                  enemy.velocity.Y = 4 * (float)Math.Sin(MathHelper.ToRadians(enemy.angle));

                  if (enemy.rot_dir == 0)
                  {
                    enemy.rot_dir = rnd.Next(0, 400);
                    if (enemy.rot_dir > 200)
                    {
                      enemy.rot_dir = -1;
                    }
                    else
                    {
                      enemy.rot_dir = 1;
                    }
                  };
                };
              }
            }
          };

          // rot_dir keeps its random sign only across consecutive frames of wall contact, so an
          // enemy keeps turning the same way until it gets clear.
          if (!enemy.collided)
          {
            enemy.rot_dir = 0;
          }
          #endregion Столкновения врагов со стенами
        }
      };
      #region Управление таблицей респауна
      // Emitters still assigned to this wave keep it open even with no live enemies.
      foreach (EnemyEmmiter emmiter in emmitersList)
      {
        if (emmiter.wave == wave) count_enemy++;
      };

      if (count_enemy == 0)
      {
        // This runs on every frame the count is zero, including after the last wave, when wave no
        // longer advances.
        KillTrigers(wave);
      };

      // The wave still advances when wave equals max_wave, leaving it at max_wave + 1.
      if (count_enemy == 0 && wave <= max_wave)
      {
        foreach (Prize prize in prizesList)
        {
          if (prize.wave == wave) prize.dead = true;
        };
        KillPrizes();

        wave++;
        ApplyTrigers(wave);
        // Restarting after_wave_count also switches off ram damage until it runs out.
        ship.after_wave_count = ship.max_after_wave_count;
        scorefxList.Add(new ScoreFX(ship.position, "Shield Activated", Color.Gold));
        s_shield.Play(SoundVolume * 0.01f, -1, 0);
      };
      #endregion Управление таблицей респауна
    }

    /// <summary>
    /// Advances every explosion effect by one frame and drops each one whose alphaFrame has passed
    /// 1.
    /// </summary>
    public void UpdateFX(GameTime gameTime)
    {
      for (int i = 0; i < fxList.Count; i++)
      {
        BumFX fx = fxList[i];
        fx.Update(gameTime);
        if (fx.alphaFrame > 1)
        {
          // The decrement keeps the element that shifts into slot i from being skipped.
          fxList.RemoveAt(i--);
        }
      }
    }
  }
}
