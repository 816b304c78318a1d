/*
 * Holds a player's game state as public fields with starting values, plus a plain record for a
 * scoreboard entry. Neither type has any behaviour beyond its constructor, so other code changes
 * state by writing these fields directly.
 */
using Microsoft.Xna.Framework;

namespace Ranger
{
    class elf
    {
        //GAMEPLAY///////////////////
        public Vector2 Position = new Vector2(175, 373);
        public Vector2 Start = new Vector2(693, 500);
        public Vector2 Win = new Vector2(1053, 500);
        public Vector2 Finish = new Vector2(190, 401);
        public float Angle = 90;
        public bool Special_Active = false;
        public bool Heal_Gold = false;
        public special Special = special.None; 
        public special Building = special.None; 
        public int Frame = 0;
        public int Counter = 0;
        public int Special_Count = 0;
        public int Pull_Delay_1 = 0;
        public int Pull_Speed_1 = 1;
        public float Life = 1;
        public float Life_Target = 1;
        /// <summary>
        /// Five slots, each zero when the object is created.
        /// </summary>
        public int[] Powerups = new int[5];
        public int Hits = 0;
        public int Multiplier = 1;
        public int Kills = 0;
        public int Guide_Fade = 0;
        public float Glow_Rotation = 0;
        public float Quiver_Rot = 0;

        public bool Intro = true;
        public int Intro_Frame = 5;
        public float Intro_Time = 30;
        /// <summary>
        /// Intro_Time starts equal to this maximum of 30, with a target of 0.
        /// </summary>
        public float Intro_Time_Max = 30;
        public float Intro_Time_Target = 0;

        public int Chain = 0;
        public float Chain_X = 0;
        public float Chain_Time = 0;
        public float Chain_Time_Max = 90;
        public float Chain_Left = 225;

        public int Rank = 0;
        public float Rank_Y = 0;
        public float Rank_Target_Y;
        public float Rank_Fade = 0;
        public float Rank_Scale = 0;
        public Vector2 Rank_Position;

        /// <summary>
        /// Nine zero characters, kept as text alongside the integer Score.
        /// </summary>
        public string Score_Display = "000000000";
        public int Score = 0;

        public int Shake = 0;

        public int Dragon = 0;
        public int[] Dragons = new int[5];
        public bool Has_Dragon = false;
        public float Dragon_Counter = 0;
        public float Dragon_Counter_Max = 60;

        public string Kills_Display = "0000";

        public elf()
        {
            Rank_Position = new Vector2(225, 575);
            // Each rank step moves the target 25 units up from the base Y of 575, so with Rank at
            // 0 the target is 575 and with Rank 2 it would be 525.
            Rank_Target_Y = Rank_Position.Y - (Rank * 25);
            // Starting the current Y at the target means no slide toward it is pending when
            // construction ends.
            Rank_Y = Rank_Target_Y;
            Multiplier = 1;
        }
    }

    /// <summary>
    /// The constructor sets nothing, so the numeric fields start at 0 and Name starts as null.
    /// </summary>
    public class score
    {
        public string Name;
        public int Score;
        public int Rank;
        public int Kills;

        public score()
        {
         
        }

    }

}
