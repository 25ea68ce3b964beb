/*
 * Moves a label by a fixed per-millisecond velocity each Update, counts its age, and sets alive to
 * false once the age reaches its lifetime; Draw writes the text in GameplayScreen's static font
 * into a SpriteBatch the caller has begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Wall_Jumper
{
    /// <summary>
    /// A short-lived label, such as the points of a caught item, that drifts and then dies.
    /// </summary>
    class FloatingText
    {
        public bool alive = true;

        string text;
        Vector2 position;
        Color color;
        int lifetimeMilliseconds;
        int ageMilliseconds = 0;
        Vector2 velocityPerMillisecond;

        public FloatingText(string text, Vector2 position, Color color, int lifetimeMilliseconds, Vector2 velocityPerMillisecond)
        {
            this.text = text;
            this.position = position;
            this.color = color;
            this.lifetimeMilliseconds = lifetimeMilliseconds;
            this.velocityPerMillisecond = velocityPerMillisecond;
        }

        public void Update(GameTime gameTime)
        {
            // Milliseconds is only the millisecond part of the elapsed time; at 16 ms a frame, a
            // velocity of (0, -0.05) moves the label 0.8 pixels up.
            int elapsed = gameTime.ElapsedGameTime.Milliseconds;

            position += velocityPerMillisecond * elapsed;
            ageMilliseconds += elapsed;

            // With >=, a lifetime of 0 ends on the first Update.
            if (ageMilliseconds >= lifetimeMilliseconds)
            {
                alive = false;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(GameplayScreen.gameFont, text, position, color);
        }
    }
}
