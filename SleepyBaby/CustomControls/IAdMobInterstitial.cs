/*
 * Platform hook for a full-screen ad; result reports whether it appeared.
 */
namespace SleepyBaby.CustomControls
{
    public interface IAdMobInterstitial
    {
        void Show(string adUnit, out int result);
    }
}
