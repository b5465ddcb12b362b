// Stand-in for Parse.ParseQuery<T> (Parse SDK): filters, order and paging run over the stand-in server's rows; tasks come back already finished.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using StandIn;

namespace Parse
{
    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string className;
        private readonly List<Func<ParseServer.Row, bool>> filters;
        private readonly List<KeyValuePair<string, bool>> order; // key, descending
        private readonly int limit;
        private readonly int skip;

        public ParseQuery()
            : this(ParseObject.ClassNameOf(typeof(T)))
        {
        }

        public ParseQuery(string className)
        {
            this.className = className;
            filters = new List<Func<ParseServer.Row, bool>>();
            order = new List<KeyValuePair<string, bool>>();
            limit = -1;
        }

        private ParseQuery(ParseQuery<T> source, Func<ParseServer.Row, bool> filter = null,
            KeyValuePair<string, bool>? orderBy = null, bool thenBy = false, int? limit = null, int? skip = null)
        {
            className = source.className;
            filters = new List<Func<ParseServer.Row, bool>>(source.filters);
            if (filter != null)
                filters.Add(filter);
            order = thenBy ? new List<KeyValuePair<string, bool>>(source.order) : new List<KeyValuePair<string, bool>>();
            if (orderBy.HasValue)
                order.Add(orderBy.Value);
            else
                order = new List<KeyValuePair<string, bool>>(source.order);
            this.limit = limit ?? source.limit;
            this.skip = skip ?? source.skip;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            return new ParseQuery<T>(this, row => Matches(ValueOf(row, key), value));
        }

        public ParseQuery<T> WhereGreaterThanOrEqualTo(string key, object value)
        {
            return new ParseQuery<T>(this, row => ParseServer.Compare(ValueOf(row, key), value) >= 0);
        }

        public ParseQuery<T> Limit(int count)
        {
            return new ParseQuery<T>(this, limit: count);
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            if (ParseServer.Offline)
                return Task.FromException<IEnumerable<T>>(ParseServer.Unreachable());
            return Task.FromResult<IEnumerable<T>>(Run().Select(Materialize).ToList());
        }

        public Task<T> FirstAsync()
        {
            if (ParseServer.Offline)
                return Task.FromException<T>(ParseServer.Unreachable());
            ParseServer.Row row = Run().FirstOrDefault();
            if (row == null)
                return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
            return Task.FromResult(Materialize(row));
        }

        public Task<T> FirstOrDefaultAsync()
        {
            if (ParseServer.Offline)
                return Task.FromException<T>(ParseServer.Unreachable());
            ParseServer.Row row = Run().FirstOrDefault();
            return Task.FromResult(row == null ? null : Materialize(row));
        }

        // ---- evaluation ----

        private IEnumerable<ParseServer.Row> Matching()
        {
            return ParseServer.Rows(className).Where(row => filters.All(f => f(row)));
        }

        private IEnumerable<ParseServer.Row> Run()
        {
            IEnumerable<ParseServer.Row> rows = Matching();
            IOrderedEnumerable<ParseServer.Row> sorted = null;
            foreach (var key in order)
            {
                Func<ParseServer.Row, object> select = row => ValueOf(row, key.Key);
                var comparer = Comparer<object>.Create((a, b) => ParseServer.Compare(a, b) ?? 0);
                if (sorted == null)
                    sorted = key.Value ? rows.OrderByDescending(select, comparer) : rows.OrderBy(select, comparer);
                else
                    sorted = key.Value ? sorted.ThenByDescending(select, comparer) : sorted.ThenBy(select, comparer);
            }
            rows = sorted ?? rows;
            if (skip > 0)
                rows = rows.Skip(skip);
            // Parse answers at most 100 rows unless a limit is given.
            rows = rows.Take(limit >= 0 ? limit : 100);
            return rows;
        }

        private static T Materialize(ParseServer.Row row)
        {
            return (T)ParseObject.FromRow(row, typeof(T));
        }

        private static object ValueOf(ParseServer.Row row, string key)
        {
            switch (key)
            {
                case "objectId": return row.ObjectId;
                case "createdAt": return row.CreatedAt;
                case "updatedAt": return row.UpdatedAt;
            }
            object value;
            return row.Fields.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>Equality as Parse has it: an array column matches when it holds the value.</summary>
        private static bool Matches(object stored, object value)
        {
            if (stored is IList && !(value is IList) && !(stored is string))
                return ((IList)stored).Cast<object>().Any(item => ParseServer.SameValue(item, value));
            // An array or dictionary value matches only the same instance, because Equals on these
            // types compares references. Parse matches an array column whose elements are equal
            // and in the same order.
            return ParseServer.SameValue(stored, value);
        }
    }
}
