/*
 * Holds a vortex's position, destination and colour, plus a direction toward the destination and
 * the starting distance to it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    class vortex
    {
        public Vector2 Position, Destination, Direction;
        public float Rotation, Distance_Max;
        public Color Colour;

        public vortex(Vector2 position, Vector2 destination, Color colour)
        {
            Position = position;
            Destination = destination;
            // PointTo returns a unit vector, so Direction has length 2. If position equals
            // destination, the result is NaN.
            Direction = MyMath.PointTo(Position, Destination) * 2;
            Colour = colour;
            Distance_Max = Vector2.Distance(Position, Destination);
        }
    }
}
