namespace Galbemex.Wfm.LanreRix.Logic.Colleagues.Models
{
    /// <summary>
    /// Colleague information.
    /// </summary>
    public sealed class ColleagueModel
    {
        /// <summary>
        /// Gets or sets the colleague's first name.
        /// </summary>
        public string? FirstName { get; set; }

        /// <summary>
        /// Gets or sets the colleague's last name.
        /// </summary>
        public string? LastName { get; set; }

        /// <summary>
        /// Gets or sets the colleague's mobile phone number.
        /// </summary>
        public string? MobilePhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the colleague's work phone number.
        /// </summary>
        public string? WorkPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the colleague's middle name.
        /// </summary>
        public string? MiddleName { get; set; }
    }
}
