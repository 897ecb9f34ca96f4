/*
 * Turns absence code models into view models, each carrying the appearance converter, its own new
 * group view model and its properties in sort order, then orders the codes themselves by sort
 * order.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Logic.Absence.Models;
using Galbemex.Wfm.Mvvm.Interfaces;
using LanreRix.UI.Pages.Absence.Converters;
using LanreRix.UI.Pages.Absence.ViewModels;
using LanreRix.UI.Pages.Common.Factories;

namespace LanreRix.UI.Pages.Absence.Factories;

public sealed class AbsenceCodeViewModelFactory : IViewModelFactory<AbsenceCodeModel, AbsenceCodeViewModel>
{
    private readonly IAbsenceGroupTypeAppearanceConverter _AbsenceGroupTypeAppearanceConverter;

    public AbsenceCodeViewModelFactory(IAbsenceGroupTypeAppearanceConverter absenceGroupTypeAppearanceConverter)
    {
        _AbsenceGroupTypeAppearanceConverter = absenceGroupTypeAppearanceConverter
            ?? throw new ArgumentNullException(nameof(absenceGroupTypeAppearanceConverter));
    }

    /// <summary>
    /// Properties without a sort order go last, e.g. 2, null, 1 become 1, 2, null; a null property
    /// list counts as empty, and OrderBy keeps the input order of ties, for the properties as for
    /// the codes.
    /// </summary>
    public IEnumerable<AbsenceCodeViewModel> CreateViewModels(IOwnerContext ownerContext, IEnumerable<AbsenceCodeModel> models)
        => models
            .Select(p => new AbsenceCodeViewModel(
                ownerContext,
                _AbsenceGroupTypeAppearanceConverter,
                p.Code,
                p.Name,
                p.AllowRegisterHourAbsence,
                p.AllowRegisterComment,
                p.DefaultDaysOfAbsence,
                p.SortOrder,
                new AbsenceCodeGroupViewModel(ownerContext, p.AbsenceGroup.Key, p.AbsenceGroup.Name, p.AbsenceGroup.Type),
                (p.AbsenceProperties ?? []).OrderBy(a => a.SortOrder ?? int.MaxValue).Select(a => new AbsencePropertyViewModel(ownerContext, a)),
                p.ChildRequirement))
            .OrderBy(p => p.SortOrder)
            .ToList();
}
