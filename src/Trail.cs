/*
 * Holds one fading trail image: its texture, position, rotation and colour, with Life starting at
 * the given maximum.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    class trail
    {
        public Texture2D Image;
        public Vector2 Position;
        public Color Colour;
        public float Rotation, Life, Life_Max;

        public trail(Texture2D image, Vector2 position, float rotation, Color colour, int life_max)
        {
            Image = image;
            Position = position;
            Rotation = rotation;
            Colour = colour;
            Life_Max = life_max;
            // life_max arrives as an int and is stored as a float in both fields.
            Life = Life_Max;
        }
    }
}
