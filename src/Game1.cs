using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Ranger
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        GamePadState Control;
        RenderTarget2D renderTarget;
        RenderTarget2D renderTarget2;
        RenderTarget2D renderTarget3;

        state State = state.Load;                                              
        state TargetState;
        error Error = new error();
        highscore Highscore = new highscore(true);

        SpriteFont Font;
        SpriteFont Font_Large;
        SpriteFont Font_Num;
      
        bool Uses_Data = true;
        bool DataLoaded;
        bool Signed_In;
        SaveGameData savegamedata = new SaveGameData();
        StorageDevice storagedevice;
        IAsyncResult iasyncresult;
        FileStream filestream;
        StorageContainer container;
        string File_Name = "Ranger_Save";
        bool StorageDeviceSelected;
        int SaveGameRequested;
        bool Press_Start = true;
        string Primary_Player_Name;

        AudioCategory Volume;
        AudioEngine MyAudioEngine;
        WaveBank MyWaveBank;
        SoundBank MySoundBank;
        Cue Music;
        Cue Power_Build;
        Cue Music_Title;
        Cue Music_Ending;
        Cue Music_Tutorial;
        Cue VO;
        string[] Tracks = { "track0", "track1", "track2", "track3", "track4", "track5", "track6" };
        bool Music_Is_On = true;
        int Track;

        List<string> Playlist;

        Texture2D image_title;

        Texture2D image_box;
        Texture2D image_control_lb;
        Texture2D image_sdg_bar;
        Texture2D image_sdg_logo;
        Texture2D image_sdg_coin;
        Texture2D image_control_a;
        Texture2D image_control_b;
        Texture2D image_control_x;
        Texture2D image_control_y;
        Texture2D image_control_back;
        Texture2D image_menu_pointer;

        bool Back_Pressed;
        bool Start_Pressed;
        bool LB_Pressed;
        bool A_Pressed;
        bool B_Pressed;
        bool X_Pressed;
        bool Y_Pressed;
        bool Move_Pressed;
        bool I_Bought_The_Game;
        bool Pause;
        bool Guide_Paused;
        bool Is_Guest;

        int Primary_Pad = 0;
        int Load_Wait = 3;
        int Fade;
        int FadeTarget;
        int Splash_Counter;
        int Splash_Stage;
        int Pause_Counter;

        Color Text_Color = Color.White;

        float Pulse;
        float Coin;

        bool Arrow_Hit_Enemy;
        bool Super_Pause;
        bool Win;
        bool Lose;
        bool Continue;
        bool Shoulder_Pressed;

        int Powerup_Stream_Counter;
        int Powerup_Cue;
        int Powerup_Chance;
        int Powerup_Build = 15;
        int RND;
        int Living_Enemies;
        int New_Target;
        int Enemy_Second;
        int Enemy_Tick;
        int Lightning_Pause;
        int Fire_Screen_Counter;
        int Call_Dragon_Count;
        int Call_Dragon;
        int Screen_Shake;

        int Rank_Max = 18;

        float Waves;
        float Spread = 10;
        float Spread_Timer;
        float Spread_Timer_Max = 15;
        float Lose_Counter;
        float Lose_Counter_Max = 120;
        float Title_Bright;
        float Title_Bright_Max = 120;
        float Rank_Factor;
        float Credit_Y;

        Vector2 Tip_Position;
        Vector2 Shake;
        Vector2 Direction;
        Vector2 Quiver_Position;

        Texture2D image_elf_bottom;
        Texture2D image_arrow;
        Texture2D image_arrow_white;
        Texture2D image_arrow_trail;
        Texture2D image_glow;
        Texture2D image_lightning;
        Texture2D image_fire;
        Texture2D image_light;
        Texture2D image_skeleton_arm;
        Texture2D image_menu_back;
        Texture2D image_menu_arrow;
        Texture2D image_highscores;
        Texture2D image_score_back;
        Texture2D image_score_front;
        Texture2D image_rankfront;
        Texture2D image_rankback;
        Texture2D image_blood_drop;
        Texture2D image_gradient;
        Texture2D image_renderTarget;
        Texture2D image_renderTarget2;
        Texture2D image_renderTarget3;
        Texture2D image_quiver_back;
        Texture2D image_blood_spray;

        Texture2D image_scythe;
        Texture2D image_saw;
        Texture2D image_chakram;
        Texture2D image_trident;
        Texture2D image_bumper_left;
        Texture2D image_bumper_right;

        Texture2D image_vortex;
        Texture2D image_alert;
        Texture2D image_dragon;
        Texture2D image_teeth;
        Texture2D image_dragon_shock;
        Texture2D image_serpent;
        Texture2D image_scale;
        Texture2D image_wing;
        Texture2D image_heal;
        Texture2D image_knight_mace;
        Texture2D image_knight_heume;
        Texture2D image_knight_axe;
        Texture2D image_knight_helm;
        Texture2D image_knight_shield;
        Texture2D image_escaped;

        Texture2D image_help_draw;
        Texture2D image_help_aim;
        Texture2D image_help_shoot;
        Texture2D image_help_ready;
        Texture2D image_help_powerup;
        Texture2D image_help_magic;
        Texture2D Image_Level;

        //Explanation Artwork
        Texture2D image_help_magic_draw;
        Texture2D image_help_magic_charge;
        Texture2D image_happy;
        Texture2D image_help_instants;
        Texture2D image_elf_guide;
        Texture2D image_rt;
        Texture2D image_help_magic_release;
        Texture2D image_trigger;
        Texture2D image_left_stick;
        Texture2D image_lock;
        Texture2D image_combo_bar;
        Texture2D image_upsell;

        Texture2D image_goblin_death1;
        Texture2D image_goblin_death2;
        Texture2D image_goblin_shield;
        Texture2D image_goblin_spear;
        Texture2D image_gremlin_rider;
        Texture2D image_runner_death1;
        Texture2D image_runner_death2;
        Texture2D image_goblin_knife;
        Texture2D image_fly_death;

        Texture2D image_troll_death1;
        Texture2D image_troll_death2;
        Texture2D image_jumper_death1;
        Texture2D image_jumper_death2;
        Texture2D image_skeleton_death1;
        Texture2D image_skeleton_death2;

        Texture2D image_sneaker_death1;
        Texture2D image_sneaker_death2;
        Texture2D image_gremlin_death;
        Texture2D image_spider_death;

        //Massive Enemies
        Texture2D image_creeper_death;
        Texture2D image_eye_death;
        Texture2D image_tree_death;
        Texture2D image_giant_death1;
        Texture2D image_giant_death2;
        Texture2D image_goyle_death;
        Texture2D image_plant_death1;
        Texture2D image_plant_death2;
        Texture2D image_plant_grow;
        Texture2D image_mush_death;

        //Armored Enemies
        Texture2D image_knight_A_death1;
        Texture2D image_knight_A_death2;
        Texture2D image_knight_B_death1;
        Texture2D image_knight_B_death2;
        Texture2D image_knight_C_death1;
        Texture2D image_knight_C_death2;

        List<lightning> Lightning;
        pit[] Pit;

        Color All_Color;
        Effect effect_colour;
        Effect effect_fire;

        bool[] Death_Sound = new bool[12];

        // Animations
        Texture2D[] image_background = new Texture2D[10];
        Texture2D[] image_level = new Texture2D[11];
        int[] Back_List = new int[10];
        Texture2D[] image_elf = new Texture2D[18];
        Texture2D[] image_elf_large = new Texture2D[6];
        Texture2D[] image_goblin = new Texture2D[15];
        Texture2D[] image_runner = new Texture2D[15];
        Texture2D[] image_jumper = new Texture2D[6];
        Texture2D[] image_sneaker = new Texture2D[15];
        Texture2D[] image_creeper = new Texture2D[15];
        Texture2D[] image_eye = new Texture2D[6];
        Texture2D[] image_tree = new Texture2D[15];
        Texture2D[] image_giant = new Texture2D[15];
        Texture2D[] image_goyle = new Texture2D[11];
        Texture2D[] image_plant = new Texture2D[15];
        Texture2D[] image_plant_awake = new Texture2D[3];
        Texture2D[] image_mush = new Texture2D[10];
        Texture2D[] image_gremlin = new Texture2D[15];
        Texture2D[] image_skeleton = new Texture2D[15];
        Texture2D[] image_fly = new Texture2D[3];
        Texture2D[] image_spider = new Texture2D[1];
        Texture2D[] image_knight_A = new Texture2D[15];
        Texture2D[] image_knight_B = new Texture2D[15];
        Texture2D[] image_knight_C = new Texture2D[15];
        Texture2D[] image_troll = new Texture2D[15];
        Texture2D[] image_scream = new Texture2D[12];
        Texture2D[] image_power_small = new Texture2D[5];
        Texture2D[] image_power_small_bw = new Texture2D[5];
        Texture2D[] image_power = new Texture2D[5];
        Texture2D[] image_power_dragon = new Texture2D[5];
        Texture2D[] image_power_instant = new Texture2D[5];

        elf Elf = new elf();
        List<arrow> Arrow = new List<arrow>();
        List<enemy> Enemy = new List<enemy>();
        List<trail> Trail = new List<trail>();
        List<vortex> Vortex = new List<vortex>();
        List<fire> Fire = new List<fire>();
        List<fire> Fire2 = new List<fire>();
        List<powerup> Powerup = new List<powerup>();

        List<light> Light = new List<light>();
        List<star> Star = new List<star>();
        List<star> Blood = new List<star>();
        List<saw> Saw = new List<saw>();
        List<escape> Escape = new List<escape>();
        List<message> Message = new List<message>();
        List<credit> Credit = new List<credit>();

        menu Menu = new menu();

        super Super = new super(super_type.None);
        tutorial Tutorial = new tutorial(false);
        survival Survival = new survival();

        Color[] Fire_Color = new Color[] { Color.White, Color.Yellow, Color.Orange, Color.Red, Color.TransparentBlack};
        Color[] Special_Color = new Color[] { Color.White, Color.SkyBlue, Color.LightGreen, Color.Yellow, Color.Red, Color.LightGreen};

        level Level = new level();

        /// <summary>
        /// Sets a 1280x720 back buffer, which matches the hard-coded screen centre (640, 360) and
        /// the full-screen fade rectangle used in Draw.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.PreferredBackBufferWidth = 1280;

            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";

            // Gamer services must be registered as a component for Guide, sign-in and trial checks
            // to work.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        protected override void Initialize()
        {
            /*The sound bank needs to be loaded first before you can request for cues in the sound bank.
			"Audio.xgs" is the project's global settings file.
			and the rest.... these files are in "Content\" in your project folder.*/
            MyAudioEngine = new AudioEngine("Content\\audio.xgs");
            MyWaveBank = new WaveBank(MyAudioEngine, "Content\\Wave Bank.xwb");
            MySoundBank = new SoundBank(MyAudioEngine, "Content\\Sound Bank.xsb");

            Volume = MyAudioEngine.GetCategory("Music");
            // GetCue returns a fresh, unplayed cue. Music starts on track0, and Tracks lists the
            // cue names it can later switch between.
            Music = MySoundBank.GetCue("track0");
            Music_Title = MySoundBank.GetCue("title");
            Music_Ending = MySoundBank.GetCue("ending");
            Music_Tutorial = MySoundBank.GetCue("tutorial");
            Power_Build = MySoundBank.GetCue("power_build");
            VO = MySoundBank.GetCue("GET READY");
            
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Only the font and the loading image are loaded here, which is enough to draw the
            // Load screen. The other textures and fonts are not loaded in this method.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            Font = Content.Load<SpriteFont>("Font");
            image_upsell = Content.Load<Texture2D>("upsell");
        }

        protected override void UnloadContent()
        {
            
        }

        /// <summary>
        /// Runs once per frame. While an error is up or the system guide is open, no navigation or
        /// saving happens, but messages, the splash coin spin, guide pausing and the audio engine
        /// still update.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            
            if (Error.Show) Error_Show();

            if (!Error.Show && !Guide.IsVisible)
            {
               
                // A pending save takes over the frame. The count ticks down, and SaveData runs
                // only when it reaches 1. The frames before that leave the "SAVING" bar drawn by
                // Draw on screen, and navigation stays blocked until the count reaches zero.
                if (SaveGameRequested > 0)
                {
                    if (SaveGameRequested == 1) SaveData();
                    SaveGameRequested--;
                }
                else
                {
                    // Input and state logic only run when no fade is in progress, so a screen
                    // can't react or switch while fading in or out.
                    if (Fade == 0 && FadeTarget == 0)
                    {
                        // Profile and trial checks run every idle frame before the state handler,
                        // so that handler sees the current sign-in and purchase status.
                        Check_Profile();
                        Check_Trial_Mode();

                        if (State == state.Load) Load();
                        else if (State == state.Splash) Splash_Nav();
                        else if (State == state.Title) Title_Nav();
                        else if (State == state.Highscores) Highscores_Nav();
                        else Play_Nav();
                    }
                }
            }

            Message_Move();

            if (State == state.Splash)
            {
                // Coin is a rotation angle in degrees for the splash screen coin. It wraps at 360
                // back to 0, so it stays in 0..359.
                Coin++;
                if (Coin == 360) Coin = 0;
            }

            // The guide opening during unpaused play forces a pause, and Guide_Paused marks that
            // this pause came from the guide.
            if (Guide.IsVisible && State == state.Play && !Pause)
            {
                Guide_Paused = true;
                Pause_Game();
            }
            // Only a pause caused by the guide is lifted when the guide closes. A pause the player
            // chose stays, because Guide_Paused is not set for it.
            if (!Guide.IsVisible && State == state.Play && Pause && Guide_Paused) UnPause_Game();
            
            // XACT needs this call every frame for cues to play and category volumes to apply.
            MyAudioEngine.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the current screen, then the overlays in order: messages, play prompts, save/load
        /// bars, and last the fade, so the fade darkens everything beneath it.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            
            if (State == state.Load)
            {
                spriteBatch.Draw(image_upsell, Vector2.Zero, Color.White);
                // The origin centres the text horizontally on x = 640. The height of "0" is used
                // so every label shares the same vertical centre.
                spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 485), Text_Color, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);                    
            }
            else if (State == state.Title) Title_Draw();
            else if (State == state.Splash) Splash_Draw();
            else if (State == state.Highscores) Highscores_Draw();
            else Play_Draw();

            Message_Draw();

            if (State == state.Play)
            {
                // Places the A button just to the right of the centred intro line. For a
                // half-width w and a button width b, its centre is x = 640 + w + 5 + b/2, which
                // leaves a 5 pixel gap.
                if (Elf.Intro) spriteBatch.Draw(image_control_a, new Vector2(640 + Font_Large.MeasureString("DEFEND US OH MIGHTY ELVEN RANGER").X / 2 + 5 + image_control_a.Width / 2, 648 - image_sdg_bar.Height / 2), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1, SpriteEffects.None, 0);
                // Same placement after the centred "GAME OVER" text, shown until the player
                // continues.
                if (Lose && !Continue) spriteBatch.Draw(image_control_a, new Vector2(640 + Font_Large.MeasureString("GAME OVER").X / 2 + 5 + image_control_a.Width / 2, 175), null, Color.White, 0, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1, SpriteEffects.None, 0);
            }
            // Uses_Data starts out true and is never changed in this file, so these storage
            // overlays draw whenever their own conditions are met.
            if (Uses_Data)
            {
                if (SaveGameRequested > 0)
                {
                    spriteBatch.Draw(image_sdg_bar, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Font, "SAVING", new Vector2(640, 362), Color.White, 0, new Vector2(Font.MeasureString("SAVING").X / 2, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);                    
                }
                // Shows "LOADING" while a signed-in player has passed the press-start screen but
                // save data has not finished loading, unless loading has been flagged as failed.
                if (Signed_In && !Press_Start && !DataLoaded && !Error.No_Load)
                {
                    spriteBatch.Draw(image_sdg_bar, new Vector2(640, 360), null, Color.White, 0, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Font, "LOADING", new Vector2(640, 362), Color.White, 0, new Vector2(Font.MeasureString("LOADING").X / 2, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
                }
            }
            
            // FadeScreen runs before the overlay is drawn, so the alpha used here is the value for
            // this frame.
            FadeScreen();
            // Fade is used as the alpha byte of a black full-screen box. It should stay within
            // 0..255, because the cast wraps larger values. For example, 128 darkens by about
            // half.
            if (Fade > 0) spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color((byte)0, (byte)0, (byte)0 ,(byte)Fade));
            
            spriteBatch.End();

            base.Draw(gameTime);
        }
        
    }
}
