// Stand-in for the GameSparks SDK responses the game reads (GameSparks.Api.Responses). Each
// reads the answer fields the in-process server (GameSparks.StandIn.GameServer) writes.
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data)
        {
        }

        public string UserId
        {
            get { return response.GetString("userId"); }
        }
    }

    public class RegistrationResponse : GSTypedResponse
    {
        public RegistrationResponse(GSData data) : base(data)
        {
        }

        public string UserId
        {
            get { return response.GetString("userId"); }
        }
    }

    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData data) : base(data)
        {
        }
    }

    public class LogChallengeEventResponse : GSTypedResponse
    {
        public LogChallengeEventResponse(GSData data) : base(data)
        {
        }
    }

    /// <summary>Data: the answer's "data" entries, best first.</summary>
    public class LeaderboardDataResponse : GSTypedResponse
    {
        public LeaderboardDataResponse(GSData data) : base(data)
        {
        }

        public GSEnumerable<_LeaderboardData> Data
        {
            get
            {
                List<_LeaderboardData> entries = new List<_LeaderboardData>();
                foreach (GSData entry in response.GetGSDataList("data"))
                {
                    entries.Add(new _LeaderboardData(entry));
                }
                return new GSEnumerable<_LeaderboardData>(entries);
            }
        }

        /// <summary>One leaderboard entry: userId, userName, rank and the board's fields
        /// (XU, AVATAR_ID, NAME).</summary>
        public class _LeaderboardData : GSTypedResponse
        {
            public _LeaderboardData(GSData data) : base(data)
            {
            }

            public long? Rank
            {
                get { return response.GetNumber("rank"); }
            }

            public string UserId
            {
                get { return response.GetString("userId"); }
            }

            public long? GetNumberValue(string name)
            {
                return response.GetNumber(name);
            }
        }
    }

    public class AroundMeLeaderboardResponse : LeaderboardDataResponse
    {
        public AroundMeLeaderboardResponse(GSData data) : base(data)
        {
        }
    }
}

// Named by a using in src (GSRequestData.cs); the game uses no message types, so it is empty.
namespace GameSparks.Api.Messages
{
}
