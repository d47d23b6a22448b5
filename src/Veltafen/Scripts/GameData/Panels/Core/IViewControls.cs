/*
 * Contract for view controls that are initialized with data and a parent IGameObject, and that can
 * be reset.
 */
using UnityEngine;

namespace Veltafen
{
    public interface IViewControls<T>
    {
        void Init(T data, IGameObject parent);
        void Reset();
    }
}
