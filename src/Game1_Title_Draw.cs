/*
 * Draws the title screen and posts a help line for the highlighted menu entry. Title_Draw stacks,
 * in order, the background, the spinning glow, the pulsing prompt or the main menu, the exit/back
 * hint, the stars, and a full-screen fade overlay. It only reads shared fields such as
 * Press_Start, Pulse and Title_Bright. Title_Help dismisses current messages, then adds one chosen
 * by Menu.Selection.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

using System;

namespace Ranger {
    public partial class Game1 : Game {
        void Title_Draw() {
            spriteBatch.Draw(image_title, Vector2.Zero, Color.White);

            // The origin is the glow's centre, so Elf.Glow_Rotation, in degrees, spins it in place
            // around (771, 171).
            spriteBatch.Draw(image_glow, new Vector2(771, 171), null, Color.White, MathHelper.ToRadians(Elf.Glow_Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 1, SpriteEffects.None, 0);
            
            if (Press_Start) {
                // Because Sin(Pulse) runs from -1 to 1, the scale pulses between 0.70 and 0.80;
                // the origin centres the text on x = 862.
                spriteBatch.DrawString(Font, "PRESS START", new Vector2(862, 350), Color.Black, 0, new Vector2(Font.MeasureString("PRESS START").X / 2, Font.MeasureString("0").Y / 2), 0.75f + (float)Math.Sin(Pulse) / 20F, SpriteEffects.None, 0);
            }
            else {
                // The menu appears only when signed in, with data loaded and no save request
                // pending.
                if (Signed_In && DataLoaded && SaveGameRequested == 0) {
                    Draw_Main_Menu();
                }
            }

            spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 662 - image_sdg_bar.Height - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
            if (Press_Start) {
                // The text's right edge ends 5 pixels left of the control image, using its width
                // at 0.75 scale.
                spriteBatch.DrawString(Font, "EXIT", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("EXIT").X * 0.75F, 662 - image_sdg_bar.Height - image_control_back.Height / 2 + 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            }
            else {
                spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75F, 662 - image_sdg_bar.Height - image_control_back.Height / 2 + 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            }

            Star_Draw();

            // Drawn last so it covers everything; alpha follows Title_Bright / Title_Bright_Max,
            // e.g. a ratio of 0.5 gives 127.5, cast to 127.
            spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0, 255, Title_Bright / Title_Bright_Max)));
        }

        void Title_Help() {
            for (int i = 0; i < Message.Count; i++) Message_Dismiss(i);
            // Selections outside 0 to 5 add no message.
            if (Menu.Selection == 0) Message.Add(new message("A SPECIAL PRE-CONSTRUCTED JOURNEY", 662 - image_sdg_bar.Height / 2, Color.White));
            else if (Menu.Selection == 1) Message.Add(new message("TUTORIAL AND A RANDOM JOURNEY WITH GENTLE PROGRESSION", 662 - image_sdg_bar.Height / 2, Color.White));
            else if (Menu.Selection == 2) Message.Add(new message("A RANDOM JOURNEY WITH FAIR PROGRESSION", 662 - image_sdg_bar.Height / 2, Color.Orange));
            else if (Menu.Selection == 3) Message.Add(new message("LIFE ISN'T FAIR!  SURVIVE FOR GREATER SCORING POTENTIAL", 662 - image_sdg_bar.Height / 2, Color.Red));
            else if (Menu.Selection == 4) Message.Add(new message("TOGGLE THE MUSIC ON AND OFF", 662 - image_sdg_bar.Height / 2, Color.White));
            else if (Menu.Selection == 5) Message.Add(new message("VIEW THE HIGHSCORES FOR STORY AND SURVIVAL MODE", 662 - image_sdg_bar.Height / 2, Color.White));
        }
    }
}
