/*
 * Builds the main tabbed page: it colors the bar by theme, adds a Favorites tab, then one sound
 * tab per distinct category in SoundData, sorted by name, and a settings tab last. The counter i
 * follows the index of each new child so its title and icon can be set.
 */
using System;
using System.Linq;
using static SleepyBaby.Data.SoundFile;
using SleepyBaby.Resx;
using SleepyBaby.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SleepyBaby.AppPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pTabbedMenu : TabbedPage
    {
        public pTabbedMenu()
        {
            InitializeComponent();
            BarTextColor = Color.White;

            if (AppVariables.PinkTheme)
            {
                BarBackgroundColor = AppVariables.PinkMainColor;
            }
            else
            {
                BarBackgroundColor = AppVariables.BlueMainColor;
            }

            // Starts at -1 so the first ++i yields index 0.
            var i = -1;

            //favorites
            var fCategory = "Favorites";
            this.Children.Add(new pSounds(fCategory));
            this.Children[++i].Title = fCategory;
            this.Children[i].Icon = "i_favorite2.png";


            //set categories
            var cats = SoundData.OrderBy(x => x.FileCategory).Select(x => x.FileCategory).Distinct().ToList();
            foreach (var cat in cats)
            {
                this.Children.Add(new pSounds(cat));
                this.Children[++i].Title = cat;
                var soundItem = SoundData.Where(x => x.FileCategory == cat).FirstOrDefault();
                if (soundItem != null)
                {
                    var catKey = soundItem.FileCategoryKey;
                    // Uses the category key of the first sound in that category, lowercased, so a
                    // key "Rain" gives "i_rain.png".
                    this.Children[i].Icon = $"i_{catKey.ToLower()}.png";
                }
            }

            //settings
            this.Children.Add(new pSettings());
            this.Children[++i].Title = AppResources._titleSettings;
            this.Children[i].Icon = "i_language.png";

            // Index 1 skips Favorites to open on the first category; with no sound categories,
            // index 1 is the settings tab.
            CurrentPage = Children[1];
        }
    }
}
