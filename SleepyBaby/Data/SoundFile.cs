/*
 * Holds the shared list of sound items and builds grouped, filtered collections from it for list
 * views. BindData fills SoundData from an API call keyed by the selected culture, or from a
 * built-in list of white-noise items when online mode is off, the call throws or it returns null.
 * The static onlineMode flag is read by each SoundItem's FileKey setter, so it is set before items
 * are created; offline items derive their localized name, image and labels from the key. BindData
 * has to run before either grouping method, since both read SoundData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SleepyBaby.Resx;
using SleepyBaby.Utils;

namespace SleepyBaby.Data
{
    public class SoundFile
    {
        /// <summary>
        /// Looks up localized sound names, e.g. key Fan reads the resource named SoundFan.
        /// </summary>
        public static ResourceManager res = new ResourceManager(typeof(AppResources));
        /// <summary>
        /// Even values sort items by FileName and odd values by FileCategory, in both grouping
        /// methods.
        /// </summary>
        public static int refreshCount { get; set; } = 0;

        public static IList<SoundItem> SoundData { get; set; }
        /// <summary>
        /// Tells SoundItem's FileKey setter whether to derive display fields; it is reset to false
        /// before each offline fill so the new items compute their names.
        /// </summary>
        public static bool onlineMode = false;

        /// <summary>
        /// Always returns true; errors in the online path fall back to offline data instead of
        /// propagating.
        /// </summary>
        public static bool BindData()
        {
            if (AppVariables.OnlineMode)
            {
                try
                {
                    onlineMode = true;
                    BindOnlineData();
                    // A null result from the API is handled like a failure and loads the offline
                    // list.
                    if (SoundData == null)
                    {
                        onlineMode = false;
                        BindOfflineData();
                    }
                }
                catch (Exception)
                {
                    onlineMode = false;
                    BindOfflineData();
                }
            }
            else
            {
                onlineMode = false;
                BindOfflineData();
            }

            return true;
        }

        static void BindOnlineData()
        {
            SoundData = ApiSettings.ApiGetMethod<List<SoundItem>>($"GetSleepySoundDetail?SelectedCulture={AppVariables.SelectedCulture}");
        }

        static void BindOfflineData()
        {
            // A new collection is created on each call, so anything still holding the old
            // SoundData keeps the old items.
            SoundData = new ObservableCollection<SoundItem>();

            // FileCategory is set before FileKey in each initializer; the FileKey setter then
            // fills FileName from resource Sound plus key, FileImage as key plus .png, and
            // PlayDesc and FileCategoryKey.
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Blender"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Dryer" });
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Fan" });
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Heater" });
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Motor"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Ocean"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "PureNoise1"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Rain"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Refrigerator"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Shower"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Storm"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Stream"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Underwater"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Vacuum"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Waves"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "WaterBoiling"});
            SoundData.Add(new SoundItem { FileCategory = AppResources.CategoryWhiteNoise, FileKey = "Waterfall"});
        }

        /// <summary>
        /// With no category, text of three or more characters filters by name or description,
        /// ignoring case; with a category, the full list is filtered again by both, so any
        /// non-empty text applies, e.g. "ra" filters nothing alone but does filter within a
        /// category.
        /// </summary>
        public static ObservableCollection<Grouping<string, SoundItem>> BindingWithGrouping(string searchText, string categoryName)
        {
            if (searchText == null) { searchText = ""; }

            var data = SoundData;
            // Text of one or two characters leaves the list unfiltered here.
            if (!string.IsNullOrEmpty(searchText) && searchText.Length > 2)
            {
                data = SoundData.Where(x =>
                        x.FileName.ToLower().Contains(searchText.ToLower()) ||
                        (!string.IsNullOrEmpty(x.FileDesc) ? x.FileDesc.ToLower().Contains(searchText.ToLower()) : false)
                        ).ToList();
            }

            // Starts again from SoundData rather than from the result above.
            if (!string.IsNullOrEmpty(categoryName))
            {
                data = SoundData.Where(x =>
                        (
                            x.FileName.ToLower().Contains(searchText.ToLower()) ||
                            (!string.IsNullOrEmpty(x.FileDesc) ? x.FileDesc.ToLower().Contains(searchText.ToLower()) : false)
                        ) && x.FileCategory == categoryName
                    ).ToList();
            }

            // Sorts, groups by FileCategory in order of first appearance and wraps each group with
            // the category as Key; e.g. with refreshCount 3 the sort is by category, and since
            // OrderBy is stable, items within a group keep their list order.
            return new ObservableCollection<Grouping<string, SoundItem>>(data.OrderBy(c => refreshCount % 2 == 0 ? c.FileName : c.FileCategory).GroupBy(c => c.FileCategory, c => c).Select(g => new Grouping<string, SoundItem>(g.Key, g)));
        }

        /// <summary>
        /// Marks each item's isFavourite from the favourite keys, then returns either the
        /// favourites or the others, depending on isFavourite, grouped the same way as
        /// BindingWithGrouping.
        /// </summary>
        public static ObservableCollection<Grouping<string, SoundItem>> BindingWithGroupingFav(ICollection<string> favourites, bool isFavourite, string searchText = "")
        {
            // Clears every flag first so keys no longer in favourites stop counting.
            foreach (var item in SoundData)
            {
                item.isFavourite = false;
            }

            foreach (var fav in favourites)
            {
                // Matches on FileKey; keys without a matching item are skipped.
                var soundItem = SoundData.FirstOrDefault(x => x.FileKey == fav);
                if (soundItem != null)
                {
                    soundItem.isFavourite = true;
                }
            }
            
            var data = SoundData;
            if (string.IsNullOrEmpty(searchText))
            {
                data = SoundData.Where(x => x.isFavourite == isFavourite).ToList();
            }
            else
            {
                // Unlike BindingWithGrouping, any non-empty text filters here, and only FileName
                // is searched.
                data = SoundData.Where(x => x.isFavourite == isFavourite).Where(x => x.FileName.ToLower().Contains(searchText.ToLower())).ToList();
            }

            return new ObservableCollection<Grouping<string, SoundItem>>(data.OrderBy(c => refreshCount % 2 == 0 ? c.FileName : c.FileCategory).GroupBy(c => c.FileCategory, c => c).Select(g => new Grouping<string, SoundItem>(g.Key, g)));
        }

        public class SoundItem
        {
            private string _fileKey { get; set; }
            private string _fileName { get; set; }
            private string _fileCategory { get; set; }

            public string FileKey
            {
                get { return _fileKey; }
                set
                {
                    _fileKey = value;

                    // Only offline items derive display fields from the key; online items keep
                    // whatever values are assigned to those properties.
                    if (!onlineMode)
                    {
                        FileName = res.GetString("Sound" + _fileKey, AppResources.Culture);
                        FileImage = _fileKey + ".png";
                        PlayDesc = "Offline";
                        FileCategoryKey = "WhiteNoise";
                    }
                }
            }
            public string FileName
            {
                // Title-cases on read using the current culture, so the stored value keeps its
                // original casing.
                get { return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(_fileName); }
                set { _fileName = value; }
            }
            public string FileImage { get; set; }
            public string FileDesc { get; set; }
            public string FileCategory
            {
                get { return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(_fileCategory); }
                set { _fileCategory = value; }
            }
            public string FileDescShort { get; set; }
            public string PlayDesc { get; set; }
            public string FileUri { get; set; }
            public bool isFavourite { get; set; }
            public string FileCategoryKey { get; set; }
        }

        /// <summary>
        /// An observable collection of one group's items that also carries the group key.
        /// </summary>
        public class Grouping<K, T> : ObservableCollection<T>
        {
            public K Key { get; set; }
            public Grouping(K key, IEnumerable<T> items)
            {
                Key = key;
                // Adding through the protected Items list fills the collection without raising
                // change notifications.
                foreach (var item in items)
                    this.Items.Add(item);
            }
        }

    }
}
