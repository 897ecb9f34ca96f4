/*
 * Supplies the activation help page with its questions and answers as header and content pairs.
 * Each value is read from the localized resources whenever its property is read. There are no
 * commands and no state.
 */
using LanreRix.Resources;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.Pages.Activation.ViewModels;

/// <summary>
///     The activation help: questions and answers, among them the demo mode.
/// </summary>
public sealed class HelpViewModel : AppPageViewModel
{
    /// <summary>
    /// Each header goes with the content of the same prefix. There are eight pairs, from the app
    /// itself and device coupling through QR code problems and camera access to missing information
    /// and the demo mode.
    /// </summary>
    public string WhatIsMinGatHeader => AppLocalization.HelpPage_WhatIsMinGatHeader;
    public string WhatIsMinGatContent => AppLocalization.HelpPage_WhatIsMinGatContent;
    public string WhyCoupleHeader => AppLocalization.HelpPage_WhyCoupleHeader;
    public string WhyCoupleContent => AppLocalization.HelpPage_WhyCoupleContent;
    public string MissingQrCodeHeader => AppLocalization.HelpPage_MissingQrCodeHeader;
    public string MissingQrCodeContent => AppLocalization.HelpPage_MissingQrCodeContent;
    public string VerificationCodeHeader => AppLocalization.HelpPage_VerificationCodeHeader;
    public string VerificationCodeContent => AppLocalization.HelpPage_VerificationCodeContent;
    public string AccessToCameraHeader => AppLocalization.HelpPage_AccessToCameraHeader;
    public string AccessToCameraContent => AppLocalization.HelpPage_AccessToCameraContent;
    public string DoNotRecognizeQrCodeHeader => AppLocalization.HelpPage_DoNotRecognizeQrCodeHeader;
    public string DoNotRecognizeQrCodeContent => AppLocalization.HelpPage_DoNotRecognizeQrCodeContent;
    public string MissingInformationInMinGatHeader => AppLocalization.HelpPage_MissingInformationInMinGatHeader;
    public string MissingInformationInMinGatContent => AppLocalization.HelpPage_MissingInformationInMinGatContent;
    public string DemoModeHeader => AppLocalization.HelpPage_DemoModeHeader;
    public string DemoModeContent => AppLocalization.HelpPage_DemoModeContent;
}
