/*
 * Declares a single call that closes the running application.
 */
namespace ZalbeVel.Core.Services
{
    public interface ICloseApplicationService
    {
        void CloseApplication();
    }
}
