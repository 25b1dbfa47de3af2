/*
 * Declares a service that reports the device's IP address as a string.
 */
namespace TelneNo.Interfaces
{
    public interface IIpAddressManager
    {
        string GetIpAddress();
    }
}
