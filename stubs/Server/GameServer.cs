// Stand-in for the game's own server (GameConst's URLs): HTTP on 127.0.0.1 with its own state in memory, answering in the XML the game's parsers read.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Xml.Linq;

namespace Server
{
    public class GameServer : IDisposable
    {
        class User
        {
            public long Id; public string Name; public int Level, Avatar; public string Wishlist = "";
            public HashSet<long> Friends = new HashSet<long>();
        }

        // a wall message, or a request (Item set) for an item of the sender's wishlist
        class Entry
        {
            public long Id, Wall, Sender; public string Text, Item; public int Status; public DateTime Date;
        }

        class Gift { public long Id, Sender, Receiver; public string Item; public int Count; public DateTime Date; }

        readonly object sync = new object();
        readonly Dictionary<long, User> users = new Dictionary<long, User>();
        readonly List<Entry> entries = new List<Entry>();
        readonly List<Gift> gifts = new List<Gift>();
        readonly Dictionary<(long user, int location), int> records = new Dictionary<(long, int), int>();
        readonly List<(string title, string content, DateTime date)> news = new List<(string, string, DateTime)>();
        readonly DateTime bonusStart, bonusEnd, discountStart, discountEnd;
        long nextUserId = 1001, nextId = 1;
        HttpListener listener;

        public int Port { get; private set; }

        // what the game's UNITY_HOST_MAP needs: GameConst's hosts sent here
        public string HostMap => $"game-server.example=127.0.0.1:{Port},stats.game-server.example=127.0.0.1:{Port}";

        // the discount's and the bank bonus's periods: days from now to each one's start and end
        public GameServer(double[] discount, double[] bankBonus)
        {
            AddUser("Watson", 3, 2);
            AddUser("Hudson", 5, 3);
            AddUser("Lestrade", 7, 4);
            DateTime now = DateTime.Now;
            news.Add(("New rooms", "The east wing is open.", now.AddDays(-7)));
            news.Add(("Gifts", "Send your friends the items they wish for.", now.AddDays(-1)));
            discountStart = now.AddDays(discount[0]);
            discountEnd = now.AddDays(discount[1]);
            bonusStart = now.AddDays(bankBonus[0]);
            bonusEnd = now.AddDays(bankBonus[1]);
        }

        // port 0: a free loopback port
        public void Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        public void Dispose() => Stop();

        async Task Loop()
        {
            HttpListener l = listener;
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync(); }
                catch { return; }
                Answer(ctx);
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            string reply;
            int status = 200;
            try
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                lock (sync) reply = Handle(ctx.Request.Url.AbsolutePath, form);
                if (reply == null) { status = 404; reply = "not found"; }
            }
            catch (Exception e)
            {
                status = 500;
                reply = e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static string Date(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        User AddUser(string name, int level, int avatar)
        {
            var u = new User { Id = nextUserId++, Name = name, Level = level, Avatar = avatar };
            users[u.Id] = u;
            return u;
        }

        static XElement UserXml(User u) => new XElement("user", new XAttribute("id", u.Id), new XAttribute("name", u.Name),
            new XAttribute("level", u.Level), new XAttribute("avatar_id", u.Avatar), new XAttribute("wishlist", u.Wishlist));

        XElement EntryXml(Entry e)
        {
            User s = users[e.Sender];
            if (e.Item == null)
                return new XElement("entry", new XAttribute("sender_id", s.Id), new XAttribute("sender_name", s.Name),
                    new XAttribute("sender_level", s.Level), new XAttribute("sender_avatar", s.Avatar),
                    new XAttribute("message_id", e.Id), new XAttribute("text", e.Text));
            return new XElement("request", new XAttribute("id", e.Id), new XAttribute("wall_id", e.Wall), new XAttribute("sender_id", s.Id),
                new XAttribute("item_id", e.Id), new XAttribute("item_game_id", e.Item), new XAttribute("message_id", e.Id),
                new XAttribute("message_text", e.Text), new XAttribute("sender_name", s.Name), new XAttribute("sender_level", s.Level),
                new XAttribute("sender_avatar", s.Avatar), new XAttribute("date", Date(e.Date)), new XAttribute("status", e.Status));
        }

        static long Id(NameValueCollection f, string name) => long.Parse(f[name] ?? "0");

        string Handle(string path, NameValueCollection f)
        {
            switch (path)
            {
                case "/api/base_info.php": return BaseInfo(f);
                case "/api/main.php": return Main(f);
                case "/api/write_record.php": return WriteRecord(f);
                case "/api/read_records.php": return ReadRecords(Id(f, "id"));
                case "/api/top.php": return Top(Id(f, "id"));
                case "/api/bank_bonus_start.php": return Date(bonusStart);
                case "/api/bank_bonus.php": return Date(bonusEnd);
                case "/api/stock_date_start.php": return Date(discountStart);
                case "/api/stock_date.php": return Date(discountEnd);
                case "/time.php": return ((long)(DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds).ToString(CultureInfo.InvariantCulture);
            }
            return null;
        }

        // the player (made on first call, id 0 or unknown) with friends and game info
        string BaseInfo(NameValueCollection f)
        {
            if (!users.TryGetValue(Id(f, "id"), out User u))
                u = AddUser(f["name"] ?? "Player", int.Parse(f["level"] ?? "1"), int.Parse(f["avatar"] ?? "1"));
            return new XElement("base_info", UserXml(u), new XElement("friends", u.Friends.Select(id => UserXml(users[id]))),
                new XElement("game_info", new XAttribute("stock_enabled", 1), new XAttribute("game_version", 1))).ToString();
        }

        string Main(NameValueCollection f)
        {
            const string ok = "<ok/>";
            switch (f["action"])
            {
                case "write_user":
                {
                    User u = users[Id(f, "id")];
                    u.Name = f["name"]; u.Level = int.Parse(f["level"]); u.Avatar = int.Parse(f["avatar"]);
                    return ok;
                }
                case "random_users":
                {
                    User me = users[Id(f, "id")];
                    var others = users.Values.Where(u => u.Id != me.Id && !me.Friends.Contains(u.Id)).OrderBy(u => Random.Shared.Next()).Take(8);
                    return new XElement("random_users", others.Select(UserXml)).ToString();
                }
                case "users":
                {
                    var ids = (f["ids"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse);
                    return new XElement("users", ids.Where(users.ContainsKey).Select(id => UserXml(users[id]))).ToString();
                }
                case "add_friend":
                {
                    long first = Id(f, "first"), second = Id(f, "second");
                    if (first == second || !users.ContainsKey(first) || !users.ContainsKey(second)) return "<users/>";
                    users[first].Friends.Add(second);
                    users[second].Friends.Add(first);
                    return new XElement("users", UserXml(users[second])).ToString();
                }
                case "read_wall":
                {
                    User owner = users[Id(f, "wall_id")];
                    var wall = entries.Where(e => e.Wall == owner.Id).ToList();
                    return new XElement("data",
                        new XElement("wall", new XAttribute("wall_id", owner.Id), new XAttribute("wishlist", owner.Wishlist),
                            wall.Where(e => e.Item == null).Select(EntryXml)),
                        new XElement("requests", wall.Where(e => e.Item != null).Select(EntryXml)),
                        new XElement("friends", owner.Friends.Select(id => UserXml(users[id])))).ToString();
                }
                case "add_wall_message":
                {
                    var e = new Entry { Id = nextId++, Wall = users[Id(f, "wall_id")].Id, Sender = users[Id(f, "sender_id")].Id, Text = f["text"] ?? "", Date = DateTime.Now };
                    entries.Add(e);
                    return new XElement("data", new XElement("wall", new XAttribute("wall_id", e.Wall), EntryXml(e))).ToString();
                }
                case "remove_wall_message":
                    entries.RemoveAll(e => e.Wall == Id(f, "wall_id") && e.Id == Id(f, "message_id"));
                    return ok;
                case "set_completed":
                    foreach (Entry e in entries.Where(e => e.Id == Id(f, "entry_id"))) e.Status = 1;
                    return ok;
                case "write_wishlist":
                {
                    // items newly wished for are asked of every friend on the friend's wall
                    User u = users[Id(f, "id")];
                    var old = u.Wishlist.Split(',', StringSplitOptions.RemoveEmptyEntries);
                    u.Wishlist = f["wishlist"] ?? "";
                    foreach (string item in u.Wishlist.Split(',', StringSplitOptions.RemoveEmptyEntries).Except(old))
                        foreach (long friend in u.Friends)
                            entries.Add(new Entry { Id = nextId++, Wall = friend, Sender = u.Id, Item = item, Text = item, Date = DateTime.Now });
                    return ok;
                }
                case "send_gift":
                    gifts.Add(new Gift { Id = nextId++, Sender = users[Id(f, "sender")].Id, Receiver = users[Id(f, "receiver")].Id,
                        Item = f["item"], Count = int.Parse(f["count"] ?? "1"), Date = DateTime.Now });
                    return ok;
                case "get_gifts":
                    return new XElement("gifts", gifts.Where(g => g.Receiver == Id(f, "id")).Select(g => new XElement("gift",
                        new XAttribute("id", g.Id), new XAttribute("sender", g.Sender), new XAttribute("receiver", g.Receiver),
                        new XAttribute("count", g.Count), new XAttribute("date", Date(g.Date)), new XAttribute("item", g.Item)))).ToString();
                case "take_gift":
                    gifts.RemoveAll(g => g.Receiver == Id(f, "id") && g.Id == Id(f, "gift"));
                    return ok;
                case "take_all_gifts":
                    gifts.RemoveAll(g => g.Receiver == Id(f, "id"));
                    return ok;
                case "news":
                    return new XElement("game_news", news.Select(n => new XElement("news", new XAttribute("title", n.title),
                        new XAttribute("content", n.content), new XAttribute("date", Date(n.date))))).ToString();
            }
            return null;
        }

        // the best count of a user in a room
        string WriteRecord(NameValueCollection f)
        {
            User u = users[Id(f, "id")];
            u.Name = f["name"] ?? u.Name; u.Level = int.Parse(f["level"] ?? u.Level.ToString()); u.Avatar = int.Parse(f["avatar"] ?? u.Avatar.ToString());
            var key = (u.Id, int.Parse(f["location"]));
            records[key] = Math.Max(records.GetValueOrDefault(key), int.Parse(f["count"]));
            return "<ok/>";
        }

        // records of the player and friends, best first
        string ReadRecords(long id)
        {
            var circle = users.TryGetValue(id, out User me) ? me.Friends.Append(id).ToHashSet() : new HashSet<long>();
            return new XElement("records", records.Where(r => circle.Contains(r.Key.user)).OrderByDescending(r => r.Value).Select(r =>
                new XElement("record", new XAttribute("user_id", r.Key.user), new XAttribute("user_name", users[r.Key.user].Name),
                    new XAttribute("location_id", r.Key.location), new XAttribute("avatar", users[r.Key.user].Avatar), new XAttribute("count", r.Value)))).ToString();
        }

        // per room: the best of all users, and the player's count with the place
        string Top(long id)
        {
            XElement Record(long user, int location, int count, int position) => new XElement("record", new XAttribute("user_id", user),
                new XAttribute("location_id", location), new XAttribute("user_name", users[user].Name), new XAttribute("user_level", users[user].Level),
                new XAttribute("user_avatar", users[user].Avatar), new XAttribute("user_count", count), new XAttribute("top_position", position));
            var best = records.GroupBy(r => r.Key.location).Select(g => g.OrderByDescending(r => r.Value).First());
            var mine = records.Where(r => r.Key.user == id);
            return new XElement("records",
                new XElement("all_records", best.Select(r => Record(r.Key.user, r.Key.location, r.Value, 1))),
                new XElement("player_records", mine.Select(r => Record(id, r.Key.location, r.Value,
                    1 + records.Count(o => o.Key.location == r.Key.location && o.Value > r.Value))))).ToString();
        }
    }
}
