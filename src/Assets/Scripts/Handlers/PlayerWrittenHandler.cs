using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using Veltafen.Network;
/// <summary>
/// Игрок записан handler.
/// </summary>
[AddComponentMenu("Network/Player Written Handler")]
public class PlayerWrittenHandler : TwoStateHandler<System.Action, System.Action<int>>
{
    /// <summary>
    /// Вызывается при успешном выполнении запроса.
    /// </summary>
    public void OnUserWritten()
    {
        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// Вызывается при неуспешном выполнении запроса.
    /// </summary>
    /// <param name="error">Ошибка.</param>
    public void OnUserWritenFail(int error)
    {
        if (failAction != null)
        {
            failAction.Invoke(error);
        }
    }
}
