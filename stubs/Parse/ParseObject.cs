// Stand-in for the Parse SDK's ParseObject: a row of a class, saved to an in-memory store.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		internal static readonly List<ParseObject> store = new List<ParseObject>();

		internal readonly string className;
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public ParseObject(string className)
		{
			this.className = className;
		}

		public object this[string key]
		{
			get
			{
				lock (store)
				{
					return values[key];
				}
			}
			set
			{
				lock (store)
				{
					values[key] = value;
				}
			}
		}

		internal bool Has(string key, object value)
		{
			object found;
			return values.TryGetValue(key, out found) && Equals(found, value);
		}

		/// <summary>
		/// Only adds the object to an in-memory list and completes at once; the Parse SDK saves it
		/// to the server instead.
		/// </summary>
		public Task SaveAsync()
		{
			lock (store)
			{
				if (!store.Contains(this))
				{
					store.Add(this);
				}
			}
			return Task.CompletedTask;
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className, new List<KeyValuePair<string, object>>());
		}
	}
}
