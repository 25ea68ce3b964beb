using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Wall_Jumper
{
    /// <summary>
    /// A labelled rectangle on a menu screen that raises Tapped when a tap lands inside it.
    /// </summary>
    class Button
    {
        #region Fields

        public string Text;

        /// <summary>
        /// Top-left corner. Left at (0,0), PhoneMenuScreen places the button itself.
        /// </summary>
        public Vector2 Position = Vector2.Zero;

        public Vector2 Size = new Vector2(300, 40);

        /// <summary>
        /// Set by the screen each frame, so the button fades with it.
        /// </summary>
        public float Alpha = 1.0f;

        public event EventHandler<EventArgs> Tapped;

        // One white pixel, stretched to fill the button.
        static Texture2D blankTexture;

        #endregion

        public Button(string text)
        {
            Text = text;
        }

        protected virtual void OnTapped()
        {
            if (Tapped != null)
            {
                Tapped(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises Tapped and returns true when the tap lies inside the button.
        /// </summary>
        public bool HandleTap(Vector2 position)
        {
            if (position.X >= Position.X && position.Y >= Position.Y &&
                position.X <= Position.X + Size.X && position.Y <= Position.Y + Size.Y)
            {
                OnTapped();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws into the SpriteBatch that the screen has already begun.
        /// </summary>
        public void Draw(PhoneMenuScreen screen)
        {
            SpriteBatch spriteBatch = screen.ScreenManager.SpriteBatch;
            SpriteFont font = screen.ScreenManager.Font;

            if (blankTexture == null)
            {
                blankTexture = new Texture2D(spriteBatch.GraphicsDevice, 1, 1);
                blankTexture.SetData(new[] { Color.White });
            }

            spriteBatch.Draw(blankTexture, new Rectangle((int)Position.X, (int)Position.Y, (int)Size.X, (int)Size.Y), Color.DarkSlateGray * Alpha);

            // The label is centred in the button.
            Vector2 textPosition = Position + (Size - font.MeasureString(Text)) / 2;
            spriteBatch.DrawString(font, Text, textPosition, Color.White * Alpha);
        }
    }
}
