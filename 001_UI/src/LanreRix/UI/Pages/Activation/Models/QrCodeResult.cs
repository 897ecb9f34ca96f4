/*
 * Plain holder for company name, customer code and on-premise URL strings.
 */
namespace LanreRix.UI.Pages.Activation.Models
{
    public sealed class QrCodeResult
    {
        public string CompanyName { get; set; }


        public string CustomerCode { get; set; }


        public string OnPremiseUrl { get; set; }
    }
}
