/*
 * Draws each enemy with its impaled arrows, death poses and darkening overlays, and applies what
 * happens when an enemy is hit or killed. Enemy_Draw walks the Enemy list and, for each entry,
 * calls Spit_Draw, draws the arrows stored in its Impale list, then draws either a death sprite
 * chosen by Slide, type and Rotation, or a standing sprite chosen by type and Frame. Enemy_Hit
 * adds those Impale entries, reduces Life, and on a kill sets Is_Dying, Slide and Fall, which the
 * draw path then reads. Both methods use the shared Direction field as scratch. Enemy_Draw also
 * advances each impale's Shake and White_Timer counters as it draws, unless Pause is set.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
#endregion

namespace Ranger
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Called with the sprite batch already open. For each enemy, the spit, the impaled arrows
		/// and then the body are submitted in that order. When Black_Counter is above zero, most
		/// body draws are followed by a second draw of the same texture and transform, tinted from
		/// transparent to solid black by Black_Counter / Black_Counter_Max. At half the maximum,
		/// that overlay is roughly half-opaque black.
		/// </summary>
		void Enemy_Draw()
		{
			for (int i = 0; i < Enemy.Count; i++)
			{
				Spit_Draw(i);

				#region Impale
				for (int z = 0; z < Enemy[i].Impale.Count; z++)
				{
					// Shake is a shared field. It falls back to zero when this arrow has no shake
					// left or the game is paused, so a paused arrow holds still and its Shake
					// count is not spent. While the count lasts, each unpaused draw picks a fresh
					// random offset and uses up one unit.
					if (Enemy[i].Impale[z].Shake > 0 && !Pause)
					{
						Shake = new Vector2(
							MyMath.GetRandomInteger(-1, 1),
							MyMath.GetRandomInteger(-1, 1));
						Enemy[i].Impale[z].Shake--;
					}
					else
						Shake = Vector2.Zero;
					// The arrow's position is rebuilt on every draw. A unit vector at the enemy's
					// rotation plus the stored body angle is scaled by the stored distance, so the
					// arrow follows the body as it turns. Its alpha follows Decay_Timer /
					// Decay_Timer_Max from 0 to 255: a ratio of 0.5 gives 127.5, which the byte
					// cast truncates to 127.
					spriteBatch.Draw(
						image_arrow,
						Enemy[i].Position +
						(
							MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation) + Enemy[i].Impale[z].Arrow_Angle_To_Body) *
							Enemy[i].Impale[z].Arrow_Distance
						) + Shake,
						null,
						new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(0, 255, Enemy[i].Decay_Timer / Enemy[i].Decay_Timer_Max)),
						MathHelper.ToRadians(Enemy[i].Rotation) + Enemy[i].Impale[z].Arrow_Rotation,
						new Vector2(image_arrow.Width / 2, image_arrow.Height / 2),
						1,
						SpriteEffects.None,
						0);

					// A white copy fades out over the arrow as White_Timer climbs by 0.1 per
					// unpaused draw. The timer is raised before the copy is drawn, so from 0 with
					// White_Timer_Max 1 the alphas run 229, 204 and onward over about ten draws.
					if (Enemy[i].Impale[z].White_Timer < Enemy[i].Impale[z].White_Timer_Max)
					{
						if (!Pause)
							Enemy[i].Impale[z].White_Timer += 0.1f;
						spriteBatch.Draw(
							image_arrow_white,
							Enemy[i].Position +
							(
								MyMath.GetVector(MathHelper.ToRadians(Enemy[i].Rotation) + Enemy[i].Impale[z].Arrow_Angle_To_Body) * Enemy[i].Impale[z].Arrow_Distance
							) + Shake,
							null,
							new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(255, 0, Enemy[i].Impale[z].White_Timer / Enemy[i].Impale[z].White_Timer_Max)),
							MathHelper.ToRadians(Enemy[i].Rotation) + Enemy[i].Impale[z].Arrow_Rotation,
							new Vector2(image_arrow_white.Width / 2, image_arrow_white.Height / 2),
							1,
							SpriteEffects.None,
							0);
					}
				}
				#endregion

				#region Death Draw
				// A dying enemy has two stages. While Slide is above 0.1 it shows Death1 at full
				// All_Color with no decay fade. Once Slide is 0.1 or below, it shows a fallen pose
				// that fades with Decay_Timer like the arrows.
				if (Enemy[i].Is_Dying)
				{
					#region Death Falling
					if (Enemy[i].Slide > 0.1f)
					{
						spriteBatch.Draw(
							Enemy[i].Death1,
							Enemy[i].Position,
							null,
							All_Color,
							MathHelper.ToRadians(Enemy[i].Rotation),
							new Vector2(
								Enemy[i].Death1.Width / 2,
								Enemy[i].Death1.Height / 2),
							1,
							SpriteEffects.None,
							0);

						if (Enemy[i].Black_Counter > 0)
							spriteBatch.Draw(
								Enemy[i].Death1,
								Enemy[i].Position,
								null,
								Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
								MathHelper.ToRadians(Enemy[i].Rotation),
								new Vector2(
									Enemy[i].Death1.Width / 2,
									Enemy[i].Death1.Height / 2),
								1,
								SpriteEffects.None,
								0);
					}
					#endregion
					
					#region Death Fallen
					else
					{
						#region Giant / Troll
						// Giant and Troll pick the fallen texture by Rotation. Below 90 gives
						// Death1 with the black overlay; 90 or above gives Death2 with no overlay.
						if (Enemy[i].Type == enemy_type.Giant || Enemy[i].Type == enemy_type.Troll)
						{
							// Giant dying falling left
							if (Enemy[i].Rotation < 90)
							{
								spriteBatch.Draw(
									Enemy[i].Death1,
									Enemy[i].Position,
									null,
									new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(0, 255, Enemy[i].Decay_Timer / Enemy[i].Decay_Timer_Max)),
									MathHelper.ToRadians(Enemy[i].Rotation),
									new Vector2(
										Enemy[i].Death1.Width / 2,
										Enemy[i].Death1.Height / 2),
									1,
									SpriteEffects.None,
									0);

								if (Enemy[i].Black_Counter > 0)
									spriteBatch.Draw(
										Enemy[i].Death1,
										Enemy[i].Position,
										null,
										Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
										MathHelper.ToRadians(Enemy[i].Rotation),
										new Vector2(
											Enemy[i].Death1.Width / 2,
											Enemy[i].Death1.Height / 2),
										1,
										SpriteEffects.None,
										0);
							}
							
							// Giant dying falling right
							else
								spriteBatch.Draw(
									Enemy[i].Death2,
									Enemy[i].Position,
									null,
									new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(0, 255, Enemy[i].Decay_Timer / Enemy[i].Decay_Timer_Max)),
									MathHelper.ToRadians(Enemy[i].Rotation),
									new Vector2(
										Enemy[i].Death2.Width / 2,
										Enemy[i].Death2.Height / 2),
									1,
									SpriteEffects.None,
									0);
						}
						#endregion
						
						#region Eye/Tree/Creeper/Goyle
						else if (Enemy[i].Type == enemy_type.Creeper || Enemy[i].Type == enemy_type.Eye ||
						         Enemy[i].Type == enemy_type.Tree || Enemy[i].Type == enemy_type.Goyle)
						{
							// These four types use one fallen texture whatever their Rotation, and
							// add the overlay whenever Black_Counter is above zero.
							spriteBatch.Draw(
								Enemy[i].Death1,
								Enemy[i].Position,
								null,
								new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(0, 255, Enemy[i].Decay_Timer / Enemy[i].Decay_Timer_Max)),
								MathHelper.ToRadians(Enemy[i].Rotation),
								new Vector2(
									Enemy[i].Death1.Width / 2,
									Enemy[i].Death1.Height / 2),
								1,
								SpriteEffects.None,
								0);
							if (Enemy[i].Black_Counter > 0)
								spriteBatch.Draw(
									Enemy[i].Death1,
									Enemy[i].Position,
									null,
									Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
									MathHelper.ToRadians(Enemy[i].Rotation),
									new Vector2(
										Enemy[i].Death1.Width / 2,
										Enemy[i].Death1.Height / 2),
									1,
									SpriteEffects.None,
									0);
						}
						#endregion
						
						#region All other enemies
						else
						{
							// All other enemies dying falling right
							if (Enemy[i].Rotation > 90)
							{
								// For the remaining types the test runs the other way from Giant
								// and Troll. Rotation above 90 takes Death1 plus the overlay,
								// while exactly 90 or below goes to the else branch.
								spriteBatch.Draw(
									Enemy[i].Death1,
									Enemy[i].Position,
									null,
									new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(0, 255, Enemy[i].Decay_Timer / Enemy[i].Decay_Timer_Max)),
									MathHelper.ToRadians(Enemy[i].Rotation),
									new Vector2(
										Enemy[i].Death1.Width / 2,
										Enemy[i].Death1.Height / 2),
									1,
									SpriteEffects.None,
									0);

								if (Enemy[i].Black_Counter > 0)
									spriteBatch.Draw(
										Enemy[i].Death1,
										Enemy[i].Position,
										null,
										Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
										MathHelper.ToRadians(Enemy[i].Rotation),
										new Vector2(
											Enemy[i].Death1.Width / 2,
											Enemy[i].Death1.Height / 2),
										1,
										SpriteEffects.None,
										0);
							}
							
							// All other enemies dying falling left
							else
							{
								// In this branch Gremlin reuses Death1 and every other type uses
								// Death2. Neither draw here adds the black overlay.
								if (Enemy[i].Type == enemy_type.Gremlin)
									spriteBatch.Draw(
										Enemy[i].Death1,
										Enemy[i].Position,
										null,
										new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(0, 255, Enemy[i].Decay_Timer / Enemy[i].Decay_Timer_Max)),
										MathHelper.ToRadians(Enemy[i].Rotation),
										new Vector2(
											Enemy[i].Death1.Width / 2,
											Enemy[i].Death1.Height / 2),
										1,
										SpriteEffects.None,
										0);
								else
									spriteBatch.Draw(
										Enemy[i].Death2,
										Enemy[i].Position,
										null,
										new Color(All_Color.R, All_Color.G, All_Color.B, (byte)MathHelper.Lerp(0, 255, Enemy[i].Decay_Timer / Enemy[i].Decay_Timer_Max)),
										MathHelper.ToRadians(Enemy[i].Rotation),
										new Vector2(
											Enemy[i].Death2.Width / 2,
											Enemy[i].Death2.Height / 2),
										1,
										SpriteEffects.None,
										0);
							}
						}
						#endregion
					}
					#endregion
				}
				#endregion
				
				#region Standing Draw
				else
				{
					#region Growing Plant
					// Only a Plant with Is_Growing set takes this path. A Plant that is not
					// growing falls through to the general branch below and draws from its own
					// Frames list.
					if (Enemy[i].Type == enemy_type.Plant && Enemy[i].Is_Growing)
					{
						// While Grow_Scale is below 1, the plant is anchored at its bottom-centre,
						// shifted down half a frame height, so it grows upward from the ground.
						// The black overlay is anchored the same way.
						if (Enemy[i].Grow_Scale < 1)
						{
							spriteBatch.Draw(
								image_plant_grow,
								Enemy[i].Position + new Vector2(0, image_plant_grow.Height / 2),
								null, 
								All_Color,
								0,
								new Vector2(image_plant_grow.Width / 2, image_plant_grow.Height),
								Enemy[i].Grow_Scale,
								SpriteEffects.None,
								0);

							// Unlike the other overlays, this one and the awake-plant overlay
							// below use solid Color.Black rather than a lerp. Any positive
							// Black_Counter therefore covers the plant in opaque black.
							if (Enemy[i].Black_Counter > 0)
								spriteBatch.Draw(
									image_plant_grow,
									Enemy[i].Position + new Vector2(0, image_plant_grow.Height / 2),
									null, 
									Color.Black,
									0,
									new Vector2(image_plant_grow.Width / 2, image_plant_grow.Height),
									Enemy[i].Grow_Scale,
									SpriteEffects.None,
									0);
						}
						else
						{
							// Once Grow_Scale reaches 1, the plant switches to the awake frames,
							// centred on Position and drawn unrotated at scale 1. Frame must then
							// be a valid index into image_plant_awake.
							spriteBatch.Draw(
								image_plant_awake[Enemy[i].Frame],
								Enemy[i].Position,
								null,
								All_Color,
								0,
								new Vector2(
									image_plant_awake[Enemy[i].Frame].Width / 2,
									image_plant_awake[Enemy[i].Frame].Height / 2),
								1,
								SpriteEffects.None,
								0);

							if (Enemy[i].Black_Counter > 0)
								spriteBatch.Draw(
									image_plant_awake[Enemy[i].Frame],
									Enemy[i].Position,
									null,
									Color.Black,
									0,
									new Vector2(
										image_plant_awake[Enemy[i].Frame].Width / 2,
										image_plant_awake[Enemy[i].Frame].Height / 2),
									1,
									SpriteEffects.None,
									0);
						}
					}
					#endregion
					
					else
					{
						#region Troll
						if (Enemy[i].Type == enemy_type.Troll)
						{
							#region Scream
							if (Enemy[i].Is_Screaming)
							{
								// During scream frames 5 to 7 the troll trembles: Direction gets a
								// new random offset on each draw, or zero while paused so the
								// paused image stays steady. The overlay reuses the same offset so
								// it stays lined up with the body.
								if (Enemy[i].Frame > 4 && Enemy[i].Frame < 8)
								{
									if (Pause)
										Direction = Vector2.Zero;
									else
										Direction = new Vector2(
											MyMath.GetRandomInteger(-2, 2),
											MyMath.GetRandomInteger(-2, 2));
									spriteBatch.Draw(
										image_scream[Enemy[i].Frame],
										Enemy[i].Position + Direction,
										null,
										All_Color,
										MathHelper.ToRadians(Enemy[i].Rotation),
										new Vector2(
											image_scream[Enemy[i].Frame].Width / 2,
											image_scream[Enemy[i].Frame].Height / 2),
										1,
										SpriteEffects.None,
										0);

									if (Enemy[i].Black_Counter > 0)
										spriteBatch.Draw(
											image_scream[Enemy[i].Frame],
											Enemy[i].Position + Direction,
											null,
											Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
											MathHelper.ToRadians(Enemy[i].Rotation),
											new Vector2(
												image_scream[Enemy[i].Frame].Width / 2,
												image_scream[Enemy[i].Frame].Height / 2),
											1,
											SpriteEffects.None,
											0);
								}
								else
								{
									// Outside frames 5 to 7 the scream frame is drawn at Position
									// without jitter. The scream reads image_scream, not the
									// enemy's own Frames, so Frame must index into that array.
									spriteBatch.Draw(
										image_scream[Enemy[i].Frame],
										Enemy[i].Position,
										null,
										All_Color,
										MathHelper.ToRadians(Enemy[i].Rotation),
										new Vector2(
											image_scream[Enemy[i].Frame].Width / 2,
											image_scream[Enemy[i].Frame].Height / 2),
										1,
										SpriteEffects.None,
										0);

									if (Enemy[i].Black_Counter > 0)
										spriteBatch.Draw(
											image_scream[Enemy[i].Frame],
											Enemy[i].Position,
											null,
											Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
											MathHelper.ToRadians(Enemy[i].Rotation),
											new Vector2(
												image_scream[Enemy[i].Frame].Width / 2,
												image_scream[Enemy[i].Frame].Height / 2),
											1,
											SpriteEffects.None,
											0);
								}
							}
							#endregion
							
							else
							{
								// A troll that is not screaming draws like any other enemy, from
								// its own Frames list.
								spriteBatch.Draw(
									Enemy[i].Frames[Enemy[i].Frame],
									Enemy[i].Position,
									null,
									All_Color,
									MathHelper.ToRadians(Enemy[i].Rotation),
									new Vector2(
										Enemy[i].Frames[Enemy[i].Frame].Width / 2,
										Enemy[i].Frames[Enemy[i].Frame].Height / 2),
									1,
									SpriteEffects.None,
									0);

								if (Enemy[i].Black_Counter > 0)
									spriteBatch.Draw(
										Enemy[i].Frames[Enemy[i].Frame],
										Enemy[i].Position,
										null,
										Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
										MathHelper.ToRadians(Enemy[i].Rotation),
										new Vector2(
											Enemy[i].Frames[Enemy[i].Frame].Width / 2,
											Enemy[i].Frames[Enemy[i].Frame].Height / 2),
										1,
										SpriteEffects.None,
										0);
							}
						}
						#endregion
						
						#region All other enemies
						else
						{
							// A spider gets a 1-pixel-wide strip at alpha 64, running from y = 0
							// down to its Position.Y, one pixel right of its truncated X. This
							// strip is submitted before the body. For Position.Y = 300.7 the strip
							// is 300 pixels tall.
							if (Enemy[i].Type == enemy_type.Spider)
								spriteBatch.Draw(
									image_box,
									new Rectangle(
										(int)Enemy[i].Position.X + 1,
										0,
										1,
										(int)Enemy[i].Position.Y),
									new Color(All_Color.R, All_Color.G, All_Color.B, (byte)64));
							spriteBatch.Draw(
								Enemy[i].Frames[Enemy[i].Frame],
								Enemy[i].Position,
								null,
								All_Color,
								MathHelper.ToRadians(Enemy[i].Rotation),
								new Vector2(
									Enemy[i].Frames[Enemy[i].Frame].Width / 2,
									Enemy[i].Frames[Enemy[i].Frame].Height / 2),
								1,
								SpriteEffects.None,
								0);

							if (Enemy[i].Black_Counter > 0)
								spriteBatch.Draw(
									Enemy[i].Frames[Enemy[i].Frame],
									Enemy[i].Position,
									null,
									Color.Lerp(Color.TransparentBlack, Color.Black, Enemy[i].Black_Counter / Enemy[i].Black_Counter_Max),
									MathHelper.ToRadians(Enemy[i].Rotation),
									new Vector2(
										Enemy[i].Frames[Enemy[i].Frame].Width / 2,
										Enemy[i].Frames[Enemy[i].Frame].Height / 2),
									1,
									SpriteEffects.None,
									0);
						}
						#endregion
					}
				}
				#endregion
			}
		}
		
		/// <summary>
		/// Handles all the logic regarding an enemy getting hit or killed.
		/// </summary>
		/// <param name="a">
		/// A <see cref="System.Int32"/> representing the index to the Arrow List (sometimes value is -1)
		/// </param>
		/// <param name="e">
		/// A <see cref="System.Int32"/> representing the index to the Enemy List
		/// </param>
		/// <param name="damage">
		/// A <see cref="System.Int32"/> representing the amount that the enemies health will be reduced by
		/// </param>
		void Enemy_Hit(int a, int e, int damage)
		{
			
			// A negative a means the hit came without an arrow. Every step that reads Arrow[a]
			// sits behind this test, as do the blood spray and the kill cue further down. The
			// Life, chain and score changes still apply.
			if (a > -1)
			{
				// Chaos arrows, and instant types other than None and Trident, leave nothing in
				// the body. For the rest, the arrow moves one more step along Direction and gains
				// 0.25 of downward velocity. Then its angle, its distance from the enemy centre,
				// and the angle of MyMath.PointTo from enemy to arrow are stored as an impale
				// entry, which Enemy_Draw turns back into a position each frame.
				if (Arrow[a].Special != special.Chaos && (Arrow[a].Instant == instant.None ||  Arrow[a].Instant == instant.Trident))
				{
					Arrow[a].Position	+= Arrow[a].Direction;
					Arrow[a].Direction	+= new Vector2(0, 0.25F);
					
					Enemy[e].Impale.Add(new impale(
						                    MyMath.GetAngle(Arrow[a].Direction),
						                    Vector2.Distance(Enemy[e].Position, Arrow[a].Position),
						                    MyMath.GetAngle(MyMath.PointTo(Enemy[e].Position, Arrow[a].Position))));
				}
				
				// The mushroom's spin depends on where the arrow tip is. A tip centre below the
				// enemy centre (larger Y) gives -10; level or above gives 10.
				if (Enemy[e].Type == enemy_type.Mush)
				{
					if (Arrow[a].Tip.Center.Y > Enemy[e].Position.Y)
						Enemy[e].Mush_Spin = -10;
					else
						Enemy[e].Mush_Spin =  10;
				}
				// Lightning arrows throw 20 sparkle particles from the arrow tip, in random
				// whole-degree directions, with speeds scaled by MyMath.Lerp(1, 5). Direction
				// serves only as a scratch value here.
				if (Arrow[a].Special == special.Lightning)
				{
					for (int i = 0; i < 20; i++)
					{
						Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) * MyMath.Lerp(1, 5);
						Star.Add(new star(image_glow, particle.Sparkle, new Vector2(Arrow[a].Tip.Center.X, Arrow[a].Tip.Center.Y), Direction, Color.White, 0.5f));
					}
				}
			}
			
			// Damage is subtracted before the kill test, so a hit that leaves Life at exactly zero
			// counts as a kill.
			Enemy[e].Life -= damage;
			
			if (Enemy[e].Life <= 0)
			{
				// Elf.Hits is raised once per kill, before the kill display is refreshed. The
				// value passed to Update_Score_Display grows with how far right the enemy died: X
				// = 640 with a multiplier of 1.5 passes 960, with any fraction dropped by the int
				// cast.
				Elf.Hits++;
				Update_Kills_Display();
				
				if (Enemy[e].Type == enemy_type.Troll && Survival.Active && Survival.Hardcore)
					Survival.Trolls_Killed++;
				
				Update_Score_Display((int)(Enemy[e].Position.X * Elf.Multiplier));
				Elf.Shake = 10;
				// Is_Dying moves this enemy onto the death poses in Enemy_Draw. Fall is set to the
				// enemy's Floor plus its Death_Offset.
				Enemy[e].Is_Dying = true;
				Enemy[e].Fall = Enemy[e].Floor + Enemy[e].Death_Offset;
				
				// Each kill extends the chain: Chain grows by one, Chain_X is placed 100 right of
				// Chain_Left, and Chain_Time is refilled to its maximum.
				Elf.Chain++;
				Elf.Chain_X = Elf.Chain_Left + 100;
				Elf.Chain_Time     = Elf.Chain_Time_Max;
				
				#region Chain Tutorial
				// The chain hint needs tutorial stage 6, a chain of at least two and no active
				// super, and Know_Chain keeps it from showing again. The second message sits one
				// image_sdg_bar height below the first, at 530 plus that height.
				if (Tutorial.Active && Tutorial.Stage == 6 && !Tutorial.Know_Chain && Elf.Chain > 1 && Super.Type == super_type.None)
				{
					Tutorial.Know_Chain = true;
					Tutorial.Showing_Chain = true;

					Message.Add(new message("KILL QUICKLY FOR BIGGER CHAINS AND HIGHER SCORES", 530, Color.White));
					Message.Add(new message("ACCURATE PERFORMANCE WILL INCREASE YOUR RANK", 530 + image_sdg_bar.Height, Color.White));
				}
				#endregion
				
				#region Slide
				// Slide selects the death stage in Enemy_Draw, where only values above 0.1 show
				// the sliding pose. Fly gets 1. Giant gets 0, so it shows the fallen pose at once.
				// The listed walkers keep their own Speed. Every other type gets a value that runs
				// from 10 at X = 0 down to 1 at X = 1280.
				if (Enemy[e].Type == enemy_type.Fly)
					Enemy[e].Slide = 1;
				else if (Enemy[e].Type == enemy_type.Giant)
					Enemy[e].Slide = 0;
				else if (Enemy[e].Type == enemy_type.Runner || Enemy[e].Type == enemy_type.Goyle ||
				         Enemy[e].Type == enemy_type.Plant  || Enemy[e].Type == enemy_type.Gremlin ||
				         Enemy[e].Type == enemy_type.Knight_A || Enemy[e].Type == enemy_type.Knight_B)
					Enemy[e].Slide = Enemy[e].Speed;
				else
				{
					// For example, X = 640 gives 10 - 9 × 0.5 = 5.5. X = 1500 gives about -0.55
					// and X = -100 about 10.7, which the clamp pulls back to 1 and 10.
					Enemy[e].Slide = MathHelper.Lerp(10, 1, Enemy[e].Position.X / 1280);
					
					Enemy[e].Slide = MathHelper.Clamp(Enemy[e].Slide, 1, 10);
				}
				#endregion
				// Slide_Max records the starting Slide, whichever branch chose it.
				Enemy[e].Slide_Max = Enemy[e].Slide;
				
				#region Flak
				// Each armed type drops its gear as Flak particles at the body. They launch at a
				// random whole-degree angle: -90 to 90, or -90 to 0 for skeletons and knights, or
				// any angle for fly wings. Their speed is scaled by MyMath.Lerp(5, 10). Types with
				// no case here drop nothing.
				if (Enemy[e].Type == enemy_type.Regular)
				{
					Star.Add(new star(
						image_goblin_shield,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 90))) * MyMath.Lerp(5, 10),
						Color.White, 1.0f));
					Star.Add(new star(
						image_goblin_spear,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 90))) * MyMath.Lerp(5, 10),
						Color.White, 1.0f));
				}
				else if (Enemy[e].Type == enemy_type.Runner)
					Star.Add(new star(
						image_goblin_knife,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 90))) * MyMath.Lerp(5, 10),
						Color.White, 1.0f));
				else if (Enemy[e].Type == enemy_type.Gremlin)
				{
					// The Gremlin rider instead starts 115 left of and 80 above the body and
					// leaves on a fixed -67.5 degree heading at speed 10. The last entry in Star
					// is this rider, so its Rotation is zeroed straight after it is added.
					Star.Add(new star(
						image_gremlin_rider,
						particle.Flak,
						Enemy[e].Position + new Vector2(-115, -80),
						MyMath.GetVector(MathHelper.ToRadians(-67.5F)) * 10,
						Color.White, 1.0f));
					Star[Star.Count - 1].Rotation = 0;
				}
				else if (Enemy[e].Type == enemy_type.Skeleton)
				{
					Star.Add(new star(
						image_skeleton_arm,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 0))) * MyMath.Lerp(5, 10),
						Color.White, 1.0f));
					Star.Add(new star(
						image_skeleton_arm,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 0))) * MyMath.Lerp(5, 10),
						Color.White, 1.0f));
				}
				else if (Enemy[e].Type == enemy_type.Fly)
				{
					Star.Add(new star(
						image_wing,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) * MyMath.Lerp(5, 10),
						Color.White,
						1.0f));
					Star.Add(new star(
						image_wing,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) * MyMath.Lerp(5, 10),
						Color.White,
						1.0f));
				}
				else if (Enemy[e].Type == enemy_type.Knight_A)
				{
					Star.Add(new star(
						image_knight_heume,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 0))) * MyMath.Lerp(5, 10),
						Color.White,
						1.0f));
					Star.Add(new star(
						image_knight_mace,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 0))) * MyMath.Lerp(5, 10),
						Color.White,
						1.0f));
				}
				else if (Enemy[e].Type == enemy_type.Knight_B)
				{
					Star.Add(new star(
						image_knight_helm,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 0))) * MyMath.Lerp(5, 10),
						Color.White,
						1.0f));
					Star.Add(new star(
						image_knight_axe,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 0))) * MyMath.Lerp(5, 10),
						Color.White,
						1.0f));
				}
				else if (Enemy[e].Type == enemy_type.Knight_C)
				{
					Star.Add(new star(
						image_knight_shield,
						particle.Flak,
						Enemy[e].Position,
						MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(-90, 0))) * MyMath.Lerp(5, 10),
						Color.White, 1.0f));
				}
				
				#endregion // Flak
				
				if (a > -1)
				{
					// Arrow kills spray 15 blood particles from the enemy's blood point, found by
					// turning Blood_Angle with the body and stepping Blood_Distance out from the
					// centre. Each particle gets a random direction, with speed scaled by
					// MyMath.Lerp(0, 10).
					for (int i = 0; i < 15; i++)
						Blood.Add(new star(
							image_blood_spray,
							particle.Sparkle,
							Enemy[e].Position + MyMath.GetVector(MathHelper.ToRadians(Enemy[e].Rotation + Enemy[e].Blood_Angle)) * Enemy[e].Blood_Distance,
							MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) * MyMath.Lerp(0, 10), Enemy[e].Blood_Colour, 1.0f));
				}
				
				// From the second kill of a chain onward, a text particle such as x3 appears at
				// the body.
				if (Elf.Chain > 1)
					Star.Add(new star("x" + Elf.Chain, Enemy[e].Position));
				
				// Delay the death scream to let the arrow hit and other effects activate in time
				Enemy[e].Death_Scream_Delay = 10;
				
				if (a > -1)
				{
					// The hit flag lets "hit_kill" start only while the flag is false. This method
					// only ever sets it, so several arrow kills handled before it is cleared play
					// a single cue. A kill without an arrow plays no cue here.
					if (!Death_Sound[(int)death_sound.hit])
					{
						Death_Sound[(int)death_sound.hit] = true;
						MySoundBank.PlayCue("hit_kill");
					}
				}
			}
			
			else
			{
				// A surviving enemy gets a nudge target of its X plus Nudge_Distance, tripled for
				// a chakram: at X = 400 with Nudge_Distance 20, that is 420, or 460 for a chakram.
				// The "hit" cue below is reached on every non-lethal hit, with or without an
				// arrow.
				if (a > -1 && Arrow[a].Instant == instant.Chakram)
					Enemy[e].Nudge_X = Enemy[e].Position.X + Enemy[e].Nudge_Distance * 3;
				else
					Enemy[e].Nudge_X = Enemy[e].Position.X + Enemy[e].Nudge_Distance;
				
				Enemy[e].Is_Nudged = true;
				
				// The impale flag keeps the plain "hit" cue to one play, in the same way the
				// hit flag does for "hit_kill".
				if (!Death_Sound[(int)death_sound.impale])
				{
					Death_Sound[(int)death_sound.impale] = true;
					MySoundBank.PlayCue("hit");
				}
			}
		}
	}
}
