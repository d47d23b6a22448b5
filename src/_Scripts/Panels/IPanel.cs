/*
 * IPanel declares no members; IHudPanel<T> requires Show, and a Hide whose callback takes a T.
 */
using System;

namespace Veltafen
{
    public interface IPanel
    {
    }

    public interface IHudPanel<T>
    {
        void Show(System.Action completeAction);
        void Hide(System.Action<T> completeAction);
    }
}
