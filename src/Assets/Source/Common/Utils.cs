using UnityEngine;

/// <summary>
/// Некоторые вспомогательные методы, не вошедшие в другие классы
/// </summary>
namespace MIVIZA.Common
{
    public class Utils
    {
        public static void SaveSettingsXML(string path)
        {
            Debug.Log("Editor Functions!");
        }

        public static void LoadSettingsXML(string path)
        {
            Debug.Log("Editor Functions!");
        }
    }
}
