/*
 * Loads App's XAML, compiled at build time by the assembly attribute, then opens on the pSplash
 * page.
 */
using SleepyBaby.AppPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace SleepyBaby
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new pSplash();
        }
    }
}
