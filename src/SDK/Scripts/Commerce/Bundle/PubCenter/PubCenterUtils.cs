/*
 * Computes a world position just beyond the upper-right corner of an ad window centred on the
 * screen.
 */
using UnityEngine;

namespace MIVIZA.Commerce {
    public class PubCenterUtils {
        public static Vector3 getClosePosition(double WinWidth, double WinHeight) {
            // Screen centre plus half the window size gives the window's upper-right corner in
            // screen pixels; for a 1920×1080 screen and a 300×250 window that is (1110, 665).
            int screenX = (int)(Screen.currentResolution.width / 2 + WinWidth / 2);
            int screenY = (int)(Screen.currentResolution.height / 2 + WinHeight / 2);

            Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(screenX, screenY, 400));

            return new Vector3(point.x + 20, point.y + 20, -100);
        }
    }
}
