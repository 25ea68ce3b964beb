/*
 * Holds an axis-aligned box in float coordinates, built from a centre and a size. It stores all
 * four edges plus the centre and size, so collision code can read edges directly instead of
 * recomputing them.
 */
using Microsoft.Xna.Framework;

namespace Wall_Jumper
{
    public class FloatRectangle
    {
    
        public float Left;
        public float Bottom;
        public float Top;
        public float Right;
        public float CenterX;
        public float CenterY;
        public float Width;
        public float Height;

        public FloatRectangle()
        {
        }

        public FloatRectangle(float centerX, float centerY, float width, float height)
        {
            this.Left = centerX - width / 2;
            this.Bottom = centerY - height / 2;
            this.Top = centerY + height / 2;
            this.Right = centerX + width / 2;
            this.CenterX = centerX;
            this.CenterY = centerY;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Edges count as inclusive, so boxes that only touch still overlap. Top is centre plus
        /// half height, which makes Bottom the smaller Y (the upper edge on screen); the test
        /// relies on Top &gt;= Bottom for both boxes.
        /// </summary>
        public bool FloatIntersects(FloatRectangle other)
        {
            if (Right >= other.Left && Left <= other.Right && Top >= other.Bottom && Bottom <= other.Top)
            {
                return true;
            }

            return false;
        }
    }
}
