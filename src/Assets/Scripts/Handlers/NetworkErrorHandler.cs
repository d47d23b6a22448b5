using UnityEngine;

/// <summary>
/// Ошибка сети handler.
/// </summary>
[AddComponentMenu("Network/Network Error Handler")]
public class NetworkErrorHandler : BaseHandler<System.Action<NetworkErrorType>>
{
    /// <summary>
    /// Вызывается при возникновении ошибки сети.
    /// </summary>
    /// <param name="errorType">Тип ошибки.</param>
    public void OnNetworkError(NetworkErrorType errorType)
    {
        if (action != null)
        {
            action.Invoke(errorType);
        }
    }
}
