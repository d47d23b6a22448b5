using UnityEngine;

namespace MIVIZA.ZenvaRo
{
    /// <summary>
    /// Слой ввода окна промо (объект "ModuleUI"): живет, пока открыто окно
    /// </summary>
    public class InputSystem : MonoBehaviour
    {
    }
}
