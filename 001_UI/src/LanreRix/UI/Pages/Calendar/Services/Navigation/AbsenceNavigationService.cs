/*
 * Builds view models for three absence pages and opens each one, passing in the injected
 * converter, factories, app states and a single shared absence domain model. Each navigation
 * method constructs its view model, awaits GoToAsync for the matching page type with that view
 * model, and only then returns the same instance, so the caller holds the object the page was
 * given. The domain model is created at most once per service instance, on the first
 * create-request or request-detail navigation. Every later view model of those two kinds from this
 * service receives that same object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.ServiceLayer;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Absence.Converters;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Calendar.DomainModels;
using LanreRix.UI.Pages.Calendar.EventOperations;
using LanreRix.UI.Pages.Calendar.Models;
using LanreRix.UI.Pages.Common.Factories;
using LanreRix.UI.Pages.Common.Models;

namespace LanreRix.UI.Pages.Calendar.Services.Navigation
{
    public sealed class AbsenceNavigationService : NavigationServiceBase, IAbsenceNavigationService
    {
        private readonly IAbsenceGroupTypeAppearanceConverter _AbsenceGroupTypeAppearanceConverter;
        /// <summary>
        /// Feeds the request-detail view model. The create-request view model uses
        /// _AbsenceViewModelFactory instead, which has the same generic type but is a separate
        /// dependency.
        /// </summary>
        private readonly IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> _AbsenceCodeViewModelFactory;
        private readonly IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> _AbsenceDepartmentViewModelFactory;
        private readonly IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> _AbsenceShiftsViewModelFactory;
        private readonly IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> _AbsenceViewModelFactory;
        /// <summary>
        /// Lazy defers the factory's Create call until the first Value read instead of running it
        /// during construction. With the default Lazy mode, concurrent first reads still yield one
        /// instance.
        /// </summary>
        private readonly Lazy<DomainModels.AbsenceDomainModel> _AbsenceDomainModel;
        private readonly IAppStates _AppStates;

        public AbsenceNavigationService(
            IAppStates appStates,
            IAbsenceGroupTypeAppearanceConverter absenceGroupTypeAppearanceConverter,
            IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> absenceCodeViewModelFactory,
            IViewModelFactory<AbsenceDepartmentModel, AbsenceDepartmentViewModel> absenceDepartmentViewModelFactory,
            IViewModelFactory<PlannedShiftEventModelBase, AbsenceRequestPlannedShiftViewModel> absenceShiftsViewModelFactory,
            IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel> absenceViewModelFactory,
            IAbsenceDomainModelFactory absenceDomainModelFactory)
        {
            // Each guarded dependency throws ArgumentNullException naming its parameter, so a
            // missing registration fails when the service is built rather than on the first
            // navigation.
            _AbsenceGroupTypeAppearanceConverter = absenceGroupTypeAppearanceConverter
                ?? throw new ArgumentNullException(nameof(absenceGroupTypeAppearanceConverter));
            _AbsenceCodeViewModelFactory = absenceCodeViewModelFactory
                ?? throw new ArgumentNullException(nameof(absenceCodeViewModelFactory));
            _AbsenceDepartmentViewModelFactory = absenceDepartmentViewModelFactory
                ?? throw new ArgumentNullException(nameof(absenceDepartmentViewModelFactory));
            _AbsenceShiftsViewModelFactory = absenceShiftsViewModelFactory
                ?? throw new ArgumentNullException(nameof(absenceShiftsViewModelFactory));
            _AbsenceViewModelFactory = absenceViewModelFactory
                 ?? throw new ArgumentNullException(nameof(absenceViewModelFactory));
            _AppStates = appStates ?? throw new ArgumentNullException(nameof(appStates));
            _AbsenceDomainModel = new Lazy<DomainModels.AbsenceDomainModel>(
                absenceDomainModelFactory.Create);
        }

        public async Task<Absence.ViewModels.PlannedAbsenceDetailViewModel> NavigateToPlannedAbsenceDetailPage(IOwnerContext ownerContext, PlannedAbsenceEventViewModel plannedAbsenceEventViewModel, IListProperty<IEventViewModel> calendarEvents)
        {
            // The planned-absence detail page needs only the owner context, the converter and the
            // event. It never reads _AbsenceDomainModel, so opening this page alone does not
            // create the domain model.
            var viewModel = new Absence.ViewModels.PlannedAbsenceDetailViewModel(
                ownerContext, 
                _AbsenceGroupTypeAppearanceConverter, 
                plannedAbsenceEventViewModel);
            await GoToAsync<Absence.Views.PlannedAbsenceDetailPage>(viewModel);
            return viewModel;
        }

        public async Task<Absence.ViewModels.CreateAbsenceRequestViewModel> NavigateToCreateAbsenceRequestPage(IOwnerContext ownerContext, AbsenceRequestDefaultValues defaultValues, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            // Reading _AbsenceDomainModel.Value here, or in the request-detail method, creates the
            // domain model on the first call. performedOperations is handed to the view model
            // unchanged, and this service never invokes it.
            var viewModel = new CreateAbsenceRequestViewModel(
                ownerContext,
                _AppStates,
                _AbsenceViewModelFactory,
                _AbsenceDepartmentViewModelFactory, 
                _AbsenceShiftsViewModelFactory,
                _AbsenceDomainModel.Value,
                performedOperations,
                defaultValues);

            await GoToAsync<Absence.Views.CreateAbsenceRequestPage>(viewModel);
            return viewModel;
        }

        public async Task<Absence.ViewModels.AbsenceRequestDetailViewModel> NavigateToAbsenceRequestDetailPageAsync(IOwnerContext ownerContext, AbsenceRequestEventViewModel absenceRequestEventViewModel, Action<IEnumerable<CalendarEventOperation>> performedOperations)
        {
            // Unlike the create page, this view model takes _AbsenceCodeViewModelFactory and the
            // appearance converter. It receives the same lazily created domain model instance that
            // create-request view models get.
            Absence.ViewModels.AbsenceRequestDetailViewModel viewModel = new Absence.ViewModels.AbsenceRequestDetailViewModel(
                ownerContext, 
                _AbsenceGroupTypeAppearanceConverter, 
                _AbsenceCodeViewModelFactory,
                _AbsenceDepartmentViewModelFactory,
                _AbsenceShiftsViewModelFactory, 
                absenceRequestEventViewModel, 
                _AbsenceDomainModel.Value,
                performedOperations);

            await GoToAsync<Absence.Views.AbsenceRequestDetailPage>(viewModel);
            return viewModel;
        }
    }
}
