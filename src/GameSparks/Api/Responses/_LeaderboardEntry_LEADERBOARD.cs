/*
 * Exposes the XU, NAME and AVATAR_ID fields of a leaderboard entry as typed read-only properties
 * over the inherited response data.
 */
namespace GameSparks.Api.Responses{
    public class _LeaderboardEntry_LEADERBOARD : LeaderboardDataResponse._LeaderboardData{
        public _LeaderboardEntry_LEADERBOARD(GameSparks.Core.GSData data) :base(data){}
		public long? XU{
			get { return response.GetNumber("XU"); }
		}
		public string NAME{
			get { return response.GetString("NAME"); }
		}
		public long? AVATAR_ID{
			get { return response.GetNumber("AVATAR_ID"); }
		}
    }
}
