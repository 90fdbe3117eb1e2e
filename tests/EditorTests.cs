using System.IO;
using System.Linq;
using Xunit;
using static Epsilon.Tests.GameRun;

namespace Epsilon.Tests
{
    public class EditorTests
    {
        // A wall dragged from (100,100) to (200,100), snapped to (105,105) and (205,105).
        static readonly string wall = "mouse 100 100\nbutton left down\nwait 1\nmouse 200 100\nwait 1\nbutton left up\nwait 1\n";

        static string Right(int times)
        {
            return string.Concat(Enumerable.Repeat(Press("Right") + Wait(4), times));
        }

        [Fact]
        public void PlacedObjectsAreSavedAndErasedAndShownAtTheNextStart()
        {
            using (GameRun run = new GameRun())
            {
                // The eight wall presets come first, then the enemies; the prizes start at 37.
                run.Start(wall + Right(8) + Click(300, 200) + Press("Z") + Wait(4) + Right(9) + Click(400, 400) + Press("Escape"), "editor");
                Assert.Equal(new[] { 1, 1, 0, 0, 1 }, LevelFile.Counts(run.In("levels/31.blv")));

                // The enemy's trigger id, then the wall's ends and size; the right button erases the wall.
                string printed = run.Start(Wait(2) + "mouse 105 105\nbutton right down\n" + Wait(1) + "button right up\n" + Press("Escape"), "editor");
                Assert.Contains("| 0 | 105 105 | 205 105 | (100,0)", printed);
                Assert.Equal(new[] { 0, 1, 0, 0, 1 }, LevelFile.Counts(run.In("levels/31.blv")));
            }
        }

        [Fact]
        public void EditingPastTheCreditsTimeoutStillSaves()
        {
            using (GameRun run = new GameRun())
            {
                string printed = run.Start(wall + Wait(60 * 56) + Press("Escape"), "editor");

                Assert.DoesNotContain("Select Game Mode", printed);
                Assert.Equal(new[] { 1, 0, 0, 0, 0 }, LevelFile.Counts(run.In("levels/31.blv")));
            }
        }
    }
}
