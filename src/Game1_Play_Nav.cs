/*
 * Runs one step of in-game play: it reads the primary controller and then handles pause, the
 * tutorial, the intro, aiming and shooting, charging specials, dragons and the win or lose
 * screens. Button presses are edge-triggered through the *_Pressed latches: each latch clears when
 * its button is released and is set after the press is acted on, so a held button acts once. After
 * input, the world simulation runs unless Lightning_Pause is counting down, while lightning,
 * chain, rank, shake, background and music keep updating. Tutorial timers, the tutorial flash and
 * the Back quit prompt are handled on every call, paused or not.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Ranger
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{
		#region Play_Nav
		/// <summary>
		/// Works on shared Game1 fields (Elf, Tutorial, Enemy, Arrow, Message, Level and others)
		/// rather than on parameters, so every change here is seen by the other partial Game1
		/// methods that read them.
		/// </summary>
		void Play_Nav()
		{
			// Primary_Pad is used both as the PlayerIndex and, plus one, as the controller number
			// shown in the message.
			Control = GamePad.GetState((PlayerIndex)Primary_Pad);
			// The disconnect prompt is raised only when a gamer is signed in on that pad index, so
			// an unplugged pad with no profile shows nothing.
			if (Control.IsConnected == false && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null) Error_Call((PlayerIndex)Primary_Pad, "CONTROLLER " + (Primary_Pad + 1) + " DISCONNECTED", "Your Xbox 360 Controller has become disconnected!", new List<string> { "Ok" }, MessageBoxIcon.Alert);

			if (Pause == false)
			{
				// Start_Pressed is shared with the paused branch below, so one held Start cannot
				// pause and then unpause on the next call.
				if (Control.Buttons.Start == ButtonState.Released) Start_Pressed = false;
				if (Control.Buttons.Start == ButtonState.Pressed && !Start_Pressed)
				{
					Pause_Game();
					MySoundBank.PlayCue("click");
					Start_Pressed = true;
				}
			}
			else
			{
				if (Control.Buttons.Start == ButtonState.Released) Start_Pressed = false;
				if (Control.Buttons.B == ButtonState.Released) B_Pressed = false;
				// Either Start or B resumes. Both latches are set afterwards so that the same held
				// press is not read again as a new press.
				if ((Control.Buttons.Start == ButtonState.Pressed && !Start_Pressed) || (Control.Buttons.B == ButtonState.Pressed && !B_Pressed))
				{
					UnPause_Game();
					MySoundBank.PlayCue("click");
					Start_Pressed = true;
					B_Pressed = true;
				}

				// Pause_Counter counts through 0..30 and then wraps, giving a 31-call cycle while
				// paused.
				Pause_Counter++;
				if (Pause_Counter > 30) Pause_Counter = 0;
			}

			if (Pause == false)
			{
				// Tutorial stage 4 waits only for X. Gameplay input below is skipped until the
				// player moves on.
				if (Tutorial.Active == true && Tutorial.Stage == 4)
				{
					if (Control.Buttons.X == ButtonState.Released) X_Pressed = false;
					if (Control.Buttons.X == ButtonState.Pressed)
					{
						if (!X_Pressed)
						{
							Tutorial.Stage = 5;

							// Moving to stage 5 gives one charge in each of Powerups slots 1 to 4.
							// Level.Num is stepped back one just before Next_Level is called, and
							// then every current message is dismissed.
							Powerup_Cue = 1000;

							for (int p = 1; p < 5; p++) Elf.Powerups[p] = 1;
							Level.Num--;
							Next_Level();
							for (int m = 0; m < Message.Count; m++) Message_Dismiss(m);
							X_Pressed = true;
						}
					}

					// Instant_Timer counts down only while stage 4 is showing.
					if (Tutorial.Instant_Timer > 0) Tutorial.Instant_Timer--;
				}
				else
				{
					// While Elf.Intro is set, A is the only input read, and it starts play.
					if (Elf.Intro == true)
					{
						if (Control.Buttons.A == ButtonState.Released) A_Pressed = false;
						if (Control.Buttons.A == ButtonState.Pressed)
						{
							if (!A_Pressed)
							{
								Elf.Intro = false;
								// A cue that has been stopped cannot be played again in XACT, so a
								// fresh "title" cue is fetched to replace the stopped one.
								Music_Title.Stop(AudioStopOptions.Immediate);
								Music_Title = MySoundBank.GetCue("title");
								Message_Dismiss(0);
								// In the tutorial only a prompt is shown. In normal play "GET
								// READY" appears and Survival's creation timer is primed to its
								// new 120 maximum.
								if (Tutorial.Active == true) Message.Add(new message("PRACTICE SHOOTING", 648 - image_sdg_bar.Height / 2, Color.White));
								else
								{
									Message.Add(new message("GET READY", 360, 120, Color.White));
									Survival.Create_Max = 120;
									Survival.Create = Survival.Create_Max;
								}
								MySoundBank.PlayCue("click");
								A_Pressed = true;
							}
						}
					}
					else
					{
						// Intro_Time is eased one step per call toward Intro_Time_Target. Play
						// input is taken only once Intro_Time reaches 0.
						if (Elf.Intro_Time != Elf.Intro_Time_Target)
						{
							if (Elf.Intro_Time > Elf.Intro_Time_Target)
							{
								Elf.Intro_Time--;
								if (Elf.Intro_Time <= Elf.Intro_Time_Target) Elf.Intro_Time = Elf.Intro_Time_Target;
							}
							if (Elf.Intro_Time < Elf.Intro_Time_Target)
							{
								if (Elf.Angle != 90)
								{
									// Before counting up, the aim angle is halved toward 90 on
									// each call and snaps once it is within one degree. For
									// example, 50 goes to 70, 80, 85, 87.5 and 88.75, then 89.375
									// snaps to 90 on the sixth call.
									Elf.Angle += (90 - Elf.Angle) / 2;
									if (Math.Abs(90 - Elf.Angle) < 1) Elf.Angle = 90;
								}
								else
								{
									Elf.Intro_Time++;
									if (Elf.Intro_Time >= Elf.Intro_Time_Target)
									{
										Elf.Intro_Time = Elf.Intro_Time_Target;
										// On reaching the target, the intro prompt is re-entered
										// only when the game is neither won nor lost. After a loss
										// the counter simply holds, and the Lose branch takes
										// over.
										if (Lose == false && Win == false) Elf.Intro = true;
									}
								}
							}
							// The cast to int truncates, so Intro_Frame reaches 5 only when the
							// ratio reaches 1. A ratio of 0.5 gives 2.5, which becomes frame 2.
							Elf.Intro_Frame = (int)MathHelper.Lerp(0, 5, Elf.Intro_Time / Elf.Intro_Time_Max);
						}
						else
						{
							// Intro_Time == 0 is the live-play state. After a loss sets
							// Intro_Time_Target to 30, the counter leaves 0, and control falls to
							// the Lose or Win branches.
							if (Elf.Intro_Time == 0)
							{
								// Aiming works with no super or with Dragon_Rapid, but only
								// super_type.None allows shooting and charging. During any other
								// super the draw frame is held at 15.
								if (Super.Type == super_type.None ||
									Super.Type == super_type.Dragon_Rapid)
								{
									// Pushing the stick up (positive Y) lowers the angle by up to
									// 3 degrees per call, and the angle is clamped to the range 50
									// to 130.
									Elf.Angle -= Control.ThumbSticks.Left.Y * 3;
									Elf.Angle = MathHelper.Clamp(Elf.Angle, 50, 130);

									if ((Tutorial.Active == false || Tutorial.Stage >= 5) && Elf.Guide_Fade < 255) Elf.Guide_Fade += 5;

									if (Super.Type == super_type.None)
									{
										// Either trigger draws the bow. Frames advance each call
										// up to 15, the full-draw frame, and stay there while the
										// trigger is held. The Frame < 16 bound stops this branch
										// once the release animation has passed frame 15.
										if ((Control.Triggers.Left > 0 || Control.Triggers.Right > 0) && Elf.Frame < 16)
										{
											// The quiver and draw sounds play only when the draw
											// passes frames 0 and 10 with Counter at 0.
											if (Elf.Frame == 0 && Elf.Counter == 0) MySoundBank.PlayCue("quiver_fast");
											if (Elf.Frame == 10 && Elf.Counter == 0) MySoundBank.PlayCue("draw_fast");
											Elf.Counter++;
											if ((Elf.Frame == image_elf.Length - 1 && Elf.Counter >= 0) ||
												(Elf.Frame < image_elf.Length - 1 && Elf.Counter >= 1))
											{
												Elf.Counter = 0;
												if (Elf.Frame == image_elf.Length - 1)
												{
													Elf.Frame = 0;
													Elf.Counter = 0;
												}

												if (Elf.Frame < 15)
												{
													Elf.Frame++;
													// In tutorial stage 0, reaching full draw shrinks
													// the draw prompt's target scale and grows the shoot
													// prompt's.
													if (Elf.Frame == 15)
													{
														if (Tutorial.Active == true && Tutorial.Stage == 0)
														{
															Tutorial.Draw_Scale_Target = 0.9f;
															Tutorial.Shoot_Scale_Target = 1f;
														}
													}
												}
											}
										}
										else
										{
											// With the trigger released, a partial draw (frames 1
											// to 14) unwinds one frame every second call. A full
											// draw instead plays through to the last frame and
											// fires.
											if (Elf.Frame < 15)
											{
												if (Elf.Frame > 0)
												{
													Elf.Counter++;
													if (Elf.Counter >= 2)
													{
														Elf.Counter = 0;
														if (Elf.Frame > 0) Elf.Frame--;
													}
												}
											}
											else
											{
												Elf.Counter++;
												if (Elf.Frame < image_elf.Length - 1 || Elf.Counter >= 0)
												{
													Elf.Counter = 0;
													// A bow already on its last frame wraps to 0. The
													// arrow is launched on the call in which the frame
													// first becomes the last one, so it fires once per
													// release.
													if (Elf.Frame == image_elf.Length - 1)
													{
														Elf.Frame = 0;
														Elf.Counter = 0;
													}
													else if (Elf.Frame < image_elf.Length - 1) Elf.Frame++;

													if (Elf.Frame == image_elf.Length - 1)
													{
														if (Elf.Special_Active == true)
														{
															if (Elf.Special == special.Volley)
															{
																// Every arrow starts 13 units to the side of
																// Elf.Position (angle - 90) and 76 units along the
																// aim. Volley fires five arrows at angle offsets of
																// -2, -1, 0, +1 and +2 times Spread, each with speed
																// 27.
																Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread * 2)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread * 2)) * 27, Elf.Special, 1));
																Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - Spread)) * 27, Elf.Special, 1));
																Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 27, Elf.Special, 1));
																Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread)) * 27, Elf.Special, 1));
																Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread * 2)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle + Spread * 2)) * 27, Elf.Special, 1));
																MySoundBank.PlayCue("multi");
															}
															else if (Elf.Special == special.Chaos)
															{
																// The Chaos arrow is slower (speed 15), and its tip
																// radius is set right after it is added, through the
																// last list entry.
																Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 15, Elf.Special, 1));
																Arrow[Arrow.Count - 1].Tip.Radius = 5;
															}
															else if (Elf.Special == special.Lightning) Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 27, Elf.Special, 1));
															else
															{
																Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 27, Elf.Special, 5));
																MySoundBank.PlayCue("fire_trail");
															}

															// One charge of the special is spent per shot. The
															// slot is indexed by the numeric value of the
															// special enum.
															Elf.Powerups[(int)Elf.Special]--;
														}
														else Arrow.Add(new arrow(Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 76, MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 27, special.None, 1));

														// The generic "shoot" sound plays for plain, Chaos
														// and Lightning shots. Volley and Fire rely on their
														// own cues.
														if (Elf.Special_Active == false || (Elf.Special != special.Volley && Elf.Special != special.Fire)) MySoundBank.PlayCue("shoot");

														if (Tutorial.Active == true)
														{
															if (Tutorial.Stage == 0)
															{
																Tutorial.Draw_Scale_Target = 1f;
																Tutorial.Shoot_Scale_Target = 0.9f;

																Tutorial.Know_Shoot = true;
															}
															else if (Tutorial.Stage == 2 && Elf.Special_Active == true)
															{
																Tutorial.Stage = 1;

																if (Tutorial.Powerup == 0) Tutorial.Know_Magic = true;

																Tutorial.Powerup_Collected = false;
																Powerup_Stream_Counter = 0;

																Call_Dragon_Count = 0;

																Message_Dismiss(1);
															}
														}

														// The special is disarmed after every shot, so the
														// next arrow is plain unless a special is charged
														// again.
														Elf.Special_Active = false;
													}
												}
											}
										}

										// X moves the tutorial on from stage 0 once shooting is
										// known, and from stages 1 or 2 once magic is known. In
										// stage 2 this is allowed only when X cannot be charging
										// Lightning (not at full draw, or no slot-1 charges), so
										// the two uses of X do not clash.
										if (Tutorial.Active == true && ((Tutorial.Stage == 0 && Tutorial.Know_Shoot == true) ||
											(Tutorial.Know_Magic == true && (Tutorial.Stage == 1 || (Tutorial.Stage == 2 && (Elf.Frame != 15 || Elf.Powerups[1] == 0))))))
										{
											if (Control.Buttons.X == ButtonState.Released) X_Pressed = false;
											if (Control.Buttons.X == ButtonState.Pressed)
											{
												if (!X_Pressed)
												{
													if (Tutorial.Stage == 0)
													{
														Tutorial.Stage = 1;

														Powerup_Stream_Counter = 0;
														for (int m = 0; m < Message.Count; m++) Message_Dismiss(m);
														Message.Add(new message("LEARN TO USE MAGIC", 648 - image_sdg_bar.Height / 2, Color.White));
													}
													else
													{
														// Leaving stage 1 or 2 goes to stage 3. The enemy
														// and powerup lists are replaced with empty ones and
														// a new prompt is shown.
														Tutorial.Stage = 3;

														Enemy = new List<enemy>();

														Powerup_Stream_Counter = 0;
														for (int m = 0; m < Message.Count; m++) Message_Dismiss(m);
														Message.Add(new message("LEARN TO USE MODIFIERS", 648 - image_sdg_bar.Height / 2, Color.White));

														Powerup = new List<powerup>();
													}

													X_Pressed = true;
												}
											}
										}
										else
										{
											// A special keeps charging only while its own button
											// is held (A Chaos, B Fire, X Lightning, Y Volley).
											// Releasing that button before the special arms
											// cancels the charge.
											if ((Control.Buttons.A == ButtonState.Released && Elf.Building == special.Chaos) ||
												(Control.Buttons.B == ButtonState.Released && Elf.Building == special.Fire) ||
												(Control.Buttons.X == ButtonState.Released && Elf.Building == special.Lightning) ||
												(Control.Buttons.Y == ButtonState.Released && Elf.Building == special.Volley))
											{
												if (Elf.Special_Active == false) Elf_Clear_Special();
											}
										}

										if (Control.Buttons.A == ButtonState.Released) A_Pressed = false;
										if (Control.Buttons.B == ButtonState.Released) B_Pressed = false;
										if (Control.Buttons.X == ButtonState.Released) X_Pressed = false;
										if (Control.Buttons.Y == ButtonState.Released) Y_Pressed = false;

										// Specials charge only at full draw. The else-if chain
										// reads one face button per call, in the order A, B, X, Y.
										if (Elf.Frame == 15)
										{
											// Spread_Timer is set to Spread_Timer_Max when Volley
											// arms and counts down only while the bow is fully
											// drawn.
											if (Spread_Timer > 0) Spread_Timer--;

											if (Control.Buttons.A == ButtonState.Pressed)
											{
												// A uses Powerups slot 2, B slot 4, X slot 1 and Y
												// slot 3. The first call picks the special and
												// starts Power_Build. Later calls add one to
												// Special_Count up to Powerup_Build, and each step
												// spawns a vortex 60 units along the aim.
												if (Elf.Powerups[2] > 0)
												{
													if (Elf.Building == special.None)
													{
														Elf.Building = special.Chaos;
														Power_Build.Play();
														A_Pressed = true;
													}
													else if (Elf.Building == special.Chaos)
													{
														if (Elf.Special_Active == false)
														{
															if (Elf.Special_Count < Powerup_Build)
															{
																Elf.Special_Count++;

																Vortex_Add(Vector2.Zero, Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60, Color.LightGreen);
															}

															// The special arms only when the count is full and
															// the Vortex list is empty, so it arms no sooner
															// than Powerup_Build calls after charging began.
															if (Elf.Special_Count == Powerup_Build && Vortex.Count == 0)
															{
																Elf.Special_Active = true;
																Elf.Special = special.Chaos;

																// In tutorial stage 2, arming a special replaces the
																// enemies with three Knight_C targets at fixed
																// positions.
																if (Tutorial.Active == true && Tutorial.Stage == 2)
																{
																	Enemy = new List<enemy>();
																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 360;
																	// Z is the foot line (Y plus half the first frame's
																	// height) and sets the depth order. Each knight's
																	// fields are set through Count - 1 before sorting,
																	// because the sort reorders the list.
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 860;
																	// Sorting ascending by Z keeps the enemies ordered
																	// from top of screen to bottom.
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 260;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 760;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 460;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 760;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });
																}

																MySoundBank.PlayCue("lockload");
															}
														}
													}
												}
											}
											else if (Control.Buttons.B == ButtonState.Pressed)
											{
												if (Elf.Powerups[4] > 0)
												{
													if (Elf.Building == special.None)
													{
														Elf.Building = special.Fire;
														Power_Build.Play();
														B_Pressed = true;
													}
													else if (Elf.Building == special.Fire)
													{
														if (Elf.Special_Active == false)
														{
															if (Elf.Special_Count < Powerup_Build)
															{
																Elf.Special_Count++;

																Vortex_Add(Vector2.Zero, Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60, Color.Red);
															}

															// Fire arms under the same rule as Chaos: a full
															// count and no vortices left.
															if (Elf.Special_Count == Powerup_Build && Vortex.Count == 0)
															{
																Elf.Special_Active = true;
																Elf.Special = special.Fire;

																if (Tutorial.Active == true && Tutorial.Stage == 2)
																{
																	Enemy = new List<enemy>();
																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 360;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 760;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 460;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 860;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 260;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 860;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });
																}

																MySoundBank.PlayCue("lockload");
															}
														}
													}
												}
											}
											else if (Control.Buttons.X == ButtonState.Pressed)
											{
												if (Elf.Powerups[1] > 0)
												{
													if (Elf.Building == special.None)
													{
														Elf.Building = special.Lightning;
														Power_Build.Play();
														X_Pressed = true;
													}
													else if (Elf.Building == special.Lightning)
													{
														if (Elf.Special_Active == false)
														{
															if (Elf.Special_Count < Powerup_Build)
															{
																Elf.Special_Count++;

																Vortex_Add(Vector2.Zero, Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60, Color.SkyBlue);
															}

															if (Elf.Special_Count == Powerup_Build && Vortex.Count == 0)
															{
																Elf.Special_Active = true;
																Elf.Special = special.Lightning;

																// The Lightning demo places all three knights on the
																// row Y = 360, at X 760, 860 and 960.
																if (Tutorial.Active == true && Tutorial.Stage == 2)
																{
																	Enemy = new List<enemy>();
																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 360;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 760;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 360;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 860;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 360;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 960;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });
																}

																MySoundBank.PlayCue("lockload");
															}
														}
													}
												}
											}
											else if (Control.Buttons.Y == ButtonState.Pressed)
											{
												if (Elf.Powerups[3] > 0)
												{
													if (Elf.Building == special.None)
													{
														Elf.Building = special.Volley;
														Power_Build.Play();
														Y_Pressed = true;
													}
													else if (Elf.Building == special.Volley)
													{
														if (Elf.Special_Active == false)
														{
															if (Elf.Special_Count < Powerup_Build)
															{
																Elf.Special_Count++;

																Vortex_Add(Vector2.Zero, Elf.Position + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle - 90)) * 13 + MyMath.GetVector(MathHelper.ToRadians(Elf.Angle)) * 60, Color.Yellow);
															}

															if (Elf.Special_Count == Powerup_Build && Vortex.Count == 0)
															{
																Elf.Special_Active = true;
																Elf.Special = special.Volley;
																Spread_Timer = Spread_Timer_Max;

																if (Tutorial.Active == true && Tutorial.Stage == 2)
																{
																	Enemy = new List<enemy>();
																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 360;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 760;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 460;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 860;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });

																	Enemy.Add(new enemy(enemy_type.Knight_C));
																	Enemy_Define_Textures();
																	Enemy[Enemy.Count - 1].Position.Y = 260;
																	Enemy[Enemy.Count - 1].Z = Enemy[Enemy.Count - 1].Position.Y + Enemy[Enemy.Count - 1].Frames[0].Height / 2;
																	Enemy[Enemy.Count - 1].Floor = Enemy[Enemy.Count - 1].Position.Y;
																	Enemy[Enemy.Count - 1].Position.X = 860;
																	Enemy.Sort(delegate(enemy e1, enemy e2) { return e1.Z.CompareTo(e2.Z); });
																}

																MySoundBank.PlayCue("lockload");
															}
														}
													}
												}
											}
										}
										else
										{
											// Leaving full draw, for example after the release
											// animation starts, cancels any special still
											// charging.
											if (Elf.Building != special.None) Elf_Clear_Special();
										}

										if (Elf.Has_Dragon == true)
										{
											if (Control.Buttons.LeftShoulder == ButtonState.Released &&
												Control.Buttons.RightShoulder == ButtonState.Released) Shoulder_Pressed = false;

											// Either shoulder button spends the stored dragon. It
											// starts a super of the stored type, pauses the music,
											// sets Super_Pause and raises the life target by 0.2,
											// capped at 1.
											if (Control.Buttons.LeftShoulder == ButtonState.Pressed ||
												Control.Buttons.RightShoulder == ButtonState.Pressed)
											{
												if (!Shoulder_Pressed)
												{
													Elf.Has_Dragon = false;
													Super = new super((super_type)Elf.Dragons[Elf.Dragon]);
													Music.Pause();
													Super_Pause = true;

													Elf.Life_Target += 0.2f;
													if (Elf.Life_Target > 1) Elf.Life_Target = 1;

													// Twelve firework stars are sent out 30 degrees
													// apart from (640, 150), a full ring, tinted with
													// the dragon's Special_Color.
													for (int s = 0; s < 12; s++) Star.Add(new star(image_glow, particle.Firework, new Vector2(640, 150), MyMath.GetVector(s * MathHelper.ToRadians(30)) * 10, Special_Color[Elf.Dragons[Elf.Dragon]], 1f));
													MySoundBank.PlayCue("gotpower");

													Shoulder_Pressed = true;
												}
											}

											// The dragon hint appears once in the tutorial, when
											// Dragon_Counter runs out and no super is active.
											if (Elf.Dragon_Counter > 0)
											{
												Elf.Dragon_Counter--;
												if (Elf.Dragon_Counter == 0)
												{
													if (Tutorial.Active == true && Tutorial.Know_Dragon == false && Super.Type == super_type.None)
													{
														Tutorial.Know_Dragon = true;
														Tutorial.Showing_Dragon = true;
														Message.Add(new message("USE DRAGONS TO CLEAR THE SCREEN AND GAIN SOME LIFE", 122 + image_sdg_bar.Height / 2 + image_sdg_bar.Height, Color.White));
													}
												}
											}
										}
									}
									else Elf.Frame = 15;
								}

								// Super_Move runs only while a super is active.
								if (Super.Type != super_type.None) Super_Move();

								Elf.Quiver_Rot++;
								if (Elf.Quiver_Rot >= 360) Elf.Quiver_Rot -= 360;

								// The glow spins twice as fast (4 instead of 2 per call) while a
								// special is armed. Both rotations wrap at 360.
								if (Elf.Special_Active == true) Elf.Glow_Rotation += 4;
								else Elf.Glow_Rotation += 2;
								if (Elf.Glow_Rotation >= 360) Elf.Glow_Rotation -= 360;
							}
							else if (Lose == true)
							{
								// On the lose screen, A dismisses message 0 and sets Continue.
								// From then on, each call goes to Highscores_Name_Entry instead.
								if (Continue == false)
								{
									if (Control.Buttons.A == ButtonState.Released) A_Pressed = false;
									if (Control.Buttons.A == ButtonState.Pressed)
									{
										if (!A_Pressed)
										{
											Message_Dismiss(0);
											Continue = true;
											A_Pressed = true;
										}
									}
								}
								else Highscores_Name_Entry();

								if (Lose_Counter > 0) Lose_Counter--;
							}
							else if (Win == true)
							{
								if (Continue == false)
								{
									if (Control.Buttons.A == ButtonState.Released) A_Pressed = false;
									if (Control.Buttons.A == ButtonState.Pressed)
									{
										if (!A_Pressed)
										{
											Message_Dismiss(0);
											Continue = true;
											A_Pressed = true;
										}
									}
								}
								else Highscores_Name_Entry();

								if (Lose_Counter > 0) Lose_Counter--;

								// Credits scroll up by 0.2 per call until Credit_Y reaches 720 -
								// 35 * Credit.Count - 360 plus half a large-font line. With 20
								// credits that is -340 plus half the height of "0".
								if (Credit_Y > (720 - Credit.Count * 35 - 360) + Font_Large.MeasureString("0").Y / 2) Credit_Y -= 0.2f;
							}
						}
					}

					// The multiplier is the sum of chain, rank and trolls killed, clamped to
					// 1..99. For example, 3 + 2 + 0 gives 5, and all zeros gives 1.
					Elf.Multiplier = Elf.Chain + Elf.Rank + Survival.Trolls_Killed;
					Elf.Multiplier = MathHelper.Clamp(Elf.Multiplier, 1, 99);

					// While Lightning_Pause counts down, the whole simulation below is frozen,
					// including arrows, enemies, fire, powerups, life, scrolling and the win
					// check.
					if (Lightning_Pause > 0) Lightning_Pause--;
					else
					{
						Arrow_Move();
						Enemy_Stream();
						Enemy_Move();
						Trail_Move();
						Vortex_Move();

						Fire_Move();
						Fire2_Move();

						// While any fire exists, Fire_Screen_Counter falls by 25 per call, and the
						// clamp stops it at 0. From 255 it reaches 0 in 11 calls (5 - 25 clamps to
						// 0). All_Color uses the value from before the step, fading toward black,
						// and brightens back to white once no fire remains.
						if (Fire.Count > 0 || Fire2.Count > 0)
						{
							All_Color = Color.Lerp(Color.Black, Color.White, Fire_Screen_Counter / 255f);

							if (Fire_Screen_Counter > 0) Fire_Screen_Counter -= 25;

							Waves += 0.25f;
							if (Waves >= 360) Waves -= 360;
						}
						else
						{
							All_Color = Color.Lerp(Color.Black, Color.White, Fire_Screen_Counter / 255f);

							if (Fire_Screen_Counter < 255) Fire_Screen_Counter += 25;
						}
						Fire_Screen_Counter = (int)MathHelper.Clamp(Fire_Screen_Counter, 0f, 255f);

						Powerup_Move();
						Powerup_Stream();

						if (Elf.Intro == false) Light_Move();
						Star_Move();
						Blood_Move();

						Saw_Move();

						// Life is eased toward Life_Target only in normal play with no super. It
						// heals by 0.0025 per call (0.5 to 0.7 takes 80 calls) and drops by 0.01
						// per call (0.7 to 0.5 takes 20 calls).
						if (Lose == false && Win == false && Super.Type == super_type.None)
						{
							if (Elf.Life < Elf.Life_Target)
							{
								// Heal_Gold flips on every healing call.
								Elf.Heal_Gold = !Elf.Heal_Gold;

								Elf.Life += 0.0025f;
								if (Elf.Life > Elf.Life_Target) Elf.Life = Elf.Life_Target;
								if (Elf.Life > 1) Elf.Life = 1;
							}
							else if (Elf.Life > Elf.Life_Target)
							{
								Elf.Life -= 0.01f;
								if (Elf.Life < Elf.Life_Target) Elf.Life = Elf.Life_Target;

								// Because Life is first clamped up to Life_Target, it goes below 0
								// only when Life_Target itself is negative.
								if (Elf.Life < 0)
								{
									Elf.Life = 0;
									Lose = true;
									Lose_Counter = Lose_Counter_Max;
									// Setting Intro_Time_Target to 30 moves Intro_Time off 0,
									// which stops gameplay input and routes later calls to the
									// Lose branch.
									Elf.Intro_Time_Target = 30;
									Elf_Clear_Special();

									Music.Stop(AudioStopOptions.Immediate);
									// The stopped Music cue is replaced by a fresh "track0" cue,
									// since a stopped cue cannot be replayed, and the "lose" cue
									// plays.
									Music = MySoundBank.GetCue("track0");
									Music_Ending = MySoundBank.GetCue("lose");
									Music_Ending.Play();

									Message.Add(new message("GAME OVER", 175, Color.Red));
								}
							}
						}

						Escape_Move();

						// The background scrolls only in live play: not during the intro, not
						// before tutorial stage 5 and not during a super.
						if (Elf.Intro == false && (Tutorial.Active == false || Tutorial.Stage >= 5) && Super.Type == super_type.None)
						{
							Level.X -= Level.Speed;
							// Past -880 the layer jumps to 200, after 1080 units of travel. The
							// three background slots then shift along, and Back2 cycles through
							// image_background.
							if (Level.X < -880)
							{
								Level.X = 200;
								Level.Back0 = Level.Back1;
								Level.Back1 = Level.Back2;
								Level.Back2++;
								if (Level.Back2 == image_background.Length) Level.Back2 = 0;
							}
						}

						// Death_Sound flags are cleared after every mover has run, so any flag set
						// during this step lasts only until this point.
						for (int d = 0; d < Death_Sound.Length; d++) Death_Sound[d] = false;

						Win_Game();
					}

					Lightning_Move();
					Chain_Move();
					Rank_Move();

					if (Elf.Shake > 0) Elf.Shake--;
					if (Screen_Shake > 0) Screen_Shake--;

					Colorize_Background(false);

					// Music is updated outside the intro, and always during the tutorial.
					if (Elf.Intro == false || Tutorial.Active == true) Play_Music();

					if (Tutorial.Active == true)
					{
						if (Tutorial.Stage == 0)
						{
							// The stage-0 prompt scales move 0.01 per call toward the targets set
							// when drawing and shooting.
							if (Tutorial.Draw_Scale < Tutorial.Draw_Scale_Target) Tutorial.Draw_Scale += 0.01f;
							if (Tutorial.Draw_Scale > Tutorial.Draw_Scale_Target) Tutorial.Draw_Scale -= 0.01f;

							if (Tutorial.Shoot_Scale < Tutorial.Shoot_Scale_Target) Tutorial.Shoot_Scale += 0.01f;
							if (Tutorial.Shoot_Scale > Tutorial.Shoot_Scale_Target) Tutorial.Shoot_Scale -= 0.01f;
						}
						else if (Tutorial.Stage == 2)
						{
							Tutorial.Button_Flash++;
							if (Tutorial.Button_Flash > Tutorial.Button_Flash_Max) Tutorial.Button_Flash = 0;
						}
						else if (Tutorial.Stage == 5)
						{
							// Invincible_Delay counts down once in stage 5. When it reaches zero,
							// two messages are added, and the first one flashes.
							if (Tutorial.Invincible_Delay > 0)
							{
								Tutorial.Invincible_Delay--;
								if (Tutorial.Invincible_Delay <= 0)
								{
									Message.Add(new message("YOU ARE INVINCIBLE FOR 1 MINUTE AND CANNOT LOSE", 475 - image_sdg_bar.Height / 2, Color.Yellow));
									Message[Message.Count - 1].Flash = true;
									Message.Add(new message("PRACTICE COMBINING MAGIC AND MODIFIERS", 475 + image_sdg_bar.Height / 2, Color.White));
								}
							}
						}

						if (Tutorial.Stage == 5 && Tutorial.Know_Combo == false)
						{
							// The combo hint is shown once, after 1800 calls (30 * 60) in stage 5
							// during which the player held a charge in any of slots 1 to 4.
							if (Elf.Powerups[1] > 0 || Elf.Powerups[2] > 0 || Elf.Powerups[3] > 0 || Elf.Powerups[4] > 0) Tutorial.Show_Combo_Counter++;
							if (Tutorial.Show_Combo_Counter >= 30 * 60)
							{
								Tutorial.Know_Combo = true;
								Message.Add(new message("SHOOT MAGIC ARROWS INTO MODIFIERS TO CREATE COMBOS", 648 - image_combo_bar.Height - image_sdg_bar.Height / 2 + 40, Color.Yellow));
								Message[Message.Count - 1].Flash = true;
							}
						}
					}
				}
			}

			// Tutorial flash and Pulse keep running while paused, because they sit outside the
			// Pause check.
			if (Tutorial.Active == true)
			{
				Tutorial.Flash++;
				if (Tutorial.Flash > Tutorial.Flash_Max) Tutorial.Flash = 0;

				if (Tutorial.Stage < 5)
				{
					Pulse += 0.1f;
					if (Pulse >= 360) Pulse -= 360;
				}
			}

			// Back opens the quit confirmation on any call, paused or not, and is edge-triggered
			// like the other buttons.
			if (Control.Buttons.Back == ButtonState.Released) Back_Pressed = false;
			if (Control.Buttons.Back == ButtonState.Pressed && !Back_Pressed)
			{

				Error_Call((PlayerIndex)Primary_Pad, "WARNING", "QUIT GAME?", new List<string> { "Keep Playing", "Return To Title Screen" }, MessageBoxIcon.Warning);

				MySoundBank.PlayCue("click");
				Back_Pressed = true;
			}
		}
		#endregion
	}
}
