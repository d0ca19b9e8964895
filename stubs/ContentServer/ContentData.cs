// Stand-in for the app's content server: the records read from the data folder (data/*.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace ContentServer
{
    public class ClassInfo
    {
        public string ClassId { get; set; }
        /// <summary>"-1" for the 3D catalogue, "1" for the panorama catalogue (the flag getClassList sends).</summary>
        public string Flag { get; set; }
        public string Name { get; set; }
        /// <summary>The "全部" tab: every film of its catalogue.</summary>
        public bool All { get; set; }
    }

    public class PlayUrl
    {
        public string Type { get; set; }
        public string Url { get; set; }
    }

    public class Movie
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ClassId { get; set; }
        public string Is3d { get; set; }
        public string IsOver { get; set; }
        public string Is180 { get; set; }
        public string Type { get; set; }
        public string Definition { get; set; }
        public bool IsHd { get; set; }
        public long PlayNum { get; set; }
        public string CreateTime { get; set; }
        public string Uploader { get; set; }
        public bool Featured { get; set; }
        /// <summary>The featured tile's kind (getHomePageData's rectype): "movie" opens the player; none is sent when the data gives none.</summary>
        public string Rectype { get; set; }
        public string Summary { get; set; }
        /// <summary>Play URLs per quality type; the first one is played by default.</summary>
        public List<PlayUrl> Play { get; set; } = new List<PlayUrl>();

        public string Image { get { return "/img/m" + Id + ".png"; } }
        public string CrossImage { get { return "/img/m" + Id + "_cross.png"; } }
    }

    public class Anchor
    {
        public string UserId { get; set; }
        public string Nickname { get; set; }
        public string Avatar { get; set; }
        public int Level { get; set; }
    }

    public class Room
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string Image { get; set; }
        public string LiveURL { get; set; }
        public int Stat { get; set; }
    }

    public class RoomUser
    {
        public string UserId { get; set; }
        public int Authority { get; set; }
    }

    public class Gift
    {
        public int GiftId { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        /// <summary>"1" is paid from the account (seeds), anything else from beams (sunshine).</summary>
        public string SendType { get; set; }
        /// <summary>"2" is for guards only.</summary>
        public string Guard { get; set; }
        public string Image { get; set; }
    }

    public class RankEntry
    {
        public string Username { get; set; }
        public string UserAvatar { get; set; }
        public int Level { get; set; }
        public long TotalAccount { get; set; }
        public bool Medal { get; set; }
    }

    public class Barrage
    {
        public long T { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public string C { get; set; }
        public string U { get; set; }
    }

    public class BarrageTask
    {
        /// <summary>Barrages a user must send to complete the task.</summary>
        public int Need { get; set; }
        public int BeanNum { get; set; }
    }

    /// <summary>Everything in the data folder, read once when the server starts.</summary>
    public class ContentData
    {
        public List<ClassInfo> Classes;
        public List<Movie> Movies;
        public List<Anchor> Anchors;
        public List<Room> Rooms;
        public Dictionary<string, List<RoomUser>> RoomUsers;
        public Dictionary<string, List<string>> ShortMessages;
        public List<Gift> Gifts;
        public Dictionary<string, List<RankEntry>> GiftRank;
        public Dictionary<string, List<Barrage>> Barrages;
        public BarrageTask BarrageTask;

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public static ContentData Load(string dir)
        {
            var data = new ContentData
            {
                Classes = Read<List<ClassInfo>>(dir, "classes.json"),
                Movies = Read<List<Movie>>(dir, "movies.json"),
                Anchors = Read<List<Anchor>>(dir, "anchors.json"),
                Rooms = Read<List<Room>>(dir, "rooms.json"),
                RoomUsers = Read<Dictionary<string, List<RoomUser>>>(dir, "room_users.json"),
                ShortMessages = Read<Dictionary<string, List<string>>>(dir, "short_messages.json"),
                Gifts = Read<List<Gift>>(dir, "gifts.json"),
                GiftRank = Read<Dictionary<string, List<RankEntry>>>(dir, "gift_rank.json"),
                Barrages = Read<Dictionary<string, List<Barrage>>>(dir, "barrages.json"),
                BarrageTask = Read<BarrageTask>(dir, "barrage_task.json"),
            };
            foreach (var m in data.Movies)
            {
                if (data.Class(m.ClassId) == null || data.Class(m.ClassId).All)
                    throw new InvalidDataException("movies.json: film " + m.Id + " names class " + m.ClassId + ", which classes.json lacks");
                if (m.Play.Count == 0)
                    throw new InvalidDataException("movies.json: film " + m.Id + " has no play URL");
            }
            return data;
        }

        static T Read<T>(string dir, string name)
        {
            string path = Path.Combine(dir, name);
            return JsonSerializer.Deserialize<T>(File.ReadAllText(path), Options);
        }

        public ClassInfo Class(string classId)
        {
            return Classes.FirstOrDefault(c => c.ClassId == classId);
        }

        public Movie Movie(string id)
        {
            return Movies.FirstOrDefault(m => m.Id == id);
        }

        public Anchor Anchor(string userId)
        {
            return Anchors.FirstOrDefault(a => a.UserId == userId);
        }

        public Room Room(string id)
        {
            return Rooms.FirstOrDefault(r => r.Id == id);
        }

        /// <summary>The films of a class, in data order; an "all" class holds every film of its catalogue.</summary>
        public List<Movie> MoviesOf(ClassInfo cls)
        {
            if (cls.All)
                return Movies.Where(m => Class(m.ClassId).Flag == cls.Flag).ToList();
            return Movies.Where(m => m.ClassId == cls.ClassId).ToList();
        }

        /// <summary>Whether an image, video or live path ("/img/x.png") is one the data names.</summary>
        public bool Names(string path)
        {
            return Movies.Any(m => m.Image == path || m.CrossImage == path || m.Play.Any(p => p.Url == path))
                || Anchors.Any(a => a.Avatar == path)
                || Rooms.Any(r => r.Image == path || r.LiveURL == path)
                || Gifts.Any(g => g.Image == path)
                || GiftRank.Values.Any(rank => rank.Any(e => e.UserAvatar == path));
        }

        public List<RoomUser> UsersOf(string roomId)
        {
            List<RoomUser> users;
            return RoomUsers.TryGetValue(roomId, out users) ? users : new List<RoomUser>();
        }
    }
}
