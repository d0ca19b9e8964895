using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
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
    [Collection("Engine")]
    public class StartTests
    {
        const float FrameTime = 1f / 60f;

        [Fact]
        public void MainPageGetsTheFeaturedTilesAndTheBackKeyLeavesUnity()
        {
            Engine.Reset();
            ContentServer.Server server = new ContentServer.Server(RepoPath(Path.Combine("stubs", "ContentServer", "data")), 0);
            server.Start();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                HostSettings.Load(RepoPath(Path.Combine("app", "host.json")));
                NetworkManager.ServerUrl = server.BaseUrl;
                SceneBuilder.Build();
                Engine.Step(FrameTime);

                Assert.True(Engine.SendMessage("VELTATIAManager", "SendScreenOrientation", "0"));

                MainPagePanel mainPage = SingletonManager<PanelManager>.Instance.GetPanel<MainPagePanel>(PanelType.MainPgePanel);
                List<string> expected = FeaturedNames(server.BaseUrl).Take(mainPage.selectItems.Length).ToList();
                Assert.NotEmpty(expected);
                Material fade = SingletonManager<VeltaTiaResourceManager>.Instance.GvrUnlitTexture;

                // Bounded: the featured list and the fade (50 frames) both within 10 s.
                for (int frame = 0; frame < 600 && !(Names(mainPage).SequenceEqual(expected) && fade.GetFloat("_darkness") >= 1f); frame++)
                {
                    Engine.Step(FrameTime);
                    Thread.Sleep(15);
                }

                Assert.True(mainPage.gameObject.activeInHierarchy);
                Assert.Equal(expected, Names(mainPage));
                Assert.Equal(1f, fade.GetFloat("_darkness"));
                Assert.Contains("[host] UnityInitDone()", output.ToString());

                // The screen as the start's `show` prints it: the tiles' names.
                StringWriter screen = new StringWriter();
                new Commands(screen).Execute("show PanelManager/MainPagePanel/SelectedPanel", 0);
                foreach (string name in expected)
                {
                    Assert.Contains("movieName  \"" + name + "\"", screen.ToString());
                }

                Engine.PressKey(KeyCode.Escape);
                Engine.Step(FrameTime);
                Assert.Contains("[host] exitUnity()", output.ToString());
            }
            finally
            {
                Console.SetOut(console);
                server.Stop();
                Engine.Reset();
            }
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

        /// <summary>
        /// A path of the repository (this file is tests/VeltaTia.Tests/StartTests.cs).
        /// </summary>
        static string RepoPath(string relative, [CallerFilePath] string thisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", relative));
        }
    }
}
