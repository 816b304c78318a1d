// Stand-in for a sound card where the machine has none (a server, Xvfb): OpenAL plays through
// PulseAudio where a sound server runs, and through its silent null output where none does.
// A driver list the user sets in ALSOFT_DRIVERS stays as it is.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Audio
{
    static class SoundOutput
    {
        [DllImport("libc")] static extern int setenv(string name, string value, int overwrite);

        [ModuleInitializer]
        internal static void FallBackToSilence()
        {
            setenv("ALSOFT_DRIVERS", "pulse,null", 0);
        }
    }
}
