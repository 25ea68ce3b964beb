/*
 * Plays each job of the game through the running program. Every test calls ProgramStart, which in
 * the runner starts the test again in a process of its own and returns 0, and inside that process
 * returns the start number, so the script runs there. Each script steers the game with taps and
 * key presses sent through X, then yields the frames to wait before it checks the screen stack, a
 * screen's fields or the saved data.
 */
using System.Collections.Generic;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Wall_Jumper;
using Xunit;
using static GameTests.GameHarness;

namespace GameTests
{
    /// <summary>
    /// The jobs of the game, each played through the running program.
    /// Buttons placed by PhoneMenuScreen are centred on x 400 at y 210, 270 and 330.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsTheMainMenuOverTheBackground()
        {
            // Zero means the runner's side: the child process has already run the script and its
            // exit code has been asserted, so nothing is left to do here.
            if (ProgramStart() == 0)
            {
                return;
            }

            // Run returns true only when the script reached its end before the game exited.
            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                // The script resumes twenty frames later, which gives the first screens time to
                // come up.
                yield return 20;
                // The viewport has the size of the phone's landscape screen, 800 by 480.
                Assert.Equal(new Point(800, 480), h.Game.GraphicsDevice.Viewport.Bounds.Size);
                Assert.IsType<BackgroundScreen>(h.Screens[0]);
                PhoneMainMenuScreen menu = Assert.IsType<PhoneMainMenuScreen>(h.Top);
                Assert.Equal("Main Menu", menu.menuTitle);
                Assert.Equal(new[] { "Play", "High Scores", "Options" }, menu.menuButtons.Select(b => b.Text));
            }
        }

        [Fact]
        public void MainMenuButtonsOpenTheirScreens()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                yield return 20;
                // This taps the second button, High Scores; 400 and 270 are window pixels, which
                // PhoneHost turns into a touch.
                h.Tap(400, 270);
                yield return 40;
                Assert.IsType<PhoneHighScoresMenuScreen>(h.Top);
                // Backspace reaches the game as the phone's Back button, through PhoneHost's
                // virtual controller, and closes the screen on top.
                h.Press("BackSpace");
                yield return 40;
                h.Tap(400, 330);
                yield return 40;
                Assert.IsType<PhoneOptionsMenuScreen>(h.Top);
                h.Press("BackSpace");
                yield return 40;
                Assert.IsType<PhoneMainMenuScreen>(h.Top);
                foreach (int frames in h.Play())
                {
                    yield return frames;
                }
                Assert.Equal(PlayerIndex.One, h.Top.ControllingPlayer);
            }
        }

        [Fact]
        public void BackOnTheMainMenuExitsTheGame()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            // False is expected: the game exits during the thirty-frame wait, so the script never
            // reaches its end.
            Assert.False(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                yield return 20;
                h.Press("BackSpace");
                yield return 30;
            }
        }

        [Fact]
        public void TapTowardTheFarWallJumpsThePlayerOntoIt()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                foreach (int frames in h.Play())
                {
                    yield return frames;
                }
                GameScreen play = h.Top;
                // A round begins with the player on the left wall.
                Assert.True(Field<bool>(play, "onLeftWall"));
                float wallBefore = Field<Vector2>(play, "leftWallPosition").X;

                // The tap lands right of the centre at x 400, toward the far wall.
                h.Tap(700, 240);
                yield return 40;
                Assert.True(Field<bool>(play, "onRightWall"));
                // The player sits exactly 60 pixels left of the right wall's hit box, for example
                // at 640 when the box starts at 700.
                Assert.Equal(Field<FloatRectangle>(play, "rightWallHitBox").Left - 60, Field<Vector2>(play, "playerPosition").X);
                Assert.NotEqual(wallBefore, Field<Vector2>(play, "leftWallPosition").X);
            }
        }

        [Fact]
        public void EscapeAndBackPauseTheGameAndThePauseScreenResumesOrQuits()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                foreach (int frames in h.Play())
                {
                    yield return frames;
                }
                GameScreen play = h.Top;

                // Escape pauses the game, and Backspace does the same below.
                h.Press("Escape");
                yield return 20;
                Assert.IsType<PhonePauseScreen>(h.Top);
                // With the pause screen over it, the gameplay screen's pauseAlpha has risen above
                // zero.
                Assert.True(Field<float>(play, "pauseAlpha") > 0);
                // The first pause button resumes: the same gameplay instance is back on top, not a
                // new round.
                h.Tap(400, 210);
                yield return 30;
                Assert.Same(play, h.Top);

                h.Press("BackSpace");
                yield return 20;
                Assert.IsType<PhonePauseScreen>(h.Top);
                h.Press("BackSpace");
                yield return 30;
                Assert.Same(play, h.Top);

                h.Press("Escape");
                yield return 20;
                h.Tap(400, 270);
                yield return 40;
                Assert.IsType<PhoneMainMenuScreen>(h.Top);
            }
        }

        [Fact]
        public void GameOverSavesTheScoreAndLeadsToTheMainMenu()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                foreach (int frames in h.Play())
                {
                    yield return frames;
                }
                // Setting lives to zero ends the round within the next five frames, with 35 as the
                // final score.
                SetField(h.Top, "playerScore", 35);
                SetField(h.Top, "lives", 0);
                yield return 5;
                Assert.IsType<PhoneGameOverScreen>(h.Top);
                // Storage starts empty in each test's run, so the one score is saved first and the
                // other four slots hold 0.
                Assert.Equal("35,0,0,0,0", PhoneMenuScreen.gameSave.LoadMyData("highscoresSave"));

                h.Tap(400, 210);
                yield return 40;
                Assert.IsType<PhoneMainMenuScreen>(h.Top);
            }
        }

        [Fact]
        public void HighScoresShowTheNewScoreAmongTheSavedOnesAfterARestart()
        {
            // Two starts run one after another and share one isolated storage; in the runner this
            // returns 0, so no case runs.
            switch (ProgramStart(2))
            {
                case 1:
                    // Five scores are saved before the game starts, highest first.
                    PhoneMenuScreen.gameSave.SaveMyData("50,40,30,20,10", "highscoresSave");
                    Assert.True(Run(FirstRun));
                    break;
                case 2:
                    Assert.True(Run(SecondRun));
                    break;
            }

            IEnumerable<int> FirstRun(GameHarness h)
            {
                foreach (int frames in h.Play())
                {
                    yield return frames;
                }
                SetField(h.Top, "playerScore", 35);
                SetField(h.Top, "lives", 0);
                yield return 20;
                h.Press("BackSpace");
                yield return 40;
                Assert.IsType<PhoneMainMenuScreen>(h.Top);
            }

            IEnumerable<int> SecondRun(GameHarness h)
            {
                yield return 20;
                h.Tap(400, 270);
                yield return 40;
                PhoneHighScoresMenuScreen scores = Assert.IsType<PhoneHighScoresMenuScreen>(h.Top);
                // 35 is slotted between 40 and 30 and 10 drops out, which leaves five; only the
                // first five entries of the array are compared.
                Assert.Equal(new[] { "50", "40", "35", "30", "20" }, Field<string[]>(scores, "highscores").Take(5));

                // Below the three menu rows, at y 430, is the screen's own back button.
                h.Tap(400, 430);
                yield return 40;
                Assert.IsType<PhoneMainMenuScreen>(h.Top);
            }
        }

        [Fact]
        public void OptionsToggleTheSoundAndOpenTheInstructions()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                yield return 20;
                h.Tap(400, 330);
                yield return 40;
                PhoneOptionsMenuScreen options = Assert.IsType<PhoneOptionsMenuScreen>(h.Top);
                // The first options button shows the sound setting, which is on in a fresh
                // process.
                Assert.Equal("Sound: On", options.menuButtons[0].Text);

                h.Tap(400, 210);
                yield return 10;
                Assert.Equal("Sound: Off", options.menuButtons[0].Text);
                Assert.False(PhoneMenuScreen.soundOn);

                h.Tap(400, 270);
                yield return 40;
                Assert.IsType<InstructionsScreenButtons>(h.Top);
                h.Press("BackSpace");
                yield return 40;
                // The label still reads Off on the options screen shown after the instructions
                // close, so the setting survives the round trip.
                options = Assert.IsType<PhoneOptionsMenuScreen>(h.Top);
                Assert.Equal("Sound: Off", options.menuButtons[0].Text);

                h.Tap(400, 330);
                yield return 40;
                Assert.IsType<PhoneMainMenuScreen>(h.Top);
            }
        }

        [Fact]
        public void InstructionsShowTheTextWithABackButtonToTheOptions()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                yield return 20;
                h.Tap(400, 330);
                yield return 40;
                h.Tap(400, 270);
                yield return 40;
                Assert.IsType<InstructionsScreen>(h.Screens[0]);
                // The instructions replace the background at the bottom of the stack and stay in
                // the Active state beneath the buttons screen.
                Assert.Equal(ScreenState.Active, h.Screens[0].ScreenState);
                Assert.IsType<InstructionsScreenButtons>(h.Top);

                // The back button at y 430 on the buttons screen returns to the options.
                h.Tap(400, 430);
                yield return 40;
                Assert.IsType<PhoneOptionsMenuScreen>(h.Top);
            }
        }
    }
}
