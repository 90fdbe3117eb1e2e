/*
 * Drives the game through its menus by feeding GameRun a script of clicks, key presses and waits
 * on standard input, then matching the texts printed for each frame. Each test gets its own folder
 * with the levels copied in. The input left in run.unread shows whether the game quit before the
 * script ran out.
 */
using System.IO;
using Xunit;
using static Epsilon.Tests.GameRun;

namespace Epsilon.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartShowsTheMainMenuAndEscapeQuits()
        {
            using (GameRun run = new GameRun())
            {
                string printed = run.Start(Wait(5) + Press("Escape") + Wait(100));

                Assert.Contains("music sfx\\menu", printed);
                Assert.Contains("frame 1: Epsilon | by Sam Rivers | Pixel Forge Team 2010 | www.pixelforge.example | Start Game | Options | Exit", printed);
                // The game stops reading after the Escape press, so the trailing wait is still
                // unread.
                Assert.Equal(Wait(100), run.unread);
            }
        }

        [Fact]
        public void MenuButtonsLeadWhereTheySay()
        {
            using (GameRun run = new GameRun())
            {
                // Start Game at y 235 opens the mode select and its Main Menu at 535 returns;
                // Options at 295 and back again; Exit at 355 quits.
                string printed = run.Start(Wait(2) + Click(100, 235) + Click(100, 535) + Click(100, 295) + Click(100, 535)
                    + Click(100, 355) + Wait(100));

                Assert.Matches("Select Game Mode \\| Main Menu \\| Easy \\| Normal \\| Hard\n(.|\n)*Options \\|(.|\n)*Start Game \\| Options \\| Exit", printed);
                Assert.Equal(Wait(100), run.unread);
                Assert.True(File.Exists(run.In("settings.cfg")));
            }
        }

        [Fact]
        public void OptionsAreShownSavedAndReadBack()
        {
            using (GameRun run = new GameRun())
            {
                // Music +, then resolution +, - and + again, each click where the button is at the
                // window size of that moment; then Main Menu saves.
                string printed = run.Start(Wait(2) + Click(100, 295) + Click(493, 485) + Click(493, 235)
                    + Click(447 * 1.28f, 235 * 1.28f) + Click(493, 235) + Click(100 * 1.28f, 535 * 1.28f) + Wait(2));

                // The resolution goes 1024 x 768, 800 x 600, 1024 x 768. The scale 1.28 is
                // 1024/800 and 768/600, so the minus button at (447,235) is clicked at (572,300)
                // after truncation to int.
                Assert.Matches("Resolution:  \\| 1024 x 768(.|\n)*Resolution:  \\| 800 x 600(.|\n)*Resolution:  \\| 1024 x 768", printed);
                Assert.Contains("Music Volume:  | 60", printed);
                Assert.EndsWith("Start Game | Options | Exit\n", printed);

                // The second Start reads settings.cfg back, so Options sits at its 1.28-scaled
                // place and shows the saved values.
                printed = run.Start(Click(100 * 1.28f, 295 * 1.28f));
                Assert.Contains("Resolution:  | 1024 x 768 | Full Screen:  | No | TV Shader: | No | Graphics Quality:  | Medium | Music Volume:  | 60", printed);
            }
        }

        [Fact]
        public void EachModeGivesItsLivesAndEnergy()
        {
            using (GameRun run = new GameRun())
            {
                // Mode, then pause and the pause screen's Exit back to the mode select.
                string mode = Press("Escape") + Click(100, 295);
                // Start Game and then Easy are both at 235. Each pause Exit returns to the mode
                // select, where 295 picks Normal and 355 picks Hard.
                string printed = run.Start(Click(100, 235) + Click(100, 235) + mode + Click(100, 295) + mode + Click(100, 355) + Wait(2));

                Assert.Matches("Energy 125 \\| Lives 5(.|\n)*Energy 100 \\| Lives 4(.|\n)*Energy 75 \\| Lives 2", printed);
                Assert.Contains("music sfx\\01", printed);
            }
        }
    }
}
