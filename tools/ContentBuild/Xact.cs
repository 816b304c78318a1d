// Writes the three XACT files the game loads through AudioEngine, WaveBank and SoundBank, as blank
// placeholders: audio.xgs (categories Default and Music, no variables or RPC curves), Wave Bank.xwb
// (two silent mono 16-bit PCM waves: 0.2 s for effects and voice, 3 s for music, so a music cue
// stops by itself and the playlist moves on) and Sound Bank.xsb (one simple cue per name in
// cues.txt, each with one simple, non-looping sound that plays one of the two waves).
// The format reference is MonoGame 3.8.3's readers (MonoGame.Framework/Audio/Xact: AudioEngine.cs,
// AudioCategory.cs, WaveBank.cs, SoundBank.cs, XactSound.cs). Fields they skip are written as zero.
// All offsets are absolute file positions; everything is little-endian.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ContentBuild
{
    static class Xact
    {
        const int Rate = 8000;                            // samples per second, mono, 16-bit
        static readonly string[] Categories = { "Default", "Music" };
        static readonly double[] Seconds = { 0.2, 3.0 };  // wave i is played by the sounds of category i

        public static void Write(string source, string output)
        {
            // cues.txt: one cue name per line; a "[Category]" line starts that category's section.
            var cues = new List<(string Name, int Category)>();
            int category = 0;
            foreach (var line in File.ReadAllLines(Path.Combine(source, "cues.txt")).Select(l => l.Trim()))
            {
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("[")) category = Array.IndexOf(Categories, line.Trim('[', ']'));
                else if (category < 0) throw new InvalidDataException("cues.txt: unknown category before " + line);
                else if (cues.Any(c => c.Name == line)) throw new InvalidDataException("cues.txt: duplicate cue " + line);
                else cues.Add((line, category));
            }
            WriteSettings(Path.Combine(output, "audio.xgs"));
            WriteWaveBank(Path.Combine(output, "Wave Bank.xwb"));
            WriteSoundBank(Path.Combine(output, "Sound Bank.xsb"), cues);
        }

        static BinaryWriter Create(string path) => new BinaryWriter(File.Create(path));

        static byte[] Text(string s, int size = 0)   // ASCII/UTF-8 bytes, zero-padded to size if given
        {
            var b = Encoding.UTF8.GetBytes(s);
            return size == 0 ? b : b.Concat(new byte[size - b.Length]).ToArray();
        }

        // audio.xgs: 77-byte header, 10-byte category records, then the null-terminated names.
        static void WriteSettings(string path)
        {
            var names = Text(string.Concat(Categories.Select(c => c + "\0")));
            int cats = 77, catNames = cats + 10 * Categories.Length, end = catNames + names.Length;
            using var w = Create(path);
            w.Write(Text("XGSF")); w.Write((ushort)0); w.Write((ushort)42); w.Write((ushort)0); // tool version, format version, crc
            w.Write(0L); w.Write((byte)1);                                  // last modified, platform
            w.Write((ushort)Categories.Length); w.Write((ushort)0);        // categories, variables
            w.Write((ushort)0x16); w.Write((ushort)0x16);                   // unknown
            w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0);    // RPC curves, DSP presets, DSP parameters
            // categories, variables, ?, category name index, ?, variable name index,
            // category names, variable names, RPC curves, DSP presets, DSP parameters
            foreach (int offset in new[] { cats, end, 0, 0, 0, 0, catNames, end, 0, 0, 0 }) w.Write(offset);
            for (int i = 0; i < Categories.Length; i++)
            {
                w.Write((byte)0xFF);                      // max instances: 0xFF = no limit
                w.Write((ushort)0); w.Write((ushort)0);   // fade in, fade out (ms)
                w.Write((byte)0);                         // crossfade type / instance behaviour
                w.Write((ushort)0xFFFF);                  // parent category: none
                w.Write((byte)0xB4);                      // volume: 0xB4 = 0 dB
                w.Write((byte)(i == 1 ? 3 : 2));          // visibility: public (2), Music also background music (1)
            }
            w.Write(names);
        }

        // Wave Bank.xwb (version 46): header with 5 segments (bank data, entry metadata, seek tables,
        // entry names, wave data), the 96-byte bank data, 24-byte entries, then the silent samples.
        static void WriteWaveBank(string path)
        {
            int n = Seconds.Length, meta = 52 + 96, data = meta + 24 * n;
            var bytes = Seconds.Select(s => (int)(s * Rate) * 2).ToArray();
            using var w = Create(path);
            w.Write(Text("WBND")); w.Write(46); w.Write(44);                // content version, header version
            foreach (var (offset, length) in new[] { (52, 96), (meta, 24 * n), (0, 0), (0, 0), (data, bytes.Sum()) })
            { w.Write(offset); w.Write(length); }
            w.Write(0); w.Write(n); w.Write(Text("Wave Bank", 64));        // flags (in-memory, not compact), entries, bank name
            w.Write(24); w.Write(0); w.Write(4); w.Write(0); w.Write(0L);  // entry size, name size, alignment, compact format, build time
            // MiniWaveFormat: bits 0-1 codec (0 = PCM), 2-4 channels, 5-22 sample rate, 23-30 block align, 31 16-bit
            uint format = 0u | 1u << 2 | (uint)Rate << 5 | 2u << 23 | 1u << 31;
            for (int i = 0, at = 0; i < n; at += bytes[i++])
            {
                w.Write((uint)(bytes[i] / 2) << 4);       // flags (low 4 bits) and duration in samples
                w.Write(format); w.Write(at); w.Write(bytes[i]);             // offset and length within the wave data
                w.Write(0); w.Write(0);                   // loop start, loop length: no loop
            }
            w.Write(new byte[bytes.Sum()]);
        }

        // Sound Bank.xsb: 74-byte header, the bank's own name, the wave bank name table, 5-byte simple
        // cue records, one 12-byte simple sound per category, then the null-separated cue names.
        static void WriteSoundBank(string path, List<(string Name, int Category)> cues)
        {
            var names = Text(string.Concat(cues.Select(c => c.Name + "\0")));
            int waveBanks = 74 + 64, simple = waveBanks + 64, sounds = simple + 5 * cues.Count, cueNames = sounds + 12 * Categories.Length;
            using var w = Create(path);
            w.Write(Text("SDBK")); w.Write((ushort)0); w.Write((ushort)43); w.Write((ushort)0); // tool version, format version, crc
            w.Write(0L); w.Write((byte)1);                                  // last modified, platform
            w.Write((ushort)cues.Count); w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)cues.Count); // simple, complex, ?, total cues
            w.Write((byte)1); w.Write((ushort)Categories.Length); w.Write((ushort)names.Length); w.Write((ushort)0); // wave banks, sounds, cue name bytes, ?
            // simple cues, complex cues, cue names, ?, variation tables, ?, wave bank names,
            // cue name hash table, hash values, sounds
            foreach (int offset in new[] { simple, 0, cueNames, 0, 0, 0, waveBanks, 0, 0, sounds }) w.Write(offset);
            w.Write(Text("Sound Bank", 64));
            w.Write(Text("Wave Bank", 64));              // must match the bank name inside Wave Bank.xwb
            foreach (var cue in cues) { w.Write((byte)0); w.Write(sounds + 12 * cue.Category); } // flags, sound offset
            for (int i = 0; i < Categories.Length; i++)
            {
                w.Write((byte)0);                         // flags: simple sound, no RPC, no DSP
                w.Write((ushort)i); w.Write((byte)0xB4); // category, volume 0 dB
                w.Write((short)0); w.Write((byte)0); w.Write((ushort)0); // pitch, priority, ?
                w.Write((ushort)i); w.Write((byte)0);    // wave index, wave bank index
            }
            w.Write(names);
        }
    }
}
