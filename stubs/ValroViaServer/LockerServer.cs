/*
 * STUB: a small local stand-in for the outside services the clients call, the ValroVia locker
 * service (login, lockerData, lockerSearch, lockerStats, storage lockerPlay and albumartget) and
 * Amazon's item search (/onca/xml) used for album art. It is not the real service: every reply is
 * computed from its own data file (locker.json) and the request. Track bytes are a few silent MP3
 * frames with an ID3v1 tag naming the track; every image is a blank 1x1 PNG placeholder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ValroViaServer
{
    public class LockerServer : IDisposable
    {
        static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNoAAAAggCBd81ytgAAAABJRU5ErkJggg==");

        readonly HttpListener listener = new HttpListener();
        readonly JObject data;
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        readonly Dictionary<string, List<JObject>> plays = new Dictionary<string, List<JObject>>();
        readonly Random random = new Random();
        int requestCount;

        public string Address { get; private set; }

        /// <summary>Number of requests answered so far.</summary>
        public int RequestCount { get { return requestCount; } }

        public LockerServer(string address, string dataFile)
        {
            data = JObject.Parse(File.ReadAllText(dataFile));
            Address = address;
            listener.Prefixes.Add(address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            Interlocked.Increment(ref requestCount);
            var request = context.Request;
            var query = request.QueryString;
            var baseUrl = request.Url.GetLeftPart(UriPartial.Authority);
            var path = request.Url.AbsolutePath;
            var segments = path.Trim('/').Split('/');
            var sid = query["sid"];
            var user = UserOf(sid);
            try
            {
                if (path == "/api/v1/login")
                {
                    Reply(context, 200, "application/json", Login(query["username"], query["password"]));
                }
                else if (path == "/onca/xml")
                {
                    ItemSearch(context, baseUrl);
                }
                else if (segments[0] == "images" && segments.Length == 2 && Find("albums", "albumId", segments[1]) != null)
                {
                    Reply(context, 200, "image/png", BlankPng);
                }
                else if (user == null)
                {
                    Reply(context, 401, "application/json", Error("Invalid or missing session."));
                }
                else if (path.StartsWith("/api/v1/"))
                {
                    switch (segments[2])
                    {
                        case "lockerData":
                            Reply(context, 200, "application/json", LockerData(query, sid, baseUrl));
                            break;
                        case "lockerSearch":
                            Reply(context, 200, "application/json", LockerSearch(query, sid, baseUrl));
                            break;
                        case "lockerStats":
                            Reply(context, 200, "application/json", LockerStats(query, sid, baseUrl));
                            break;
                        default:
                            Reply(context, 404, "application/json", Error("Unknown operation."));
                            break;
                    }
                }
                else if (segments[0] == "storage" && segments.Length >= 3 && segments[1] == "lockerPlay")
                {
                    LockerPlay(context, segments[2], user);
                }
                else if (segments[0] == "storage" && segments.Length == 3 && segments[1] == "albumartget"
                         && Find("albums", "albumId", segments[2]) != null)
                {
                    Reply(context, 200, "image/png", BlankPng);
                }
                else
                {
                    Reply(context, 404, "application/json", Error("Not found."));
                }
            }
            catch (Exception ex)
            {
                Reply(context, 500, "application/json", Error(ex.Message));
            }
        }

        #region Locker

        string Login(string userName, string password)
        {
            var user = data["users"].FirstOrDefault(u => !string.IsNullOrEmpty(userName)
                && (string)u["userName"] == userName && (string)u["password"] == password);
            if (user == null)
                return Error("Invalid username or password.");

            var sid = Guid.NewGuid().ToString("N");
            lock (sessions)
                sessions[sid] = userName;
            return new JObject { { "status", 1 }, { "session_ID", sid }, { "userName", userName } }.ToString(Formatting.None);
        }

        string LockerData(NameValueCollection query, string sid, string baseUrl)
        {
            var type = query["type"];
            IEnumerable<JObject> items;
            switch (type)
            {
                case "artist":
                    items = Items("artists").Select(Artist);
                    break;
                case "album":
                    items = Items("albums").Where(a => query["artist_id"] == null || (string)a["artistId"] == query["artist_id"])
                        .Select(a => Album(a, sid, baseUrl));
                    break;
                case "track":
                    items = Tracks(query).Select(t => Track(t, sid, baseUrl));
                    break;
                case "playlist":
                    items = Items("playlists").Select(Playlist);
                    break;
                case "video":
                    items = Items("videos").Select(t => Track(t, sid, baseUrl));
                    break;
                default:
                    return Error("Unknown type.");
            }
            return Collection(type, type == "video" ? "trackList" : type + "List", items.ToList());
        }

        IEnumerable<JObject> Tracks(NameValueCollection query)
        {
            var tracks = Items("tracks");
            var playlistId = query["playlist_id"];
            if (playlistId == "RANDOM_TRACKS")
            {
                lock (random)
                    return tracks.OrderBy(t => random.Next()).ToList();
            }
            if (playlistId != null)
            {
                var playlist = Find("playlists", "playlistId", playlistId);
                return playlist == null ? Enumerable.Empty<JObject>()
                    : playlist["trackIds"].Select(id => Find("tracks", "trackId", (string)id));
            }
            return tracks.Where(t => (query["album_id"] == null || (string)t["albumId"] == query["album_id"])
                && (query["artist_id"] == null || (string)Find("albums", "albumId", (string)t["albumId"])["artistId"] == query["artist_id"]));
        }

        string LockerSearch(NameValueCollection query, string sid, string baseUrl)
        {
            var pattern = query["s"] ?? "";
            var type = query["type"];
            Func<JToken, string, bool> matches = (item, field) =>
                ((string)item[field]).IndexOf(pattern, StringComparison.OrdinalIgnoreCase) >= 0;

            var artists = Items("artists").Where(a => matches(a, "artistName")).Select(Artist).ToList();
            var albums = Items("albums").Where(a => matches(a, "albumTitle")).Select(a => Album(a, sid, baseUrl)).ToList();
            var tracks = Items("tracks").Where(t => matches(t, "trackTitle")).Select(t => Track(t, sid, baseUrl)).ToList();

            var result = new JObject
            {
                { "summary", new JObject
                    {
                        { "search", pattern },
                        { "type", type },
                        { "totalResults", new JObject { { "artist", artists.Count }, { "album", albums.Count }, { "track", tracks.Count } } }
                    }
                }
            };
            if (type == null || type == "artist")
                result["artistList"] = new JArray(artists);
            if (type == null || type == "album")
                result["albumList"] = new JArray(albums);
            if (type == null || type == "track")
                result["trackList"] = new JArray(tracks);
            return result.ToString(Formatting.None);
        }

        string LockerStats(NameValueCollection query, string sid, string baseUrl)
        {
            if (query["filter"] != "recently_played" || query["type"] != "track")
                return Error("Unknown statistic.");

            var user = query["user"] ?? UserOf(sid);
            int count;
            if (!int.TryParse(query["count"], out count))
                count = 10;

            List<JObject> played;
            lock (plays)
                played = plays.ContainsKey(user) ? plays[user].AsEnumerable().Reverse().Distinct().Take(count).ToList() : new List<JObject>();
            return Collection("track", "trackList", played.Select(t => Track(t, sid, baseUrl)).ToList());
        }

        void LockerPlay(HttpListenerContext context, string fileKey, string user)
        {
            var track = Items("tracks").Concat(Items("videos")).FirstOrDefault(t => (string)t["trackFileKey"] == fileKey);
            if (track == null)
            {
                Reply(context, 404, "application/json", Error("No such file."));
                return;
            }

            lock (plays)
            {
                if (!plays.ContainsKey(user))
                    plays[user] = new List<JObject>();
                plays[user].Add(track);
            }
            Reply(context, 200, "audio/mpeg", TrackBytes(track));
        }

        /// <summary>Twenty silent MPEG-1 layer III frames (128 kbps, 44.1 kHz) and an ID3v1 tag.</summary>
        byte[] TrackBytes(JObject track)
        {
            var album = Find("albums", "albumId", (string)track["albumId"]);
            var bytes = new List<byte>();
            for (int i = 0; i < 20; i++)
            {
                var frame = new byte[417];
                frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x00;
                bytes.AddRange(frame);
            }
            bytes.AddRange(Encoding.ASCII.GetBytes("TAG"));
            foreach (var field in new[] { (string)track["trackTitle"], ArtistName(album), (string)album["albumTitle"] })
                bytes.AddRange(Encoding.ASCII.GetBytes(field.PadRight(30, '\0').Substring(0, 30)));
            bytes.AddRange(Encoding.ASCII.GetBytes(((string)album["albumYear"] ?? "").PadRight(4, '\0')));
            bytes.AddRange(new byte[31]);
            return bytes.ToArray();
        }

        JObject Artist(JObject artist)
        {
            var albums = Items("albums").Where(a => (string)a["artistId"] == (string)artist["artistId"]).ToList();
            var tracks = Items("tracks").Where(t => albums.Any(a => (string)a["albumId"] == (string)t["albumId"])).ToList();
            var result = (JObject)artist.DeepClone();
            result["albumCount"] = albums.Count;
            result["trackCount"] = tracks.Count;
            result["artistSize"] = (tracks.Count * TrackSize).ToString();
            return result;
        }

        JObject Album(JObject album, string sid, string baseUrl)
        {
            var trackCount = Items("tracks").Count(t => (string)t["albumId"] == (string)album["albumId"]);
            var result = (JObject)album.DeepClone();
            result["artistName"] = ArtistName(album);
            result["trackCount"] = trackCount.ToString();
            result["albumSize"] = trackCount * TrackSize;
            result["hasArt"] = 1;
            result["albumArtURL"] = AlbumArtUrl(album, sid, baseUrl);
            return result;
        }

        JObject Track(JObject track, string sid, string baseUrl)
        {
            var album = Find("albums", "albumId", (string)track["albumId"]);
            var result = (JObject)track.DeepClone();
            result["albumTitle"] = album["albumTitle"];
            result["albumYear"] = album["albumYear"];
            result["artistName"] = ArtistName(album);
            result["trackfilename"] = track["trackTitle"] + ".mp3";
            result["trackfilesize"] = TrackSize;
            result["playURL"] = baseUrl + "/storage/lockerPlay/" + track["trackFileKey"] + "?sid=" + sid;
            result["albumArtURL"] = AlbumArtUrl(album, sid, baseUrl);
            return result;
        }

        JObject Playlist(JObject playlist)
        {
            return new JObject
            {
                { "playlistId", playlist["playlistId"] },
                { "playlistTitle", playlist["playlistTitle"] },
                { "title", playlist["playlistTitle"] },
                { "fileCount", playlist["trackIds"].Count().ToString() }
            };
        }

        const int TrackSize = 20 * 417 + 128;

        static string AlbumArtUrl(JObject album, string sid, string baseUrl)
        {
            return baseUrl + "/storage/albumartget/" + album["albumId"] + "?sid=" + sid;
        }

        string ArtistName(JObject album)
        {
            return (string)Find("artists", "artistId", (string)album["artistId"])["artistName"];
        }

        static string Collection(string type, string listName, List<JObject> items)
        {
            return new JObject
            {
                { "summary", new JObject { { "type", type }, { "totalResults", items.Count } } },
                { listName, new JArray(items) }
            }.ToString(Formatting.None);
        }

        #endregion

        #region Amazon item search

        void ItemSearch(HttpListenerContext context, string baseUrl)
        {
            var query = context.Request.QueryString;
            var key = data["amazonKeys"].FirstOrDefault(k => (string)k["accessKey"] == query["AWSAccessKeyId"]);
            // The real Product Advertising API also requires a Timestamp parameter and refuses
            // requests whose timestamp is missing or expired. This stub checks only the access key
            // and the signature, so any timestamp, or none, passes.
            if (key == null || query["Signature"] != Sign(query, context.Request.Url.Authority, (string)key["secretKey"]))
            {
                Reply(context, 403, "text/xml", "<ItemSearchErrorResponse><Error><Code>SignatureDoesNotMatch</Code></Error></ItemSearchErrorResponse>");
                return;
            }

            var album = query["Operation"] != "ItemSearch" || query["SearchIndex"] != "Music" ? null
                : Items("albums").FirstOrDefault(a => string.Equals((string)a["albumTitle"], query["Title"], StringComparison.OrdinalIgnoreCase)
                    && string.Equals(ArtistName(a), query["Artist"], StringComparison.OrdinalIgnoreCase));

            var items = new StringBuilder();
            if (album != null && (query["ResponseGroup"] ?? "").Split(',').Contains("Images"))
            {
                var image = SecurityElement.Escape(baseUrl + "/images/" + album["albumId"]);
                items.Append("<Item><ASIN>B" + album["albumId"] + "</ASIN>"
                    + "<SmallImage><URL>" + image + "?size=small</URL></SmallImage>"
                    + "<LargeImage><URL>" + image + "?size=large</URL></LargeImage></Item>");
            }
            Reply(context, 200, "text/xml",
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ItemSearchResponse xmlns=\"http://webservices.amazon.com/AWSECommerceService/2011-08-01\">"
                + "<Items><TotalResults>" + (album == null ? 0 : 1) + "</TotalResults>" + items + "</Items></ItemSearchResponse>");
        }

        /// <summary>HMAC-SHA256 over "GET\nhost\n/onca/xml\n" and the sorted, escaped query without its signature.</summary>
        static string Sign(NameValueCollection query, string host, string secret)
        {
            var pairs = query.AllKeys.Where(k => k != "Signature")
                .Select(k => Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(query[k]))
                .OrderBy(p => p, StringComparer.Ordinal);
            var text = "GET\n" + host.ToLowerInvariant() + "\n/onca/xml\n" + string.Join("&", pairs);
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }

        #endregion

        #region Helpers

        IEnumerable<JObject> Items(string name)
        {
            return data[name].Cast<JObject>();
        }

        JObject Find(string name, string idField, string id)
        {
            return Items(name).FirstOrDefault(i => (string)i[idField] == id);
        }

        string UserOf(string sid)
        {
            lock (sessions)
                return sid != null && sessions.ContainsKey(sid) ? sessions[sid] : null;
        }

        static string Error(string message)
        {
            return new JObject { { "status", 0 }, { "errorMessage", message } }.ToString(Formatting.None);
        }

        static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            Reply(context, status, contentType + "; charset=utf-8", Encoding.UTF8.GetBytes(body));
        }

        static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        #endregion
    }
}
