using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Ranger
{
    public partial class Game1 : Game
    {
        private void Survival_Init(int min, int max, bool hardcore)
        {
            Survival = new survival();

            var temp = new List<int>();

            for (int i = 0; i < Survival.Enemies.Length; i++)
                temp.Add(i);
            // Fills Enemies with a shuffled order of its own indices: each pass picks a random
            // slot from the remaining list and removes it, so no index is used twice; e.g. with
            // three enemies, temp [0,1,2] and a pick of 1 gives Enemies[0]=1 and leaves [0,2].
            for (int i = 0; i < Survival.Enemies.Length; i++)
            {
                RND = MyMath.GetRandomInteger(0, temp.Count - 1);
                Survival.Enemies[i] = temp[RND];
                temp.RemoveAt(RND);
            }

            Survival.Active = true;
            Survival.Counter = 0f;
            Survival.MIN = min;
            Survival.MAX = max;
            Survival.Hardcore = hardcore;

            // Non-hardcore runs keep the Counter_Max set by the new survival object.
            if (Survival.Hardcore)
                Survival.Counter_Max = 18000f;

            Survival.Troll_Counter = Survival.Troll_Counter_Max;
        }

        private void Elf_Clear_Special()
        {
            Elf.Building = special.None;
            Elf.Special_Count = 0;

            Vortex = new List<vortex>();

            // The playing cue is stopped at once before being replaced by a fresh one, so it does
            // not keep sounding.
            Power_Build.Stop(AudioStopOptions.Immediate);

            Power_Build = MySoundBank.GetCue("power_build");
        }
    }
}
