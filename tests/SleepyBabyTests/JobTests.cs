/*
 * Drives the app end to end: each test passes a semicolon-separated command script to Phone.Run,
 * which returns the whole printed transcript. The test then checks raw transcript lines (echoed ">
 * command" lines, toasts, sound and ad events) or one drawn screen cut out by Phone.Screen. Tests
 * that need state across two runs create a folder with Phone.NewData and pass it to both, so
 * favourites, downloads and the chosen language carry over. Online runs reach the web API
 * replacement; the others get no network at all.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace SleepyBabyTests
{
    /// <summary>
    /// Each job as a user runs it on the stand-in phone.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Counts whole lines equal to the given text: the text is escaped so its characters match
        /// literally, and Multiline makes ^ and $ anchor at each line, so the text inside a longer
        /// line is not counted.
        /// </summary>
        static int Count(string output, string line) => Regex.Matches(output, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;

        [Fact]
        public void Start_SplashHandsOverToTheMenu_WithTheOfflineCatalogue()
        {
            // Running only "quit" still captures the splash and the first menu before the app
            // exits.
            var output = Phone.Run("quit");
            var splash = output.IndexOf("Swipe to see all sounds\n[Please Rate App]\nSounds loading...");
            var menu = output.IndexOf("tabs: Favorites | [White Noise] | Settings");
            // The menu must be printed after the splash, not before it; the transcript is the
            // failure message so it shows when this fails.
            Assert.True(splash >= 0 && menu > splash, output);
            var screen = Phone.Screen(output);
            Assert.Contains("# White Noise\n  - Blender | Offline | picture\n", screen);
            // Offline, every one of the 17 catalogue rows carries the Offline label and a picture.
            Assert.Equal(17, Regex.Matches(screen, @"\| Offline \| picture").Count);
            Assert.Contains("window: KeepScreenOn", output);
        }

        [Fact]
        public void Search_CountsFromThreeLetters_AndPullToRefreshKeepsIt()
        {
            // A bare "type" at the end clears the search box. Two letters ("ra") leave all 17
            // rows, three letters ("rai") leave only Rain, refresh keeps that filter, and clearing
            // brings back 17.
            var output = Phone.Run("type ra; type rai; refresh; type");
            Assert.Equal(17, Regex.Matches(Phone.Screen(output, "type ra"), "\n  - ").Count);
            // Assert.Single with a predicate checks that exactly one row line exists and returns
            // it for the comparison.
            Assert.Equal("  - Rain | Offline | picture", Assert.Single(Phone.Screen(output, "type rai").Split('\n'), line => line.StartsWith("  - ")));
            Assert.Equal("  - Rain | Offline | picture", Assert.Single(Phone.Screen(output, "refresh").Split('\n'), line => line.StartsWith("  - ")));
            Assert.Equal(17, Regex.Matches(Phone.Screen(output), "\n  - ").Count);
        }

        [Fact]
        public void OnlineCatalogue_ServerCategoriesAsTabs()
        {
            // Online, the tabs come from the server's categories and sit between Favorites and
            // Settings.
            var screen = Phone.Screen(Phone.Run("tab Lullaby", online: true));
            Assert.Contains("tabs: Favorites | Classical | [Lullaby] | Relaxing | Settings", screen);
            Assert.Contains("  - Hush Little Baby | Online | http://sleepybaby.example/images/HushLittleBaby.png", screen);
        }

        [Fact]
        public void Read_TheDescriptionOfASoundThatHasOne()
        {
            // Screen finds the first "> press i_play.png", which belongs to Twinkle Little Star, a
            // sound with no description, so it shows no read button; Hush Little Baby has one.
            var output = Phone.Run("tab Lullaby; tap Twinkle Little Star; press i_play.png; press i_stop.png; tap Hush Little Baby; press i_play.png; press i_read.png; back", online: true);
            Assert.DoesNotContain("[i_read.png]", Phone.Screen(output, "press i_play.png"));
            // Screen cuts from "==== " up to the closing "\n====\n", so the whole description page
            // is compared exactly.
            Assert.Equal("==== SleepyBaby ====\nAn old lullaby\nA soft voice sings the old lullaby over a slow guitar.", Phone.Screen(output, "press i_read.png"));
            Assert.Contains("[Lullaby]", Phone.Screen(output, "back"));
        }

        [Fact]
        public void Play_PauseByAnotherRow_Resume_AndTheCountdownStopsIt()
        {
            // Timeline: Rain gets a 5-minute countdown (300 s), so after 30 s it shows 00:04:30.
            // Tapping Fan while Rain plays only toasts and pauses Rain, and play resumes Rain: 270
            // − 269 leaves 00:00:01, and two more seconds stop it. Fan, and then Rain, each start
            // a fresh 300 s countdown.
            var output = Phone.Run("tap Rain; step 0; press i_play.png; wait 30; tap Fan; press i_play.png; wait 269; wait 2; tap Fan; press i_play.png; wait 20; press i_stop.png; tap Rain; press i_play.png; wait 10");
            Assert.Contains("stepper: 5 (tint #FF4682B4)", Phone.Screen(output, "step 0"));
            Assert.Contains("> press i_play.png\nsound: playing Rain.mp3\n", output);
            Assert.Contains("[i_pause.png]", Phone.Screen(output, "press i_play.png"));
            Assert.Contains("Rain\n00:04:30", Phone.Screen(output, "wait 30"));
            Assert.Contains("> tap Fan\ntoast: A sound is playing, stop it first\nsound: paused Rain.mp3\n", output);
            Assert.Contains("Rain\n00:00:01", Phone.Screen(output, "wait 269"));
            Assert.Contains("> wait 2\nsound: stopped Rain.mp3\n", output);
            // The trailing "\n" makes Screen match the "> wait 2" command itself; without it, the
            // earlier "> wait 269" would match first.
            Assert.DoesNotContain("[i_stop.png]", Phone.Screen(output, "wait 2\n"));
            Assert.Contains("Fan\n00:04:40", Phone.Screen(output, "wait 20"));
            // After Fan is stopped, Rain starts again from the full countdown: 300 − 10 =
            // 00:04:50.
            Assert.Contains("Rain\n00:04:50", Phone.Screen(output, "wait 10"));
        }

        [Fact]
        public void Favourites_AddListSearchKeepAndRemove()
        {
            // The same data folder is passed to both runs, so the favourite saved in the first run
            // is there in the second.
            var data = Phone.NewData();
            var output = Phone.Run("tap Rain; press i_play.png; press i_favorite1.png; press i_stop.png; tab Favorites; refresh; type Rai; type Fan", data: data);
            Assert.Contains("> press i_favorite1.png\ntoast: Added to favorites\n", output);
            Assert.Contains("[i_favorite2.png]", Phone.Screen(output, "press i_favorite1.png"));
            // Switching to Favorites does not yet list the new favourite; it shows only after the
            // refresh.
            Assert.DoesNotContain("- Rain", Phone.Screen(output, "tab Favorites"));
            Assert.Contains("# White Noise\n  - Rain | Offline", Phone.Screen(output, "refresh"));
            Assert.Contains("- Rain", Phone.Screen(output, "type Rai"));
            // Fan is not a favourite, so searching the Favorites tab for it leaves no rows.
            Assert.DoesNotContain("- ", Phone.Screen(output, "type Fan"));

            // Second run over the same data: the favourite survived the restart, and pressing the
            // filled heart removes it.
            output = Phone.Run("tab Favorites; refresh; tab White Noise; tap Rain; press i_play.png; press i_favorite2.png; press i_stop.png; tab Favorites; refresh", data: data);
            Assert.Contains("- Rain", Phone.Screen(output, "refresh"));
            Assert.Contains("> press i_favorite2.png\ntoast: Removed from favorites\n", output);
            Assert.DoesNotContain("- Rain", Phone.Screen(output));
        }

        [Fact]
        public void LikeAndUnlike_ThankedWhenSaved_ElevenASession()
        {
            // Six like/unlike pairs make 12 presses, but only 11 thank-you toasts are expected in
            // one session.
            var presses = string.Concat(Enumerable.Repeat("; press i_like.png; press i_unlike.png", 6));
            var output = Phone.Run("tab Relaxing; tap Zen Music; press i_play.png" + presses, online: true);
            Assert.Contains("> press i_like.png\ntoast: Thank you for your feedback\n", output);
            Assert.Contains("> press i_unlike.png\ntoast: Thank you for your feedback\n", output);
            Assert.Equal(11, Count(output, "toast: Thank you for your feedback"));
        }

        [Fact]
        public void Download_SavesUnderTheProduct_AndAnOfflineSoundFails()
        {
            var data = Phone.NewData();
            // Online the interstitial comes every third time: the start, the tab, then this press.
            var output = Phone.Run("tab Relaxing; tap Zen Music; press i_play.png; press i_download.png; press i_download.png", online: true, data: data);
            // The first download press is taken by the interstitial; the second one does the
            // download.
            Assert.Contains("> press i_download.png\nad: interstitial ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX\n", output);
            // "====" directly after the two toasts means nothing else is printed between the
            // download and the next screen.
            Assert.Contains("> press i_download.png\ntoast: Download started\ntoast: Download complete\n====", output);
            // The file lands under storage/Download/sleepybabypro inside the run's data folder.
            Assert.True(File.Exists(Path.Combine(data, "storage", "Download", "sleepybabypro", "ZenMusic.mp3")));

            // Offline run with fresh data: the download starts but ends with the permissions
            // toast.
            output = Phone.Run("tap Rain; press i_play.png; press i_download.png");
            Assert.Contains("> press i_download.png\ntoast: Download started\ntoast: Please Check Settings > Apps > Permissions\n", output);
        }

        [Fact]
        public void Xuzzle_ATileBesideTheGapMoves_AndRandomizeShuffles()
        {
            // Opening shows the solved board. 12 sits beside the gap and slides into it; 1 is not
            // beside the gap, so pressing it leaves the board as it was.
            var output = Phone.Run("tap Rain; press i_play.png; press i_xuzzle.png; press 12; press 1; press Randomize; back");
            const string solved = "[9] [10] [11] [12]\n[13] [14] [15] [ ]";
            const string moved = "[1] [2] [3] [4]\n[5] [6] [7] [8]\n[9] [10] [11] [ ]\n[13] [14] [15] [12]\n[Randomize]";
            Assert.Contains(solved, Phone.Screen(output, "press i_xuzzle.png"));
            Assert.Contains(moved, Phone.Screen(output, "press 12"));
            Assert.Contains(moved, Phone.Screen(output, "press 1"));
            var shuffled = Phone.Screen(output, "press Randomize");
            Assert.DoesNotContain(moved, shuffled);
            // A shuffle must still show 15 numbered tiles, with one gap.
            Assert.Equal(15, Regex.Matches(shuffled, @"\[\d+\]").Count);
            Assert.Contains("[i_xuzzle.png]", Phone.Screen(output, "back"));
        }

        [Fact]
        public void Ads_BannerOnSoundPages_InterstitialEveryThirdAppearanceOrStop()
        {
            // Only two interstitials are expected: one on the tab Classical appearance and one
            // when the sound is stopped.
            var output = Phone.Run("tab Lullaby; tab Classical; tab Relaxing; tab Lullaby; tap Hush Little Baby; press i_play.png; press i_stop.png", online: true);
            Assert.Contains("[AdView]", Phone.Screen(output));
            Assert.Contains("ad: banner ca-app-pub-0000000000000000/0000000000", output);
            Assert.Contains("> tab Classical\nad: interstitial", output);
            Assert.Contains("> press i_stop.png\nsound: stopped http://sleepybaby.example/sounds/HushLittleBaby.mp3\nad: interstitial", output);
            Assert.Equal(2, Count(output, "ad: interstitial ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX"));
        }

        [Fact]
        public void Language_ReloadsTheCatalogueAndMenu_AndIsKeptThroughARestart()
        {
            var data = Phone.NewData();
            // Picking Español reloads the catalogue in Spanish; the picker first showed English as
            // selected.
            var output = Phone.Run("tab Settings; pick Español", online: true, data: data);
            Assert.Contains("picker: English (English, Español,", Phone.Screen(output, "tab Settings"));
            // Category tab names are translated while the Favorites and Settings labels stay as
            // they were.
            Assert.Contains("tabs: Favorites | [Canciones De Cuna] | Clásica | Relajante | Settings", Phone.Screen(output, "pick Español"));

            // Second run over the same data: the Spanish language is kept through the restart.
            output = Phone.Run("tab Relajante; tab Settings", online: true, data: data);
            Assert.Contains("  - Piano Relajante | En línea", Phone.Screen(output, "tab Relajante"));
            Assert.Contains("picker: Español (", Phone.Screen(output, "tab Settings"));
        }

        [Fact]
        public void Quit_StopsTheBackgroundSoundService()
        {
            var output = Phone.Run("tap Rain; press i_play.png; quit");
            // Quitting must leave the stop line as the very last output, after the final screen.
            Assert.EndsWith("====\nsound: stopped Rain.mp3\n", output);
        }
    }
}
