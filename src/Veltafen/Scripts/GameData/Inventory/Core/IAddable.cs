/*
 * Contract for an id-keyed count that can be added to or removed from.
 */
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
    public interface IAddable
    {
        string GetId();
        int GetCount();

        void Add(int count);
        void Remove(int count);
    }
}
