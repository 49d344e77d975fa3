// Stand-in for Borland VCL unit Math: only the members the shipped VCL units call.
namespace Borland.Vcl.Math
{
    public class Unit
    {
        public static int Max(int A, int B) => A > B ? A : B;
    }
}
