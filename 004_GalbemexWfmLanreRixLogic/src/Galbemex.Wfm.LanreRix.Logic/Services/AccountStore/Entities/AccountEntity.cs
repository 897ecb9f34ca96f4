using System.Diagnostics;
using Newtonsoft.Json;

namespace Galbemex.Wfm.LanreRix.Logic.Services.AccountStore.Entities
{
    [DebuggerDisplay("CompanyName={CompanyName}, OnPremiseUrl={OnPremiseUrl}, Guid={Guid}")]
    public sealed class AccountEntity : IAppAccount
    {
        public string Guid { get; set; }
        public string CompanyName { get; set; }
        public string OnPremiseUrl { get; set; }
        public string Description { get; set; }
        public string RoutingId { get; set; }

        /// <summary>
        /// This is sensitive data so we need make sure it is not persisted to any storage.
        /// </summary>
        [JsonIgnore]
        public string AccessToken { get; set; }

        public bool? CompanyAllowsFingerprint { get; set; }
        public bool? CompanyAllowsFaceRecognition { get; set; }
        public bool CompanyRequiresPinCode { get; set; }
    }
}
