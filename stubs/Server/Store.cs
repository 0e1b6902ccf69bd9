// Part of the server stand-in: its data, kept in memory as JSON records, loaded from the seed file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SolsaNo.Server
{
    public class Store
    {
        readonly Dictionary<string, List<JObject>> collections = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Guid> tokens = new Dictionary<string, Guid>();
        public readonly object Lock = new object();

        public static Store Load(string seedPath)
        {
            var store = new Store();
            if (seedPath != null)
                foreach (var property in JObject.Parse(File.ReadAllText(seedPath)).Properties())
                    store.collections[property.Name] = property.Value.Children<JObject>().ToList();
            return store;
        }

        public List<JObject> this[string name]
        {
            get
            {
                if (!collections.TryGetValue(name, out var list))
                    collections[name] = list = new List<JObject>();
                return list;
            }
        }

        public JObject Find(string collection, Guid id) =>
            this[collection].FirstOrDefault(r => (Guid?)r["Id"] == id);

        /// <summary>
        /// Records modified after <paramref name="since"/>; a record without DateModified counts as always new.
        /// </summary>
        public IEnumerable<JObject> ChangedSince(IEnumerable<JObject> records, DateTimeOffset since) =>
            records.Where(r => r["DateModified"] == null || r["DateModified"].Type == JTokenType.Null || (DateTimeOffset)r["DateModified"] > since);

        /// <summary>
        /// Adds the record or replaces the one with its Id, stamping Id and DateModified.
        /// </summary>
        public JObject Save(string collection, JObject record)
        {
            var id = (Guid?)record["Id"];
            if (id == null || id == Guid.Empty)
                record["Id"] = id = Guid.NewGuid();
            record["DateModified"] = DateTimeOffset.UtcNow;
            var list = this[collection];
            var index = list.FindIndex(r => (Guid?)r["Id"] == id);
            if (index >= 0)
                list[index] = record;
            else
                list.Add(record);
            return record;
        }

        public string IssueToken(Guid userId)
        {
            var token = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            tokens[token] = userId;
            return token;
        }

        public Guid? UserOfToken(string token) =>
            token != null && tokens.TryGetValue(token, out var id) ? id : (Guid?)null;

        /// <summary>
        /// The app's query dates come as invariant text ("01/02/2024 03:04:05 +00:00") or ISO 8601.
        /// </summary>
        public static DateTimeOffset ParseDate(string text) =>
            string.IsNullOrEmpty(text) ? DateTimeOffset.MinValue : DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
    }
}
