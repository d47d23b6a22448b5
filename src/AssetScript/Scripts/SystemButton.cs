/*
 * Survives scene loads and quits the application on every frame Escape is held.
 */
using UnityEngine;

public class SystemButton : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }
}
