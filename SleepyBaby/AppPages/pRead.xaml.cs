/*
 * Shows the caller's short and long text on a Xamarin.Forms page, coloring the short text by the
 * app-wide theme flag.
 */
using Newtonsoft.Json;
using SleepyBaby.Utils;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace SleepyBaby.AppPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pRead : ContentPage
    {


        public pRead(string shortDesc, string longDesc)
        {
            // This must run first, because the labels declared in XAML are not created until it
            // does.
            InitializeComponent();

            lblShortDesc.Text = shortDesc;
            lblLongDesc.Text = longDesc;



            // The theme is read only once, here, so the color does not change if the theme changes
            // while the page is open.
            if (AppVariables.PinkTheme == false)
            {
                lblShortDesc.TextColor = AppVariables.BlueMainColor;
            }
            else
            {
                lblShortDesc.TextColor = AppVariables.PinkMainColor;
            }
        }
    }


}
