// Stand-in for the GameSparks SDK typed request and response bases (GameSparks.Core), and
// GSEnumerable, the list type of response fields such as a leaderboard's Data.
using System;
using System.Collections;
using System.Collections.Generic;

namespace GameSparks.Core
{
    /// <summary>A request of one kind (IN, the request class itself) answered by OUT. Send hands
    /// the request to GS; the answer arrives on a later frame.</summary>
    public abstract class GSTypedRequest<IN, OUT> where OUT : GSTypedResponse
    {
        protected readonly GSRequest request;

        protected GSTypedRequest(string requestType)
        {
            request = new GSRequest(requestType);
        }

        /// <summary>Turns the server's answer into the typed response.</summary>
        protected abstract GSTypedResponse BuildResponse(GSObject response);

        public void Send(Action<OUT> callback)
        {
            GS.Send(request, answer =>
            {
                OUT typed = (OUT)BuildResponse(answer);
                if (callback != null)
                {
                    callback(typed);
                }
            });
        }
    }

    /// <summary>A server answer: an "error" object makes HasErrors true; "scriptData" holds what
    /// a LogEventRequest's event sends back.</summary>
    public class GSTypedResponse
    {
        protected readonly GSData response;

        public GSTypedResponse(GSData data)
        {
            response = data;
        }

        public bool HasErrors
        {
            get { return response.BaseData.ContainsKey("error"); }
        }

        public GSData Errors
        {
            get { return response.GetGSData("error"); }
        }

        public GSData ScriptData
        {
            get { return response.GetGSData("scriptData"); }
        }

        public string JSONString
        {
            get { return response.JSON; }
        }

        public IDictionary<string, object> JSONData
        {
            get { return response.BaseData; }
        }
    }

    public class GSEnumerable<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        internal GSEnumerable(List<T> items)
        {
            this.items = items;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
