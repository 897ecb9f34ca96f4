/*
 * Opens the page for requesting an available shift and the page showing such a request's details.
 * One domain model is built around the available shifts service when this service is constructed,
 * and every view model this instance creates is handed that same model. Each method builds its
 * view model and then navigates to the page type through the base class.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.AvailableShifts;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Common.Models;
using LanreRix.UI.Pages.YesPlease.DomainModels;
using LanreRix.UI.Pages.YesPlease.ViewModels;
using LanreRix.UI.Pages.YesPlease.Views;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public sealed class YesPleaseNavigationService : NavigationServiceBase, IYesPleaseNavigationService
    {
        /// <summary>
        /// Shared by every page this instance opens, not rebuilt per navigation.
        /// </summary>
        private readonly YesPleaseDomainModel _YesPleaseDomainModel;

        public YesPleaseNavigationService(IAvailableShiftsService availableShiftsService)
        {
            // Built once here, so all later navigations reuse the same domain model.
            _YesPleaseDomainModel = new YesPleaseDomainModel(availableShiftsService);
        }

        public Task NavigateToCreateYesPleaseRequestPageAsync(IOwnerContext ownerContext, AvailableShiftEventViewModel availableShift, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            var viewModel = new CreateYesPleaseRequestViewModel(ownerContext, _YesPleaseDomainModel, availableShift, performedOperations);
            return GoToAsync<CreateYesPleaseRequestPage>(viewModel);
        }

        public Task NavigateToYesPleaseRequestDetailsPageAsync(IOwnerContext ownerContext, AvailableShiftEventViewModel availableShift, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            var viewModel = new YesPleaseRequestDetailsViewModel(ownerContext, _YesPleaseDomainModel, availableShift, performedOperations);
            return GoToAsync<YesPleaseRequestDetailsPage>(viewModel);
        }
    }
}
