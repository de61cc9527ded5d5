/*
 * Exposes device metrics through a single sizing service property.
 */
namespace ZalbeVel.Core.Services
{
    public interface IDeviceService
    {
        ISizingService Sizing { get; }

    }
}
