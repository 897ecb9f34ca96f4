using Galbemex.Wfm.LanreRix.Logic.Calendar.Factories;
using Galbemex.Wfm.LanreRix.Logic.Common.Models;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Models
{
    /// <summary>
    /// Represents event parameters of a self service request.
    /// </summary>
    public abstract class RequestEventModel : EventModelBase
    {
        /// <summary>
        /// Gets the self service comment if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise null.
        /// </summary>
        public string? RequestComment { get; }

        /// <summary>
        /// Gets the self service status if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable,
        /// otherwise <see cref="RequestStatus.Unprocessed"/>.
        /// </summary>
        public RequestStatus RequestStatus { get; }

        /// <summary>
        /// Gets the self service processed by value if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise null.
        /// </summary>
        public string? RequestProcessedBy { get; }

        /// <summary>
        /// Gets the self service processor comment if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/>, otherwise null.
        /// </summary>
        public string? RequestProcessorComment { get; }

        /// <summary>
        /// Gets the self service last processed value if the extended property is in
        /// <see cref="EventModelBase.ExtendedProperties"/> and the value is parseable, otherwise null.
        /// </summary>
        public DateTime? RequestLastProcessed { get; }

        protected RequestEventModel(
            UniqueKey key,
            string title,
            string location,
            DateTime start,
            DateTime end,
            bool isAllDayEvent,
            Dictionary<string, object>? extendedProperties = null,
            IEnumerable<UniqueKey>? parentKeys = null)
            : base(key, title, location, start, end, isAllDayEvent, extendedProperties, parentKeys)
        {
            RequestComment = GetExtendedProperty<string>("selfServiceComment");
            RequestProcessorComment = GetExtendedProperty<string>("selfServiceProcessorComment");
            RequestStatus = GetSelfServiceStatus();
            RequestProcessedBy = GetExtendedProperty<string>("selfServiceProcessedBy");
            RequestLastProcessed = GetExtendedProperty<DateTime?>("selfServiceLastProcessed");
        }

        private RequestStatus GetSelfServiceStatus()
        {
            if (!Enum.TryParse<RequestStatus>(GetExtendedProperty<string>("selfServiceStatus")?.ToLower() ?? string.Empty, true, out var result))
            {
                return RequestStatus.Unprocessed;
            }

            return result;
        }
    }
}
