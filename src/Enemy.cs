/*
 * Builds an enemy's starting state from its type. The constructor resets shared counters, then
 * runs a chain of type tests. The matching branch sets life, speed, damage, animation limits,
 * collision boxes measured from the enemy's origin, a blood spot, and any timers that type needs.
 * The blood spot is kept as an angle in degrees plus a distance from the origin rather than as a
 * point, using MyMath to get the direction. Last, Frame is set to the chosen Frame_Max.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    class enemy
    {
        public enemy_type Type;

        public bool Is_Dying, Is_Jumping, Is_Running, Is_Growing, Anim_Up, Is_Nudged, Fly_Forward, Is_Screaming, Shake_Head;
        /// <summary>
        /// Saw_Counter_Max is the only int here with a start value, 60. Every other int starts at 0
        /// unless a type branch below sets it.
        /// </summary>
        public int Saw_Counter_Max = 60, Frame, Frame_Max, Counter, Counter_Max, Life, Death_Offset, Jump_Counter, Jump_Counter_Max, Wait_Counter, Wait_Counter_Max, Fly_Counter, Fly_Counter_Max, Run_Counter, Run_Counter_Max, Hit_Ground, Nudge_Distance, Shake, Death_Scream_Delay, Saw_Counter;
        /// <summary>
        /// Dead_Timer and Decay_Timer start at their maximums of 120 and Black_Counter at 0. The
        /// constructor assigns these same values again.
        /// </summary>
        public float Speed, Rotation, Fall, Slide, Slide_Max, Floor, Gravity, Dead_Timer = 120, Dead_Timer_Max = 120, Decay_Timer = 120, Decay_Timer_Max = 120, Black_Counter = 0, Black_Counter_Max = 30, Blood_Angle, Blood_Distance, Fall_Speed, Nudge_X, Grow_Scale, Mush_Spin, Z, Damage;
        public Vector2 Position, Direction;
        public Texture2D Death1, Death2;
        /// <summary>
        /// Both boxes are built with Z 0 at both corners, so they are flat. They can only meet
        /// shapes that reach z 0, such as a sphere centred there.
        /// </summary>
        public BoundingBox Hit_Box, Miss_Box;
        public Texture2D[] Frames;
        public Color Blood_Colour;
        /// <summary>
        /// Impale and Spit start as empty lists. The constructor replaces Impale with a new empty
        /// list as well.
        /// </summary>
        public List<impale> Impale = new List<impale>();
        public List<star> Spit = new List<star>();

        /// <summary>
        /// Position is still (0,0) while this runs, so every Hit_Box, Miss_Box and blood point below is
        /// an offset from the enemy's own origin. It is not a place on screen.
        /// </summary>
        public enemy(enemy_type type)
        {
            // These resets run before the type tests, so each enemy gets them whatever its type.
            Counter = 0;
            Is_Dying = false;
            Rotation = 0;
            Type = type;
            Dead_Timer = Dead_Timer_Max;
            Decay_Timer = Decay_Timer_Max;
            Impale = new List<impale>();
            Black_Counter = 0;
            
            // Each test compares Type with one value, so at most one branch runs, even where
            // Gremlin and Skeleton start new if statements. A type that no branch matches keeps
            // every default: Life 0, Speed 0, Damage 0, empty boxes, and Frame 0.
            if (type == enemy_type.Regular)
            {
                Damage = 0.03f;
                Life = 2;
                Speed = 1.2f;
                Frame_Max = 14;
                // Hit_Box is the box arrows can hit. For Regular it spans x -40..-6 and y -60..55
                // around the origin.
                Hit_Box.Min = new Vector3(Position.X - 40, Position.Y - 60, 0);
                Hit_Box.Max = new Vector3(Position.X - 6, Position.Y + 55, 0);
                Counter_Max = 4;
                Death_Offset = 70;
                Vector2 Blood_Point = Position + new Vector2(-31, -14);
                // PointTo gives the unit direction to the blood point, and GetAngle turns it into
                // radians measured clockwise from straight up. For Regular, the offset (-31, -14)
                // gives about -65.7 degrees and a Blood_Distance of about 34.0.
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                // Nudge_Distance is set only for Regular, Creeper, Eye, Tree, Giant, Plant and
                // Troll. The other types keep 0.
                Nudge_Distance = 20;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Runner)
            {
                Damage = 0.02f;
                Life = 1;
                Speed = 6;
                Frame_Max = 14;
                // Runner's box runs from x -12 to 21 and y -60 to 57. Most of it lies right of the
                // origin, unlike Regular's, which lies wholly to the left.
                Hit_Box.Min = new Vector3(Position.X - 12, Position.Y - 60, 0);
                Hit_Box.Max = new Vector3(Position.X + 21, Position.Y + 57, 0);
                Counter_Max = 1;
                Death_Offset = 45;
                Vector2 Blood_Point = Position + new Vector2(0, -20);
                // The offset (0, -20) points straight up, so Blood_Angle is 0 and Blood_Distance
                // is 20.
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Jumper)
            {
                Damage = 0.02f;
                Life = 1;
                Speed = 3;
                Frame_Max = 5;
                Hit_Box.Min = new Vector3(Position.X - 4, Position.Y - 57, 0);
                Hit_Box.Max = new Vector3(Position.X + 32, Position.Y + 54, 0);
                // Jumper, Creeper and Fly get a Counter_Max of 0, and Spider does too.
                Counter_Max = 0;
                Death_Offset = 30;
                Is_Jumping = false;
                Jump_Counter_Max = 30;
                // Jump_Counter starts full at its maximum of 30. Run_Counter and Fly_Counter do
                // the same below.
                Jump_Counter = Jump_Counter_Max;
                Vector2 Blood_Point = Position + new Vector2(12, -17);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Sneaker)
            {
                Damage = 0.03f;
                Life = 1;
                Speed = 3;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 6, Position.Y - 47, 0);
                Hit_Box.Max = new Vector3(Position.X + 26, Position.Y + 42, 0);
                Counter_Max = 1;
                Death_Offset = 25;
                Vector2 Blood_Point = Position + new Vector2(2, -15);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Creeper)
            {
                Damage = 0.03f;
                Life = 2;
                Speed = 8;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 57, Position.Y - 41, 0);
                Hit_Box.Max = new Vector3(Position.X + 29, Position.Y + 41, 0);
                Counter_Max = 0;
                Death_Offset = 0;
                Is_Running = false;
                // GetRandomInteger includes its upper bound, so each Creeper draws its own value
                // from 50 to 150. Run_Counter then starts equal to it.
                Run_Counter_Max = MyMath.GetRandomInteger(50, 150);
                Run_Counter = Run_Counter_Max;
                Vector2 Blood_Point = Position + new Vector2(-5, -30);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Nudge_Distance = 15;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Eye)
            {
                Damage = 0.05f;
                Life = 3;
                Speed = 1;
                Frame_Max = 5;
                Hit_Box.Min = new Vector3(Position.X - 38, Position.Y - 31, 0);
                Hit_Box.Max = new Vector3(Position.X + 39, Position.Y + 45, 0);
                Counter_Max = 2;
                Death_Offset = 0;
                // Only Eye and Goyle start with Anim_Up set. Every other type leaves it false.
                Anim_Up = true;
                Vector2 Blood_Point = Position + new Vector2(-20, -3);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Nudge_Distance = 15;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Tree)
            {
                Damage = 0.1f;
                Life = 4;
                Speed = 0.5f;
                Frame_Max = 14;
                // Tree's box reaches 94 below the origin but only 37 above it.
                Hit_Box.Min = new Vector3(Position.X - 33, Position.Y - 37, 0);
                Hit_Box.Max = new Vector3(Position.X + 42, Position.Y + 94, 0);
                Counter_Max = 4;
                // Tree sets no Death_Offset, so it stays 0.
                Vector2 Blood_Point = Position + new Vector2(0, 38);
                // The offset (0, 38) points straight down: GetAngle of (0, 1) is π, so Blood_Angle
                // is 180 and Blood_Distance is 38.
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Nudge_Distance = 10;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Giant)
            {
                Damage = 0.2f;
                Life = 7;
                Speed = 2.5f;
                Frame_Max = 14;
                // Giant's box is 81 wide and 298 tall, from y -153 to 145.
                Hit_Box.Min = new Vector3(Position.X - 48, Position.Y - 153, 0);
                Hit_Box.Max = new Vector3(Position.X + 33, Position.Y + 145, 0);
                Counter_Max = 4;
                Death_Offset = 150;
                Vector2 Blood_Point = Position + new Vector2(-17, -51);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                // Fall_Speed is set to 0 only for Giant and Troll, which is the same as its
                // default.
                Fall_Speed = 0;
                // Giant's Hit_Ground is 25 and Troll's is 50. Most other types use 3, and Gremlin
                // uses 5.
                Hit_Ground = 25;
                Nudge_Distance = 5;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Goyle)
            {
                Damage = 0.04f;
                Life = 1;
                Speed = 4;
                Frame_Max = 10;
                // Goyle's box is wide and shallow: 88 across but only 35 high.
                Hit_Box.Min = new Vector3(Position.X - 43, Position.Y - 13, 0);
                Hit_Box.Max = new Vector3(Position.X + 45, Position.Y + 22, 0);
                Counter_Max = 1;
                Death_Offset = 0;
                Anim_Up = true;
                Vector2 Blood_Point = Position + new Vector2(1, 1);
                // The offset (1, 1) gives GetAngle of (0.707, 0.707), which is 135 degrees, at a
                // distance of about 1.41.
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Plant)
            {
                Damage = 0.03f;
                Life = 1;
                Speed = 6;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 12, Position.Y - 48, 0);
                Hit_Box.Max = new Vector3(Position.X + 26, Position.Y + 54, 0);
                Counter_Max = 1;
                Death_Offset = 50;
                Vector2 Blood_Point = Position + new Vector2(0, -10);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Nudge_Distance = 20;
                Blood_Colour = new Color(128, 0, 0);
                // Plant is the only type that starts with Is_Growing true.
                Is_Growing = true;
            }
            else if (type == enemy_type.Mush)
            {
                Damage = 0.04f;
                Life = 1;
                Speed = 2;
                Frame_Max = 9;
                Hit_Box.Min = new Vector3(Position.X - 7, Position.Y - 58, 0);
                Hit_Box.Max = new Vector3(Position.X + 23, Position.Y + 60, 0);
                // Mush, like Fly and Spider, sets no Hit_Ground, Death_Offset or Nudge_Distance,
                // so these stay 0.
                Counter_Max = 3;
                Vector2 Blood_Point = Position + new Vector2(0, -11);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Blood_Colour = new Color(128, 0, 0);
            }
            // Only an enemy_type.Gremlin reaches this block. Ending the chain above does not
            // change which branch runs.
            if (type == enemy_type.Gremlin)
            {
                Damage = 0.06f;
                Life = 1;
                Speed = 10;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 163, Position.Y - 100, 0);
                // The hit box spans y -100 to -7 and ends exactly where the miss box below begins.
                // Together they stack into one column from -100 to 137.
                Hit_Box.Max = new Vector3(Position.X + 50, Position.Y - 7, 0);
                // Miss_Box is a second box, separate from Hit_Box. Gremlin, Skeleton, the Knights and
                // Troll set it. For the other types it stays all zero.
                Miss_Box.Min = new Vector3(Position.X - 90, Position.Y - 7, 0);
                Miss_Box.Max = new Vector3(Position.X + 50, Position.Y + 137, 0);
                Counter_Max = 2;
                Death_Offset = 150;
                // The blood point sits far left of the origin at (-141, -30), giving about -77.7
                // degrees at a distance of about 144.2.
                Vector2 Blood_Point = Position + new Vector2(-141, -30);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 5;
                Blood_Colour = new Color(128, 0, 0);
            }
            if (type == enemy_type.Skeleton)
            {
                Damage = 0.03f;
                Life = 1;
                Speed = 0.4f;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 17, Position.Y - 80, 0);
                // Skeleton's hit box is a 26 by 21 patch near the top, from y -80 to -59. The miss
                // box continues from -59 down to 80.
                Hit_Box.Max = new Vector3(Position.X + 9, Position.Y - 59, 0);
                Miss_Box.Min = new Vector3(Position.X - 17, Position.Y - 59, 0);
                Miss_Box.Max = new Vector3(Position.X + 17, Position.Y + 80, 0);
                Counter_Max = 10;
                Death_Offset = 70;
                Vector2 Blood_Point = Position + new Vector2(-13, -68);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Fly)
            {
                Damage = 0.02f;
                Life = 1;
                // Fly has the highest Speed of any type here, 15, and it scales Direction below.
                Speed = 15;
                Frame_Max = 3;
                Hit_Box.Min = new Vector3(Position.X - 56, Position.Y + 6, 0);
                Hit_Box.Max = new Vector3(Position.X + 67, Position.Y + 20, 0);
                Counter_Max = 0;
                Vector2 Blood_Point = Position + new Vector2(-33, 13);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Blood_Colour = new Color(128, 0, 0);
                // The angle is a whole number of degrees from -135 to -45, and GetVector maps it
                // to (sin, -cos). For -90 this gives (-1, 0), heading left. For -45 it gives about
                // (-0.71, -0.71), up and left. For -135 it gives about (-0.71, 0.71), down and
                // left. Multiplying by Speed makes the length 15. No other type sets Direction
                // here, so theirs stay zero.
                Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-135, -45))) * Speed;
                Fly_Counter_Max = 20;
                Fly_Counter = Fly_Counter_Max;
                // Wait_Counter_Max is 120, but Wait_Counter is not set here and starts at 0.
                Wait_Counter_Max = 120;
                Fly_Forward = true;
            }
            else if (type == enemy_type.Spider)
            {
                Damage = 0.05f;
                Life = 1;
                Speed = 0.5f;
                // With Frame_Max 0, Frame also ends at 0 for Spider.
                Frame_Max = 0;
                Hit_Box.Min = new Vector3(Position.X - 10, Position.Y - 23, 0);
                Hit_Box.Max = new Vector3(Position.X + 23, Position.Y + 29, 0);
                Counter_Max = 0;
                // Spider reuses Fly's blood offset (-33, 13), so both get the same angle and
                // distance.
                Vector2 Blood_Point = Position + new Vector2(-33, 13);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Knight_A)
            {
                Damage = 0.04f;
                Life = 1;
                Speed = 5;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 30, Position.Y - 53, 0);
                // Knight_A's hit box, y -53 to 6, lies wholly inside its miss box, y -82 to 76.
                // Both boxes share the same x range.
                Hit_Box.Max = new Vector3(Position.X + 16, Position.Y + 6, 0);
                Miss_Box.Min = new Vector3(Position.X - 30, Position.Y - 82, 0);
                Miss_Box.Max = new Vector3(Position.X + 16, Position.Y + 76, 0);
                Counter_Max = 3;
                Death_Offset = 70;
                Vector2 Blood_Point = Position + new Vector2(-11, -39);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Knight_B)
            {
                Damage = 0.04f;
                Life = 1;
                Speed = 5;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 29, Position.Y - 39, 0);
                // As with Knight_A, the hit box (y -39 to 20) lies wholly inside the miss box (y
                // -68 to 90) at the same x range.
                Hit_Box.Max = new Vector3(Position.X + 17, Position.Y + 20, 0);
                Miss_Box.Min = new Vector3(Position.X - 29, Position.Y - 68, 0);
                Miss_Box.Max = new Vector3(Position.X + 17, Position.Y + 90, 0);
                Counter_Max = 3;
                Death_Offset = 80;
                Vector2 Blood_Point = Position + new Vector2(-12, -21);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);                
            }
            else if (type == enemy_type.Knight_C)
            {
                Damage = 0.04f;
                Life = 1;
                Speed = 1.3f;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 8, Position.Y - 81, 0);
                // Knight_C stacks its boxes instead. The hit box ends at y -56, where the miss box
                // begins, and the miss box runs on to 73.
                Hit_Box.Max = new Vector3(Position.X + 38, Position.Y - 56, 0);
                Miss_Box.Min = new Vector3(Position.X - 8, Position.Y - 56, 0);
                Miss_Box.Max = new Vector3(Position.X + 38, Position.Y + 73, 0);
                Counter_Max = 5;
                Death_Offset = 70;
                Vector2 Blood_Point = Position + new Vector2(3, -76);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Hit_Ground = 3;
                Blood_Colour = new Color(128, 0, 0);
            }
            else if (type == enemy_type.Troll)
            {
                Damage = 0.5f;
                // Troll has the most Life, 14, and the largest Damage, 0.5, of any type here.
                Life = 14;
                Speed = 0.75f;
                Frame_Max = 14;
                Hit_Box.Min = new Vector3(Position.X - 61, Position.Y - 110, 0);
                Hit_Box.Max = new Vector3(Position.X + 64, Position.Y + 139, 0);
                // Troll's miss box sits above its hit box, from y -182 to -110. The hit box then
                // runs from -110 down to 139.
                Miss_Box.Min = new Vector3(Position.X - 61, Position.Y - 182, 0);
                Miss_Box.Max = new Vector3(Position.X + 64, Position.Y - 110, 0);
                Counter_Max = 16;
                Death_Offset = 125;
                Vector2 Blood_Point = Position + new Vector2(-61, -92);
                Blood_Angle = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Position, Blood_Point)));
                Blood_Distance = Vector2.Distance(Position, Blood_Point);
                Fall_Speed = 0;
                Hit_Ground = 50;
                Nudge_Distance = 5;
                Blood_Colour = new Color(128, 0, 0);
            }

            // This runs after every branch, so Frame starts at the Frame_Max the type chose.
            // Unmatched types get 0.
            Frame = Frame_Max;
        }
    }
}
