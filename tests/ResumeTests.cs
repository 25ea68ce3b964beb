/*
 * Covers leaving for the background and coming back. Losing the window's focus makes PhoneHost
 * raise Deactivated, which leaves the screen stack and State in isolated storage, and regaining
 * the focus raises Activated with the instance kept. Two starts that share one storage play out a
 * game ended while away and started again, where State is read back from the file.
 */
using System.Collections.Generic;
using GameStateManagement;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Wall_Jumper;
using Xunit;
using static GameTests.GameHarness;

namespace GameTests
{
    /// <summary>
    /// Leaving for the background and coming back, with the instance kept or ended.
    /// </summary>
    public class ResumeTests
    {
        /// <summary>
        /// This is the screen stack file, which holds screen names after a deactivation.
        /// </summary>
        const string StackFile = "ScreenManagerState.txt";
        /// <summary>
        /// This must match the file name PhoneApplicationService uses for State.
        /// </summary>
        const string StateFile = "PhoneApplicationState.xml";

        [Fact]
        public void LosingTheFocusDeactivatesAndRegainingItGoesOnWithTheSameGame()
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

                h.LoseFocus();
                yield return 10;
                // Deactivated handlers store the player's position in State before the service
                // writes its file.
                Assert.Equal(Field<Vector2>(play, "playerPosition"), PhoneApplicationService.Current.State["PlayerPosition"]);
                Assert.Contains("GameplayScreen", StorageText(StackFile));
                Assert.NotNull(StorageText(StateFile));
                float wall = Field<Vector2>(play, "leftWallPosition").X;
                yield return 10;
                // Ten frames later the wall's position is unchanged while the game is deactivated.
                Assert.Equal(wall, Field<Vector2>(play, "leftWallPosition").X);

                h.RegainFocus();
                yield return 10;
                Assert.Same(play, h.Top);
                // RaiseActivated deletes the state file before the game goes on.
                Assert.Null(StorageText(StateFile));
                Assert.NotEqual(wall, Field<Vector2>(play, "leftWallPosition").X);
            }
        }

        [Fact]
        public void AGameEndedInTheBackgroundIsRestoredAtTheNextStart()
        {
            switch (ProgramStart(2))
            {
                case 1:
                    Assert.True(Run(FirstStart));
                    break;
                case 2:
                    Assert.True(Run(SecondStart));
                    break;
            }

            IEnumerable<int> FirstStart(GameHarness h)
            {
                foreach (int frames in h.Play())
                {
                    yield return frames;
                }
                // This sets a height that can be recognised after the restore.
                SetField(h.Top, "playerPosition", new Vector2(300, 100));
                // The script ends while the game is deactivated, so Exit leaves the state file for
                // the next start.
                h.LoseFocus();
                yield return 10;
            }

            IEnumerable<int> SecondStart(GameHarness h)
            {
                yield return 5;
                // The new window gets the focus before the restored screens are checked.
                h.RegainFocus();
                yield return 5;
                // Only the saved gameplay screen is rebuilt, without the background, and its
                // controlling player is restored.
                GameplayScreen play = Assert.IsType<GameplayScreen>(Assert.Single(h.Screens));
                Assert.Equal(PlayerIndex.One, play.ControllingPlayer);
                // Read back from State; on its first frame the game then lands the player on the
                // left wall, keeping the height.
                Assert.Equal(100, Field<Vector2>(play, "playerPosition").Y);
                Assert.Null(StorageText(StackFile));
                // Start read the state file, and RaiseActivated deleted it.
                Assert.Null(StorageText(StateFile));
            }
        }

        [Fact]
        public void WithNoSavedStackARestoreStartsAtTheMainMenu()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            // A deactivated exit that saved State but no screens.
            PhoneApplicationService.Current.RaiseDeactivated();

            // The state file written above lets Start raise Activated, but with no saved stack
            // there is nothing to rebuild.
            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                yield return 20;
                Assert.IsType<BackgroundScreen>(h.Screens[0]);
                Assert.IsType<PhoneMainMenuScreen>(h.Top);
            }
        }

        [Fact]
        public void ALoadingScreenIsNotSavedWithTheStack()
        {
            if (ProgramStart() == 0)
            {
                return;
            }

            Assert.True(Run(Script));

            IEnumerable<int> Script(GameHarness h)
            {
                yield return 20;
                h.Tap(400, 210);
                yield return 8;
                // Eight frames after Play, the loading screen is still on top.
                Assert.IsType<LoadingScreen>(h.Top);

                h.LoseFocus();
                yield return 5;
                string stack = StorageText(StackFile);
                Assert.Contains("PhoneMainMenuScreen", stack);
                // The stack is saved as it stood under the loading screen.
                Assert.DoesNotContain("LoadingScreen", stack);

                h.RegainFocus();
                yield return 60;
                // Once the focus is back, loading goes on to the gameplay screen.
                Assert.IsType<GameplayScreen>(h.Top);
            }
        }
    }
}
