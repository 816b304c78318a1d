// Stand-in for XNA's Xbox LIVE gamer services (Microsoft.Xna.Framework.GamerServices): sign-in,
// trial mode, the marketplace and the Guide's dialogs. The dialogs ask on the terminal: each one
// reads a line of standard input off the game's thread, and the Guide is visible while it waits.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { Warning, Alert }

    public enum NotificationPosition { TopLeft }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent => true;
    }

    // The one local profile of this machine, named with the operating system's user name.
    public class SignedInGamer
    {
        public string Gamertag { get; } = Environment.UserName;
        public bool IsGuest => false;
        public bool IsSignedInToLive => true;
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        internal readonly Dictionary<PlayerIndex, SignedInGamer> Gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        public SignedInGamer this[PlayerIndex index] => Gamers.TryGetValue(index, out SignedInGamer gamer) ? gamer : null;
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public static class Guide
    {
        static Task pending;

        public static bool IsVisible => pending != null && !pending.IsCompleted;

        // The game is unpaid. Nothing in the program turns trial mode off; only a test may.
        public static bool IsTrialMode { get; internal set; } = true;

        public static NotificationPosition NotificationPosition { get; set; }

        /// <summary>
        /// Signs the one profile in at once and ignores both arguments; XNA's ShowSignIn opens the
        /// Guide and leaves the sign-in to the player.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            Gamer.SignedInGamers.Gamers[PlayerIndex.One] = new SignedInGamer();
        }

        /// <summary>
        /// Only prints a line and leaves trial mode as it is; XNA's ShowMarketplace opens the
        /// marketplace in the Guide.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("MARKETPLACE: no marketplace is reachable from here; the game stays in trial mode.");
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Task.FromResult(new StorageDevice());
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        /// <summary>
        /// The callback and state are ignored here, unlike XNA, which calls the callback when the
        /// box closes; a typed number is returned even when no button has that index.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            List<string> names = buttons.ToList();
            Console.WriteLine(title + Environment.NewLine + text);
            for (int b = 0; b < names.Count; b++)
                Console.WriteLine("  " + b + ": " + names[b] + (b == focusButton ? " (Enter)" : ""));
            return Ask(line => line == null ? null : int.TryParse(line, out int choice) ? choice : (int?)focusButton);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + Environment.NewLine + description + " [" + defaultText + "]");
            return Ask(line => line == null ? null : line.Trim().Length == 0 ? defaultText : line);
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Task<string>)result).Result;
        }

        static Task<T> Ask<T>(Func<string, T> answer)
        {
            Console.Write("> ");
            Task<T> task = Task.Run(() => answer(Console.In.ReadLine()));
            pending = task;
            return task;
        }
    }
}
