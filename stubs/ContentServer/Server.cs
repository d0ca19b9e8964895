// Stand-in for the app's content server: HTTP on 127.0.0.1, one route per NetworkManager method,
// replies computed from the data folder and from what earlier requests stored in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace ContentServer
{
    /// <summary>
    /// The content server replacement. Every reply is JSON
    /// <c>{"header":{"retStatus":200,"retMessage":"ok"},"body":{...}}</c>; a request that names nothing
    /// known, lacks an argument or needs a login gets HTTP 404/400/401 with
    /// <c>{"header":{"retStatus":N,"retMessage":"..."}}</c>, so the client's WWW reports an error.
    /// Image, video and live paths in the data are written relative ("/img/x.png") and answered
    /// absolute, from the Host the request came to; only the paths the data names are served (a
    /// blank image, an empty stream), any other path is a 404. A reply holds only the fields the
    /// game's parsers read.
    /// </summary>
    public class Server
    {
        public const int DefaultPort = 8765;
        /// <summary>Films per page of getClassList (the client shows them as three pages of six).</summary>
        public const int ClassPageSize = 18;

        readonly ContentData data;
        readonly int requestedPort;
        readonly Dictionary<string, Func<Args, JsonObject>> routes;
        readonly object gate = new object();
        HttpListener listener;
        Thread thread;

        // Stored state, per user id where it belongs to an account.
        readonly Dictionary<string, List<HistoryEntry>> history = new Dictionary<string, List<HistoryEntry>>();
        readonly Dictionary<string, List<string>> favourites = new Dictionary<string, List<string>>();
        readonly Dictionary<string, List<Barrage>> sentBarrages = new Dictionary<string, List<Barrage>>();
        readonly Dictionary<string, int> barrageCounts = new Dictionary<string, int>();
        readonly HashSet<string> follows = new HashSet<string>();
        readonly Dictionary<string, long> playCounts = new Dictionary<string, long>();
        readonly Dictionary<string, long[]> balances = new Dictionary<string, long[]>();

        static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        class HistoryEntry
        {
            public string MovieId;
            public long Time;
            public long TotalTime;
        }

        public Server(string dataDir, int port = DefaultPort)
        {
            data = ContentData.Load(dataDir);
            requestedPort = port;
            routes = new Dictionary<string, Func<Args, JsonObject>>
            {
                { "getHomePageData", GetHomePageData },
                { "getClassList", GetClassList },
                { "getHistoryList", GetHistoryList },
                { "getCollectionList", GetCollectionList },
                { "addCollection", AddCollection },
                { "delCollection", DelCollection },
                { "startPlayMovie", StartPlayMovie },
                { "startPlayMovieByType", StartPlayMovieByType },
                { "uploadPlayCount", UploadPlayCount },
                { "uploadHistory", UploadHistory },
                { "getMovieInfo", GetMovieInfo },
                { "getBarrage", GetBarrage },
                { "SetBarrage", SetBarrage },
                { "CheckFollow", CheckFollow },
                { "FollowAnchor", FollowAnchor },
                { "DeleteFollow", DeleteFollow },
                { "CheckBalance", CheckBalance },
                { "GetRoomList", GetRoomList },
                { "GetUserList", GetUserList },
                { "GetShortMessage", GetShortMessage },
                { "GetGiftList", GetGiftList },
                { "GiftRank", GiftRank },
            };
        }

        public int Port { get; private set; }

        public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

        #region start and stop
        /// <summary>Starts listening on 127.0.0.1 and returns the port (a free one when the port asked is 0).</summary>
        public int Start()
        {
            for (int attempt = 0; ; attempt++)
            {
                int port = requestedPort != 0 ? requestedPort : FreePort();
                var l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    l.Start();
                }
                catch (HttpListenerException)
                {
                    l.Close();
                    if (requestedPort != 0 || attempt >= 9)
                        throw;
                    continue;
                }
                listener = l;
                Port = port;
                break;
            }
            thread = new Thread(Loop) { IsBackground = true, Name = "ContentServer" };
            thread.Start();
            return Port;
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l != null)
            {
                try { l.Stop(); } catch (ObjectDisposedException) { }
                l.Close();
            }
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(2000);
            thread = null;
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
        #endregion

        #region test access
        /// <summary>
        /// Sets an account's balance. For tests only: no route, option or data file reaches it, so
        /// outside a test every balance is 0.
        /// </summary>
        public void SetBalance(string userId, long account, long beam)
        {
            lock (gate)
                balances[userId] = new[] { account, beam };
        }
        #endregion

        #region http
        void Loop()
        {
            while (true)
            {
                var l = listener;
                if (l == null)
                    return;
                HttpListenerContext context;
                try
                {
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Handle(context);
                }
                catch (Exception)
                {
                    // the client went away; nothing to answer
                }
            }
        }

        void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            string path = context.Request.Url.AbsolutePath;
            string origin = context.Request.Url.GetLeftPart(UriPartial.Authority);

            if (data.Names(path))
            {
                // The streams are not real: the player stand-ins never fetch them.
                if (path.StartsWith("/img/"))
                    Send(response, 200, "image/png", BlankPng.Bytes);
                else
                    Send(response, 200, path.StartsWith("/video/") ? "video/mp4" : "video/x-flv", new byte[0]);
                return;
            }

            int status = 200;
            JsonObject reply;
            Func<Args, JsonObject> route;
            if (!routes.TryGetValue(path.TrimStart('/'), out route))
            {
                status = 404;
                reply = Error(404, "unknown route " + path);
            }
            else
            {
                try
                {
                    lock (gate)
                        reply = Ok(route(new Args(context.Request.Url.Query, origin)));
                }
                catch (ApiError e)
                {
                    status = e.Status;
                    reply = Error(e.Status, e.Message);
                }
                catch (Exception e)
                {
                    status = 500;
                    reply = Error(500, e.GetType().Name + ": " + e.Message);
                }
            }
            Send(response, status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(reply.ToJsonString(WriteOptions)));
        }

        static void Send(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.OutputStream.Close();
        }

        static JsonObject Ok(JsonObject whole)
        {
            var reply = new JsonObject { ["header"] = new JsonObject { ["retStatus"] = 200, ["retMessage"] = "ok" } };
            foreach (var pair in whole.ToList())
            {
                whole.Remove(pair.Key);
                reply[pair.Key] = pair.Value;
            }
            return reply;
        }

        static JsonObject Error(int status, string message)
        {
            return new JsonObject { ["header"] = new JsonObject { ["retStatus"] = status, ["retMessage"] = message } };
        }

        class ApiError : Exception
        {
            public readonly int Status;

            public ApiError(int status, string message) : base(message)
            {
                Status = status;
            }
        }

        /// <summary>The query string of a request, and the origin its absolute URLs are written with.</summary>
        class Args
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();
            readonly string origin;

            public Args(string query, string origin)
            {
                this.origin = origin;
                foreach (string part in query.TrimStart('?').Split('&'))
                {
                    if (part.Length == 0)
                        continue;
                    int eq = part.IndexOf('=');
                    string key = Uri.UnescapeDataString((eq < 0 ? part : part.Substring(0, eq)).Replace('+', ' '));
                    string value = eq < 0 ? "" : Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
                    values[key] = value;
                }
            }

            public string Optional(string name)
            {
                string v;
                return values.TryGetValue(name, out v) ? v : "";
            }

            public string Required(string name)
            {
                string v = Optional(name);
                if (v.Length == 0)
                    throw new ApiError(400, "missing argument " + name);
                return v;
            }

            public long Number(string name)
            {
                long n;
                if (!long.TryParse(Required(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                    throw new ApiError(400, "argument " + name + " is not a number");
                return n;
            }

            public double Real(string name)
            {
                double n;
                if (!double.TryParse(Required(name), NumberStyles.Float, CultureInfo.InvariantCulture, out n))
                    throw new ApiError(400, "argument " + name + " is not a number");
                return n;
            }

            /// <summary>The account the request is made for: "userid" must be given (a logged-in user).</summary>
            public string User()
            {
                string user = Optional("userid");
                if (user.Length == 0)
                    throw new ApiError(401, "not logged in");
                return user;
            }

            public string Abs(string path)
            {
                return string.IsNullOrEmpty(path) || !path.StartsWith("/") ? (path ?? "") : origin + path;
            }
        }
        #endregion

        #region lookups
        Movie KnownMovie(Args a)
        {
            string id = a.Required("id");
            Movie m = data.Movie(id);
            if (m == null)
                throw new ApiError(404, "unknown movie " + id);
            return m;
        }

        Anchor KnownAnchor(Args a)
        {
            string id = a.Required("anchorid");
            Anchor anchor = data.Anchor(id);
            if (anchor == null)
                throw new ApiError(404, "unknown anchor " + id);
            return anchor;
        }

        Room KnownRoom(Args a)
        {
            string id = a.Required("roomid");
            Room room = data.Room(id);
            if (room == null)
                throw new ApiError(404, "unknown room " + id);
            return room;
        }

        long PlayNum(Movie m)
        {
            long n;
            return m.PlayNum + (playCounts.TryGetValue(m.Id, out n) ? n : 0);
        }

        static List<T> ListOf<T>(Dictionary<string, List<T>> dic, string key)
        {
            List<T> list;
            if (!dic.TryGetValue(key, out list))
            {
                list = new List<T>();
                dic[key] = list;
            }
            return list;
        }

        static int Int(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }
        #endregion

        #region films: lists
        /// <summary>
        /// body.movieList: the featured films (VideoListModule.AnalyzeSelectVideoData); rectype only
        /// where the data gives one (the client takes "movie" for none).
        /// </summary>
        JsonObject GetHomePageData(Args a)
        {
            var list = new JsonArray();
            foreach (Movie m in data.Movies.Where(m => m.Featured))
            {
                var entry = new JsonObject
                {
                    ["id"] = m.Id,
                    ["chinesename"] = m.Name,
                    ["pptvmovieid"] = "",
                    ["createtime"] = m.CreateTime,
                    ["datatype"] = m.Type,
                    ["web_url"] = "",
                    ["type"] = m.Type,
                    ["isborder"] = 0,
                    ["isover"] = Int(m.IsOver),
                    ["is3d"] = Int(m.Is3d),
                    ["ishd"] = m.IsHd,
                    ["isInteractived"] = false,
                    ["movie_definition"] = m.Definition,
                    ["images"] = a.Abs(m.Image),
                    ["crossimages"] = a.Abs(m.CrossImage),
                    ["playnum"] = PlayNum(m).ToString(CultureInfo.InvariantCulture),
                    ["recommend"] = 1,
                };
                if (m.Rectype != null)
                    entry["rectype"] = m.Rectype;
                list.Add(entry);
            }
            return new JsonObject { ["body"] = new JsonObject { ["movieList"] = list } };
        }

        /// <summary>
        /// body.movieList and page.count for a class of the 3D (flag "-1") or panorama (flag "1")
        /// catalogue, 18 films a page (VideoListModule.AnalyzeVideoData).
        /// </summary>
        JsonObject GetClassList(Args a)
        {
            string classId = a.Required("classId");
            string flag = a.Required("flag");
            long page = a.Number("page");
            ClassInfo cls = data.Class(classId);
            if (cls == null)
                throw new ApiError(404, "unknown class " + classId);
            if (cls.Flag != flag)
                throw new ApiError(404, "class " + classId + " is not in the catalogue of flag " + flag);
            if (page < 1)
                throw new ApiError(400, "page starts at 1");

            List<Movie> all = data.MoviesOf(cls);
            var list = new JsonArray();
            foreach (Movie m in all.Skip((int)(page - 1) * ClassPageSize).Take(ClassPageSize))
                list.Add(ListEntry(m, a));
            return new JsonObject
            {
                ["body"] = new JsonObject { ["movieList"] = list },
                ["page"] = new JsonObject { ["count"] = all.Count },
            };
        }

        JsonObject ListEntry(Movie m, Args a)
        {
            return new JsonObject
            {
                ["id"] = m.Id,
                ["chinesename"] = m.Name,
                ["classid"] = m.ClassId,
                ["is3d"] = m.Is3d,
                ["isover"] = m.IsOver,
                ["type"] = m.Type,
                ["pptvmovieid"] = "",
                ["movie_definition"] = m.Definition,
                ["images"] = a.Abs(m.Image),
                ["crossimages"] = a.Abs(m.CrossImage),
                ["playnum"] = PlayNum(m).ToString(CultureInfo.InvariantCulture),
            };
        }

        /// <summary>A history or favourites entry: the name is "title", with the watched time (seconds).</summary>
        JsonObject NoteEntry(Movie m, HistoryEntry watched, Args a)
        {
            return new JsonObject
            {
                ["id"] = m.Id,
                ["title"] = m.Name,
                ["is3d"] = m.Is3d,
                ["isover"] = m.IsOver,
                ["type"] = m.Type,
                ["pptvmovieid"] = "",
                ["movie_definition"] = m.Definition,
                ["images"] = a.Abs(m.Image),
                ["crossimages"] = a.Abs(m.CrossImage),
                ["time"] = watched != null ? watched.Time.ToString(CultureInfo.InvariantCulture) : "0",
                ["totaltime"] = watched != null ? watched.TotalTime.ToString(CultureInfo.InvariantCulture) : "0",
            };
        }

        /// <summary>body.noteslist, or "" when there is nothing (the client's "no items" shape).</summary>
        static JsonObject NotesList(JsonArray notes)
        {
            JsonNode list = notes.Count == 0 ? (JsonNode)JsonValue.Create("") : notes;
            return new JsonObject { ["body"] = new JsonObject { ["noteslist"] = list } };
        }
        #endregion

        #region films: history, favourites, play counts
        /// <summary>What uploadHistory stored for the user, the latest first.</summary>
        JsonObject GetHistoryList(Args a)
        {
            string user = a.User();
            var notes = new JsonArray();
            foreach (HistoryEntry h in ListOf(history, user))
                notes.Add(NoteEntry(data.Movie(h.MovieId), h, a));
            return NotesList(notes);
        }

        /// <summary>Stores where the user stopped a film (time and length in seconds).</summary>
        JsonObject UploadHistory(Args a)
        {
            string user = a.User();
            Movie m = KnownMovie(a);
            long time = a.Number("time");
            long total = a.Number("totaltime");
            List<HistoryEntry> list = ListOf(history, user);
            list.RemoveAll(h => h.MovieId == m.Id);
            list.Insert(0, new HistoryEntry { MovieId = m.Id, Time = time, TotalTime = total });
            return new JsonObject();
        }

        /// <summary>The user's favourites, the latest first (with the watched time from the history).</summary>
        JsonObject GetCollectionList(Args a)
        {
            string user = a.User();
            List<HistoryEntry> watched = ListOf(history, user);
            var notes = new JsonArray();
            foreach (string id in ListOf(favourites, user))
                notes.Add(NoteEntry(data.Movie(id), watched.FirstOrDefault(h => h.MovieId == id), a));
            return NotesList(notes);
        }

        JsonObject AddCollection(Args a)
        {
            string user = a.User();
            Movie m = KnownMovie(a);
            List<string> list = ListOf(favourites, user);
            list.Remove(m.Id);
            list.Insert(0, m.Id);
            return new JsonObject();
        }

        JsonObject DelCollection(Args a)
        {
            string user = a.User();
            Movie m = KnownMovie(a);
            ListOf(favourites, user).Remove(m.Id);
            return new JsonObject();
        }

        JsonObject UploadPlayCount(Args a)
        {
            Movie m = KnownMovie(a);
            long n;
            playCounts.TryGetValue(m.Id, out n);
            playCounts[m.Id] = n + 1;
            return new JsonObject();
        }
        #endregion

        #region films: play and details
        /// <summary>
        /// body.list (the film's quality types) and body.playurl (the first one's URL), as
        /// VideoPanel.SendPlayerURL reads them.
        /// </summary>
        JsonObject StartPlayMovie(Args a)
        {
            Movie m = KnownMovie(a);
            var list = new JsonArray();
            foreach (PlayUrl p in m.Play)
                list.Add(new JsonObject { ["type"] = p.Type });
            return new JsonObject
            {
                ["body"] = new JsonObject { ["list"] = list, ["playurl"] = a.Abs(m.Play[0].Url) },
            };
        }

        /// <summary>body.playurl of one quality type of the film; a type the film lacks is an error.</summary>
        JsonObject StartPlayMovieByType(Args a)
        {
            Movie m = KnownMovie(a);
            string type = a.Required("type");
            PlayUrl p = m.Play.FirstOrDefault(x => x.Type == type);
            if (p == null)
                throw new ApiError(404, "film " + m.Id + " has no quality type " + type);
            return new JsonObject { ["body"] = new JsonObject { ["playurl"] = a.Abs(p.Url) } };
        }

        /// <summary>
        /// body.movieDetail: the film, its uploader, and as recommendations the other films of its
        /// class, starting with the one after it (NetworkInfobarState.RecommandCallback).
        /// </summary>
        JsonObject GetMovieInfo(Args a)
        {
            Movie m = KnownMovie(a);
            Anchor uploader = data.Anchor(m.Uploader);
            List<Movie> same = data.Movies.Where(x => x.ClassId == m.ClassId).ToList();
            int at = same.IndexOf(m);
            var recommend = new JsonArray();
            for (int i = 1; i < same.Count; i++)
            {
                Movie r = same[(at + i) % same.Count];
                recommend.Add(new JsonObject
                {
                    ["id"] = r.Id,
                    ["title"] = r.Name,
                    ["is3d"] = r.Is3d,
                    ["isover"] = r.IsOver,
                    ["coverurl"] = a.Abs(r.CrossImage),
                    ["coverurl1"] = a.Abs(r.Image),
                    ["recommend"] = r.Definition,
                    ["ishd"] = r.IsHd,
                });
            }
            var detail = new JsonObject
            {
                ["id"] = m.Id,
                ["title"] = m.Name,
                ["summary"] = m.Summary,
                ["web_url"] = "",
                ["coverurl"] = a.Abs(m.CrossImage),
                ["videocount"] = data.Movies.Count(x => x.Uploader == m.Uploader),
                ["userid"] = Int(m.Uploader),
                ["nickname"] = uploader != null ? uploader.Nickname : "",
                ["avatar"] = uploader != null ? a.Abs(uploader.Avatar) : "",
                ["recommendmovie"] = recommend,
            };
            return new JsonObject { ["body"] = new JsonObject { ["movieDetail"] = detail } };
        }
        #endregion

        #region films: barrages
        /// <summary>body.list of the film's barrages (t ms, x/y/z, c text, u user), by time, paged.</summary>
        JsonObject GetBarrage(Args a)
        {
            Movie m = KnownMovie(a);
            long page = a.Number("page");
            long size = a.Number("size");
            if (page < 1 || size < 1)
                throw new ApiError(400, "page and size start at 1");
            List<Barrage> given;
            if (!data.Barrages.TryGetValue(m.Id, out given))
                given = new List<Barrage>();
            List<Barrage> all = given.Concat(ListOf(sentBarrages, m.Id)).OrderBy(b => b.T).ToList();
            var list = new JsonArray();
            foreach (Barrage b in all.Skip((int)Math.Min(int.MaxValue, (page - 1) * size)).Take((int)Math.Min(int.MaxValue, size)))
                list.Add(new JsonObject { ["t"] = b.T, ["x"] = b.X, ["y"] = b.Y, ["z"] = b.Z, ["c"] = b.C, ["u"] = b.U });
            return new JsonObject { ["body"] = new JsonObject { ["list"] = list } };
        }

        /// <summary>
        /// Stores a barrage; body.task tells whether the user's barrage task is complete (the
        /// number of barrages in barrage_task.json) and its beans.
        /// </summary>
        JsonObject SetBarrage(Args a)
        {
            string user = a.User();
            Movie m = KnownMovie(a);
            var b = new Barrage
            {
                X = a.Real("x"),
                Y = a.Real("y"),
                Z = a.Real("z"),
                C = a.Required("content"),
                T = a.Number("time"),
                U = user,
            };
            ListOf(sentBarrages, m.Id).Add(b);
            int n;
            barrageCounts.TryGetValue(user, out n);
            barrageCounts[user] = ++n;
            var task = new JsonObject { ["beanNum"] = data.BarrageTask.BeanNum, ["isComplete"] = n >= data.BarrageTask.Need };
            return new JsonObject { ["body"] = new JsonObject { ["task"] = task } };
        }
        #endregion

        #region follows and balance
        static string FollowKey(string user, Anchor anchor)
        {
            return user + "\n" + anchor.UserId;
        }

        /// <summary>body.retMessage "ok" when the user follows the anchor.</summary>
        JsonObject CheckFollow(Args a)
        {
            string user = a.User();
            Anchor anchor = KnownAnchor(a);
            bool following = follows.Contains(FollowKey(user, anchor));
            return new JsonObject { ["body"] = new JsonObject { ["retMessage"] = following ? "ok" : "not followed" } };
        }

        JsonObject FollowAnchor(Args a)
        {
            string user = a.User();
            Anchor anchor = KnownAnchor(a);
            follows.Add(FollowKey(user, anchor));
            return new JsonObject();
        }

        JsonObject DeleteFollow(Args a)
        {
            string user = a.User();
            Anchor anchor = KnownAnchor(a);
            follows.Remove(FollowKey(user, anchor));
            return new JsonObject();
        }

        /// <summary>body.balance.account (seeds) and beam (sunshine): 0 unless a test set it.</summary>
        JsonObject CheckBalance(Args a)
        {
            string user = a.User();
            long[] b;
            if (!balances.TryGetValue(user, out b))
                b = new long[] { 0, 0 };
            return new JsonObject { ["body"] = new JsonObject { ["balance"] = new JsonObject { ["account"] = b[0], ["beam"] = b[1] } } };
        }
        #endregion

        #region live
        /// <summary>body.list: the rooms with their anchors; online counts the room's users and the anchor.</summary>
        JsonObject GetRoomList(Args a)
        {
            var list = new JsonArray();
            foreach (Room r in data.Rooms)
            {
                Anchor anchor = data.Anchor(r.UserId);
                list.Add(new JsonObject
                {
                    ["id"] = r.Id,
                    ["image"] = a.Abs(r.Image),
                    ["userid"] = Int(r.UserId),
                    ["nickname"] = anchor != null ? anchor.Nickname : "",
                    ["avatar"] = anchor != null ? a.Abs(anchor.Avatar) : "",
                    ["liveURL"] = a.Abs(r.LiveURL),
                    ["level"] = anchor != null ? anchor.Level : 0,
                    ["stat"] = r.Stat,
                    ["online"] = data.UsersOf(r.Id).Count + 1,
                });
            }
            return new JsonObject { ["body"] = new JsonObject { ["list"] = list } };
        }

        /// <summary>
        /// body.data.count (the room's users and the anchor; the client shows count - 1) and
        /// body.data.member (userid, authority; 7 is a guard).
        /// </summary>
        JsonObject GetUserList(Args a)
        {
            Room room = KnownRoom(a);
            List<RoomUser> users = data.UsersOf(room.Id);
            var members = new JsonArray();
            foreach (RoomUser u in users)
                members.Add(new JsonObject { ["userid"] = u.UserId, ["authority"] = u.Authority });
            return new JsonObject
            {
                ["body"] = new JsonObject { ["data"] = new JsonObject { ["count"] = users.Count + 1, ["member"] = members } },
            };
        }

        /// <summary>body.quick_reply (the room's short messages) and body.anchorInfo.authority (the asking user's authority there, 0 when not listed).</summary>
        JsonObject GetShortMessage(Args a)
        {
            Room room = KnownRoom(a);
            string user = a.Optional("userid");
            List<string> messages;
            if (!data.ShortMessages.TryGetValue(room.Id, out messages))
                messages = new List<string>();
            var quick = new JsonArray();
            foreach (string s in messages)
                quick.Add(s);
            RoomUser me = data.UsersOf(room.Id).FirstOrDefault(u => u.UserId == user);
            return new JsonObject
            {
                ["body"] = new JsonObject
                {
                    ["quick_reply"] = quick,
                    ["anchorInfo"] = new JsonObject { ["authority"] = me != null ? me.Authority : 0 },
                },
            };
        }

        /// <summary>body.product_list: every gift (GiftModel.GetGiftList pages it itself).</summary>
        JsonObject GetGiftList(Args a)
        {
            var list = new JsonArray();
            foreach (Gift g in data.Gifts)
            {
                list.Add(new JsonObject
                {
                    ["gift_id"] = g.GiftId,
                    ["gift_name"] = g.Name,
                    ["gift_price"] = g.Price,
                    ["send_type"] = g.SendType,
                    ["guard"] = g.Guard,
                    ["imageurl"] = a.Abs(g.Image),
                });
            }
            return new JsonObject { ["body"] = new JsonObject { ["product_list"] = list } };
        }

        /// <summary>body.productlist.gift: the anchor's gift rank, the largest total first.</summary>
        JsonObject GiftRank(Args a)
        {
            Anchor anchor = KnownAnchor(a);
            List<RankEntry> rank;
            if (!data.GiftRank.TryGetValue(anchor.UserId, out rank))
                rank = new List<RankEntry>();
            var list = new JsonArray();
            foreach (RankEntry e in rank.OrderByDescending(e => e.TotalAccount))
            {
                list.Add(new JsonObject
                {
                    ["username"] = e.Username,
                    ["useravatar"] = a.Abs(e.UserAvatar),
                    ["level"] = e.Level,
                    ["totalaccount"] = e.TotalAccount,
                    ["medal"] = e.Medal,
                });
            }
            return new JsonObject { ["body"] = new JsonObject { ["productlist"] = new JsonObject { ["gift"] = list } } };
        }
        #endregion
    }
}
