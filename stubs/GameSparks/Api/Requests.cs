// Stand-in for the GameSparks SDK requests the game sends (GameSparks.Api.Requests). Each puts
// its settings into the request data under the names the in-process server reads
// (GameSparks.StandIn.GameServer).
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Api.Requests
{
    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        public AuthenticationRequest() : base("AuthenticationRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new AuthenticationResponse(response);
        }

        public AuthenticationRequest SetUserName(string userName)
        {
            request.AddString("userName", userName);
            return this;
        }

        public AuthenticationRequest SetPassword(string password)
        {
            request.AddString("password", password);
            return this;
        }
    }

    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        public RegistrationRequest() : base("RegistrationRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new RegistrationResponse(response);
        }

        public RegistrationRequest SetUserName(string userName)
        {
            request.AddString("userName", userName);
            return this;
        }

        public RegistrationRequest SetPassword(string password)
        {
            request.AddString("password", password);
            return this;
        }

        public RegistrationRequest SetDisplayName(string displayName)
        {
            request.AddString("displayName", displayName);
            return this;
        }
    }

    /// <summary>Signs in as the player of this device (SystemInfo.deviceUniqueIdentifier).</summary>
    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
    {
        public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest")
        {
            // The device id is always filled from SystemInfo.deviceUniqueIdentifier here; the
            // SDK's request leaves it to SetDeviceId, which this stub does not offer.
            request.AddString("deviceId", SystemInfo.deviceUniqueIdentifier);
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new AuthenticationResponse(response);
        }
    }

    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        public LogEventRequest() : base("LogEventRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new LogEventResponse(response);
        }

        public LogEventRequest SetEventKey(string eventKey)
        {
            request.AddString("eventKey", eventKey);
            return this;
        }

        public LogEventRequest SetEventAttribute(string attributeName, string value)
        {
            request.AddString(attributeName, value);
            return this;
        }

        public LogEventRequest SetEventAttribute(string attributeName, GSData value)
        {
            request.AddObject(attributeName, value);
            return this;
        }
    }

    public class LeaderboardDataRequest : GSTypedRequest<LeaderboardDataRequest, LeaderboardDataResponse>
    {
        public LeaderboardDataRequest() : base("LeaderboardDataRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new LeaderboardDataResponse(response);
        }

        public LeaderboardDataRequest SetLeaderboardShortCode(string shortCode)
        {
            request.AddString("leaderboardShortCode", shortCode);
            return this;
        }

        public LeaderboardDataRequest SetEntryCount(long entryCount)
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }
    }

    public class AroundMeLeaderboardRequest : GSTypedRequest<AroundMeLeaderboardRequest, AroundMeLeaderboardResponse>
    {
        public AroundMeLeaderboardRequest() : base("AroundMeLeaderboardRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new AroundMeLeaderboardResponse(response);
        }

        public AroundMeLeaderboardRequest SetLeaderboardShortCode(string shortCode)
        {
            request.AddString("leaderboardShortCode", shortCode);
            return this;
        }

        public AroundMeLeaderboardRequest SetEntryCount(long entryCount)
        {
            request.AddNumber("entryCount", entryCount);
            return this;
        }
    }
}
