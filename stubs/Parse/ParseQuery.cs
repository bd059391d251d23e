// Stand-in for the Parse SDK's ParseQuery: equality filters over the in-memory store.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		private readonly string className;
		private readonly List<KeyValuePair<string, object>> filters;

		internal ParseQuery(string className, List<KeyValuePair<string, object>> filters)
		{
			this.className = className;
			this.filters = filters;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			List<KeyValuePair<string, object>> more = new List<KeyValuePair<string, object>>(filters);
			more.Add(new KeyValuePair<string, object>(key, value));
			return new ParseQuery<T>(className, more);
		}

		/// <summary>
		/// Filters the in-memory list at once and returns a finished task; the Parse SDK runs the
		/// query on the server.
		/// </summary>
		public Task<IEnumerable<T>> FindAsync()
		{
			List<T> found = new List<T>();
			lock (ParseObject.store)
			{
				foreach (ParseObject row in ParseObject.store)
				{
					if (row.className == className && row is T && filters.TrueForAll(f => row.Has(f.Key, f.Value)))
					{
						found.Add((T)row);
					}
				}
			}
			return Task.FromResult<IEnumerable<T>>(found);
		}
	}
}
