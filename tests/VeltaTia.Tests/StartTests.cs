using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;
using VeltaTia.App;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// The start as app/start.sh runs it: the scene from the start's builder, the host settings of
    /// app/host.json, the content server replacement (in-process, on a free port). The host opens
    /// the main page (SendScreenOrientation 0): it fades in and gets the featured tiles; the back
    /// key leaves Unity through the host's exitUnity.
    /// </summary>
    public class StartTests : JobScene
    {
        [Fact]
        public void MainPageGetsTheFeaturedTilesAndTheBackKeyLeavesUnity()
        {
            Boot();
            Message("SendScreenOrientation", "0");

            MainPagePanel mainPage = Panel<MainPagePanel>(PanelType.MainPgePanel);
            List<string> expected = FeaturedNames(server.BaseUrl).Take(mainPage.selectItems.Length).ToList();
            Assert.NotEmpty(expected);
            Material fade = SingletonManager<VeltaTiaResourceManager>.Instance.GvrUnlitTexture;

            // Bounded: the featured list and the fade (50 frames) both within 10 s.
            Until(() => Names(mainPage).SequenceEqual(expected) && fade.GetFloat("_darkness") >= 1f);

            Assert.True(mainPage.gameObject.activeInHierarchy);
            Assert.Equal(expected, Names(mainPage));
            Assert.Equal(1f, fade.GetFloat("_darkness"));
            Assert.Contains("[host] UnityInitDone()", Log);

            // The screen as the start's `show` prints it: the tiles' names.
            StringWriter screen = new StringWriter();
            new Commands(screen).Execute("show PanelManager/MainPagePanel/SelectedPanel", 0);
            foreach (string name in expected)
            {
                Assert.Contains("movieName  \"" + name + "\"", screen.ToString());
            }

            Key(KeyCode.Escape);
            Assert.Contains("[host] exitUnity()", Log);
        }

        static List<string> Names(MainPagePanel mainPage)
        {
            return mainPage.selectItems.Select(item => item.movieName.text).ToList();
        }

        /// <summary>
        /// The featured films the server gives, as the tiles write them (over 10 characters: 10 and
        /// "...").
        /// </summary>
        static IEnumerable<string> FeaturedNames(string baseUrl)
        {
            using (HttpClient client = new HttpClient())
            using (JsonDocument json = JsonDocument.Parse(client.GetStringAsync(baseUrl + "/getHomePageData").Result))
            {
                List<string> names = new List<string>();
                foreach (JsonElement movie in json.RootElement.GetProperty("body").GetProperty("movieList").EnumerateArray())
                {
                    string name = movie.GetProperty("chinesename").GetString();
                    names.Add(name.Length > 10 ? name.Substring(0, 10) + "..." : name);
                }
                return names;
            }
        }
    }
}
