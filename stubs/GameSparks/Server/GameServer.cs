// Stand-in for the GameSparks game server (the hosted backend with the game's events and its
// LEADERBOARD), run in-process: GS hands it each request as JSON text when the answer is due.
// Its state is a JSON file (env STANDIN_SERVER_FILE, default "server.json" in the data folder,
// UnityEngine.Host.DataDir), read again for every request (game processes may share it) and
// written after a change, under an exclusive lock on the file.
//
// The file:
//   "settings": what UPDATE_VERSION answers, for a person to edit by hand (strings; "" = unset):
//       "nowVersionAndroid", "nowVersionIOS", "newFeatures"
//   "players": in registration order, each: "userId", "userName", "displayName",
//       "passwordHash" (SHA-256, hex), "deviceId" (device sign-in), "onBoard" (saved once by
//       SAVE_PLAYER), "xu", "name", "avatarId", "banned" (CHEATING), "lastGiftDay"
//       (thuong_tet, yyyy-MM-dd local)
//   "matches": each save_match: "userId", "when" (UTC, ISO 8601), "match" (the object sent)
//
// An answer holds "@class" (the request's name with Response for Request) and either an
// "error" object (one name: reason) or the request's fields: "userId", "displayName",
// "newPlayer" for a sign-in; "scriptData" for an event; "leaderboardShortCode" and "data" for
// a leaderboard, each entry: "userId", "userName", "rank" (from 1), "XU", "AVATAR_ID", "NAME".
// The board holds players saved by SAVE_PLAYER and not banned, most XU first (equal XU: earlier
// registration first). LeaderboardDataRequest answers the top entryCount entries;
// AroundMeLeaderboardRequest the caller's entry with up to entryCount on each side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.StandIn
{
    public static class GameServer
    {
        private const string Board = "LEADERBOARD";

        private static readonly object Gate = new object();

        private static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        /// <summary>The server's state file, as the environment names it now.</summary>
        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("STANDIN_SERVER_FILE");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Host.DataDir, "server.json");
                }
                return Path.GetFullPath(path);
            }
        }

        /// <summary>Forgets this process's sign-in (GS.Authenticated false), as a new start of the game would.</summary>
        public static void EndSession()
        {
            GS.EndSession();
        }

        internal static string Handle(string requestJson, string sessionUserId)
        {
            GSData request = new GSData(GSJson.ParseObject(requestJson));
            string type = request.GetString("@class") ?? string.Empty;
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["@class"] = type.EndsWith("Request") ? type.Substring(0, type.Length - "Request".Length) + "Response" : type;
            string path = FilePath;
            lock (Gate)
            {
                try
                {
                    using (FileStream file = OpenLocked(path))
                    {
                        ServerState state = Read(file);
                        if (Serve(state, type, request, sessionUserId, answer))
                        {
                            Write(file, state);
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
                {
                    Debug.LogError("GameSparks stand-in: cannot use the server file " + path + ": " + e.Message);
                    object answerClass = answer["@class"];
                    answer.Clear();
                    answer["@class"] = answerClass;
                    Fail(answer, "server", "FILE_UNUSABLE");
                }
            }
            return GSJson.Write(answer);
        }

        private static bool Serve(ServerState state, string type, GSData request, string sessionUserId, Dictionary<string, object> answer)
        {
            switch (type)
            {
                case ".AuthenticationRequest":
                    return Authenticate(state, request, answer);
                case ".RegistrationRequest":
                    return Register(state, request, answer);
                case ".DeviceAuthenticationRequest":
                    return DeviceAuthenticate(state, request, answer);
            }
            PlayerRecord player = sessionUserId == null ? null : state.Players.Find(p => p.UserId == sessionUserId);
            if (player == null)
            {
                return Fail(answer, "authentication", "NOTAUTHORIZED");
            }
            switch (type)
            {
                case ".LogEventRequest":
                    return LogEvent(state, player, request, answer);
                case ".LeaderboardDataRequest":
                    return Leaderboard(state, null, request, answer);
                case ".AroundMeLeaderboardRequest":
                    return Leaderboard(state, player, request, answer);
            }
            return Fail(answer, "@class", "UNKNOWN_REQUEST");
        }

        private static bool Authenticate(ServerState state, GSData request, Dictionary<string, object> answer)
        {
            string userName = request.GetString("userName");
            PlayerRecord player = userName == null ? null : state.Players.Find(p => p.UserName == userName);
            if (player == null || player.PasswordHash != Hash(request.GetString("password")))
            {
                return Fail(answer, "DETAILS", "UNRECOGNISED");
            }
            SignedIn(answer, player, false);
            return false;
        }

        private static bool Register(ServerState state, GSData request, Dictionary<string, object> answer)
        {
            string userName = request.GetString("userName");
            string password = request.GetString("password");
            if (string.IsNullOrEmpty(userName))
            {
                return Fail(answer, "USERNAME", "REQUIRED");
            }
            if (string.IsNullOrEmpty(password))
            {
                return Fail(answer, "PASSWORD", "REQUIRED");
            }
            if (state.Players.Exists(p => p.UserName == userName))
            {
                return Fail(answer, "USERNAME", "TAKEN");
            }
            PlayerRecord player = NewPlayer(state, request.GetString("displayName"));
            player.UserName = userName;
            player.PasswordHash = Hash(password);
            SignedIn(answer, player, true);
            return true;
        }

        private static bool DeviceAuthenticate(ServerState state, GSData request, Dictionary<string, object> answer)
        {
            string deviceId = request.GetString("deviceId");
            if (string.IsNullOrEmpty(deviceId))
            {
                return Fail(answer, "DEVICEID", "REQUIRED");
            }
            PlayerRecord player = state.Players.Find(p => p.DeviceId == deviceId);
            bool isNew = player == null;
            if (isNew)
            {
                player = NewPlayer(state, null);
                player.DeviceId = deviceId;
            }
            SignedIn(answer, player, isNew);
            return isNew;
        }

        private static bool LogEvent(ServerState state, PlayerRecord player, GSData request, Dictionary<string, object> answer)
        {
            Dictionary<string, object> script = new Dictionary<string, object>();
            bool changed = true;
            switch (request.GetString("eventKey"))
            {
                case "SAVE_PLAYER":
                    long? xu = Number(request, "XU");
                    long? avatarId = Number(request, "AVATAR_ID");
                    string name = request.GetString("NAME");
                    if (xu == null)
                    {
                        return Fail(answer, "XU", "INVALID");
                    }
                    if (avatarId == null)
                    {
                        return Fail(answer, "AVATAR_ID", "INVALID");
                    }
                    if (name == null)
                    {
                        return Fail(answer, "NAME", "REQUIRED");
                    }
                    player.Xu = xu.Value;
                    player.AvatarId = avatarId.Value;
                    player.Name = name;
                    player.OnBoard = true;
                    script["result"] = "success";
                    break;
                case "UPDATE_VERSION":
                    script["nowVersionAndroid"] = state.Settings.NowVersionAndroid ?? string.Empty;
                    script["nowVersionIOS"] = state.Settings.NowVersionIOS ?? string.Empty;
                    script["newFeatures"] = state.Settings.NewFeatures ?? string.Empty;
                    changed = false;
                    break;
                case "thuong_tet":
                    string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                    changed = player.LastGiftDay != today;
                    player.LastGiftDay = today;
                    script["result"] = changed ? "success" : "received";
                    break;
                case "CHEATING":
                    player.Banned = true;
                    script["result"] = "banned";
                    break;
                case "save_match":
                    object match;
                    request.BaseData.TryGetValue("match", out match);
                    if (!(match is Dictionary<string, object>))
                    {
                        return Fail(answer, "match", "REQUIRED");
                    }
                    MatchRecord record = new MatchRecord();
                    record.UserId = player.UserId;
                    record.When = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
                    record.Match = JsonSerializer.SerializeToElement(match);
                    state.Matches.Add(record);
                    script["result"] = "success";
                    break;
                case "fix_game":
                    script["result"] = "success";
                    changed = false;
                    break;
                default:
                    return Fail(answer, "eventKey", "UNKNOWN");
            }
            answer["scriptData"] = script;
            return changed;
        }

        /// <summary>The top entryCount entries or, when around is the caller, the caller's entry
        /// with up to entryCount entries on each side (GameSparksManager.SyncLeader keeps the
        /// caller's whole page of 100 ranks from an around-me answer for 100).</summary>
        private static bool Leaderboard(ServerState state, PlayerRecord around, GSData request, Dictionary<string, object> answer)
        {
            if (request.GetString("leaderboardShortCode") != Board)
            {
                return Fail(answer, "leaderboardShortCode", "INVALID");
            }
            long? count = Number(request, "entryCount");
            if (count == null || count.Value < 1)
            {
                return Fail(answer, "entryCount", "INVALID");
            }
            List<PlayerRecord> board = state.Players.Where(p => p.OnBoard && !p.Banned).OrderByDescending(p => p.Xu).ToList();
            long n = Math.Min(count.Value, int.MaxValue);
            long from = 0;
            long end = n;
            if (around != null)
            {
                int me = board.IndexOf(around);
                from = me < 0 ? board.Count : me - n;
                end = me < 0 ? board.Count : me + n + 1;
            }
            end = Math.Min(end, board.Count);
            List<object> data = new List<object>();
            for (int i = (int)Math.Max(from, 0); i < end; i++)
            {
                Dictionary<string, object> entry = new Dictionary<string, object>();
                entry["userId"] = board[i].UserId;
                entry["userName"] = board[i].DisplayName;
                entry["rank"] = (long)(i + 1);
                entry["XU"] = board[i].Xu;
                entry["AVATAR_ID"] = board[i].AvatarId;
                entry["NAME"] = board[i].Name;
                data.Add(entry);
            }
            answer["leaderboardShortCode"] = Board;
            answer["data"] = data;
            return false;
        }

        private static PlayerRecord NewPlayer(ServerState state, string displayName)
        {
            PlayerRecord player = new PlayerRecord();
            player.UserId = Guid.NewGuid().ToString("N").Substring(0, 24);
            player.DisplayName = displayName ?? string.Empty;
            state.Players.Add(player);
            return player;
        }

        private static void SignedIn(Dictionary<string, object> answer, PlayerRecord player, bool isNew)
        {
            answer["userId"] = player.UserId;
            answer["displayName"] = player.DisplayName;
            answer["newPlayer"] = isNew;
        }

        /// <summary>Makes the answer an error; returns false (nothing to write).</summary>
        private static bool Fail(Dictionary<string, object> answer, string name, string reason)
        {
            Dictionary<string, object> error = new Dictionary<string, object>();
            error[name] = reason;
            answer["error"] = error;
            return false;
        }

        /// <summary>A number, or text holding a whole number (events send numbers as text too).</summary>
        private static long? Number(GSData data, string name)
        {
            long number;
            string text = data.GetString(name);
            if (text != null && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            return data.GetNumber(name);
        }

        private static string Hash(string password)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(password ?? string.Empty));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>Opens the file for this process alone, waiting up to 5 s while another holds it.</summary>
        private static FileStream OpenLocked(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Attempts 0 to 499 that hit an IOException wait 10 ms and try again. The IOException
            // from attempt 500 escapes to Handle and becomes FILE_UNUSABLE, so a file held by
            // another process fails after about 5 s instead of blocking for ever.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException) when (attempt < 500)
                {
                    Thread.Sleep(10);
                }
            }
        }

        private static ServerState Read(FileStream file)
        {
            string text;
            using (StreamReader reader = new StreamReader(file, Encoding.UTF8, true, 4096, true))
            {
                text = reader.ReadToEnd();
            }
            ServerState state = string.IsNullOrWhiteSpace(text) ? null : JsonSerializer.Deserialize<ServerState>(text, FileOptions);
            state = state ?? new ServerState();
            state.Settings = state.Settings ?? new ServerSettings();
            state.Players = state.Players ?? new List<PlayerRecord>();
            state.Matches = state.Matches ?? new List<MatchRecord>();
            return state;
        }

        private static void Write(FileStream file, ServerState state)
        {
            byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(state, FileOptions);
            file.SetLength(0);
            file.Write(bytes, 0, bytes.Length);
            file.Flush(true);
        }
    }

    internal class ServerState
    {
        public ServerSettings Settings { get; set; }

        public List<PlayerRecord> Players { get; set; }

        public List<MatchRecord> Matches { get; set; }
    }

    internal class ServerSettings
    {
        public string NowVersionAndroid { get; set; } = string.Empty;

        public string NowVersionIOS { get; set; } = string.Empty;

        public string NewFeatures { get; set; } = string.Empty;
    }

    internal class PlayerRecord
    {
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string DisplayName { get; set; }

        public string PasswordHash { get; set; }

        public string DeviceId { get; set; }

        public bool OnBoard { get; set; }

        public long Xu { get; set; }

        public string Name { get; set; }

        public long AvatarId { get; set; }

        public bool Banned { get; set; }

        public string LastGiftDay { get; set; }
    }

    internal class MatchRecord
    {
        public string UserId { get; set; }

        public string When { get; set; }

        public JsonElement Match { get; set; }
    }
}
