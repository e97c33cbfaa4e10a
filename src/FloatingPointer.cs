/*
 * Pointer element that turns its first child down, left or right by setting its z rotation to 0,
 * 90 or -90 degrees.
 */
using UnityEngine;

public class FloatingPointer : FloatingElement 
{
	public UI2DSprite sprite;
	
	private readonly Vector3 downEulers = Vector3.zero;
	private readonly Vector3 leftEulers = new Vector3(0, 0, 90);
	private readonly Vector3 rightEulers = new Vector3(0, 0, -90);

	public void TurnDown()
	{
		Turn(downEulers);
	}

	public void TurnLeft()
	{
		Turn(leftEulers);
	}

	public void TurnRight()
	{
		Turn(rightEulers);
	}

	private void Turn(Vector3 targetEulers)
	{
		// This needs at least one child transform.
		transform.GetChild(0).transform.localEulerAngles = targetEulers;
	}
}
