/*
 * Routes a stepper colour effect to the platform effect registered under the name given to the
 * base constructor.
 */
using Xamarin.Forms;

namespace SleepyBaby.CustomControls
{
    class StepperColorRoutingEffect : RoutingEffect
    {
        public StepperColorRoutingEffect()
            : base("SleepyBaby.CustomControls.StepperColorEffect")
        {
        }
    }
}
