// Stand-in for the GameSparks SDK entry point (GameSparks.Core.GS): the connection state and
// the hand-over of requests to the in-process server (GameSparks.StandIn.GameServer). Each
// request is handled when its answer is due, on a later frame (UnityEngine.Host.Post), so the
// server sees requests in the order they were sent. A successful authentication or
// registration makes the session authenticated for the rest of the process.
using System;
using System.Collections.Generic;
using GameSparks.Platforms;
using GameSparks.StandIn;
using UnityEngine;

namespace GameSparks.Core
{
    public interface IGSPlatform
    {
        void ExecuteOnMainThread(Action action);
    }

    public static class GS
    {
        private static IGSPlatform platform;

        /// <summary>The server is in the process, so it is always there.</summary>
        public static bool Available
        {
            get { return true; }
        }

        public static bool Authenticated { get; private set; }

        /// <summary>Called with true when a session is authenticated.</summary>
        public static Action<bool> GameSparksAvailable { get; set; }

        /// <summary>Called with the player's id when a session is authenticated.</summary>
        public static Action<string> GameSparksAuthenticated { get; set; }

        public static IGSPlatform GSPlatform
        {
            get
            {
                if (platform == null)
                {
                    platform = new DefaultPlatform();
                }
                return platform;
            }
        }

        /// <summary>The id of the authenticated player, or null.</summary>
        internal static string UserId { get; private set; }

        internal static void Send(GSRequest request, Action<GSObject> deliver)
        {
            // The request is taken as text now, so later changes to it do not travel.
            string requestJson = request.JSON;
            string requestType = request.GetString("@class");
            Host.Post(() =>
            {
                string answerJson = GameServer.Handle(requestJson, UserId);
                GSObject answer = new GSObject(GSJson.ParseObject(answerJson));
                bool signsIn = requestType == ".AuthenticationRequest" || requestType == ".RegistrationRequest"
                    || requestType == ".DeviceAuthenticationRequest";
                if (signsIn && !answer.BaseData.ContainsKey("error"))
                {
                    UserId = answer.GetString("userId");
                    Authenticated = true;
                    if (GameSparksAvailable != null)
                    {
                        GameSparksAvailable(true);
                    }
                    if (GameSparksAuthenticated != null)
                    {
                        GameSparksAuthenticated(UserId);
                    }
                }
                deliver(answer);
            });
        }

        internal static void EndSession()
        {
            UserId = null;
            Authenticated = false;
        }
    }
}
