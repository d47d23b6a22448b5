using UnityEngine;

/// <summary>
/// Запрос отправлен handler.
/// </summary>
public class RequestSendedHandler : TwoStateHandler<System.Action<RequestSendedHandler.RequestData>, System.Action<int>>
{
    /// <summary>
    /// Класс содержащий данные запроса.
    /// </summary>
    public class RequestData
    {
        /// <summary>
        /// Gets or sets отправитиель.
        /// </summary>
        /// <value>Отправитиель.</value>
        public long Sender { get; set; }

        /// <summary>
        /// Gets or sets иденификатор стены.
        /// </summary>
        /// <value>Стена.</value>
        public long Wall { get; set; }

        /// <summary>
        /// Gets or sets иденификатор предмета.
        /// </summary>
        /// <value>Предмет.</value>
        public string ItemId { get; set; }

        /// <summary>
        /// Gets or sets сообщение.
        /// </summary>
        /// <value>Сообщение.</value>
        public string Msg { get; set; }
    }

    /// <summary>
    /// Вызывается при выполнении запроса.
    /// </summary>
    /// <param name="data">Данные запроса.</param>
    public void OnRequestSended(RequestData data)
    {
        if (action != null)
        {
            action.Invoke(data);
        }
    }

    /// <summary>
    /// Вызывается при неуспешном выполнении запроса.
    /// </summary>
    /// <param name="errorCode">Код ошибки.</param>
    public void OnRequestSendedFail(int errorCode)
    {
        if (failAction != null)
        {
            failAction.Invoke(errorCode);
        }
    }
}
