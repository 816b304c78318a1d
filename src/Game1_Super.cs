/*
 * Draws the full-screen effects of the four dragon specials, chosen by Super.Type and sequenced by
 * Super.Stage, Super.Counter and Super.Counter_Max. Most animations come from Lerp with the ratio
 * Counter / Counter_Max, so an effect reaches its first Lerp value when the ratio is 0 and its
 * second when the ratio is 1. Positions assume a 1280 by 720 screen with its centre column at x
 * 640. The caller must have begun the sprite batch, and the fire effect leaves it begun in alpha
 * blend mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace Ranger
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private void Super_Draw()
        {
            if (Super.Type != super_type.None)
            {
                if (Super.Type == super_type.Dragon_Fire)
                {
                    // The batch is restarted in additive mode only for the fire, then returned to
                    // alpha blend for the dragon and everything drawn after it.
                    spriteBatch.End();
                    spriteBatch.Begin(SpriteBlendMode.Additive);

                    Fire2_Draw();

                    spriteBatch.End();
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend);

                    // From stage 1 on, the dragon shakes by up to two pixels each way per frame
                    // unless the game is paused.
                    if (Super.Stage == 0 || Pause)
                        spriteBatch.Draw(image_dragon, Super.Position, null, Color.White, 0.0f, new Vector2(image_dragon.Width / 2, image_dragon.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    else
                        spriteBatch.Draw(image_dragon, Super.Position + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), null, Color.White, 0.0f, new Vector2(image_dragon.Width / 2, image_dragon.Height / 2), 1.0f, SpriteEffects.None, 0.0f);

                    // The glow sits at a fixed offset from the dragon's centre and turns with
                    // Elf.Quiver_Rot, in degrees.
                    spriteBatch.Draw(image_glow, Super.Position + new Vector2(131, -14), null, Color.White, MathHelper.ToRadians(Elf.Quiver_Rot), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                }
                else if (Super.Type == super_type.Dragon_Crush)
                {
                    // In these stages the upper and lower teeth rest at y 20 and y 700 at ratio 0,
                    // and sit half their height beyond the screen edges at ratio 1.
                    if (Super.Stage == 0 || Super.Stage == 1 || Super.Stage == 5)
                    {
                        spriteBatch.Draw(image_teeth, new Vector2(640, MathHelper.Lerp(20, 0 - image_teeth.Height / 2, Super.Counter / Super.Counter_Max)), null, Color.White, 0.0f, new Vector2(image_teeth.Width / 2, image_teeth.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                        spriteBatch.Draw(image_teeth, new Vector2(640, MathHelper.Lerp(700, 720 + 0 + image_teeth.Height / 2, Super.Counter / Super.Counter_Max)), null, Color.White, 0.0f, new Vector2(image_teeth.Width / 2, image_teeth.Height / 2), 1.0f, SpriteEffects.FlipVertically, 0.0f);
                    }
                    else if (Super.Stage == 2 || Super.Stage == 3 || Super.Stage == 4)
                    {
                        // Brown bands fill in from the top and bottom. They are 20 pixels high at
                        // ratio 1 and half the teeth height plus 185 at ratio 0, with the teeth
                        // riding on their inner edges; only stage 2 shakes the teeth.
                        spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, (int)MathHelper.Lerp(image_teeth.Height / 2 + 185, 20, Super.Counter / Super.Counter_Max)), new Color(59, 44, 39));
                        if (Super.Stage == 2 && !Pause)
                            spriteBatch.Draw(image_teeth, new Vector2(640, MathHelper.Lerp(image_teeth.Height / 2 + 185, 20, Super.Counter / Super.Counter_Max)) + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), null, Color.White, 0.0f, new Vector2(image_teeth.Width / 2, image_teeth.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                        else
                            spriteBatch.Draw(image_teeth, new Vector2(640, MathHelper.Lerp(image_teeth.Height / 2 + 185, 20, Super.Counter / Super.Counter_Max)), null, Color.White, 0.0f, new Vector2(image_teeth.Width / 2, image_teeth.Height / 2), 1.0f, SpriteEffects.None, 0.0f);

                        // The lower band's top is placed so that its bottom stays at y 720; at
                        // ratio 1 it starts at y 700 with a height of 20.
                        spriteBatch.Draw(image_box, new Rectangle(0, (int)MathHelper.Lerp(720 - image_teeth.Height / 2 - 185, 700, Super.Counter / Super.Counter_Max), 1280, (int)MathHelper.Lerp(image_teeth.Height / 2 + 185, 20, Super.Counter / Super.Counter_Max)), new Color(59, 44, 39));
                        if (Super.Stage == 2 && !Pause)
                            spriteBatch.Draw(image_teeth, new Vector2(640, MathHelper.Lerp(720 - image_teeth.Height / 2 - 185, 700, Super.Counter / Super.Counter_Max)) + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), null, Color.White, 0.0f, new Vector2(image_teeth.Width / 2, image_teeth.Height / 2), 1.0f, SpriteEffects.FlipVertically, 0.0f);
                        else
                            spriteBatch.Draw(image_teeth, new Vector2(640, MathHelper.Lerp(720 - image_teeth.Height / 2 - 185, 700, Super.Counter / Super.Counter_Max)), null, Color.White, 0.0f, new Vector2(image_teeth.Width / 2, image_teeth.Height / 2), 1.0f, SpriteEffects.FlipVertically, 0.0f);
                    }
                }
                else if (Super.Type == super_type.Dragon_Shock)
                {
                    // Stage 0 flickers, filling the screen black only on frames where the random
                    // draw returns 0. Stage 3, further down, fades the screen to black, with alpha
                    // rising from 0 to 255 as the ratio reaches 1.
                    if (Super.Stage == 0)
                    {
                        if (MyMath.GetRandomInteger(0, 1) == 0)
                            spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black);
                    }
                    else if (Super.Stage == 1 || Super.Stage == 2)
                    {
                        spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black);
                        // In stage 2 the image brightens from black as Super.Wait grows; a Wait of
                        // 15 gives a colour halfway to white, and 30 gives full white.
                        if(Super.Stage>1)
                            spriteBatch.Draw(image_dragon_shock, new Vector2(640, 0), null, Color.Lerp(Color.Black, Color.White, Super.Wait / 30f), 0.0f, new Vector2(image_dragon_shock.Width / 2, 0), 1.0f, SpriteEffects.None, 0.0f);

                        Lightning_Draw();

                        // All_Color is set to black before the stars and enemies are drawn over
                        // the black screen, and it is not restored here.
                        All_Color = Color.Black;
                        Star_Draw();
                        Enemy_Draw();
                    }
                    else if (Super.Stage == 3)
                        spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(0, 255, Super.Counter / Super.Counter_Max)));
                }
                else if (Super.Type == super_type.Dragon_Rapid)
                {
                    if (Super.Stage > 0)
                    {
                        // From stage 2 on, the serpent is drawn at Super.Start, turned by
                        // Elf.Angle in degrees.
                        if(Super.Stage>1)
                            spriteBatch.Draw(image_serpent, Super.Start, null, Color.White, MathHelper.ToRadians(Elf.Angle), new Vector2(image_serpent.Width / 2, image_serpent.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                        // Each of the six scales is drawn in white, then overlaid in black with
                        // alpha Lerp(255, 0, i/5). Scale 0 is fully black, scale 2 gets alpha 153,
                        // and scale 5 gets none.
                        for (int i = 0; i < 6; i++)
                        {
                            spriteBatch.Draw(image_scale, Super.Scale[i].Start, null, Color.White, MathHelper.ToRadians(Super.Scale[i].Rotation), new Vector2(image_scale.Width / 2, image_scale.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                            spriteBatch.Draw(image_scale, Super.Scale[i].Start, null, new Color((byte)0,(byte)0,(byte)0,(byte)MathHelper.Lerp(255,0,(float)i/5)), MathHelper.ToRadians(Super.Scale[i].Rotation), new Vector2(image_scale.Width / 2, image_scale.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                        }

                        // The aim hint is drawn at three-quarter scale, offset from Super.Start by
                        // 20 to the right and 215 down.
                        if (Super.Stage > 1)
                            spriteBatch.Draw(image_help_aim, Super.Start + new Vector2(20, 215), null, Color.White, 0.0f, new Vector2(image_help_aim.Width / 2, image_help_aim.Height / 2), 0.75f, SpriteEffects.None, 0.0f);
                    }
                }
            }
        }
    }
}
