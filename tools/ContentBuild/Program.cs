// The build step for the content that MGCB can't build here: the XACT audio files and the two
// effects. Run by src/Ranger.csproj after each build: ContentBuild <src/Content> <output Content>.
using System.IO;

namespace ContentBuild
{
    static class Program
    {
        static void Main(string[] args)
        {
            Directory.CreateDirectory(args[1]);
            Xact.Write(args[0], args[1]);
            Effects.Write(args[0], args[1]);
        }
    }
}
