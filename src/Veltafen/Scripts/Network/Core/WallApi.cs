/*
 * Declares the wall message kinds Message and Request, numbered 0 and 1.
 */
namespace Veltafen
{
    namespace WallApi
    {
        public enum MessageType
        {
            Message,
            Request,
        }
    }
}
