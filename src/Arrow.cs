/*
 * Holds the state of one arrow. The constructor takes position, direction, special and damage from
 * its caller. It sets fixed starts: Spin 90, Wrap 10, and White_Timer and Scale at their maximums
 * of 5.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    class arrow
    {
        public bool Wrapped, Hit_Powerup;
        public Color Colour;
        public int Damage, Wrap;
        public float Rotation, White_Timer, White_Timer_Max = 5, Spin, Instant_ROT, Instant_ROT_Speed, Scale, Scale_Max = 5;
        public Vector2 Position, Direction;
        public BoundingSphere Tip;
        public instant Instant = instant.None;
        public special Special;

        public arrow(Vector2 position, Vector2 direction, special s, int damage)
        {
            Position = position;
            Direction = direction;
            // Only the radius is set here; Tip's centre is left at the origin.
            Tip.Radius = 1;            
            White_Timer = White_Timer_Max;
            Special = s;
            Spin = 90;
            Damage = damage;
            Wrap = 10;
            Scale = Scale_Max;
        }
    }
}
