using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Ranger.Tests
{
    public class MenuTests
    {
        [Fact]
        public void Start_signs_in_loads_the_save_and_shows_the_menu()
        {
            using Run run = new Run();
            run.ToMenu();
            // The stub's message box prints this prompt on the terminal.
            Assert.Contains("You must Sign In to continue.", run.Terminal.ToString());
            // The name comes from the stub's Gamertag, which is the user name of the operating
            // system.
            Assert.Equal(System.Environment.UserName, run.Get<string>("Primary_Player_Name"));
            // On a fresh folder the game writes a new save file during ToMenu.
            Assert.True(System.IO.File.Exists(run.Save));
            Assert.False(run.Get<bool>("Press_Start"));
            // A guest profile that signs out is asked for a local profile.
            run.Set("Is_Guest", true);
            Gamer.SignedInGamers.Gamers.Clear();
            run.Until(() => run.Terminal.ToString().Contains("GUEST Profiles are NOT supported"), 30);
        }

        [Fact]
        public void Back_on_the_title_exits()
        {
            using Run run = new Run();
            bool exited = false;
            run.Game.Exiting += (sender, args) => exited = true;
            run.Until(() => run.State == state.Splash && run.Idle, 300);
            run.Press(Buttons.A);
            run.Until(() => run.State == state.Title && run.Idle, 100);
            run.Press(Buttons.Back);
            Assert.True(exited);
        }

        [Fact]
        public void Up_and_down_move_through_the_menu_with_help_and_music_toggles()
        {
            using Run run = new Run();
            run.ToMenu();
            // A message's text fades in while it slides in.
            message line = new message("GAME OVER", 100, Color.White);
            run.Get<System.Collections.Generic.List<message>>("Message").Add(line);
            // Waits until the message is sliding in, with Counter at 5 or less, while its text
            // fades in.
            run.Until(() => line.Stage == 0 && line.Counter <= 5, 15);
            Color[] screen = run.Screen();
            // Rows 90 to 109 of the screen must hold some pixel with blue above 190, which shows
            // that the text is being drawn.
            Assert.Contains(screen.Skip(90 * 1280).Take(20 * 1280), c => c.B > 190);
            run.Press(Buttons.DPadDown);
            Assert.Equal(1, run.Get<menu>("Menu").Selection);
            run.Frames(20);
            // Moving to item 1 shows its help text within 20 frames.
            Assert.Contains(run.Get<System.Collections.Generic.List<message>>("Message"), m => m.Text == "TUTORIAL AND A RANDOM JOURNEY WITH GENTLE PROGRESSION");
            run.Press(Buttons.DPadUp);
            run.Press(Buttons.DPadUp);
            // Up from item 1 reaches 0, and a second Up wraps to 6.
            Assert.Equal(6, run.Get<menu>("Menu").Selection);
            // Item 4 turns the music off; pressing A on it again turns the music back on.
            run.Choose(4);
            Assert.False(run.Get<bool>("Music_Is_On"));
            run.Press(Buttons.A);
            Assert.True(run.Get<bool>("Music_Is_On"));
        }

        [Fact]
        public void Highscores_show_both_tables_and_B_goes_back()
        {
            using Run run = new Run();
            run.ToMenu();
            run.Choose(5);
            run.Until(() => run.State == state.Highscores && run.Idle, 100);
            // The same table object is read after each press, so its flags show the game's changes
            // to it.
            highscore table = run.Get<highscore>("Highscore");
            Assert.True(table.Show_Story);
            // A new save has only zero scores: nine digits for a score and four for kills.
            Assert.All(table.Display_Score, s => Assert.Equal("000000000", s));
            Assert.All(table.Display_Kills, s => Assert.Equal("0000", s));
            Assert.All(table.Scale, s => Assert.Equal(1f, s));
            // The right shoulder shows the other table and the left shoulder brings the story
            // table back.
            run.Press(Buttons.RightShoulder);
            Assert.False(table.Show_Story);
            run.Press(Buttons.LeftShoulder);
            Assert.True(table.Show_Story);
            run.Press(Buttons.B);
            run.Until(() => run.State == state.Title && run.Idle, 100);
        }

        [Fact]
        public void The_trial_locks_the_paid_modes_and_the_marketplace_buys_nothing()
        {
            using Run run = new Run();
            run.ToMenu();
            // Items 0, 2 and 3 each leave the game on the title and post the trial message.
            foreach (int mode in new[] { 0, 2, 3 })
            {
                run.Choose(mode);
                Assert.Equal(state.Title, run.State);
                Assert.Contains(run.Get<System.Collections.Generic.List<message>>("Message"), m => m.Text == "NOT AVAILABLE IN TRIAL MODE");
            }
            // Item 6 goes to the stub's marketplace, which buys nothing, so the trial stays on and
            // the selection is back at item 0.
            run.Choose(6);
            Assert.Contains("no marketplace is reachable", run.Terminal.ToString());
            Assert.True(Guide.IsTrialMode);
            Assert.Equal(0, run.Get<menu>("Menu").Selection);
        }
    }
}
