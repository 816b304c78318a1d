/*
 * Holds a level's state as public fields and has no methods. Sky and ground colours are each
 * paired with a target colour, and a colour counter's maximum defaults to 300.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Ranger
{
    class level
    {
          public int Num;
          public float X;
          public int Back0, Back1, Back2;
          public float Speed = .1f;

          public int Color_Stage;
          public float Color_Counter;
          public float Color_Counter_Max = 300;
          public Color Color_Sky;
          public Color Color_Sky_Target;
          public Color Color_Ground;
          public Color Color_Ground_Target;

    }
}
