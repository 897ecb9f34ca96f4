/*
 * Button pairs a confirmation window can offer: OK/Cancel, Yes/No, Settings/Cancel.
 */
namespace LanreRix.UI.Windows
{
    public enum ConfirmButtons
    {
        OkCancel,
        YesNo,
        SettingsOrCancel
    }
}
