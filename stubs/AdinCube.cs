// Stand-in for the AdinCube ad SDK (not its code): shows no ads, keeps what was asked for and prints a line a call.
using System;

public static class AdinCube
{
    public static void SetAndroidAppKey(string key)
    {
        Console.WriteLine("AdinCube: app key " + key);
    }

    public static class Interstitial
    {
        public static int Shown;

        public static void Init()
        {
            Console.WriteLine("AdinCube: interstitial ready");
        }

        public static void Show()
        {
            Shown++;
            Console.WriteLine("AdinCube: interstitial shown (" + Shown + ")");
        }
    }

    public static class Banner
    {
        public enum Size { Banner320_50 }
        public enum Position { Top, Bottom }

        public static Position? Shown;

        public static void Load(Size size, Position position)
        {
            Console.WriteLine("AdinCube: banner " + size + " loaded at " + position);
        }

        public static void Show(Size size, Position position)
        {
            Shown = position;
            Console.WriteLine("AdinCube: banner " + size + " shown at " + position);
        }

        public static void Hide()
        {
            Shown = null;
            Console.WriteLine("AdinCube: banner hidden");
        }
    }
}
