using UnityEngine;
using Veltafen.Network;
/// <summary>
/// Взять гифт handler.
/// </summary>
public class TakeGiftHandler : TwoStateHandler<System.Action<GiftData>, System.Action<int>>
{
    /// <summary>
    /// Вызывается при успешном выполнении запроса.
    /// </summary>
    /// <param name="giftData">Подарок.</param>
    public void OnGiftTaken(GiftData giftData)
    {
        if (action != null)
        {
            action.Invoke(giftData);
        }
    }

    /// <summary>
    /// Вызывается при неуспешном выполнении запроса.
    /// </summary>
    /// <param name="code">Код ошибки.</param>
    public void OnGiftTakenFail(int code)
    {
        if (failAction != null)
        {
            failAction.Invoke(code);
        }
    }
}
