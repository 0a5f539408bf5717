/*
 * Lazily created singleton that keeps the OpenEggInfImpl passed to Initialize in mInf, which stays
 * null until then.
 */
namespace OpenEgg
{
    public class OpenEggManager
    {
        static OpenEggManager _instance;
        public static OpenEggManager Instance { get { if (_instance == null) _instance = new OpenEggManager(); return _instance; } }

        public OpenEggInfImpl mInf;

        public void Initialize(OpenEggInfImpl inf)
        {
            mInf = inf;
        }
    }
}
