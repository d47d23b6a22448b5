using UnityEngine;

/// <summary>
/// Запрос выполнен (статус установлен) handler.
/// </summary>
[AddComponentMenu("Network/Wall/Request Completed Status Setted Handler")]
public class RequestCompletedStatusSettedHandler : BaseHandler<System.Action<long, long>>
{
    /// <summary>
    /// Вызывается при выполнении запроса.
    /// </summary>
    /// <param name="wallId">Wall identifier.</param>
    /// <param name="entryId">Entry identifier.</param>
    public void OnCompletedStatusSetted(long wallId, long entryId)
    {
        if (action != null)
        {
            action.Invoke(wallId, entryId);
        }
    }
}
