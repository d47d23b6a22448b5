/*
 * Captures a screenshot into a numbered PNG and then offers it in a ScreenshotPanel.
 * TakeScreenShot starts a coroutine that covers the screen with a fullscreen collider panel,
 * requests the capture, advances the saved counter and waits four seconds. If the file is missing
 * it only hides the cover. Otherwise it loads the file into a texture and opens the panel once the
 * cover has finished hiding.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;

namespace Veltafen {
public class ScreenShotController : Singleton<ScreenShotController> {

    void Awake() {
        if(!started) {
            started = true;
            DontDestroyOnLoad(base.gameObject);
        } else {
            Destroy(base.gameObject);
        }
    }
    private string GetNewScreenShotFileName() {
        // The stored counter starts at -1, so the first file is ScreenShot0.png, then
        // ScreenShot1.png, and so on.
        int lastScreenShotNumber = SaveManager.GetInt("PREV_SCREEN_SHOT_NUMBER", -1);
        return "ScreenShot" + (lastScreenShotNumber + 1) + ".png";
    }

    public void TakeScreenShot() {
        StartCoroutine(CorTakeScreenShot());
    }

    private IEnumerator CorTakeScreenShot() {
        GameObject wait = ObjectUtils.CreateGameObject(PrefabsHolder.GetFullscreenColliderPrefab(), 0f, 0f, -100f);
        wait.GetComponent<FullscreenColliderPanel>().Show(null);
        var fileName = GetNewScreenShotFileName();

        Application.CaptureScreenshot(SaveManager.GetFullFileName(fileName));
        Debug.Log(SaveManager.GetFullFileName(fileName));
        // The counter advances right after the capture request, before the file is checked.
        SaveManager.SetInt("PREV_SCREEN_SHOT_NUMBER", SaveManager.GetInt("PREV_SCREEN_SHOT_NUMBER", -1) + 1);
        yield return new WaitForSeconds(4f);
        if(!SaveManager.ExistFile(fileName)) {
            Debug.Log(Application.persistentDataPath + "/" + fileName);
            wait.GetComponent<FullscreenColliderPanel>().Hide(null);
        } else {
            byte[] imageBytes = SaveManager.ReadFile(fileName);
            Texture2D t = new Texture2D(512, 512);
            t.LoadImage(imageBytes);
            // The panel opens only if no other window is open by the time the cover's hide
            // callback runs.
            wait.GetComponentInChildren<FullscreenColliderPanel>().Hide(t1 => {
                if(!Game.GetWindowState().ExistWindows()) {
                    ScreenshotPanel.Data d = new ScreenshotPanel.Data() { name = fileName, screenBytes = imageBytes, screenshotTexture = t};
                    ScreenshotPanel.Create(d);
                }
            });
        }
    }
    
    private static bool started = false;
}
}
