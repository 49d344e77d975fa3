// Stand-in for Borland VCL unit Types: only the members the shipped VCL units call.
namespace Borland.Vcl.Types
{
    public struct TRect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    public struct TPoint
    {
        public int X;
        public int Y;
    }

    public struct TSize
    {
        public int cx;
        public int cy;
    }

    public class Unit
    {
        public static readonly TRect EmptyRect = new TRect();

        public static bool OffsetRect(ref TRect Rect, int DX, int DY)
        {
            Rect.Left += DX;
            Rect.Right += DX;
            Rect.Top += DY;
            Rect.Bottom += DY;
            return true;
        }
    }
}
