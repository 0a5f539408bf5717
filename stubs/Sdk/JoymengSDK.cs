// Stand-in for the vendor JoymentSDK.JoymengSDK: operator/CX switches answer false unless a test sets them.
namespace JoymentSDK
{
    public class JoymengSDK
    {
        public static bool Operators, CX;

        public bool isOperators() { return Operators; }
        public bool IsCX() { return CX; }
    }
}
