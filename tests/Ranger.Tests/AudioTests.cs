/*
 * Checks the game's sound against its source and its running playlist. The first test gathers
 * every cue name the source asks for and looks each one up in the loaded sound bank. The second
 * plays the paid story mode until the music changes track twice, and checks which cue plays and
 * for how long.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Ranger.Tests
{
    public class AudioTests
    {
        // Every cue the code names: GetCue and PlayCue literals, the Tracks table, VO_Play literals
        // and every message text that Message_Move voices (all but those it excludes).
        [Fact]
        public void Every_cue_the_code_asks_for_is_in_the_sound_bank()
        {
            // All .cs files under src, five folders above the test's output folder, are joined
            // into one string so that each regex below sees the whole program.
            string code = string.Concat(Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "../../../../../src"), "*.cs").Select(File.ReadAllText));
            // Texts compared with Message[i].Text are the ones Message_Move does not voice, so
            // they are taken out of the names.
            string[] silent = Regex.Matches(code, @"Message\[i\]\.Text != ""([^""]+)""").Select(m => m.Groups[1].Value).ToArray();
            // Group 1 holds a literal given to GetCue, PlayCue or VO_Play; group 2 holds the first
            // string argument of a new message. Exactly one of them matches.
            string[] names = Regex.Matches(code, @"(?:GetCue|PlayCue|VO_Play)\(""([^""]+)""|new message\s*\(\s*""([^""]+)""")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).Except(silent).Distinct().ToArray();
            // These two names prove that the regex found cue names at all.
            Assert.Contains("DRAGON HEAL", names);
            Assert.Contains("METEOR SHOWER", names);

            using Run run = new Run();
            run.Frames(1);
            SoundBank bank = run.Get<SoundBank>("MySoundBank");
            foreach (string name in names.Concat(run.Get<string[]>("Tracks")))
                Assert.Equal(name, bank.GetCue(name).Name);
        }

        [Fact]
        public void A_track_that_ends_moves_the_playlist_on()
        {
            using Run run = new Run(trial: false);
            run.ToPlay(0);
            List<string> playlist = run.Get<List<string>>("Playlist");
            int track = run.Get<int>("Track");
            // Music still holds the cue that was started when Track moved on to the next entry, so
            // the playing name is the entry before Track, wrapped: with 4 entries and Track 0 it
            // is (0 + 4 - 1) % 4 = 3.
            run.Until(() => run.Get<int>("Track") != track, 600);
            track = run.Get<int>("Track");
            Cue started = run.Get<Cue>("Music");
            Assert.Equal(playlist[(track + playlist.Count - 1) % playlist.Count], started.Name);
            Assert.True(started.IsPlaying);
            Stopwatch playing = Stopwatch.StartNew();
            run.Until(() => run.Get<int>("Track") != track, 600);
            // The second change must come 2 to 5 seconds of real time after the first.
            Assert.InRange(playing.Elapsed.TotalSeconds, 2, 5);
            Assert.Equal(playlist[track], run.Get<Cue>("Music").Name);
        }
    }
}
