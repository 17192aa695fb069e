/*
 * A button that reacts to nothing: every touch, keyboard, mouse and enable/disable hook of
 * M_GenericButton is overridden with an empty body, replacing the base versions without calling
 * them. Only Reset, Awake and the two control-mode switches pass through to the base class, so
 * setup and mobile/computer switching still follow M_GenericButton while all input is swallowed.
 */
using UnityEngine;
using System;

/// <summary>
/// To give the button an action, fill in the matching empty hook; none of them call base, so add a
/// base call where the inherited handling is still needed.
/// </summary>
public class Btn_BlankSheet : M_GenericButton
{

	public override void Reset ()
	{
		// Keeps the inherited Reset, which Unity calls when the component is added or reset in the
		// editor.
		base.Reset ();
	}

	////called before start
	public override void Awake()
	{
		// Base Awake must still run, since this override adds nothing and leaving it out would
		// skip whatever initialization M_GenericButton performs.
		base.Awake();

	}

	///<summary>
	/// virtual function that is called when fingertoulch is down
	///</summary>
	public override void OnTouchDown(Touch touch)
	{
	}
	///<summary>
	/// virtual function that is called when fingertoulch is hold
	///</summary>
	public override void OnTouchHold(Touch touch)
	{
	}
	///<summary>
	/// virtual function that is called when fingertoulch is up
	///</summary>
	public override void OnTouchUp(Touch touch)
	{
	}

	///<summary>
	/// virtual function that is called when fingertoulch is down
	///</summary>
	public override void DownInformation(Touch touch)
	{
	}
	///<summary>
	/// virtual function that is called when fingertoulch is hold
	///</summary>
	public override void HoldInformation(Touch touch)
	{
	}
	///<summary>
	/// virtual function that is called when fingertoulch is up
	///</summary>
	public override void UpInformation(Touch touch)
	{
	}

	///<summary>
	/// virtual function that is called when Button is disabled
	///</summary>
	public override void DisableBtn()
	{
	}
	///<summary>
	/// virtual function that is called when Button is enabled
	///</summary>
	public override void EnableBtn()
	{
	}

	///<summary>
	/// virtual function that is called when a key is down
	///</summary>
	public override void OnKeyboardDown()
	{
	}
	///<summary>
	/// virtual function that is called when a key is hold
	///</summary>
	public override void OnKeyboardHold()
	{
	}
	///<summary>
	/// virtual function that is called when a key is up
	///</summary>
	public override void OnKeyboardUp()
	{
	}

	///<summary>
	/// virtual function that is called when a key is down
	///</summary>
	public override void KeyboardDownInfo(String buttonName)
	{
	}
	///<summary>
	/// virtual function that is called when a key is hold
	///</summary>
	public override void KeyboardHoldInfo(String buttonName)
	{
	}
	///<summary>
	/// virtual function that is called when a key is up
	///</summary>
	public override void KeyboardUpInfo(String buttonName)
	{
	}
	///<summary>
	///  virtual function that is called when mouse moves
	///  <param name="mouseMovement">Mouse Movement data is returned through here</param>
	///</summary>
	public override void MouseMoveInfo(Vector3 mouseMovement)
	{
	}
	///<summary>
	/// virtual function that is called when mouse is down
	///  <param name="mouseClick">Mouse button the player clicked</param>
	///</summary>
	public override void MouseClickDown(int mouseClick)
	{
	}
	///<summary>
	/// virtual function that is called when mouse is hold
	///  <param name="mouseClick">Mouse button the player clicked</param>
	///</summary>
	public override void MouseClickHold(int mouseClick)
	{
	}
	///<summary>
	/// virtual function that is called when mouse is up
	///  <param name="mouseClick">Mouse button the player clicked</param>
	///</summary>
	public override void MouseClickUp(int mouseClick)
	{
	}

	///<summary>
	/// switches the input to computer controled
	///</summary>
	public override void SwitchToComputerControlled()
	{
		// Delegates to the base class; this button adds no work of its own when input switches to
		// desktop control.
		base.SwitchToComputerControlled();
	}
	///<summary>
	/// switches the input to mobile controled
	///</summary>
	public override void SwitchToMobileControlled()
	{
		// Same as above for mobile control: the base class handles the switch unchanged.
		base.SwitchToMobileControlled();
	}
}
