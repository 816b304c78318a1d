// Stand-in for the XNA 3.1 graphics calls that MonoGame (XNA 4.0's API) lacks. Each bridge turns
// the 3.1 call that the game makes into the MonoGame call that does the same work.
using System.Runtime.CompilerServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public enum SaveStateMode { None }

    public static class Xna31GraphicsBridges
    {
        static readonly ConditionalWeakTable<RenderTarget2D, Texture2D> Copies = new ConditionalWeakTable<RenderTarget2D, Texture2D>();
        // The game copies three full-screen targets every play frame through this one buffer.
        static Color[] pixels;

        // XNA 3.1 blended sprites by their alpha, with colours that are not premultiplied.
        static BlendState Blend(SpriteBlendMode blendMode)
        {
            return blendMode == SpriteBlendMode.AlphaBlend ? BlendState.NonPremultiplied : blendMode == SpriteBlendMode.Additive ? BlendState.Additive : BlendState.Opaque;
        }

        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, Blend(blendMode));
        }

        // As in XNA 3.1, an Immediate batch sets its own state at Begin, so an effect pass begun
        // after it draws each sprite through its pixel shader; a Deferred one sets it at End.
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            spriteBatch.Begin(sortMode, Blend(blendMode));
        }

        public static void SetRenderTarget(this GraphicsDevice device, int renderTargetIndex, RenderTarget2D renderTarget)
        {
            device.SetRenderTarget(renderTarget);
        }

        // XNA 3.1 gave a copy of the target's picture, so a target may draw its own last picture.
        public static Texture2D GetTexture(this RenderTarget2D renderTarget)
        {
            Texture2D copy = Copies.GetValue(renderTarget, t => new Texture2D(t.GraphicsDevice, t.Width, t.Height, false, t.Format));
            if (pixels == null || pixels.Length != renderTarget.Width * renderTarget.Height)
                pixels = new Color[renderTarget.Width * renderTarget.Height];
            renderTarget.GetData(pixels);
            copy.SetData(pixels);
            return copy;
        }

        public static void Begin(this Effect effect) { }

        public static void End(this Effect effect) { }

        public static void Begin(this EffectPass pass)
        {
            pass.Apply();
        }

        public static void End(this EffectPass pass) { }

        extension(Color)
        {
            public static Color TransparentBlack => Color.Transparent;
        }
    }
}
