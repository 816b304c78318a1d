/*
 * Handles the highscore screens: adding a finished run's score to a table, showing the story or
 * survival table, and leaving to the title. Highscores_Name_Entry checks whether the run beats the
 * lowest entry of the active mode's table, gets a name from the system keyboard, puts the entry
 * into the table, stores it in Highscore.Position, then sets SaveGameRequested to 30 and fades to
 * the highscore state. Highscores_Init fills the padded strings and name scales that
 * Highscores_Draw reads by row index, so it has to run again whenever the shown mode changes.
 * While SaveGameRequested is not zero, Highscores_Nav ignores input and Highscores_Draw hides the
 * back prompt.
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
using System.Xml.Serialization;

namespace Ranger
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private void Highscores_Nav()
        {
            // The pad state is read into the shared Control field, and only the primary pad is
            // used.
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            // The latch is cleared only once both Back and B are up, so holding either button
            // counts as one press.
            if (Control.Buttons.Back == ButtonState.Released && Control.Buttons.B == ButtonState.Released)
                Back_Pressed = false;

            // The shoulder latch works the same way: one toggle per press of either bumper.
            if (Control.Buttons.LeftShoulder == ButtonState.Released && Control.Buttons.RightShoulder == ButtonState.Released)
                Shoulder_Pressed = false;


            // While a save is pending (non-zero), all input on this screen is ignored.
            if (SaveGameRequested == 0)
            {
                if (Control.Buttons.LeftShoulder == ButtonState.Pressed || Control.Buttons.RightShoulder == ButtonState.Pressed)
                {
                    if (!Shoulder_Pressed)
                    {
                        // After the mode is flipped, Highscores_Init has to run, because the
                        // padded text and scales it builds come from the table being shown.
                        Highscore.Show_Story = !Highscore.Show_Story;
                        Highscores_Init(Highscore.Show_Story);
                        MySoundBank.PlayCue("click");
                        Shoulder_Pressed = true;
                    }
                }
                else if (Control.Buttons.Back == ButtonState.Pressed || Control.Buttons.B == ButtonState.Pressed)
                {
                    if (!Back_Pressed)
                    {
                        // A new cue is fetched for the same sound after the ending music stops, so
                        // the field holds a cue that has not been played yet.
                        Music_Ending.Stop(AudioStopOptions.Immediate);
                        Music_Ending = MySoundBank.GetCue("ending");
                        FadeTo(state.Title);
                        MySoundBank.PlayCue("click");

                        Back_Pressed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the story or the survival table. Scores and kills are padded with zeros as in the
        /// play display, and names wider than their column (x=128 to 520) are scaled down to fit.
        /// </summary>
        private void Highscores_Init(bool story)
        {
            // The flag is set here as well, so Draw always picks the same table that the display
            // strings were built from.
            Highscore.Show_Story = story;

            // Display_Score, Display_Kills and Scale are indexed by row, so they must hold at
            // least as many slots as either table.
            score[] table = story ? Highscore.Score_Story : Highscore.Score_Survival;
            for (int i = 0; i < table.Length; i++)
            {
                // Scores are padded to 9 digits and kills to 4, so 4520 becomes "000004520" and 37
                // becomes "0037"; longer values are not cut.
                Highscore.Display_Score[i] = table[i].Score.ToString().PadLeft(9, '0');
                Highscore.Display_Kills[i] = table[i].Kills.ToString().PadLeft(4, '0');

                // The scale is 392 divided by the name's width, capped at 1: a 490-pixel name gets
                // 0.8, and a 300-pixel name stays at 1. The Max(1, …) prevents a division by a
                // zero width.
                Highscore.Scale[i] = Math.Min(1, (520 - 128) / Math.Max(1, Font.MeasureString(table[i].Name).X));
            }
        }

        private void Highscores_Draw()
        {
            // The background goes down first because every later draw is layered on top of it.
            spriteBatch.Draw(image_highscores, Vector2.Zero, Color.White);

            if (Highscore.Show_Story)
            {
                // The title is centred at x=640 by using half its measured width as the origin.
                // The height of "0" sets the vertical centre, so both mode titles sit on the same
                // line.
                spriteBatch.DrawString(Font_Large, "STORY MODE", new Vector2(640, 175), new Color(0, 64, 0), 0, new Vector2(Font_Large.MeasureString("STORY MODE").X / 2, Font_Large.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                // Each bumper icon is centred 5 pixels outside the title's left or right edge, so
                // the icons follow the title's width.
                spriteBatch.Draw(image_bumper_left, new Vector2(640f - Font_Large.MeasureString("STORY MODE").X / 2 - 5 - image_bumper_left.Width / 2, 175), null, Color.White, 0f, new Vector2(image_bumper_left.Width / 2, image_bumper_left.Height / 2), 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(image_bumper_right, new Vector2(640f + Font_Large.MeasureString("STORY MODE").X / 2 + 5 + image_bumper_right.Width / 2, 175), null, Color.White, 0f, new Vector2(image_bumper_right.Width / 2, image_bumper_right.Height / 2), 1f, SpriteEffects.None, 0f);
            }
            else
            {
                spriteBatch.DrawString(Font_Large, "SURVIVAL MODE", new Vector2(640, 175), new Color(0, 64, 0), 0, new Vector2(Font_Large.MeasureString("SURVIVAL MODE").X / 2, Font_Large.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                spriteBatch.Draw(image_bumper_left, new Vector2(640f - Font_Large.MeasureString("SURVIVAL MODE").X / 2 - 5 - image_bumper_left.Width / 2, 175), null, Color.White, 0f, new Vector2(image_bumper_left.Width / 2, image_bumper_left.Height / 2), 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(image_bumper_right, new Vector2(640f + Font_Large.MeasureString("SURVIVAL MODE").X / 2 + 5 + image_bumper_right.Width / 2, 175), null, Color.White, 0f, new Vector2(image_bumper_right.Width / 2, image_bumper_right.Height / 2), 1f, SpriteEffects.None, 0f);
            }

            // The NAME header is right-aligned at x=520 (its origin is its full width) because
            // names are right-aligned there. SCORE is centred at 640, and RANK and KILLS are
            // left-aligned.
            spriteBatch.DrawString(Font, "NAME", new Vector2(520, 213), new Color(128, 0, 0), 0, new Vector2(Font.MeasureString("NAME").X, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(Font, "SCORE", new Vector2(640, 213), new Color(128, 0, 0), 0, new Vector2(Font.MeasureString("SCORE").X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(Font, "RANK", new Vector2(760, 213), new Color(128, 0, 0), 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(Font, "KILLS", new Vector2(990, 213), new Color(128, 0, 0), 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);


            if (Highscore.Show_Story)
            {
                // Rows are 42 pixels apart from y=255, so row 0 is at 255 and row 3 is at 381. The
                // numeric font is moved down 4 pixels to line up with the text font.
                for (int i = 0; i < Highscore.Score_Story.Length; i++)
                {
                    // A row is highlighted when all four fields match the last entered score. Any
                    // other row with the same four values is highlighted too.
                    if (Highscore.Position.Name == Highscore.Score_Story[i].Name && Highscore.Position.Score == Highscore.Score_Story[i].Score &&
                                                    Highscore.Position.Rank == Highscore.Score_Story[i].Rank && Highscore.Position.Kills == Highscore.Score_Story[i].Kills)
                    {
                        // The highlight bar is drawn first, 2 pixels above the row's centre line,
                        // so the white text appears on top of it.
                        spriteBatch.Draw(image_sdg_bar, new Vector2(640, i * 42 + 255 - 2), null, Color.White, 0f, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1f, SpriteEffects.None, 0f);
                        // The name is right-aligned at 520 and shrunk by the scale from
                        // Highscores_Init, so a wide name grows leftward but stays inside the
                        // column.
                        spriteBatch.DrawString(Font, Highscore.Score_Story[i].Name, new Vector2(520, i * 42 + 255), Color.White, 0, new Vector2(Font.MeasureString(Highscore.Score_Story[i].Name).X, Font.MeasureString("0").Y / 2), Highscore.Scale[i], SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Score[i], new Vector2(640, i * 42 + 255 + 4), Color.White, 0, new Vector2(Font_Num.MeasureString(Highscore.Display_Score[i]).X / 2, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        // The rank is shown as a 1-based number followed by the name of the rank
                        // enum value, for example Rank 0 becomes "1 " plus the name of the first
                        // rank value.
                        spriteBatch.DrawString(Font, (Highscore.Score_Story[i].Rank + 1).ToString() + " " + ((rank)Highscore.Score_Story[i].Rank).ToString(), new Vector2(760, i * 42 + 255), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Kills[i], new Vector2(992, i * 42 + 255 + 4), Color.White, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        // Rows that are not highlighted are drawn in black with no bar.
                        spriteBatch.DrawString(Font, Highscore.Score_Story[i].Name, new Vector2(520, i * 42 + 255), Color.Black, 0, new Vector2(Font.MeasureString(Highscore.Score_Story[i].Name).X, Font.MeasureString("0").Y / 2), Highscore.Scale[i], SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Score[i], new Vector2(640, i * 42 + 255 + 4), Color.Black, 0, new Vector2(Font_Num.MeasureString(Highscore.Display_Score[i]).X / 2, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font, (Highscore.Score_Story[i].Rank + 1).ToString() + " " + ((rank)Highscore.Score_Story[i].Rank).ToString(), new Vector2(760, i * 42 + 255), Color.Black, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        // Kills are drawn in black at 990 and then in yellow at 992, so the black
                        // copy shows as a 2-pixel shadow behind the yellow digits.
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Kills[i], new Vector2(990, i * 42 + 255 + 4), Color.Black, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Kills[i], new Vector2(992, i * 42 + 255 + 4), Color.Yellow, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                    }
                }
            }
            else
            {
                // The survival branch repeats the story layout and highlight test against
                // Score_Survival.
                for (int i = 0; i < Highscore.Score_Survival.Length; i++)
                {
                    if (Highscore.Position.Name == Highscore.Score_Survival[i].Name && Highscore.Position.Score == Highscore.Score_Survival[i].Score &&
                                                    Highscore.Position.Rank == Highscore.Score_Survival[i].Rank && Highscore.Position.Kills == Highscore.Score_Survival[i].Kills)
                    {
                        spriteBatch.Draw(image_sdg_bar, new Vector2(640, i * 42 + 255 - 2), null, Color.White, 0f, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1f, SpriteEffects.None, 0f);
                        spriteBatch.DrawString(Font, Highscore.Score_Survival[i].Name, new Vector2(520, i * 42 + 255), Color.White, 0, new Vector2(Font.MeasureString(Highscore.Score_Survival[i].Name).X, Font.MeasureString("0").Y / 2), Highscore.Scale[i], SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Score[i], new Vector2(640, i * 42 + 255 + 4), Color.White, 0, new Vector2(Font_Num.MeasureString(Highscore.Display_Score[i]).X / 2, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font, (Highscore.Score_Survival[i].Rank + 1).ToString() + " " + ((rank)Highscore.Score_Survival[i].Rank).ToString(), new Vector2(760, i * 42 + 255), Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Kills[i], new Vector2(992, i * 42 + 255 + 4), Color.White, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.DrawString(Font, Highscore.Score_Survival[i].Name, new Vector2(520, i * 42 + 255), Color.Black, 0, new Vector2(Font.MeasureString(Highscore.Score_Survival[i].Name).X, Font.MeasureString("0").Y / 2), Highscore.Scale[i], SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Score[i], new Vector2(640, i * 42 + 255 + 4), Color.Black, 0, new Vector2(Font_Num.MeasureString(Highscore.Display_Score[i]).X / 2, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font, (Highscore.Score_Survival[i].Rank + 1).ToString() + " " + ((rank)Highscore.Score_Survival[i].Rank).ToString(), new Vector2(760, i * 42 + 255), Color.Black, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Kills[i], new Vector2(990, i * 42 + 255 + 4), Color.Black, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Font_Num, Highscore.Display_Kills[i], new Vector2(992, i * 42 + 255 + 4), Color.Yellow, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                    }
                }
            }

            // The back prompt is hidden under the same condition that makes Highscores_Nav ignore
            // Back.
            if (SaveGameRequested == 0)
            {
                // The icon's right edge sits against x=1152, and its vertical centre is at 72 plus
                // half its height.
                spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 72 + image_control_back.Height / 2), null, Color.White, 0f, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.None, 0f);
                // The label is drawn at 0.75 scale, so its width is also multiplied by 0.75 to
                // place it 5 pixels left of the icon.
                spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 72 + image_control_back.Height / 2 + 2), Color.Black, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            }
        }

        private void Highscores_Name_Entry()
        {
            // Qualification is tested only while no keyboard prompt is open. Once a prompt is
            // open, New stays true until the prompt is closed and the result is cleared.
            if (Highscore.Keyboard_Result == null)
            {
                // New is reset on every call made while no prompt is open, so the flow moves
                // forward only after the keyboard result has been cleared.
                Highscore.New = false;
                // The tables are kept sorted from highest to lowest, so the last entry is the
                // lowest. A run qualifies only by beating it strictly; an equal score is left out.
                // Entered stops a second prompt for the same run.
                if (!Highscore.Entered && ((!Survival.Active && Elf.Score > Highscore.Score_Story[Highscore.Score_Story.Length - 1].Score) ||
                    (Survival.Active && Elf.Score > Highscore.Score_Survival[Highscore.Score_Survival.Length - 1].Score)))
                {
                    // In trial mode New stays false, so the last block of this method sends the
                    // game straight to the title after the message.
                    if (!Guide.IsTrialMode)
                    {
                        Highscore.New = true;
                        Highscore.Entered = true;
                    }
                    else
                        Message.Add(new message("HIGHSCORES NOT SAVED IN TRIAL MODE", 648 - image_sdg_bar.Height / 2, 120, Color.White));
                }
            }

            // On the first call after a name has been stored, New is false but Entered is still
            // true. This branch turns that into a save request and clears Entered so it runs only
            // once.
            if (!Highscore.New && Highscore.Entered)
            {
                Highscore.Entered = false;
                // The value 30 is also what the last block tests to choose the highscore screen
                // over the title.
                SaveGameRequested = 30;
            }

            if (Highscore.New)
            {
                if (Highscore.Keyboard_Result == null)
                    try
                    {
                        // The default name is "Player " plus the pad index when no gamer is signed
                        // in on that pad, and the signed-in gamertag otherwise.
                        if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
                            Highscore.Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", "Player " + Primary_Pad, null, null);
                        else
                            Highscore.Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Primary_Pad, "NEW HIGHSCORE!", "Enter Name", Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag, null, null);
                    }
                    catch
                    {
                        // If the prompt cannot be opened, Keyboard_Result stays null and Entered
                        // is cleared. The next call therefore tests the score again and tries the
                        // prompt again.
                        Highscore.Entered = false;
                    }
                else if(Highscore.Keyboard_Result.IsCompleted)
                {
                    // A null result, as when the prompt is cancelled, is replaced with the same
                    // default name that was offered as the initial text.
                    string output = Guide.EndShowKeyboardInput(Highscore.Keyboard_Result);
                    if (output == null)
                    {
                        if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null)
                            output = "Player " + Primary_Pad;
                        else
                            output = Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
                    }
                    // Names are cut to 15 characters, so a 20-character entry keeps its first 15.
                    if (output.Length > 15)
                        output = output.Remove(15, output.Length - 15);
                    if (!Survival.Active)
                    {
                        // The entry replaces the lowest slot and the table is then sorted by score
                        // from highest to lowest. For example, 900, 500, 100 with a new 300
                        // becomes 900, 500, 300. List.Sort is not stable, so entries with equal
                        // scores may change places.
                        if (Elf.Score > Highscore.Score_Story[Highscore.Score_Story.Length - 1].Score)
                        {
                            Highscore.Score_Story[Highscore.Score_Story.Length - 1].Name = output;
                            Highscore.Score_Story[Highscore.Score_Story.Length - 1].Score = Elf.Score;
                            Highscore.Score_Story[Highscore.Score_Story.Length - 1].Rank = Elf.Rank;
                            Highscore.Score_Story[Highscore.Score_Story.Length - 1].Kills = Elf.Kills;

                            // Position records the new entry so that Highscores_Draw can find and
                            // highlight its row after sorting.
                            Highscore.Position.Name = output;
                            Highscore.Position.Score = Elf.Score;
                            Highscore.Position.Rank = Elf.Rank;
                            Highscore.Position.Kills = Elf.Kills;

                            // The array is copied into a list only so it can be sorted with a
                            // comparison lambda, and the sorted order is then written back slot by
                            // slot.
                            List<score> tmpHigh = new List<score>();
                            for (int i = 0; i < Highscore.Score_Story.Length; i++)
                                tmpHigh.Add(Highscore.Score_Story[i]);

                            tmpHigh.Sort((s1, s2) => s2.Score.CompareTo(s1.Score));

                            for (int i = 0; i < Highscore.Score_Story.Length; i++)
                                Highscore.Score_Story[i] = tmpHigh[i];
                        }
                    }
                    else
                    {
                        if (Elf.Score > Highscore.Score_Survival[Highscore.Score_Survival.Length - 1].Score)
                        {
                            Highscore.Score_Survival[Highscore.Score_Survival.Length - 1].Name = output;
                            Highscore.Score_Survival[Highscore.Score_Survival.Length - 1].Score = Elf.Score;
                            Highscore.Score_Survival[Highscore.Score_Survival.Length - 1].Rank = Elf.Rank;
                            Highscore.Score_Survival[Highscore.Score_Survival.Length - 1].Kills = Elf.Kills;

                            Highscore.Position.Name = output;
                            Highscore.Position.Score = Elf.Score;
                            Highscore.Position.Rank = Elf.Rank;
                            Highscore.Position.Kills = Elf.Kills;

                            List<score> tmpHigh = new List<score>();
                            for (int i = 0; i < Highscore.Score_Survival.Length; i++)
                                tmpHigh.Add(Highscore.Score_Survival[i]);

                            tmpHigh.Sort((s1, s2) => s2.Score.CompareTo(s1.Score));

                            for (int i = 0; i < Highscore.Score_Survival.Length; i++)
                                Highscore.Score_Survival[i] = tmpHigh[i];
                        }
                    }


                    // Clearing the result lets the next call reset New and reach the save branch
                    // above.
                    Highscore.Keyboard_Result = null;
                }
            }

            // A run that does not qualify, including in trial mode, goes to the title. A run that
            // has just been saved fades to the highscore screen. While the prompt is open, New is
            // true and neither branch runs.
            if (!Highscore.New || SaveGameRequested == 30)
            {
                // SaveGameRequested is 30 here only when the save branch set it earlier in this
                // same call.
                if (SaveGameRequested == 30)
                    FadeTo(state.Highscores);
                else
                {
                    // A fresh ending cue is fetched after the music stops, as in Highscores_Nav,
                    // before the fade back to the title.
                    Music_Ending.Stop(AudioStopOptions.Immediate);
                    Music_Ending = MySoundBank.GetCue("ending");
                    FadeTo(state.Title);
                }
            }
        }
    }
}
