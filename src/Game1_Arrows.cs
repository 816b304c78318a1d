/*
 * Moves, collides and draws the player's arrows. Arrow_Move is the per-call update: it advances
 * each arrow, spawns trail and particle effects, applies any powerup the arrow tip touches, tests
 * the tip against enemies and finally wraps or removes arrows that left the 1280x720 area. When a
 * hit is found it calls Arrow_Hit, which deals damage and either removes the arrow or redirects
 * it, then sets Arrow_Hit_Enemy. Because Arrow_Hit may remove the arrow and step the caller's
 * index back through its ref parameter, Arrow_Move reads that flag to skip the off-screen step for
 * that arrow. Arrow_Draw only reads the state the update left behind.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Ranger
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Walks the Arrow list once, doing attributes, effects, powerups, enemy hits and bounds in
        /// that order for each arrow. The tip position computed in the first stage is what every
        /// later stage uses for distance and intersection tests, so the stages cannot be reordered.
        /// </summary>
        private void Arrow_Move()
        {
            // The index can move backwards when an arrow is removed (a--), and arrows appended
            // during the loop (Trident clones) are reached and updated later in this same call,
            // since Arrow.Count is re-read on each pass.
            for (int a = 0; a < Arrow.Count; a++)
            {
                //Adjust Attributes
                {
                    //Adjust Scales
                    if (Arrow[a].Instant != instant.None && Arrow[a].Scale > 0)
                        Arrow[a].Scale--;

                    //Adjust White Timers
                    if (Arrow[a].White_Timer > 0)
                        Arrow[a].White_Timer--;

                    //Adjust Rotations
                    if (Arrow[a].Special != special.None)
                        Arrow[a].Rotation += 4;
                    else
                        Arrow[a].Rotation += 2;

                    //Adjust Instant Rotations
                    Arrow[a].Instant_ROT += Arrow[a].Instant_ROT_Speed;

                    //Adjust Positions & Directions
                    Arrow[a].Position += Arrow[a].Direction; //Move Arrows

                    // Only arrows that are neither Chaos nor Dragon_Rapid get gravity and drag;
                    // Dragon_Rapid keeps a fixed velocity, and Chaos keeps its velocity but spins
                    // instead.
                    if (Arrow[a].Special != special.Chaos)
                    {
                        if (Arrow[a].Special != special.Dragon_Rapid)
                        {
                            // Gravity adds 0.25 to Y only while Y is under 20, then all of the
                            // velocity is damped by 1%. Example: (10, 0) becomes (10, 0.25), then
                            // (9.9, 0.2475).
                            if (Arrow[a].Direction.Y < 20)
                                Arrow[a].Direction += new Vector2(0, .25f);
                            Arrow[a].Direction *= .99f;
                        }
                    }
                    else
                    {
                        // At 15 degrees per call a full turn takes 24 calls; the whoosh cue plays
                        // once per turn, when Spin wraps back below 360.
                        Arrow[a].Spin += 15;
                        if (Arrow[a].Spin >= 360)
                        {
                            Arrow[a].Spin -= 360;
                            MySoundBank.PlayCue("whoosh");
                        }
                    }

                    // The tip sits half the arrow image's height ahead of Position, along the spin
                    // angle for Chaos arrows and along the flight direction otherwise; Tip.Center
                    // is then the point used for powerups, hits and particles.
                    if (Arrow[a].Special == special.Chaos)
                        Tip_Position = Arrow[a].Position + MyMath.GetVector(MathHelper.ToRadians(Arrow[a].Spin)) * image_arrow.Height / 2;
                    else
                        Tip_Position = Arrow[a].Position + MyMath.GetVector(MyMath.GetAngle(Arrow[a].Direction)) * image_arrow.Height / 2;
                    Arrow[a].Tip.Center = new Vector3(Tip_Position.X, Tip_Position.Y, 0);
                }

                //Add Stuff
                {
                    //Add Trails
                    if (Arrow[a].Special == special.None)
                        Trail.Add(new trail(image_arrow_trail, Arrow[a].Position, MyMath.GetAngle(Arrow[a].Direction), Color.White, 15));
                    else if (Arrow[a].Special == special.Lightning)
                        Trail.Add(new trail(image_arrow_trail, Arrow[a].Position, MyMath.GetAngle(Arrow[a].Direction), Color.SkyBlue, 15));
                    else if (Arrow[a].Special == special.Chaos)
                        Trail.Add(new trail(image_arrow_trail, Arrow[a].Position, MathHelper.ToRadians(Arrow[a].Spin), Color.LightGreen, 30));
                    else if (Arrow[a].Special == special.Volley)
                        Trail.Add(new trail(image_arrow_trail, Arrow[a].Position, MyMath.GetAngle(Arrow[a].Direction), Color.Yellow, 15));
                    else if (Arrow[a].Special == special.Fire)
                        Fire.Add(new fire(new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), Vector2.Zero));
                    else
                        Trail.Add(new trail(image_arrow_trail, Arrow[a].Position, MyMath.GetAngle(Arrow[a].Direction), Color.White, 15));

                    //Add Particles
                    if (Arrow[a].Special == special.Dragon_Rapid)
                    {
                        // Dragon_Rapid and Lightning arrows each emit two sparkles per call from
                        // the tip.
                        for (int b = 0; b < 2; b++)
                        {
                            // The flight angle is converted to degrees, jittered by a random -20
                            // to 20 degrees, converted back, and the resulting unit vector is
                            // scaled by MyMath.Lerp(1, 3).
                            Direction = MyMath.GetVector(MathHelper.ToRadians(MathHelper.ToDegrees(MyMath.GetAngle(Arrow[a].Direction)) + MyMath.GetRandomInteger(-20, 20))) * MyMath.Lerp(1, 3);
                            Star.Add(new star(image_glow, particle.Sparkle, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), Direction, Color.White, .5f));
                        }
                    }
                    else if (Arrow[a].Special == special.Lightning)
                    {
                        for (int b = 0; b < 2; b++)
                        {
                            Direction = MyMath.GetVector(MathHelper.ToRadians(MathHelper.ToDegrees(MyMath.GetAngle(Arrow[a].Direction)) + MyMath.GetRandomInteger(-20, 20))) * MyMath.Lerp(1, 3);
                            Star.Add(new star(image_glow, particle.Sparkle, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), Direction, Color.White, .5f));
                        }
                    }
                }
                //POWERUPS
                {
                    // There is no break in this loop, so one arrow can collect several powerups in
                    // the same call.
                    for (int e = 0; e < Powerup.Count; e++)
                    {
                        // A powerup counts when it has not been hit yet, lies within 50 pixels of
                        // the tip, and Super.Type is None.
                        if (!Powerup[e].Is_Hit && Vector2.Distance(new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), Powerup[e].Position) < 50 && Super.Type == super_type.None)
                        {
                            //INSTANT
                            if (Powerup[e].Instant != instant.None)
                            {
                                // An arrow holds at most one instant modifier, and an arrow that
                                // has wrapped around the screen can no longer pick one up.
                                if (Arrow[a].Instant == instant.None && !Arrow[a].Wrapped)
                                {
                                    if (Tutorial.Active && Arrow[a].Special != special.None)
                                        Tutorial.Show_Combo_Counter = 0;

                                    // Is_Hit keeps this powerup from being collected again by any
                                    // arrow.
                                    Powerup[e].Is_Hit = true;
                                    Arrow[a].Instant = Powerup[e].Instant;

                                    // Powerup direction is taken from the elf's current angle, not
                                    // from the arrow.
                                    Powerup[e].Direction = MyMath.GetVector(MathHelper.ToRadians(Elf.Angle));

                                    // Trident keeps the original arrow and adds two copies that
                                    // share its special, damage and speed.
                                    if (Powerup[e].Instant == instant.Trident)
                                    {
                                        // The speed is kept so the clones, built from unit
                                        // vectors, fly as fast as the original.
                                        float speed = Arrow[a].Direction.Length();
                                        if (Arrow[a].Special == special.Chaos)
                                            Arrow[a].Tip.Radius = image_trident.Width / 2;
                                        // Subtracting ToRadians(-10) turns the first clone 10
                                        // degrees one way; the next clone subtracts 10 degrees,
                                        // giving a three-way spread. Each clone is marked Trident
                                        // so it cannot take another instant powerup.
                                        Arrow.Add(new arrow(Arrow[a].Position, MyMath.GetVector(MyMath.GetAngle(Arrow[a].Direction) - MathHelper.ToRadians(-10)) * speed, Arrow[a].Special, Arrow[a].Damage));
                                        Arrow[Arrow.Count - 1].Instant = instant.Trident;
                                        if (Arrow[a].Special == special.Chaos)
                                            Arrow[Arrow.Count - 1].Tip.Radius = image_trident.Width / 2;
                                        Arrow.Add(new arrow(Arrow[a].Position, MyMath.GetVector(MyMath.GetAngle(Arrow[a].Direction) - MathHelper.ToRadians(10)) * speed, Arrow[a].Special, Arrow[a].Damage));
                                        Arrow[Arrow.Count - 1].Instant = instant.Trident;
                                        if (Arrow[a].Special == special.Chaos)
                                            Arrow[Arrow.Count - 1].Tip.Radius = image_trident.Width / 2;

                                        // The banner text depends on both the special and the
                                        // instant; a plain arrow with no special shows no banner.
                                        if (Arrow[a].Special == special.Fire)
                                            Message.Add(new message("METEOR SHOWER", Color.Red));
                                        if (Arrow[a].Special == special.Lightning)
                                            Message.Add(new message("CHAIN LIGHTNING", Color.SkyBlue));
                                        if (Arrow[a].Special == special.Chaos)
                                            Message.Add(new message("TOMAHAWK", Color.LightGreen));
                                        if (Arrow[a].Special == special.Volley)
                                            Message.Add(new message("DAGGER STORM", Color.Yellow));
                                    }
                                    else if (Powerup[e].Instant == instant.Scythe)
                                    {
                                        // Scythe raises this arrow's damage to 100 and spins its
                                        // sprite at 20 degrees per call through Instant_ROT.
                                        Arrow[a].Damage = 100;
                                        Arrow[a].Instant_ROT_Speed = 20;
                                        Arrow[a].Tip.Radius = image_scythe.Width / 2;

                                        if (Arrow[a].Special == special.Fire)
                                            Message.Add(new message("DEVIL'S CLAW", Color.Red));
                                        if (Arrow[a].Special == special.Lightning)
                                            Message.Add(new message("GUILLOTINE", Color.SkyBlue));
                                        if (Arrow[a].Special == special.Chaos)
                                            Message.Add(new message("PIT VIPER", Color.LightGreen));
                                        if (Arrow[a].Special == special.Volley)
                                            Message.Add(new message("DOOM HARVEST", Color.Yellow));
                                    }
                                    else if (Powerup[e].Instant == instant.Saw)
                                    {
                                        // Saw spins at 10 degrees per call and widens the tip to
                                        // half the saw image width; damage is unchanged.
                                        Arrow[a].Instant_ROT_Speed = 10;
                                        Arrow[a].Tip.Radius = image_saw.Width / 2;

                                        if (Arrow[a].Special == special.Fire)
                                            Message.Add(new message("SEARING FORGE", Color.Red));
                                        if (Arrow[a].Special == special.Lightning)
                                            Message.Add(new message("SAW MILL", Color.SkyBlue));
                                        if (Arrow[a].Special == special.Chaos)
                                            Message.Add(new message("GAUNTLET", Color.LightGreen));
                                        if (Arrow[a].Special == special.Volley)
                                            Message.Add(new message("SHOOTING STAR", Color.Yellow));
                                    }
                                    else if (Powerup[e].Instant == instant.Chakram)
                                    {
                                        // Chakram only widens the tip to half the chakram image
                                        // width.
                                        Arrow[a].Tip.Radius = image_chakram.Width / 2;

                                        if (Arrow[a].Special == special.Fire)
                                            Message.Add(new message("HELL QUAKE", Color.Red));
                                        if (Arrow[a].Special == special.Lightning)
                                            Message.Add(new message("TESTLA COIL", Color.SkyBlue));
                                        if (Arrow[a].Special == special.Chaos)
                                            Message.Add(new message("CROWN OF THORNS", Color.LightGreen));
                                        if (Arrow[a].Special == special.Volley)
                                            Message.Add(new message("BLADE WALL", Color.Yellow));
                                    }
                                    // Arrow_Volley runs after the instant has been set on the
                                    // arrow, receiving its index and the new instant.
                                    Arrow_Volley(a, Arrow[a].Instant);


                                    // Stage 3 ends on the first instant pickup: every current
                                    // message is dismissed before the two stage-4 hints are added.
                                    if (Tutorial.Active && Tutorial.Stage == 3)
                                    {
                                        Tutorial.Stage = 4;
                                        for (int m = 0; m < Message.Count; m++)
                                            Message_Dismiss(m);
                                        Message.Add(new message("UNLIKE MAGIC, MODIFIERS ARE APPLIED ON CONTACT", 648 - image_sdg_bar.Height - image_sdg_bar.Height / 2, Color.White));
                                        Message.Add(new message("COMBINE MAGIC AND MODIFIERS FOR DEADLY COMBOS", 648 - image_sdg_bar.Height / 2, Color.White));
                                    }
                                    MySoundBank.PlayCue("gotpower");
                                }
                            }//MAGIC
                            else
                            {
                                // Hit_Powerup makes this arrow exempt from the miss penalty when
                                // it later leaves the screen.
                                Arrow[a].Hit_Powerup = true;
                                Powerup[e].Is_Hit = true;

                                // The check happens before the increment, so a dragon comes on the
                                // pickup after the count reaches the threshold, and each dragon
                                // raises the threshold by one. Example: Call_Dragon 3 means counts
                                // 1, 2, 3 and then the fourth pickup calls a dragon, and the next
                                // one needs 4.
                                if (Call_Dragon_Count >= Call_Dragon)
                                {
                                    Call_Dragon++;
                                    Call_Dragon_Count = 0;
                                    Elf.Dragon++;
                                    // Elf.Dragon cycles 1, 2, 3, 4, then back to 1.
                                    if (Elf.Dragon > 4)
                                        Elf.Dragon = 1;
                                    Elf.Has_Dragon = true;
                                    Elf.Dragon_Counter = Elf.Dragon_Counter_Max;
                                }
                                else if (!Elf.Has_Dragon && (!Tutorial.Active || Tutorial.Stage == 6))
                                    Call_Dragon_Count++;
                                // Each special's stock stops at 9; further pickups of that type
                                // still play effects but add nothing.
                                if (Elf.Powerups[(int)Powerup[e].Special] < 9)
                                    Elf.Powerups[(int)Powerup[e].Special]++; //Increment Powerup
                                // Twelve fireworks at 30 degree steps cover a full circle, each at
                                // speed 10 and tinted with the powerup's special colour.
                                for (int b = 0; b < 12; b++)
                                    Star.Add(new star(image_glow, particle.Firework, Powerup[e].Position, MyMath.GetVector(b * MathHelper.ToRadians(30)) * 10, Special_Color[(int)Powerup[e].Special], 1));

                                // Stage 1 ends on the first magic pickup, and the hint text shown
                                // depends on which stock indices 1 to 4 are above zero.
                                if (Tutorial.Active && Tutorial.Stage == 1)
                                {
                                    Tutorial.Stage = 2;
                                    Tutorial.Powerup_Collected = true;
                                    Tutorial.Powerup++;
                                    if (Tutorial.Powerup == 4)
                                        Tutorial.Powerup = 0;
                                    // The list is replaced with an empty one, so the powerup loop
                                    // ends after this pass.
                                    Powerup = new List<powerup>(); //Remove All Powerups
                                    if (Elf.Powerups[1] > 0)
                                        Message.Add(new message("LIGHTNING: HITS EVERY ENEMY IN IT'S PATH", 648 - image_sdg_bar.Height - image_sdg_bar.Height / 2, Color.SkyBlue));
                                    if (Elf.Powerups[2] > 0)
                                        Message.Add(new message("CHAOS: HITS A RANDOM NUMBER OF ENEMIES", 648 - image_sdg_bar.Height - image_sdg_bar.Height / 2, Color.LightGreen));
                                    if (Elf.Powerups[3] > 0)
                                        Message.Add(new message("VOLLEY: FIRES A SPRAY OF FIVE ARROWS", 648 - image_sdg_bar.Height - image_sdg_bar.Height / 2, Color.Yellow));
                                    if (Elf.Powerups[4] > 0)
                                        Message.Add(new message("FIRE: INFLICT MASSIVE DAMAGE AND HIT SURROUNDING ENEMIES", 648 - image_sdg_bar.Height - image_sdg_bar.Height / 2, Color.LightCoral));
                                    // All enemies are cleared along with the powerups.
                                    Enemy = new List<enemy>();
                                }
                                MySoundBank.PlayCue("gotpower");
                            }
                        }
                    }
                }
                //Hit an enemy
                {
                    // The flag is reset for each arrow; it stays false unless this arrow hits an
                    // enemy, glances off one, or is passed to Arrow_Hit.
                    Arrow_Hit_Enemy = false;
                    // Dying and growing enemies are skipped. Special arrows also skip enemies
                    // whose Black_Counter is still running, which Arrow_Hit sets after Fire, Chaos
                    // and Lightning hits, so a surviving Chaos or Lightning arrow does not strike
                    // the same enemy on consecutive calls.
                    for (int b = 0; b < Enemy.Count; b++)
                        if (!Enemy[b].Is_Dying && (Arrow[a].Special == special.None || Enemy[b].Black_Counter == 0) && !Enemy[b].Is_Growing)
                        {
                            // Only the first enemy hit in enemy-list order is handled per call;
                            // Arrow_Hit may remove the arrow and decrement a.
                            if (Arrow[a].Tip.Intersects(Enemy[b].Hit_Box))
                            {
                                Arrow_Hit(ref a, b);
                                break;
                            }
                            else if (Enemy[b].Type == enemy_type.Gremlin || Enemy[b].Type == enemy_type.Skeleton || Enemy[b].Type == enemy_type.Knight_A || Enemy[b].Type == enemy_type.Knight_B || Enemy[b].Type == enemy_type.Knight_C || Enemy[b].Type == enemy_type.Troll)
                            {
                                // These enemy types have a Miss_Box outside their Hit_Box. A plain
                                // arrow without a modifier glances off it: it spawns a flak
                                // particle, counts as a miss, and is removed. Magic or modifier
                                // arrows hit the enemy anyway.
                                if (Arrow[a].Tip.Intersects(Enemy[b].Miss_Box))
                                {
                                    if (Arrow[a].Special != special.None || Arrow[a].Instant != instant.None)
                                    {
                                        Arrow_Hit(ref a, b);
                                        break;
                                    }
                                    else
                                    {
                                        // The flak particle copies the arrow's angle in degrees so
                                        // the bounced arrow keeps its orientation.
                                        Star.Add(new star(image_arrow_white, particle.Flak, Arrow[a].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-135, -45))) * MyMath.Lerp(5, 10), Color.White, 1f));
                                        Star[Star.Count - 1].Rotation = MathHelper.ToDegrees(MyMath.GetAngle(Arrow[a].Direction));
                                        Arrow_Hit_Enemy = true;
                                        // Setting Arrow_Hit_Enemy first makes the bounds step
                                        // below skip this arrow, since a now refers to the
                                        // previous slot or is -1.
                                        Arrow.RemoveAt(a);
                                        a--;
                                        MySoundBank.PlayCue("miss");
                                        break;
                                    }
                                }
                            }
                        }
                }

                // Bounds handling runs only for an arrow that is still at index a; after a hit or
                // glance the index no longer refers to it.
                if (!Arrow_Hit_Enemy && Arrow.Count > 0)
                {
                    //Remove Arrows
                    if (Arrow[a].Position.X > 1280 || Arrow[a].Position.X < 0 || Arrow[a].Position.Y > 720 || Arrow[a].Position.Y < 0)
                    {
                        if (Arrow[a].Special == special.Lightning)
                            MySoundBank.PlayCue("thunder");

                        // Only arrows that end on their first hit are penalised for a miss:
                        // Volley, Chaos, Dragon_Rapid, Lightning, Trident arrows and arrows that
                        // touched a magic powerup are all exempt.
                        if (Arrow[a].Special != special.Volley && Arrow[a].Special != special.Chaos && Arrow[a].Special != special.Dragon_Rapid && Arrow[a].Special != special.Lightning && Arrow[a].Instant != instant.Trident && !Arrow[a].Hit_Powerup)
                        {
                            // The penalty is Rank raised to Rank_Factor, truncated to int, then
                            // divided by 5 with integer division. Example: Rank 3 and Rank_Factor
                            // 2 give 9 / 5 = 1 hit lost.
                            Elf.Hits -= (int)Math.Pow(Elf.Rank, Rank_Factor) / 5;
                            // If the lowered hit count would map back to a rank below the current
                            // one, the deduction is undone, so a miss never lowers the rank.
                            if ((int)Math.Pow(Elf.Hits, 1 / Rank_Factor) < Elf.Rank)
                                Elf.Hits += (int)Math.Pow(Elf.Rank, Rank_Factor) / 5;
                        }

                        // Volley arrows with Wrap left re-enter the screen instead of being
                        // removed, except during the first two tutorial stages.
                        if (Arrow[a].Special == special.Volley && Arrow[a].Wrap > 0 && (!Tutorial.Active || Tutorial.Stage > 2))
                        {
                            if (Arrow[a].Position.Y > 720)
                            {
                                // Leaving the bottom re-enters at the top, shifted 25 pixels
                                // right, and uses up one Wrap.
                                Arrow[a].Position.X += 25;
                                Arrow[a].Position.Y = 0;
                                if (Arrow[a].Wrap > 0)
                                    Arrow[a].Wrap--;
                                Arrow[a].Wrapped = true;
                            }
                            // Leaving the right edge re-enters at the left without using a Wrap.
                            if (Arrow[a].Position.X > 1280)
                            {
                                Arrow[a].Position.X = 0;
                                Arrow[a].Wrapped = true;
                            }
                        }
                        else
                        {
                            // Stepping a back keeps the next arrow, now shifted into slot a, from
                            // being skipped.
                            Arrow.RemoveAt(a);
                            a--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws each arrow in three layers: the white arrow body, a glow at the tip when the arrow
        /// has no instant, and the instant's sprite at the tip.
        /// </summary>
        private void Arrow_Draw()
        {
            for (int a = 0; a < Arrow.Count; a++)
            {
                //Draw Arrow White
                {
                    // Chaos arrows are drawn along their spin angle and the rest along their
                    // flight direction, both tinted by All_Color and centred on the image.
                    if (Arrow[a].Special == special.Chaos)
                        spriteBatch.Draw(image_arrow_white, Arrow[a].Position, null, All_Color, MathHelper.ToRadians(Arrow[a].Spin), new Vector2(image_arrow_white.Width / 2, image_arrow_white.Height / 2), 1, SpriteEffects.None, 0);
                    else
                        spriteBatch.Draw(image_arrow_white, Arrow[a].Position, null, All_Color, MyMath.GetAngle(Arrow[a].Direction), new Vector2(image_arrow_white.Width / 2, image_arrow_white.Height / 2), 1, SpriteEffects.None, 0);
                }

                //Draw Glows
                {
                    // Instant arrows get no glow; their weapon sprite is drawn instead.
                    if (Arrow[a].Instant == instant.None)
                    {
                        if (Arrow[a].Special != special.None)
                        {
                            // When All_Color is black, special arrows get one black glow instead
                            // of their colour.
                            if (All_Color == Color.Black)
                                spriteBatch.Draw(image_glow, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.Black, MathHelper.ToRadians(Arrow[a].Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 1f, SpriteEffects.None, 0);
                            else
                            {
                                // A full-size glow in the special's colour is drawn first, then a
                                // white glow at 0.75 scale over it, giving a white core with a
                                // coloured rim.
                                spriteBatch.Draw(image_glow, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Special_Color[(int)Arrow[a].Special], MathHelper.ToRadians(Arrow[a].Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 1f, SpriteEffects.None, 0);
                                spriteBatch.Draw(image_glow, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MathHelper.ToRadians(Arrow[a].Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), .75f, SpriteEffects.None, 0);
                            }
                        }
                        else
                            spriteBatch.Draw(image_glow, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, All_Color, MathHelper.ToRadians(Arrow[a].Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 1f, SpriteEffects.None, 0);
                    }
                }

                //Draw Specials
                {
                    // Scale counts down in Arrow_Move, so Lerp(1, 0, Scale / Scale_Max) makes the
                    // weapon sprite grow and reach full size once Scale hits 0.
                    if (Arrow[a].Instant == instant.Scythe)
                    {
                        // Chaos scythes turn with Spin; other scythes turn with Instant_ROT, which
                        // Arrow_Move advances by Instant_ROT_Speed.
                        if (Arrow[a].Special == special.Chaos)
                            spriteBatch.Draw(image_scythe, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MathHelper.ToRadians(Arrow[a].Spin), new Vector2(image_scythe.Width / 2, image_scythe.Height / 2), MathHelper.Lerp(1, 0, Arrow[a].Scale / Arrow[a].Scale_Max), SpriteEffects.None, 0);
                        else
                            spriteBatch.Draw(image_scythe, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MathHelper.ToRadians(Arrow[a].Instant_ROT), new Vector2(image_scythe.Width / 2, image_scythe.Height / 2), MathHelper.Lerp(1, 0, Arrow[a].Scale / Arrow[a].Scale_Max), SpriteEffects.None, 0);
                    }
                    else if (Arrow[a].Instant == instant.Saw)
                        spriteBatch.Draw(image_saw, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MathHelper.ToRadians(Arrow[a].Instant_ROT), new Vector2(image_saw.Width / 2, image_saw.Height / 2), MathHelper.Lerp(1, 0, Arrow[a].Scale / Arrow[a].Scale_Max), SpriteEffects.None, 0);
                    else if (Arrow[a].Instant == instant.Chakram)
                    {
                        if (Arrow[a].Special == special.Chaos)
                            spriteBatch.Draw(image_chakram, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MathHelper.ToRadians(Arrow[a].Spin), new Vector2(image_chakram.Width / 2, image_chakram.Height / 2), MathHelper.Lerp(1, 0, Arrow[a].Scale / Arrow[a].Scale_Max), SpriteEffects.None, 0);
                        else
                            spriteBatch.Draw(image_chakram, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MyMath.GetAngle(Arrow[a].Direction), new Vector2(image_chakram.Width / 2, image_chakram.Height / 2), MathHelper.Lerp(1, 0, Arrow[a].Scale / Arrow[a].Scale_Max), SpriteEffects.None, 0);
                    }
                    else if (Arrow[a].Instant == instant.Trident)
                    {
                        if (Arrow[a].Special == special.Chaos)
                            spriteBatch.Draw(image_trident, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MathHelper.ToRadians(Arrow[a].Spin), new Vector2(image_trident.Width / 2, image_trident.Height / 2), MathHelper.Lerp(1, 0, Arrow[a].Scale / Arrow[a].Scale_Max), SpriteEffects.None, 0);
                        else
                            spriteBatch.Draw(image_trident, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), null, Color.White, MyMath.GetAngle(Arrow[a].Direction), new Vector2(image_trident.Width / 2, image_trident.Height / 2), MathHelper.Lerp(1, 0, Arrow[a].Scale / Arrow[a].Scale_Max), SpriteEffects.None, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Applies one arrow's hit on enemy e: instant effects first, then damage (with area splash
        /// for Fire), then either removes the arrow or keeps it alive and redirects it. The index
        /// is passed by ref because removal decrements it for Arrow_Move's loop.
        /// </summary>
        private void Arrow_Hit(ref int a, int e)
        {
            //Set Timers
            if (Arrow[a].Instant == instant.Saw)
            {
                // Ten blood particles spray within 45 degrees either side of the arrow's heading,
                // in the enemy's blood colour.
                if (a > -1)
                    for (int b = 0; b < 10; b++)
                        Blood.Add(new star(image_blood_spray, particle.Sparkle, Enemy[e].Position, MyMath.GetVector(MyMath.GetAngle(Arrow[a].Direction) + MathHelper.ToRadians(MyMath.GetRandomInteger(-45, 45))) * MyMath.Lerp(0, 10), Enemy[e].Blood_Colour, 1f));
                // The saw entry starts at the tip with the arrow's current spin; a Fire arrow's
                // saw is also flaming, with its Cool set to the maximum.
                Saw.Add(new saw(new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), Arrow[a].Instant_ROT));
                if (Arrow[a].Special == special.Fire)
                {
                    Saw[Saw.Count - 1].Is_Flaming = true;
                    Saw[Saw.Count - 1].Cool = Saw[Saw.Count - 1].Cool_Max;
                }
                // The enemy's Saw_Counter is reset to its maximum on every saw hit.
                Enemy[e].Saw_Counter = Enemy[e].Saw_Counter_Max;
                MySoundBank.PlayCue("saw_cut");
            }
            else if (Arrow[a].Instant == instant.Chakram)
            {
                if (a > -1)
                    for (int b = 0; b < 10; b++)
                        Blood.Add(new star(image_blood_spray, particle.Sparkle, Enemy[e].Position, MyMath.GetVector(MyMath.GetAngle(Arrow[a].Direction) + MathHelper.ToRadians(MyMath.GetRandomInteger(-45, 45))) * MyMath.Lerp(0, 10), Enemy[e].Blood_Colour, 1f));
                // Chakram and scythe hits leave a copy of their sprite at the tip, built with a
                // last argument of 60.
                Trail.Add(new trail(image_chakram, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), MyMath.GetAngle(Arrow[a].Direction), Color.White, 60));
                MySoundBank.PlayCue("saw_cut");
            }
            else if (Arrow[a].Instant == instant.Scythe)
            {
                Trail.Add(new trail(image_scythe, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), MyMath.GetAngle(Arrow[a].Direction), Color.White, 60));
                MySoundBank.PlayCue("saw_cut");
            }

            //Hit Enemy
            if (Arrow[a].Special == special.Fire)
            {
                // Fire hits the target with the arrow's own damage, then splashes nearby enemies
                // and sets Black_Counter to its maximum.
                Enemy_Hit(a, e, Arrow[a].Damage);
                Enemy[e].Black_Counter = Enemy[e].Black_Counter_Max;

                // The splash radius is 200 pixels, 400 with any instant, and 500 with Chakram,
                // which also sets Screen_Shake to 30.
                int Fire_Radius = 200;
                if (Arrow[a].Instant != instant.None)
                {
                    if (Arrow[a].Instant == instant.Chakram)
                    {
                        Fire_Radius = 500;
                        Screen_Shake = 30;
                    }
                    else
                        Fire_Radius = 400;
                }

                // The splash reaches every other enemy that is not dying or growing and whose
                // position is within the radius of the tip. It passes -1 as the arrow index.
                for (int m = 0; m < Enemy.Count; m++)
                    if (m != e && !Enemy[m].Is_Dying && Vector2.Distance(new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), Enemy[m].Position) < Fire_Radius && !Enemy[m].Is_Growing)
                    {
                        if (Arrow[a].Instant == instant.Scythe)
                        {
                            // A Fire Scythe deals 100 to each splashed enemy and leaves a scythe
                            // sprite on it; otherwise each splashed enemy takes 1.
                            Enemy_Hit(-1, m, 100);
                            Trail.Add(new trail(image_scythe, Enemy[m].Position, MyMath.GetAngle(Arrow[a].Direction), Color.White, 60));
                        }
                        else
                            Enemy_Hit(-1, m, 1);
                    }
                MySoundBank.PlayCue("fire_impact");
            }
            else
                Enemy_Hit(a, e, Arrow[a].Damage);

            //Set Direction
            if (Arrow[a].Special != special.Lightning)
            {
                // Plain, Fire, Volley and Dragon_Rapid arrows end on their first hit. The a-- steps
                // the caller's index back, so the arrow that moves into slot a is not skipped.
                if (Arrow[a].Special != special.Chaos)
                {
                    Arrow.RemoveAt(a);
                    a--;
                }
                else
                {
                    Enemy[e].Black_Counter = Enemy[e].Black_Counter_Max;

                    // A Chaos arrow survives and is redirected, either at random or toward another
                    // live enemy.
                    bool All_Enemies_Dead = true;
                    for (int m = 0; m < Enemy.Count; m++)
                        if (e != m && !Enemy[m].Is_Dying && !Enemy[m].Is_Growing)
                            All_Enemies_Dead = false;

                    // The roll below starts at 1, so a New_Target of 0 never matches and a Chaos
                    // Trident only flies off at random when no other target is left.
                    if (Arrow[a].Instant == instant.Trident)
                        New_Target = 0;
                    else
                        New_Target = 1;

                    if (All_Enemies_Dead || MyMath.GetRandomInteger(1, 4) == New_Target)
                        Arrow[a].Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) * 15;
                    else
                    {
                        // This loop ends because All_Enemies_Dead being false means at least one
                        // other enemy is neither dying nor growing.
                        do
                        {
                            RND = MyMath.GetRandomInteger(0, Enemy.Count - 1);
                        } while (e == RND || Enemy[RND].Is_Dying || Enemy[RND].Is_Growing);
                        // The new heading points at the chosen enemy with speed 15, the same as a
                        // random redirect.
                        Arrow[a].Direction = MyMath.PointTo(Arrow[a].Position, Enemy[RND].Position) * 15;
                    }
                }
            }
            else
            {
                // A Lightning arrow is not removed and keeps flying; Black_Counter keeps it from
                // striking this enemy again on the following calls.
                Enemy[e].Black_Counter = Enemy[e].Black_Counter_Max;

                //Draw Arc From Enemy To Off Screen
                Lightning.Add(new lightning(Enemy[e].Hit_Box.Min.X + (Enemy[e].Hit_Box.Max.X - Enemy[e].Hit_Box.Min.X) / 2, 10, 5));
                // Lightning_Pause is set to 5 on each lightning hit.
                Lightning_Pause = 5;

                MySoundBank.PlayCue("electric");
            }
            // Set on every path, including removal, so Arrow_Move skips the bounds step for this
            // arrow.
            Arrow_Hit_Enemy = true;
        }
    }
}
