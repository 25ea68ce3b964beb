using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

namespace Wall_Jumper
{
    /// <summary>
    /// How to play, as plain text. InstructionsScreenButtons lies on top with the title and Back.
    /// </summary>
    class InstructionsScreen : GameScreen
    {
        /// <summary>
        /// The rules as GameplayScreen plays them.
        /// </summary>
        static readonly string[] lines =
        {
            "Tap toward the far wall to jump to it.",
            "Catch the falling items for points:",
            "banana 5, trash 10, nuclear waste 100.",
            "A cleaner costs 10 points and a life.",
            "Touching the top or bottom hurts.",
            "You have three lives.",
        };

        public InstructionsScreen()
        {
            TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
            TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The buttons screen on top does not hide the text.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch sprite = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            sprite.Begin();

            // Each line is centred, 40 pixels apart from y 150.
            for (int i = 0; i < lines.Length; i++)
            {
                Vector2 position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2, 150 + i * 40);
                sprite.DrawString(font, lines[i], position, Color.White * TransitionAlpha, 0,
                    font.MeasureString(lines[i]) / 2, 1, SpriteEffects.None, 0);
            }

            sprite.End();
        }
    }
}
