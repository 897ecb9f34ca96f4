/*
 * Builds calendar event models from V2 event entities. Each entity is keyed by its Key and Kind,
 * and its parent by the same fields. All further work is left to the base factory.
 */
using System.Collections.Generic;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.Entities.V2;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Models;
using Galbemex.Wfm.LanreRix.Logic.Calendar.Parsers;
using Galbemex.Wfm.LanreRix.ServiceLayer.Logic;

namespace Galbemex.Wfm.LanreRix.Logic.Calendar.Factories.V2;

public sealed class EventModelFactory : EventModelFactoryBase<EventEntity>, IModelFactory<EventEntity, EventModelBase>
    {
        #region Constructors

        public EventModelFactory(IAbsenceGroupTypeParser absenceGroupTypeParser) : base(absenceGroupTypeParser)
        {
        }

        #endregion

        #region Public Methods

        public IEnumerable<EventModelBase> CreateModels(IEnumerable<EventEntity> entities)
        {
            // Unlike V1, this factory does not check the parent's Kind. The parent key is null
            // only when Parent itself is null.
            return CreateModels(entities, entity => new UniqueKey(entity.Key, entity.Kind), entity => entity.Parent is null ? null : new UniqueKey(entity.Parent.Key, entity.Parent.Kind));
        }

        #endregion
    }
