/*
 * Presents one accounting item (a shift) in the hour list and lets the employee sign or unsign it.
 * The item model sits in a single observable property, and named computed properties derive
 * approval, signing and display state from it. The sign and unsign commands set Approved at once
 * and then call IHourListService in the background. On failure they restore Approved on the main
 * thread; on success they reload the item from the service. Writing the reloaded model back fires
 * the WhenChanged handler, which re-derives Approved from the employee signature. The remaining
 * getters read signatures, comments and export flags straight from the current model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LanreRix.ExtensionMethods;
using LanreRix.Resources;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Galbemex.Wfm.LanreRix.Logic.HourList;
using Galbemex.Wfm.LanreRix.Logic.HourList.Models;
using Galbemex.Wfm.Mvvm;
using Galbemex.Wfm.Mvvm.Interfaces;
using Color = Microsoft.Maui.Graphics.Color;

namespace LanreRix.UI.Pages.HourList.ViewModels
{
    public sealed class AccountingItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the current item. Its value is replaced only by RefreshViewModelAsync, and that
        /// replacement drives the WhenChanged handler set up in the constructor.
        /// </summary>
        readonly IProperty<AccountingItemModel> _Model;

        readonly IHourListService _HourListService;
        readonly IReadableProperty<IList<AccountingItemDetailViewModel>> _AccountingItemDetails;
        readonly IReadableProperty<string> _IconSource;
        readonly IReadableProperty<double> _IconOpacity;
        readonly IProperty<bool> _Approved;
        readonly IReadableProperty<bool> _IsFullySignedByEmployee;
        readonly IReadableProperty<bool> _Unapproved;
        readonly IReadableProperty<bool> _CanApprove;
        readonly IReadableProperty<bool> _CanUnapprove;
        readonly IReadableProperty<bool> _SigningDisabled;
        readonly IReadableProperty<bool> _SigningEnabled;
        readonly IReadableProperty<Color> _TextColor;
        readonly IReadableProperty<bool> _HasLinesThatRequireSigning;

        /// <summary>
        ///     Handles double taps
        /// </summary>
        static bool _IsNavigating;

        /// <exception cref="ArgumentNullException">If <paramref name="hourListService"> is <see langword="null"/></exception>
        public AccountingItemViewModel(IOwnerContext ownerContext, AccountingItemModel model, IHourListService hourListService)
            : base(ownerContext)
        {
            _HourListService = hourListService ?? throw new ArgumentNullException(nameof(hourListService));

            _Model = Property("", model);
            // An item counts as approved as soon as it carries any employee signature, even if
            // only some detail lines are signed.
            _Approved = Property("Approved", !string.IsNullOrEmpty(_Model.Value.EmployeeSignature));

            // Each evaluation wraps every detail of the current model in a new detail view model.
            _AccountingItemDetails = Computed("AccountingItemDetails",
                () => _Model.Value.Details.Select(d => new AccountingItemDetailViewModel(d)).ToList());

            _Unapproved = Computed("Unapproved",
                () => !_Approved.Value
            );
            _IsFullySignedByEmployee = Computed("IsFullySignedByEmployee",
                () => _Model.Value.IsFullySignedByEmployee
            );

            _IconSource = Computed("IconSource", () =>
                _IsFullySignedByEmployee.Value ? "overtime_blue_checked_60px.png" : "overtime_blue_unchecked_60px.png"
            );

            // An item that is approved but not fully signed can still be approved. For example,
            // with Approved true and one of three details unsigned, this yields true as long as
            // signing is allowed.
            _CanApprove = Computed("CanApprove",
                () => (!_Approved.Value || !_IsFullySignedByEmployee.Value) && AllowSigning
            );
            // Unsigning needs the item to be approved, fully signed and open for signing. It also
            // needs at least one detail that is not exported, checked against the model passed to
            // this constructor.
            _CanUnapprove = Computed("CanUnapprove",
                () => !_Unapproved.Value && _IsFullySignedByEmployee.Value && AllowSigning && model.Details.Any(d => !d.Exported)
            );

            _SigningDisabled = Computed("SigningDisabled", () =>
            {
                return !AllowSigning;
            });

            _SigningEnabled = Computed("SigningEnabled", () =>
            {
                return !SigningDisabled;
            });

            // When signing is not allowed, the icon is dimmed to 0.4 opacity and the text turns
            // light grey.
            _IconOpacity = Computed("IconOpacity", () =>
            {
                return _SigningDisabled.Value ? 0.4 : 1;
            });

            _TextColor = Computed("TextColor", () =>
            {
                return _SigningDisabled.Value ? Colors.LightGray : Colors.Black;
            });

            // A line requires signing when it does not ignore transfer pay. With no details this
            // is false.
            _HasLinesThatRequireSigning = Computed("HasLinesThatRequireSigning", () =>
            {
                return _AccountingItemDetails.Value
                    .Any(item => !item.IgnoreTransferPay);
            });

            // The sign and unsign commands are enabled by CanApprove and CanUnapprove. The other
            // three commands have no condition.
            RegisterSignedCommand = Command(nameof(RegisterSignedCommand), RegisterSignedCommandAction, _CanApprove);
            RegisterUnsignedCommand = Command(nameof(RegisterUnsignedCommand), RegisterUnsignedCommandAction, _CanUnapprove);
            NavigateToDetailsCommand = Command(nameof(NavigateToDetailsCommand), NavigateToDetailsCommandActionAsync);
            UnsignAndReturnCommand = Command(nameof(UnsignAndReturnCommand), UnsignAndReturnCommandActionAsync);
            SignAndReturnCommand = Command(nameof(SignAndReturnCommand), SignAndReturnCommandAction);

            // Keeps Approved in step with a reloaded model. A null model is skipped, so Approved
            // keeps its last value.
            WhenChanged(_Model, () =>
            {
                if (_Model.Value == null)
                    return;

                _Approved.Value = !string.IsNullOrEmpty(_Model.Value.EmployeeSignature);
            });
        }

        public string Key => _Model.Value.Key;

        public string ShiftCode => _Model.Value.ShiftCode;

        public string StatusName => _Model.Value.Status.Name;

        public string ReasonName => _Model.Value.Reason.Name;

        /// <summary>
        ///     The day of the month that this shift covers
        /// </summary>
        public string DayNumber => _Model.Value.Start.Day.ToString();

        public string MonthName => CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(_Model.Value.Start.Month);

        public string IconSource => _IconSource.Value;

        public double IconOpacity => _IconOpacity.Value;

        /// <summary>
        ///     The day when this shift started
        /// </summary>
        public DateTime Date => _Model.Value.Start.Date;
        public DateTime Start => _Model.Value.Start;
        public DateTime End => _Model.Value.End;

        public bool HasLinesThatRequireSigning => _HasLinesThatRequireSigning.Value;

        public string Department => _Model.Value.Department.CodeAndName;

        /// <summary>
        ///     Displays start and end of the span of this shift
        /// </summary>
        public string ShiftCodePeriod => _Model.Value.ShiftCodePeriod;
        public bool HasShiftCode => !(string.IsNullOrEmpty(_Model.Value.ShiftCode));
        /// <summary>
        /// A status code of "99" hides the shift information.
        /// </summary>
        public bool ShowShiftInfo => _Model.Value.Status.Code != "99";

        /// <summary>
        ///     Is this day available for changes via signing.
        /// </summary>
        public bool AllowSigning => _Model.Value.AllowSigning;

        public ICommand RegisterSignedCommand { get; }
        public ICommand RegisterUnsignedCommand { get; }
        public ICommand SignAndReturnCommand { get; }
        public ICommand UnsignAndReturnCommand { get; }
        public ICommand NavigateToDetailsCommand { get; }

        public bool Approved
        {
            get => _Approved.Value;
            set => _Approved.Value = value;
        }
        public bool IsFullySignedByEmployee => _IsFullySignedByEmployee.Value;
        public bool Unapproved => _Unapproved.Value;
        public bool CanApprove => _CanApprove.Value;
        public bool CanUnapprove => _CanUnapprove.Value;
        public bool SigningDisabled => _SigningDisabled.Value;
        public bool SigningEnabled => _SigningEnabled.Value;
        public Color TextColor => _TextColor.Value;

        async void NavigateToDetailsCommandActionAsync()
        {
            // The flag is static, so it is shared by every item. While one navigation is pending,
            // taps on any item are ignored.
            if (_IsNavigating) return;
            _IsNavigating = true;
            await Shell.Current.GoToAsync<AccountingItemPage>(this);
            _IsNavigating = false;
        }

        void RegisterUnsignedCommandAction()
        {
            // The result is handled in a continuation. Any updates are posted to the main thread
            // before Approved or the model are touched. Nothing happens once this view model is
            // disposed.
            _HourListService.UnsignAccountingItem(_Model.Value.Key, System.Threading.CancellationToken.None).ContinueWith(result =>
            {
                if (IsDisposed)
                    return;

                if (result.IsFaulted)
                {
                    // A failed unsign puts the item back to approved.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Approved = true;
                    });
                    return;
                }

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    RefreshViewModelAsync();
                });
            });
            // This optimistic update runs on the caller's thread right away. The revert or refresh
            // is only posted to the main thread from the continuation, so it runs after this
            // assignment.
            Approved = false;
        }

        void RegisterSignedCommandAction()
        {
            _HourListService.SignAccountingItem(_Model.Value.Key, System.Threading.CancellationToken.None).ContinueWith(result =>
            {
                if (IsDisposed)
                    return;

                if (result.IsFaulted)
                {
                    // Unable to sign. Revert state to unapproved.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Approved = false;
                    });
                    return;
                }

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    RefreshViewModelAsync();
                });
            });

            // The item is shown as approved before the service answers. The continuation above
            // reverts it if the call fails.
            Approved = true;
        }

        /// <summary>
        /// Reloads the item by its key. Service errors, a null result or a disposed view model
        /// leave the current model unchanged. A successful reload replaces the model value, which
        /// re-derives Approved through the WhenChanged handler.
        /// </summary>
        async void RefreshViewModelAsync()
        {
            AccountingItemModel account;
            try
            {
                account = await _HourListService.GetAccountingItem(_Model.Value.Key, System.Threading.CancellationToken.None);
            }
            catch (Exception)
            {
                return;
            }
            if (account == null || IsDisposed)
                return;

            _Model.Value = account;
        }

        async void SignAndReturnCommandAction()
        {
            // Navigation back finishes first, and only then does the sign request start. The
            // optimistic Approved change therefore happens after leaving the page.
            await Shell.Current.GoBackAsync();
            RegisterSignedCommandAction();
        }

        async void UnsignAndReturnCommandActionAsync()
        {
            // Mirrors SignAndReturnCommandAction: go back first, then unsign.
            await Shell.Current.GoBackAsync();
            RegisterUnsignedCommandAction();
        }
        public IList<AccountingItemDetailViewModel> AccountingItemDetails => _AccountingItemDetails.Value;

        public bool SignedByEmployee => !string.IsNullOrEmpty(_Model.Value.EmployeeSignature);
        public string EmployeeSignature => _Model.Value.EmployeeSignature;

        /// <summary>
        /// Shows a leader mark when at least one detail has a non-empty signature with that code.
        /// </summary>
        public bool ShowSignedByLeader1 => _Model.Value.Details.Any(d => d.Signatures.Any(s => s.Code == "Leader1" && !string.IsNullOrEmpty(s.Signature)));
        public bool ShowSignedByLeader2 => _Model.Value.Details.Any(d => d.Signatures.Any(s => s.Code == "Leader2" && !string.IsNullOrEmpty(s.Signature)));

        public bool ShowExported => _Model.Value.Details.Any(d => d.Exported == true);

        /// <summary>
        /// The employee text switches between the full and partial approval strings based on
        /// IsFullySignedByEmployee from the model.
        /// </summary>
        public string EmployeeSignatureText => IsFullySignedByEmployee
                ? AppLocalization.HourList_Emp_Appr
                : AppLocalization.HourList_Emp_Part_Appr;
        /// <summary>
        /// Leader texts use the full approval string only when IsFullySigned finds that leader's
        /// signature on every detail.
        /// </summary>
        public string Leader1SignatureText => IsFullySigned("Leader1") ? AppLocalization.HourList_Lvl1_Appr : AppLocalization.HourList_Lvl1_Part_Appr;
        public string Leader2SignatureText => IsFullySigned("Leader2") ? AppLocalization.HourList_Lvl2_Appr : AppLocalization.HourList_Lvl2_Part_Appr;

        public string Leader1Signature => GetLeaderSign("Leader1");
        public string Leader2Signature => GetLeaderSign("Leader2");

        /// <summary>
        /// Takes the first comment with the matching code. If there is none, the result is null and
        /// HasOvertimeComment is false.
        /// </summary>
        public string OvertimeComment => _Model.Value.Comments.FirstOrDefault(c => c.Code == "OvertimeComment")?.Comment;
        public bool HasOvertimeComment => !string.IsNullOrEmpty(OvertimeComment);
        public string RemarkComment => _Model.Value.Comments.FirstOrDefault(c => c.Code == "Remark")?.Comment;
        public bool HasRemarkComment => !string.IsNullOrEmpty(RemarkComment);
        public bool HasComments => HasOvertimeComment || HasRemarkComment;

        /// <summary>
        /// This is true when no detail lacks a non-empty signature with the given code. With three
        /// details and two signed it is false; with no details it is true.
        /// </summary>
        bool IsFullySigned(string signKey) => !_Model.Value.Details.Any(i => !i.Signatures.Any(d => d.Code == signKey && !string.IsNullOrEmpty(d.Signature)));

        /// <summary>
        /// Collects the non-empty signatures with the given code across all details, removes
        /// duplicates and joins them with new lines. For example, signatures "A", "A", "B" give "A"
        /// and "B" on two lines, and no signatures give an empty string.
        /// </summary>
        string GetLeaderSign(string signKey) => string.Join(Environment.NewLine,
            _Model.Value.Details
                .SelectMany(d => d.Signatures.Where(s => s.Code == signKey && !string.IsNullOrEmpty(s.Signature))
                .Select(s => s.Signature)).Distinct());
    }
}
