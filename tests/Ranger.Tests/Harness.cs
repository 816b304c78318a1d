using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ranger.Tests
{
    // Runs the real Game1 as Program.Main puts it together, one RunOneFrame at a time, with the
    // pad stand-in for the player's hands and a fresh save folder and terminal for each run.
    sealed class Run : IDisposable
    {
        public readonly Game1 Game;
        public readonly VirtualGamePad Pad;
        public readonly StringWriter Terminal = new StringWriter();

        // Answers are the lines typed at the terminal, in order, after the blank line that
        // answers the "Sign In" box.
        public Run(bool trial = true, string answers = "", string saves = null)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saves ?? Directory.CreateTempSubdirectory("ranger").FullName);
            Console.SetIn(new StringReader("\n" + answers));
            Console.SetOut(Terminal);
            Gamer.SignedInGamers.Gamers.Clear();
            Guide.IsTrialMode = trial;
            Game = new Game1();
            // One update a frame, so that a count of frames is a count of the game's updates
            // however slowly this machine draws.
            Game.IsFixedTimeStep = false;
            Pad = new VirtualGamePad(Game);
            Game.Components.Add(Pad);
        }

        public state State => Get<state>("State");

        public bool Idle => Get<int>("Fade") == 0 && Get<int>("FadeTarget") == 0 && !Guide.IsVisible;

        public string Save => Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME"), "Ranger", "Ranger_Save", "Ranger_Save.sav");

        // Skips the splash, signs in, and waits for the save file to be loaded or written and the
        // menu to be shown.
        public void ToMenu()
        {
            Until(() => State == state.Splash && Idle, 300);
            Press(Buttons.A);
            Until(() => State == state.Title && Idle, 100);
            SignIn();
            Until(() => Get<bool>("DataLoaded") && Get<int>("SaveGameRequested") == 0 && Get<float>("Title_Bright") == 0, 300);
        }

        // Presses Start, is signed in, and presses Start again if the title asks.
        public void SignIn()
        {
            Press(Buttons.Start);
            Until(() => Gamer.SignedInGamers[Microsoft.Xna.Framework.PlayerIndex.One] != null && Idle, 100);
            if (Get<bool>("Press_Start"))
                Press(Buttons.Start);
        }

        // Moves the menu to the item and presses A on it.
        public void Choose(int item)
        {
            while (Get<menu>("Menu").Selection != item)
                Press(Buttons.DPadDown);
            Press(Buttons.A);
        }

        // Starts the menu item's game and ends its intro with A, ready to draw the bow.
        public elf ToPlay(int item)
        {
            ToMenu();
            Choose(item);
            Until(() => State == state.Play && Idle, 100);
            Press(Buttons.A);
            elf player = Get<elf>("Elf");
            Until(() => !player.Intro && player.Intro_Time == 0, 100);
            return player;
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        public void Until(Func<bool> done, int most = 3000)
        {
            for (int i = 0; i < most && !done(); i++)
                Game.RunOneFrame();
            Assert.True(done(), "not reached in " + most + " frames");
        }

        public void Press(Buttons buttons)
        {
            Pad.Held |= buttons;
            Frames(3);
            Pad.Held &= ~buttons;
            Frames(3);
        }

        // What the last frame put on the screen.
        public Color[] Screen()
        {
            Color[] screen = new Color[1280 * 720];
            Game.GraphicsDevice.GetBackBufferData(screen);
            return screen;
        }

        public T Get<T>(string name) => (T)Field(name).GetValue(Game);

        public void Set(string name, object value) => Field(name).SetValue(Game, value);

        public object Call(string name, params object[] args) => typeof(Game1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Game, args);

        static FieldInfo Field(string name) => typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);

        // MonoGame opens OpenAL once a process, so the sound system is kept open for the next run.
        public void Dispose()
        {
            typeof(SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            Game.Dispose();
        }
    }
}
