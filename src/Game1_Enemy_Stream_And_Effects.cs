/*
 * Spawns enemies, moves single enemies and runs short-lived visual effects, all through fields
 * shared across the Game1 partial class. Enemy_Stream adds enemies in one of two ways: a survival
 * timer that picks random types, or a level layout read one column every 30 ticks. Each new enemy
 * is appended, then given its textures by Enemy_Define_Textures, then placed. The list is then
 * re-sorted by depth. Each effect list has a Move method that ages, moves and removes items, and a
 * Draw method that fades them by their remaining life.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Ranger
{
    public partial class Game1 : Game
    {
		/************************************************************************/
		/* Monsters                                                             */
		/************************************************************************/

        private void Enemy_Stream()
        {
            // Spawning pauses after a win or loss, during the elf intro, during early tutorial
            // stages (below 5) and while any super move is active.
            if (!Lose && !Win && !Elf.Intro && (!Tutorial.Active || Tutorial.Stage >= 5) && (Super.Type == super_type.None))
            {
                // Survival mode runs on levels above 0. Otherwise enemies come from the Pit layout
                // built for the current level.
                if (Survival.Active & (Level.Num > 0))
                {
					// Counter climbs to Counter_Max and sets how far the enemy mix has advanced.
					// Once it is full, each later tick tightens the spawn interval instead.
					if (Survival.Counter < Survival.Counter_Max)
					{
						Survival.Counter += 1;
					}
					else
					{
						if (Survival.Hardcore)
						{
							// Hardcore mode refills Enemies with a new random ordering of the
							// indices 0..Length-1. Each pick is drawn from the indices not yet
							// used, so no index appears twice. The counter then restarts and the
							// interval bounds shrink to 70%.
							List<int> temp = new List<int>();
							for (int i = 0; i < Survival.Enemies.Length; i += 1)
							{
								temp.Add(i);
							}
							for (int i = 0; i < Survival.Enemies.Length; i += 1)
							{
								RND = MyMath.GetRandomInteger(0, temp.Count - 1);
								Survival.Enemies[i] = temp[RND];
								temp.RemoveAt(RND);
							}
							Survival.Counter = 0;
							Survival.MIN *= 0.7f;
							Survival.MAX *= 0.7f;
						}
						else
						{
							// Normal mode trims both interval bounds by 0.002 per tick once
							// Counter is full, while they stay positive.
							if (Survival.MIN > 0) Survival.MIN -= 0.002f;
							if (Survival.MAX > 0) Survival.MAX -= 0.002f;
						}
					}
					Survival.Create -= 1;
					if (Survival.Hardcore)
					{
						// Hardcore mode also counts down to a forced troll. Setting Create to 0
						// makes the troll spawn on this same tick.
						Survival.Troll_Counter -= 1;
						if (Survival.Troll_Counter <= 0)
						{
							Survival.Troll_Counter = Survival.Troll_Counter_Max;
							Survival.Troll = true;
							Survival.Create = 0;
						}
					}
					if (Survival.Create <= 0)
					{
						{
							// The next delay is drawn between the truncated MIN and MAX.
							Survival.Create_Max = MyMath.GetRandomInteger((int)Survival.MIN, (int)Survival.MAX);
							Survival.Create = Survival.Create_Max;
						}
						if (Survival.Hardcore)
						{
							if (Survival.Troll)
							{
								Survival.Troll = false;
								Enemy.Add(new enemy(enemy_type.Troll));
							}
							else
							{
								// HI slides from 3 to 17 as Counter approaches Counter_Max, and LO
								// trails it by 3. At the start the pick comes from slots 0..3 of
								// the shuffled Enemies; at the end it comes from slots 14..17.
								Survival.HI = (int)MathHelper.Lerp(3, 17, Survival.Counter / Survival.Counter_Max);
								Survival.LO = Survival.HI - 3;
								Enemy.Add(new enemy((enemy_type)Survival.Enemies[MyMath.GetRandomInteger(Survival.LO, Survival.HI)]));
							}
						}
						else Enemy.Add(new enemy((enemy_type)MyMath.GetRandomInteger(0, (int)MathHelper.Lerp(0, 18, Survival.Counter / Survival.Counter_Max))));
						// This must run straight after Add. It sets Frames on the last list
						// element, and the placement below reads Frames[0] for the sprite size.
						Enemy_Define_Textures();
						// Mush and Spider start half a sprite above the top edge. They get a fixed
						// Z of 720, so the depth sort puts them after ground enemies.
						if (Enemy[Enemy.Count - 1].Type == enemy_type.Mush || Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
						{
							Enemy[Enemy.Count - 1].Position.Y = -Enemy[Enemy.Count - 1].Frames[0].Height / 2;
							Enemy[Enemy.Count - 1].Z = 360 + 360;
						}
						else
						{
							// Eye, Fly and Goyle spawn in the upper band, from 72 to 360, with
							// their sprite kept fully inside it. Every other type spawns in the
							// lower band, from 360 to 648.
							if (Enemy[Enemy.Count - 1].Type == enemy_type.Eye || Enemy[Enemy.Count - 1].Type == enemy_type.Fly ||
								Enemy[Enemy.Count - 1].Type == enemy_type.Goyle)
								Enemy[Enemy.Count - 1].Position.Y = MyMath.GetRandomInteger(
									72 + Enemy[Enemy.Count - 1].Frames[0].Height / 2,
									(360 - Enemy[Enemy.Count - 1].Frames[0].Height / 2));
							else
								Enemy[Enemy.Count - 1].Position.Y = MyMath.GetRandomInteger(
									360 - Enemy[Enemy.Count - 1].Frames[0].Height / 2,
									648 - Enemy[Enemy.Count - 1].Frames[0].Height / 2);
							// Z is the sprite's bottom edge. Sorting by it draws lower enemies
							// over higher ones.
							Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
						}
						// Floor is set per type. Eye and Goyle get 360 below their spawn height.
						// Mush, Fly and Spider get the screen bottom plus one sprite height. All
						// other types get their spawn height.
						if (Enemy[Enemy.Count - 1].Type == enemy_type.Eye || Enemy[Enemy.Count - 1].Type == enemy_type.Goyle)
							Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y + 360;
						else if (Enemy[Enemy.Count - 1].Type == enemy_type.Mush || Enemy[Enemy.Count - 1].Type == enemy_type.Fly ||
							Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
							Enemy[Enemy.Count - 1].Floor = 720 + Enemy[Enemy.Count - 1].Frames[0].Height;
						else Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
						// Plants appear somewhere in the right half, Mush and Spider in a middle
						// strip, and all others enter just past the right edge.
						if (Enemy[Enemy.Count - 1].Type == enemy_type.Plant)
							Enemy[Enemy.Count - 1].Position.X = MyMath.GetRandomInteger(640, 1280);
						else if (Enemy[Enemy.Count - 1].Type == enemy_type.Mush || Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
							Enemy[Enemy.Count - 1].Position.X = MyMath.GetRandomInteger(425, 855);
						else Enemy[Enemy.Count - 1].Position.X = 1280 + Enemy[Enemy.Count - 1].Frames[0].Width / 2;
						// The sort comes last because, after it, the newest enemy may no longer
						// sit at index Count - 1.
						Enemy.Sort(delegate(enemy e1, enemy e2)
						{
							return e1.Z.CompareTo(e2.Z);
						});

						// While fewer enemies are alive than the total of powerup slots 1 to 4,
						// the next spawn delay is halved. Otherwise there is a 1 in Powerup_Chance
						// roll to queue a powerup.
						if (Living_Enemies < Elf.Powerups[1] + Elf.Powerups[2] +
							Elf.Powerups[3] + Elf.Powerups[4])
							Survival.Create /= 2;
						else
							if (MyMath.GetRandomInteger(1, Powerup_Chance) == 1) Powerup_Cue += 1;
					}
                }
                else
                {
                    // The level layout advances one Pit column every 30 ticks, and each column
                    // lists the monsters for that step.
                    Enemy_Tick += 1;
                    if (Enemy_Tick >= 30)
                    {
                        Enemy_Tick = 0;
                        // Enemy_Second stops at the last column of Image_Level. Reaching it ends
                        // the level, or the tutorial.
                        if (Enemy_Second < Image_Level.Width - 1)
                        {
                            Enemy_Second += 1;
							for (int i = 0; i < Pit[Enemy_Second].Monster.Count; i += 1)
							{
								// Layout Y is a percent of the playfield, with 0 at the bottom.
								// For example, Y = 50 with a 100-pixel sprite gives Lerp(598, 122,
								// 0.5) = 360. Mush and Spider ignore Y and start above the screen.
								Enemy.Add(new enemy((enemy_type)Pit[Enemy_Second].Monster[i].Type));
								Enemy_Define_Textures();
								if (Enemy[Enemy.Count - 1].Type == enemy_type.Mush || Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
									Enemy[Enemy.Count - 1].Position.Y = -Enemy[Enemy.Count - 1].Frames[0].Height / 2;
								else
									Enemy[Enemy.Count - 1].Position.Y = MathHelper.Lerp(648 - Enemy[Enemy.Count - 1].Frames[0].Height / 2,
										72 + Enemy[Enemy.Count - 1].Frames[0].Height / 2, Pit[Enemy_Second].Monster[i].Y / 100f);
								// Unlike the survival path, the depth here also adds the value of
								// MyMath.Lerp(-1, 1).
								if (Enemy[Enemy.Count - 1].Type == enemy_type.Mush || Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
									Enemy[Enemy.Count - 1].Z = 360 + 360 + MyMath.Lerp(-1, 1);
								else
									Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2 + MyMath.Lerp(-1, 1);
								if (Enemy[Enemy.Count - 1].Type == enemy_type.Eye || Enemy[Enemy.Count - 1].Type == enemy_type.Goyle)
									Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y + 360;
								else if (Enemy[Enemy.Count - 1].Type == enemy_type.Mush || Enemy[Enemy.Count - 1].Type == enemy_type.Fly || Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
									Enemy[Enemy.Count - 1].Floor = 720 + Enemy[Enemy.Count - 1].Frames[0].Height;
								else Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
								// Layout X is a percent of screen width. For example, 25 places
								// the enemy at x = 320.
								if (Enemy[Enemy.Count - 1].Type == enemy_type.Plant || Enemy[Enemy.Count - 1].Type == enemy_type.Mush || Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
									Enemy[Enemy.Count - 1].Position.X = Pit[Enemy_Second].Monster[i].X / 100f * 1280f;
								else Enemy[Enemy.Count - 1].Position.X = 1280 + Enemy[Enemy.Count - 1].Frames[0].Width / 2;
							}
							// The sort and the powerup roll happen only for columns that actually
							// added monsters.
							if (Pit[Enemy_Second].Monster.Count > 0)
							{
								Enemy.Sort(delegate(enemy e1, enemy e2)
								{
									return e1.Z.CompareTo(e2.Z);
								});
							    if (MyMath.GetRandomInteger(1, Powerup_Chance) == 1) Powerup_Cue += 1;
							}
                        }
                        else
                        {
							// Outside the tutorial, the end of the layout moves on to the next
							// level. The tutorial's ending instead waits until no enemies are
							// alive.
							if (!Tutorial.Active || !Tutorial.Ending) Next_Level();
							else
							{
								if (Tutorial.Ending & (Living_Enemies == 0))
								{
									// Stage 6 is still at least 5, so the spawning guard above
									// stays open. From then on, Level.Num decides whether this
									// method runs the survival path or the layout path.
									Tutorial.Stage = 6;
									Tutorial.Ending = false;
									Powerup_Cue = 0;
                                    // Powerup slots 1 to 4 and the score, kill, hit and chain
                                    // counters go back to zero for the next stage.
                                    for (int i = 1; i < 5; i += 1) Elf.Powerups[i] = 0;
									Powerup = new List<powerup>();
									Elf.Score = 0;
                                    Update_Score_Display(0);
                                    Elf.Kills = 0;
                                    Elf.Kills_Display = "0000";
                                    Elf.Hits = 0;
                                    Elf.Chain_Time = 0;
									Message.Add(new message("DO NOT LET ANY ENEMIES ESCAPE!", 360, 180, Color.White));
									// This seeds the survival spawn timer at 120 ticks.
									Survival.Create_Max = 120;
									Survival.Create = Survival.Create_Max;
									Music_Tutorial.Stop(AudioStopOptions.Immediate);
									// A fresh cue replaces the stopped one, because a cue that has
									// been stopped cannot be played again.
									Music_Tutorial = MySoundBank.GetCue("tutorial");
								}
							}
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always works on the last enemy in the list, so callers must run it right after Enemy.Add
        /// and before any sort. Every enemy of one type shares the same frame and death texture
        /// arrays. Types with a single death animation set only Death1.
        /// </summary>
        private void Enemy_Define_Textures()
        {
            // Plants are reset to their first frame.
            if (Enemy[Enemy.Count - 1].Type == enemy_type.Plant) Enemy[Enemy.Count - 1].Frame = 0;

            if (Enemy[Enemy.Count - 1].Type == enemy_type.Regular)
            {
                Enemy[Enemy.Count - 1].Death1 = image_goblin_death1;
                Enemy[Enemy.Count - 1].Death2 = image_goblin_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_goblin.Length];
                Enemy[Enemy.Count - 1].Frames = image_goblin;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Runner)
            {
                Enemy[Enemy.Count - 1].Death1 = image_runner_death1;
                Enemy[Enemy.Count - 1].Death2 = image_runner_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_runner.Length];
                Enemy[Enemy.Count - 1].Frames = image_runner;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Jumper)
            {
                Enemy[Enemy.Count - 1].Death1 = image_jumper_death1;
                Enemy[Enemy.Count - 1].Death2 = image_jumper_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_jumper.Length];
                Enemy[Enemy.Count - 1].Frames = image_jumper;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Sneaker)
            {
                Enemy[Enemy.Count - 1].Death1 = image_sneaker_death1;
                Enemy[Enemy.Count - 1].Death2 = image_sneaker_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_sneaker.Length];
                Enemy[Enemy.Count - 1].Frames = image_sneaker;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Creeper)
            {
                Enemy[Enemy.Count - 1].Death1 = image_creeper_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_creeper.Length];
                Enemy[Enemy.Count - 1].Frames = image_creeper;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Eye)
            {
                Enemy[Enemy.Count - 1].Death1 = image_eye_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_eye.Length];
                Enemy[Enemy.Count - 1].Frames = image_eye;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Tree)
            {
                Enemy[Enemy.Count - 1].Death1 = image_tree_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_tree.Length];
                Enemy[Enemy.Count - 1].Frames = image_tree;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Giant)
            {
                Enemy[Enemy.Count - 1].Death1 = image_giant_death1;
                Enemy[Enemy.Count - 1].Death2 = image_giant_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_giant.Length];
                Enemy[Enemy.Count - 1].Frames = image_giant;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Goyle)
            {
                Enemy[Enemy.Count - 1].Death1 = image_goyle_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_goyle.Length];
                Enemy[Enemy.Count - 1].Frames = image_goyle;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Plant)
            {
                Enemy[Enemy.Count - 1].Death1 = image_plant_death1;
                Enemy[Enemy.Count - 1].Death2 = image_plant_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_plant.Length];
                Enemy[Enemy.Count - 1].Frames = image_plant;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Mush)
            {
                Enemy[Enemy.Count - 1].Death1 = image_mush_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_mush.Length];
                Enemy[Enemy.Count - 1].Frames = image_mush;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Gremlin)
            {
                Enemy[Enemy.Count - 1].Death1 = image_gremlin_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_gremlin.Length];
                Enemy[Enemy.Count - 1].Frames = image_gremlin;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Skeleton)
            {
                Enemy[Enemy.Count - 1].Death1 = image_skeleton_death1;
                Enemy[Enemy.Count - 1].Death2 = image_skeleton_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_skeleton.Length];
                Enemy[Enemy.Count - 1].Frames = image_skeleton;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Fly)
            {
                Enemy[Enemy.Count - 1].Death1 = image_fly_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_fly.Length];
                Enemy[Enemy.Count - 1].Frames = image_fly;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Spider)
            {
                Enemy[Enemy.Count - 1].Death1 = image_spider_death;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_spider.Length];
                Enemy[Enemy.Count - 1].Frames = image_spider;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Knight_A)
            {
                Enemy[Enemy.Count - 1].Death1 = image_knight_A_death1;
                Enemy[Enemy.Count - 1].Death2 = image_knight_A_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_knight_A.Length];
                Enemy[Enemy.Count - 1].Frames = image_knight_A;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Knight_B)
            {
                Enemy[Enemy.Count - 1].Death1 = image_knight_B_death1;
                Enemy[Enemy.Count - 1].Death2 = image_knight_B_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_knight_B.Length];
                Enemy[Enemy.Count - 1].Frames = image_knight_B;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Knight_C)
            {
                Enemy[Enemy.Count - 1].Death1 = image_knight_C_death1;
                Enemy[Enemy.Count - 1].Death2 = image_knight_C_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_knight_C.Length];
                Enemy[Enemy.Count - 1].Frames = image_knight_C;
            }
            else if (Enemy[Enemy.Count - 1].Type == enemy_type.Troll)
            {
                Enemy[Enemy.Count - 1].Death1 = image_troll_death1;
                Enemy[Enemy.Count - 1].Death2 = image_troll_death2;
                Enemy[Enemy.Count - 1].Frames = new Texture2D[image_troll.Length];
                Enemy[Enemy.Count - 1].Frames = image_troll;
            }
        }

        /// <summary>
        /// While nudged, X moves half of the remaining gap toward Nudge_X each tick. For example,
        /// from 100 toward 140 it goes 120, 130, 135, 137.5, then 138.75, where the gap of 1.25
        /// falls below 2 and the nudge ends. The test uses the signed gap, so a target to the left
        /// ends the nudge after one step.
        /// </summary>
        private void Enemy_Nudge_Walk(int e)
        {
            if (Enemy[e].Is_Nudged) { Enemy[e].Position.X += (Enemy[e].Nudge_X - Enemy[e].Position.X) / 2; if (Enemy[e].Nudge_X - Enemy[e].Position.X < 2f) Enemy[e].Is_Nudged = false; }
            else
            {
                // Mush and Spider fall straight down. All other types walk left, except during
                // tutorial stages up to 2, where they hold still.
                if (Enemy[e].Type == enemy_type.Mush || Enemy[e].Type == enemy_type.Spider) Enemy[e].Position.Y += Enemy[e].Speed;
                else if (!Tutorial.Active || Tutorial.Stage > 2) Enemy[e].Position.X -= Enemy[e].Speed;
            }
        }
        
        /************************************************************************/
        /* Effects                                                              */
        /************************************************************************/

		private void Trail_Move()
		{
			// Removing an item steps i back, so the element that slides into slot i is not
			// skipped. Every Move method below uses the same pattern.
			for (int i = 0; i < Trail.Count; i += 1)
			{
				// Light-green trails spin fastest when fresh, up to 10 degrees per tick, and slow
				// to 0 as their life runs out.
				if (Trail[i].Colour == Color.LightGreen)
					Trail[i].Rotation += MathHelper.ToRadians(MathHelper.Lerp(0, 10, Trail[i].Life / Trail[i].Life_Max));
				Trail[i].Life -= 1;
				if (Trail[i].Life <= 0)
				{
					Trail.RemoveAt(i);
					i -= 1;
				}
			}
		}

		private void Trail_Draw()
		{
			// Only light-green trails, arrow trails and chakram or scythe trails are drawn here.
			// Any other trail is aged by Trail_Move but never drawn.
			for (int i = 0; i < Trail.Count; i += 1)
			{
				if (Trail[i].Colour == Color.LightGreen)
				{
                    // When All_Color is black, the trail is drawn as a black shape that keeps only
                    // its fading alpha.
                    if (All_Color == Color.Black) spriteBatch.Draw(Trail[i].Image, Trail[i].Position, null, new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(0, 255, Trail[i].Life / Trail[i].Life_Max)), Trail[i].Rotation, new Vector2(Trail[i].Image.Width / 2, Trail[i].Image.Height / 2), 1f, SpriteEffects.None, 0);
                    else spriteBatch.Draw(Trail[i].Image, Trail[i].Position, null, new Color(Trail[i].Colour.R, Trail[i].Colour.G, Trail[i].Colour.B, (byte)MathHelper.Lerp(0, 255, Trail[i].Life / Trail[i].Life_Max)), Trail[i].Rotation, new Vector2(Trail[i].Image.Width / 2, Trail[i].Image.Height / 2), 1f, SpriteEffects.None, 0);
				}
				else if (Trail[i].Image == image_arrow_trail)
				{
                    // Arrow trails fade from alpha 64 rather than 255, so they stay faint.
                    if (All_Color == Color.Black) spriteBatch.Draw(Trail[i].Image, Trail[i].Position, null, new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(0, 64, Trail[i].Life / Trail[i].Life_Max)), Trail[i].Rotation, new Vector2(Trail[i].Image.Width / 2, Trail[i].Image.Height / 2), 1f, SpriteEffects.None, 0);
                    else spriteBatch.Draw(Trail[i].Image, Trail[i].Position, null, new Color(Trail[i].Colour.R, Trail[i].Colour.G, Trail[i].Colour.B, (byte)MathHelper.Lerp(0, 64, Trail[i].Life / Trail[i].Life_Max)), Trail[i].Rotation, new Vector2(Trail[i].Image.Width / 2, Trail[i].Image.Height / 2), 1f, SpriteEffects.None, 0);
				}
				else if (Trail[i].Image == image_chakram || Trail[i].Image == image_scythe)
				{
					// While Life is above 50 and the game is not paused, chakram and scythe trails
					// shake by up to 2 pixels on each axis.
					if (Trail[i].Life > 50 && !Pause) spriteBatch.Draw(Trail[i].Image, Trail[i].Position + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)),
						null, new Color(Trail[i].Colour.R, Trail[i].Colour.G, Trail[i].Colour.B, (byte)MathHelper.Lerp(0, 255, Trail[i].Life / Trail[i].Life_Max)),
						Trail[i].Rotation, new Vector2(Trail[i].Image.Width / 2, Trail[i].Image.Height / 2), 1, SpriteEffects.None, 0);
					else spriteBatch.Draw(Trail[i].Image, Trail[i].Position, null, new Color(Trail[i].Colour.R, Trail[i].Colour.G, Trail[i].Colour.B, (byte)MathHelper.Lerp(0, 255, Trail[i].Life / Trail[i].Life_Max)),
						Trail[i].Rotation, new Vector2(Trail[i].Image.Width / 2, Trail[i].Image.Height / 2), 1, SpriteEffects.None, 0);
				}
			}
		}

		private void Vortex_Move()
		{
			for (int i = 0; i < Vortex.Count; i += 1)
			{
				// The target is recomputed every tick from the elf's position and angle. It is 60
				// pixels along the facing and 13 pixels along the angle 90 degrees less, so
				// particles follow the elf as it moves.
				Vortex[i].Destination = Elf.Position +
					MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 +
					MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60;
				// The step is PointTo scaled by 10. The rotation is taken after the move, so it
				// points along the remaining path.
				Vortex[i].Direction = MyMath.PointTo(Vortex[i].Position, Vortex[i].Destination) * 10;
				Vortex[i].Position += Vortex[i].Direction;
				Vortex[i].Rotation = MyMath.GetAngle(MyMath.PointTo(Vortex[i].Position, Vortex[i].Destination));

				// A particle is removed once it is within 10 units of its target.
				if (Vector2.Distance(Vortex[i].Position, Vortex[i].Destination) < 10)
				{
					Vortex.RemoveAt(i);
					i -= 1;
				}
			}
		}

		private void Vortex_Draw()
		{
			for (int i = 0; i < Vortex.Count; i += 1)
			{
				// Alpha rises as the particle nears its target. It is 255 at the target and 0 at
				// Distance_Max away.
				spriteBatch.Draw(image_vortex, Vortex[i].Position, null,
					new Color(Vortex[i].Colour.R, Vortex[i].Colour.G, Vortex[i].Colour.B, (byte)MathHelper.Lerp(255, 0, Vector2.Distance(Vortex[i].Position,
					Vortex[i].Destination) / Vortex[i].Distance_Max)),
					Vortex[i].Rotation, new Vector2(image_vortex.Width / 2, image_vortex.Height / 2), 1f, SpriteEffects.None, 0f);
			}
		}

		private void Vortex_Add(Vector2 position, Vector2 destination, Color colour)
		{
			for (int i = 0; i < 20; i += 1)
			{
				// The position argument is overwritten. Each of the 20 particles starts at a
				// random whole-degree angle around the destination, at a distance taken from
				// MyMath.Lerp(1, 200).
				position = destination + MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) * MyMath.Lerp(1, 200);
				Vortex.Add(new vortex(position, destination, colour));
			}
		}

		private void Lightning_Move()
		{
			for (int i = 0; i < Lightning.Count; i += 1)
			{
				// Flash and Timer count down separately. The flash can end before the bolt does.
				if (Lightning[i].Flash > 0) Lightning[i].Flash -= 1;
				Lightning[i].Timer -= 1;
				if (Lightning[i].Timer <= 0)
				{
					Lightning.RemoveAt(i);
					i -= 1;
				}
			}
		}

		private void Lightning_Draw()
		{
			for (int i = 0; i < Lightning.Count; i += 1)
			{
				// The flash is a white rectangle over the whole 1280x720 screen, fading as Flash
				// drops to 0.
				if (Lightning[i].Flash > 0) spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0, 255, Lightning[i].Flash / Lightning[i].Flash_Max)));
				// The bolt's X shakes by up to 2 pixels. Its Y sinks from 360 to 370 as Timer runs
				// out.
				spriteBatch.Draw(image_lightning, new Vector2(Lightning[i].X + MyMath.GetRandomInteger(-2, 2), MathHelper.Lerp(370, 360, Lightning[i].Timer / Lightning[i].Timer_Max)),
					null, Color.White, 0f, new Vector2(image_lightning.Width / 2, image_lightning.Height / 2), 1f, SpriteEffects.None, 0);
			}
		}

		private void Fire_Move()
		{
			for (int i = 0; i < Fire.Count; i += 1)
			{
				// Colour is an index into Fire_Color that advances each time Counter reaches
				// Life_Max / 5, and it stops at 4. For example, with Life_Max 50 it steps every 10
				// ticks and reaches 4 after 40 ticks.
				if (Fire[i].Colour < 4)
				{
					Fire[i].Counter += 1;
					if (Fire[i].Counter == Fire[i].Life_Max / 5)
					{
						Fire[i].Counter = 0;
						Fire[i].Colour += 1;
					}
				}
				Fire[i].Position += Fire[i].Direction;
				// Spin in degrees per tick drops from 20 to 0 over the particle's life. Fire_Draw
				// converts the angle to radians.
				Fire[i].Rotation += MathHelper.Lerp(0, 20, Fire[i].Life / Fire[i].Life_Max);
				Fire[i].Life -= 1;
				if (Fire[i].Life <= 0)
				{
					Fire.RemoveAt(i);
					i -= 1;
				}
			}
		}

		private void Fire_Draw()
		{
			for (int i = 0; i < Fire.Count; i += 1)
			{
				// Only colour indices 0 to 3 are drawn, so Fire_Color needs at least five entries.
				// With Life_Max 50, the last 10 ticks at index 4 are invisible. The tint blends
				// toward the next colour across each step, and the scale grows from 0.5 to Scale
				// as the particle ages.
				if (Fire[i].Colour < 3 || (Fire[i].Colour == 3 && Fire[i].Counter < Fire[i].Life_Max / 5))
				    spriteBatch.Draw(image_fire, Fire[i].Position, null, Color.Lerp(Fire_Color[Fire[i].Colour], Fire_Color[Fire[i].Colour + 1],
				    Fire[i].Counter / (Fire[i].Life_Max / 5)), MathHelper.ToRadians(Fire[i].Rotation), new Vector2(image_fire.Width / 2, image_fire.Height / 2),
				    MathHelper.Lerp(Fire[i].Scale, 0.5f, Fire[i].Life / Fire[i].Life_Max), SpriteEffects.None, 0);
			}
		}

		/// <summary>
		/// Fire2 runs the same stepping, motion, spin and removal as Fire, but on its own list.
		/// </summary>
		private void Fire2_Move()
		{
			for (int i = 0; i < Fire2.Count; i += 1)
			{
				if (Fire2[i].Colour < 4)
				{
					Fire2[i].Counter += 1;
					if (Fire2[i].Counter == Fire2[i].Life_Max / 5)
					{
						Fire2[i].Counter = 0;
						Fire2[i].Colour += 1;
					}
				}
				Fire2[i].Position += Fire2[i].Direction;
				Fire2[i].Rotation += MathHelper.Lerp(0, 20, Fire2[i].Life / Fire2[i].Life_Max);
				Fire2[i].Life -= 1;
				if (Fire2[i].Life <= 0)
				{
					Fire2.RemoveAt(i);
					i -= 1;
				}
			}
		}

		private void Fire2_Draw()
		{
			for (int i = 0; i < Fire2.Count; i += 1)
			{
				// This uses the same visibility rule, colour blend and scaling as Fire_Draw, and
				// also draws with image_fire.
				if (Fire2[i].Colour < 3 || (Fire2[i].Colour == 3 && Fire2[i].Counter < Fire2[i].Life_Max / 5))
					spriteBatch.Draw(image_fire, Fire2[i].Position, null, Color.Lerp(Fire_Color[Fire2[i].Colour],
					Fire_Color[Fire2[i].Colour + 1], Fire2[i].Counter / (Fire2[i].Life_Max / 5)),
					MathHelper.ToRadians(Fire2[i].Rotation), new Vector2(image_fire.Width / 2, image_fire.Height / 2),
					MathHelper.Lerp(Fire2[i].Scale, 0.5f, Fire2[i].Life / Fire2[i].Life_Max), SpriteEffects.None, 0);
			}
		}
    }
}
