// Writes effect_fire.xnb and effect_colour.xnb: each is an XNB holding an MGFX (version 10,
// OpenGL profile) effect with one technique, one pass and a GLSL pixel shader only, read from
// effect_fire.glsl / effect_colour.glsl. With no vertex shader in the pass, SpriteBatch's
// SpriteEffect vertex shader stays bound. The shader has a float parameter "data" in the
// constant buffer ps_uniforms_vec4, and sampler ps_sN on texture slot N. The format reference is
// MonoGame's own readers: ContentManager/ContentReader (XNB), EffectReader, Effect.ReadEffect and
// Shader (MGFX).
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ContentBuild
{
    static class Effects
    {
        public static void Write(string source, string output)
        {
            Pack(source, output, "effect_fire", "Texture");
            Pack(source, output, "effect_colour", "Texture", "LightingTexture");
        }

        // textures[i] names the texture parameter of sampler ps_s{i}, on texture slot i.
        static void Pack(string source, string output, string name, params string[] textures)
        {
            var glsl = File.ReadAllBytes(Path.Combine(source, name + ".glsl"));
            var body = new MemoryStream();
            var w = new BinaryWriter(body, Encoding.UTF8);

            // One constant buffer: 16 bytes, parameter 0 ("data") at offset 0.
            w.Write(1);
            w.Write("ps_uniforms_vec4");
            w.Write((short)16);
            w.Write(1);
            w.Write(0);
            w.Write((ushort)0);

            // One shader: the pixel shader.
            w.Write(1);
            w.Write(false);
            w.Write(glsl.Length);
            w.Write(glsl);
            w.Write((byte)textures.Length);
            for (int i = 0; i < textures.Length; i++)
            {
                w.Write((byte)0);           // Sampler2D
                w.Write((byte)i);           // texture slot
                w.Write((byte)i);           // sampler slot
                w.Write(false);             // no sampler state
                w.Write("ps_s" + i);
                w.Write((byte)(i + 1));     // its texture parameter
            }
            w.Write((byte)1);               // uses constant buffer 0
            w.Write((byte)0);
            w.Write((byte)0);               // no vertex attributes

            // Parameters: "data" (Scalar, Single, 1x1, value 0), then one Texture2D per sampler.
            w.Write(1 + textures.Length);
            Parameter(w, 0, 3, "data", 1);
            w.Write(0f);
            foreach (var texture in textures)
                Parameter(w, 3, 7, texture, 0);

            // One technique with one pass: no vertex shader, pixel shader 0, no render states.
            w.Write(1);
            w.Write("Technique1");
            w.Write(0);
            w.Write(1);
            w.Write("Pass1");
            w.Write(0);
            w.Write(-1);
            w.Write(0);
            w.Write(false);
            w.Write(false);
            w.Write(false);
            w.Write(0x5846474D);            // "MGFX" tail
            w.Flush();

            var mgfx = new MemoryStream();
            var m = new BinaryWriter(mgfx);
            m.Write(0x5846474D);            // "MGFX"
            m.Write((byte)10);              // MGFX version
            m.Write((byte)0);               // OpenGL profile
            m.Write(System.BitConverter.ToInt32(SHA256.HashData(body.ToArray()))); // effect cache key
            m.Write(body.ToArray());
            m.Flush();

            var xnb = new MemoryStream();
            var x = new BinaryWriter(xnb, Encoding.UTF8);
            x.Write("XNBd"u8);              // DesktopGL
            x.Write((byte)5);               // XNB version
            x.Write((byte)0);               // not compressed
            x.Write(0);                     // file length, patched below
            x.Write7BitEncodedInt(1);
            x.Write("Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework");
            x.Write(0);
            x.Write7BitEncodedInt(0);       // no shared resources
            x.Write7BitEncodedInt(1);       // the effect, read by type reader 1
            x.Write((int)mgfx.Length);
            x.Write(mgfx.ToArray());
            x.Seek(6, SeekOrigin.Begin);
            x.Write((int)xnb.Length);
            File.WriteAllBytes(Path.Combine(output, name + ".xnb"), xnb.ToArray());
        }

        static void Parameter(BinaryWriter w, byte parameterClass, byte type, string name, byte size)
        {
            w.Write(parameterClass);
            w.Write(type);
            w.Write(name);
            w.Write("");                    // semantic
            w.Write(0);                     // annotations
            w.Write(size);                  // rows
            w.Write(size);                  // columns
            w.Write(0);                     // elements
            w.Write(0);                     // struct members
        }
    }
}
