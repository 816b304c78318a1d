/*
 * Advances every enemy in the Enemy list by one step: it scrolls, animates and moves each enemy,
 * plays dying enemies through their death fall, and removes enemies that have finished decaying or
 * have left the screen. Each call first recounts Living_Enemies and runs Spit_Move for the enemy
 * before any other update, so spit keeps updating even for dying enemies. Living enemies animate
 * by type, get their hit boxes rebuilt from the new position, and are then tested against every
 * saw. The closing escape check turns an enemy that leaves the screen into an Escape entry and
 * removes it. Removing an enemy from inside the loop is always paired with i--, so the slot that
 * moves into the freed index is not skipped.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger {
    public partial class Game1 : Microsoft.Xna.Framework.Game {

        //ENEMIES
        void Enemy_Move() {
            // The count restarts at zero on each call, so after the loop it holds only enemies
            // that are neither dying nor still growing. An enemy removed later in this same pass
            // may already have been counted.
            Living_Enemies = 0;

            // Enemy.Count is read again on every pass, so RemoveAt followed by i-- keeps the loop
            // in step with the shrinking list.
            for (int i = 0; i < Enemy.Count; i++) {
                // A Plant that is still growing is left out of the count, as is any enemy already
                // playing its death.
                if (!Enemy[i].Is_Dying && !Enemy[i].Is_Growing) Living_Enemies++;

                //SPIT
                Spit_Move(i);

                //DEC BLACK COUNTER
                if (Enemy[i].Black_Counter > 0) Enemy[i].Black_Counter -= 1;

                //DEC SAW COUNTER
                if (Enemy[i].Saw_Counter > 0) Enemy[i].Saw_Counter -= 1;

                //NORMAL MOVEMENT
                if (Super.Type == super_type.None && (!Tutorial.Active || Tutorial.Stage > 2)) {
                    // Scrolling applies to dying and living enemies alike. It stops whenever any
                    // super type other than None is active, and also in the tutorial up to stage
                    // 2. Under Dragon_Rapid, living enemies still animate and walk below but are
                    // not scrolled.
                    Enemy[i].Position.X -= Level.Speed;
                }
                
                //ENEMY DYING
                if (Enemy[i].Is_Dying) {
                    //DELAY BEFORE SCREAMING DEATH
                    if (Enemy[i].Death_Scream_Delay > 0) {
                        // The scream fires on the call where the delay reaches exactly zero. An
                        // enemy whose delay was already zero when it started dying never plays a
                        // cue here.
                        Enemy[i].Death_Scream_Delay -= 1;
                        //PLAY SCREAM
                        if (Enemy[i].Death_Scream_Delay == 0) {
                            // Enemy types share a few Death_Sound slots, for example Creeper, Fly
                            // and Spider all use the bug slot. Once a slot's flag is set, later
                            // deaths in that group play no cue for as long as the flag stays set,
                            // so several enemies dying together do not stack the same sound.
                            if (Enemy[i].Type == enemy_type.Creeper || Enemy[i].Type == enemy_type.Fly || Enemy[i].Type == enemy_type.Spider) {
                                if (!Death_Sound[(int)death_sound.bug]) {
                                    Death_Sound[(int)death_sound.bug] = true;
                                    MySoundBank.PlayCue("death_bug");
                                }
                            } else if (Enemy[i].Type == enemy_type.Eye) {
                                if (!Death_Sound[(int)death_sound.eye]) {
                                    Death_Sound[(int)death_sound.eye] = true;
                                    MySoundBank.PlayCue("death_eye");
                                }
                            } else if (Enemy[i].Type == enemy_type.Giant || Enemy[i].Type == enemy_type.Gremlin) {
                                if (!Death_Sound[(int)death_sound.giant]) {
                                    Death_Sound[(int)death_sound.giant] = true;
                                    MySoundBank.PlayCue("death_giant");
                                }
                            } else if (Enemy[i].Type == enemy_type.Goyle) {
                                if (!Death_Sound[(int)death_sound.goyle]) {
                                    Death_Sound[(int)death_sound.goyle] = true;
                                    MySoundBank.PlayCue("death_goyle");
                                }
                            } else if (Enemy[i].Type == enemy_type.Jumper || Enemy[i].Type == enemy_type.Regular || Enemy[i].Type == enemy_type.Runner) {
                                if (!Death_Sound[(int)death_sound.goblin]) {
                                    Death_Sound[(int)death_sound.goblin] = true;
                                    // The goblin group has three cue variants and the knight and
                                    // small groups have two. RND picks the variant, and any value
                                    // other than 0 or 1 falls through to the last one.
                                    RND = MyMath.GetRandomInteger(0, 2);
                                    if (RND == 0) MySoundBank.PlayCue("death_goblin0");
                                    else if (RND == 1) MySoundBank.PlayCue("death_goblin1");
                                    else MySoundBank.PlayCue("death_goblin2");
                                }
                            } else if (Enemy[i].Type == enemy_type.Knight_A || Enemy[i].Type == enemy_type.Knight_B || Enemy[i].Type == enemy_type.Knight_C) {
                                if (!Death_Sound[(int)death_sound.knight]) {
                                    Death_Sound[(int)death_sound.knight] = true;
                                    if (MyMath.GetRandomInteger(0, 1) == 0) MySoundBank.PlayCue("death_knight0");
                                    else MySoundBank.PlayCue("death_knight1");
                                }
                            } else if (Enemy[i].Type == enemy_type.Mush || Enemy[i].Type == enemy_type.Plant || Enemy[i].Type == enemy_type.Sneaker) {
                                if (!Death_Sound[(int)death_sound.small]) {
                                    Death_Sound[(int)death_sound.small] = true;
                                    if (MyMath.GetRandomInteger(0, 1) == 0) MySoundBank.PlayCue("death_small0");
                                    else MySoundBank.PlayCue("death_small1");
                                }
                            } else if (Enemy[i].Type == enemy_type.Skeleton) {
                                if (!Death_Sound[(int)death_sound.skeleton]) {
                                    Death_Sound[(int)death_sound.skeleton] = true;
                                    MySoundBank.PlayCue("death_skeleton");
                                }
                            } else if (Enemy[i].Type == enemy_type.Tree) {
                                if (!Death_Sound[(int)death_sound.tree]) {
                                    Death_Sound[(int)death_sound.tree] = true;
                                    MySoundBank.PlayCue("death_tree");
                                }
                            } else if (Enemy[i].Type == enemy_type.Troll) {
                                if (!Death_Sound[(int)death_sound.troll]) {
                                    Death_Sound[(int)death_sound.troll] = true;
                                    MySoundBank.PlayCue("death_troll");
                                }
                            }
                        }
                    }
                    //MOVEMENT
                    if ((Enemy[i].Type == enemy_type.Eye || Enemy[i].Type == enemy_type.Goyle || Enemy[i].Type == enemy_type.Mush || Enemy[i].Type == enemy_type.Fly || Enemy[i].Type == enemy_type.Spider) && Enemy[i].Position.Y < Enemy[i].Floor) {
                        // Flying types that are still above their Floor drop under gravity while
                        // drifting sideways. Fly drifts 5 units right, Eye, Mush and Spider drift
                        // 2 right, and Goyle drifts 2 left. Once Position.Y is no longer below
                        // Floor, the same enemy takes the ground branch further down instead.
                        if (Enemy[i].Type == enemy_type.Fly) {
                            Enemy[i].Position.X += 5;
                        } else if (Enemy[i].Type == enemy_type.Eye || Enemy[i].Type == enemy_type.Mush || Enemy[i].Type == enemy_type.Spider) {
                            Enemy[i].Position.X += 2;
                        } else {
                            Enemy[i].Position.X -= 2;
                        }
                        // Gravity acts as a vertical velocity that grows by 0.5 on every call.
                        // Starting from 0, the drops are 0, 0.5, 1.0 and 1.5, so the enemy has
                        // fallen 3 units after four calls.
                        Enemy[i].Position.Y += Enemy[i].Gravity;
                        Enemy[i].Gravity += 0.5f;
                        // Mush spins by its own Mush_Spin amount, Fly and Spider spin by 8 degrees
                        // per call, and Eye and Goyle spin by 2.
                        if (Enemy[i].Type == enemy_type.Mush) Enemy[i].Rotation += Enemy[i].Mush_Spin;
                        else if (Enemy[i].Type == enemy_type.Fly || Enemy[i].Type == enemy_type.Spider) Enemy[i].Rotation += 8;
                        else Enemy[i].Rotation += 2;
                        // The blood drop starts at Blood_Distance from the enemy, at Rotation +
                        // Blood_Angle, so the spawn point turns as the body turns. Its velocity
                        // aims 90 degrees back from Rotation, with about 15 degrees of random
                        // spread and a speed between 5 and 10. The same particle is used by every
                        // dying branch below.
                        if (MyMath.GetRandomInteger(0, 2) == 0) Blood.Add(new star(image_blood_drop, particle.Blood, Enemy[i].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + Enemy[i].Blood_Angle)) * Enemy[i].Blood_Distance, MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + MyMath.GetRandomInteger(-15, 15) - 90)) * MyMath.Lerp(5, 10), Enemy[i].Blood_Colour, 1));

                    } else if (Enemy[i].Type == enemy_type.Jumper && Enemy[i].Is_Jumping) {
                        // A Jumper killed in mid-air finishes its arc at 0.75 gravity per call,
                        // the same rate as a live jump, while drifting 3 units right.
                        Enemy[i].Position.X += 3;
                        Enemy[i].Position.Y += Enemy[i].Gravity;
                        Enemy[i].Gravity += 0.75f;
                        // Landing snaps Y back to Floor and clears Is_Jumping, so on the next call
                        // this enemy takes the ground branch.
                        if (Enemy[i].Position.Y > Enemy[i].Floor) {
                            Enemy[i].Position.Y = Enemy[i].Floor;
                            Enemy[i].Is_Jumping = false;
                        }
                        if (MyMath.GetRandomInteger(0, 2) == 0) Blood.Add(new star(image_blood_drop, particle.Blood, Enemy[i].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + Enemy[i].Blood_Angle)) * Enemy[i].Blood_Distance, MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + MyMath.Lerp(-10, 10) - 90)) * MyMath.Lerp(5, 10), Enemy[i].Blood_Colour, 1));

                    } else {
                        // Y closes 1/Hit_Ground of the remaining gap to Fall on each call. With Y
                        // 500, Fall 600 and Hit_Ground 4, Y becomes 525, then 543.75, then 557.8,
                        // and so approaches Fall without ever passing it.
                        Enemy[i].Position.Y += (Enemy[i].Fall - Enemy[i].Position.Y) / Enemy[i].Hit_Ground;
                        // These six types slide toward smaller X, the direction the level scrolls.
                        // Every other type slides toward larger X.
                        if (Enemy[i].Type == enemy_type.Runner || Enemy[i].Type == enemy_type.Goyle || Enemy[i].Type == enemy_type.Plant || Enemy[i].Type == enemy_type.Gremlin || Enemy[i].Type == enemy_type.Knight_A || Enemy[i].Type == enemy_type.Knight_B) {
                            Enemy[i].Position.X -= Enemy[i].Slide;
                        } else {
                            Enemy[i].Position.X += Enemy[i].Slide;
                        }
                        // Slide loses 5% per call. From 10 it goes to 9.5, then 9.025, and it
                        // falls below the 0.1 threshold used further down after about 90 calls.
                        Enemy[i].Slide *= 0.95f;
                        if (Enemy[i].Type == enemy_type.Giant || Enemy[i].Type == enemy_type.Troll) {
                            // Giant and Troll topple over instead of sliding into a roll. Rotation
                            // grows by Fall_Speed and is capped at exactly 90, and Fall_Speed
                            // itself grows on each call, so the fall speeds up. For a Giant
                            // starting at Fall_Speed 1, the steps are 1, 1.05, 1.10 and so on.
                            if (Enemy[i].Rotation < 90f) {
                                Enemy[i].Rotation += Enemy[i].Fall_Speed;
                                if (Enemy[i].Rotation > 90f) Enemy[i].Rotation = 90;
                                // The Troll's speed-up is a quarter of the Giant's (0.0125 against
                                // 0.05), so a Troll's fall takes longer.
                                if (Enemy[i].Type == enemy_type.Giant) Enemy[i].Fall_Speed += 0.05f;
                                else Enemy[i].Fall_Speed += 0.0125f;
                                if (MyMath.GetRandomInteger(0, 2) == 0) Blood.Add(new star(image_blood_drop, particle.Blood, Enemy[i].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + Enemy[i].Blood_Angle)) * Enemy[i].Blood_Distance, MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + MyMath.Lerp(-10, 10) - 90)) * MyMath.Lerp(5, 10), Enemy[i].Blood_Colour, 1));
                            } else {
                                // After the body comes to rest, Dead_Timer runs down first, then
                                // Decay_Timer, one per call. The enemy is removed only on the call
                                // after both have reached zero.
                                if (Enemy[i].Dead_Timer > 0) Enemy[i].Dead_Timer -= 1;
                                else if (Enemy[i].Decay_Timer > 0) Enemy[i].Decay_Timer -= 1;
                                else {
                                    // The i-- undoes the loop's coming i++, so the enemy that
                                    // shifts into this index is still updated in this pass. If i
                                    // was 0, it becomes -1, which the escape check below guards
                                    // against.
                                    Enemy.RemoveAt(i);
                                    i--;
                                }
                            }
                        } else if (Enemy[i].Type == enemy_type.Tree) {
                            // A Tree only bleeds while it slides and does not rotate. Once Slide
                            // drops to 0.1 or less, its timers start.
                            if (Enemy[i].Slide > 0.1f) {
                                if (MyMath.GetRandomInteger(0, 2) == 0) Blood.Add(new star(image_blood_drop, particle.Blood, Enemy[i].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + Enemy[i].Blood_Angle)) * Enemy[i].Blood_Distance, MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + MyMath.Lerp(-10, 10) - 90)) * MyMath.Lerp(5, 10), Enemy[i].Blood_Colour, 1));
                            } else {
                                if (Enemy[i].Dead_Timer > 0) Enemy[i].Dead_Timer -= 1;
                                else if (Enemy[i].Decay_Timer > 0) Enemy[i].Decay_Timer -= 1;
                                else {
                                    Enemy.RemoveAt(i);
                                    i--;
                                }
                            }
                        } else if (Enemy[i].Type == enemy_type.Creeper || Enemy[i].Type == enemy_type.Eye || Enemy[i].Type == enemy_type.Goyle) {
                            if (Enemy[i].Slide > 0.1f) {
                                // The spin per call scales with how much slide is left. With Slide
                                // 5 and Slide_Max 10 the spin is 7.5 degrees, and it fades toward
                                // 0 as Slide decays. Goyle spins the opposite way to Creeper and
                                // Eye. Eye and Goyle only reach this branch once they are at or
                                // below their Floor.
                                if (Enemy[i].Type == enemy_type.Goyle) Enemy[i].Rotation -= MathHelper.Lerp(0, 15, Enemy[i].Slide / Enemy[i].Slide_Max);
                                else Enemy[i].Rotation += MathHelper.Lerp(0, 15, Enemy[i].Slide / Enemy[i].Slide_Max);
                                if (MyMath.GetRandomInteger(0, 2) == 0) Blood.Add(new star(image_blood_drop, particle.Blood, Enemy[i].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + Enemy[i].Blood_Angle)) * Enemy[i].Blood_Distance, MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + MyMath.Lerp(-10, 10) - 90)) * MyMath.Lerp(5, 10), Enemy[i].Blood_Colour, 1));
                            } else {
                                if (Enemy[i].Dead_Timer > 0) Enemy[i].Dead_Timer -= 1;
                                else if (Enemy[i].Decay_Timer > 0) Enemy[i].Decay_Timer -= 1;
                                else {
                                    Enemy.RemoveAt(i);
                                    i--;
                                }
                            }
                        } else {
                            if (Enemy[i].Slide > 0.1f) {
                                // While sliding, Rotation moves a third of its remaining gap
                                // toward 120 on each call: from 0 it goes to 40, then 66.7, then
                                // 84.4. The Gremlin keeps its rotation unchanged.
                                if (Enemy[i].Type != enemy_type.Gremlin) Enemy[i].Rotation += (120 - Enemy[i].Rotation) / 3;
                                if (MyMath.GetRandomInteger(0, 2) == 0) Blood.Add(new star(image_blood_drop, particle.Blood, Enemy[i].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + Enemy[i].Blood_Angle)) * Enemy[i].Blood_Distance, MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + MyMath.Lerp(-10, 10) - 90)) * MyMath.Lerp(5, 10), Enemy[i].Blood_Colour, 1));
                            } else {
                                // Once the slide has run out, a body tipped past 90 degrees rocks
                                // back by 5 degrees per call. A body at 115 needs five calls to
                                // reach 90, and only then do the timers start. A Gremlin at 90 or
                                // less goes straight to its timers.
                                if (Enemy[i].Rotation > 90) {
                                    Enemy[i].Rotation -= 5;
                                    if (MyMath.GetRandomInteger(0, 2) == 0) Blood.Add(new star(image_blood_drop, particle.Blood, Enemy[i].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + Enemy[i].Blood_Angle)) * Enemy[i].Blood_Distance, MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation + MyMath.Lerp(-10, 10) - 90)) * MyMath.Lerp(5, 10), Enemy[i].Blood_Colour, 1));
                                } else {
                                    if (Enemy[i].Dead_Timer > 0) Enemy[i].Dead_Timer -= 1;
                                    else if (Enemy[i].Decay_Timer > 0) Enemy[i].Decay_Timer -= 1;
                                    else {
                                        Enemy.RemoveAt(i);
                                        i--;
                                    }
                                }
                            }
                        }
                    }
                    //ENEMY ALIVE (SUPER TYPE NONE OR DRAGON RAPID)
                } else if (Super.Type == super_type.None || Super.Type == super_type.Dragon_Rapid) {
                    // Living enemies animate, move, update their hit boxes and take saw hits only
                    // when no super is active or the super is Dragon_Rapid. Under any other super
                    // they stay frozen in place. The Troll alternates between walking and a
                    // screaming sequence.
                    if (Enemy[i].Type == enemy_type.Troll) {
                        // A scream starts at Frame 11 and counts down. At Frame 7 it pauses to
                        // shake its head, then resumes from Frame 4 down past 0, where the scream
                        // ends and walking restarts at Frame 13.
                        if (Enemy[i].Is_Screaming) {
                            if (!Enemy[i].Shake_Head) {
                                Enemy[i].Counter += 1;
                                // Frames step only when Counter passes 8, so each scream frame is
                                // held for nine calls.
                                if (Enemy[i].Counter > 8) {
                                    Enemy[i].Counter = 0;
                                    Enemy[i].Frame -= 1;
                                    if (Enemy[i].Frame < 0) {
                                        Enemy[i].Is_Screaming = false;
                                        Enemy[i].Frame = 13;
                                    }
                                    // The Frame 7 test is only reached through this decrement.
                                    // Because the head shake resumes at Frame 4, the shake happens
                                    // only once per scream. The cue is not played after the game
                                    // has been won or lost.
                                    if (Enemy[i].Frame == 7) {
                                        Enemy[i].Shake_Head = true;
                                        Enemy[i].Counter = 0;
                                        Enemy[i].Wait_Counter = 120;
                                        if (!Lose && !Win) MySoundBank.PlayCue("troll_scream");
                                    }
                                }
                                //SHAKE HEAD
                            } else {
                                //SPIT SMOKE PUFFS
                                if (MyMath.GetRandomInteger(0, 1) == 0) Enemy[i].Spit.Add(new star(image_blood_spray, particle.Flak, Enemy[i].Position + new Vector2(-129, -79), MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-135, -45))) * MyMath.Lerp(0, 3), new Color(255, 255, 255, 64), MyMath.Lerp(0.25f, 0.5f)));
                                // Both puff kinds spawn at the fixed offset (-129, -79) from the
                                // Troll's position. They go into the Troll's own Spit list, which
                                // Spit_Move updates at the top of each pass.
                                if (MyMath.GetRandomInteger(0, 1) == 0) Enemy[i].Spit.Add(new star(image_blood_spray, particle.Sparkle, Enemy[i].Position + new Vector2(-129, -79), MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-135, -45))) * MyMath.Lerp(0, 3), new Color(255, 255, 255, 64), 0.5f));
                                //DEC WAIT COUNTER
                                Enemy[i].Wait_Counter -= 1;
                                // The shake lasts 120 calls from the moment it began. Returning to
                                // Frame 4 lets the countdown above finish the scream.
                                if (Enemy[i].Wait_Counter <= 0) {
                                    Enemy[i].Shake_Head = false;
                                    Enemy[i].Frame = 4;
                                } else {
                                    //DO NOD ANIMATION...
                                    Enemy[i].Counter += 1;
                                    // The nod advances every six calls and cycles Frames 7, 6, 5,
                                    // 6 while Shake counts 0 to 3 and wraps.
                                    if (Enemy[i].Counter > 5) {
                                        Enemy[i].Counter = 0;
                                        Enemy[i].Shake += 1;
                                        if (Enemy[i].Shake == 4) Enemy[i].Shake = 0;
                                        if (Enemy[i].Shake == 0) Enemy[i].Frame = 7;
                                        else if (Enemy[i].Shake == 1) Enemy[i].Frame = 6;
                                        else if (Enemy[i].Shake == 2) Enemy[i].Frame = 5;
                                        else Enemy[i].Frame = 6;
                                    }
                                }
                            }
                        } else {
                            // A walking Troll steps its frames down every Counter_Max + 1 calls
                            // and wraps to Frame_Max once it goes below 0.
                            Enemy[i].Counter += 1;
                            if (Enemy[i].Counter > Enemy[i].Counter_Max) {
                                Enemy[i].Counter = 0;
                                Enemy[i].Frame -= 1;
                                if (Enemy[i].Frame < 0) Enemy[i].Frame = Enemy[i].Frame_Max;
                                // Frames 13 and 5 are the stomp frames. Each one sets Screen_Shake
                                // to 10 and plays the stomp cue, unless the game has been won or
                                // lost.
                                if (Enemy[i].Frame == 13 || Enemy[i].Frame == 5) 
                                {
                                    Screen_Shake = 10;
                                    if (!Lose && !Win) MySoundBank.PlayCue("troll_stomp");
                                    // Only a stomp on Frame 13 can start a scream, chosen at
                                    // random. Jumping to Frame 11 lines up with the scream
                                    // countdown above.
                                    if (Enemy[i].Frame == 13) {
                                        if (MyMath.GetRandomInteger(0, 1) == 0) {
                                            Enemy[i].Is_Screaming = true;
                                            Enemy[i].Shake_Head = false;
                                            Enemy[i].Frame = 11;
                                        }
                                    }
                                }
                            }
                            // The Troll only walks forward while it is not screaming, so each
                            // scream holds it in place.
                            Enemy_Nudge_Walk(i);
                        }
                    } else if (Enemy[i].Type == enemy_type.Fly) {
                        // Wings cycle on every call through Frames 0, 1, 2, 1, driven by Counter
                        // wrapping at 4.
                        Enemy[i].Counter += 1;
                        if (Enemy[i].Counter >= 4) Enemy[i].Counter = 0;
                        if (Enemy[i].Counter == 0) Enemy[i].Frame = 0;
                        else if (Enemy[i].Counter == 1) Enemy[i].Frame = 1;
                        else if (Enemy[i].Counter == 2) Enemy[i].Frame = 2;
                        else Enemy[i].Frame = 1;

                        // A Fly alternates between resting for Wait_Counter calls and flying for
                        // Fly_Counter calls. It uses no walk step and moves only by Direction and
                        // the level scroll.
                        if (Enemy[i].Wait_Counter > 0) Enemy[i].Wait_Counter -= 1;
                        else {
                            if (Enemy[i].Fly_Counter > 0) {
                                Enemy[i].Fly_Counter -= 1;
                                Enemy[i].Position += Enemy[i].Direction;
                                // The vertical clamp keeps the whole sprite between Y 72 and Y
                                // 648. A frame 40 high, for example, is centred between 92 and
                                // 628.
                                Enemy[i].Position.Y = MathHelper.Clamp(Enemy[i].Position.Y, 72 + (Enemy[i].Frames[0].Height / 2), 648 - (Enemy[i].Frames[0].Height / 2));
                            } else {
                                Enemy[i].Wait_Counter = Enemy[i].Wait_Counter_Max;

                                // The flight direction alternates on each rest. Odd legs take an
                                // angle between -135 and -45 degrees for 20 calls, and even legs
                                // take an angle between 45 and 135 degrees for 10 calls, both at
                                // the Fly's Speed.
                                Enemy[i].Fly_Forward = !Enemy[i].Fly_Forward;
                                if (Enemy[i].Fly_Forward) {
                                    Enemy[i].Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-135, -45))) * Enemy[i].Speed;
                                    Enemy[i].Fly_Counter_Max = 20;
                                } else {
                                    Enemy[i].Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(45, 135))) * Enemy[i].Speed;
                                    Enemy[i].Fly_Counter_Max = 10;
                                }
                                Enemy[i].Fly_Counter = Enemy[i].Fly_Counter_Max;
                            }
                        }
                    } else if (Enemy[i].Type == enemy_type.Plant && Enemy[i].Is_Growing) {
                        // Growth adds 0.001 per call, so a Plant starting from scale 0 needs about
                        // 1000 calls to reach full size. Only after that do its opening frames
                        // play.
                        if (Enemy[i].Grow_Scale < 1) Enemy[i].Grow_Scale += 0.001f;
                        else {
                            Enemy[i].Counter += 1;
                            if (Enemy[i].Counter >= 5) {
                                Enemy[i].Counter = 0;
                                Enemy[i].Frame += 1;
                                // The opening frames advance every five calls. Reaching Frame 3
                                // ends the growth and hands the Plant over to the normal walk
                                // cycle, starting from Frame_Max.
                                if (Enemy[i].Frame == 3) {
                                    Enemy[i].Is_Growing = false;
                                    Enemy[i].Frame = Enemy[i].Frame_Max;
                                }
                            }
                        }

                    } else if (Enemy[i].Type == enemy_type.Giant) {
                        // While Wait_Counter is above zero, the Giant neither animates nor walks.
                        // Any nudge still being applied below keeps running during that time.
                        if (Enemy[i].Wait_Counter > 0) Enemy[i].Wait_Counter -= 1;
                        else {
                            Enemy[i].Counter += 1;
                            if (Enemy[i].Counter > Enemy[i].Counter_Max) {
                                Enemy[i].Counter = 0;
                                Enemy[i].Frame -= 1;

                                // Frames 4 and 12 hold for 90 calls before the frame countdown
                                // resumes.
                                if (Enemy[i].Frame == 4 || Enemy[i].Frame == 12) Enemy[i].Wait_Counter = 90;
                                else if (Enemy[i].Frame < 0) Enemy[i].Frame = Enemy[i].Frame_Max;
                            }
                            // A Giant that is being nudged is moved only by the nudge easing
                            // below, not by its own walk.
                            if (!Enemy[i].Is_Nudged) Enemy_Nudge_Walk(i);
                        }

                        if (Enemy[i].Is_Nudged) {
                            // Position.X moves halfway to Nudge_X on each call. From X 100 toward
                            // 140 it goes 120, 130, 135, 137.5 and 138.75, and the nudge ends once
                            // the signed gap drops under 2. A target to the left gives a negative
                            // gap, so the nudge ends right after the first step.
                            Enemy[i].Position.X += (Enemy[i].Nudge_X - Enemy[i].Position.X) / 2;
                            if (Enemy[i].Nudge_X - Enemy[i].Position.X < 2) Enemy[i].Is_Nudged = false;
                        }
                    } else if (Enemy[i].Type == enemy_type.Eye || Enemy[i].Type == enemy_type.Goyle) {
                        // Eye and Goyle ping-pong through their frames, rising to Frame_Max and
                        // falling back to 0, instead of wrapping.
                        Enemy[i].Counter += 1;
                        if (Enemy[i].Counter > Enemy[i].Counter_Max) {
                            Enemy[i].Counter = 0;
                            if (Enemy[i].Anim_Up) {
                                Enemy[i].Frame -= 1;
                                if (Enemy[i].Frame < 0) {
                                    Enemy[i].Frame = 0;
                                    Enemy[i].Anim_Up = false;
                                }
                            } else {
                                Enemy[i].Frame += 1;
                                if (Enemy[i].Frame > Enemy[i].Frame_Max) {
                                    Enemy[i].Frame = Enemy[i].Frame_Max;
                                    Enemy[i].Anim_Up = true;
                                }
                            }
                        }
                        Enemy_Nudge_Walk(i);
                    } else if (Enemy[i].Type == enemy_type.Creeper) {
                        // A Creeper alternates between waiting 30 to 60 calls and running 10 to 20
                        // calls, with both lengths drawn at random. It only animates and walks
                        // while running.
                        if (!Enemy[i].Is_Running) {
                            Enemy[i].Wait_Counter -= 1;
                            if (Enemy[i].Wait_Counter <= 0) {
                                Enemy[i].Is_Running = true;
                                Enemy[i].Run_Counter_Max = MyMath.GetRandomInteger(10, 20);
                                Enemy[i].Run_Counter = Enemy[i].Run_Counter_Max;
                            }
                        } else {
                            Enemy[i].Run_Counter -= 1;
                            if (Enemy[i].Run_Counter <= 0) {
                                Enemy[i].Is_Running = false;
                                Enemy[i].Wait_Counter_Max = MyMath.GetRandomInteger(30, 60);
                                Enemy[i].Wait_Counter = Enemy[i].Wait_Counter_Max;
                            }
                            Enemy[i].Frame -= 1;
                            if (Enemy[i].Frame < 0) Enemy[i].Frame = Enemy[i].Frame_Max;
                            // As with the Giant, the walk step is skipped while the Creeper is
                            // being nudged. The halving step below works the same way.
                            if (!Enemy[i].Is_Nudged) Enemy_Nudge_Walk(i);
                        }

                        if (Enemy[i].Is_Nudged) {
                            Enemy[i].Position.X += (Enemy[i].Nudge_X - Enemy[i].Position.X) / 2;
                            if (Enemy[i].Nudge_X - Enemy[i].Position.X < 2) Enemy[i].Is_Nudged = false;
                        }
                    } else if (Enemy[i].Type == enemy_type.Jumper) {
                        // Jump_Counter counts down on the ground. Each jump starts with Gravity at
                        // -20 and gains 0.75 per call, so the Jumper rises for 27 calls, about 277
                        // units, before it turns and falls. It only walks while airborne.
                        if (!Enemy[i].Is_Jumping) {
                            Enemy[i].Jump_Counter -= 1;
                            if (Enemy[i].Jump_Counter <= 0) {
                                Enemy[i].Is_Jumping = true;
                                Enemy[i].Gravity = -20;
                            }
                        } else {
                            Enemy[i].Position.Y += Enemy[i].Gravity;
                            Enemy[i].Gravity += 0.75f;
                            if (Enemy[i].Position.Y > Enemy[i].Floor) {
                                Enemy[i].Position.Y = Enemy[i].Floor;
                                Enemy[i].Is_Jumping = false;
                                Enemy[i].Jump_Counter = Enemy[i].Jump_Counter_Max;
                            }
                            Enemy_Nudge_Walk(i);
                        }
                        // The frame depends on height above Floor. At 50 units up, Lerp(5, 0, 0.5)
                        // gives 2.5, which truncates to Frame 2. On the ground the frame is 5, and
                        // at 100 or more units up it clamps to 0.
                        Enemy[i].Frame = (int)MathHelper.Lerp(5, 0, (Enemy[i].Floor - Enemy[i].Position.Y) / 100);
                        Enemy[i].Frame = MathHelper.Clamp(Enemy[i].Frame, 0, 5);
                    } else {
                        // All remaining types, including a Plant that has finished growing, count
                        // their frames down, wrap to Frame_Max, and walk forward.
                        Enemy[i].Counter += 1;
                        if (Enemy[i].Counter > Enemy[i].Counter_Max) {
                            Enemy[i].Counter = 0;
                            Enemy[i].Frame -= 1;
                            if (Enemy[i].Frame < 0) Enemy[i].Frame = Enemy[i].Frame_Max;
                        }
                        Enemy_Nudge_Walk(i);
                    }

                    //UPDATE HIT BOX
                    if (Enemy[i].Type == enemy_type.Regular) {
                        // Each box is an axis-aligned BoundingBox with Z fixed at 0, built from
                        // offsets around the position that was updated this pass. These boxes are
                        // what the saw test below checks against.
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 40, Enemy[i].Position.Y - 60, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X - 6, Enemy[i].Position.Y + 55, 0);
                    } else if (Enemy[i].Type == enemy_type.Runner) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 12, Enemy[i].Position.Y - 60, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 21, Enemy[i].Position.Y + 57, 0);
                    } else if (Enemy[i].Type == enemy_type.Jumper) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 4, Enemy[i].Position.Y - 57, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 32, Enemy[i].Position.Y + 54, 0);
                    } else if (Enemy[i].Type == enemy_type.Sneaker) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 6, Enemy[i].Position.Y - 47, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 26, Enemy[i].Position.Y + 42, 0);
                    } else if (Enemy[i].Type == enemy_type.Creeper) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 57, Enemy[i].Position.Y - 41, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 29, Enemy[i].Position.Y + 41, 0);
                    } else if (Enemy[i].Type == enemy_type.Eye) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 38, Enemy[i].Position.Y - 31, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 39, Enemy[i].Position.Y + 45, 0);
                    } else if (Enemy[i].Type == enemy_type.Tree) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 33, Enemy[i].Position.Y - 37, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 42, Enemy[i].Position.Y + 94, 0);
                    } else if (Enemy[i].Type == enemy_type.Giant) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 48, Enemy[i].Position.Y - 153, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 33, Enemy[i].Position.Y + 145, 0);
                    } else if (Enemy[i].Type == enemy_type.Goyle) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 43, Enemy[i].Position.Y - 13, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 45, Enemy[i].Position.Y + 22, 0);
                    } else if (Enemy[i].Type == enemy_type.Plant) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 12, Enemy[i].Position.Y - 48, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 26, Enemy[i].Position.Y + 54, 0);
                    } else if (Enemy[i].Type == enemy_type.Mush) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 7, Enemy[i].Position.Y - 58, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 23, Enemy[i].Position.Y + 60, 0);
                    } else if (Enemy[i].Type == enemy_type.Gremlin) {
                        // The Gremlin, Skeleton, Knights and Troll also get a Miss_Box beside the
                        // Hit_Box. The saw test above accepts either box.
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 163, Enemy[i].Position.Y - 100, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 50, Enemy[i].Position.Y - 7, 0);
                        Enemy[i].Miss_Box.Min = new Vector3(Enemy[i].Position.X - 90, Enemy[i].Position.Y - 7, 0);
                        Enemy[i].Miss_Box.Max = new Vector3(Enemy[i].Position.X + 50, Enemy[i].Position.Y + 137, 0);
                    } else if (Enemy[i].Type == enemy_type.Skeleton) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 17, Enemy[i].Position.Y - 80, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 9, Enemy[i].Position.Y - 59, 0);
                        Enemy[i].Miss_Box.Min = new Vector3(Enemy[i].Position.X - 17, Enemy[i].Position.Y - 59, 0);
                        Enemy[i].Miss_Box.Max = new Vector3(Enemy[i].Position.X + 17, Enemy[i].Position.Y + 80, 0);
                    } else if (Enemy[i].Type == enemy_type.Fly) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 56, Enemy[i].Position.Y + 6, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 67, Enemy[i].Position.Y + 20, 0);
                    } else if (Enemy[i].Type == enemy_type.Spider) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 10, Enemy[i].Position.Y - 23, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 23, Enemy[i].Position.Y + 29, 0);
                    } else if (Enemy[i].Type == enemy_type.Knight_A) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 25, Enemy[i].Position.Y - 63, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 29, Enemy[i].Position.Y + 7, 0);
                        Enemy[i].Miss_Box.Min = new Vector3(Enemy[i].Position.X - 25, Enemy[i].Position.Y - 90, 0);
                        Enemy[i].Miss_Box.Max = new Vector3(Enemy[i].Position.X + 29, Enemy[i].Position.Y + 84, 0);
                    } else if (Enemy[i].Type == enemy_type.Knight_B) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 29, Enemy[i].Position.Y - 48, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 25, Enemy[i].Position.Y + 23, 0);
                        Enemy[i].Miss_Box.Min = new Vector3(Enemy[i].Position.X - 29, Enemy[i].Position.Y - 74, 0);
                        Enemy[i].Miss_Box.Max = new Vector3(Enemy[i].Position.X + 25, Enemy[i].Position.Y + 100, 0);
                    } else if (Enemy[i].Type == enemy_type.Knight_C) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 8, Enemy[i].Position.Y - 87, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 46, Enemy[i].Position.Y - 58, 0);
                        Enemy[i].Miss_Box.Min = new Vector3(Enemy[i].Position.X - 8, Enemy[i].Position.Y - 58, 0);
                        Enemy[i].Miss_Box.Max = new Vector3(Enemy[i].Position.X + 46, Enemy[i].Position.Y + 80, 0);
                    } else if (Enemy[i].Type == enemy_type.Troll) {
                        Enemy[i].Hit_Box.Min = new Vector3(Enemy[i].Position.X - 61, Enemy[i].Position.Y - 110, 0);
                        Enemy[i].Hit_Box.Max = new Vector3(Enemy[i].Position.X + 64, Enemy[i].Position.Y + 139, 0);
                        // The Troll's Miss_Box sits on top of its Hit_Box and shares the edge at Y
                        // - 110 with it.
                        Enemy[i].Miss_Box.Min = new Vector3(Enemy[i].Position.X - 61, Enemy[i].Position.Y - 182, 0);
                        Enemy[i].Miss_Box.Max = new Vector3(Enemy[i].Position.X + 64, Enemy[i].Position.Y - 110, 0);
                    }

                    //SAW HIT DETECTION
                    for (int j = 0; j < Saw.Count; j++) {
                        // A saw counts as touching when its circle meets the Hit_Box, or, for
                        // the Gremlin, Skeleton, the three Knights and the Troll, their Miss_Box
                        // too. A saw is ignored once dead, and the enemy is ignored while
                        // Saw_Counter is above zero. Without that counter one saw would hit the
                        // same enemy on every frame it overlaps.
                        if (!Saw[j].Is_Dead && Enemy[i].Saw_Counter == 0 && (Saw[j].Hit_Circle.Intersects(Enemy[i].Hit_Box) || ((Enemy[i].Type == enemy_type.Gremlin || Enemy[i].Type == enemy_type.Skeleton || Enemy[i].Type == enemy_type.Knight_A || Enemy[i].Type == enemy_type.Knight_B || Enemy[i].Type == enemy_type.Knight_C || Enemy[i].Type == enemy_type.Troll) && Saw[j].Hit_Circle.Intersects(Enemy[i].Miss_Box)))) {
                            // Flaming saws pass 5 rather than 1 as the last argument to Enemy_Hit.
                            if (Saw[j].Is_Flaming) Enemy_Hit(-1, i, 5);
                            else Enemy_Hit(-1, i, 1);
                            // Setting Saw_Counter to its maximum blocks every other saw from
                            // hitting this enemy until the counter has run down, including the
                            // later saws in this same loop. Black_Counter is restarted at the same
                            // time.
                            Enemy[i].Black_Counter = Enemy[i].Black_Counter_Max;
                            Enemy[i].Saw_Counter = Enemy[i].Saw_Counter_Max;
                            Vector2 direction = MyMath.PointTo(Saw[j].Position, Enemy[i].Position);
                            // Ten sparkles burst from a point 50 units along the line from the saw
                            // toward the enemy. They spread up to 45 degrees either side of that
                            // line, at speeds from 0 to 10, in the enemy's blood colour.
                            for (int k = 0; k < 10; k++) Blood.Add(new star(image_blood_spray, particle.Sparkle, Saw[j].Position + direction * 50, MyMath.GetVector(MyMath.GetAngle(direction) + MathHelper.ToRadians(MyMath.GetRandomInteger(-45, 45))) * MyMath.Lerp(0, 10), Enemy[i].Blood_Colour, 1));
                            MySoundBank.PlayCue("saw_cut");
                        }
                    }
                }
                //CHECK ESCAPE
                if (i > -1 && (Enemy[i].Position.X < -Enemy[i].Frames[0].Width / 2 || Enemy[i].Position.Y > 720 + Enemy[i].Frames[0].Height / 2)) {
                    // An enemy escapes by passing half a frame-width beyond the left edge, or half
                    // a frame-height below Y 720. The widths and heights use integer division, so
                    // a width of 81 gives a limit of -40. Dying enemies are removed the same way
                    // but do not create an Escape entry.
                    if (Enemy[i].Position.Y > 720 + Enemy[i].Frames[0].Height / 2) {
                        // Y is pinned one unit past the bottom limit just before the enemy is
                        // removed.
                        Enemy[i].Position.Y = 720 + Enemy[i].Frames[0].Height / 2 + 1;
                        // An Escape entry takes the enemy's first frame and its Damage. None is
                        // created once the game is won or lost, and in the tutorial only at stage
                        // 6.
                        if (!Lose && !Win && !Enemy[i].Is_Dying && (!Tutorial.Active || Tutorial.Stage == 6)) Escape.Add(new escape(Enemy[i].Frames[0], Enemy[i].Damage));
                        // The tutorial note on escapes appears once. Know_Escape blocks it on
                        // later escapes, and it only appears while no super is active.
                        if (Tutorial.Active && Tutorial.Stage == 6 && !Tutorial.Know_Escape && Super.Type == super_type.None && !Enemy[i].Is_Dying) {
                            Tutorial.Know_Escape = true;
                            Tutorial.Showing_Escape = true;
                            // The two lines are stacked one sdg bar height apart. With a bar 40
                            // high they sit at Y 182 and Y 222.
                            Message.Add(new message("YOUR LIFE WILL BE LOWERED IF AN ENEMY ESCAPES", 122 + image_sdg_bar.Height / 2 + image_sdg_bar.Height, Color.White));
                            Message.Add(new message("THE GAME IS OVER IF YOUR LIFE REACHES ZERO", 122 + image_sdg_bar.Height / 2 + image_sdg_bar.Height * 2, Color.White));
                            
                        }
                        // The same i-- pairing as the death removals keeps the next enemy from
                        // being skipped.
                        Enemy.RemoveAt(i);
                        i--;
                    } else {
                        // A left-edge escape adds the same Escape entry. Unlike the bottom case,
                        // its tutorial note does not require the enemy to be alive.
                        if (!Lose && !Win && !Enemy[i].Is_Dying && (!Tutorial.Active || Tutorial.Stage == 6)) Escape.Add(new escape(Enemy[i].Frames[0], Enemy[i].Damage));
                        if (Tutorial.Active && Tutorial.Stage == 6 && !Tutorial.Know_Escape && Super.Type == super_type.None) {
                            Tutorial.Know_Escape = true;
                            Tutorial.Showing_Escape = true;
                            Message.Add(new message("YOUR LIFE WILL BE LOWERED IF AN ENEMY ESCAPES", 122 + image_sdg_bar.Height / 2 + image_sdg_bar.Height, Color.White));
                            Message.Add(new message("THE GAME IS OVER IF YOUR LIFE REACHES ZERO", 122 + image_sdg_bar.Height / 2 + image_sdg_bar.Height * 2, Color.White));
                        }
                        // Removal happens whether or not an Escape entry was added, so off-screen
                        // enemies never stay in the list.
                        Enemy.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
    }
}
