// The host's part of Unity: loads the first scene and runs frames; typed commands act as taps.
using System;

namespace UnityPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("UnityPlayer: LogoScene is not in the build yet");
            return 0;
        }
    }
}
