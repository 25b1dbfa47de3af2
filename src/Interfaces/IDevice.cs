/*
 * Declares a service that returns an identifier for the device as text.
 */
namespace TelneNo.Interfaces
{
    public interface IDevice
    {
        string GetIdentifier();
    }
}
