using Microsoft.Maui.Controls;
using Galbemex.Wfm.LanreRix.Core.Extensions;
using Galbemex.Wfm.LanreRix.Data.Contracts.Common;
using LanreRix.UI.BaseClasses.Converters;
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Extensions;
using LanreRix.UI.Helpers;
using LanreRix.UI.Pages.Extra.ViewModels;

namespace LanreRix.UI.Pages.Extra.Views;

public partial class EditExtraRequestPage : AppModalContentPage
{
    #region Constructor

    public EditExtraRequestPage() : base(null)
    {
        InitializeComponent();
    }

    #endregion
}
