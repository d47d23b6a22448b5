// Stand-in for EZ GUI (AnBSoft) controls: IUIObject, ControlBase, AutoSpriteControlBase, UIButton, UIPanelTab (radio button), UITextField, UISlider, UIProgressBar, POINTER_INFO; controls keep their state and Tap() runs the delegates a tap would.
using System;
using UnityEngine;

public interface IEZDragDrop { }

public interface IUIObject : IEZDragDrop
{
	bool controlIsEnabled { get; set; }
	GameObject gameObject { get; }
}

public interface IKeyFocusable { }

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
	public INPUT_EVENT evt;
}

public struct EZDragDropParams { }

// The delegates a control holds, and a tap as EZ GUI delivers it (PRESS, then TAP, then the value-changed delegates).
internal sealed class ControlEvents
{
	public EZValueChangedDelegate changed;
	public EZInputDelegate input;

	public bool Tap(IUIObject control, Action onTap)
	{
		if (!control.controlIsEnabled || !control.gameObject.activeInHierarchy)
			return false;
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
		input?.Invoke(ref ptr);
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		input?.Invoke(ref ptr);
		onTap?.Invoke();
		changed?.Invoke(control);
		return true;
	}
}

// Not abstract here, so that a serialized ControlBase field gets a control (DESIGN.md).
public class ControlBase : MonoBehaviour, IUIObject
{
	internal readonly ControlEvents events = new ControlEvents();
	[SerializeField] protected bool m_controlIsEnabled = true;
	[SerializeField] protected string text = "";
	public bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
	public virtual string Text { get { return text; } set { text = value; } }

	public void SetValueChangedDelegate(EZValueChangedDelegate del) { events.changed = del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { events.changed += del; }
	public void SetInputDelegate(EZInputDelegate del) { events.input = del; }
	public void AddInputDelegate(EZInputDelegate del) { events.input += del; }

	// Presses the control as a tap would; false when it is disabled or inactive.
	public virtual bool Tap() { return events.Tap(this, null); }
}

public abstract class AutoSpriteControlBase : SpriteBase, IUIObject
{
	internal readonly ControlEvents events = new ControlEvents();
	[SerializeField] protected bool m_controlIsEnabled = true;
	[SerializeField] protected string text = "";
	public bool controlIsEnabled { get { return m_controlIsEnabled; } set { m_controlIsEnabled = value; } }
	public virtual string Text { get { return text; } set { text = value; } }

	public void SetValueChangedDelegate(EZValueChangedDelegate del) { events.changed = del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { events.changed += del; }
	public void SetInputDelegate(EZInputDelegate del) { events.input = del; }
	public void AddInputDelegate(EZInputDelegate del) { events.input += del; }

	// Presses the control as a tap would; false when it is disabled or inactive.
	public virtual bool Tap() { return events.Tap(this, null); }
}

public class UIButton : AutoSpriteControlBase { }

// A tab set on brings in its page (panel); the tabs beside it (under the same parent) are its group and put theirs away.
public class UIPanelTab : AutoSpriteControlBase, IRadioButton
{
	[SerializeField] bool btnValue;
	public UIPanelBase panel;

	public bool Value
	{
		get { return btnValue; }
		set
		{
			bool prev = btnValue;
			if (value)
				Select();
			btnValue = value;
			if (prev != btnValue)
				events.changed?.Invoke(this);
		}
	}

	public override bool Tap() { return events.Tap(this, Select); }

	void Select()
	{
		btnValue = true;
		foreach (UIPanelTab tab in FindObjectsOfType(typeof(UIPanelTab)))
			if (tab != this && tab.transform.parent == transform.parent)
			{
				tab.btnValue = false;
				if (tab.panel && tab.panel != panel)
					tab.panel.gameObject.SetActive(false);
			}
		if (panel)
			panel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
	}
}

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	public delegate string ValidationDelegate(UITextField field, string text, ref int insertionPoint);

	public int maxLength;
	ValidationDelegate validator;

	public void SetValidationDelegate(ValidationDelegate del) { validator = del; }

	// Types text into the field as the keyboard would: length limit, validation, then the value-changed delegates.
	public bool Type(string text)
	{
		if (!controlIsEnabled || !gameObject.activeInHierarchy)
			return false;
		if (maxLength > 0 && text.Length > maxLength)
			text = text.Substring(0, maxLength);
		int pos = text.Length;
		if (validator != null)
			text = validator(this, text, ref pos);
		Text = text;
		events.changed?.Invoke(this);
		return true;
	}
}

public class UIProgressBar : AutoSpriteControlBase
{
	[SerializeField] float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); events.changed?.Invoke(this); }
	}
}

// Setting Value is what a drag of the knob does: it runs the value-changed delegates.
public class UISlider : AutoSpriteControlBase
{
	[SerializeField] float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); events.changed?.Invoke(this); }
	}
}
