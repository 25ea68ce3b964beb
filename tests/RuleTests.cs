/*
 * Checks game rules through the test harness: how caught items change score, lives and the
 * on-screen score text, how the top edge hurts the player, when input actions fire, and that
 * touching rectangles intersect. The first test is an iterator passed to Run, each yielded number
 * being the frames to play before it resumes, and it reads and sets the play screen's fields by
 * name. The other tests build their objects directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Wall_Jumper;
using Xunit;
using static GameTests.GameHarness;

namespace GameTests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void CaughtItemsScoreACleanerCostsALifeAndTheEdgesHurt()
        {
            // When ProgramStart yields zero the test returns early and asserts nothing, so it
            // passes.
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
                // Once Play is done, the top screen is the one whose state the rest of the script
                // inspects.
                GameScreen play = h.Top;
                List<Item> items = Field<List<Item>>(play, "itemList");
                Vector2 player = Field<Vector2>(play, "playerPosition");

                // Dropped onto the player on the left wall, where no falling item reaches; the
                // banana's sprite overlaps the player's left edge by 10 px.
                Texture2D bananaTex = Field<Texture2D>(play, "bananaTex");
                Item banana = new Item(bananaTex, new Random(), 0, 1, Item.ItemType.BANANA, 5) { position = player - new Vector2(bananaTex.Width - 10, 0) };
                items.Add(banana);
                yield return 1;
                Assert.Equal(5, Field<int>(play, "playerScore"));
                Assert.DoesNotContain(banana, items);
                Assert.Single(Field<List<FloatingText>>(play, "floatingTextList"));

                // The cleaner is worth -10, so the score goes from 5 to -5 and a life is taken.
                items.Add(new Item(Field<Texture2D>(play, "cleanerTex"), new Random(), 0, 1, Item.ItemType.CLEANER, -10) { position = player });
                yield return 1;
                Assert.Equal(-5, Field<int>(play, "playerScore"));
                Assert.Equal(2, Field<int>(play, "lives"));

                // Without the falling items (grey trash among them), the score "-5" is the only
                // grey or white on the screen, if faded: its middle is the screen's.
                items.Clear();
                RenderTarget2D shot = new RenderTarget2D(h.Game.GraphicsDevice, 800, 480);
                h.Game.GraphicsDevice.SetRenderTarget(shot);
                play.Draw(new GameTime());
                h.Game.GraphicsDevice.SetRenderTarget(null);
                Color[] pixels = new Color[800 * 480];
                shot.GetData(pixels);
                // Keeps the column (index modulo 800) of each bright pixel whose red, green and
                // blue are equal.
                int[] whiteColumns = Enumerable.Range(0, pixels.Length).Where(i => pixels[i].R > 100 && pixels[i].R == pixels[i].G && pixels[i].G == pixels[i].B).Select(i => i % 800).ToArray();
                // The midpoint of the outermost such columns must sit near 400, the screen's
                // centre; text spanning columns 380 to 420 gives 400.
                Assert.InRange((whiteColumns.Min() + whiteColumns.Max()) / 2, 397, 403);

                // Ten pixels above the top edge for 6 frames should mark the player hurt, put it
                // back at Y 0 and cost points.
                SetField(play, "playerPosition", new Vector2(player.X, -10));
                yield return 6;
                Assert.True(Field<bool>(play, "playerHurt"));
                Assert.Equal(0, Field<Vector2>(play, "playerPosition").Y);
                // Points lost since -5 must be positive and even; a score of -11 gives 6.
                int lost = -5 - Field<int>(play, "playerScore");
                Assert.True(lost >= 2 && lost % 2 == 0, "lost " + lost);
            }
        }

        [Fact]
        public void InputActionsFireOnANewPressOfTheControllingPlayerOrOfAnyWhenNoneIsSet()
        {
            InputAction pause = new InputAction(new[] { Buttons.Back }, new[] { Keys.Escape }, true);
            InputAction hold = new InputAction(new[] { Buttons.Back }, null, false);
            InputState state = new InputState();
            PlayerIndex player;

            state.CurrentGamePadStates[2] = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(Buttons.Back), new GamePadDPad());
            // With no controlling player, Back on pad index 2 counts and is reported as player
            // Three.
            Assert.True(pause.Evaluate(state, null, out player));
            Assert.Equal(PlayerIndex.Three, player);
            // Pad 2 is ignored when player One controls.
            Assert.False(pause.Evaluate(state, PlayerIndex.One, out player));

            // Copying the current state into the last makes Back held, not new: the pause action
            // rejects that, while the hold action, built with false, still accepts it.
            state.LastGamePadStates[2] = state.CurrentGamePadStates[2];
            Assert.False(pause.Evaluate(state, null, out player));
            Assert.True(hold.Evaluate(state, PlayerIndex.Three, out player));

            // Escape on keyboard 0 is new for player One, as that keyboard's last state was never
            // set here.
            state.CurrentKeyboardStates[0] = new KeyboardState(Keys.Escape);
            Assert.True(pause.Evaluate(state, PlayerIndex.One, out player));
        }

        [Fact]
        public void RectanglesThatOnlyTouchIntersect()
        {
            // Read as centre and size, the wall spans x -50 to 150.
            FloatRectangle wall = new FloatRectangle(50, 240, 200, 480);

            // A 50-wide box centred at 175 spans 150 to 200 and shares the edge at 150; centred at
            // 176 it starts at 151 and misses.
            Assert.True(new FloatRectangle(175, 240, 50, 50).FloatIntersects(wall));
            Assert.False(new FloatRectangle(176, 240, 50, 50).FloatIntersects(wall));
        }
    }
}
