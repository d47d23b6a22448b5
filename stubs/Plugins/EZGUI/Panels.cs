// Stand-in for EZ GUI (AnBSoft) panels: UIPanelBase, UIPanel, UIPanelManager, UIManager, EZTransition; a transition ends at once and runs its end delegates (bring-in activates the panel; dismiss deactivates it only where the panel asks, deactivateAllOnDismiss).
using System;
using UnityEngine;

[Serializable]
public class EZTransition
{
	[Serializable]
	public class AnimParams
	{
		public Vector3 vec;
		public Vector3 vec2;
	}

	public string name;
	public AnimParams[] animParams = new AnimParams[0];

	public EZTransition(string name) { this.name = name; }
}

[Serializable]
public class EZTransitionList
{
	public EZTransition[] list;

	public EZTransitionList(params string[] names)
	{
		list = new EZTransition[names.Length];
		for (int i = 0; i < names.Length; i++)
			list[i] = new EZTransition(names[i]);
	}
}

public class UIPanelManager : MonoBehaviour
{
	public enum SHOW_MODE { BringInForward, BringInBack, DismissForward, DismissBack }
}

public abstract class UIPanelBase : MonoBehaviour
{
	public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

	// Indexed by UIPanelManager.SHOW_MODE.
	public EZTransitionList Transitions = new EZTransitionList("Bring In Forward", "Bring In Back", "Dismiss Forward", "Dismiss Back");
	// Set on a panel that is put away (deactivated) when dismissed.
	public bool deactivateAllOnDismiss;
	TransitionCompleteDelegate tempTransCompleteDel;
	int transitionCount;

	// Transitions end at once, so none is ever under way.
	public bool IsTransitioning { get { return false; } }

	public void AddTempTransitionDelegate(TransitionCompleteDelegate del) { tempTransCompleteDel += del; }

	public EZTransition GetTransition(UIPanelManager.SHOW_MODE mode) { return Transitions.list[(int)mode]; }

	public EZTransition GetTransition(string transName)
	{
		foreach (EZTransition t in Transitions.list)
			if (t.name == transName)
				return t;
		return null;
	}

	public void StartTransition(UIPanelManager.SHOW_MODE mode) { StartTransition(GetTransition(mode)); }

	public void StartTransition(string transName) { StartTransition(GetTransition(transName)); }

	void StartTransition(EZTransition t)
	{
		if (t == null)
			return;
		int serial = ++transitionCount;
		bool bringIn = t == Transitions.list[0] || t == Transitions.list[1];
		if (bringIn)
			gameObject.SetActive(true);
		// The transition ends at once: its end delegates run now.
		TransitionCompleteDelegate temp = tempTransCompleteDel;
		tempTransCompleteDel = null;
		temp?.Invoke(this, t);
		// A dismissed panel that asks for it is deactivated, unless its delegates started another transition.
		if (!bringIn && deactivateAllOnDismiss && this && serial == transitionCount)
			gameObject.SetActive(false);
	}
}

public class UIPanel : UIPanelBase { }

public class UIManager : MonoBehaviour
{
	static UIManager s_Instance;

	public IKeyFocusable FocusObject { get; set; }

	public static UIManager instance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = (UIManager)FindObjectOfType(typeof(UIManager));
			if (s_Instance == null)
				s_Instance = new GameObject("UIManager").AddComponent<UIManager>();
			return s_Instance;
		}
	}
}
