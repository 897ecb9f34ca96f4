/*
 * Binds the accounting item page's controls to a single AccountingItemViewModel through
 * lambda-based typed bindings, split into three helpers: the time row, the main labels, and the
 * lower section with details, comments, signatures, the exported marker and the approve controls.
 * Each control first gets one or more SetBinding calls whose static lambda reads a view-model
 * member, then has its own BindingContext set to the item. The bindings resolve against that
 * per-control context rather than the page's.
 */
using LanreRix.UI.BaseClasses.Pages;
using LanreRix.UI.Controls;
using LanreRix.UI.Pages.HourList.ViewModels;
using Galbemex.Wfm.Mvvm.Interfaces;
using StackBase = LanreRix.UI.Controls.StackBase;

namespace LanreRix.UI.Pages.HourList;

public partial class AccountingItemPage : AppContentPage
{
    /// <summary>
    /// Binds the start and end time labels to the item's Start and End values.
    /// </summary>
    private void PopulateTimeSection(AccountingItemViewModel item)
    {
        // The lambda is static, so it captures nothing and reads only its parameter; the
        // null-conditional access yields null text when the context is null.
        TimeLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.Start);

        // The control's own BindingContext is set, so this binding reads from item whatever
        // context the page carries.
        TimeLabel.BindingContext = item;

        EndTimeLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.End);

        EndTimeLabel.BindingContext = item;
    }

    /// <summary>
    /// Fills the department, shift code, status and reason labels from the same item.
    /// </summary>
    private void PopulateMainContent(AccountingItemViewModel item)
    {
        DepartmentLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.Department);

        DepartmentLabel.BindingContext = item;

        // Despite its name, this label is bound only to ShiftCode; the reason text goes to
        // ReasonLabel below.
        CodeAndReasonLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.ShiftCode);

        CodeAndReasonLabel.BindingContext = item;
        StatusLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.StatusName);

        StatusLabel.BindingContext = item;

        ReasonLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.ReasonName);

        ReasonLabel.BindingContext = item;
    }

    /// <summary>
    /// Binds the details list, comment and remark visibility, the three signature sections, the
    /// exported marker and the sign, approve and disapprove buttons.
    /// </summary>
    private void PopulateLowerSection(AccountingItemViewModel item)
    {
        // ItemsSource comes from AccountingItemDetails, so the list shows whatever that member
        // returns for the current item.
        DetailsList.SetBinding(
            ItemsView.ItemsSourceProperty,
            static (AccountingItemViewModel item) => item?.AccountingItemDetails);

        DetailsList.BindingContext = item;

        CommentsListView.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.HasComments);

        CommentsListView.BindingContext = item;

        // One label carries two bindings, visibility from HasOvertimeComment and text from
        // OvertimeComment, both resolved against the same context.
        OvertimeCommentLabel.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.HasOvertimeComment);

        OvertimeCommentLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.OvertimeComment);

        OvertimeCommentLabel.BindingContext = item;

        ApproveCheckBoxWithComment.SetBinding(
            ApprovedCheckBoxWithComment.CommentProperty,
            static (AccountingItemViewModel item) => item?.RemarkComment);

        ApproveCheckBoxWithComment.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.HasRemarkComment);

        ApproveCheckBoxWithComment.BindingContext = item;

        // A signature section's visibility follows SignedByEmployee, its title follows
        // EmployeeSignatureText, and the label inside holds the signature value itself.
        EmployeeSignatureSection.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.SignedByEmployee);

        EmployeeSignatureSection.BindingContext = item;

        EmployeeSignatureSection.SetBinding(
            StackBase.TitleProperty,
            static (AccountingItemViewModel item) => item?.EmployeeSignatureText);

        EmployeeSignatureSection.BindingContext = item;

        EmployeeSignatureLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.EmployeeSignature);

        EmployeeSignatureLabel.BindingContext = item;

        // The two leader sections repeat the employee pattern but take visibility from
        // ShowSignedByLeader1 and ShowSignedByLeader2.
        LeaderOneSignatureSection.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.ShowSignedByLeader1);

        LeaderOneSignatureSection.BindingContext = item;

        LeaderOneSignatureSection.SetBinding(
            StackBase.TitleProperty,
            static (AccountingItemViewModel item) => item?.Leader1SignatureText);

        LeaderOneSignatureSection.BindingContext = item;

        LeaderOneSignatureLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.Leader1Signature);

        LeaderOneSignatureLabel.BindingContext = item;

        LeaderTwoSignatureSection.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.ShowSignedByLeader2);

        LeaderTwoSignatureSection.BindingContext = item;

        LeaderTwoSignatureSection.SetBinding(
            StackBase.TitleProperty,
            static (AccountingItemViewModel item) => item?.Leader2SignatureText);

        LeaderTwoSignatureSection.BindingContext = item;

        LeaderTwoSignatureLabel.SetBinding(
            Label.TextProperty,
            static (AccountingItemViewModel item) => item?.Leader2Signature);

        LeaderTwoSignatureLabel.BindingContext = item;

        // Label.IsVisibleProperty is the same inherited visibility property used by the other
        // controls.
        ExportedSymbol.SetBinding(
            Label.IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.ShowExported);

        ExportedSymbol.BindingContext = item;

        // The sign button only gets a visibility binding here; no command is bound to it in this
        // method.
        SignButton.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.SigningEnabled);

        SignButton.BindingContext = item;

        // The approve button is shown when CanApprove holds and runs SignAndReturnCommand. The
        // disapprove button below mirrors it with CanUnapprove and UnsignAndReturnCommand.
        ApproveButton.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.CanApprove);

        ApproveButton.SetBinding(
            AppButton.CommandProperty,
            static (AccountingItemViewModel item) => item?.SignAndReturnCommand);

        ApproveButton.BindingContext = item;

        DisapproveButton.SetBinding(
            IsVisibleProperty,
            static (AccountingItemViewModel item) => item?.CanUnapprove);

        DisapproveButton.SetBinding(
            AppButton.CommandProperty,
            static (AccountingItemViewModel item) => item?.UnsignAndReturnCommand);

        DisapproveButton.BindingContext = item;
    }
}
