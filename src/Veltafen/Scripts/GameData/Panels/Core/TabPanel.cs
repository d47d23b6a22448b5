/*
 * Declares tab kinds and a generic tab panel contract that can be initialized, reset and asked
 * whether it is initialized.
 */
using Veltafen.DataResources;

namespace Veltafen
{
    public enum OpenedTabType
    {
        Tools,
        Bonuses,
        Foods,
        Different,
        Ingredient
    }

    public interface ITabPanel<T>
    {
        void Init(T data);

        bool IsInitialized();

        void ResetPanel();
    }
       
}
