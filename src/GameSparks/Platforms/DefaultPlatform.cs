/*
 * Supplies the services a PlatformBase must provide. Each GetTimer call returns a new timer, and
 * HMAC signing is delegated to GameSparksUtil. The websocket is created and initialized with the
 * given URL and callbacks before it is returned.
 */
using GameSparks.Core;
namespace GameSparks.Platforms
{
public class DefaultPlatform : PlatformBase
{
	public override IGameSparksTimer GetTimer()
	{
		return new GameSparksTimer();
	}

	public override string MakeHmac(string stringToHmac, string secret)
	{
		return GameSparksUtil.MakeHmac(stringToHmac, secret);
	}

	public override IGameSparksWebSocket GetSocket(string url,
                                                   System.Action<string> messageReceived,
                                                   System.Action closed,
                                                   System.Action opened,
                                                   System.Action<string> error)
	{
		GameSparksWebSocket rc = new GameSparksWebSocket();
		rc.Initialize(url, messageReceived, closed, opened, error);
		return rc;
	}
}
}
