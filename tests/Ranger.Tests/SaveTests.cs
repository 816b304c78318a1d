/*
 * Plays the paid game (trial off) through losses and a win, and checks that the highscore tables
 * are saved and read back. The LoseWith helper is shared: it forces a loss with a given score and
 * waits until the highscore screen stands and the save write has finished. One test reads the save
 * file in a second Run that shares the first one's folder, and another locks or spoils that file.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Ranger.Tests
{
    // Runs of the paid game (a test's own call takes the trial off) and the save file.
    public class SaveTests
    {
        // Loses the run with a score, answers A once the game-over pose stands, and waits for
        // the saved table.
        static void LoseWith(Run run, elf player, int score)
        {
            // Life_Target -1 ends the run; the last wait needs SaveGameRequested back at 0, which
            // shows that the save is done.
            player.Score = score;
            player.Life_Target = -1;
            run.Until(() => run.Get<bool>("Lose") && player.Intro_Time == player.Intro_Time_Target, 200);
            run.Press(Buttons.A);
            run.Until(() => run.State == state.Highscores && run.Idle && run.Get<int>("SaveGameRequested") == 0, 200);
        }

        [Fact]
        public void A_story_highscore_is_named_sorted_saved_and_read_back()
        {
            string saves = Directory.CreateTempSubdirectory("ranger").FullName;
            // The same save folder is given to both runs. The typed lines name the first highscore
            // and then the second.
            using (Run run = new Run(false, "Robin Hood\nA name far longer than fifteen\n", saves))
            {
                // Loses story mode with 500, and the first name is typed.
                LoseWith(run, run.ToPlay(0), 500);
                run.Press(Buttons.B);
                run.Until(() => run.State == state.Title && run.Idle, 100);
                run.Choose(0);
                run.Until(() => run.State == state.Play && run.Idle, 100);
                run.Press(Buttons.A);
                LoseWith(run, run.Get<elf>("Elf"), 1234);
                // The second loss with 1234 is a new highscore and prints this text.
                Assert.Contains("NEW HIGHSCORE!", run.Terminal.ToString());
            }
            // A new run on the same folder can only know these scores by reading the save file.
            using (Run run = new Run(false, saves: saves))
            {
                run.ToMenu();
                score[] table = run.Get<highscore>("Highscore").Score_Story;
                // 1234 beats 500, so it comes first, and its name is cut to its first 15
                // characters.
                Assert.Equal(("A name far long", 1234), (table[0].Name, table[0].Score));
                Assert.Equal(("Robin Hood", 500), (table[1].Name, table[1].Score));
                // Rows without a score hold a row of dots and 0.
                Assert.Equal(("........", 0), (table[2].Name, table[2].Score));
                // Story scores never reach the survival table.
                Assert.Equal(0, run.Get<highscore>("Highscore").Score_Survival[0].Score);
            }
        }

        [Fact]
        public void A_locked_or_corrupt_save_file_gives_the_file_load_error()
        {
            using Run run = new Run();
            // Writes text that is not a save before signing in, so that loading reads it.
            Directory.CreateDirectory(Path.GetDirectoryName(run.Save));
            File.WriteAllText(run.Save, "not a save");
            run.Until(() => run.State == state.Splash && run.Idle, 300);
            run.Press(Buttons.A);
            run.Until(() => run.State == state.Title && run.Idle, 100);
            // Another program holds the file, so the game can't open it.
            using (new FileStream(run.Save, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                run.SignIn();
                // While the file is locked, loading fails, prints the error and asks for Start
                // again.
                run.Until(() => run.Terminal.ToString().Contains("FILE LOAD ERROR") && run.Get<bool>("Press_Start") && run.Idle, 100);
            }
            Assert.False(run.Get<bool>("DataLoaded"));
            // Once free, the file is read and found corrupt.
            int errors = run.Terminal.ToString().Split("FILE LOAD ERROR").Length;
            run.Until(() => run.State == state.Title && run.Idle, 100);
            // With the lock gone, Start loads again, and this time the file's content fails.
            run.Press(Buttons.Start);
            run.Until(() => run.Terminal.ToString().Split("FILE LOAD ERROR").Length > errors, 100);
            Assert.False(run.Get<bool>("DataLoaded"));
        }

        [Fact]
        public void Survival_and_hardcore_spawn_on_timers_and_score_to_the_survival_table()
        {
            using Run run = new Run(false, "Archer\n");
            // Item 2 is survival and item 3 is hardcore; both must spawn enemies within 200
            // frames.
            elf player = run.ToPlay(2);
            survival mode = run.Get<survival>("Survival");
            Assert.True(mode.Active && !mode.Hardcore);
            run.Until(() => run.Get<List<enemy>>("Enemy").Count > 0, 200);
            LoseWith(run, player, 777);
            highscore tables = run.Get<highscore>("Highscore");
            // A survival loss shows the survival table and leaves the story table empty.
            Assert.False(tables.Show_Story);
            Assert.Equal(("Archer", 777), (tables.Score_Survival[0].Name, tables.Score_Survival[0].Score));
            Assert.Equal(0, tables.Score_Story[0].Score);
            run.Press(Buttons.B);
            run.Until(() => run.State == state.Title && run.Idle, 100);
            run.Choose(3);
            run.Until(() => run.State == state.Play && run.Idle, 100);
            run.Press(Buttons.A);
            mode = run.Get<survival>("Survival");
            Assert.True(mode.Active && mode.Hardcore);
            // Hardcore sets Counter_Max to 18000.
            Assert.Equal(18000f, mode.Counter_Max);
            run.Until(() => run.Get<List<enemy>>("Enemy").Count > 0, 200);
        }

        [Fact]
        public void Winning_level_ten_shows_congratulations_and_the_credits_then_the_name_entry()
        {
            using Run run = new Run(false, "Champion\n");
            elf player = run.ToPlay(0);
            // Starting at 9, one call to Next_Level makes this level 10.
            run.Get<level>("Level").Num = 9;
            run.Call("Next_Level");
            Assert.Equal(10, run.Get<level>("Level").Num);
            player.Score = 999;
            // The lambda clears Enemy before each check, so the level is won without a fight
            // within 1500 frames.
            run.Until(() => { run.Get<List<enemy>>("Enemy").Clear(); return run.Get<bool>("Win"); }, 1500);
            // Winning also posts the GAME OVER message.
            Assert.Contains(run.Get<List<message>>("Message"), m => m.Text == "GAME OVER");
            run.Until(() => player.Intro_Time == player.Intro_Time_Target, 100);
            // A smaller Credit_Y after 30 frames shows that the credits scroll up.
            float credits = run.Get<float>("Credit_Y");
            run.Frames(30);
            Assert.True(run.Get<float>("Credit_Y") < credits);
            run.Press(Buttons.A);
            run.Until(() => run.State == state.Highscores && run.Idle, 200);
            // The name typed for this win heads the story table.
            Assert.Equal(("Champion", 999), (run.Get<highscore>("Highscore").Score_Story[0].Name, run.Get<highscore>("Highscore").Score_Story[0].Score));
        }
    }
}
