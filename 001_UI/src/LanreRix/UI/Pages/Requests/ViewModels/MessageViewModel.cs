/*
 * Shows one request message log entry to the view, read-only: its entry type, text, signature and
 * time stamp. The time stamp is formatted with the "g" pattern, the current culture's short date
 * followed by its short time. A null entry is rejected at construction.
 */
using Galbemex.Wfm.LanreRix.Logic.Common.Models;
using Galbemex.Wfm.LanreRix.Logic.Requests.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.BaseClasses.ComponentModel;

namespace LanreRix.UI.Pages.Requests.ViewModels;

/// <summary>
///     A message written on a request, by the user or by the request's processor.
/// </summary>
public sealed class MessageViewModel : AppViewModelBase
{
    private readonly RequestMessageLogEntryModel _Message;

    public MessageViewModel(IOwnerContext ownerContext, RequestMessageLogEntryModel message) : base(ownerContext)
    {
        _Message = message ?? throw new ArgumentNullException(nameof(message));
    }

    public RequestMessageLogEntryType EntryType => _Message.EntryType;

    public string Message => _Message.Message;

    public string Signature => _Message.Signature;

    public string TimeStampString => _Message.TimeStamp.ToString("g");
}
