using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Ranger.Tests
{
    // HOW TO PLAY, which the trial allows, played with the pad.
    public class PlayTests
    {
        [Fact]
        public void The_trigger_draws_the_stick_aims_and_the_release_shoots()
        {
            using Run run = new Run();
            elf player = run.ToPlay(1);
            Assert.True(run.Get<tutorial>("Tutorial").Active);
            // Holding the trigger draws the bow; Frame reaching 15 is where these tests treat the
            // draw as full.
            run.Pad.Held = Buttons.RightTrigger;
            run.Until(() => player.Frame == 15, 60);
            // Up on the left stick while drawing must bring Angle below 90 within 5 frames.
            run.Pad.Held |= Buttons.LeftThumbstickUp;
            run.Frames(5);
            Assert.True(player.Angle < 90);
            // Releasing every button must shoot exactly one arrow within 30 frames, and the
            // tutorial marks that the player knows how to shoot.
            run.Pad.Held = 0;
            run.Until(() => run.Get<List<arrow>>("Arrow").Count == 1, 30);
            Assert.True(run.Get<tutorial>("Tutorial").Know_Shoot);
        }

        [Fact]
        public void Each_face_button_at_full_draw_charges_its_magic()
        {
            using Run run = new Run();
            elf player = run.ToPlay(1);
            List<arrow> arrows = run.Get<List<arrow>>("Arrow");
            // Each pass gives one charge of the magic, draws, holds the face button until that
            // magic is active, releases, and waits for an arrow that carries it, and then the
            // charge must be spent.
            foreach ((Buttons button, special magic) in new[] { (Buttons.X, special.Lightning), (Buttons.A, special.Chaos), (Buttons.Y, special.Volley), (Buttons.B, special.Fire) })
            {
                player.Powerups[(int)magic] = 1;
                run.Pad.Held = Buttons.RightTrigger;
                run.Until(() => player.Frame == 15, 60);
                run.Pad.Held |= button;
                run.Until(() => player.Special_Active && player.Special == magic, 120);
                run.Pad.Held = 0;
                run.Until(() => arrows.Exists(a => a.Special == magic), 30);
                Assert.Equal(0, player.Powerups[(int)magic]);
            }
        }

        [Fact]
        public void An_arrow_takes_up_a_modifier_it_flies_through()
        {
            using Run run = new Run();
            elf player = run.ToPlay(1);
            List<powerup> powerups = run.Get<List<powerup>>("Powerup");
            run.Pad.Held = Buttons.RightTrigger;
            run.Until(() => player.Frame == 15, 60);
            // A Saw modifier placed 400 pixels to the right of the player; the wait ends when it
            // is hit or removed.
            powerups.Add(new powerup(special.None, instant.Saw) { Position = player.Position + new Vector2(400, 0) });
            run.Pad.Held = 0;
            run.Until(() => powerups.Count == 0 || powerups[0].Is_Hit, 60);
            Assert.Contains(run.Get<List<arrow>>("Arrow"), a => a.Instant == instant.Saw);
        }

        [Fact]
        public void A_shoulder_button_calls_the_dragon()
        {
            using Run run = new Run();
            elf player = run.ToPlay(1);
            // Gives the player a dragon in slot 1; the left shoulder calls it and uses it up.
            player.Has_Dragon = true;
            player.Dragon = 1;
            run.Press(Buttons.LeftShoulder);
            Assert.False(player.Has_Dragon);
            // The Super's type must be the dragon of slot 1, cast to super_type; the wait then
            // allows up to 1200 frames for it to finish.
            Assert.Equal((super_type)player.Dragons[1], run.Get<super>("Super").Type);
            run.Until(() => run.Get<super>("Super").Type == super_type.None, 1200);
        }

        [Fact]
        public void Start_pauses_and_Back_asks_to_quit_to_the_title()
        {
            using Run run = new Run(answers: "1\n");
            run.ToPlay(1);
            run.Press(Buttons.Start);
            Assert.True(run.Get<bool>("Pause"));
            // Pausing also pauses the tutorial music.
            Assert.True(run.Get<Microsoft.Xna.Framework.Audio.Cue>("Music_Tutorial").IsPaused);
            run.Press(Buttons.Start);
            Assert.False(run.Get<bool>("Pause"));
            run.Press(Buttons.Back);
            run.Until(() => run.State == state.Title && run.Idle, 100);
            Assert.Contains("QUIT GAME?", run.Terminal.ToString());
        }

        [Fact]
        public void Losing_in_the_trial_shows_game_over_and_keeps_the_highscore_out()
        {
            using Run run = new Run();
            elf player = run.ToPlay(1);
            player.Score = 500;
            // A Life_Target of -1 makes the player lose; the wait lasts until Lose is set and
            // Intro_Time reaches its target, which is when A is taken.
            player.Life_Target = -1;
            run.Until(() => run.Get<bool>("Lose") && player.Intro_Time == player.Intro_Time_Target, 200);
            Assert.Contains(run.Get<List<message>>("Message"), m => m.Text == "GAME OVER");
            run.Press(Buttons.A);
            Assert.Contains(run.Get<List<message>>("Message"), m => m.Text == "HIGHSCORES NOT SAVED IN TRIAL MODE");
            run.Until(() => run.State == state.Title && run.Idle, 100);
            // No score enters the story table and no name is asked for.
            Assert.Equal(0, run.Get<highscore>("Highscore").Score_Story[0].Score);
            Assert.DoesNotContain("NEW HIGHSCORE!", run.Terminal.ToString());
        }
    }
}
