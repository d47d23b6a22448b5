/*
 * Declares SearchResultStatus, where success is 0 and thus the default, and fail is 1.
 */
using Veltafen.DataResources.JsonParsers;
using Veltafen.Data;

namespace Veltafen
{
    namespace Network
    {

        namespace Social
        {
        }
                
    }

    public enum SearchResultStatus
    {
        success, 
        fail
    }
}
