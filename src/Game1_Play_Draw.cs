/*
 * Renders one gameplay frame in several passes. A blood layer builds up in renderTarget3: last
 * frame's copy is redrawn at partial alpha, then new blood is added on top. Backgrounds, enemies
 * and that layer then go into renderTarget, and a lighting map goes into renderTarget2. The scene
 * texture reaches the back buffer through effect_fire when Fire or Fire2 has entries, and
 * otherwise through effect_colour with the lighting map bound as a second texture. HUD, tutorial
 * panels, game objects, bars, score, end screens and the pause overlay follow in further batches,
 * and the method returns with an AlphaBlend batch still open.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Ranger
{
    public partial class Game1 : Game
    {
        void Play_Draw()
        {
            // Ends the batch the caller left open, so its queued sprites are drawn before the
            // render target changes.
            spriteBatch.End();
            // renderTarget3 holds the blood layer, which is carried from frame to frame through
            // image_renderTarget3.
            GraphicsDevice.SetRenderTarget(0, renderTarget3);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            if (!Pause)
            {
                // This is null until the layer has been read back once. Redrawing the old layer at
                // alpha 200 of 255 (about 0.78) makes older blood fade with each frame, roughly to
                // 0.61 after two frames, while All_Color tints it.
                if (image_renderTarget3 != null)
                    spriteBatch.Draw(image_renderTarget3, Vector2.Zero, new Color(All_Color.R, All_Color.G, All_Color.B, (byte)200));
                // While paused, neither the old layer nor new blood is drawn into the target in
                // this pass.
                Blood_Draw();
            }
            spriteBatch.End();
            // render screen
            GraphicsDevice.SetRenderTarget(0, null);
            // The read-back texture is used twice: it is drawn over the scene below, and it is fed
            // back into renderTarget3 on the next frame.
            image_renderTarget3 = renderTarget3.GetTexture();

            // draw the game
            GraphicsDevice.SetRenderTarget(0, renderTarget);
            // Inside this pass the order is backgrounds, then enemies, then the blood layer, so
            // blood covers enemies.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // The three backgrounds are spaced 1280 - 200 = 1080 px apart, so neighbours overlap
            // by 200 px. Fire_Screen_Counter scales only green and blue, so lower values tint the
            // scene red. Play_Nav keeps it within 0..255.
            spriteBatch.Draw(image_background[Back_List[Level.Back2]], new Vector2(Level.X + 1280 - 200, 0), new Color(255, Fire_Screen_Counter, Fire_Screen_Counter));
            spriteBatch.Draw(image_background[Back_List[Level.Back1]], new Vector2(Level.X, 0), new Color(255, Fire_Screen_Counter, Fire_Screen_Counter));
            spriteBatch.Draw(image_background[Back_List[Level.Back0]], new Vector2(Level.X - 1280 + 200, 0), new Color(255, Fire_Screen_Counter, Fire_Screen_Counter));
            // During a Dragon_Shock super, enemies are hidden in every stage except 0 and 3. The
            // same test gates stars and lightning further down.
            if (Super.Type != super_type.Dragon_Shock || (Super.Stage == 0 || Super.Stage == 3))
                Enemy_Draw();
            // Drawn untinted at full alpha, because the fade was already applied when the layer
            // was built.
            spriteBatch.Draw(image_renderTarget3, Vector2.Zero, Color.White);
            spriteBatch.End();
            // render screen
            GraphicsDevice.SetRenderTarget(0, null);
            // image_renderTarget is the full unlit scene. Whichever compositing branch runs below
            // draws it.
            image_renderTarget = renderTarget.GetTexture();

            // draw the lighting
            GraphicsDevice.SetRenderTarget(0, renderTarget2);
            // The lighting map is filled only when Fire is empty. When Fire has entries, the
            // target is begun and ended with nothing drawn into it, and only the effect_colour
            // branch below samples this map.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            if (Fire.Count == 0)
            {
                // Lerp returns Level.Color_Ground_Target at t = 0 and Level.Color_Ground at t = 1,
                // so the ground fill moves between them as Color_Counter runs from 0 to
                // Color_Counter_Max. At half the max it is an even mix. The sky gradient on the
                // next line follows the same rule.
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Lerp(Level.Color_Ground_Target, Level.Color_Ground, Level.Color_Counter / Level.Color_Counter_Max));
                spriteBatch.Draw(image_gradient, Vector2.Zero, Color.Lerp(Level.Color_Sky_Target, Level.Color_Sky, Level.Color_Counter / Level.Color_Counter_Max));
                // The origin is the middle of the light's bottom edge. The cone pivots 135 degrees
                // about that point, which sits at (-150, 50), just off the left of the screen.
                spriteBatch.Draw(image_light, new Vector2(-150, 50), null, Color.White, MathHelper.ToRadians(135), new Vector2(image_light.Width / 2, image_light.Height), 1, 0, 0);
                // Light_Draw adds further lights into the same map before it is read back.
                Light_Draw();        
            }
           spriteBatch.End();
            // render screen
            GraphicsDevice.SetRenderTarget(0, null);
            // After this read-back, image_renderTarget2 holds the lighting map for the compositing
            // step.
            image_renderTarget2 = renderTarget2.GetTexture();

            // Fire takes priority. If either list has entries, effect_fire is used and the
            // lighting map is not bound to any sampler.
            if (Fire.Count > 0 || Fire2.Count > 0)
            {
                // The batch is begun before the effect pass and is Immediate, so the batch sets
                // its own state at Begin and each sprite is drawn at once through the pass. A
                // Deferred batch would set its own shader at End, over the pass.
                spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
                // Waves is written to the shader's data parameter before Begin, so each frame's
                // values reach the pass.
                effect_fire.Parameters["data"].SetValue(Waves);
                effect_fire.Begin();
                effect_fire.CurrentTechnique.Passes[0].Begin();
                // While Screen_Shake is positive and the game is running, the scene is offset by
                // new values from MyMath.GetRandomInteger(-2, 2) on each axis every frame. A
                // paused frame is drawn still.
                if (Screen_Shake > 0 && !Pause)
                    spriteBatch.Draw(image_renderTarget, new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), Color.White);
                else
                    spriteBatch.Draw(image_renderTarget, Vector2.Zero, Color.White);
                // The batch ends before the pass and the effect do, the reverse of the order in
                // which they began.
                spriteBatch.End();
                effect_fire.CurrentTechnique.Passes[0].End();
                effect_fire.End();
                // Reopens an alpha-blended batch with no effect, for everything drawn after the
                // composite.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            }
            else
            {
                // Uses the same Immediate batch setup as the fire branch, so effect_colour's pass
                // applies to the scene sprite.
                spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
                effect_colour.Parameters["data"].SetValue(0);
                effect_colour.Begin();
                effect_colour.CurrentTechnique.Passes[0].Begin();
                // SpriteBatch puts each sprite's texture in sampler 0. Binding the lighting map to
                // sampler 1 lets the pass combine scene and light per pixel.
                GraphicsDevice.Textures[1] = image_renderTarget2;
                // During Dragon_Crush stages 2 to 4, the scene opens out from the screen's middle.
                // With t = Counter / Counter_Max, the top is Lerp(360, 0, t) and the height is
                // Lerp(0, 720, t). So t = 0 is a zero-height line at y 360, t = 0.5 spans y 180 to
                // 540, and t = 1 fills the screen. No shake is applied in this case.
                if (Super.Type == super_type.Dragon_Crush && (Super.Stage == 2 || Super.Stage == 3 || Super.Stage == 4))
                    spriteBatch.Draw(image_renderTarget, new Rectangle(0, (int)MathHelper.Lerp(360, 0, Super.Counter / Super.Counter_Max), 1280, (int)MathHelper.Lerp(0, 720, Super.Counter / Super.Counter_Max)), Color.White);
                else
                {
                    if (Screen_Shake > 0 && !Pause)
                        spriteBatch.Draw(image_renderTarget, new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), Color.White);
                    else
                        spriteBatch.Draw(image_renderTarget, Vector2.Zero, Color.White);
                }
                spriteBatch.End();
                effect_colour.CurrentTechnique.Passes[0].End();
                effect_colour.End();
                // Alpha-blended batch for the quiver HUD, matching the state the fire branch
                // leaves.
                spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            }

            // quiver
            spriteBatch.Draw(image_quiver_back, Quiver_Position, null, Color.White, 0, new Vector2(image_quiver_back.Width / 2, image_quiver_back.Height / 2), 1, 0, 0);
            // Reads indices 1 to 4 of Elf.Powerups; index 0 is not read here. Each index has a
            // fixed slot 20 px from Quiver_Position: 1 left, 2 below, 3 above and 4 right. Its
            // count sits further out on the same side, at x ±52 or at y +54 or -50.
            for (int i = 1; i < 5; i++)
            {
                // colour them
                if (Elf.Powerups[i] > 0)
                {
                    // spinning glow
                    if (i == 1)
                        spriteBatch.Draw(image_glow, Quiver_Position + new Vector2(-20, 0), null, Color.SkyBlue, MathHelper.ToRadians(Elf.Glow_Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 2, 0, 0);
                    if (i == 2)
                        spriteBatch.Draw(image_glow, Quiver_Position + new Vector2(0, 20), null, Color.LightGreen, MathHelper.ToRadians(Elf.Glow_Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 2, 0, 0);
                    if (i == 3)
                        spriteBatch.Draw(image_glow, Quiver_Position + new Vector2(0, -20), null, Color.Yellow, MathHelper.ToRadians(Elf.Glow_Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 2, 0, 0);
                    if (i == 4)
                        spriteBatch.Draw(image_glow, Quiver_Position + new Vector2(20, 0), null, Color.LightCoral, MathHelper.ToRadians(Elf.Glow_Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 2, 0, 0);

                    if (i == 1)
                        spriteBatch.Draw(image_power_small[i], Quiver_Position + new Vector2(-20, 0), null, Color.White, 0, new Vector2(image_power_small[i].Width / 2, image_power_small[i].Height / 2), 1, 0, 0);
                    if (i == 2)
                        spriteBatch.Draw(image_power_small[i], Quiver_Position + new Vector2(0, 20), null, Color.White, 0, new Vector2(image_power_small[i].Width / 2, image_power_small[i].Height / 2), 1, 0, 0);
                    if (i == 3)
                        spriteBatch.Draw(image_power_small[i], Quiver_Position + new Vector2(0, -20), null, Color.White, 0, new Vector2(image_power_small[i].Width / 2, image_power_small[i].Height / 2), 1, 0, 0);
                    if (i == 4)
                        spriteBatch.Draw(image_power_small[i], Quiver_Position + new Vector2(20, 0), null, Color.White, 0, new Vector2(image_power_small[i].Width / 2, image_power_small[i].Height / 2), 1, 0, 0);

                    // The origin centres the text horizontally and uses the height of "0"
                    // vertically, so one-digit and two-digit counts stay centred on the same
                    // point.
                    if (i == 1)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(-52, 2), Color.SkyBlue, 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                   if (i == 2)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(0, 54), Color.LightGreen, 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                    if (i == 3)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(0, -50), Color.Yellow, 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                    if (i == 4)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(52, 2), Color.LightCoral, 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                }
                else
                {
                    if (i == 1)
                        spriteBatch.Draw(image_power_small_bw[i], Quiver_Position + new Vector2(-20, 0), null, Color.White, 0, new Vector2(image_power_small_bw[i].Width / 2, image_power_small_bw[i].Height / 2), 1, 0, 0);
                    if (i == 2)
                        spriteBatch.Draw(image_power_small_bw[i], Quiver_Position + new Vector2(0, 20), null, Color.White, 0, new Vector2(image_power_small_bw[i].Width / 2, image_power_small_bw[i].Height / 2), 1, 0, 0);
                    if (i == 3)
                        spriteBatch.Draw(image_power_small_bw[i], Quiver_Position + new Vector2(0, -20), null, Color.White, 0, new Vector2(image_power_small_bw[i].Width / 2, image_power_small_bw[i].Height / 2), 1, 0, 0);
                    if (i == 4)
                        spriteBatch.Draw(image_power_small_bw[i], Quiver_Position + new Vector2(20, 0), null, Color.White, 0, new Vector2(image_power_small_bw[i].Width / 2, image_power_small_bw[i].Height / 2), 1, 0, 0);

                    // A zero count is drawn in dark grey (64, 64, 64) at the same spot a coloured
                    // count would use.
                    if (i == 1)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(-52, 2), new Color(64, 64, 64), 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                   if (i == 2)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(0, 54), new Color(64, 64, 64), 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                    if (i == 3)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(0, -50), new Color(64, 64, 64), 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                    if (i == 4)
                        spriteBatch.DrawString(Font, Elf.Powerups[i].ToString(), Quiver_Position + new Vector2(52, 2), new Color(64, 64, 64), 0, new Vector2(Font.MeasureString(Elf.Powerups[i].ToString()).X / 2, Font.MeasureString("0").Y / 2), 1, 0, 0);
                }
            }
            // Closes the alpha-blended HUD batch so the lighting extras can be drawn additively.
            spriteBatch.End();

            // draw lighting screen
            spriteBatch.Begin(SpriteBlendMode.Additive);
            // Additive blending only brightens what is under it. The second cone at alpha 64 adds
            // a faint glow at the same place and angle as the cone in the lighting map, and it is
            // drawn whether or not Fire is empty. Fire_Draw also renders in this additive batch.
            Light_Draw_2();
            spriteBatch.Draw(image_light, new Vector2(-150, 50), null, new Color(255, 255, 255, 64), MathHelper.ToRadians(135), new Vector2(image_light.Width / 2, image_light.Height), 1, 0, 0);
            Fire_Draw();

            // tutorial
            spriteBatch.End();
            // Back to alpha blending for the tutorial, the game objects and the HUD.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            // Tutorial graphics are hidden while the Elf's intro is running.
            if (Tutorial.Active && !Elf.Intro)
            {
                // Stage 0 lays three panels in a row around Tutorial.Position. Draw sits to the
                // left by its own width plus 5 px, shoot sits in the centre, and aim sits to the
                // right by the draw panel's width plus 5 px.
                if (Tutorial.Stage == 0)
                {
                    // movement
                    spriteBatch.Draw(image_help_draw, Tutorial.Position - new Vector2(image_help_draw.Width + 5, 0), null, Color.White, 0, new Vector2(image_help_draw.Width / 2, image_help_draw.Height / 2), Tutorial.Draw_Scale, 0, 0);
                    // A black overlay dims each scaled panel by its scale: alpha = Lerp(128, 0,
                    // (scale - 0.9) / 0.1). A scale of 0.9 gives 128, 0.95 gives 64 and 1.0 leaves
                    // the panel undimmed.
                    spriteBatch.Draw(image_help_draw, Tutorial.Position - new Vector2(image_help_draw.Width + 5, 0), null, new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(128, 0, (Tutorial.Draw_Scale - 0.9f) / 0.1f)), 0, new Vector2(image_help_draw.Width / 2, image_help_draw.Height / 2), Tutorial.Draw_Scale, 0, 0);
                    spriteBatch.Draw(image_help_shoot, Tutorial.Position, null, Color.White, 0, new Vector2(image_help_shoot.Width / 2, image_help_shoot.Height / 2), Tutorial.Shoot_Scale, 0, 0);
                    spriteBatch.Draw(image_help_shoot, Tutorial.Position, null, new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(128, 0, (Tutorial.Shoot_Scale - 0.9f) / 0.1f)), 0, new Vector2(image_help_shoot.Width / 2, image_help_shoot.Height / 2), Tutorial.Shoot_Scale, 0, 0);
                    spriteBatch.Draw(image_help_aim, Tutorial.Position + new Vector2(image_help_draw.Width + 5, 0), null, Color.White, 0, new Vector2(image_help_aim.Width / 2, image_help_aim.Height / 2), 1, 0, 0);
                    // hints
                    spriteBatch.Draw(image_trigger, Tutorial.Position - new Vector2(image_help_draw.Width / 2 + 2.5f, -(image_help_draw.Height / 2 + image_trigger.Height / 2 + 5)), null, Color.White, 0, new Vector2(image_trigger.Width / 2, image_trigger.Height / 2), 1, 0, 0);
                    // The trigger hint above is centred midway between the draw and shoot panels,
                    // since -(width / 2 + 2.5) is half of -(width + 5), and it sits 5 px below
                    // their bottom edge. The left stick hint sits the same distance below the aim
                    // panel.
                    spriteBatch.Draw(image_left_stick, Tutorial.Position + new Vector2(image_help_draw.Width + 5, image_help_draw.Height / 2 + image_left_stick.Height / 2 + 5), null, Color.White, 0, new Vector2(image_left_stick.Width / 2, image_left_stick.Height / 2), 1, 0, 0);
                    if (Tutorial.Know_Shoot)
                    {
                        // The ready prompt pulses in scale: 0.8 + sin(Pulse) / 50 stays between
                        // 0.78 and 0.82. Its origin is its left middle, so it grows to the right
                        // from x 128, and its middle sits half its height above 648 minus two
                        // sdg_bar heights. The same prompt is drawn in stage 4 and in the
                        // Know_Magic case below.
                        spriteBatch.Draw(image_help_ready, new Vector2(128, 648 - image_sdg_bar.Height * 2 - image_help_ready.Height / 2), null, Color.White, 0, new Vector2(0, image_help_ready.Height / 2), 0.8f + (float)Math.Sin(Pulse) / 50, 0, 0);
                    }
                }
                else if (Tutorial.Stage == 2)
                {
                    // magic
                    int X = 500;
                    // This Y puts the top edge of the magic panel at y 72.
                    int Y = 72 + image_help_magic.Height / 2;
                    spriteBatch.Draw(image_help_magic, new Vector2(X, Y), null, Color.White, 0, new Vector2(image_help_magic.Width / 2, image_help_magic.Height / 2), 1, 0, 0);
                    // The four power icons are stacked 40 px apart, from Y - 60 to Y + 60, at 0.75
                    // scale and 195 px left of X. Unowned ones are then covered by black at alpha
                    // 200.
                    spriteBatch.Draw(image_power[1], new Vector2(X - 195, Y - 60), null, Color.White, 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    spriteBatch.Draw(image_power[2], new Vector2(X - 195, Y - 20), null, Color.White, 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    spriteBatch.Draw(image_power[3], new Vector2(X - 195, Y + 20), null, Color.White, 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    spriteBatch.Draw(image_power[4], new Vector2(X - 195, Y + 60), null, Color.White, 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    // blackout of powers not acquired
                    if (Elf.Powerups[1] == 0)
                        spriteBatch.Draw(image_power[1], new Vector2(X - 195, Y - 60), null, new Color(0, 0, 0, 200), 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    if (Elf.Powerups[2] == 0)
                        spriteBatch.Draw(image_power[2], new Vector2(X - 195, Y - 20), null, new Color(0, 0, 0, 200), 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    if (Elf.Powerups[3] == 0)
                        spriteBatch.Draw(image_power[3], new Vector2(X - 195, Y + 20), null, new Color(0, 0, 0, 200), 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    if (Elf.Powerups[4] == 0)
                        spriteBatch.Draw(image_power[4], new Vector2(X - 195, Y + 60), null, new Color(0, 0, 0, 200), 0, new Vector2(image_power[1].Width / 2, image_power[1].Height / 2), 0.75f, 0, 0);
                    // controls
                    if (Control.Buttons.X == ButtonState.Released)
                    {
                        // A released button is drawn at scale 1, except in one case: when its
                        // power is owned, Elf.Frame is 15 and no special is active, it shows only
                        // while Button_Flash is below half of Button_Flash_Max, so it blinks. A
                        // held button is drawn steadily at 0.9 scale.
                        if (Elf.Powerups[1] == 0 || Elf.Frame != 15 || Elf.Special_Active || Tutorial.Button_Flash < Tutorial.Button_Flash_Max / 2)
                            spriteBatch.Draw(image_control_x, new Vector2(X - 150, Y - 60), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    }
                    else
                        spriteBatch.Draw(image_control_x, new Vector2(X - 150, Y - 60), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 0.9f, 0, 0);
                    // The rows pair buttons with powers: X with 1, A with 2, Y with 3 and B with
                    // 4. Each uses the same blink rule and the same rows as the icons.
                    if (Control.Buttons.A == ButtonState.Released)
                    {
                        if (Elf.Powerups[2] == 0 || Elf.Frame != 15 || Elf.Special_Active || Tutorial.Button_Flash < Tutorial.Button_Flash_Max / 2)
                            spriteBatch.Draw(image_control_a, new Vector2(X - 150, Y - 20), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    }
                    else
                        spriteBatch.Draw(image_control_a, new Vector2(X - 150, Y - 20), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 0.9f, 0, 0);
                    if (Control.Buttons.Y == ButtonState.Released)
                    {
                        if (Elf.Powerups[3] == 0 || Elf.Frame != 15 || Elf.Special_Active || Tutorial.Button_Flash < Tutorial.Button_Flash_Max / 2)
                            spriteBatch.Draw(image_control_y, new Vector2(X - 150, Y + 20), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    }
                    else
                        spriteBatch.Draw(image_control_y, new Vector2(X - 150, Y + 20), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 0.9f, 0, 0);
                    if (Control.Buttons.B == ButtonState.Released)
                    {
                        if (Elf.Powerups[4] == 0 || Elf.Frame != 15 || Elf.Special_Active || Tutorial.Button_Flash < Tutorial.Button_Flash_Max / 2)
                            spriteBatch.Draw(image_control_b, new Vector2(X - 150, Y + 60), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    }
                    else
                        spriteBatch.Draw(image_control_b, new Vector2(X - 150, Y + 60), null, Color.White, 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 0.9f, 0, 0);
                    // blackout of controls
                    if (Elf.Powerups[1] == 0)
                        spriteBatch.Draw(image_control_x, new Vector2(X - 150, Y - 60), null, new Color(0, 0, 0, 200), 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    if (Elf.Powerups[2] == 0)
                        spriteBatch.Draw(image_control_a, new Vector2(X - 150, Y - 20), null, new Color(0, 0, 0, 200), 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    if (Elf.Powerups[3] == 0)
                        spriteBatch.Draw(image_control_y, new Vector2(X - 150, Y + 20), null, new Color(0, 0, 0, 200), 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    if (Elf.Powerups[4] == 0)
                        spriteBatch.Draw(image_control_b, new Vector2(X - 150, Y + 60), null, new Color(0, 0, 0, 200), 0, new Vector2(image_control_x.Width / 2, image_control_x.Height / 2), 1, 0, 0);
                    // special power
                    if (Elf.Special_Active)
                    {
                        // While Special_Active, the release text and the trigger image fill the
                        // top row at Y - 30. Otherwise the draw text is shown there, and the
                        // trigger is handled below.
                        spriteBatch.Draw(image_help_magic_release, new Vector2(X - 128, Y - 30), null, Color.White, 0, new Vector2(0, image_help_magic_release.Height / 2), 1, 0, 0);
                        spriteBatch.Draw(image_rt, new Vector2(X + 28 + 1, Y - 30), null, Color.White, 0, new Vector2(0, image_rt.Height / 2), 1, 0, 0);
                    }
                    else
                        spriteBatch.Draw(image_help_magic_draw, new Vector2(X - 128, Y - 30), null, Color.White, 0, new Vector2(0, image_help_magic_draw.Height / 2), 1, 0, 0);
                    // trigger
                    if (!Elf.Special_Active && (Elf.Frame == 15 || Control.Triggers.Right > 0 || Control.Triggers.Left > 0 || Tutorial.Button_Flash < Tutorial.Button_Flash_Max / 2))
                    {
                        // The trigger image is drawn when no special is active and at least one of
                        // these holds: Frame is 15, either trigger is pulled, or the flash is in
                        // its first half. Otherwise it blinks. It sits just right of the draw text
                        // and shrinks to 0.9 while either trigger is held.
                        if (Control.Triggers.Left == 0 && Control.Triggers.Right == 0)
                            spriteBatch.Draw(image_rt, new Vector2(X - 128 + image_help_magic_draw.Width + image_rt.Width / 2, Y - 30), null, Color.White, 0, new Vector2(image_rt.Width / 2, image_rt.Height / 2), 1, 0, 0);
                        else
                            spriteBatch.Draw(image_rt, new Vector2(X - 128 + image_help_magic_draw.Width + image_rt.Width / 2, Y - 30), null, Color.White, 0, new Vector2(image_rt.Width / 2, image_rt.Height / 2), 0.9f, 0, 0);
                    }
                    // The charge text always fills the lower row at Y + 30.
                    spriteBatch.Draw(image_help_magic_charge, new Vector2(X - 128, Y + 30), null, Color.White, 0, new Vector2(0, image_help_magic_charge.Height / 2), 1, 0, 0);
                    // draw happy boy
                    if (Elf.Frame == 15)
                        spriteBatch.Draw(image_happy, new Vector2(X - 128 + 28, Y - 30), null, Color.White, 0, new Vector2(image_happy.Width / 2, image_happy.Height / 2), 1, 0, 0);
                    // image_happy marks the top row once Elf.Frame is 15, and the lower row while
                    // Special_Active.
                    if (Elf.Special_Active)
                        spriteBatch.Draw(image_happy, new Vector2(X - 128 + 28, Y + 30), null, Color.White, 0, new Vector2(image_happy.Width / 2, image_happy.Height / 2), 1, 0, 0);
                }
                else if (Tutorial.Stage == 4)
                {
                    // With t = Instant_Timer / Instant_Timer_Max, the instants panel goes from
                    // full opacity at scale 1 (t = 0) to transparent at scale 2 (t = 1). At t =
                    // 0.5, alpha is 127 and scale is 1.5.
                    spriteBatch.Draw(image_help_instants, new Vector2(640, 300), null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(255, 0, Tutorial.Instant_Timer / Tutorial.Instant_Timer_Max)), 0, new Vector2(image_help_instants.Width / 2, image_help_instants.Height / 2), MathHelper.Lerp(1, 2, Tutorial.Instant_Timer / Tutorial.Instant_Timer_Max), 0, 0);
                    spriteBatch.Draw(image_help_ready, new Vector2(128, 648 - image_sdg_bar.Height * 2 - image_help_ready.Height / 2), null, Color.White, 0, new Vector2(0, image_help_ready.Height / 2), 0.8f + (float)Math.Sin(Pulse) / 50, 0, 0);
                }
                // Once Know_Magic is set, the ready prompt shows throughout stage 1. In stage 2 it
                // shows until Frame reaches 15 with power 1 owned.
                if (Tutorial.Know_Magic && (Tutorial.Stage == 1 || (Tutorial.Stage == 2 && (Elf.Frame != 15 || Elf.Powerups[1] == 0))))
                    spriteBatch.Draw(image_help_ready, new Vector2(128, 648 - image_sdg_bar.Height * 2 - image_help_ready.Height / 2), null, Color.White, 0, new Vector2(0, image_help_ready.Height / 2), 0.8f + (float)Math.Sin(Pulse) / 50, 0, 0);
            }

            // Game objects come after the tutorial panels in the same batch, so they are drawn
            // over them.
            Trail_Draw();
            Arrow_Draw();
            if (Super.Type != super_type.Dragon_Shock || (Super.Stage == 0 || Super.Stage == 3))
                Star_Draw();
            // On a loss or a win the normal elf is skipped, and the large elf drawn in the Lose or
            // Win block takes its place.
            if (!Lose && !Win)
                Elf_Draw();
            Saw_Draw();
            if (Super.Type != super_type.Dragon_Shock || (Super.Stage == 0 || Super.Stage == 3))
                Lightning_Draw();
            Powerup_Draw();
            // After the chains, the zoomed intro elf is drawn while Intro_Time is positive. At
            // Intro_Time_Max it is at Elf.Start at scale 1, and as Intro_Time nears 0 it nears
            // Elf.Finish at scale 0.276.
            Chain_Draw();

            // zoomed intro
            if (!Lose && !Win && Elf.Intro_Time > 0)
                spriteBatch.Draw(image_elf_large[Elf.Intro_Frame], Vector2.Lerp(Elf.Finish, Elf.Start, Elf.Intro_Time / Elf.Intro_Time_Max), null, Color.White, MathHelper.ToRadians(Elf.Angle - 90), new Vector2(image_elf_large[Elf.Intro_Frame].Width / 2, image_elf_large[Elf.Intro_Frame].Height / 2), MathHelper.Lerp(0.276f, 1, Elf.Intro_Time / Elf.Intro_Time_Max), 0, 0);

            // health bar
            if (!Tutorial.Active || (Tutorial.Stage == 6 && (!Tutorial.Showing_Escape || Tutorial.Flash < Tutorial.Flash_Max / 2)))
            {
                // Outside the tutorial the health bar is always shown. In stage 6 it blinks with
                // Flash while Showing_Escape. A white 206×16 frame holds a black 204×14 inside.
                // The fill starts at x 540 and is Lerp(0, 200, Life) wide, so a Life of 0.5 gives
                // 100 px.
                spriteBatch.Draw(image_box, new Rectangle(537, 107, 206, 16), Color.White);
                spriteBatch.Draw(image_box, new Rectangle(538, 108, 204, 14), Color.Black);
                // While healing (Life below Life_Target and no super active), the fill is gold if
                // Heal_Gold is set and white otherwise, and the heal icon shows below the bar.
                // Otherwise the fill colour runs from red at Life 0 to light green at Life 1.
                if (Elf.Life < Elf.Life_Target && Super.Type == super_type.None)
                {
                    if (Elf.Heal_Gold)
                        spriteBatch.Draw(image_box, new Rectangle(540, 110, (int)MathHelper.Lerp(0, 200, Elf.Life), 10), Color.Gold);
                    else
                        spriteBatch.Draw(image_box, new Rectangle(540, 110, (int)MathHelper.Lerp(0, 200, Elf.Life), 10), Color.White);
                    spriteBatch.Draw(image_heal, new Vector2(640, 135), null, Color.White, 0, new Vector2(image_heal.Width / 2, image_heal.Height / 2), 1, 0, 0);
                }
                else
                    spriteBatch.Draw(image_box, new Rectangle(540, 110, (int)MathHelper.Lerp(0, 200, Elf.Life), 10), Color.Lerp(Color.Red, Color.LightGreen, Elf.Life));           
            }

            // dragon bar
            if (Elf.Has_Dragon)
            {
                // During the tutorial, the dragon graphics blink with Flash while Showing_Dragon
                // is set.
                if (!Tutorial.Active || !Tutorial.Showing_Dragon || Tutorial.Flash < Tutorial.Flash_Max / 2)
                {
                    // With t = Dragon_Counter / Dragon_Counter_Max, the dragon icon chosen by
                    // Elf.Dragons[Elf.Dragon] moves from y 150 to y 360 and grows from scale 1 to
                    // 5. At t = 0.5 it is at y 255 with scale 3.
                    spriteBatch.Draw(image_power_dragon[Elf.Dragons[Elf.Dragon]], new Vector2(640, MathHelper.Lerp(150, 360, Elf.Dragon_Counter / Elf.Dragon_Counter_Max)), null, Color.White, 0, new Vector2(image_power_dragon[Elf.Dragons[Elf.Dragon]].Width / 2, image_power_dragon[Elf.Dragons[Elf.Dragon]].Height / 2), MathHelper.Lerp(1, 5, Elf.Dragon_Counter / Elf.Dragon_Counter_Max), 0, 0);
                    // At t = 0 the bumpers sit 5 px either side of an icon as wide as
                    // image_power_dragon[1], at y 150. They slide apart until, at t = 1, their
                    // centres are half their width beyond the left and right screen edges, fully
                    // off screen.
                    spriteBatch.Draw(image_bumper_left, new Vector2(MathHelper.Lerp(640 - image_power_dragon[1].Width / 2 - 5 - image_bumper_left.Width / 2, -image_bumper_left.Width / 2, Elf.Dragon_Counter / Elf.Dragon_Counter_Max), 150), null, Color.White, 0, new Vector2(image_bumper_left.Width / 2, image_bumper_left.Height / 2), 1, 0, 0);
                    spriteBatch.Draw(image_bumper_right, new Vector2(MathHelper.Lerp(640 + image_power_dragon[1].Width / 2 + 5 + image_bumper_left.Width / 2, 1280 + image_bumper_right.Width / 2, Elf.Dragon_Counter / Elf.Dragon_Counter_Max), 150), null, Color.White, 0, new Vector2(image_bumper_right.Width / 2, image_bumper_right.Height / 2), 1, 0, 0);
                }
            }

            // lose
            if (Lose)
            {
                // The lose overlay's alpha is Lerp(128, 0, Lose_Counter / Lose_Counter_Max): 128
                // at a counter of 0, clear at the max. The large elf follows the same path and
                // scale as the intro.
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(128, 0, Lose_Counter / Lose_Counter_Max)));
                spriteBatch.Draw(image_elf_large[Elf.Intro_Frame], Vector2.Lerp(Elf.Finish, Elf.Start, Elf.Intro_Time / Elf.Intro_Time_Max), null, Color.White, MathHelper.ToRadians(Elf.Angle - 90), new Vector2(image_elf_large[Elf.Intro_Frame].Width / 2, image_elf_large[Elf.Intro_Frame].Height / 2), MathHelper.Lerp(0.276f, 1, Elf.Intro_Time / Elf.Intro_Time_Max), 0, 0);
            }

            // win
            if (Win)
            {
                // A win reuses the Lose_Counter fade and moves the large elf toward Elf.Win
                // instead of Elf.Start.
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color((byte)0, (byte)0, (byte)0, (byte)MathHelper.Lerp(128, 0, Lose_Counter / Lose_Counter_Max)));
                spriteBatch.Draw(image_elf_large[Elf.Intro_Frame], Vector2.Lerp(Elf.Finish, Elf.Win, Elf.Intro_Time / Elf.Intro_Time_Max), null, Color.White, MathHelper.ToRadians(Elf.Angle - 90), new Vector2(image_elf_large[Elf.Intro_Frame].Width / 2, image_elf_large[Elf.Intro_Frame].Height / 2), MathHelper.Lerp(0.276f, 1, Elf.Intro_Time / Elf.Intro_Time_Max), 0, 0);
                // Each credit line sits 35 px below the previous one, starting at Credit_Y. It is
                // centred on x 640 by measuring its text, with its top on that y.
                for (int i = 0; i < Credit.Count; i++)
                    spriteBatch.DrawString(Font_Large, Credit[i].Text, new Vector2(640, Credit_Y + (i * 35)), Credit[i].Colour, 0, new Vector2(Font_Large.MeasureString(Credit[i].Text).X / 2, 0), 1, 0, 0);
            }

            Rank_Draw();

            // score
            if (!Tutorial.Active || Tutorial.Stage >= 5)
            {
                // The back plate is drawn first, then the escape image or the score text, then the
                // front plate over them.
                spriteBatch.Draw(image_score_back, new Vector2(640, 85), null, Color.White, 0, new Vector2(image_score_back.Width / 2, image_score_back.Height / 2), 1, 0, 0);
                // Any entry in Escape replaces the score with the escaped image, which jitters by
                // up to a pixel while not paused.
                if (Escape.Count > 0)
                {
                    if (!Pause)
                        spriteBatch.Draw(image_escaped, new Vector2(640, 85) + new Vector2(MyMath.GetRandomInteger(-1, 1), MyMath.GetRandomInteger(-1, 1)), null, Color.White, 0, new Vector2(image_escaped.Width / 2, image_escaped.Height / 2), 1, 0, 0);
                    else
                        spriteBatch.Draw(image_escaped, new Vector2(640, 85), null, Color.White, 0, new Vector2(image_escaped.Width / 2, image_escaped.Height / 2), 1, 0, 0);
                }
                else
                {
                    // Only tutorial stage 5 reaches the else branch while the tutorial is active,
                    // and there INVINCIBLE replaces the numbers. Kills are left-aligned at x 510
                    // at half size, the score is centred at 640, and the red multiplier is
                    // left-aligned at 728 at 0.75 scale.
                    if (!Tutorial.Active || Tutorial.Stage > 5)
                    {
                        spriteBatch.DrawString(Font_Num, Elf.Kills_Display, new Vector2(510, 89), Color.Yellow, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 0.5f, 0, 0);
                        if (Elf.Shake > 0 && !Pause)
                            spriteBatch.DrawString(Font_Num, Elf.Score_Display, new Vector2(640, 91 + MyMath.GetRandomInteger(-1, 1)), Color.White, 0, new Vector2(Font_Num.MeasureString(Elf.Score_Display).X / 2, Font_Num.MeasureString("0").Y / 2), 1, 0, 0);
                        else
                            spriteBatch.DrawString(Font_Num, Elf.Score_Display, new Vector2(640, 91), Color.White, 0, new Vector2(Font_Num.MeasureString(Elf.Score_Display).X / 2, Font_Num.MeasureString("0").Y / 2), 1, 0, 0);
                        spriteBatch.DrawString(Font_Num, "X" + Elf.Multiplier, new Vector2(728, 90), Color.Red, 0, new Vector2(0, Font_Num.MeasureString("0").Y / 2), 0.75f, 0, 0);
                    }
                    else
                        spriteBatch.DrawString(Font_Num, "INVINCIBLE", new Vector2(640, 91), Color.White, 0, new Vector2(Font_Num.MeasureString("INVINCIBLE").X / 2, Font_Num.MeasureString("0").Y / 2), 1, 0, 0);
                }
                spriteBatch.Draw(image_score_front, new Vector2(640, 85), null, Color.White, 0, new Vector2(image_score_front.Width / 2, image_score_front.Height / 2), 1, 0, 0);
                // While healing, the glow sits on the fill's right end. x is 540 plus the fill
                // width, so a Life of 0.25 puts it at x 590. y 115 is the middle of the 10 px
                // fill, and the glow turns by Quiver_Rot degrees.
                if (Elf.Life < Elf.Life_Target && Super.Type == super_type.None)
                    spriteBatch.Draw(image_glow, new Vector2(540 + MathHelper.Lerp(0, 200, Elf.Life), 115), null, Color.White, MathHelper.ToRadians(Elf.Quiver_Rot), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 1, 0, 0);
            }

            // escapes
            Escape_Draw();

            // hell quake
            if (Tutorial.Active && Tutorial.Stage == 5)
            {
                // In tutorial stage 5, the combo bar is centred on x 640 with its bottom 40 px
                // below y 648. HELL QUAKE is centred at x 1053 on the bar's middle and jitters
                // while not paused.
                spriteBatch.Draw(image_combo_bar, new Vector2(640, 648 - image_combo_bar.Height / 2 + 40), null, Color.White, 0, new Vector2(image_combo_bar.Width / 2, image_combo_bar.Height / 2), 1, 0, 0);
                if (!Pause)
                    spriteBatch.DrawString(Font_Large, "HELL QUAKE", new Vector2(1053, 648 - image_combo_bar.Height / 2 + 40 + 2) + new Vector2(MyMath.GetRandomInteger(-1, 1), MyMath.GetRandomInteger(-1, 1)), Color.Red, 0, new Vector2(Font_Large.MeasureString("HELL QUAKE").X / 2, Font_Large.MeasureString("0").Y / 2), 1, 0, 0);
                else
                    spriteBatch.DrawString(Font_Large, "HELL QUAKE", new Vector2(1053, 648 - image_combo_bar.Height / 2 + 40 + 2), Color.Red, 0, new Vector2(Font_Large.MeasureString("HELL QUAKE").X / 2, Font_Large.MeasureString("0").Y / 2), 1, 0, 0);
            }

            // Super_Draw comes after the HUD, so its graphics cover the score and bars.
            Super_Draw();

            // pause
            if (Pause && !Guide_Paused)
            {
                // The pause panel is centred on (640, 360) and is skipped while Guide_Paused.
                // PAUSE shows only while Pause_Counter is below 15. B and RETURN TO GAME are
                // right-aligned against x 1152 with a 5 px gap, and Back and QUIT GAME run
                // rightward from x 128. The +2 moves the text 2 px down. The AlphaBlend batch is
                // left open when the method returns.
                spriteBatch.Draw(image_sdg_bar, new Vector2(640 - image_sdg_bar.Width / 2, 360 - image_sdg_bar.Height / 2), Color.White);
                if (Pause_Counter < 15)
                    spriteBatch.DrawString(Font_Large, "PAUSE", new Vector2(640 - Font_Large.MeasureString("PAUSE").X / 2, 360 - Font_Large.MeasureString("0").Y / 2 + 2), Color.Yellow, 0, Vector2.Zero, 1, 0, 0);
                spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width, 360 - image_control_b.Height / 2), Color.White);
                spriteBatch.DrawString(Font, "RETURN TO GAME", new Vector2(1152 - image_control_b.Width - 5 - Font.MeasureString("RETURN TO GAME").X, 360 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, 0, 0);
                spriteBatch.Draw(image_control_back, new Vector2(128, 360 - image_control_back.Height / 2), Color.White);
                spriteBatch.DrawString(Font, "QUIT GAME", new Vector2(128 + image_control_back.Width + 5, 360 - Font.MeasureString("0").Y / 2 + 2), Color.White, 0, Vector2.Zero, 1, 0, 0);
            }
        }
    }
}
