/*
 * Declares one awaitable call that opens a file given by its name.
 */
using System.Threading.Tasks;

namespace ZalbeVel.Core.Services
{
    public interface IPDFReaderService
    {
        Task OpenFile(string fileName);
    }
}
