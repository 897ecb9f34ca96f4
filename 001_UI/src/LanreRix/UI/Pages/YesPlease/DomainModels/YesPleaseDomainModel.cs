/*
 * Sends create, update, delete and read requests for a shift, named by its key, straight to the
 * available-shifts service and returns the service's task unchanged. Results, cancellation and
 * exceptions therefore all come from the service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts.Models;

namespace LanreRix.UI.Pages.YesPlease.DomainModels;

public sealed class YesPleaseDomainModel
{
	private readonly IAvailableShiftsService _AvailableShiftsService;

	public YesPleaseDomainModel(IAvailableShiftsService availableShiftsService)
	{
		// Fails at construction on a null service, so no request method can later hit a null
		// reference.
		_AvailableShiftsService = availableShiftsService ?? throw new ArgumentNullException(nameof(availableShiftsService));
	}

	public Task<AvailableShiftEventModelBase> CreateYesPleaseRequest(string shiftKey, string comment, CancellationToken cancellationToken) => _AvailableShiftsService.ConfirmYesPleaseAsync(shiftKey, comment, cancellationToken);

	public Task<AvailableShiftEventModelBase> UpdateYesPleaseRequest(string shiftKey, string comment, CancellationToken cancellationToken) => _AvailableShiftsService.UpdateYesPleaseAsync(shiftKey, comment, cancellationToken);

	public Task<AvailableShiftEventModelBase> DeleteYesPleaseRequest(string shiftKey, CancellationToken cancellationToken) => _AvailableShiftsService.DeleteYesPleaseAsync(shiftKey, cancellationToken);

	public Task<AvailableShiftEventModelBase> GetYesPleaseRequest(string shiftKey, CancellationToken cancellationToken) => _AvailableShiftsService.GetYesPleaseAsync(shiftKey, cancellationToken);
}
