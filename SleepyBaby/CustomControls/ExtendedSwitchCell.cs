/*
 * Defines a switch cell subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace SleepyBaby.CustomControls
{
    public class ExtendedSwitchCell : SwitchCell
    {
    }
}
