using UnityEngine;

/// <summary>
/// Забрать все гифты handler.
/// </summary>
public class TakeAllGiftsHandler : TwoStateHandler<System.Action, System.Action<int>>
{
    /// <summary>
    /// Вызывается при успешном выполнении запроса.
    /// </summary>
    public void OnAllGiftsTaken()
    {
        if (action != null)
        {
            action.Invoke();
        }
    }

    /// <summary>
    /// Вызывается при неуспешном выполнении запроса.
    /// </summary>
    /// <param name="code">Код ошибки.</param>
    public void OnAllGiftsTakeFail(int code)
    {
        if (failAction != null)
        {
            failAction.Invoke(code);
        }
    }
}
