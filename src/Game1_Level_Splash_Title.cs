/*
 * Sets up and advances a play session and runs the splash and title screens for Game1. Init_Level
 * resets flags, entity lists and shuffled orders, then calls Level_Build, which turns the current
 * level image into per-column pits of monsters. Next_Level steps up to level 10 and rebuilds, and
 * Win_Game switches to the ending once level 10 is cleared. Splash_Nav and Splash_Draw step
 * through three timed splash stages. Title_Nav and Draw_Main_Menu share Menu.Selection, each
 * item's Fade, Shake_Counter and Rotation, and the trial-mode item count. The nav methods change
 * state each frame and the draw methods render it, except that Draw_Main_Menu also counts down the
 * shake timers.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Ranger
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Resets all per-run state for a new game: it recreates every entity list and the elf,
        /// shuffles the background and dragon orders, and builds the level through Level_Build.
        /// </summary>
        private void Init_Level()
        {
            // Clears the outcome and pause flags so a previous run's win, loss or pause does not
            // carry into the new one.
            Win = false; Lose = false; Continue = false;
            Pause = false; Guide_Paused = false;

            // Builds a pool of background indices 0 to Length-1, which the loop below draws from
            // without replacement.
            List<int> Temp_Back_List = new List<int>();
            for (int i = 0; i < Back_List.Length; i++) Temp_Back_List.Add(i);
            for (int i = 0; i < Back_List.Length; i++)
            {
                // The tutorial keeps the identity order, so its backgrounds are always the same.
                // Otherwise each slot takes a random remaining index and removes it, giving a
                // permutation with no repeats. For length 3 with pool {0,1,2}: picking 1 leaves
                // {0,2}, picking 0 leaves {2}, and the last slot takes 2, so the order is 1,0,2.
                if (Tutorial.Active) Back_List[i] = i;
                else
                {
                    RND = MyMath.GetRandomInteger(0, Temp_Back_List.Count - 1);
                    Back_List[i] = Temp_Back_List[RND];
                    Temp_Back_List.RemoveAt(RND);
                }
            }


            // The tutorial uses level image 0, and normal play starts at 1. Next_Level counts up
            // from whichever value is set here.
            if (Tutorial.Active) Level.Num = 0;
            else Level.Num = 1;
            Level.X = 0;
            // Back0 starts at the last background image index and Back1 and Back2 at the first
            // two, so the three slots begin as consecutive indices that wrap around the end of
            // image_background.
            Level.Back0 = image_background.Length-1; Level.Back1 = 0; Level.Back2 = 1;

            // Must run after Level.Num is set, since it reads image_level[Level.Num].
            Level_Build();

            // The sky starts gray and heads toward a color from MyMath.Color_All, while the ground
            // starts and stays gray. The counter and Color_Stage set where the color cycle begins.
            Level.Color_Sky = Color.Gray; Level.Color_Sky_Target = MyMath.Color_All();
            Level.Color_Ground = Color.Gray; Level.Color_Ground_Target = Color.Gray;
            Level.Color_Counter = Level.Color_Counter_Max;
            Level.Color_Stage = 3;

            // Fresh lists drop every entity left over from a previous run.
            Arrow = new List<arrow>();
            Enemy = new List<enemy>();
            Trail = new List<trail>();
            Vortex = new List<vortex>();
            Lightning = new List<lightning>();
            Fire = new List<fire>();
            Powerup = new List<powerup>();
            Star = new List<star>();
            Blood = new List<star>();
            Saw = new List<saw>();
            Escape = new List<escape>();
            Message = new List<message>();
            Light = new List<light>();
            // Four lights are created here, and the warm-up loop below moves them with Light_Move.
            for (int i = 0; i < 4; i++) Light.Add(new light());

            Elf = new elf();

            // Uses the same draw-without-replacement shuffle as the backgrounds, over values 1 to
            // 4, filling Dragons[1] to Dragons[4]. Index 0 is not assigned here.
            List<int> Temp_List = new List<int>();
            for (int i = 1; i < 5; i++) Temp_List.Add(i);
            for (int i = 1; i < 5; i++)
            {
                // The tutorial order is fixed: i=1 gets 4, i=2 gets 3, i=3 gets 2 and i=4 gets 1.
                if (Tutorial.Active) Elf.Dragons[i] = 5 - i;
                else
                {
                    RND = MyMath.GetRandomInteger(0, Temp_List.Count - 1);
                    Elf.Dragons[i] = Temp_List[RND];
                    Temp_List.RemoveAt(RND);
                }
            }
            Create_Playlist();

            Survival.Trolls_Killed = 0;

            Enemy_Tick = 0;
            // Starts at -1, one before column 0. Win_Game waits for this value to reach the last
            // column of the level image, Image_Level.Width - 1.
            Enemy_Second = -1;
            Fire_Screen_Counter = 255;

            All_Color = Color.White;

            Super = new super(super_type.None);

            Call_Dragon = 10;
            Call_Dragon_Count = 0;

            Powerup_Cue = 0;
            Screen_Shake = 0;

            // Runs 300 light and background-color updates before play begins, so the first drawn
            // frame already shows them 300 steps along.
            for (int i = 0; i < 300; i++)
            {
                Light_Move();
                Colorize_Background(true);
            }

            // Adds the opening message, with its Y position set relative to the height of
            // image_sdg_bar.
            Message.Add(new message("DEFEND US OH MIGHTY ELVEN RANGER", 648 - image_sdg_bar.Height / 2, Color.White));
        }

        /// <summary>
        /// Moves to the next level image and restarts enemy timing. At level 10 it does nothing, so
        /// 10 is the last level reachable this way.
        /// </summary>
        private void Next_Level()
        {
            if (Level.Num < 10)
            {
                Level.Num++;

                // Rebuilds the pits from the new image, then resets Enemy_Tick and Enemy_Second
                // the same way Init_Level does, so enemy timing starts over for the new level.
                Level_Build();
                Enemy_Tick = 0;
                Enemy_Second = -1;
            }
        }
        /// <summary>
        /// Turns the current level image into spawn data. Each pixel column becomes one pit, and
        /// each non-white pixel in that column becomes a monster.
        /// </summary>
        private void Level_Build()
        {
            Image_Level = image_level[Level.Num];

            // GetData fills the array row by row, so pixel (x, y) sits at index x + y * Width. For
            // a 100-pixel-wide image, pixel (3, 2) is at index 203.
            int total = Image_Level.Width * Image_Level.Height;
            Color[] Colors = new Color[total];
            Image_Level.GetData<Color>(Colors);

            // Creates one pit per column. The pits are rebuilt from scratch, so monsters from the
            // previous level are dropped.
            Pit = new pit[Image_Level.Width];
            for (int i = 0; i < Pit.Length; i++) Pit[i] = new pit();
            // Columns form the outer loop and rows the inner one, so each pit's monsters are added
            // in top-to-bottom row order.
            for (int i = 0; i < Image_Level.Width; i++)
                for (int j = 0; j < Image_Level.Height; j++)
                {
                    // White pixels are empty. Any other color becomes a monster built from its row
                    // j and the pixel's green and blue channels. The red channel is not read.
                    if (Colors[i + j * Image_Level.Width] != Color.White)
                    {
                        Pit[i].Monster.Add(new monster(j, Colors[i + j * Image_Level.Width].G,
                                                          Colors[i + j * Image_Level.Width].B));
                    }
                }
        }
        /// <summary>
        /// Can be checked every frame, but acts only once because it sets Win. It needs all of
        /// these: the final level, no living enemies, spawning at the last image column, and no
        /// super active.
        /// </summary>
        private void Win_Game()
        {
            if (!Win && Level.Num == 10 && Living_Enemies == 0 && Enemy_Second == Image_Level.Width - 1
                && Super.Type == super_type.None)
            {
                Win = true;
                // Starts the credits scroll at Y 720 and resets the lose counter to its maximum.
                Credit_Y = 720;
                Lose_Counter = Lose_Counter_Max;

                Elf.Intro_Time_Target = 30;
                Elf_Clear_Special();

                // Stops the current track at once. Music is then reassigned to the "track0" cue
                // without playing it, and only the ending cue is started.
                Music.Stop(AudioStopOptions.Immediate);

                Music = MySoundBank.GetCue("track0");

                Music_Ending = MySoundBank.GetCue("ending");
                Music_Ending.Play();

                Message.Add(new message("GAME OVER", 175, Color.White));
            }
        }

        /// <summary>
        /// Advances the splash sequence by one frame. Stages 1 and 2 each last 260 frames and then
        /// fade to the splash state again. Stage 3 fades to the title at frame 260.
        /// </summary>
        private void Splash_Nav()
        {
            if (Splash_Stage == 1)
            {
                Splash_Counter++;
                if (Splash_Counter == 260)
                {
                    // Resets the counter here so the next splash stage starts at 0. Splash_Stage
                    // itself is not changed in this method.
                    Splash_Counter = 0;
                    FadeTo(state.Splash);
                }
            }
            else if (Splash_Stage == 2)
            {
                Splash_Counter++;
                if (Splash_Counter == 260)
                {
                    Splash_Counter = 0;
                    FadeTo(state.Splash);
                }
            }
            else if (Splash_Stage == 3)
            {
                Splash_Counter++;
                // Stage 3 does not reset the counter, so it runs past 260 and the equality test
                // calls FadeTo only once.
                if (Splash_Counter == 260) FadeTo(state.Title);
            }

            // Pressing A on any of the four pads skips straight to the title from any stage. This
            // check runs on every frame the button is held.
            for (int i = 0; i < 4; i++)
            {
                Control = GamePad.GetState((PlayerIndex)i);
                if (Control.Buttons.A == ButtonState.Pressed) FadeTo(state.Title);
            }
        }
        /// <summary>
        /// Draws the current splash stage, centered horizontally at x 640 by using origins at half
        /// the image or text width.
        /// </summary>
        private void Splash_Draw()
        {
            if (Splash_Stage == 1)
            {
                // The coin spins by Coin degrees around its center, beneath the unrotated logo
                // drawn next.
                spriteBatch.Draw(image_sdg_coin, new Vector2(640, 310), null, Color.White,
                    MathHelper.ToRadians(Coin), new Vector2(image_sdg_coin.Width / 2, image_sdg_coin.Height / 2), 1, SpriteEffects.None, 0);
                spriteBatch.Draw(image_sdg_logo, new Vector2(640, 310), null, Color.White,
                    0, new Vector2(image_sdg_logo.Width / 2, image_sdg_logo.Height / 2), 1, SpriteEffects.None, 0);
                // The vertical origin uses the height of "0" rather than the measured text, so
                // every line is centered on the same font height.
                spriteBatch.DrawString(Font, "PRESENTS", new Vector2(640, 410), Text_Color,
                    0, new Vector2(Font.MeasureString("PRESENTS").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            }
            else if (Splash_Stage == 2)
                spriteBatch.DrawString(Font, "A Telvonex Brothers Production", new Vector2(640, 360), Text_Color,
                    0, new Vector2(Font.MeasureString("A Telvonex Brothers Production").X / 2, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
            else if (Splash_Stage == 3)
                spriteBatch.DrawString(Font, "Music by SAM ROWAN", new Vector2(640, 360), Text_Color,
                    0, new Vector2(Font.MeasureString("Music by SAM ROWAN").X / 2, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Per-frame title update with two modes. The press-start mode waits for Start on any pad.
        /// The menu mode reads only the primary pad, and runs only when sign-in, data and a
        /// connected storage device are ready and SaveGameRequested is 0. The sparkles and elf glow
        /// animate in both modes.
        /// </summary>
        private void Title_Nav()
        {
            int i;
            if (Press_Start)
            {
                // Back_Pressed clears only once all four pads release Back. Pressing Back in the
                // menu sets it, which keeps that same held press from reaching the Exit check
                // below.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Released &&
                    GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Released &&
                    GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Released &&
                    GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Released) Back_Pressed = false;
                if (!Back_Pressed)
                {
                    for (i = 0; i < 4; i++)
                    {
                        Control = GamePad.GetState((PlayerIndex)i);
                        if (Control.Buttons.Start == ButtonState.Pressed)
                        {
                            // With Uses_Data, the sign-in, data and storage flags are reset, so
                            // they must be met again before the menu branch runs. Without it,
                            // sign-in and data count as done, but the menu branch still needs
                            // storagedevice set and connected.
                            if (Uses_Data)
                            {
                                Create_Set();
                                Signed_In = false; DataLoaded = false; StorageDeviceSelected = false;
                            }
                            else
                            {
                                Signed_In = true; DataLoaded = true;
                            }
                            Menu.Selection = 0;
                            Press_Start = false;
                            // The pad that pressed Start becomes the only one the menu reads. The
                            // break means the lowest-numbered pad wins when several press Start
                            // together.
                            Primary_Pad = i;
                            Menu.Item[0].Fade = 0;
                            break;
                        }
                        // Back exits the game, but only for pads checked before a Start press ends
                        // the loop.
                        if (Control.Buttons.Back == ButtonState.Pressed) Exit();
                    }
                }
                // Any messages are cleared on every frame of the press-start screen.
                if (Message.Count > 0) Message = new List<message>();
            }
            else if (Signed_In && DataLoaded && storagedevice != null && storagedevice.IsConnected && SaveGameRequested == 0)
            {
                Control = GamePad.GetState((PlayerIndex)Primary_Pad);

                // A_Pressed, Back_Pressed and Move_Pressed make each press act only once. Each
                // clears only when its input is released, and Move_Pressed needs D-pad up, D-pad
                // down and stick Y all at rest.
                if (Control.Buttons.A == ButtonState.Released) A_Pressed = false;
                if (Control.Buttons.Back == ButtonState.Released) Back_Pressed = false;
                if (Control.DPad.Down == ButtonState.Released && Control.DPad.Up == ButtonState.Released &&
                    Control.ThumbSticks.Left.Y == 0) Move_Pressed = false;

                // The stick and D-pad act alike, and any nonzero stick tilt counts as a move.
                if (Control.DPad.Down == ButtonState.Pressed || Control.ThumbSticks.Left.Y < 0)
                {
                    if (!Move_Pressed)
                    {
                        Menu.Selection++;
                        // The last item can only be reached in trial mode. With seven items, full
                        // mode wraps from 6 to 0, so selections run 0 to 5. Trial mode wraps from
                        // 7 to 0 and can reach 6.
                        if (Guide.IsTrialMode && Menu.Selection == Menu.Item.Length) Menu.Selection = 0;
                        else if (!Guide.IsTrialMode && Menu.Selection == Menu.Item.Length - 1) Menu.Selection = 0;
                        MySoundBank.PlayCue("whoosh");
                        Title_Help();
                        Move_Pressed = true;
                    }
                }
                else if (Control.DPad.Up == ButtonState.Pressed || Control.ThumbSticks.Left.Y > 0)
                {
                    if (!Move_Pressed)
                    {
                        Menu.Selection--;
                        // Moving up from item 0 wraps to the last reachable item: Length-1 in
                        // trial mode, Length-2 otherwise, matching the downward wrap.
                        if (Menu.Selection == -1)
                        {
                            if (Guide.IsTrialMode) Menu.Selection = Menu.Item.Length - 1;
                            else Menu.Selection = Menu.Item.Length - 2;
                        }
                        MySoundBank.PlayCue("whoosh");
                        Title_Help();
                        Move_Pressed = true;
                    }
                }
                else if (Control.Buttons.A == ButtonState.Pressed)
                {
                    if (!A_Pressed)
                    {
                        // Items 0, 2 and 3 are refused in trial mode with a timed message. These
                        // are the same items Draw_Main_Menu draws with a lock.
                        if (Menu.Selection == 0) //level 1
                        {
                            if (Guide.IsTrialMode) Message.Add(new message
                                ("NOT AVAILABLE IN TRIAL MODE", 662 - image_sdg_bar.Height / 2, 120, Color.White));
                            else
                            {
                                // Each play option sets Tutorial, the survival settings, a fresh
                                // highscore position and Powerup_Chance before fading to the play
                                // state.
                                Tutorial = new tutorial(false);
                                Survival.Active = false;

                                VO_Stop();

                                Highscore.Position = new score();
                                Powerup_Chance = 3;
                                // Dismisses every current message before leaving the title.
                                for (i = 0; i < Message.Count; i++) Message_Dismiss(i);

                                FadeTo(state.Play);
                            }
                        }
                        else if (Menu.Selection == 1) //tutorial
                        {
                            // The tutorial calls Survival_Init with 60 and 180 and uses a lower
                            // Powerup_Chance of 2. It is not locked in trial mode.
                            Tutorial = new tutorial(true);
                            Survival_Init(60, 180, false);

                            VO_Stop();

                            Highscore.Position = new score();
                            Powerup_Chance = 2;
                            for (i = 0; i < Message.Count; i++) Message_Dismiss(i);

                            FadeTo(state.Play);
                        }
                        // A plain if rather than else-if. None of the branches above change
                        // Selection, so at most one action still runs per press.
                        if (Menu.Selection == 2) //survival
                        {
                            if (Guide.IsTrialMode) Message.Add(new message
                                ("NOT AVAILABLE IN TRIAL MODE", 662 - image_sdg_bar.Height / 2, 120, Color.White));
                            else
                            {
                                Tutorial = new tutorial(false);
                                Survival_Init(40, 120, false);

                                VO_Stop();

                                Highscore.Position = new score();
                                Powerup_Chance = 3;
                                for (i = 0; i < Message.Count; i++) Message_Dismiss(i);

                                FadeTo(state.Play);
                            }
                        }
                        if (Menu.Selection == 3) //survival x2
                        {
                            if (Guide.IsTrialMode) Message.Add(new message
                                ("NOT AVAILABLE IN TRIAL MODE", 662 - image_sdg_bar.Height / 2, 120, Color.White));
                            else
                            {
                                Tutorial = new tutorial(false);
                                // Matches the survival option except that it passes true as the
                                // third Survival_Init argument.
                                Survival_Init(40, 120, true);

                                VO_Stop();

                                Highscore.Position = new score();
                                Powerup_Chance = 3;

                                FadeTo(state.Play);
                            }
                        }
                        else if (Menu.Selection == 4) //music
                        {
                            // Toggles music by setting the volume to 0 or 1. Draw_Main_Menu reads
                            // Music_Is_On to label the item "(on)" or "(off)".
                            if (Music_Is_On)
                            {
                                Music_Is_On = false;
                                Volume.SetVolume(0);
                            }
                            else
                            {
                                Music_Is_On = true;
                                Volume.SetVolume(1);
                            }
                        }
                        else if (Menu.Selection == 5) //highscores
                        {
                            Survival.Active = false;
                            for (i = 0; i < Message.Count; i++) Message_Dismiss(i);
                            VO_Stop();
                            FadeTo(state.Highscores);
                        }
                        else if (Menu.Selection == 6) //marketplace
                        {
                            // Opening the marketplace needs a profile on the primary pad that is
                            // signed in to LIVE and allowed to purchase content. Otherwise an
                            // alert goes through Error_Call, addressed to player Primary_Pad + 1.
                            if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null &&
                                Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive &&
                                Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
                            {
                                // Moves the selection back to item 0 before the marketplace opens.
                                Menu.Selection = 0;
                                MySoundBank.PlayCue("click");
                                Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                            }
                            else
                            {
                                PlayerIndex Holder_Num = (PlayerIndex)Primary_Pad;
                                string Holder_Title = "MESSAGE FOR PLAYER " + (Primary_Pad + 1).ToString();
                                String Holder_Message = "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.";
                                List<string> Holder_Options = new List<string>();
                                Holder_Options.Add("Ok"); Error_Call(Holder_Num, Holder_Title, Holder_Message, Holder_Options, MessageBoxIcon.Alert);
                            }
                        }
                        // Plays the click for every accepted A press, including refused trial
                        // items.
                        MySoundBank.PlayCue("click");
                        A_Pressed = true;
                    }
                }
                else if (Control.Buttons.Back == ButtonState.Pressed)
                {
                    if (!Back_Pressed)
                    {
                        // Back returns to the press-start screen. Back_Pressed stays set, so that
                        // screen waits until all pads release Back before reacting to it.
                        Press_Start = true;
                        MySoundBank.PlayCue("click");
                        Back_Pressed = true;
                    }
                }

                // Each frame, the selected item's Fade steps by 1 toward Fade_Max and every other
                // item steps toward 0. Reaching the maximum clamps Fade, starts a 5-frame shake
                // and plays "hit". While Fade is moving, Rotation is re-randomized between -5 and
                // 5.
                for (i = 0; i < Menu.Item.Length; i++)
                {
                    if (i == Menu.Selection) Menu.Item[i].Fade_Target = Menu.Fade_Max;
                    else Menu.Item[i].Fade_Target = 0;
                    if (Menu.Item[i].Fade < Menu.Item[i].Fade_Target)
                    {
                        Menu.Item[i].Fade++;
                        if (Menu.Item[i].Fade >= Menu.Item[i].Fade_Target)
                        {
                            Menu.Item[i].Fade = Menu.Item[i].Fade_Target;
                            Menu.Item[i].Shake_Counter = 5;
                            MySoundBank.PlayCue("hit");
                        }
                        Menu.Item[i].Rotation = MyMath.Lerp(-5, 5);
                    }
                    if (Menu.Item[i].Fade > Menu.Item[i].Fade_Target)
                    {
                        Menu.Item[i].Fade--;
                        if (Menu.Item[i].Fade < Menu.Item[i].Fade_Target) Menu.Item[i].Fade = Menu.Item[i].Fade_Target;
                        Menu.Item[i].Rotation = MyMath.Lerp(-5, 5);
                    }
                }
                // Shows Title_Help again on item 0 once the sparkle burst has ended and no message
                // is on screen.
                if (Title_Bright == 0 && Menu.Selection == 0 && Message.Count == 0) Title_Help();
            }

            // Pulse and Elf.Glow_Rotation both wrap at 360 so they stay within one turn.
            Pulse += .1f;
            if (Pulse >= 360) Pulse -= 360;
            // While Title_Bright counts down, one sparkle per frame appears at a random spot in
            // the 1280 by 720 area and lives 120 frames. Its last constructor argument drops from
            // a random 0.5 to 1 toward 0 as Title_Bright falls.
            if (Title_Bright > 0)
            {
                Title_Bright--;
                Star.Add(new star(image_glow, particle.Sparkle, new Vector2(MyMath.GetRandomInteger(0, 1280), MyMath.GetRandomInteger(0, 720)),
                    new Vector2(0, 1), Color.White, MathHelper.Lerp(0, MyMath.Lerp(.5f, 1), Title_Bright / Title_Bright_Max)));
                Star[Star.Count - 1].Life_Max = 120;
                Star[Star.Count - 1].Life = Star[Star.Count - 1].Life_Max;
            }
            Star_Move();

            Elf.Glow_Rotation++;
            if (Elf.Glow_Rotation >= 360) Elf.Glow_Rotation -= 360;
        }
        /// <summary>
        /// Draws the title menu. Item i sits at (862, 260 + i * gap), where gap is the height of
        /// image_menu_back. It uses the same trial-dependent item count as Title_Nav.
        /// </summary>
        private void Draw_Main_Menu()
        {
            // The arrow's X moves from -width/2 at Fade 0 to Menu_Position.X at full Fade, on the
            // selected row. It rotates only once the item is fully highlighted.
            Vector2 Menu_Position = new Vector2(862, 260);
            int Menu_Gap = image_menu_back.Height;

            int Menu_Items;
            if (Guide.IsTrialMode) Menu_Items = Menu.Item.Length;
            else Menu_Items = Menu.Item.Length - 1;

            //Drawing the arrow first to keep the arrow in the back
            if (Menu.Item[Menu.Selection].Fade == Menu.Fade_Max)
                spriteBatch.Draw(image_menu_arrow, new Vector2(MathHelper.Lerp
                    (-image_menu_arrow.Width / 2, Menu_Position.X, Menu.Item[Menu.Selection].Fade / Menu.Fade_Max),
                    Menu_Position.Y + (Menu.Selection * Menu_Gap)), null, Color.White, MathHelper.ToRadians(Menu.Item[Menu.Selection].Rotation),
                    new Vector2(image_menu_arrow.Width / 2, image_menu_arrow.Height / 2), 1, SpriteEffects.None, 0);
            else
                spriteBatch.Draw(image_menu_arrow, new Vector2(MathHelper.Lerp
                    (-image_menu_arrow.Width / 2, Menu_Position.X, Menu.Item[Menu.Selection].Fade / Menu.Fade_Max),
                    Menu_Position.Y + (Menu.Selection * Menu_Gap)), null, Color.White, 0,
                    new Vector2(image_menu_arrow.Width / 2, image_menu_arrow.Height / 2), 1, SpriteEffects.None, 0);

            for (int i = 0; i < Menu_Items; i++)
            {
                // Shake timers are counted down here in the draw pass. Each shaking frame offsets
                // the item by -2 to 2 on each axis, using GetRandomInteger.
                if (Menu.Item[i].Shake_Counter > 0)
                {
                    Menu.Item[i].Shake_Counter--;
                    Menu.Item[i].Shake = new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2));
                }
                else Menu.Item[i].Shake = Vector2.Zero;

                // Only a fully highlighted item is drawn with rotation and shake, and the rest are
                // drawn flat. The text color blends from tan to white by Fade / Fade_Max.
                if (Menu.Item[i].Fade == Menu.Fade_Max)
                {
                    spriteBatch.Draw(image_menu_back, Menu_Position + new Vector2(0, i * Menu_Gap) + Menu.Item[i].Shake, null, Color.White, MathHelper.ToRadians(Menu.Item[i].Rotation),
                        new Vector2(image_menu_back.Width / 2, image_menu_back.Height / 2), 1, SpriteEffects.None, 0);
                    // The MUSIC label shows its on/off state, while the vertical origin is still
                    // measured from the plain name.
                    if (Menu.Names[i] == "MUSIC")
                    {
                        if (Music_Is_On) spriteBatch.DrawString(Font_Large, "MUSIC (on)", Menu_Position + new Vector2(0, i * Menu_Gap + 2) + Menu.Item[i].Shake,
                            Color.Lerp(new Color(205, 171, 126), Color.White, Menu.Item[i].Fade / Menu.Fade_Max), MathHelper.ToRadians(Menu.Item[i].Rotation),
                            new Vector2(Font_Large.MeasureString("MUSIC (on)").X / 2, Font_Large.MeasureString(Menu.Names[i]).Y / 2), 1, SpriteEffects.None, 0);
                        else spriteBatch.DrawString(Font_Large, "MUSIC (off)", Menu_Position + new Vector2(0, i * Menu_Gap + 2) + Menu.Item[i].Shake,
                            Color.Lerp(new Color(205, 171, 126), Color.White, Menu.Item[i].Fade / Menu.Fade_Max), MathHelper.ToRadians(Menu.Item[i].Rotation),
                            new Vector2(Font_Large.MeasureString("MUSIC (off)").X / 2, Font_Large.MeasureString(Menu.Names[i]).Y / 2), 1, SpriteEffects.None, 0);
                    }
                    else spriteBatch.DrawString(Font_Large, Menu.Names[i], Menu_Position + new Vector2(0, i * Menu_Gap + 2) + Menu.Item[i].Shake,
                            Color.Lerp(new Color(205, 171, 126), Color.White, Menu.Item[i].Fade / Menu.Fade_Max), MathHelper.ToRadians(Menu.Item[i].Rotation),
                            new Vector2(Font_Large.MeasureString(Menu.Names[i]).X / 2, Font_Large.MeasureString(Menu.Names[i]).Y / 2), 1, SpriteEffects.None, 0);
                    // Draws a lock over items 0, 2 and 3 in trial mode, the same items Title_Nav
                    // refuses.
                    if (Guide.IsTrialMode && (i == 0 || i == 2 || i == 3))
                        spriteBatch.Draw(image_lock, Menu_Position + new Vector2(0, i * Menu_Gap) + Menu.Item[i].Shake, null, Color.White, MathHelper.ToRadians(Menu.Item[i].Rotation),
                            new Vector2(130, image_lock.Height / 2), 1, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.Draw(image_menu_back, Menu_Position + new Vector2(0, i * Menu_Gap), null, Color.White, 0,
                        new Vector2(image_menu_back.Width / 2, image_menu_back.Height / 2), 1, SpriteEffects.None, 0);
                    if (Menu.Names[i] == "MUSIC")
                    {
                        if (Music_Is_On) spriteBatch.DrawString(Font_Large, "MUSIC (on)", Menu_Position + new Vector2(0, i * Menu_Gap + 2),
                            Color.Lerp(new Color(205, 171, 126), Color.White, Menu.Item[i].Fade / Menu.Fade_Max), 0,
                            new Vector2(Font_Large.MeasureString("MUSIC (on)").X / 2, Font_Large.MeasureString(Menu.Names[i]).Y / 2), 1, SpriteEffects.None, 0);
                        else spriteBatch.DrawString(Font_Large, "MUSIC (off)", Menu_Position + new Vector2(0, i * Menu_Gap + 2),
                            Color.Lerp(new Color(205, 171, 126), Color.White, Menu.Item[i].Fade / Menu.Fade_Max), 0,
                            new Vector2(Font_Large.MeasureString("MUSIC (off)").X / 2, Font_Large.MeasureString(Menu.Names[i]).Y / 2), 1, SpriteEffects.None, 0);
                    }
                    else spriteBatch.DrawString(Font_Large, Menu.Names[i], Menu_Position + new Vector2(0, i * Menu_Gap + 2),
                            Color.Lerp(new Color(205, 171, 126), Color.White, Menu.Item[i].Fade / Menu.Fade_Max), 0,
                            new Vector2(Font_Large.MeasureString(Menu.Names[i]).X / 2, Font_Large.MeasureString(Menu.Names[i]).Y / 2), 1, SpriteEffects.None, 0);
                    if (Guide.IsTrialMode && (i == 0 || i == 2 || i == 3)) spriteBatch.Draw(image_lock, Menu_Position + new Vector2(0, i * Menu_Gap), null,
                        Color.White, 0, new Vector2(130, image_lock.Height / 2), 1, SpriteEffects.None, 0);
                }
            }
        }
    }
}
