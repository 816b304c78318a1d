/*
 * Per-frame update and draw routines for enemy spit particles, spinning saws, escape alerts and
 * the dragon super moves, all working on shared Game1 state. Move methods change positions,
 * counters and stages, and the matching Draw methods then render that state with spriteBatch.
 * While Super.Type is not None, saws stop scrolling and Super_Move steps through the active move's
 * stages one frame at a time. Each super move ends by replacing Super with a None instance,
 * resuming Music and clearing Super_Pause.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger {
	public partial class Game1 : Microsoft.Xna.Framework.Game {
		/// <summary>
		/// Each particle fades and shrinks together: the ratio Life / Life_Max scales both alpha
		/// (from 0 up to Colour.A) and size (from 0 up to Scale). A ratio of 0.5 gives half alpha
		/// and half scale.
		/// </summary>
		private void Spit_Draw(int e) {
			for (int a = 0; a < Enemy[e].Spit.Count;a++) {
				// When All_Color is black, the particle is drawn black with only the fading alpha
				// kept.
				if (All_Color == Color.Black) spriteBatch.Draw(Enemy[e].Spit[a].Image,Enemy[e].Spit[a].Position,null,new Color((byte)0,(byte)0,(byte)0,(byte)MathHelper.Lerp(0,Enemy[e].Spit[a].Colour.A,(Enemy[e].Spit[a].Life / Enemy[e].Spit[a].Life_Max))),MathHelper.ToRadians(Enemy[e].Spit[a].Rotation),new Vector2(Enemy[e].Spit[a].Image.Width / 2,Enemy[e].Spit[a].Image.Height / 2),MathHelper.Lerp(0,Enemy[e].Spit[a].Scale,(Enemy[e].Spit[a].Life / Enemy[e].Spit[a].Life_Max)),SpriteEffects.None,0);
				else {
					spriteBatch.Draw(Enemy[e].Spit[a].Image,Enemy[e].Spit[a].Position,null,new Color(Enemy[e].Spit[a].Colour.R,Enemy[e].Spit[a].Colour.G,Enemy[e].Spit[a].Colour.B,(byte)MathHelper.Lerp(0,Enemy[e].Spit[a].Colour.A,(Enemy[e].Spit[a].Life / Enemy[e].Spit[a].Life_Max))),MathHelper.ToRadians(Enemy[e].Spit[a].Rotation),new Vector2(Enemy[e].Spit[a].Image.Width / 2,Enemy[e].Spit[a].Image.Height / 2),MathHelper.Lerp(0,Enemy[e].Spit[a].Scale,(Enemy[e].Spit[a].Life / Enemy[e].Spit[a].Life_Max)),SpriteEffects.None,0);
					// Fireworks get a second, white pass over the tinted one at the same alpha and
					// scale.
					if (Enemy[e].Spit[a].Type == particle.Firework) spriteBatch.Draw(Enemy[e].Spit[a].Image,Enemy[e].Spit[a].Position,null,new Color((byte)255,(byte)255,(byte)255,(byte)MathHelper.Lerp(0,Enemy[e].Spit[a].Colour.A,(Enemy[e].Spit[a].Life / Enemy[e].Spit[a].Life_Max))),MathHelper.ToRadians(Enemy[e].Spit[a].Rotation),new Vector2(Enemy[e].Spit[a].Image.Width / 2,Enemy[e].Spit[a].Image.Height / 2),MathHelper.Lerp(0,Enemy[e].Spit[a].Scale,(Enemy[e].Spit[a].Life / Enemy[e].Spit[a].Life_Max)),SpriteEffects.None,0);
				}
			}
		}

		/// <summary>
		/// Updates every saw once per frame; call it before Saw_Draw so the drawing shows the
		/// current Cool, Life and Is_Dead values.
		/// </summary>
		private void Saw_Move() {
			for (int a = 0; a < Saw.Count;a++) {
				// The level scroll is frozen while a super move runs, so saws only drift left when
				// Super.Type is None.
				if (Super.Type == super_type.None) Saw[a].Position.X -= Level.Speed;
				Saw[a].Rotation += 10;
				// A saw spends its Cool frames before Life starts counting down.
				if (Saw[a].Cool > 0) Saw[a].Cool--; else {
					Saw[a].Life--;
					// Life runs out twice: the first time the saw is marked dead and given a fresh
					// 60-frame life for its fade-out, and the second time it is removed.
					if (Saw[a].Life <= 0) {
						if (Saw[a].Is_Dead) {
							Saw.RemoveAt(a);
							// Stepping the index back keeps the element that moved into slot a
							// from being skipped.
							a--;
						} else {
							Saw[a].Is_Dead = true;
							Saw[a].Life_Max = 60;
							Saw[a].Life = Saw[a].Life_Max;
						}
					}
				}
			}
		}

		private void Saw_Draw() {
			for (int a = 0; a < Saw.Count;a++) {
				if (Saw[a].Is_Flaming) {
					if (!Saw[a].Is_Dead) {
						// In the black colour mode, live flaming saws are drawn plain black with
						// no heat tint.
						if (All_Color == Color.Black) spriteBatch.Draw(image_saw,Saw[a].Position,null,Color.Black,MathHelper.ToRadians(Saw[a].Rotation),new Vector2(image_saw.Width / 2,image_saw.Height / 2),1,SpriteEffects.None,0);
						else spriteBatch.Draw(image_saw,Saw[a].Position,null,Color.Lerp(Color.White,Color.Red,(Saw[a].Cool / Saw[a].Cool_Max)),MathHelper.ToRadians(Saw[a].Rotation),new Vector2(image_saw.Width / 2,image_saw.Height / 2),1,SpriteEffects.None,0);
					} else {
						// Dead saws fade out while growing: Lerp(2,1,ratio) gives scale 1 at full
						// Life and 2 at zero, and alpha falls from 255 to 0 over the same 60
						// frames.
						if (All_Color == Color.Black) spriteBatch.Draw(image_saw,Saw[a].Position,null,new Color((byte)0,(byte)0,(byte)0,(byte)MathHelper.Lerp(0,255,(Saw[a].Life / Saw[a].Life_Max))),MathHelper.ToRadians(Saw[a].Rotation),new Vector2(image_saw.Width / 2,image_saw.Height / 2),MathHelper.Lerp(2,1,(Saw[a].Life / Saw[a].Life_Max)),SpriteEffects.None,0);
						else spriteBatch.Draw(image_saw,Saw[a].Position,null,new Color((byte)255,(byte)255,(byte)255,(byte) MathHelper.Lerp(0,255,(Saw[a].Life / Saw[a].Life_Max))),MathHelper.ToRadians(Saw[a].Rotation),new Vector2(image_saw.Width / 2,image_saw.Height / 2),MathHelper.Lerp(2,1,(Saw[a].Life / Saw[a].Life_Max)),SpriteEffects.None,0);
					}
				} else {
					// Non-flaming saws follow All_Color directly, including its RGB during the
					// death fade.
					if (!Saw[a].Is_Dead) spriteBatch.Draw(image_saw,Saw[a].Position,null,All_Color,MathHelper.ToRadians(Saw[a].Rotation),new Vector2(image_saw.Width / 2,image_saw.Height / 2),1,SpriteEffects.None,0);
					else spriteBatch.Draw(image_saw,Saw[a].Position,null,new Color(All_Color.R,All_Color.G,All_Color.B,(byte) MathHelper.Lerp(0,255,(Saw[a].Life / Saw[a].Life_Max))),MathHelper.ToRadians(Saw[a].Rotation),new Vector2(image_saw.Width / 2,image_saw.Height / 2),MathHelper.Lerp(2,1,(Saw[a].Life / Saw[a].Life_Max)),SpriteEffects.None,0);
				}
			}
		}

		/// <summary>
		/// Each escape is a three-stage alert: it slides down to Y = 115, holds there for 120
		/// frames, then slides up off the top and is removed.
		/// </summary>
		private void Escape_Move() {
			for (int a = 0; a < Escape.Count;a++) {
				if (Escape[a].Stage == 0) {
					// Easing moves a fifth of the remaining distance each frame. Starting from Y =
					// 0 it moves 23 pixels to Y = 23, then 18.4, and so on. Because the motion
					// never lands exactly, the next line snaps on a distance under 1.
					Escape[a].Position.Y += (115 - Escape[a].Position.Y) / 5;
					if (Math.Abs(115 - Escape[a].Position.Y) < 1) {
						Escape[a].Stage = 1;
						Escape[a].Counter = 120;
						// Damage is subtracted from the life target once, on the frame the alert
						// arrives, not while it holds.
						Elf.Life_Target -= Escape[a].Damage;
					}
				} else if (Escape[a].Stage == 1) {
					Escape[a].Counter--;
					if (!(Escape[a].Counter > 0)) Escape[a].Stage = 2;
				} else {
					// The exit target is half the alert height above the screen top, so the alert
					// is fully hidden before it is removed.
					Escape[a].Position.Y += ((-image_alert.Height / 2) - Escape[a].Position.Y) / 5;
					if (Math.Abs((-image_alert.Height / 2) - Escape[a].Position.Y) < 1) {
						Escape.RemoveAt(a);
						a--;
					}
				}
			}
		}

		private void Escape_Draw() {
			for (int a = 0; a < Escape.Count;a++) {
				// The alert backing rotates with Elf.Quiver_Rot, and the escape's own image is
				// drawn unrotated on top at its Scale.
				spriteBatch.Draw(image_alert,Escape[a].Position,null,Color.White,MathHelper.ToRadians(Elf.Quiver_Rot),new Vector2(image_alert.Width / 2,image_alert.Height / 2),1,SpriteEffects.None,0);
				spriteBatch.Draw(Escape[a].Image,Escape[a].Position,null,Color.White,0,new Vector2(Escape[a].Image.Width / 2,Escape[a].Image.Height / 2),Escape[a].Scale,SpriteEffects.None,0);
			}
		}

		private void Super_Move() {
			int a;
			int b;
			if (Super.Type == super_type.Dragon_Fire) {
				if (Super.Stage == 0) {
					// The lerp goes from Finish to Start with amount Counter / Counter_Max. As
					// Counter counts down from the maximum to 0, the dragon therefore travels from
					// Start to Finish.
					Super.Position = Vector2.Lerp(Super.Finish,Super.Start,Super.Counter / Super.Counter_Max);
					// Counter equals Counter_Max only before the first decrement, so the roar
					// plays once.
					if (Super.Counter == Super.Counter_Max) MySoundBank.PlayCue("dragon_roar");
					Super.Counter--;
					if (Super.Counter <= 0) {
						Super.Stage = 1;
						Super.Counter_Max = 5 * 60;
						Super.Counter = Super.Counter_Max;
						Super.Start = Super.Finish;
						// The second flight keeps the same Y and ends at x = 1280 + 195 over 5 *
						// 60 frames.
						Super.Finish = new Vector2(1280  + 195,Super.Start.Y);
						MySoundBank.PlayCue("dragon_fire");
					}
				} else if (Super.Stage == 1) {
					Super.Position = Vector2.Lerp(Super.Finish,Super.Start,Super.Counter / Super.Counter_Max);
					// Every frame of this stage adds one fire and five glow stars at a fixed
					// offset from the dragon.
					Fire2.Add(new fire(Super.Position + new Vector2(80 / 3.2f,0),MyMath.GetVector(MathHelper.ToRadians(135 + MyMath.GetRandomInteger(-5,5))) * 20));
					for (a = 0; a < 5;a++) Star.Add(new star(image_glow,particle.Dragon_Fire,Super.Position + new Vector2(80 / 3.2f,0),MyMath.GetVector(MathHelper.ToRadians(125 + MyMath.GetRandomInteger(-20,20))) * 10,Color.White ,.5f));
					Super.Counter--;
					if (Super.Counter <= 0) {
						Super = new super(super_type.None);
						Music.Resume();
						Super_Pause = false;
						if (Elf.Life < 1) VO_Play("DRAGON HEAL");
					}
					for(b = 0; b < Enemy.Count;b++){
						// Enemies are hit only once the dragon has passed them, meaning their X is
						// less than its X. Dying and growing enemies are skipped.
						if (!Enemy[b].Is_Dying && !Enemy[b].Is_Growing && Enemy[b].Position.X < Super.Position.X)Enemy_Hit(-1, b, 100);
					}
				}
			} else if (Super.Type == super_type.Dragon_Crush) {
				if (Super.Stage == 0) {
					// The Crush stages are: roar countdown, a 60-frame wait, a 4 * 60-frame
					// crunch, a hit on every live enemy, a 120-frame wait, a count up to 120, then
					// a count to 30 before ending.
					if (Super.Counter == Super.Counter_Max) MySoundBank.PlayCue("dragon_roar");
					Super.Counter--;
					if (Super.Counter <= 0) {
						Super.Stage = 1;
						Super.Wait = 60;
					}
				} else if (Super.Stage == 1) {
					Super.Wait--;
					if (Super.Wait <= 0) {
						Super.Stage = 2;
						Super.Counter_Max = 4 * 60;
						Super.Counter = Super.Counter_Max;
						MySoundBank.PlayCue("crunch");
					}
				} else if (Super.Stage == 2) {
					Super.Counter--;
					if (Super.Counter <= 0) {
						Super.Stage = 3;
						for(b = 0; b < Enemy.Count;b++){
							if (!Enemy[b].Is_Dying && !Enemy[b].Is_Growing)Enemy_Hit(-1, b, 100);
						}
						Super.Wait = 120;
					}
				} else if (Super.Stage == 3) {
					Super.Wait--;
					if (Super.Wait <= 0) {
						Super.Stage = 4;
						Super.Counter_Max = 120;
					}
				} else if (Super.Stage == 4) {
					// Counter was left at or below 0 by stage 2, so this stage counts up from
					// there to 120.
					Super.Counter++;
					if (Super.Counter >= Super.Counter_Max) {
						Super.Stage = 5;
						Super.Counter_Max = 30;
						Super.Counter = 0;
					}
				} else if (Super.Stage == 5) {
					Super.Counter++;
					if (Super.Counter >= Super.Counter_Max) {
						Super = new super(super_type.None);
						Music.Resume();
						Super_Pause = false;
						if (Elf.Life < 1) VO_Play("DRAGON HEAL");
					}
				}
			}
			// Unlike the branches above, this is a separate if rather than an else-if on the same
			// chain.
			if (Super.Type == super_type.Dragon_Shock) {
				if (Super.Stage == 0) {
					if (Super.Counter == Super.Counter_Max) MySoundBank.PlayCue("light_static");
					Super.Counter--;
					if (Super.Counter <= 0) {
						Super.Stage = 1;
						Super.Wait = 120;
						MySoundBank.PlayCue("dragon_roar");
					}
				} else if (Super.Stage == 1) {
					Super.Wait--;
					if (Super.Wait <= 0) {
						Super.Stage = 2;
						// Wait is 0 on entering stage 2, so the first strike lands immediately.
						// Later strikes are spaced by Wait_Max.
						Super.Wait_Max = 30;
					}
				} else if (Super.Stage == 2) {
					if (Super.Wait > 0) Super.Wait -= 1; else {
						bool none_left = true;
						// Each strike hits only the first live enemy found, adds a lightning bolt
						// at its X and a burst of 50 stars, then breaks out of the loop.
						for(b = 0; b < Enemy.Count;b++){
							if (!Enemy[b].Is_Dying && !Enemy[b].Is_Growing) {
								Enemy_Hit(-1,b,100);
								Lightning.Add(new lightning(Enemy[b].Position.X,20,10));
								none_left = false;
								Super.Wait = Super.Wait_Max;
								// The gap between strikes shrinks by one frame per strike from 30
								// down to a floor of 5, so the strikes speed up.
								if (Super.Wait_Max > 5)Super.Wait_Max --;
								for (int c = 0; c < 50; c++) Star.Add(new star(image_glow,particle.Dragon_Fire,Enemy[b].Position,MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0,359))) * MyMath.Lerp(1,5),Color.White,.5f));
								MySoundBank.PlayCue("electric");
								break;
							}
						}
						// No enemy was eligible, so the shock ends after a 60-frame stage 3.
						if (none_left){
							Super.Stage = 3;
							Super .Counter_Max = 60;
							Super.Counter = Super.Counter_Max;
						}
					}
				} else if (Super.Stage == 3) {
					Super.Counter--;
					if (Super.Counter <= 0) {
						Super = new super(super_type.None);
						Music.Resume();
						Super_Pause = false;
						if (Elf.Life < 1) VO_Play("DRAGON HEAL");
					}
				}
			} else if (Super.Type == super_type.Dragon_Rapid) {
				for(b = 0; b < Enemy.Count;b++){
					// For the whole Rapid move, any live enemy with X < 360 or Y > 720 is hit each
					// frame.
					if (!Enemy[b].Is_Dying && !Enemy[b].Is_Growing && (Enemy[b].Position.X < 360 || Enemy[b].Position.Y > 720)) Enemy_Hit(-1,b,100);
				}
				if (Super.Stage == 0) {
					// The serpent starts off the left edge at the elf's height and will ease onto
					// Elf.Position. The six scales all start at (-image_scale.Width / 2, 360) and
					// fan out to fixed targets.
					Super.Start = new Vector2(0 - (image_serpent.Height / 2),Elf.Position.Y);
					Super.Finish = Elf.Position;
					Super.Scale[0] = new scale(new Vector2(0 - (image_scale.Width / 2),360),new Vector2(0,500));
					Super.Scale[1] = new scale(new Vector2(0 - (image_scale.Width / 2),360),new Vector2(-80,450));
					Super.Scale[2] = new scale(new Vector2(0 - (image_scale.Width / 2),360),new Vector2(50,625));
					Super.Scale[3] = new scale(new Vector2(0 - (image_scale.Width / 2),360),new Vector2(-45,275));
					Super.Scale[4] = new scale(new Vector2(0 - (image_scale.Width / 2),360),new Vector2(-85,285));
					Super.Scale[5] = new scale(new Vector2(0 - (image_scale.Width / 2),360),new Vector2(128,72));
					Super.Stage = 1;
					MySoundBank.PlayCue("dragon_roar");
				} else {
					int c;
					if (Super.Stage == 1) {
						for (c = 0; c < 6;c++) {
							// c / 2 == c / 2.0F holds only for even c, so scales 0, 2 and 4 spin
							// one way and 1, 3 and 5 the other.
							if (c / 2 == c / 2.0F) Super.Scale[c].Rotation += .1f; else Super.Scale[c].Rotation -= .1f;
							Super.Scale[c].Start += (Super.Scale[c].Finish - Super.Scale[c].Start) / 5;
							// Stage 2 begins as soon as any one scale comes within 1 pixel of its
							// target, with a 5 * 60-frame minimum duration.
							if (Vector2.Distance(Super.Scale[c].Start,Super.Scale[c].Finish) < 1) {
								Super.Stage = 2;
								Super.Wait = 5 * 60;
							}
						}
					} else if (Super.Stage == 2) {
						for (c = 0; c < 6;c++) {
							if (c / 2 == c / 2.0F) Super.Scale[c].Rotation += .1f; else Super.Scale[c].Rotation -= .1f;
						}
						if (Super.Start != Super.Finish) {
							// Within 1 pixel the serpent snaps onto Finish, so the exact equality
							// test above becomes true and firing can start.
							if (Vector2.Distance(Super.Start,Super.Finish) > 1) Super.Start += (Super.Finish - Super.Start) / 5; else Super.Start = Super.Finish;
						} else {
							Super.Counter--;
							if (Super.Counter <= 0) {
								// Once the serpent is in place, an arrow fires every 5 frames from
								// an offset on the elf along Elf.Angle, with up to 5 degrees of
								// random spread.
								Super.Counter = 5;
								Arrow.Add(new arrow(Elf.Position + (MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13) + (MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 76),MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + MyMath.Lerp(-5,5))) * 27,special.Dragon_Rapid,1));
								MySoundBank.PlayCue("shoot");
							}
						}
						if (Super.Wait > 0) Super.Wait -= 1;
						// The move only starts withdrawing after the minimum time has passed and
						// no living enemies remain.
						if (Super.Wait <= 0 && Living_Enemies == 0) {
							Super.Stage = 3;
							Super.Start = Elf.Position;
							Super.Finish = new Vector2(0 - (image_serpent.Height / 2),Elf.Position.Y);
						}
					} else if (Super.Stage == 3) {
						if (Vector2.Distance(Super.Start,Super.Finish) > 1) Super.Start += (Super.Finish - Super.Start) / 5; else {
							Super.Stage = 4;
							// The scale start and finish points are swapped from stage 0 so the
							// scales retract to the off-screen point.
							Super.Scale[0] = new scale(new Vector2(0,500),new Vector2(0 - image_scale.Width / 2,360));
							Super.Scale[1] = new scale(new Vector2(-80,450),new Vector2(0 - image_scale.Width / 2,360));
							Super.Scale[2] = new scale(new Vector2(50,625),new Vector2(0 - image_scale.Width / 2,360));
							Super.Scale[3] = new scale(new Vector2(-45,275),new Vector2(0 - image_scale.Width / 2,360));
							Super.Scale[4] = new scale(new Vector2(-85,285),new Vector2(0 - image_scale.Width / 2,360));
							Super.Scale[5] = new scale(new Vector2(128,72),new Vector2(0 - image_scale.Width / 2,360));
						}
					} else if (Super.Stage == 4) {
						for (c = 0; c < 6;c++) {
							if (c / 2 == c / 2.0F) Super.Scale[c].Rotation += .1f; else Super.Scale[c].Rotation -= .1f;
							Super.Scale[c].Start += (Super.Scale[c].Finish - Super.Scale[c].Start) / 5;
							if (Vector2.Distance(Super.Scale[c].Start,Super.Scale[c].Finish) < 1) {
								// The move ends when the first scale arrives. The break is needed
								// because Super has been replaced and its scales should not be
								// touched again.
								Super = new super(super_type.None);
								Music.Resume();
								Super_Pause = false;
								if (Elf.Life < 1) VO_Play("DRAGON HEAL");
								break;
							}
						}
					}
				}
			}
		}
	}
}
