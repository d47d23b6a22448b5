using UnityEngine;
using System.Collections.Generic;
using Veltafen.Network;


/// <summary>
/// Новость получена handler.
/// </summary>
[AddComponentMenu("Network/News Received Handler")]
public class NewsReceivedHandler : TwoStateHandler<System.Action<List<NewsData>>, System.Action<int>>
{
    /// <summary>
    /// Вызывается при успешном выполнении запроса.
    /// </summary>
    /// <param name="news">Полученные новости.</param>
    public void OnNewsReceived(List<NewsData> news)
    {
        if (action != null)
        {
            action.Invoke(news);
        }
    }

    /// <summary>
    /// Вызывается при неуспешном выполнении запроса.
    /// </summary>
    /// <param name="error">Код ошибки.</param>
    public void OnNewsReceivedFail(int error)
    {
        if (failAction != null)
        {
            failAction.Invoke(error);
        }
    }
}
