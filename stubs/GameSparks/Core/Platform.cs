// Stand-in for the GameSparks SDK platform layer: PlatformBase (what src's DefaultPlatform
// extends), the timer and web-socket types it hands out, and GameSparksUtil.MakeHmac. The
// stand-in talks to an in-process server, so no timer ticks and no socket ever opens; the
// main thread is the host's frame loop.
using System;
using System.Security.Cryptography;
using System.Text;
using GameSparks.Core;
using UnityEngine;

namespace GameSparks.Core
{
    public interface IGameSparksTimer
    {
    }

    public interface IGameSparksWebSocket
    {
    }

    /// <summary>A timer that is never started: answers are posted to the host's frames instead.</summary>
    public class GameSparksTimer : IGameSparksTimer
    {
    }

    public static class GameSparksUtil
    {
        /// <summary>HMAC-SHA256 of the text keyed by the secret (both UTF-8), in base64.</summary>
        public static string MakeHmac(string stringToHmac, string secret)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(stringToHmac)));
            }
        }
    }
}

namespace GameSparks
{
    /// <summary>A socket with no server behind it: Initialize reports, on a later frame, that it
    /// cannot open.</summary>
    public class GameSparksWebSocket : IGameSparksWebSocket
    {
        public void Initialize(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error)
        {
            Host.Post(() =>
            {
                if (error != null)
                {
                    error("no socket: the GameSparks stand-in's server is in-process (" + url + ")");
                }
            });
        }
    }
}

namespace GameSparks.Platforms
{
    public abstract class PlatformBase : IGSPlatform
    {
        public abstract IGameSparksTimer GetTimer();

        public abstract string MakeHmac(string stringToHmac, string secret);

        public abstract IGameSparksWebSocket GetSocket(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error);

        /// <summary>Runs the action on the next frame.</summary>
        public void ExecuteOnMainThread(Action action)
        {
            Host.Post(action);
        }
    }
}
