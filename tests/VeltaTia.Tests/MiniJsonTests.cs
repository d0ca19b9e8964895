using System;
using System.Collections.Generic;
using Libs.Utils;
using Xunit;

namespace VeltaTia.Tests
{
    /// <summary>
    /// MiniJson on the reply shapes the parsers read, each value read the way its parser reads it.
    /// </summary>
    public class MiniJsonTests
    {
        [Fact]
        public void RepliesGiveTheTypesTheParsersRead()
        {
            // Featured list (VideoListModule.AnalyzeSelectVideoData): entries cast to
            // Dictionary<string, object>, fields read with Convert.
            var root = MiniJson.Deserialize("{\"body\":{\"movieList\":[{\"id\":12,\"chinesename\":\"海\",\"is3d\":2,\"isover\":\"1\",\"ishd\":true,\"isInteractived\":false,\"recommend\":1,\"playnum\":\"300\"}]}}") as Dictionary<string, object>;
            var body = root["body"] as Dictionary<string, object>;
            foreach (Dictionary<string, object> data in body["movieList"] as List<object>)
            {
                Assert.Equal("12", Convert.ToString(data["id"]));
                Assert.Equal("海", Convert.ToString(data["chinesename"]));
                Assert.Equal(2, Convert.ToInt32(data["is3d"]));
                Assert.Equal(1, Convert.ToInt32(data["isover"]));
                Assert.True(Convert.ToBoolean(data["ishd"]));
                Assert.False(Convert.ToBoolean(data["isInteractived"]));
                Assert.Equal("300", Convert.ToString(data["playnum"]));
            }

            // Balance (UserModel): header status compared as text, amounts with ToInt64.
            root = MiniJson.Deserialize("{\"header\":{\"retStatus\":200},\"body\":{\"balance\":{\"account\":50,\"beam\":0}}}") as Dictionary<string, object>;
            Assert.Equal("200", (root["header"] as Dictionary<string, object>)["retStatus"].ToString());
            var balance = (root["body"] as Dictionary<string, object>)["balance"] as Dictionary<string, object>;
            Assert.Equal(50L, Convert.ToInt64(balance["account"]));

            // Rank (RankModel): medal through ToString then ToBoolean, a missing avatar is null.
            var unit = (MiniJson.Deserialize("[{\"useravatar\":null,\"username\":\"a\",\"level\":3,\"totalaccount\":9000000000,\"medal\":true}]") as List<object>)[0] as Dictionary<string, object>;
            Assert.Null(unit["useravatar"]);
            Assert.Equal(3, Convert.ToInt32(unit["level"]));
            Assert.Equal(9000000000L, Convert.ToInt64(unit["totalaccount"].ToString()));
            Assert.True(Convert.ToBoolean(unit["medal"].ToString()));

            // Barrage (BarrageController): time as long, position as double.
            var barrage = MiniJson.Deserialize("{\"t\":1200,\"x\":0.5,\"y\":-1.25e0,\"z\":3,\"c\":\"hi\\n\\u4f60\",\"u\":\"7\"}") as Dictionary<string, object>;
            Assert.IsType<long>(barrage["t"]);
            Assert.Equal(0.5f, (float)Convert.ToDouble(barrage["x"]));
            Assert.Equal(-1.25f, (float)Convert.ToDouble(barrage["y"]));
            Assert.Equal(3f, (float)Convert.ToDouble(barrage["z"]));
            Assert.Equal("hi\n你", Convert.ToString(barrage["c"]));

            // Movie detail and play reply (NetworkInfobarState, VideoPanel): strings cast directly,
            // JSON null compared with null and read as "" by Convert.ToString.
            var detail = MiniJson.Deserialize("{\"id\":\"5\",\"playurl\":\"http://x/v.mp4\",\"noteslist\":null,\"tags\":[]}") as Dictionary<string, object>;
            Assert.Equal("5", (string)detail["id"]);
            Assert.StartsWith("http", (string)detail["playurl"]);
            Assert.Null(detail["noteslist"]);
            Assert.Equal(string.Empty, Convert.ToString(detail["noteslist"]));
            Assert.Empty(detail["tags"] as List<object>);
        }

        [Fact]
        public void MalformedTextGivesNull()
        {
            Assert.Null(MiniJson.Deserialize(null));
            Assert.Null(MiniJson.Deserialize(""));
            Assert.Null(MiniJson.Deserialize("error"));
            Assert.Null(MiniJson.Deserialize("{\"body\":"));
            Assert.Null(MiniJson.Deserialize("{\"a\":1,}"));
            // A valid reply that is not an object is no Dictionary for the parsers either.
            Assert.Null(MiniJson.Deserialize("[1,2]") as Dictionary<string, object>);
        }
    }
}
