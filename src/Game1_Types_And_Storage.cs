#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;
#endregion

namespace Ranger
{
	// Enumarations...
	enum state { Load, Title, Play, Splash, Highscores }; // The "state" enum contains the different game states.
	enum special { None, Lightning, Chaos, Volley, Fire, Dragon_Rapid }; // The "special" enum contains the different types of powerups.
	enum instant { None, Trident, Scythe, Saw, Chakram, }; // The "instant" enum contains the different types of instant powerups.
	enum rank { Fletchling, Sapling, Greenling, Marksman, Woodsman, Huntsman, Bowmaster, Bowslayer, Bowlegend, Bladestring, Doomstring, Deathstring, Kingbow, Dragonbow, Godbow, HeroOfMen, HeroOfLore, HeroOfTime, }; // The "rank" enum contains ranks that the player can obtain in game.
	enum super_type { None, Dragon_Shock, Dragon_Rapid, Dragon_Crush, Dragon_Fire, }; // The "super_type" enum contains the different types of super dragons.
	enum enemy_type { Regular, Runner, Skeleton, Sneaker, Tree, Jumper, Eye, Spider, Goyle, Mush, Knight_A, Fly, Giant, Knight_B, Creeper, Knight_C, Plant, Gremlin, Troll, }; // The "enemy_type" enum contains all the different types of enemies (lookouts, runner, skeletons, etc).
	enum death_sound { bug, eye, giant, goyle, goblin, knight, small, skeleton, tree, troll, hit, impale, }; // The "death_sound" enum enumerates the kill sounds associated with enemy types.
	enum particle { Flak, Blood, Sparkle, Firework, Dragon_Fire, }; // The "particle" enum represents the different types of particles that can appear on screen.

	// Classes...
	class error // The "error" class holds data concerning errors produced by the system.
	{
		public PlayerIndex Player;
		public bool Requested, Show, Warned, No_Load;
		public IAsyncResult Result;
		public string Title, Text;
		public List<string> Buttons;
		public MessageBoxIcon Alert;
	}

	class highscore // The "highscore" class holds data for manipulation and display of the player's highscore status.
	{
		public bool Show_Story, Active, New, Entered;
		public string[] Display_Score = new string[10];
		public string[] Display_Kills = new string[10];
		public float[] Scale = new float[10];
		public score[] Score_Story = new score[10];
		public score[] Score_Survival = new score[10];
		public score Position = new score();
		public IAsyncResult Keyboard_Result;

		public highscore(bool active)
		{
			Active = active;
		}
	}

	class tutorial // The "tutorial" class holds data for manipulation of the game's tutorial system.
	{
		public bool Active, Powerup_Collected, Ending, Drop_Power;
		public bool Know_Shoot, Know_Magic, Know_Chain, Know_Escape, Know_Dragon, Know_Combo;
		public bool Showing_Chain, Showing_Escape, Showing_Dragon;
		public int Button_Flash_Max = 8, Stage, Powerup, Button_Flash, Flash_Max = 8, Flash, Invincible_Delay = 4 * 60, Show_Combo_Counter;
		public float Draw_Scale, Draw_Scale_Target, Shoot_Scale, Shoot_Scale_Target, Instant_Timer, Instant_Timer_Max = 15;
		public Vector2 Position = new Vector2(640, 215);

		public tutorial(bool active)
		{
			Active = active;
			Draw_Scale = 1;
			Draw_Scale_Target = 1;
			Shoot_Scale = 0.9f;
			Shoot_Scale_Target = 0.9f;
			Instant_Timer = Instant_Timer_Max;
			Ending = active;
		}
	}

	class lightning // The "lightning" class holds data for displaying the lightning attack sequence.
	{
		public float X;
		public float Timer, Timer_Max;
		public float Flash, Flash_Max;

		public lightning(float x, float timer_max, float flash_max)
		{
			X = x;
			Timer_Max = timer_max;
			// Both counters start one past their maximum.
			Timer = Timer_Max + 1;
			Flash_Max = flash_max;
			Flash = Flash_Max + 1;
		}
	}

	class impale // The "impale" class holds data relating to arrows that have become impaled in enemy sprites.
	{
		public int Shake, Shake_Max = 10;
		public float Arrow_Rotation, Arrow_Distance, Arrow_Angle_To_Body;
		public float White_Timer, White_Timer_Max = 10;

		public impale(float arrow_rotation, float arrow_distance, float arrow_angle_to_body)
		{
			Arrow_Rotation = arrow_rotation;
			Arrow_Distance = arrow_distance;
			Arrow_Angle_To_Body = arrow_angle_to_body;

			White_Timer = 0;

			// A new impale starts at full shake, so the hit reacts at once.
			Shake = Shake_Max;
		}
	}

	class survival // The "survival" class holds data for manipulating the survival sequence system.
	{
		public bool Active, Hardcore, Troll;
		public int LO, HI, Trolls_Killed, Troll_Counter, Troll_Counter_Max = 60 * 60;
		public float Counter, Create, Create_Max, MIN, MAX, Counter_Max = 60 * 60 * 10;
		public int[] Enemies = new int[18];
	}

	class credit // The "credit" class holds data for displaying credits at the end of the game.
	{
		public string Text;
		public Color Colour;

		public credit(string text, Color colour)
		{
			Text = text;
			Colour = colour;
		}
	}

	class saw // The "saw" class holds data must some of the instant powerups (scythe, saw, chakram).
	{
		public bool Is_Dead, Is_Flaming;
		public float Rotation, Life, Cool;
		public Vector2 Position;
		public BoundingSphere Hit_Circle;
		public float Life_Max = 2 * 60;
		public float Cool_Max = 10 * 60;

		public saw(Vector2 position, float rotation)
		{
			Position = position;
			Rotation = rotation;
			Life = Life_Max;
			Hit_Circle.Center.X = Position.X;
			Hit_Circle.Center.Y = Position.Y;
			Hit_Circle.Center.Z = 0;
			Hit_Circle.Radius = 50;
		}
	}

	class super // The "super" class holds data for the super dragon teleportation sequences.
	{
		public int Stage;
		public float Counter, Counter_Max, Wait, Wait_Max;
		public super_type Type;
		public Vector2 Position, Start, Finish;
		public scale[] Scale = new scale[2 * 3];

		public super(super_type type)
		{
			Type = type;

			if (Type == super_type.Dragon_Fire)
			{
				Counter_Max = 1 * 60;
				Counter = Counter_Max;

				Start = new Vector2(-236, -246);
				Finish = new Vector2(236, 100);
				Position = Start;
			}
			else
				if (Type == super_type.Dragon_Crush)
				{
					Counter_Max = 0.5f * 60;
					Counter = Counter_Max;
				}
				else
					if (Type == super_type.Dragon_Shock)
					{
						Counter_Max = 1 * 60;
						Counter = Counter_Max;
					}
		}
	}

	class scale // The "scale" class holds data used by the scaling class (super dragon attacks).
	{
		public float Rotation;
		public Vector2 Start, Finish;

		public scale(Vector2 start, Vector2 finish)
		{
			Start = start;
			Finish = finish;
			// Start and finish are stored as given; only the rotation is random, from 0 to 359.
			Rotation = MyMath.GetRandomInteger(0, 359);
		}
	}

	class powerup // The "powerup" class holds data for littering the game's level with powerups.
	{
		public bool Is_Hit;
		public float Life, Life_Max = 1 * 60, Rotation, Speed = 27;
		public Vector2 Position, Direction;
		public special Special;
		public instant Instant;

		public powerup(special s, instant i)
		{
			Special = s;
			Position = new Vector2(360, -24);
			Is_Hit = false;
			Life = Life_Max;
			Rotation = 0;
			Instant = i;
		}
	}

	class star // The "star" class holds data for manipulating explosion particles in the game.
	{
		public string Text;
		public int Stage;
		public float Rotation, Life, Life_Max, Scale;
		public Vector2 Position, Old_Position, Direction;
		public Color Colour;
		public particle Type;
		public Texture2D Image;

		public star(Texture2D image, particle type, Vector2 position, Vector2 direction, Color colour, float scale)
		{
			Image = image;
			Type = type;
			Position = position;
			Direction = direction;
			Colour = colour;
			Scale = scale;
			Rotation = MyMath.GetRandomInteger(0, 359);
			// Particle life is random between 60 and 90 frames, except dragon fire, which always
			// lasts exactly 60.
			Life_Max = MyMath.GetRandomInteger(1 * 60, 1 * 60 + 30);

			if (Type == particle.Dragon_Fire)
				Life_Max = 1 * 60;

			Life = Life_Max;
		}

		public star(string text, Vector2 position)
		{
			Text = text;
			Position = position;
			Type = particle.Firework;
			Colour = Color.White;
			Life_Max = 1 * 60;
			Life = Life_Max;
		}
	}

	class flak // The "flak" class holds data relating to the firework display.
	{
		public float Rotation;
		public Texture2D Image;
		public Vector2 Position, Old_Position, Direction;
		public Color Colour;

		public flak(Texture2D image, Vector2 position, Vector2 direction, Color colour)
		{
			Image = image;
			Position = position;
			Old_Position = Position;
			Direction = direction;
			Rotation = MyMath.GetRandomInteger(0, 359);
			Colour = colour;
		}
	}

	class menu // The "menu" class holds data relating to this game's menu system.
	{
		public int Selection;
		public float Fade_Max = 10;
		public string[] Names = new string[] { "STORY", "HOW TO PLAY", "SURVIVAL", "HARDCORE", "MUSIC", "HIGHSCORES", "BUY GAME", };
		/// <summary>
		/// Seven items, one for each entry in Names; both arrays must keep the same length.
		/// </summary>
		public menuitem[] Item = new menuitem[7];

		public menu()
		{
			for (int a = 0; a < Item.Length; a++)
				Item[a] = new menuitem();
		}
	}

	class menuitem // The "menuitem" class holds data relating to individual menu buttons.
	{
		public int Shake_Counter;
		public float Rotation, Fade, Fade_Target;
		public Vector2 Shake;

		public menuitem()
		{
			Rotation = MyMath.Lerp(-10, 10);
		}
	}

	class message // The "message" class holds data for displaying the current warning message.
	{
		public bool Stick, Flash;
		public int Stage, Wait;
		public int Flash_Counter, Flash_Counter_Max = 2 * 2;
		public string Text;
		public float Y;
		public float Counter, Counter_Max = 15;
		public Color Colour;

		public message(string text, float y, int wait, Color colour)
		{
			Text = text;
			Y = y;
			Wait = wait;
			Colour = colour;
			Stick = false;
			Counter = Counter_Max;
		}

		public message(string text, float y, Color colour)
		{
			Text = text;
			Y = y;
			Colour = colour;
			// This form sticks on screen with a one-frame wait.
			Wait = 1;
			Stick = true;
			Counter = Counter_Max;
		}

		public message(string text, Color colour)
		{
			Text = text;
			Colour = colour;
			// This form flashes at a fixed height for 60 frames.
			Y = 87;
			Wait = 1 * 60;
			Stick = false;
			Counter = Counter_Max;
			Flash = true;
		}
	}

	class monster // The "monster" class holds data relating to individual monsters in the game.
	{
		public int Type;
		public float Y, X;

		public monster(int type, float y, float x)
		{
			Type = type;
			Y = y;
			X = x;
		}
	}

	class pit // The "pit" class holds data relating to the game's level display.
	{
		public List<monster> Monster = new List<monster>();
	}

	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public partial class Game1 : Microsoft.Xna.Framework.Game
	{

		// This routine loads the data file created by this game using SAVEGAME method.
		private void LoadData(SaveGameData data)
		{
			if (!Guide.IsVisible)
			{
				// Check je default Storage_Device, when user hasn't selected one
				if (!StorageDeviceSelected)
				{
					try
					{
						// Starting the selector sets StorageDeviceSelected at once, so later calls
						// wait on the same result instead of opening a second selector.
						iasyncresult = Guide.BeginShowStorageDeviceSelector((PlayerIndex)Primary_Pad, null, null);
						StorageDeviceSelected = true;
					}
					catch { Signed_In = false; DataLoaded = false; StorageDeviceSelected = false; Press_Start = true; }
				}

				// Check fvor user input
				if (StorageDeviceSelected && iasyncresult.IsCompleted)
				{
					// Only reached once the selector result has completed, so ending it here does
					// not block; a null or disconnected device skips loading but still counts as
					// loaded below.
					storagedevice = Guide.EndShowStorageDeviceSelector(iasyncresult);

					if (storagedevice != null && storagedevice.IsConnected)
					{
						// When No_Load is set the device is accepted without opening the
						// container, and the flag is cleared afterwards so only this one pass
						// skips reading.
						if (!Error.No_Load)
						{
							try { container = storagedevice.OpenContainer(File_Name); }
							catch
							{
								Create_Set();
								Signed_In = false; DataLoaded = false; StorageDeviceSelected = false; Press_Start = true;
								Error_Call((PlayerIndex)Primary_Pad, "FILE LOAD ERROR", "The SAVE file may have become corrupted.  Restarting the game may correct this.  If that fails, use the Dashboard to remove the file named '" + File_Name + "' from the Storage Device.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
							}

							// A failed container open resets StorageDeviceSelected, so this check
							// keeps the code from using a container that was never opened.
							if (StorageDeviceSelected)
							{
								string filename = Path.Combine(container.Path, File_Name + ".sav");

								if (!File.Exists(filename)) // If the file doesn't exist...
								{
									// A first run creates an empty file and fills both tables with
									// blank entries; SaveGameRequested is set to 30 so a save of
									// those defaults follows later.
									filestream = File.Open(filename, FileMode.CreateNew);
									Create_Set();
									SaveGameRequested = 30;
								}
								else
								{
									try
									{
										// Any failure while opening or deserializing lands in the
										// catch below, which resets the tables to defaults and
										// returns the player to the title with a warning.
										filestream = File.Open(filename, FileMode.Open);
										XmlSerializer xmlserializer = new XmlSerializer(typeof(SaveGameData));
										savegamedata = (SaveGameData)xmlserializer.Deserialize(filestream);
										Load_Set();
									}
									catch
									{
										Create_Set();
										Signed_In = false; DataLoaded = false; StorageDeviceSelected = false; Press_Start = true;
										Error_Call((PlayerIndex)Primary_Pad, "FILE LOAD ERROR", "The SAVE file may have become corrupted.  Restarting the game may correct this.  If that fails, use the Dashboard to remove the file named '" + File_Name + "' from the Storage Device.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
									}
								}

								// Both the new-file and existing-file paths leave the stream open
								// until here, so these two closes must stay after the branch that
								// chose the path. A file that failed to open has no stream.
								if (filestream != null) filestream.Close(); 
								container.Dispose();
							}
						}

						Error.No_Load = false;
					}

					// We can say that we have loaded data now
					if (StorageDeviceSelected)
						DataLoaded = true;
				}
			}
		}

		// This routine saves the highscore data to a file when requested.
		private void SaveData()
		{
			// if the guy is signed in.. proceed
			if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null)
			{
				// if the device selector ienumerable is completed, proceed
				if (iasyncresult.IsCompleted)
				{
					// if the storage device is not null, proceed
					if (storagedevice != null)
					{
						// if somehow the storage device gets disconnected, don't save (obviously)
						if (storagedevice.IsConnected)
						{
							StorageContainer container = null;
							try
							{
								// This is just how we get Explorer Access to save data
								// unlike Windows, we have to grant it explicitly to get
								// access to save files
								container = storagedevice.OpenContainer(File_Name);

								string filename = Path.Combine(container.Path, File_Name + ".sav");

								// FileMode.Create truncates any existing file, so the whole table
								// set is rewritten on every save.
								filestream = File.Open(filename, FileMode.Create);

								XmlSerializer xmlserializer = new XmlSerializer(typeof(SaveGameData));

								// when a save is requested, the first thing we should do is to
								// fetch data out of all our data collection variables held in
								// highscore object into the SaveGameData object
								Save_Set();

								// now proceed to serializing.. that's how norty laws of XML
								// boil down to give a neat loosely structured output
								xmlserializer.Serialize(filestream, savegamedata);
								filestream.Close();
								container.Dispose();
							}
							catch
							{
								// A failed save closes what it opened and says so, as a failed load does.
								if (filestream != null) filestream.Close();
								if (container != null) container.Dispose();
								Error_Call((PlayerIndex)Primary_Pad, "FILE SAVE ERROR", "The SAVE file could not be written, so the highscores were not saved.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes blank entries into all ten slots of both tables; each slot must already hold a
		/// score object.
		/// </summary>
		private void Create_Set()
		{
			for (int d = 0; d < Highscore.Score_Story.Length; d++)
			{
				// name
				Highscore.Score_Story[d].Name = "........";

				// score
				Highscore.Score_Story[d].Score = 0;

				// rank
				Highscore.Score_Story[d].Rank = 0;

				// kills
				Highscore.Score_Story[d].Kills = 0;

				// name
				Highscore.Score_Survival[d].Name = "........";

				// score
				Highscore.Score_Survival[d].Score = 0;

				// rank
				Highscore.Score_Survival[d].Rank = 0;

				// kills
				Highscore.Score_Survival[d].Kills = 0;
			}
		}

		/// <summary>
		/// Copies both tables out of the loaded file; the file must hold at least as many entries
		/// per table as Highscore does (ten).
		/// </summary>
		private void Load_Set()
		{
			// at this stage, data has been loaded
			// so if data is loaded succesfully, fetch it into highscore object
			for (int d = 0; d < Highscore.Score_Story.Length; d++)
			{
				// name
				Highscore.Score_Story[d].Name = savegamedata.Score_Story[d].Name;

				// score
				Highscore.Score_Story[d].Score = savegamedata.Score_Story[d].Score;

				// rank
				Highscore.Score_Story[d].Rank = savegamedata.Score_Story[d].Rank;

				// kills
				Highscore.Score_Story[d].Kills = savegamedata.Score_Story[d].Kills;

				// name
				Highscore.Score_Survival[d].Name = savegamedata.Score_Survival[d].Name;

				// score
				Highscore.Score_Survival[d].Score = savegamedata.Score_Survival[d].Score;

				// rank
				Highscore.Score_Survival[d].Rank = savegamedata.Score_Survival[d].Rank;

				// kills
				Highscore.Score_Survival[d].Kills = savegamedata.Score_Survival[d].Kills;
			}

			// Runs only after both tables are filled, so the display is built from the loaded
			// values.
			Highscores_Init(true);
		}

		/// <summary>
		/// Mirror of Load_Set, copying slot by slot into savegamedata, which must already hold a
		/// score object in every slot.
		/// </summary>
		private void Save_Set()
		{
			// when a save is requested, the first thing we should do is to
			// fetch data out of all our data collection variables held in
			// highscore object into the SaveGameData object
			for (int d = 0; d < Highscore.Score_Story.Length; d++)
			{
				// Player's Name
				savegamedata.Score_Story[d].Name = Highscore.Score_Story[d].Name;

				// score
				savegamedata.Score_Story[d].Score = Highscore.Score_Story[d].Score;

				// rank
				savegamedata.Score_Story[d].Rank = Highscore.Score_Story[d].Rank;

				// kills
				savegamedata.Score_Story[d].Kills = Highscore.Score_Story[d].Kills;

				// name
				savegamedata.Score_Survival[d].Name = Highscore.Score_Survival[d].Name;

				// score
				savegamedata.Score_Survival[d].Score = Highscore.Score_Survival[d].Score;

				// rank
				savegamedata.Score_Survival[d].Rank = Highscore.Score_Survival[d].Rank;

				// kills
				savegamedata.Score_Survival[d].Kills = Highscore.Score_Survival[d].Kills;
			}
		}

		private void Check_Profile() // This routine checks for valid profile and storage device selection.
		{
			// Profile and storage checks are skipped while loading, on the splash screen, while a
			// return to the title is pending, or when the game does not use save data.
			if (Uses_Data && !Press_Start && State != state.Load && State != state.Splash)
			{
				// This function checks for the required profile on (each title screen visit), if it cannot find the 
				// required profile the sign in screen is shown, otherwise Signed_In is set (no more sign in 
				// screens are shown, so the system has found the required profile).  Even after the sign in screen
				// disappears for the last time the 'else if' statements are kept checking for something amiss... are 
				// the required profiles still signed in?  has a memory unit been chosen?  has the memory unit been 
				// removed?  This function is called frequently so that changes to the system are noticed.
				if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null || (Signed_In && (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag != Primary_Player_Name || Is_Guest)))
				{
					// Warning and sign-in alternate across calls: the first call shows a message,
					// the next shows the sign-in screen, so the player always sees why before
					// being asked.
					if (!Error.Warned)
					{
						Error.Warned = true;

						if (Signed_In)
						{
							if (Is_Guest)
							{
								if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null || Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
								{
									Error_Call((PlayerIndex)Primary_Pad, "Sign In", "GUEST Profiles are NOT supported in this game.  Please Sign In to a LOCAL Profile.  You can create a new LOCAL profile by pressing [Y] at the Sign In screen.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
								}
								else
								{
									// A guest has been replaced by a local profile, so that
									// profile becomes the primary player and the warning state is
									// cleared without a message.
									Is_Guest = false; Primary_Player_Name = Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag; Error.Warned = false;
								}
							}
							else
								Error_Call((PlayerIndex)Primary_Pad, "Sign In", "You must Sign In to the Profile '" + Primary_Player_Name + "' to continue", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
						}
						else
							Error_Call((PlayerIndex)Primary_Pad, "Sign In", "You must Sign In to continue.  You can create a new profile by pressing [Y] at the Sign In screen.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
					}
					else
					{
						try
						{
							Error.Warned = false;
							Guide.ShowSignIn(1, false);
							if (State == state.Title) Press_Start = true;
						}
						catch { }
					}
				}
				else
				{
					if (!Signed_In)
					{
						// The first valid profile seen is stored; later checks compare against
						// this gamertag and guest flag.
						Signed_In = true;

						if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsGuest)
							Is_Guest = true;

						Primary_Player_Name = Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
					}
					else
						if (!DataLoaded)
							LoadData(savegamedata);
						else
						{
							// Once loaded, the device is watched every call so a cancelled
							// selection or removed memory unit is reported and the title screen
							// forces a restart.
							if (storagedevice == null)
							{
								Error_Call((PlayerIndex)Primary_Pad, "Select Storage Device", "You must select a Storage Device to continue.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
								if (State == state.Title) Press_Start = true;
							}
							else
								if (!storagedevice.IsConnected)
								{
									Error_Call((PlayerIndex)Primary_Pad, "Memory Unit Removed", "The Memory Unit was removed.  You must select a Storage Device to continue.  Please replace the Memory Unit or the Hard Drive will automatically be selected as the new Storage Device.", new List<string>() { "Ok" }, MessageBoxIcon.Warning);
									if (State == state.Title) Press_Start = true;
								}
						}
				}
			}
		}

		private void Check_Trial_Mode() // This routine resets the menu selection once the game has been bought.
		{
			// I_Bought_The_Game makes this reset happen only once, on the first check after trial
			// mode ends.
			if (!Guide.IsTrialMode && !I_Bought_The_Game)
			{
				Menu.Selection = 0;
				I_Bought_The_Game = true;
			}
		}

		// This object holds the highscore tables written to and read from the save file.
		[Serializable]
		public class SaveGameData
		{
			/// <summary>
			/// Both tables are ten entries long to match the highscore arrays they are copied to
			/// and from.
			/// </summary>
			public score[] Score_Story = new score[10];
			public score[] Score_Survival = new score[10];
		}
	}
}
