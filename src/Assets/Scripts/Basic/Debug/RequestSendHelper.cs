/*
 * Declares an empty class that has only a parameterless constructor.
 */
namespace Veltafen.Network
{
    public class RequestSendHelper
    {
        public RequestSendHelper()
        {
        }
    }
}
