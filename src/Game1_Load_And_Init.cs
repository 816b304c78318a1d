/*
 * Loads the effects, fonts and textures listed here, then sets up render targets, score slots,
 * fixed layout values and the credits list, and finally starts the title music and fades to the
 * splash state. Load holds off for as many calls as Load_Wait counts down, then loads everything
 * in one call. It then calls Init_Game, which reads two texture heights and so needs the textures
 * already in place. Init_Title is separate: it resets pause, menu and music state, adds a batch of
 * star particles and sets State to the title.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Ranger
{
  public partial class Game1 : Game
  {

    /// <summary>
    /// Each call either uses up one tick of the Load_Wait delay or, once that count is zero, loads
    /// everything at once. With Load_Wait at 2, the first two calls only lower it to 1 and then 0,
    /// and the third call does the loading. Each Content.Load below throws if its asset name is not
    /// in the content project, so an asset renamed or removed there stops loading at that line.
    /// </summary>
    private void Load()
    {
      // No asset is loaded on a call that only decrements the counter.
      if (Load_Wait > 0) Load_Wait--;
      else
      {

        // Image Effects

        effect_fire = Content.Load<Effect>("effect_fire");
        effect_colour = Content.Load<Effect>("effect_colour");

        // Images

        Font_Large = Content.Load<SpriteFont>("Font_Large");
        Font_Num = Content.Load<SpriteFont>("Font_Num");
        image_title = Content.Load<Texture2D>("title");
        image_box = Content.Load<Texture2D>("box");
        image_control_a = Content.Load<Texture2D>("control_a");
        image_control_b = Content.Load<Texture2D>("control_b");
        image_control_x = Content.Load<Texture2D>("control_x");
        image_control_y = Content.Load<Texture2D>("control_y");
        image_control_lb = Content.Load<Texture2D>("control_lb");
        image_control_back = Content.Load<Texture2D>("back");
        image_menu_pointer = Content.Load<Texture2D>("menu_pointer");
        image_sdg_bar = Content.Load<Texture2D>("sdg_bar");
        image_sdg_coin = Content.Load<Texture2D>("sdg_coin");
        image_sdg_logo = Content.Load<Texture2D>("sdg_logo");
        // Frame arrays load one asset per slot by appending the index to a base name, so the array
        // length set elsewhere decides how many files must exist. A length of 3 here needs
        // background0, background1 and background2. Growing an array without adding the matching
        // asset makes Load throw, and shrinking it leaves later files unloaded. Every loop below
        // follows the same pattern.
        for (int n = 0; n < image_background.Length; n++) image_background[n] = Content.Load<Texture2D>("background" + n);
        image_combo_bar = Content.Load<Texture2D>("combo_bar");
        image_lock = Content.Load<Texture2D>("lock");
        image_left_stick = Content.Load<Texture2D>("left_stick");
        image_trigger = Content.Load<Texture2D>("trigger");
        image_rt = Content.Load<Texture2D>("rt");
        image_heal = Content.Load<Texture2D>("heal");
        image_vortex = Content.Load<Texture2D>("vortex");
        image_highscores = Content.Load<Texture2D>("highscores");
        image_bumper_left = Content.Load<Texture2D>("bumper_left");
        image_bumper_right = Content.Load<Texture2D>("bumper_right");
        image_elf_guide = Content.Load<Texture2D>("elf/elf_guide");
        image_happy = Content.Load<Texture2D>("happy");
        image_help_instants = Content.Load<Texture2D>("help_instants");
        image_help_magic_release = Content.Load<Texture2D>("help_magic_release");
        image_help_magic_draw = Content.Load<Texture2D>("help_magic_draw");
        image_help_magic_charge = Content.Load<Texture2D>("help_magic_charge");
        image_help_magic = Content.Load<Texture2D>("help_magic");
        image_help_powerup = Content.Load<Texture2D>("help_powerup");
        image_help_ready = Content.Load<Texture2D>("help_ready");
        image_help_draw = Content.Load<Texture2D>("help_draw");
        image_help_aim = Content.Load<Texture2D>("help_aim");
        image_help_shoot = Content.Load<Texture2D>("help_shoot");
        image_escaped = Content.Load<Texture2D>("escaped");
        image_menu_back = Content.Load<Texture2D>("menu_back");
        image_menu_arrow = Content.Load<Texture2D>("menu_arrow");
        image_knight_heume = Content.Load<Texture2D>("knight_A/knight_heume");
        image_knight_mace = Content.Load<Texture2D>("knight_A/knight_mace");
        image_knight_helm = Content.Load<Texture2D>("knight_B/knight_helm");
        image_knight_axe = Content.Load<Texture2D>("knight_B/knight_axe");
        image_knight_shield = Content.Load<Texture2D>("knight_C/knight_shield");
        image_wing = Content.Load<Texture2D>("wing");
        image_skeleton_arm = Content.Load<Texture2D>("skeleton/skeleton_arm");
        image_scale = Content.Load<Texture2D>("scales");
        image_serpent = Content.Load<Texture2D>("serpent");
        image_teeth = Content.Load<Texture2D>("teeth");
        image_dragon_shock = Content.Load<Texture2D>("dragon_shock");
        image_dragon = Content.Load<Texture2D>("dragon");
        image_alert = Content.Load<Texture2D>("alert");
        image_chakram = Content.Load<Texture2D>("chakram");
        image_trident = Content.Load<Texture2D>("trident");
        image_saw = Content.Load<Texture2D>("saw");
        image_scythe = Content.Load<Texture2D>("scythe");
        image_blood_spray = Content.Load<Texture2D>("blood_spray");
        image_gradient = Content.Load<Texture2D>("gradient");
        image_rankfront = Content.Load<Texture2D>("rankfront");
        image_score_front = Content.Load<Texture2D>("score_front");
        image_score_back = Content.Load<Texture2D>("score_back");
        image_blood_drop = Content.Load<Texture2D>("blood_drop");
        image_rankback = Content.Load<Texture2D>("rankback");
        image_light = Content.Load<Texture2D>("light");
        image_quiver_back = Content.Load<Texture2D>("quiver_back");
        image_fire = Content.Load<Texture2D>("fire");
        image_lightning = Content.Load<Texture2D>("lightning");
        image_glow = Content.Load<Texture2D>("glow");
        image_arrow_trail = Content.Load<Texture2D>("arrow_trail");
        image_arrow_white = Content.Load<Texture2D>("arrow_white");
        image_arrow = Content.Load<Texture2D>("arrow");
        image_elf_bottom = Content.Load<Texture2D>("elf/elf_bottom");
        // The elf has two frame sets of separate lengths, each numbered from 0 inside the elf
        // folder.
        for (int n = 0; n < image_elf.Length; n++) image_elf[n] = Content.Load<Texture2D>("elf/elf" + n);
        for (int n = 0; n < image_elf_large.Length; n++) image_elf_large[n] = Content.Load<Texture2D>("elf/elf_large" + n);
        image_goblin_knife = Content.Load<Texture2D>("goblin_knife");
        image_goblin_shield = Content.Load<Texture2D>("goblin_shield");
        image_goblin_spear = Content.Load<Texture2D>("goblin_spear");
        // Most enemy types follow one pattern: one or two fixed death images, then a numbered
        // frame loop. A few add extra sets, such as the plant's grow image and awake frames or the
        // troll's scream frames.
        image_goblin_death1 = Content.Load<Texture2D>("goblin/goblin_death1");
        image_goblin_death2 = Content.Load<Texture2D>("goblin/goblin_death2");
        for (int n = 0; n < image_goblin.Length; n++) image_goblin[n] = Content.Load<Texture2D>("goblin/goblin" + n);
        image_runner_death1 = Content.Load<Texture2D>("runner/goblin_run_death1");
        image_runner_death2 = Content.Load<Texture2D>("runner/goblin_run_death2");
        for (int n = 0; n < image_runner.Length; n++) image_runner[n] = Content.Load<Texture2D>("runner/goblin_run" + n);
        image_jumper_death1 = Content.Load<Texture2D>("jumper/goblin_jump_death1");
        image_jumper_death2 = Content.Load<Texture2D>("jumper/goblin_jump_death2");
        for (int n = 0; n < image_jumper.Length; n++) image_jumper[n] = Content.Load<Texture2D>("jumper/goblin_jump" + n);
        image_sneaker_death1 = Content.Load<Texture2D>("sneaker/sneaker_death1");
        image_sneaker_death2 = Content.Load<Texture2D>("sneaker/sneaker_death2");
        for (int n = 0; n < image_sneaker.Length; n++) image_sneaker[n] = Content.Load<Texture2D>("sneaker/sneaker" + n);
        image_creeper_death = Content.Load<Texture2D>("creeper/creeper_death");
        for (int n = 0; n < image_creeper.Length; n++) image_creeper[n] = Content.Load<Texture2D>("creeper/creeper" + n);
        image_eye_death = Content.Load<Texture2D>("eye/eye_death");
        for (int n = 0; n < image_eye.Length; n++) image_eye[n] = Content.Load<Texture2D>("eye/eye" + n);
        image_tree_death = Content.Load<Texture2D>("tree/tree_death");
        for (int n = 0; n < image_tree.Length; n++) image_tree[n] = Content.Load<Texture2D>("tree/tree" + n);
        image_giant_death1 = Content.Load<Texture2D>("giant/giant_death1");
        image_giant_death2 = Content.Load<Texture2D>("giant/giant_death2");
        for (int n = 0; n < image_giant.Length; n++) image_giant[n] = Content.Load<Texture2D>("giant/giant" + n);
        image_goyle_death = Content.Load<Texture2D>("goyle/goyle_death");
        for (int n = 0; n < image_goyle.Length; n++) image_goyle[n] = Content.Load<Texture2D>("goyle/goyle" + n);
        image_plant_grow = Content.Load<Texture2D>("plant/plant_grow");
        image_plant_death1 = Content.Load<Texture2D>("plant/plant_death1");
        image_plant_death2 = Content.Load<Texture2D>("plant/plant_death2");
        for (int n = 0; n < image_plant.Length; n++) image_plant[n] = Content.Load<Texture2D>("plant/plant" + n);
        for (int n = 0; n < image_plant_awake.Length; n++) image_plant_awake[n] = Content.Load<Texture2D>("plant/plant_awake" + n);
        image_mush_death = Content.Load<Texture2D>("mush/mush_death");
        for (int n = 0; n < image_mush.Length; n++) image_mush[n] = Content.Load<Texture2D>("mush/mush" + n);
        image_gremlin_rider = Content.Load<Texture2D>("gremlin/gremlin_rider");
        image_gremlin_death = Content.Load<Texture2D>("gremlin/gremlin_death");
        for (int n = 0; n < image_gremlin.Length; n++) image_gremlin[n] = Content.Load<Texture2D>("gremlin/gremlin" + n);
        image_skeleton_death1 = Content.Load<Texture2D>("skeleton/skeleton_death1");
        image_skeleton_death2 = Content.Load<Texture2D>("skeleton/skeleton_death2");
        for (int n = 0; n < image_skeleton.Length; n++) image_skeleton[n] = Content.Load<Texture2D>("skeleton/skeleton" + n);
        image_fly_death = Content.Load<Texture2D>("fly/fly_death");
        for (int n = 0; n < image_fly.Length; n++) image_fly[n] = Content.Load<Texture2D>("fly/fly" + n);
        image_spider_death = Content.Load<Texture2D>("spider/spider_death");
        for (int n = 0; n < image_spider.Length; n++) image_spider[n] = Content.Load<Texture2D>("spider/spider" + n);
        image_knight_A_death1 = Content.Load<Texture2D>("knight_A/knight_A_death1");
        image_knight_A_death2 = Content.Load<Texture2D>("knight_A/knight_A_death2");
        for (int n = 0; n < image_knight_A.Length; n++) image_knight_A[n] = Content.Load<Texture2D>("knight_A/knight_A" + n);
        image_knight_B_death1 = Content.Load<Texture2D>("knight_B/knight_B_death1");
        image_knight_B_death2 = Content.Load<Texture2D>("knight_B/knight_B_death2");
        for (int n = 0; n < image_knight_B.Length; n++) image_knight_B[n] = Content.Load<Texture2D>("knight_B/knight_B" + n);
        image_knight_C_death1 = Content.Load<Texture2D>("knight_C/knight_C_death1");
        image_knight_C_death2 = Content.Load<Texture2D>("knight_C/knight_C_death2");
        for (int n = 0; n < image_knight_C.Length; n++) image_knight_C[n] = Content.Load<Texture2D>("knight_C/knight_C" + n);
        image_troll_death1 = Content.Load<Texture2D>("troll/troll_death1");
        image_troll_death2 = Content.Load<Texture2D>("troll/troll_death2");
        for (int n = 0; n < image_troll.Length; n++) image_troll[n] = Content.Load<Texture2D>("troll/troll" + n);
        for (int n = 0; n < image_scream.Length; n++) image_scream[n] = Content.Load<Texture2D>("troll/scream" + n);
        // Level images use the same numbered scheme, so the length of image_level sets how many
        // level files must exist.
        for (int n = 0; n < image_level.Length; n++) image_level[n] = Content.Load<Texture2D>("levels/level" + n);
        // The four tables below fill only indices 1 to 4, so each must be at least five long.
        // Index 0 is not assigned here. Across the small, black-and-white, dragon and full-size
        // sets, the same index goes with the same colour name: 1 blue, 2 green, 3 yellow, 4 red.
        image_power_small[1] = Content.Load<Texture2D>("power_small_blue");
        image_power_small[2] = Content.Load<Texture2D>("power_small_green");
        image_power_small[3] = Content.Load<Texture2D>("power_small_yellow");
        image_power_small[4] = Content.Load<Texture2D>("power_small_red");
        image_power_small_bw[1] = Content.Load<Texture2D>("power_small_blue_bw");
        image_power_small_bw[2] = Content.Load<Texture2D>("power_small_green_bw");
        image_power_small_bw[3] = Content.Load<Texture2D>("power_small_yellow_bw");
        image_power_small_bw[4] = Content.Load<Texture2D>("power_small_red_bw");
        image_power_dragon[1] = Content.Load<Texture2D>("dragon_blue");
        image_power_dragon[2] = Content.Load<Texture2D>("dragon_green");
        image_power_dragon[3] = Content.Load<Texture2D>("dragon_yellow");
        image_power_dragon[4] = Content.Load<Texture2D>("dragon_red");
        image_power[1] = Content.Load<Texture2D>("power_blue");
        image_power[2] = Content.Load<Texture2D>("power_green");
        image_power[3] = Content.Load<Texture2D>("power_yellow");
        image_power[4] = Content.Load<Texture2D>("power_red");
        // The instant table uses the same 1 to 4 numbering, but holds four separate instant images
        // rather than colours.
        image_power_instant[1] = Content.Load<Texture2D>("instant_triple");
        image_power_instant[2] = Content.Load<Texture2D>("instant_reaper");
        image_power_instant[3] = Content.Load<Texture2D>("instant_saw");
        image_power_instant[4] = Content.Load<Texture2D>("instant_chakram");

        // Init_Game must run after the textures above because it works out the quiver position
        // from the heights of image_quiver_back and image_help_magic. Calling it before those are
        // loaded would read a texture that has not been set.
        Init_Game();

        // --------------------
        // Begin
        // --------------------

        Music_Title.Play();
        // The title cue started here keeps playing through the splash. Init_Title fetches a new
        // cue only if this one is no longer playing. The splash state goes through FadeTo here,
        // while Init_Title assigns State directly.
        FadeTo(state.Splash);

      }
    }

    /// <summary>
    /// Called from Load once all textures are loaded. The trial check can only clear
    /// I_Bought_The_Game. When Guide.IsTrialMode is false the flag keeps whatever value it already
    /// had.
    /// </summary>
    private void Init_Game()
    {

      // --------------------
      // Check Trial
      // --------------------

      if (Guide.IsTrialMode) I_Bought_The_Game = false;

      // --------------------
      // Init Render Targets
      // --------------------

      renderTarget = new RenderTarget2D(GraphicsDevice, 1280, 720, false, graphics.PreferredBackBufferFormat, DepthFormat.None, 0, RenderTargetUsage.DiscardContents);
      // All three targets match the fixed 1280 by 720 drawing size and the back buffer format,
      // with no depth buffer. The first two use DiscardContents, so their pixels are not
      // guaranteed to survive switching away from them, and they must be fully redrawn each time
      // they are set.
      renderTarget2 = new RenderTarget2D(GraphicsDevice, 1280, 720, false, graphics.PreferredBackBufferFormat, DepthFormat.None, 0, RenderTargetUsage.DiscardContents);
      // Only this third target uses PreserveContents. Its pixels survive render target switches,
      // so what is drawn into it on one pass is still there on later ones.
      renderTarget3 = new RenderTarget2D(GraphicsDevice, 1280, 720, false, graphics.PreferredBackBufferFormat, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

      // --------------------
      // Init Values
      // --------------------

      for (int n = 0; n < Highscore.Score_Story.Length; n++)
      {
        // The loop length comes from Highscore.Score_Story alone but indexes three other arrays as
        // well. Score_Survival and both savegamedata arrays must therefore be at least as long.
        // Each slot gets a new score object, so none of the four tables starts with empty entries.
        Highscore.Score_Story[n] = new score();
        Highscore.Score_Survival[n] = new score();
        savegamedata.Score_Story[n] = new score();
        savegamedata.Score_Survival[n] = new score();
      }
      // Moves platform notification pop-ups to the top-left of the screen.
      Guide.NotificationPosition = NotificationPosition.TopLeft;
      // This is the base-17 logarithm of 3500: about 8.161 divided by about 2.833, roughly 2.880.
      // Raising 17 to Rank_Factor gives back 3500.
      Rank_Factor = (float)(Math.Log(3500) / Math.Log(17));
      // The quiver sits at a fixed offset of 128 by 72 plus half of each of two texture heights.
      // Heights of 100 for the quiver back and 60 for the magic help image give the point (178,
      // 102). Both coordinates use heights, so a change to either texture's height moves the
      // quiver.
      Quiver_Position = new Vector2(128 + (image_quiver_back.Height / 2), 72 + (image_help_magic.Height / 2));

      // --------------------
      // Credits
      // --------------------
      
      Credit.Add(new credit("Bramblewood Studio", Color.Gold));
      // Entries are appended in order. Each group is a gold heading, then white lines, then an
      // empty-string entry that acts as a blank spacer row.
      Credit.Add(new credit("ALAN MERCER", Color.White));
      Credit.Add(new credit("PETER MERCER", Color.White));
      Credit.Add(new credit("", Color.White));

      Credit.Add(new credit("Game Design", Color.Gold));
      Credit.Add(new credit("Alan Mercer", Color.White));
      Credit.Add(new credit("", Color.White));

      Credit.Add(new credit("Programming", Color.Gold));
      Credit.Add(new credit("Alan Mercer", Color.White));
      Credit.Add(new credit("", Color.White));

      Credit.Add(new credit("Story Mode Design", Color.Gold));
      Credit.Add(new credit("Peter Mercer", Color.White));
      Credit.Add(new credit("", Color.White));

      Credit.Add(new credit("Testing and Quality Assurance", Color.Gold));
      Credit.Add(new credit("Peter Mercer", Color.White));
      Credit.Add(new credit("", Color.White));

      Credit.Add(new credit("Music", Color.Gold));
      Credit.Add(new credit("Alan Mercer", Color.White));
      Credit.Add(new credit("", Color.White));

      // The sky-blue entries are a run of titles under the music group, ended by the usual blank
      // spacer.
      Credit.Add(new credit("KNIGHT OF THE OLD CODE", Color.SkyBlue));
      Credit.Add(new credit("ACROSS THE BADLANDS", Color.SkyBlue));
      Credit.Add(new credit("THE ELVEN VILLAGE", Color.SkyBlue));
      Credit.Add(new credit("TODAY WE DIE", Color.SkyBlue));
      Credit.Add(new credit("STORM RIDERS", Color.SkyBlue));
      Credit.Add(new credit("A LADY'S FAVOUR", Color.SkyBlue));
      Credit.Add(new credit("GODS OF WAR", Color.SkyBlue));
      Credit.Add(new credit("MARCH FOR VICTORY", Color.SkyBlue));
      Credit.Add(new credit("BATTLE OF LEGENDS", Color.SkyBlue));
      Credit.Add(new credit("I LOVE THEE", Color.SkyBlue));
      Credit.Add(new credit("", Color.White));

      Credit.Add(new credit("Graphics", Color.Gold));
      Credit.Add(new credit("Alan Mercer", Color.White));
      Credit.Add(new credit("kiri_zx", Color.White));
      Credit.Add(new credit("Orin3dWorks", Color.White));
      Credit.Add(new credit("Lisa and Mara", Color.White));
      Credit.Add(new credit("Tamsin", Color.White));
      Credit.Add(new credit("DAZ Original", Color.White));
      Credit.Add(new credit("HollowFord", Color.White));
      Credit.Add(new credit("Ruben Ortiz", Color.White));
      Credit.Add(new credit("Helga", Color.White));
      Credit.Add(new credit("Ironvex", Color.White));
      Credit.Add(new credit("Quillet", Color.White));
      Credit.Add(new credit("", Color.White));

      Credit.Add(new credit("Voice Over", Color.Gold));
      Credit.Add(new credit("Marina Costa ", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));

      // Eight more blank entries add a long gap before the closing line. Nothing here clears
      // Credit, so running Init_Game again would append a second copy of the whole list.
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("", Color.White));
      Credit.Add(new credit("THANK YOU FOR PLAYING", Color.White));

    }
    /// <summary>
    /// Resets the title screen's state each time it is called. It clears both pause flags, restores
    /// menu highlighting to the first item, makes sure the title cue is playing, sets the title to
    /// full brightness, adds stars, and finally assigns State directly rather than fading.
    /// </summary>
    private void Init_Title()
    {

      // --------------------
      // Init Values
      // --------------------

      Pause = false;
      Guide_Paused = false;
      // Music is resumed only when it reports being paused; otherwise its playback is left as it
      // is.
      if (Music.IsPaused) Music.Resume();
      // Every menu fade is first set to zero, and then only item 0 gets Fade_Max, matching
      // Selection 0. Without the clearing pass, an item highlighted earlier would still show its
      // old fade next to the new selection.
      for (int n = 0; n < Menu.Item.Length; n++) Menu.Item[n].Fade = 0;
      Menu.Selection = 0;
      Menu.Item[0].Fade = Menu.Fade_Max;

      // --------------------
      // Replay Music
      // --------------------

      if (!Music_Title.IsPlaying)
      {
        // An XACT cue can be played only once, so a stopped title cue is replaced with a new one
        // from the sound bank rather than played again. While the existing cue is still playing,
        // as it is right after Load, it keeps running and is not restarted.
        Music_Title = MySoundBank.GetCue("title");
        Music_Title.Play();
      }

      // --------------------
      // Brighten Title
      // --------------------

      Title_Bright = Title_Bright_Max;

      // --------------------
      // Add Stars
      // --------------------

      for (int n = 0; n < 100; n++)
      {
        // Adds 100 sparkle particles with the glow texture at random points across the 1280 by 720
        // screen. Each gets (0, 1), white and a value from MyMath.Lerp(0.5f, 1) as its remaining
        // arguments. Star is not cleared first, so each call adds another 100 on top of any stars
        // still in the list.
        Star.Add(new star(image_glow,
                          particle.Sparkle,
                          new Vector2(MyMath.GetRandomInteger(0, 1280), MyMath.GetRandomInteger(0, 720)),
                          new Vector2(0, 1),
                          Color.White,
                          MyMath.Lerp(0.5f, 1)));
        // The newest entry is found as Star[Star.Count - 1]. Its Life_Max is set after
        // construction, and Life is then filled to that maximum of 120, so each star starts at
        // full life.
        Star[Star.Count - 1].Life_Max = 120;
        Star[Star.Count - 1].Life = Star[Star.Count - 1].Life_Max;
      }

      // --------------------
      // goto
      // --------------------

      State = state.Title;

    }

  }

}
