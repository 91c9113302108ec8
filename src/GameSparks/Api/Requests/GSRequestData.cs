/*
 * Typed request builders for logging custom events, each class bound to one event key. An event
 * appears in up to two forms: a plain LogEventRequest answered by a LogEventResponse, and a
 * LogChallengeEventRequest answered by a LogChallengeEventResponse that also takes the id of a
 * running challenge. The constructor passes the request type to the base class and writes
 * eventKey. Fluent setters then add the event's attributes to the inherited request data. The
 * BuildResponse override wraps the server reply in the matching response type.
 */
using GameSparks.Core;

namespace GameSparks.Api.Requests{
	using GameSparks.Api.Messages;

	/// <summary>
	/// Plain event with key HIDE_PLAYER; its only attribute is playerID.
	/// </summary>
	public class LogEventRequest_HIDE_PLAYER : GSTypedRequest<LogEventRequest_HIDE_PLAYER,GameSparks.Api.Responses.LogEventResponse>
	{
		/// <summary>
		/// Passing the request type to the base constructor and adding eventKey here means every
		/// instance is tagged before any setter runs; each class below repeats this, with only the
		/// key string differing.
		/// </summary>
		public LogEventRequest_HIDE_PLAYER() : base("LogEventRequest")
		{
			request.AddString("eventKey", "HIDE_PLAYER");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// A reply object that is not a GSData makes this cast throw InvalidCastException, and
			// the same cast is used in every class here.
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}

/*
* Add a Text value to the request
*/
		public LogEventRequest_HIDE_PLAYER Set_playerID(string value)
		{
			// Stores the value under the key playerID and returns the same instance so calls can
			// be chained, e.g. new LogEventRequest_HIDE_PLAYER().Set_playerID(id).
			request.AddString("playerID", value);
			return this;
		}
	}
	/// <summary>
	/// Challenge form of HIDE_PLAYER, carrying the same eventKey and playerID plus the challenge
	/// instance id.
	/// </summary>
	public class LogChallengeEventRequest_HIDE_PLAYER : GSTypedRequest<LogChallengeEventRequest_HIDE_PLAYER,GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_HIDE_PLAYER() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "HIDE_PLAYER");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse((GSData)response);
		}

/*
* The challenge instance id of the running challenge.
*/
		public LogChallengeEventRequest_HIDE_PLAYER SetChallengeInstanceId(string challengeInstanceId)
		{
			// The id goes under its own key, challengeInstanceId, and the instance is returned so
			// it can be chained with Set_playerID.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
/*
* Add a Text value to the request
*/
		public LogChallengeEventRequest_HIDE_PLAYER Set_playerID(string value)
		{
			request.AddString("playerID", value);
			return this;
		}
	}
	/// <summary>
	/// LOAD_PLAYER sends nothing but its eventKey.
	/// </summary>
	public class LogEventRequest_LOAD_PLAYER : GSTypedRequest<LogEventRequest_LOAD_PLAYER,GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_LOAD_PLAYER() : base("LogEventRequest")
		{
			request.AddString("eventKey", "LOAD_PLAYER");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}
	}
	/// <summary>
	/// Event thuong_tet takes no attributes; only the eventKey travels with it.
	/// </summary>
	public class LogEventRequest_thuong_tet : GSTypedRequest<LogEventRequest_thuong_tet,GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_thuong_tet() : base("LogEventRequest")
		{
			request.AddString("eventKey", "thuong_tet");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}
	}
	/// <summary>
	/// Challenge form of thuong_tet, adding only the challenge instance id.
	/// </summary>
	public class LogChallengeEventRequest_thuong_tet : GSTypedRequest<LogChallengeEventRequest_thuong_tet,GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_thuong_tet() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "thuong_tet");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse((GSData)response);
		}

/*
* The challenge instance id of the running challenge.
*/
		public LogChallengeEventRequest_thuong_tet SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	/// <summary>
	/// reset_thuong_tet is a separate key from thuong_tet, so the two requests differ only by this
	/// string.
	/// </summary>
	public class LogEventRequest_reset_thuong_tet : GSTypedRequest<LogEventRequest_reset_thuong_tet,GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_reset_thuong_tet() : base("LogEventRequest")
		{
			request.AddString("eventKey", "reset_thuong_tet");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}
	}
	/// <summary>
	/// Challenge form of reset_thuong_tet, again adding only the challenge instance id.
	/// </summary>
	public class LogChallengeEventRequest_reset_thuong_tet : GSTypedRequest<LogChallengeEventRequest_reset_thuong_tet,GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_reset_thuong_tet() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "reset_thuong_tet");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse((GSData)response);
		}

/*
* The challenge instance id of the running challenge.
*/
		public LogChallengeEventRequest_reset_thuong_tet SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	/// <summary>
	/// save_match carries a single JSON attribute, match.
	/// </summary>
	public class LogEventRequest_save_match : GSTypedRequest<LogEventRequest_save_match,GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_save_match() : base("LogEventRequest")
		{
			request.AddString("eventKey", "save_match");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}

/*
* Add a JSON value to the request
*/
		public LogEventRequest_save_match Set_match(GSData value)
		{
			// AddObject places the given GSData as a nested object under the key match, unlike the
			// string and number setters, which store scalar values.
			request.AddObject("match", value);
			return this;
		}
	}
	public class LogChallengeEventRequest_save_match : GSTypedRequest<LogChallengeEventRequest_save_match,GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_save_match() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "save_match");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse((GSData)response);
		}

/*
* The challenge instance id of the running challenge.
*/
		public LogChallengeEventRequest_save_match SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
/*
* Add a JSON value to the request
*/
		public LogChallengeEventRequest_save_match Set_match(GSData value)
		{
			// Uses the same match key and AddObject call as the plain save_match form, so both
			// forms send the attribute the same way.
			request.AddObject("match", value);
			return this;
		}
	}
	/// <summary>
	/// SAVE_PLAYER carries XU, NAME and AVATAR_ID, the same three keys the leaderboard entry type
	/// reads back.
	/// </summary>
	public class LogEventRequest_SAVE_PLAYER : GSTypedRequest<LogEventRequest_SAVE_PLAYER,GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_SAVE_PLAYER() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SAVE_PLAYER");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}

/*
* Add a Number value to the request
*/
		public LogEventRequest_SAVE_PLAYER Set_XU(long value)
		{
			// The parameter is a long, so only whole numbers can be sent through this setter;
			// AVATAR_ID below follows the same rule.
			request.AddNumber("XU", value);
			return this;
		}
/*
* Add a Text value to the request
*/
		public LogEventRequest_SAVE_PLAYER Set_NAME(string value)
		{
			request.AddString("NAME", value);
			return this;
		}
/*
* Add a Number value to the request
*/
		public LogEventRequest_SAVE_PLAYER Set_AVATAR_ID(long value)
		{
			request.AddNumber("AVATAR_ID", value);
			return this;
		}
	}
	/// <summary>
	/// Challenge form of SAVE_PLAYER with the same three fields plus the challenge instance id.
	/// </summary>
	public class LogChallengeEventRequest_SAVE_PLAYER : GSTypedRequest<LogChallengeEventRequest_SAVE_PLAYER,GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SAVE_PLAYER() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SAVE_PLAYER");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse((GSData)response);
		}

/*
* The challenge instance id of the running challenge.
*/
		public LogChallengeEventRequest_SAVE_PLAYER SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
/*
* Add a Number value to the request
*/
		public LogChallengeEventRequest_SAVE_PLAYER Set_XU(long value)
		{
			// Same XU key and long type as the plain SAVE_PLAYER setter.
			request.AddNumber("XU", value);
			return this;
		}
/*
* Add a Text value to the request
*/
		public LogChallengeEventRequest_SAVE_PLAYER Set_NAME(string value)
		{
			request.AddString("NAME", value);
			return this;
		}
/*
* Add a Number value to the request
*/
		public LogChallengeEventRequest_SAVE_PLAYER Set_AVATAR_ID(long value)
		{
			request.AddNumber("AVATAR_ID", value);
			return this;
		}
	}
	/// <summary>
	/// them_mon_hoc, like UPDATE_VERSION below, sends only its eventKey in the plain form.
	/// </summary>
	public class LogEventRequest_them_mon_hoc : GSTypedRequest<LogEventRequest_them_mon_hoc,GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_them_mon_hoc() : base("LogEventRequest")
		{
			request.AddString("eventKey", "them_mon_hoc");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}
	}
	/// <summary>
	/// Challenge form of them_mon_hoc, whose only extra attribute is the challenge instance id.
	/// </summary>
	public class LogChallengeEventRequest_them_mon_hoc : GSTypedRequest<LogChallengeEventRequest_them_mon_hoc,GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_them_mon_hoc() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "them_mon_hoc");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse((GSData)response);
		}

/*
* The challenge instance id of the running challenge.
*/
		public LogChallengeEventRequest_them_mon_hoc SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
	public class LogEventRequest_UPDATE_VERSION : GSTypedRequest<LogEventRequest_UPDATE_VERSION,GameSparks.Api.Responses.LogEventResponse>
	{
		public LogEventRequest_UPDATE_VERSION() : base("LogEventRequest")
		{
			request.AddString("eventKey", "UPDATE_VERSION");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogEventResponse((GSData)response);
		}
	}
	/// <summary>
	/// Challenge form of UPDATE_VERSION, built the same way as the other challenge variants.
	/// </summary>
	public class LogChallengeEventRequest_UPDATE_VERSION : GSTypedRequest<LogChallengeEventRequest_UPDATE_VERSION,GameSparks.Api.Responses.LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UPDATE_VERSION() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UPDATE_VERSION");
		}

		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new GameSparks.Api.Responses.LogChallengeEventResponse((GSData)response);
		}

/*
* The challenge instance id of the running challenge.
*/
		public LogChallengeEventRequest_UPDATE_VERSION SetChallengeInstanceId(string challengeInstanceId)
		{
			// As in every challenge variant, the id is added under challengeInstanceId and the
			// request itself is returned for chaining.
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}
}
