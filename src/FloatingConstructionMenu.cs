/*
 * Floating menu whose confirm and cancel handlers forward to GUIManager's construction calls.
 */
using UnityEngine;

public class FloatingConstructionMenu : FloatingElement 
{
	public UI2DSprite yButton;

	public void Confirm()
	{
		GUIManager.instance.ConfirmConstruction();
	}

	public void Cancel()
	{
		GUIManager.instance.CancelConstruction();
	}
}
