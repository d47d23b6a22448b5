using UnityEngine;

/// <summary>
/// Запись результата на локаци записана handler.
/// </summary>
[AddComponentMenu("Data/Record Written Handler")]
public class RecordWrittenHandler : TwoStateHandler<System.Action, System.Action<int>>
{
    /// <summary>
    /// Вызывается при успешном успешном выполнении запроса.
    /// </summary>
    public void OnRecordWritten()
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
    public void OnRecordWrittenFail(int code)
    {
        if (failAction != null)
        {
            failAction.Invoke(code);
        }
    }
}
