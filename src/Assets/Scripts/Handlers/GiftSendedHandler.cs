using UnityEngine;

/// <summary>
/// Гифт отправлен handler.
/// </summary>
[AddComponentMenu("Network/Gift Sended Handler")]
public class GiftSendedHandler : TwoStateHandler<System.Action<GiftSendedHandler.MessageData>, System.Action<int>>
{
    /// <summary>
    /// Тип для получения данных.
    /// </summary>
    public class MessageData
    {
        /// <summary>
        /// Gets or sets отправитель.
        /// </summary>
        /// <value>Отправитель.</value>
        public long Sender { get; set; }

        /// <summary>
        /// Gets or sets получатель.
        /// </summary>
        /// <value>Получатель.</value>
        public long Receiver { get; set; }

        /// <summary>
        /// Gets or sets иденификатор гифта.
        /// </summary>
        /// <value>Иденификатор гифта.</value>
        public string GiftId { get; set; }

        /// <summary>
        /// Gets or sets количество гифтов.
        /// </summary>
        /// <value>Количество гифтов.</value>
        public int Count { get; set; }
    }

    /// <summary>
    /// Вызывается при успешном выполнении запроса.
    /// </summary>
    /// <param name="data">Данные.</param>
    public void OnGiftSended(MessageData data)
    {
        Debug.Log("GiftSendedHandle : OnGiftSended ");
        if (action != null)
        {
            Debug.Log("GiftSendedHandle : OnGiftSended : action not null");
            action.Invoke(data);
        }
        else
        {
            Debug.Log("GiftSendedHandle : OnGiftSended : action is null");
        }
    }

    /// <summary>
    /// Вызывается при неуспешном выполнении запроса.
    /// </summary>
    /// <param name="errorCode">Код ошибки.</param>
    public void OnGiftSendedFail(int errorCode)
    {
        Debug.Log("GiftSendedHandle : OnGiftSendedFail ");
        if (failAction != null)
        {
            Debug.Log("GiftSendedHandle : OnGiftSendedFail : failAction not null ");
            failAction.Invoke(errorCode);
        }
        else
        {
            Debug.Log("GiftSendedHandle : OnGiftSendedFail : action is null");
        }
    }
}
