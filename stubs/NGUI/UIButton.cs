// Stand-in for NGUI's UIButton (NGUI UI library): keeps its normal sprite and runs onClick when clicked.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Sprite normalSprite2D;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
