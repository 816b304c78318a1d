/*
 * Runs the on-screen message banners and the zero-padded score and kill counters. Message_Move
 * advances each entry in Message through three stages each frame: a slide-in timed by Counter_Max,
 * a hold lasting Wait frames (or until dismissed when Stick is set), and a 15-frame slide-out
 * after which the entry is removed. Message_Draw renders each stage from the same Counter /
 * Counter_Max ratio, and Message_Dismiss lets other code send a message straight to its slide-out.
 * Entering the hold can pause the game for tutorial texts or play a voice-over cue named after the
 * text.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace Ranger
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private void Message_Move()
        {
            for (int i = 0; i < Message.Count; i++)
            {
                // The flash counter runs from 0 to Flash_Counter_Max inclusive, then restarts.
                if (Message[i].Flash)
                {
                    Message[i].Flash_Counter++;
                    if (Message[i].Flash_Counter > Message[i].Flash_Counter_Max)
                        Message[i].Flash_Counter = 0;
                }

                if (Message[i].Stage == 0)
                {
                    // The message sound plays once, on the first slide-in frame, before Counter
                    // has been decremented.
                    if (Message[i].Counter == Message[i].Counter_Max)
                        MySoundBank.PlayCue("message");

                    Message[i].Counter--;
                    if (Message[i].Counter <= 0)
                    {
                        // The hold length comes from Wait, and Counter_Max is overwritten so that
                        // the drawing ratio starts again at 1.
                        Message[i].Stage = 1;
                        Message[i].Counter_Max = Message[i].Wait;
                        Message[i].Counter = Message[i].Counter_Max;

                        // These tutorial texts pause the game once they settle, and UnPause_Game
                        // dismisses them.
                        if (Message[i].Text == "KILL QUICKLY FOR BIGGER CHAINS AND HIGHER SCORES" || Message[i].Text == "YOUR LIFE WILL BE LOWERED IF AN ENEMY ESCAPES" || Message[i].Text == "USE DRAGONS TO CLEAR THE SCREEN AND GAIN SOME LIFE" || Message[i].Text == "YOU ARE INVINCIBLE FOR 1 MINUTE AND CANNOT LOSE" || Message[i].Text == "SHOOT MAGIC ARROWS INTO MODIFIERS TO CREATE COMBOS")
                            Pause_Game();

                        // Every text not in this list is passed to VO_Play as a sound bank cue
                        // name. A new message text therefore needs either a cue of that name or an
                        // entry in this list.
                        if(Message[i].Text != "DEFEND US OH MIGHTY ELVEN RANGER" && Message[i].Text != "COMBINE MAGIC AND MODIFIERS FOR DEADLY COMBOS" && Message[i].Text != "ACCURATE PERFORMANCE WILL INCREASE YOUR RANK" && Message[i].Text != "THE GAME IS OVER IF YOUR LIFE REACHES ZERO" && Message[i].Text != "NOT AVAILABLE IN TRIAL MODE" && Message[i].Text != "HIGHSCORES NOT SAVED IN TRIAL MODE" && Message[i].Text != "YOU ARE INVINCIBLE FOR 1 MINUTE AND CANNOT LOSE" && Message[i].Text != "PRACTICE COMBINING MAGIC AND MODIFIERS" && Message[i].Text != "SHOOT MAGIC ARROWS INTO MODIFIERS TO CREATE COMBOS")
                            VO_Play(Message[i].Text);
                    }
                }
                else if (Message[i].Stage == 1)
                {
                    // A sticky message stays in its hold until Message_Dismiss moves it on.
                    if (!Message[i].Stick)
                        Message[i].Counter--;
                    if (Message[i].Counter <= 0)
                    {
                        Message[i].Stage = 2;
                        Message[i].Counter_Max = 15;
                        Message[i].Counter = Message[i].Counter_Max;
                    }
                }
                else if (Message[i].Stage == 2)
                {
                    Message[i].Counter--;
                    if (Message[i].Counter <= 0)
                    {
                        // Stepping i back stops the loop from skipping the entry that shifts into
                        // this slot.
                        Message.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        private void Message_Draw()
        {
            for (int i = 0; i < Message.Count; i++)
            {
                if (Message[i].Stage == 0)
                {
                    // During the slide-in the ratio falls from 1 to 0. The bar moves from just off
                    // the left edge to x 640 and the text from just off the right edge to x 640,
                    // both fading in from alpha 0 to 255. With Counter_Max 20 and Counter 10, the
                    // bar is halfway across and alpha is 127.
                    spriteBatch.Draw(image_sdg_bar, new Vector2(MathHelper.Lerp(640, 0 - image_sdg_bar.Width / 2, Message[i].Counter / Message[i].Counter_Max), Message[i].Y), null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(255, 0, (Message[i].Counter / Message[i].Counter_Max))), 0.0f, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    // On a win, the GAME OVER message is shown as CONGRATULATIONS, centred on that
                    // word's own measured width.
                    if (Win && Message[i].Text == "GAME OVER")
                        spriteBatch.DrawString(Font_Large, "CONGRATULATIONS", new Vector2(MathHelper.Lerp(640, 1280 + Font_Large.MeasureString("CONGRATULATIONS").X / 2, Message[i].Counter / Message[i].Counter_Max), Message[i].Y + 2), new Color(Message[i].Colour.R, Message[i].Colour.G, Message[i].Colour.B, (byte)MathHelper.Lerp(255, 0, Message[i].Counter / Message[i].Counter_Max)), 0.0f, new Vector2(Font_Large.MeasureString("CONGRATULATIONS").X / 2, Font_Large.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                    else
                        spriteBatch.DrawString(Font_Large, Message[i].Text, new Vector2(MathHelper.Lerp(640, 1280 + Font_Large.MeasureString(Message[i].Text).X / 2, Message[i].Counter / Message[i].Counter_Max), Message[i].Y + 2), new Color(Message[i].Colour.R, Message[i].Colour.G, Message[i].Colour.B, (byte)MathHelper.Lerp(255, 0, Message[i].Counter / Message[i].Counter_Max)), 0.0f, new Vector2(Font_Large.MeasureString(Message[i].Text).X / 2, Font_Large.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                }
                else if (Message[i].Stage == 1)
                {
                    spriteBatch.Draw(image_sdg_bar, new Vector2(640, Message[i].Y), null, Color.White, 0.0f, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    // Flashing text uses its own colour for the first half of each cycle and white
                    // for the rest. With Flash_Counter_Max 20, counts 0 to 9 show the colour and
                    // counts 10 to 20 show white.
                    if (!Message[i].Flash || (Message[i].Flash_Counter < Message[i].Flash_Counter_Max / 2))
                    {
                        if (Win && Message[i].Text == "GAME OVER")
                            spriteBatch.DrawString(Font_Large, "CONGRATULATIONS", new Vector2(640, Message[i].Y + 2), Message[i].Colour, 0.0f, new Vector2(Font_Large.MeasureString("CONGRATULATIONS").X / 2, Font_Large.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                        else
                            spriteBatch.DrawString(Font_Large, Message[i].Text, new Vector2(640, Message[i].Y + 2), Message[i].Colour, 0.0f, new Vector2(Font_Large.MeasureString(Message[i].Text).X / 2, Font_Large.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                    }
                    else
                       spriteBatch.DrawString(Font_Large, Message[i].Text, new Vector2(640, Message[i].Y + 2), Color.White, 0.0f, new Vector2(Font_Large.MeasureString(Message[i].Text).X / 2, Font_Large.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                }
                else if (Message[i].Stage == 2)
                {
                    // The slide-out reverses the slide-in: as the ratio falls from 1 to 0, the bar
                    // returns to the left, the text to the right, and both fade out.
                    spriteBatch.Draw(image_sdg_bar, new Vector2(MathHelper.Lerp(0 - image_sdg_bar.Width / 2, 640, Message[i].Counter / Message[i].Counter_Max), Message[i].Y), null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0, 255, (Message[i].Counter / Message[i].Counter_Max))), 0.0f, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                    if (Win && Message[i].Text == "GAME OVER")
                        spriteBatch.DrawString(Font_Large, "CONGRATULATIONS", new Vector2(MathHelper.Lerp(1280 + Font_Large.MeasureString("CONGRATULATIONS").X / 2, 640, Message[i].Counter / Message[i].Counter_Max), Message[i].Y + 2), new Color(Message[i].Colour.R, Message[i].Colour.G, Message[i].Colour.B, (byte)MathHelper.Lerp(0, 255, Message[i].Counter / Message[i].Counter_Max)), 0.0f, new Vector2(Font_Large.MeasureString("CONGRATULATIONS").X / 2, Font_Large.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                    else
                        spriteBatch.DrawString(Font_Large, Message[i].Text, new Vector2(MathHelper.Lerp(1280 + Font_Large.MeasureString(Message[i].Text).X / 2, 640, Message[i].Counter / Message[i].Counter_Max), Message[i].Y + 2), new Color(Message[i].Colour.R, Message[i].Colour.G, Message[i].Colour.B, (byte)MathHelper.Lerp(0, 255, Message[i].Counter / Message[i].Counter_Max)), 0.0f, new Vector2(Font_Large.MeasureString(Message[i].Text).X / 2, Font_Large.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);
                }
            }
        }
        /// <summary>
        /// Setting stage 2 instead of removing the entry keeps list indices valid for callers that
        /// loop over Message. Calling this again restarts the 15-frame exit.
        /// </summary>
        private void Message_Dismiss(int m)
        {
            Message[m].Stage = 2;
            Message[m].Counter_Max = 15;
            Message[m].Counter = Message[m].Counter_Max;
        }

        private void Update_Score_Display(int value)
        {
            Elf.Score += value;
            // The score is clamped to 0 through 999,999,999 so its digits never exceed the
            // nine-character display.
            Elf.Score = MathHelper.Clamp(Elf.Score, 0, 999999999);

            string score_str = Elf.Score.ToString();
            int score_len = score_str.Length;
            Elf.Score_Display = "000000000";
            // The zero template is cut by the number's length and the digits are appended. A score
            // of 1234 removes four zeros, leaving 00000, and gives 000001234.
            Elf.Score_Display = Elf.Score_Display.Remove(Elf.Score_Display.Length - score_len, score_len);
            Elf.Score_Display += score_str;
        }
        private void Update_Kills_Display()
        {
            Elf.Kills += 1;
            // Kills are capped at 9999 to fit the four-digit display, so 7 kills show as 0007.
            Elf.Kills = MathHelper.Clamp(Elf.Kills, 0, 9999);

            string kills_str = Elf.Kills.ToString();
            int kills_len = kills_str.Length;
            Elf.Kills_Display = "0000";
            Elf.Kills_Display = Elf.Kills_Display.Remove(Elf.Kills_Display.Length - kills_len, kills_len);
            Elf.Kills_Display += kills_str;
        }
    }
}
