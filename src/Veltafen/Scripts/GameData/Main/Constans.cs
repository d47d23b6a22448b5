/*
 * Declares TypeSave, which lists the save storage kinds File, PlayPrefs and SinglePrefs.
 */
namespace Veltafen
{
    namespace Data.Serialization.Json
    {
    }

    public enum TypeSave
    {
        File,
        PlayPrefs, 
        SinglePrefs,
    }
}
