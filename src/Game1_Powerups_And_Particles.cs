/*
 * Runs the per-frame update and draw steps for falling power-ups, roaming background light beams,
 * the chain counter, the rank ticker and the Star, Blood and per-enemy Spit particle lists. The
 * *_Move methods and Powerup_Stream change Game1 state in place. The *_Draw methods take their
 * positions, timers and fades from that state through spriteBatch, so Chain_X and Rank_Y, for
 * instance, are eased only in Chain_Move and Rank_Move. Lists shrink inside their own loops
 * through RemoveAt followed by an index decrement. Particles appended mid-loop are stepped in the
 * same pass because Count is reread on each iteration. Direction and RND are shared scratch fields
 * that are overwritten before each use here.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace Ranger
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Advances every power-up by one frame in one of three modes: a collected instant one
        /// keeps flying and slows down, a collected special one counts its Life down, and an
        /// uncollected one drifts down the screen.
        /// </summary>
        void Powerup_Move()
        {
            // Each removal inside the loop is followed by p-- so the item that slides into slot p
            // is not skipped on the next iteration.
            for (int p = 0; p < Powerup.Count; p++)
            {
                if (Powerup[p].Is_Hit)
                {
                    if (Powerup[p].Instant != instant.None)
                    {
                        // Each frame a collected instant power-up throws a sparkle along its own
                        // direction of flight, plus or minus 20 degrees, at a speed of 1 to 3.
                        Direction = MyMath.GetVector(MathHelper.ToRadians(MathHelper.ToDegrees(MyMath.GetAngle(Powerup[p].Direction)) + MyMath.GetRandomInteger(-20, 20))) * MyMath.Lerp(1F, 3F);
                        Star.Add(new star(image_glow, particle.Sparkle, Powerup[p].Position, Direction, Color.White, 0.5F));

                        // Speed decays by 0.9 per frame and the power-up is dropped once it is
                        // under 1; a speed of 27, for example, lasts 32 frames, since 27 × 0.9^31
                        // ≈ 1.03 but 27 × 0.9^32 ≈ 0.93. Powerup_Draw fades the sprite by the same
                        // Speed.
                        Powerup[p].Position += Powerup[p].Direction * Powerup[p].Speed;
                        Powerup[p].Speed *= 0.9F;

                        if (Powerup[p].Speed < 1F)
                        {
                            Powerup.RemoveAt(p);
                            p--;
                        }
                    }
                    else
                    {
                        // Powerup_Draw never draws a collected special, so it only lingers in the
                        // list; Rotation grows by 20 each frame while Life counts down.
                        Powerup[p].Rotation += 20;

                        // Removal happens on the frame after Life reaches 0, so a Life of 5 keeps
                        // the entry for 6 frames.
                        if (Powerup[p].Life > 0) Powerup[p].Life--;
                        else
                        {
                            Powerup.RemoveAt(p);
                            p--;
                        }
                    }
                }
                else
                {
                    // Uncollected power-ups fall 1 pixel per frame and are dropped at Y above 744,
                    // which is 24 pixels beyond the 720 bottom bound the particle code uses.
                    Powerup[p].Position.Y++;

                    //Fell off the screen...
                    if (Powerup[p].Position.Y > 744)
                    {
                        Powerup.RemoveAt(p);
                        p--;
                    }
                }
            }
        }
        void Powerup_Draw()
        {
            // While Super.Type is Dragon_Rapid no power-up is drawn, though Powerup_Move keeps
            // moving them.
            if (Super.Type != super_type.Dragon_Rapid)
            {
                for (int p = 0; p < Powerup.Count; p++)
                {
                    if (Powerup[p].Instant != instant.None)
                    {
                        // A collected instant one faces its flight direction and gets alpha
                        // Speed/27 of full, so a speed of 13.5 draws at about 127. An uncollected
                        // one turns with Elf.Angle, which is taken as degrees.
                        if (Powerup[p].Is_Hit) spriteBatch.Draw(image_power_instant[(int)Powerup[p].Instant], Powerup[p].Position, null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0F, 255F, Powerup[p].Speed / 27F)), MyMath.GetAngle(Powerup[p].Direction), new Vector2(image_power_instant[(int)Powerup[p].Instant].Width / 2, image_power_instant[(int)Powerup[p].Instant].Height / 2), 1F, 0, 0);
                        else spriteBatch.Draw(image_power_instant[(int)Powerup[p].Instant], Powerup[p].Position, null, Color.White, MathHelper.ToRadians(Elf.Angle), new Vector2(image_power_instant[(int)Powerup[p].Instant].Width / 2, image_power_instant[(int)Powerup[p].Instant].Height / 2), 1F, 0, 0);

                        // Tutorial stage 3 puts the help graphic 82 pixels to the right of each
                        // instant power-up; stage 1 does the same for specials below.
                        if (Tutorial.Active && Tutorial.Stage == 3)
                            spriteBatch.Draw(image_help_powerup, Powerup[p].Position + new Vector2(82F, 0F), null, Color.White, 0F, new Vector2(image_help_powerup.Width / 2, image_help_powerup.Height / 2), 1F, 0, 0);
                    }
                    else
                    {
                        // Collected specials are skipped, so they stop showing as soon as Is_Hit
                        // is set.
                        if (!Powerup[p].Is_Hit)
                        {
                            spriteBatch.Draw(image_power[(int)Powerup[p].Special], Powerup[p].Position, null, Color.White, 0F, new Vector2(image_power[(int)Powerup[p].Special].Width / 2, image_power[(int)Powerup[p].Special].Height / 2), 1F, 0, 0);
                            if (Tutorial.Active && Tutorial.Stage == 1)
                                spriteBatch.Draw(image_help_powerup, Powerup[p].Position + new Vector2(82F, 0F), null, Color.White, 0F, new Vector2(image_help_powerup.Width / 2, image_help_powerup.Height / 2), 1F, 0, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spawns a power-up each time its frame counter runs out, and only while play is live: no
        /// loss, no win, no elf intro, and the tutorial either off or past stage 0.
        /// </summary>
        void Powerup_Stream()
        {
            if (!Lose && !Win && !Elf.Intro && (!Tutorial.Active || Tutorial.Stage > 0))
            {
                // Powerup_Cue counts the drops still owed; tutorial stages below 4 keep dropping
                // even when it is zero.
                if (Powerup_Cue > 0 || (Tutorial.Active && Tutorial.Stage < 4))
                {
                    Powerup_Stream_Counter--;

                    if (Powerup_Stream_Counter <= 0)
                    {
                        // Tutorial stages below 4 wait 300 frames between drops, all other play
                        // 90.
                        if (Powerup_Cue > 0) Powerup_Cue--;
                        if (Tutorial.Active && Tutorial.Stage < 4) Powerup_Stream_Counter = 300;
                        else Powerup_Stream_Counter = 90;

                        // RND picks the kind: 0 spawns an instant power-up, 1 a special one, and
                        // any other value spawns nothing.
                        RND = MyMath.GetRandomInteger(0, 1);

                        if (Tutorial.Active)
                        {
                            if (Tutorial.Stage < 3)
                            {
                                // Before stage 3 the tutorial gives a special until one has been
                                // collected, then sets 2 so nothing more drops. Stage 3 forces an
                                // instant one, stage 5 flips Drop_Power on each drop to alternate
                                // the two, and other stages keep the random pick.
                                if (!Tutorial.Powerup_Collected) RND = 1;
                                else RND = 2;
                            }
                            else if (Tutorial.Stage == 3) RND = 0;
                            else if (Tutorial.Stage == 5)
                            {
                                Tutorial.Drop_Power = !Tutorial.Drop_Power;
                                if (Tutorial.Drop_Power) RND = 1;
                                else RND = 0;
                            }
                        }

                        if (RND == 0)
                        {
                            RND = MyMath.GetRandomInteger(0, 3);
                            // Adding 1 to the random index before the cast means the enum value 0
                            // is never spawned here; the special branch does the same.
                            Powerup.Add(new powerup(special.None, (instant)RND + 1));
                        }
                        else if (RND == 1)
                        {
                            RND = MyMath.GetRandomInteger(0, 3);
                            // In tutorial stages before 3 the special's index comes from
                            // Tutorial.Powerup instead, still shifted by 1.
                            if (Tutorial.Active && Tutorial.Stage < 3) RND = Tutorial.Powerup;
                            Powerup.Add(new powerup((special)RND + 1, instant.None));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each light wanders toward three random targets at once (fade, angle and X), snapping
        /// onto a target when it reaches or passes it and then drawing a new one; its colour is
        /// swapped every 600 frames.
        /// </summary>
        void Light_Move()
        {
            for (int l = 0; l < Light.Count; l++)
            {
                //Fade...
                if (Light[l].Fade < Light[l].Fade_Target)
                {
                    // Fade steps by 1 per frame; a Fade already equal to its target takes the else
                    // branch, snaps straight back and gets a new random target.
                    Light[l].Fade++;
                    if (Light[l].Fade >= Light[l].Fade_Target)
                    {
                        Light[l].Fade = Light[l].Fade_Target;
                        Light[l].Fade_Target = MyMath.GetRandomInteger(0, 255);
                    }
                }
                else
                {
                    Light[l].Fade--;
                    if (Light[l].Fade <= Light[l].Fade_Target)
                    {
                        Light[l].Fade = Light[l].Fade_Target;
                        Light[l].Fade_Target = MyMath.GetRandomInteger(0, 255);
                    }
                }

                //Rotation...
                if (Light[l].Rotation < Light[l].Rotation_Target)
                {
                    // Rotation, in degrees, moves by Rotation_Speed toward a target drawn between
                    // 135 and 225; the snap stops a large step from overshooting.
                    Light[l].Rotation += Light[l].Rotation_Speed;
                    if (Light[l].Rotation >= Light[l].Rotation_Target)
                    {
                        Light[l].Rotation = Light[l].Rotation_Target;
                        Light[l].Rotation_Target = MyMath.GetRandomInteger(135, 225);
                    }
                }
                else
                {
                    Light[l].Rotation -= Light[l].Rotation_Speed;
                    if (Light[l].Rotation <= Light[l].Rotation_Target)
                    {
                        Light[l].Rotation = Light[l].Rotation_Target;
                        Light[l].Rotation_Target = MyMath.GetRandomInteger(135, 225);
                    }
                }

                //X Position...
                if (Light[l].Position.X < Light[l].X_Target)
                {
                    // X moves by X_Speed toward a target drawn between 0 and 1280, the width the
                    // particle code treats as the screen.
                    Light[l].Position.X += Light[l].X_Speed;
                    if (Light[l].Position.X >= Light[l].X_Target)
                    {
                        Light[l].Position.X = Light[l].X_Target;
                        Light[l].X_Target = MyMath.GetRandomInteger(0, 1280);
                    }
                }
                else
                {
                    Light[l].Position.X -= Light[l].X_Speed;
                    if (Light[l].Position.X <= Light[l].X_Target)
                    {
                        Light[l].Position.X = Light[l].X_Target;
                        Light[l].X_Target = MyMath.GetRandomInteger(0, 1280);
                    }
                }

                //Colour...
                Light[l].Colour_Counter--;

                if (Light[l].Colour_Counter <= 0)
                {
                    // Colour_B takes the outgoing colour and Colour_A a new pastel; with the
                    // counter back at 600, Light_Draw starts on B and blends toward A as the
                    // counter falls, so the tint never jumps.
                    Light[l].Colour_Counter = 600;
                    Light[l].Colour_B = Light[l].Colour_A;
                    Light[l].Colour_A = MyMath.Color_Pastel();
                }
            }
        }
        void Light_Draw()
        {
            // Tint blends from Colour_B at counter 600 to Colour_A at 0, so counter 300 gives the
            // midpoint. Alpha equals Fade. The origin at the image's bottom centre makes each beam
            // pivot around its base at scale 1.5.
            for (int l = 0; l < Light.Count; l++) spriteBatch.Draw(image_light, Light[l].Position, null, new Color((byte)MathHelper.Lerp(Light[l].Colour_A.R, Light[l].Colour_B.R, Light[l].Colour_Counter / 600F), (byte)MathHelper.Lerp(Light[l].Colour_A.G, Light[l].Colour_B.G, Light[l].Colour_Counter / 600F), (byte)MathHelper.Lerp(Light[l].Colour_A.B, Light[l].Colour_B.B, Light[l].Colour_Counter / 600F), (byte)MathHelper.Lerp(0F, 255F, Light[l].Fade / 255F)), MathHelper.ToRadians(Light[l].Rotation), new Vector2(image_light.Width / 2, image_light.Height), 1.5F, 0, 0);
        }
        void Light_Draw_2()
        {
            // Same beam as Light_Draw, but alpha tops out at 64, so a Fade of 255 gives 64 and a
            // Fade of 128 about 32.
            for (int l = 0; l < Light.Count; l++) spriteBatch.Draw(image_light, Light[l].Position, null, new Color((byte)MathHelper.Lerp(Light[l].Colour_A.R, Light[l].Colour_B.R, Light[l].Colour_Counter / 600F), (byte)MathHelper.Lerp(Light[l].Colour_A.G, Light[l].Colour_B.G, Light[l].Colour_Counter / 600F), (byte)MathHelper.Lerp(Light[l].Colour_A.B, Light[l].Colour_B.B, Light[l].Colour_Counter / 600F), (byte)MathHelper.Lerp(0F, 64F, Light[l].Fade / 255F)), MathHelper.ToRadians(Light[l].Rotation), new Vector2(image_light.Width / 2, image_light.Height), 1.5F, 0, 0);
        }

        void Chain_Move()
        {
            // Once Chain_Time is 0 nothing here changes, including the slide of Chain_X.
            if (!Lose && !Win && Elf.Chain_Time > 0)
            {
                if (Elf.Chain > 0)
                {
                    // The timer runs only while a chain exists, and the chain count is cleared on
                    // the frame it reaches 0.
                    Elf.Chain_Time--;
                    if (Elf.Chain_Time == 0) Elf.Chain = 0;
                }

                // Chain_X closes a fifth of its remaining gap to Chain_Left each frame, so a gap
                // of 100 becomes 80, then 64, easing in.
                Elf.Chain_X -= (Elf.Chain_X - Elf.Chain_Left) / 5F;
            }
        }
        void Chain_Draw()
        {
            // The chain display shows only outside the tutorial or at its stage 6, and only for a
            // chain of at least 2.
            if (!Tutorial.Active || Tutorial.Stage == 6)
            {
                if (Elf.Chain > 1)
                {
                    // While the tutorial points at the chain, the display blinks and is hidden
                    // during the second half of each flash cycle.
                    if (!Tutorial.Active || (!Tutorial.Showing_Chain || Tutorial.Flash < Tutorial.Flash_Max / 2))
                    {
                        // Alpha is full when Chain_X sits on Chain_Left and falls to 0 at 100
                        // pixels away, so the label fades in as it slides.
                        spriteBatch.DrawString(Font_Large, "CHAIN X" + Elf.Chain.ToString(), new Vector2(Elf.Chain_X, 475), new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(255, 0, (Elf.Chain_X - Elf.Chain_Left) / 100)), 0, new Vector2(Font_Large.MeasureString("CHAIN X" + Elf.Chain.ToString()).X / 2, Font_Large.MeasureString("0").Y / 2), 1, 0, 0);
                        // A white 144×16 frame, a black 142×14 inset and a goldenrod bar up to 138
                        // wide, scaled by Chain_Time/Chain_Time_Max, are each offset so they
                        // centre on Chain_Left (138/2 = 69).
                        spriteBatch.Draw(image_box, new Rectangle((int)(Elf.Chain_Left - 69 - 3), 487, 144, 16), Color.White);
                        spriteBatch.Draw(image_box, new Rectangle((int)(Elf.Chain_Left - 69 - 2), 488, 142, 14), Color.Black);
                        spriteBatch.Draw(image_box, new Rectangle((int)(Elf.Chain_Left - 69), 490, (int)MathHelper.Lerp(0, 138, Elf.Chain_Time / Elf.Chain_Time_Max), 10), Color.Goldenrod);
                    }
                }
            }
        }

        void Rank_Move()
        {
            // Each rank lifts the ticker 25 pixels. The target uses the Rank left by the last
            // call, since Rank is recomputed only further down.
            Elf.Rank_Target_Y = Elf.Rank_Position.Y - (Elf.Rank * 25);

            // Rank_Y slides 2 pixels per frame and snaps onto the target, playing the rankup cue
            // on arrival in either direction. One rank of 25 pixels takes 13 frames: 12 steps of 2
            // and a final snap.
            if (Elf.Rank_Y < Elf.Rank_Target_Y)
            {
                Elf.Rank_Y += 2F;
                if (Elf.Rank_Y >= Elf.Rank_Target_Y)
                {
                    Elf.Rank_Y = Elf.Rank_Target_Y;
                    MySoundBank.PlayCue("rankup");
                }
            }
            if (Elf.Rank_Y > Elf.Rank_Target_Y)
            {
                Elf.Rank_Y -= 2F;
                if (Elf.Rank_Y <= Elf.Rank_Target_Y)
                {
                    Elf.Rank_Y = Elf.Rank_Target_Y;
                    MySoundBank.PlayCue("rankup");
                }
            }

            // Rank is the Rank_Factor-th root of Hits, truncated; with a factor of 2 and 10 hits,
            // √10 ≈ 3.16 gives rank 3. It is capped at Rank_Max − 1 and held at 0 through tutorial
            // stages before 6.
            Elf.Rank = (int)Math.Pow(Elf.Hits, 1F / Rank_Factor);
            if (Elf.Rank > Rank_Max - 1) Elf.Rank = Rank_Max - 1;

            if (Tutorial.Active && Tutorial.Stage < 6) Elf.Rank = 0;
        }
        void Rank_Draw()
        {
            if (!Tutorial.Active || Tutorial.Stage == 6)
            {
                spriteBatch.Draw(image_rankback, Elf.Rank_Position, null, Color.White, 0, new Vector2(image_rankback.Width / 2, image_rankback.Height / 2), 1, 0, 0);

                // Only the current rank and its two neighbours are drawn, clamped to 0 and
                // Rank_Max. The upper bound is exclusive, so index Rank_Max is never cast to rank.
                for (int r = MathHelper.Clamp(Elf.Rank - 1, 0, Rank_Max); r < MathHelper.Clamp(Elf.Rank + 2, 0, Rank_Max); r++)
                {
                    // Each label sits at Rank_Y + r×25, which lands on Rank_Position.Y for the
                    // current rank once it has settled. Alpha drops by 5 and scale by 0.004 per
                    // pixel of distance, so a neighbour 25 pixels away gets alpha 130 and scale
                    // 0.7.
                    Elf.Rank_Fade = 255 - Math.Abs(Elf.Rank_Position.Y - (Elf.Rank_Y + (r * 25))) * 5;
                    if (Elf.Rank_Fade < 0) Elf.Rank_Fade = 0;

                    Elf.Rank_Scale = 0.8F - (Math.Abs(Elf.Rank_Position.Y - (Elf.Rank_Y + (r * 25))) / 250);
                    if (Elf.Rank_Scale < 0F) Elf.Rank_Scale = 0F;

                    // Once the ticker has settled, the current rank is drawn in plain white, and
                    // the rank enum member's name is the text shown; every other label uses the
                    // fade computed above.
                    if (Elf.Rank_Y == Elf.Rank_Target_Y && r == Elf.Rank) spriteBatch.DrawString(Font_Large, ((rank)r).ToString(), new Vector2(Elf.Rank_Position.X, Elf.Rank_Y + (r * 25)), Color.White, 0, new Vector2(Font_Large.MeasureString(((rank)r).ToString()).X / 2, Font_Large.MeasureString("0").Y / 2), Elf.Rank_Scale, 0, 0);
                    else spriteBatch.DrawString(Font_Large, ((rank)r).ToString(), new Vector2(Elf.Rank_Position.X, Elf.Rank_Y + (r * 25)), new Color((byte)255, (byte)255, (byte)255, (byte)Elf.Rank_Fade), 0, new Vector2(Font_Large.MeasureString(((rank)r).ToString()).X / 2, Font_Large.MeasureString("0").Y / 2), Elf.Rank_Scale, 0, 0);
                }

                // The front frame is drawn last so it overlays the labels.
                spriteBatch.Draw(image_rankfront, Elf.Rank_Position, null, Color.White, 0, new Vector2(image_rankfront.Width / 2, image_rankfront.Height / 2), 1, 0, 0);
            }
        }

        /// <summary>
        /// Steps each Star particle by its type. Flak and Blood fall under gravity until they leave
        /// the screen, Sparkle and Dragon_Fire move straight until Life runs out, and Firework
        /// coasts to a stop before fading.
        /// </summary>
        void Star_Move()
        {
            for (int s = 0; s < Star.Count; s++)
            {
                #region Star/Blood...
                if (Star[s].Type == particle.Flak || Star[s].Type == particle.Blood)
                {
                    // Old_Position keeps the previous point so Blood can face its motion and Flak
                    // can spin by how far it moved sideways.
                    Star[s].Old_Position = Star[s].Position;
                    Star[s].Position += Star[s].Direction;

                    // Gravity adds 0.25 to the vertical velocity after each move.
                    Star[s].Direction.Y += 0.25F;

                    if (Star[s].Type == particle.Blood)
                    {
                        Star[s].Rotation = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Star[s].Old_Position, Star[s].Position)));

                        // On frames where GetRandomInteger(0, 20) returns 0, a blood drop sheds a
                        // spray sparkle in its own colour; it is appended to Star and, since Count
                        // is reread, moved in this same pass.
                        if (MyMath.GetRandomInteger(0, 20) == 0)
                        {
                            Direction = MyMath.GetVector(MathHelper.ToRadians(MathHelper.ToDegrees(MyMath.GetAngle(Star[s].Direction)) + MyMath.GetRandomInteger(-20, 20))) * MyMath.Lerp(1F, 3F);
                            Star.Add(new star(image_blood_spray, particle.Sparkle, Star[s].Position, Direction, Star[s].Colour, 1F));
                        }
                    }
                    else
                    {
                        // Flak spins in the sense of its horizontal travel by the sideways
                        // distance covered plus 1, so even a straight fall turns 1 per frame.
                        if (Star[s].Direction.X > 0) Star[s].Rotation += Star[s].Position.X - Star[s].Old_Position.X + 1F;
                        else Star[s].Rotation -= Star[s].Old_Position.X - Star[s].Position.X + 1F;
                    }

                    // Only the sides and bottom count as off-screen; a particle thrown above Y 0
                    // is kept and gravity brings it back.
                    if (Star[s].Position.X < 0 || Star[s].Position.X > 1280 || Star[s].Position.Y > 720)
                    {
                        Star.RemoveAt(s);
                        s--;
                    }
                }
                #endregion
                #region Sparkle/Dragon_Fire...
                else if (Star[s].Type == particle.Sparkle || Star[s].Type == particle.Dragon_Fire)
                {
                    // Sparkle and Dragon_Fire keep a constant velocity here, and only their Life
                    // counts down.
                    Star[s].Position += Star[s].Direction;
                    Star[s].Life -= 1F;

                    if (Star[s].Life <= 0)
                    {
                        Star.RemoveAt(s);
                        s--;
                    }
                }
                #endregion
                #region Firework...
                else if (Star[s].Type == particle.Firework)
                {
                    // Fireworks spin 10 degrees per frame, wrapped into 0..360.
                    Star[s].Rotation += 10;
                    if (Star[s].Rotation >= 360) Star[s].Rotation -= 360;

                    // Stage 0 coasts with its velocity scaled by 0.9 each frame until the speed is
                    // under 0.25; a speed of 10 needs 36 frames, since 10 × 0.9^35 ≈ 0.2503. Stage
                    // 1 then runs Life down to removal.
                    if (Star[s].Stage == 0)
                    {
                        Star[s].Position += Star[s].Direction;
                        Star[s].Direction *= 0.9F;

                        if (Star[s].Direction.Length() < 1F / 4F) Star[s].Stage = 1;
                    }
                    else
                    {
                        Star[s].Life -= 1F;

                        if (Star[s].Life <= 0F)
                        {
                            Star.RemoveAt(s);
                            s--;
                        }
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Draws Star particles with alpha and size scaled by Life/Life_Max, so a particle at half
        /// life is half as opaque and half as large.
        /// </summary>
        void Star_Draw()
        {
            for (int s = 0; s < Star.Count; s++)
            {
                // Entries with Text set fade the same way but grow from scale 1 to 2 as Life runs
                // out, with no rotation.
                if (Star[s].Text == null)
                {
                    if (Star[s].Type != particle.Dragon_Fire)
                    {
                        // When All_Color is black, every particle except Dragon_Fire is drawn as a
                        // black silhouette that keeps its fading alpha.
                        if (All_Color == Color.Black) spriteBatch.Draw(Star[s].Image, Star[s].Position, null, new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(0, Star[s].Colour.A, Star[s].Life / Star[s].Life_Max)), MathHelper.ToRadians(Star[s].Rotation), new Vector2(Star[s].Image.Width / 2, Star[s].Image.Height / 2), MathHelper.Lerp(0F, Star[s].Scale, Star[s].Life / Star[s].Life_Max), 0, 0);
                        else
                        {
                            spriteBatch.Draw(Star[s].Image, Star[s].Position, null, new Color(Star[s].Colour.R, Star[s].Colour.G, Star[s].Colour.B, (byte)MathHelper.Lerp(0, Star[s].Colour.A, Star[s].Life / Star[s].Life_Max)), MathHelper.ToRadians(Star[s].Rotation), new Vector2(Star[s].Image.Width / 2, Star[s].Image.Height / 2), MathHelper.Lerp(0F, Star[s].Scale, Star[s].Life / Star[s].Life_Max), 0, 0);

                            // Fireworks get a second, white copy of the same size and alpha over
                            // the coloured one.
                            if (Star[s].Type == particle.Firework)
                                spriteBatch.Draw(Star[s].Image, Star[s].Position, null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0, Star[s].Colour.A, Star[s].Life / Star[s].Life_Max)), MathHelper.ToRadians(Star[s].Rotation), new Vector2(Star[s].Image.Width / 2, Star[s].Image.Height / 2), MathHelper.Lerp(0F, Star[s].Scale, Star[s].Life / Star[s].Life_Max), 0, 0);
                        }
                    }
                    else spriteBatch.Draw(Star[s].Image, Star[s].Position, null, new Color(Star[s].Colour.R, Star[s].Colour.G, Star[s].Colour.B, (byte)MathHelper.Lerp(0, Star[s].Colour.A, Star[s].Life / Star[s].Life_Max)), MathHelper.ToRadians(Star[s].Rotation), new Vector2(Star[s].Image.Width / 2, Star[s].Image.Height / 2), MathHelper.Lerp(0F, Star[s].Scale, Star[s].Life / Star[s].Life_Max), 0, 0);
                }
                else spriteBatch.DrawString(Font_Large, Star[s].Text, Star[s].Position, new Color(Star[s].Colour.R, Star[s].Colour.G, Star[s].Colour.B, (byte)MathHelper.Lerp(0, Star[s].Colour.A, Star[s].Life / Star[s].Life_Max)), 0, new Vector2(Font_Large.MeasureString(Star[s].Text).X / 2, Font_Large.MeasureString("0").Y / 2), MathHelper.Lerp(2F, 1F, Star[s].Life / Star[s].Life_Max), 0, 0);
            }
        }

        /// <summary>
        /// Steps the Blood list. Unlike Star, its drops fall at half the gravity (0.125 per frame),
        /// also expire by Life, and their sprays take speed from MyMath.Lerp(0F, 5F) rather than
        /// (1F, 3F).
        /// </summary>
        void Blood_Move()
        {
            for (int b = 0; b < Blood.Count; b++)
            {
                #region Blood...
                if (Blood[b].Type == particle.Blood)
                {
                    Blood[b].Old_Position = Blood[b].Position;
                    Blood[b].Position += Blood[b].Direction;

                    Blood[b].Direction.Y += 0.125F;

                    if (Blood[b].Type == particle.Blood)
                    {
                        Blood[b].Rotation = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Blood[b].Old_Position, Blood[b].Position)));

                        if (MyMath.GetRandomInteger(0, 20) == 0)
                        {
                            Direction = MyMath.GetVector(MathHelper.ToRadians(MathHelper.ToDegrees(MyMath.GetAngle(Blood[b].Direction)) + MyMath.GetRandomInteger(-20, 20))) * MyMath.Lerp(0F, 5F);
                            Blood.Add(new star(image_blood_spray, particle.Sparkle, Blood[b].Position, Direction, Blood[b].Colour, 1F));
                        }
                    }
                    else
                    {
                        if (Blood[b].Direction.X > 0) Blood[b].Rotation += Blood[b].Position.X - Blood[b].Old_Position.X + 1F;
                        else Blood[b].Rotation -= Blood[b].Old_Position.X - Blood[b].Position.X + 1F;
                    }

                    // A drop is removed when it leaves the sides or bottom or when Life hits 0;
                    // the else keeps an entry that was just removed from being touched again.
                    if (Blood[b].Position.X < 0 || Blood[b].Position.X > 1280 || Blood[b].Position.Y > 720)
                    {
                        Blood.RemoveAt(b);
                        b--;
                    }
                    else
                    {
                        Blood[b].Life -= 1F;
                        if (Blood[b].Life <= 0)
                        {
                            Blood.RemoveAt(b);
                            b--;
                        }
                    }
                }
                #endregion

                #region Sparkle...
                else if (Blood[b].Type == particle.Sparkle)
                {
                    Blood[b].Position += Blood[b].Direction;

                    // Sparkles in this list lose 5% of their speed per frame, so after 14 frames
                    // they move at about half speed (0.95^14 ≈ 0.49).
                    Blood[b].Direction *= 0.95F;

                    Blood[b].Life -= 1F;

                    if (Blood[b].Life <= 0)
                    {
                        Blood.RemoveAt(b);
                        b--;
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// In black mode every entry is drawn black and shrinks with Life; otherwise blood drops
        /// keep full size in their own colour and only sparkles shrink.
        /// </summary>
        void Blood_Draw()
        {
            for (int b = 0; b < Blood.Count; b++)
            {
                if (All_Color == Color.Black) spriteBatch.Draw(Blood[b].Image, Blood[b].Position, null, Color.Black, MathHelper.ToRadians(Blood[b].Rotation), new Vector2(Blood[b].Image.Width / 2, Blood[b].Image.Height / 2), MathHelper.Lerp(0F, Blood[b].Scale, Blood[b].Life / Blood[b].Life_Max), 0, 0);
                else
                {
                    if (Blood[b].Type == particle.Blood) spriteBatch.Draw(Blood[b].Image, Blood[b].Position, null, Blood[b].Colour, MathHelper.ToRadians(Blood[b].Rotation), new Vector2(Blood[b].Image.Width / 2, Blood[b].Image.Height / 2), 1F, 0, 0);
                    else spriteBatch.Draw(Blood[b].Image, Blood[b].Position, null, Blood[b].Colour, MathHelper.ToRadians(Blood[b].Rotation), new Vector2(Blood[b].Image.Width / 2, Blood[b].Image.Height / 2), MathHelper.Lerp(0F, Blood[b].Scale, Blood[b].Life / Blood[b].Life_Max), 0, 0);
                }
            }
        }

        /// <summary>
        /// Steps the Spit list of the enemy at index e, which must be a valid Enemy index. Flak
        /// spit falls with 0.25 gravity, spins and is dropped off-screen, while Sparkle spit moves
        /// straight and expires by Life.
        /// </summary>
        void Spit_Move(int e)
        {
            for (int s = 0; s < Enemy[e].Spit.Count; s++)
            {
                #region Flak...
                if (Enemy[e].Spit[s].Type == particle.Flak)
                {
                    Enemy[e].Spit[s].Old_Position = Enemy[e].Spit[s].Position;
                    Enemy[e].Spit[s].Position += Enemy[e].Spit[s].Direction;

                    Enemy[e].Spit[s].Direction.Y += 0.25F;

                    if (Enemy[e].Spit[s].Type == particle.Blood)
                    {
                        Enemy[e].Spit[s].Rotation = MathHelper.ToDegrees(MyMath.GetAngle(MyMath.PointTo(Enemy[e].Spit[s].Old_Position, Enemy[e].Spit[s].Position)));

                        if (MyMath.GetRandomInteger(0, 20) == 0)
                        {
                            Direction = MyMath.GetVector(MathHelper.ToRadians(MathHelper.ToDegrees(MyMath.GetAngle(Enemy[e].Spit[s].Direction)) + MyMath.GetRandomInteger(-20, 20))) * MyMath.Lerp(1F, 3F);
                            Enemy[e].Spit.Add(new star(image_blood_spray, particle.Sparkle, Enemy[e].Spit[s].Position, Direction, Enemy[e].Spit[s].Colour, 1F));
                        }
                    }
                    else
                    {
                        // Spit flak spins by its sideways distance plus 1, in the direction it
                        // travels, as in Star_Move.
                        if (Enemy[e].Spit[s].Direction.X > 0) Enemy[e].Spit[s].Rotation += Enemy[e].Spit[s].Position.X - Enemy[e].Spit[s].Old_Position.X + 1F;
                        else Enemy[e].Spit[s].Rotation -= Enemy[e].Spit[s].Old_Position.X - Enemy[e].Spit[s].Position.X + 1F;
                    }

                    if (Enemy[e].Spit[s].Position.X < 0 || Enemy[e].Spit[s].Position.X > 1280 || Enemy[e].Spit[s].Position.Y > 720)
                    {
                        Enemy[e].Spit.RemoveAt(s);
                        s--;
                    }
                }
                #endregion

                #region Sparkle...
                else if (Enemy[e].Spit[s].Type == particle.Sparkle)
                {
                    Enemy[e].Spit[s].Position += Enemy[e].Spit[s].Direction;

                    // The entry is removed on the frame its Life reaches 0.
                    Enemy[e].Spit[s].Life--;
                    if (Enemy[e].Spit[s].Life <= 0)
                    {
                        Enemy[e].Spit.RemoveAt(s);
                        s--;
                    }
                }
                #endregion
            }
        }
    }
}
