/*
 * Models a falling, spinning pickup. The constructor places it just above the screen at a random X
 * with a fixed downward speed, Update moves and spins it and rebuilds its bounds from the new
 * position, and Draw renders it rotated about its centre.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Wall_Jumper
{
    public class Item
    {
        public enum ItemType
        {
            BANANA,
            TRASH,
            CLEANER,
            NUCLEAR_WASTE
        };

        Vector2 velocity = Vector2.Zero;
        public Vector2 position = Vector2.Zero;
        public FloatRectangle bounds;
        float rotation;
        float rotationSpeed = 2.0f;
        Texture2D texture;
        public ItemType type;
        public int points;

        public Item(Texture2D tex, Random rand, int minX, int maxX, ItemType type, int points)
        {
            texture = tex;
            int xRange = rand.Next();
            // The modulo keeps the offset in [0, maxX - minX), so X runs from minX up to maxX - 1;
            // for example, 270 and 530 give 270..529.
            xRange = xRange % (maxX - minX);
            xRange = xRange + minX;
            position = new Vector2(xRange, -texture.Height);
            velocity = new Vector2(0.0f, (float)rand.NextDouble() + 1);
            // Normalising (0, r + 1) always yields (0, 1), so the random part has no effect and
            // every item falls 0.25 pixels per millisecond, about 8 pixels per 33 ms frame.
            velocity.Normalize();
            velocity *= .25f;
            this.type = type;
            // This box is replaced on the first Update, which the gameplay screen runs before any
            // collision test.
            bounds = new FloatRectangle(position.X, position.Y, texture.Width - 10, texture.Height - 10);
            this.points = points;

            rotation = rand.Next() % 360;

            // Whole degrees per update from 0 to 5, converted to radians in Update; 0 leaves the
            // item unspun.
            rotationSpeed = rand.Next() % 6;
        }

        public void Update(GameTime gameTime)
        {
            // Bounds are rebuilt every frame from the current position, centred on the sprite.
            position += velocity * gameTime.ElapsedGameTime.Milliseconds;
            rotation += MathHelper.ToRadians(rotationSpeed);
            bounds = new FloatRectangle(position.X + texture.Width / 2, position.Y + texture.Height / 2, texture.Width, texture.Height);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, new Vector2(position.X + texture.Width / 2, position.Y + texture.Height / 2), new Rectangle(0, 0, texture.Width, texture.Height),
                Color.White, rotation, new Vector2(texture.Width / 2, texture.Height / 2), 1.0f, 0, 0.0f);
        }
    }
}
