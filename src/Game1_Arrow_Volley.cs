/*
 * Turns a whole volley into one chosen instant effect at once. When the triggering arrow is a
 * volley arrow, every volley arrow not yet converted takes the effect. Depending on the effect,
 * this adds extra arrows or changes damage, spin speed and hit radius.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Ranger
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        void Arrow_Volley(int a, instant I)
        {
            // Only a volley arrow can trigger the conversion; the index a is used for nothing
            // else.
            if (Arrow[a].Special == special.Volley)
            {
                for (int i = 0; i < Arrow.Count; i++)
                {
                    // Requiring Instant to be None converts each arrow once. Trident copies added
                    // during the loop are still reached, because Count is read on each pass, but
                    // they are skipped because they are already marked.
                    if (Arrow[i].Special == special.Volley && Arrow[i].Instant == instant.None)
                    {
                        Arrow[i].Instant = I;

                        if (I == instant.Trident)
                        {
                            float speed = Arrow[i].Direction.Length();

                            // Subtracting minus ten degrees turns this copy ten degrees one way,
                            // and the next copy turns ten degrees the other way. Both keep the
                            // original arrow's speed.
                            Arrow.Add(new arrow(Arrow[i].Position, MyMath.GetVector(MyMath.GetAngle(Arrow[i].Direction) - MathHelper.ToRadians(-10)) * speed, Arrow[i].Special, Arrow[i].Damage));
                            Arrow[Arrow.Count - 1].Instant = instant.Trident;

                            Arrow.Add(new arrow(Arrow[i].Position, MyMath.GetVector(MyMath.GetAngle(Arrow[i].Direction) - MathHelper.ToRadians(10)) * speed, Arrow[i].Special, Arrow[i].Damage));
                            Arrow[Arrow.Count - 1].Instant = instant.Trident;
                        }
                        else if (I == instant.Scythe)
                        {
                            Arrow[i].Damage = 100;
                            Arrow[i].Instant_ROT_Speed = 20;

                            Arrow[i].Tip.Radius = image_scythe.Width / 2;
                        }
                        else if (I == instant.Saw)
                        {
                            Arrow[i].Instant_ROT_Speed = 10;

                            Arrow[i].Tip.Radius = image_saw.Width / 2;
                        }
                        else if (I == instant.Chakram)
                            Arrow[i].Tip.Radius = image_chakram.Width / 2;
                    }
                }
            }
        }
    }
}
