/*
 * Gives the shared device-service interface an Android sizing service, which the constructor
 * creates for each instance.
 */
using ZalbeVel.Core.Services;

namespace ZalbeVel.Droid
{
    public class DeviceService : IDeviceService
    {
        public DeviceService()
        {
            Sizing = new SizingService();
        }

        public ISizingService Sizing { get; private set; }
    }
}
