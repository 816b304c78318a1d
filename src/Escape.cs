/*
 * Holds an image with a damage value, placed at (490, -55) and scaled so its longer side measures
 * 80 units.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    class escape
    {
        public Texture2D Image;
        public int Stage, Counter;
        public float Damage, Scale;
        public Vector2 Position;

        public escape(Texture2D image, float damage)
        {
            Image = image;
            Damage = damage;

            Position = new Vector2(490, -55);
            // For a 160 by 40 image Scale is 0.5. A square image takes the height branch.
            if (Image.Width > Image.Height) Scale = 80f / Image.Width; else Scale = 80f / Image.Height;
        }
    }
}
