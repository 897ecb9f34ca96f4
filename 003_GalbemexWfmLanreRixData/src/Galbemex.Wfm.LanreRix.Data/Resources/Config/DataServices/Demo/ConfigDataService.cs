/*
 * Demo configuration that answers from fixed values without calling a server, implementing both
 * the current and V1.1 configuration interfaces.
 */
using LanguageExt.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.LanreRix.Data.Common.Entities;
using Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.V1._1;
using Galbemex.Wfm.LanreRix.Data.Resources.Config.Entities;

namespace Galbemex.Wfm.LanreRix.Data.Resources.Config.DataServices.Demo;

public sealed class ConfigDataService : IConfigDataService, V1._1.IConfigDataService
{
    public Task<Result<DefaultValueEntity>> GetDefaultValuesAsync(CancellationToken cancellationToken)
    {
        // The default department code 2010 is the code of the first department returned by
        // GetAccessibleDepartmentsAsync, so the default is one the user can access.
        return new DefaultValueEntity
        {
            DepartmentCode = "2010"
        }.ToTaskResult();
    }

    public Task<Result<IEnumerable<Department>>> GetAccessibleDepartmentsAsync(CancellationToken cancellationToken)
    {
        // A new array is built on each call, so changes a caller makes to the returned items are
        // not seen by later calls.
        var items = new Department[] {
            new() { Code = "2010", Name = "Sengepost 1", ShortName = "Post 1" },
            new() { Code = "2020", Name = "Sengepost 2A", ShortName = "Post 2A" },
        };

        return items.AsEnumerable().ToTaskResult();
    }

    public Task<Result<Dictionary<string, object>>> GetFeaturesAsync(CancellationToken cancellationToken)
    {
        // Values are typed object: most flags are bool, but flexitime:changecommentminlength is
        // the int 15, so readers must check the type. Of the flags, only
        // allowUsageAndErrorReportingToThirdParty and requirePinCode are false.
        return new Dictionary<string, object>
            {
                {"calendar", true },
                {"flexitime", true },
                {"flexitime:strict", true },
                {"flexitime:changecommentminlength", 15 },
                {"yesplease", true },
                {"callouts", true },
                {"colleagues", true },
                {"banks", true },
                {"tasks", true},
                {"absences", true},
                {"availability", true},
                {"workschedule", true},
                {"timesheets", true},
                {"registerabsence", true},
                {"allowUsageAndErrorReportingToThirdParty", false},
                {"requirePinCode", false},
                {"allowFingerprint", true},
                {"allowFaceRecognition", true},
                {"extra", true},
                {"requests", true},
            }.ToTaskResult();
    }
}
