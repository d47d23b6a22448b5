using System.Collections.Generic;
using UnityEngine;
using Veltafen.Network;
/// <summary>
/// Полученные гифты handler.
/// </summary>
[AddComponentMenu("Network/Gifts/Gifts Received Handler")]
public class GiftsReceivedHandler : TwoStateHandler<System.Action<List<GiftData>>, System.Action<int>>
{
    /// <summary>
    /// Вызывается при успешном выполнении запроса.
    /// </summary>
    /// <param name="gifts">Гифты.</param>
    public void OnGiftsReceived(List<GiftData> gifts)
    {
        if (action != null)
        {
            action.Invoke(gifts);
        }
    }

    /// <summary>
    /// Вызывается при неуспешном выполнении запроса.
    /// </summary>
    /// <param name="errorCode">Код ошибки.</param>
    public void OnGiftsReceivedFailed(int errorCode)
    {
        Debug.Log("GIFTRECEIVEDHANDLER : OnGiftsReceivedFailed");
        if (failAction != null)
        {
            Debug.Log("GIFTRECEIVEDHANDLER : failAction not null");
            failAction.Invoke(errorCode);
        }
    }
}
