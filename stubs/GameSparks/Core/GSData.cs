// Stand-in for the GameSparks SDK data types (GameSparks.Core): GSData, a JSON-shaped map of
// names to values, and GSObject, the answer object a request's BuildResponse receives.
// Values are plain: string, long, double, bool, null, Dictionary<string, object> (an object)
// and List<object> (an array).
using System.Collections.Generic;

namespace GameSparks.Core
{
    public class GSData
    {
        internal readonly Dictionary<string, object> BaseData;

        internal GSData()
        {
            BaseData = new Dictionary<string, object>();
        }

        internal GSData(Dictionary<string, object> data)
        {
            BaseData = data ?? new Dictionary<string, object>();
        }

        /// <summary>The value when it is text, else null.</summary>
        public string GetString(string name)
        {
            object value;
            BaseData.TryGetValue(name, out value);
            return value as string;
        }

        /// <summary>The value when it is a number (a fraction is cut to a whole one), else null.</summary>
        public long? GetNumber(string name)
        {
            object value;
            BaseData.TryGetValue(name, out value);
            if (value is long)
            {
                return (long)value;
            }
            if (value is int)
            {
                return (int)value;
            }
            if (value is double)
            {
                return (long)(double)value;
            }
            return null;
        }

        public string JSON
        {
            get { return GSJson.Write(BaseData); }
        }

        /// <summary>The JSON text, so that a logged GSData (an error, say) shows its content.</summary>
        public override string ToString()
        {
            return JSON;
        }

        internal GSData GetGSData(string name)
        {
            object value;
            BaseData.TryGetValue(name, out value);
            Dictionary<string, object> map = value as Dictionary<string, object>;
            return map == null ? null : new GSData(map);
        }

        internal List<GSData> GetGSDataList(string name)
        {
            object value;
            BaseData.TryGetValue(name, out value);
            List<GSData> list = new List<GSData>();
            List<object> items = value as List<object>;
            if (items != null)
            {
                foreach (object item in items)
                {
                    Dictionary<string, object> map = item as Dictionary<string, object>;
                    if (map != null)
                    {
                        list.Add(new GSData(map));
                    }
                }
            }
            return list;
        }
    }

    /// <summary>A server answer, as handed to a typed request's BuildResponse.</summary>
    public class GSObject : GSData
    {
        internal GSObject(Dictionary<string, object> data) : base(data)
        {
        }
    }
}
