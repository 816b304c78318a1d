/*
 * Shared helpers for angles, directions and random values, all drawing on one Random instance.
 * Angles are in radians, with 0 pointing up (negative y) and growing clockwise in y-down
 * coordinates. GetAngle and GetVector convert between an angle and a direction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    static class MyMath
    {
        static Random randomize = new Random();

        public static float GetAngle(Vector2 Vector)
        {
            // For example, (1, 0) gives π/2 and (0, 1) gives π. The vector need not be unit
            // length.
            return (float)Math.Atan2(Vector.X, -Vector.Y);
        }
        public static Vector2 GetVector(float Angle)
        {
            return new Vector2((float)Math.Sin(Angle), -(float)Math.Cos(Angle));
        }
        public static Vector2 PointTo(Vector2 Source, Vector2 Target)
        {
            Target = Target - Source;
            // When source equals target, the zero difference normalizes to NaN components.
            Target.Normalize();
            return Target;
        }
        public static int GetRandomInteger(int Min, int Max)
        {
            // Max + 1 makes the upper bound inclusive, so (0, 359) can return 359.
            return randomize.Next(Min, Max + 1);
        }
        public static double GetRandomDouble()
        {
            return randomize.NextDouble();
        }
        public static float Lerp(float a, float b)
        {
            return MathHelper.Lerp(a, b, (float)randomize.NextDouble());
        }
        public static float WrapAngle360(float angle)
        {
            // Adds or removes 360 only once, so only inputs in [-360, 720) end up in [0, 360).
            if (angle < 0)
                angle += 360;
            if (angle >= 360)
                angle -= 360;
            return angle;
        }
        public static float Turn(float currentAngle, float desiredAngle, float turnSpeed)
        {
            // Example: from 3.0 toward -3.0 at speed 0.1, the wrapped difference is about +0.28.
            // It is clamped to 0.1, so the result is 3.1, turning the short way across ±π.
            float angleDifference = MathHelper.WrapAngle(desiredAngle - currentAngle);
            angleDifference = MathHelper.Clamp(angleDifference, -turnSpeed, turnSpeed);
            return MathHelper.WrapAngle(currentAngle + angleDifference);
        }
        public static Color Color_Pastel()
        {
            // Next excludes its upper bound, so each channel is from 128 to 255.
            return new Color(randomize.Next(128, 256), randomize.Next(128, 256), randomize.Next(128, 256));
        }

        public static Color Color_All()
        {
            return new Color(randomize.Next(0, 256), randomize.Next(0, 256), randomize.Next(0, 256));
        }
    }
}
