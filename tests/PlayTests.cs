using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static Epsilon.Tests.GameRun;

namespace Epsilon.Tests
{
    public class PlayTests
    {
        // Start Game, then Easy: level 1 with 5 lives and 125 energy. The ship sits at (400,300).
        static readonly string easy = Click(100, 235) + Click(100, 235);

        // The number of the first frame whose texts hold text, or 0.
        static int FirstFrame(string printed, string text)
        {
            Match frame = Regex.Match(printed, "frame (\\d+): [^\n]*" + Regex.Escape(text));
            return frame.Success ? int.Parse(frame.Groups[1].Value) : 0;
        }

        [Fact]
        public void KillsScoreAndTheLastWaveClearsTheStage()
        {
            using (GameRun run = new GameRun())
            {
                new LevelFile().AddEnemy(650, 300, Enemy.enemy_kind.Square, 0, 0)
                    .AddEnemy(650, 300, Enemy.enemy_kind.Square, 1, 0).Save(run.In("levels/1.blv"));

                // Aim right of the ship and hold the button down.
                string printed = run.Start(easy + Mouse(700, 300) + "button left down\n" + Wait(400));

                // The first kill ends wave 0 and the next starts with a shield; the second clears the stage.
                Assert.True(FirstFrame(printed, "+15 | Shield Activated | Score 15 |") > 0);
                int second_kill = FirstFrame(printed, "+15 | Shield Activated | +15 |");
                Assert.True(second_kill > 0);
                Assert.True(FirstFrame(printed, "Hit Space To Continue | Stage Clear") > second_kill);
                Assert.Contains("Score 30 |", printed);
            }
        }

        [Fact]
        public void PrizesGiveTheirPowerUps()
        {
            using (GameRun run = new GameRun())
            {
                new LevelFile().AddPrize(430, 300, Prize.prize_kind.DoubleFire, 0).AddPrize(460, 300, Prize.prize_kind.Laser, 0)
                    .AddPrize(490, 300, Prize.prize_kind.MegaShot, 0).AddEnemy(700, 300, Enemy.enemy_kind.Square, 0, 0)
                    .Save(run.In("levels/1.blv"));

                // Fly right over the prizes, then fire every weapon at the enemy.
                string printed = run.Start(easy + "key D down\n" + Wait(20) + "key D up\n" + Mouse(800, 300) + "button left down\n" + Wait(200));

                Assert.Contains("Double Gun Activated | Laser Gun Activated | MegaShot Activated", printed);
                Assert.Contains("+15", printed);
            }
        }

        [Fact]
        public void WallsStopShotsButYellowWallsLetThemThrough()
        {
            using (GameRun run = new GameRun())
            {
                // A long wall between the ship and the enemy, and the ship firing at it.
                string script = easy + Mouse(700, 300) + "button left down\n" + Wait(300);
                new LevelFile().AddWall(500, -2000, 500, 2600, Color.Green, 0, 0).AddEnemy(650, 300, Enemy.enemy_kind.Square, 0, 0)
                    .Save(run.In("levels/1.blv"));
                string blocked = run.Start(script);
                new LevelFile().AddWall(500, -2000, 500, 2600, Color.Yellow, 0, 0).AddEnemy(650, 300, Enemy.enemy_kind.Square, 0, 0)
                    .Save(run.In("levels/1.blv"));
                string through = run.Start(script);

                Assert.DoesNotContain("+15", blocked);
                Assert.Contains("+15", through);
            }
        }

        [Fact]
        public void SpaceGoesOnThroughTheCampaignToTheCreditsAndSavesProgress()
        {
            using (GameRun run = new GameRun())
            {
                string printed = run.Start(easy + string.Concat(Enumerable.Repeat(Press("F12") + Press("Space"), 30)) + Wait(60 * 56));

                Assert.Matches("Level 2 \\| High Magnitude(.|\n)*MegaBoss(.|\n)*music sfx\\\\02(.|\n)*Level 11 \\| Helter Skelter"
                    + "(.|\n)*music sfx\\\\03(.|\n)*Level 21(.|\n)*Final Boss(.|\n)*Well Done !(.|\n)*Select Game Mode", printed);
                // The highest level reached, after the volumes in settings.cfg.
                Assert.Equal(31, File.ReadAllBytes(run.In("settings.cfg"))[11]);
            }
        }

        [Fact]
        public void TheShipDiesRestartsAndRunsOutOfLives()
        {
            using (GameRun run = new GameRun())
            {
                new LevelFile().AddEnemy(550, 300, Enemy.enemy_kind.BigDoubleSquare, 0, 0).Save(run.In("levels/1.blv"));

                // Hard gives 2 lives and 75 energy; one ram of 100 destroys the ship.
                string restart = Wait(250) + Click(100, 295);
                string printed = run.Start(Click(100, 235) + Click(100, 355) + restart + restart + Wait(250));

                Assert.Matches("Ship Destroyed[^\n]*Lives 1[^\n]*Restart Level \\| Exit\n(.|\n)*Energy 75 \\| Lives 1 \\| Level 1"
                    + "(.|\n)*Ship Destroyed[^\n]*Lives 0[^\n]*Restart Level \\| Exit\n", printed);
                Assert.Contains("Lives -1 | Game Over | Exit", printed);
            }
        }

        [Fact]
        public void MinesTakeNoLifeFromADestroyedShip()
        {
            using (GameRun run = new GameRun())
            {
                new LevelFile().AddEnemy(400, 0, Enemy.enemy_kind.Sixer, 0, 29).Save(run.In("levels/1.blv"));

                // Hard: the first Sixers' rams destroy the ship, the later ones fly over it and
                // lay their mines there.
                string printed = run.Start(Click(100, 235) + Click(100, 355) + Wait(800));

                Assert.Contains("Ship Destroyed | Score 0 | Energy 0 | Lives 1 | Use WASD keys to move | Mouse for fire | Restart Level | Exit\n", printed);
                Assert.DoesNotContain("Lives 0", printed);
            }
        }

        [Fact]
        public void EscapePausesAndResumesAndSpaceWhilePausedQuits()
        {
            using (GameRun run = new GameRun())
            {
                string printed = run.Start(easy + Wait(10) + Press("Escape") + Wait(5) + Press("Escape") + Wait(5)
                    + Press("Escape") + "key Space down\n" + Wait(1) + Wait(100));

                Assert.Contains("Game Paused | Music Volume:  | 50 | Sound Volume:  | 30 | Resume Game | Exit | + | - | + | -", printed);
                string paused = string.Concat(printed.Split('\n').Where(line => line.StartsWith("frame"))
                    .Select(line => line.Contains("Game Paused") ? "P" : "-"));
                Assert.Matches("P+-+P+$", paused);
                Assert.Equal(Wait(100), run.unread);
            }
        }

        [Fact]
        public void TouchingATriggerRevealsTheEnemyItHid()
        {
            using (GameRun run = new GameRun())
            {
                new LevelFile().AddTriger(400, 150, 1, 0, 0).AddEnemy(650, 300, Enemy.enemy_kind.Square, 0, 1)
                    .Save(run.In("levels/1.blv"));

                // Hidden, the enemy neither moves nor rams; once the ship flies up to the trigger
                // it comes out and rams it.
                string printed = run.Start(easy + Wait(300) + "key W down\n" + Wait(20) + "key W up\n" + Wait(300));

                Assert.True(FirstFrame(printed, "Energy 120 |") > 304);
            }
        }

        [Fact]
        public void AnEmitterSpawnsItsTrigerIdLessNineteenEnemies()
        {
            using (GameRun run = new GameRun())
            {
                new LevelFile().AddEnemy(650, 300, Enemy.enemy_kind.Square, 0, 22).Save(run.In("levels/1.blv"));

                // Each Square that comes out rams the ship for 5.
                string printed = run.Start(easy + Wait(900));

                Assert.Contains("Energy 110 |", printed);
                Assert.DoesNotContain("Energy 105 |", printed);
                Assert.Contains("Stage Clear", printed);
            }
        }
    }
}
