/*
 * Draws the elf once its intro counter is zero: the guide, the elf's base and body, the vortex,
 * and then the lights and volley arrows that show a shot charging, only while the body shows frame
 * 15 or 16. It writes nothing back and only reads shared Game1 state (Elf, All_Color, Spread,
 * Spread_Timer, Spread_Timer_Max and the loaded textures) before issuing spriteBatch draw calls,
 * so it must run while that batch is between Begin and End. Frame 15 puts the lights 60 units out
 * along the elf's Angle and, for Volley, narrows the arrow fan as Spread_Timer approaches
 * Spread_Timer_Max. Frame 16 draws the same set 27 units further out with the fan fully open.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Ranger
{
    //I generally elaborate on my comments in the game class, wherein you'll find me most thorough.
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Layering follows call order: guide, base, body, whatever Vortex_Draw adds, then the
        /// charge lights, each white core drawn right after the coloured glow it sits on. Every
        /// light and arrow position is a copied expression, so a change to the anchor or spacing
        /// has to be made in every copy of both frames.
        /// </summary>
        private void Elf_Draw()
        {
            // Any nonzero Intro_Time, negative included, skips the whole method, so the guide, the
            // elf and its lights all stay hidden until the counter is exactly zero.
            if (Elf.Intro_Time == 0)
            {
                // The guide sits at the fixed point (465, 360) with a centred origin. It takes its
                // RGB from All_Color, so it shares the elf's global tint, and its alpha from
                // Guide_Fade after a byte cast, so only values from 0 to 255 map directly onto
                // opacity.
                spriteBatch.Draw(image_elf_guide,
                    new Vector2(465, 360),
                    null,
                    new Color(All_Color.R, All_Color.G, All_Color.B, (byte)Elf.Guide_Fade),
                    0,
                    new Vector2(image_elf_guide.Width / 2, image_elf_guide.Height / 2),
                    1,
                    SpriteEffects.None,
                    0);

                // The base is drawn before the body so the body covers it, and it has no rotation,
                // so it stays put while the body turns. Its origin (Width/2 - 3, 5) is the texture
                // point placed at Position + (-1, 1).
                spriteBatch.Draw(image_elf_bottom,
                    Elf.Position + new Vector2(-1, 1),
                    null,
                    All_Color,
                    0,
                    new Vector2(image_elf_bottom.Width / 2 - 3, 5),
                    1,
                    SpriteEffects.None,
                    0);

                // Elf.Frame picks the body texture, so it must be a valid index into image_elf.
                // The rotation is Angle - 90 degrees, so Angle 90 draws the texture as authored.
                // The centred origin makes the body spin about Position.
                spriteBatch.Draw(image_elf[Elf.Frame],
                    Elf.Position,
                    null,
                    All_Color,
                    MathHelper.ToRadians(Elf.Angle - 90),
                    new Vector2(image_elf[Elf.Frame].Width / 2, image_elf[Elf.Frame].Height / 2),
                    1,
                    SpriteEffects.None,
                    0);
                // Vortex_Draw is called between the body and the charge lights. The light branches
                // below anchor every glow at Position plus GetVector(Angle - 90) * 13 plus
                // GetVector(Angle) times a distance: 60 on frame 15 and 87 on frame 16. For frame
                // 15, Lightning gets a SkyBlue glow and Chaos a LightGreen one, both at scale 2.
                // An active special that is none of the three listed gets Red at scale 2. With no
                // special active, only a white glow at scale 1 is drawn.
                Vortex_Draw();

                //This is ugly. The worst part of my entire code would be the drawing of lights, OTL

                //If the elf is drawing its frame of charging up.
                if (Elf.Frame == 15)
                {
                    //if there is a special active.
                    if (Elf.Special_Active)
                    {
                        //and if it's lightning
                        if (Elf.Special == special.Lightning)
                            //then draw LIGHTNING.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60,
                                null,
                                Color.SkyBlue,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                2,
                                SpriteEffects.None,
                                0);
                        else if (Elf.Special == special.Chaos)
                            //if its chaos, then draw CHAOS
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60,
                                null,
                                Color.LightGreen,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                2,
                                SpriteEffects.None,
                                0);
                        else if (Elf.Special == special.Volley) //and if its VOLEY.....
                        {
                            //do the series of lights being placed in a shotgun motion in front of the elf.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle - MathHelper.Lerp(Spread * 2, 0, Spread_Timer / Spread_Timer_Max)),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height),
                                1,
                                SpriteEffects.None,
                                0);
                            // The arrow above turns by Angle - Lerp(Spread * 2, 0, ratio) and this
                            // one by Angle - Lerp(Spread, 0, ratio), where ratio is Spread_Timer /
                            // Spread_Timer_Max. Lerp(a, 0, r) is a * (1 - r). With Spread 10 and
                            // ratio 0.5, the four arrows sit at Angle -10, -5, +5 and +10 degrees.
                            // At ratio 0 they open to ±20 and ±10, and at ratio 1 all four fold
                            // onto Angle.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle - MathHelper.Lerp(Spread, 0, Spread_Timer / Spread_Timer_Max)),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height),
                                1,
                                SpriteEffects.None,
                                0);
                            // The mirror of the inner left arrow. Each arrow's origin is (Width/2,
                            // Height), so it pivots on its bottom centre at the shared anchor: 13
                            // along the Angle - 90 term and -9 along the Angle term, behind the
                            // 60-unit glow anchor.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle + MathHelper.Lerp(Spread, 0, Spread_Timer / Spread_Timer_Max)),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height),
                                1,
                                SpriteEffects.None,
                                0);
                            // This is the outermost right arrow. All four arrows share one
                            // position and differ only in rotation, so they fan out from one
                            // point. The arrows turn by plain Angle, while the body uses Angle -
                            // 90, so that quarter-turn difference must stay if either texture
                            // changes.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle + MathHelper.Lerp(Spread * 2, 0, Spread_Timer / Spread_Timer_Max)),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height),
                                1,
                                SpriteEffects.None,
                                0);
                            // This yellow scale-1 glow sits 69 units from the arrow anchor, along
                            // the same angle as the outermost left arrow. Because it uses the same
                            // Lerp term, it follows that arrow inward as the ratio grows. Like
                            // every glow here, it spins by Glow_Rotation, converted from degrees.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - MathHelper.Lerp(Spread * 2, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // The mirror of the outer left yellow glow, using the + Lerp(Spread *
                            // 2, 0, ratio) angle of the outermost right arrow at the same 69-unit
                            // reach.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + MathHelper.Lerp(Spread * 2, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // A white glow at 0.75 scale on the same point as the outer left
                            // yellow glow. Drawn after it, it forms a small bright core inside a
                            // yellow halo; each tip light is built from this yellow-then-white
                            // pair.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - MathHelper.Lerp(Spread * 2, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                            // This is the white core of the outer right light. The four calls
                            // above build the two outer tip lights. Their angle terms must match
                            // the outer arrows' exactly, or the lights drift off the arrow tips
                            // while the fan closes.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + MathHelper.Lerp(Spread * 2, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                       
                            // The inner left yellow glow uses Lerp(Spread, 0, ratio), the inner
                            // left arrow's offset, again 69 units from the arrow anchor.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - MathHelper.Lerp(Spread, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // The inner right yellow glow mirrors the inner left one with +
                            // Lerp(Spread, 0, ratio).
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + MathHelper.Lerp(Spread, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // This white core sits at 0.75 scale over the inner left yellow glow.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - MathHelper.Lerp(Spread, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                            // The white core of the inner right light; the volley now has four tip
                            // lights, matching its four arrows.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + MathHelper.Lerp(Spread, 0, Spread_Timer / Spread_Timer_Max))) * 69,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                            
                            // Volley's centre light is yellow at scale 1 and 60 units out, half
                            // the scale-2 size of the coloured glows other specials use at frame
                            // 15. Its white core comes from the check that follows.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1f,
                                SpriteEffects.None,
                                0);
                        }
                        else //This is if the elf has no projectile selected and wants to shoot regular.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60,
                                null,
                                Color.Red,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                2,
                                SpriteEffects.None,
                                0);
                        // This runs for every active special at frame 15 and draws a white core at
                        // the 60-unit centre. Volley's core is 0.75 over a scale-1 yellow glow,
                        // and the others get 1.5 over a scale-2 coloured glow. Both keep the core
                        // at 0.75 of its halo.
                        if (Elf.Special == special.Volley)
                            //since the volley spreads out its lights, keep the center one small.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                        else
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1.5f,
                                SpriteEffects.None,
                                0);
                    }
                    else //No special, light up like you're supposed to.
                        spriteBatch.Draw(image_glow,
                            Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60,
                            null,
                            Color.White,
                            MathHelper.ToRadians(Elf.Glow_Rotation),
                            new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                            1f,
                            SpriteEffects.None,
                            0);
                }
                else if (Elf.Frame == 16)
                {
                    //Lights at maximum draw. Literally the same as above only further out.
                    if (Elf.Special_Active)
                    {
                        // Frame 16 repeats frame 15's choices, but the centre reach is 87 instead
                        // of 60, 27 units further along Angle. The Lightning, Chaos and fallback
                        // Red glows shrink from scale 2 to 1.
                        if (Elf.Special == special.Lightning)
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 87,
                                null,
                                Color.SkyBlue,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                        else if (Elf.Special == special.Chaos)
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 87,
                                null,
                                Color.LightGreen,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                        else if (Elf.Special == special.Volley)//FIRE A SHOTGUN!!!!!!
                        {
                            // At frame 16 the fan uses fixed offsets of Spread and Spread * 2 with
                            // no Spread_Timer term, the same spread frame 15 shows at ratio 0. The
                            // origin (Width/2, Height + 27) sets each arrow's base 27 pixels out
                            // from the pivot along its own rotated axis. The position is the same
                            // -9 anchor as before.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle - Spread * 2),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height + 27),
                                1,
                                SpriteEffects.None,
                                0);
                            // The inner left arrow sits at Angle - Spread, with the same 27-pixel
                            // origin push as the others.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle - Spread),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height + 27),
                                1,
                                SpriteEffects.None,
                                0);
                            // The inner right arrow sits at Angle + Spread.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle + Spread),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height + 27),
                                1,
                                SpriteEffects.None,
                                0);
                            // The outermost right arrow sits at Angle + Spread * 2. Only the
                            // origin moves all four arrows outward, because their position
                            // expression is unchanged from frame 15.
                            spriteBatch.Draw(image_arrow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Angle + Spread * 2),
                                new Vector2(image_arrow.Width / 2, image_arrow.Height + 27),
                                1,
                                SpriteEffects.None,
                                0);
                            // The tip glows sit 96 units out instead of 69, which is 69 + 27, the
                            // same 27-pixel outward push the arrows get from their origin. This
                            // keeps the lights where they sat on the arrows at frame 15.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread * 2)) * 96,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // The outer right yellow glow sits at Angle + Spread * 2, 96 units
                            // from the arrow anchor.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread * 2)) * 96,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // The white 0.75 core of the outer left light is drawn over the yellow
                            // glow at the same point.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread * 2)) * 96,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                            // This is the white core of the outer right light.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread * 2)) * 96,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                       
                            // The inner left yellow glow sits at Angle - Spread, 96 units out,
                            // matching the inner left arrow.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread)) * 96,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // The inner right yellow glow sits at Angle + Spread, 96 units out.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread)) * 96,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                            // This is the white core of the inner left light.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread)) * 96,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);
                            // This is the white core of the inner right light.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * -9 +
                                    MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread)) * 96,
                                null,
                                Color.White,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                0.75f,
                                SpriteEffects.None,
                                0);

                            // The volley's centre yellow glow sits at 87 units, the same scale 1
                            // as at frame 15 but 27 units further out.
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 87,
                                null,
                                Color.Yellow,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                        }
                        else
                            spriteBatch.Draw(image_glow,
                                Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 87,
                                null,
                                Color.Red,
                                MathHelper.ToRadians(Elf.Glow_Rotation),
                                new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                                1,
                                SpriteEffects.None,
                                0);
                        // Every active special gets this white 0.75 core at the 87-unit centre,
                        // with no Volley exception. Every coloured glow beneath it at frame 16 is
                        // scale 1, so one size keeps the 0.75 ratio frame 15 uses. With no special
                        // active, only a plain white glow at scale 1 is drawn.
                        spriteBatch.Draw(image_glow,
                            Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 87,
                            null,
                            Color.White,
                            MathHelper.ToRadians(Elf.Glow_Rotation),
                            new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                            0.75f,
                            SpriteEffects.None,
                            0);
                    }
                    else
                        spriteBatch.Draw(image_glow,
                            Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 87,
                            null,
                            Color.White,
                            MathHelper.ToRadians(Elf.Glow_Rotation),
                            new Vector2(image_glow.Width / 2, image_glow.Height / 2),
                            1,
                            SpriteEffects.None,
                            0);
                }
            }
        }
    }
}
