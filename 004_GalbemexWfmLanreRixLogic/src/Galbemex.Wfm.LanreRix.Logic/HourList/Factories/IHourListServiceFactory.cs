/*
 * Creates an hour list service asynchronously; the result may be null.
 */
namespace Galbemex.Wfm.LanreRix.Logic.HourList.Factories
{
    public interface IHourListServiceFactory
    {
        Task<IHourListService?> Create(CancellationToken cancellationToken);
    }
}
