/*
 * Plays a double-contour emission sized to this button whenever gifts arrive. It runs only if at
 * least one gift came in and no window named GIFTS_PANEL is currently open.
 */
using UnityEngine;
using Veltafen.Network;
using System.Collections.Generic;

namespace Veltafen
{
    [RequireComponent(typeof(UIButton))]
    [RequireComponent(typeof(GiftsReceivedHandler))]
    [RequireComponent(typeof(DoubleContour))]
    public class HUDGiftsButton : MonoBehaviour
    {
        private void OnEnable()
        {
            GetComponent<GiftsReceivedHandler>().RegisterAction(OnGiftsReceived);
        }

        private void OnGiftsReceived(List<GiftData> gifts)
        {
            if (!Game.GetWindowState().ExistWindow("GIFTS_PANEL") && gifts.Count != 0)
            {
                // The button's own width and height set the extent of the contour.
                float width = GetComponent<UIButton>().width;
                float height = GetComponent<UIButton>().height;
                GetComponent<DoubleContour>().Emit(transform, width, height, 2f, 120.0f);
            }
        }

    }
}
