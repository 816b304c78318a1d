/*
 * Sets up one light with a random current state and random targets. Fade aims at 0 to 255,
 * rotation at 135 to 225 and x at 0 to 1280. It also picks two random pastel colours.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    class light
    {
        public float Fade, Fade_Target, Rotation, Rotation_Target, Rotation_Speed, X_Target, X_Speed, Colour_Counter;
        public Vector2 Position;
        public Color Colour_A, Colour_B;

        public light()
        {
            Fade = 0;
            Fade_Target = MyMath.GetRandomInteger(0, 255);
            Rotation = MyMath.GetRandomInteger(145, 215);
            Rotation_Target = MyMath.GetRandomInteger(135, 225);
            // Lerp(0, 1) returns a random value in [0, 1), so Rotation_Speed lies in [0, 0.1).
            Rotation_Speed = MyMath.Lerp(0, 1) / 10;
            X_Target = MyMath.GetRandomInteger(0, 1280);
            X_Speed = MyMath.Lerp(0, 1);
            Colour_Counter = 600;
            // The starting x is drawn separately from X_Target, so the two usually differ.
            Position = new Vector2(MyMath.GetRandomInteger(0, 1280), -100);
            Colour_A = MyMath.Color_Pastel();
            Colour_B = MyMath.Color_Pastel();
        }
    }
}
