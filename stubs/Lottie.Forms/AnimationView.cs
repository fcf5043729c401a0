// Stand-in for the Lottie animation view: no registry serves Lottie, so this view only carries
// the properties that the app's XAML sets. It draws nothing.
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        public string Animation { get; set; }
        public bool AutoPlay { get; set; }
        public bool Loop { get; set; }
    }
}

namespace Lottie.Forms.Droid
{
    // Stand-in for Lottie's Android renderer registration; the stand-in view has nothing to draw.
    public static class AnimationViewRenderer
    {
        public static void Init()
        {
        }
    }
}
