/*
 * Holds one fire particle: its position and direction, a life that starts at 60, and a random
 * rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    class fire
    {
        public Vector2 Position, Direction;
        public int Colour;
        public float Life, Life_Max = 60, Rotation, Counter, Scale;
        
        public fire(Vector2 position, Vector2 direction)       
        {
            Position = position;
            Direction = direction;
            // A zero direction gives Scale 1. Any other direction gives Scale 3.
            if (Direction == Vector2.Zero) Scale = 1; else Scale = 3;
            // GetRandomInteger includes its upper bound, so this is a whole number from 0 to 359.
            Rotation = MyMath.GetRandomInteger(0, 359);
            Life = Life_Max;
            Counter = 0;
            Colour = 0;    
        }
    }
}
