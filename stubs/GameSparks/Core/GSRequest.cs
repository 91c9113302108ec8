// Stand-in for the GameSparks SDK request data (GameSparks.Core): GSRequestData, the data a
// request or a request attribute carries, and GSRequest, a request's own data, whose "@class"
// names the request (".LogEventRequest" and so on) for the in-process server.
using System.Collections.Generic;

namespace GameSparks.Core
{
    public class GSRequestData : GSData
    {
        internal GSRequestData()
        {
        }

        /// <summary>Data read from JSON text holding an object (throws on other text).</summary>
        public GSRequestData(string json) : base(GSJson.ParseObject(json))
        {
        }

        public GSRequestData AddString(string name, string value)
        {
            BaseData[name] = value;
            return this;
        }

        public GSRequestData AddNumber(string name, long value)
        {
            BaseData[name] = value;
            return this;
        }

        /// <summary>Nests the object's data under the name (null stays null).</summary>
        public GSRequestData AddObject(string name, GSData value)
        {
            BaseData[name] = value == null ? null : value.BaseData;
            return this;
        }
    }

    public class GSRequest : GSRequestData
    {
        internal GSRequest(string requestType)
        {
            AddString("@class", "." + requestType);
        }
    }
}
