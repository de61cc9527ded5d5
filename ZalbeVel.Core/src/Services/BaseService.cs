/*
 * Defines a base class for services, with a Trace method that takes a message string.
 */
namespace ZalbeVel.Core.Services
{
	public class BaseService
    {
        public void Trace(string message)
        {
        }

	}
}
