/*
 * Lists the device kinds, numbered zero for Phone through three for Simulator.
 */
namespace ZalbeVel.Core.Enums
{
    public enum DeviceType
    {
        Phone,
        Pad,
        Pod,
        Simulator
    }
}
