using System.Globalization;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Newtonsoft.Json.Linq;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Base of every calendar event.
    /// </summary>
    public abstract class EventModelBase
    {
        private readonly string _Location;

        /// <summary>
        /// Gets the key of the event.
        /// </summary>
        public UniqueKey Key { get; }

        /// <summary>
        /// Gets the keys of the events this event belongs to.
        /// </summary>
        public IEnumerable<UniqueKey> ParentKeys { get; }

        public string Title { get; }

        public virtual string Location => _Location;

        public DateTime Start { get; }

        public DateTime End { get; }

        public bool IsAllDayEvent { get; }

        /// <summary>
        /// Gets the extended properties of the event, by name.
        /// </summary>
        public Dictionary<string, object> ExtendedProperties { get; }

        protected EventModelBase(
            UniqueKey key,
            string title,
            string location,
            DateTime start,
            DateTime end,
            bool isAllDayEvent,
            Dictionary<string, object>? extendedProperties = null,
            IEnumerable<UniqueKey>? parentKeys = null)
        {
            Key = key ?? throw new ArgumentNullException(nameof(key));
            Title = title;
            _Location = location;
            Start = start;
            End = end;
            IsAllDayEvent = isAllDayEvent;
            ExtendedProperties = extendedProperties ?? new Dictionary<string, object>();
            ParentKeys = parentKeys?.ToList() ?? new List<UniqueKey>();
        }

        /// <summary>
        /// Returns true if the extended property is in <see cref="ExtendedProperties"/>.
        /// </summary>
        protected bool HasExtendedProperty(string name)
        {
            return ExtendedProperties.ContainsKey(name);
        }

        /// <summary>
        /// Gets the extended property converted to <typeparamref name="T"/>, or the default value
        /// if the property is not in <see cref="ExtendedProperties"/> or cannot be converted.
        /// </summary>
        protected T GetExtendedProperty<T>(string name)
        {
            if (!ExtendedProperties.TryGetValue(name, out var value) || value is null)
            {
                return default!;
            }

            if (value is T result)
            {
                return result;
            }

            try
            {
                if (value is JToken token)
                {
                    return token.ToObject<T>()!;
                }

                var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception exception) when (exception is FormatException or InvalidCastException or OverflowException or ArgumentException or Newtonsoft.Json.JsonException)
            {
                return default!;
            }
        }
    }
}
