/*
 * Declares panel contracts: showing and hiding with completion callbacks, data initialization and
 * reset, HUD panels that add initialization to IPanel, and moving between pages.
 */
using UnityEngine;
using Veltafen.DataResources;
using System;

namespace Veltafen
{
    public interface IPanel
    {
        void Show(Action completeAction);
        /// <summary>
        /// Unlike the callback for Show, the completion callback here takes an object argument.
        /// </summary>
        void Hide(Action<object> completeAction);
    }

    public interface IDataPanel<T>
    {
        void Init(T data);
        void ResetPanel();
    }

    public interface IHudPanel<T>
        : IPanel
    {
        void Init(T initData);
    }

    public interface IPageablePanel
    {
        void LoadCurrent();
        void LoadNext();
        void LoadPrev();
        void LoadFirst();
        void LoadLast();

        int GetPageCount();
    }
}
