/*
 * Base for singleton panels that jump between three positions supplied by subclasses:
 * SetMode(Hidden) places the panel at GetHiddenPosition, and any other mode uses GetShownPosition
 * or GetNotShownPosition according to isShown, which starts false. Positions are assigned directly
 * to localPosition, with no animation.
 */
using UnityEngine;

public abstract class ShiftPanel<T> : Singleton<T> where T : MonoBehaviour
{
    private bool isShown = false;
	
	private ShiftPanelMode currentMode = ShiftPanelMode.Visible;

	protected void SetMode(ShiftPanelMode mode)
	{
		this.currentMode = mode;	
		this.SetModePosition();
	}

    private void SetShownPosition()
    {
        if (isShown)
        {
            transform.localPosition = GetShownPosition();
        }
        else
        {
            transform.localPosition = GetNotShownPosition();
        }
    }
    
    private void SetModePosition()
	{
		if (this.currentMode == ShiftPanelMode.Hidden)
		{
			transform.localPosition = GetHiddenPosition();
		}
		else
		{
			SetShownPosition();
		}
	}

    public abstract Vector3 GetShownPosition();
    public abstract Vector3 GetNotShownPosition();
	public abstract Vector3 GetHiddenPosition();
}
