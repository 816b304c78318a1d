/*
 * Drives two per-frame effects: a background colour cycle and screen fades between game states.
 * FadeTo sets the destination. FadeScreen, called each frame, darkens the screen fully, switches
 * State, runs that state's initialisation, then lightens back.
 */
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
        private void Colorize_Background(bool init_level)
        {
            // The cycle runs when called for level setup or once the elf intro is over, and only
            // while Color_Counter is positive.
            if ((init_level || !Elf.Intro) && Level.Color_Counter > 0)
            {
                Level.Color_Counter--;
                if (Level.Color_Counter <= 0)
                {
                    // Each time the counter runs out, the stage advances from 0 to 3 and then
                    // wraps. Each stage fixes the sky or ground at its target and sets the other's
                    // next target, alternating between MyMath.Color_All and gray.
                    Level.Color_Counter = Level.Color_Counter_Max;
                    Level.Color_Stage++;
                    if (Level.Color_Stage > 3)
                        Level.Color_Stage = 0;

                    if (Level.Color_Stage == 0)
                    {
                        Level.Color_Sky = Level.Color_Sky_Target;
                        Level.Color_Ground_Target = MyMath.Color_All();
                    }
                    else if (Level.Color_Stage == 1)
                    {
                        Level.Color_Ground = Level.Color_Ground_Target;
                        Level.Color_Sky_Target = Color.Gray;
                    }
                    else if (Level.Color_Stage == 2)
                    {
                        Level.Color_Sky = Level.Color_Sky_Target;
                        Level.Color_Ground_Target = Color.Gray;
                    }
                    else if (Level.Color_Stage == 3)
                    {
                        Level.Color_Ground = Level.Color_Ground_Target;
                        Level.Color_Sky_Target = MyMath.Color_All();
                    }
                }
            }
        }
        private void FadeTo(state next_state)
        {
            TargetState = next_state;
            // 255 is full darkness; FadeScreen resets the target to 0 after the switch.
            FadeTarget = 255;
        }
        private void FadeScreen()
        {
            // Fading is held while a save is requested.
            if (SaveGameRequested == 0)
            {
                if (Fade < FadeTarget)
                {
                    // Starting from 0, seventeen steps of 15 reach exactly 255, so the state
                    // switch happens on the seventeenth frame.
                    Fade += 15;
                    if (Fade >= FadeTarget)
                    {
                        Fade = FadeTarget;
                        State = TargetState;

                        if (State == state.Splash)
                        {
                            // Each arrival at the splash state advances Splash_Stage by one,
                            // stopping at 3.
                            if (Splash_Stage == 0)
                                Splash_Stage = 1;
                            else if (Splash_Stage == 1)
                                Splash_Stage = 2;
                            else if (Splash_Stage == 2)
                                Splash_Stage = 3;
                        }
                        if (State == state.Title)
                            Init_Title();
                        if (State == state.Play)
                            Init_Level();
                        if (State == state.Highscores)
                            Highscores_Init(!Survival.Active);

                        FadeTarget = 0;
                    }
                }
                // This also runs on the frame the switch happened, so Fade drops to 240 straight
                // away. At rest, with Fade and the target both 0, it subtracts and then clamps
                // back to 0.
                if (Fade >= FadeTarget)
                {
                    Fade -= 15;
                    if (Fade <= FadeTarget)
                        Fade = FadeTarget;
                }
            }
        }
    }
}
