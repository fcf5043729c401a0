/*
 * Checks the catalogue's search, category and favourite rules on the offline list. The constructor
 * turns online mode off only while BindData fills SoundData, then sets it to true again. Each test
 * flattens the grouped results into file names and compares those.
 */
using System.Linq;
using SleepyBaby.Data;
using SleepyBaby.Utils;
using Xunit;

namespace SleepyBabyTests
{
    /// <summary>
    /// The catalogue rules, on the offline list that BindData builds from the strings.
    /// </summary>
    public class CatalogueTests
    {
        public CatalogueTests()
        {
            InProcess.Start();
            AppVariables.OnlineMode = false;
            SoundFile.BindData();
            AppVariables.OnlineMode = true;
        }

        /// <summary>
        /// Flattens the groups into file names, group by group, keeping the order inside each
        /// group.
        /// </summary>
        static string[] Names(System.Collections.Generic.IEnumerable<SoundFile.Grouping<string, SoundFile.SoundItem>> groups) =>
            groups.SelectMany(g => g).Select(x => x.FileName).ToArray();

        [Fact]
        public void SearchStartsAtThreeLettersOnNameOrDescription_AndTheCategoryFilters()
        {
            // A two-letter search does not filter without a category. All 17 offline items come
            // back, the same count the White Noise group holds.
            Assert.Equal(17, Names(SoundFile.BindingWithGrouping("ra", "")).Length);
            Assert.Equal(new[] { "Rain" }, Names(SoundFile.BindingWithGrouping("RAI", "")));
            // SoundData is changed in place here, so that "hum" can only match through Fan's
            // description. A null category is also passed.
            SoundFile.SoundData.First(x => x.FileKey == "Fan").FileDesc = "An airy hum";
            Assert.Equal(new[] { "Fan" }, Names(SoundFile.BindingWithGrouping("hum", null)));

            var whiteNoise = SoundFile.BindingWithGrouping("", "White Noise");
            Assert.Equal("White Noise", Assert.Single(whiteNoise).Key);
            Assert.Equal(17, whiteNoise[0].Count);
            // An unused category gives no groups at all, not one empty group.
            Assert.Empty(SoundFile.BindingWithGrouping("", "Lullaby"));
            // With a category, the search counts at any length.
            Assert.Equal(new[] { "Rain", "Refrigerator" }, Names(SoundFile.BindingWithGrouping("ra", "White Noise")));
        }

        [Fact]
        public void FavouritesAreMarkedByKey_AndListedOrLeftOut_AndSearchedByName()
        {
            // Rain is listed twice and one key matches nothing. The result still holds Fan and
            // Rain once each, Fan first, although Rain is given first.
            var favourites = new[] { "Rain", "Fan", "Unknown", "Rain" };
            Assert.Equal(new[] { "Fan", "Rain" }, Names(SoundFile.BindingWithGroupingFav(favourites, true)));
            Assert.True(SoundFile.SoundData.First(x => x.FileKey == "Rain").isFavourite);
            var rest = Names(SoundFile.BindingWithGroupingFav(favourites, false));
            // The 17 items minus the two marked favourites leave 15.
            Assert.Equal(15, rest.Length);
            Assert.DoesNotContain("Rain", rest);
            // Here "fa" has only two letters, yet it still filters the favourites by name.
            Assert.Equal(new[] { "Fan" }, Names(SoundFile.BindingWithGroupingFav(favourites, true, "fa")));

            // A key dropped from the favourites loses its mark.
            Assert.Equal(new[] { "Fan" }, Names(SoundFile.BindingWithGroupingFav(new[] { "Fan" }, true)));
            Assert.False(SoundFile.SoundData.First(x => x.FileKey == "Rain").isFavourite);
        }
    }
}
