/*
 * A GUIListItem that adds one public integer field.
 */
using UnityEngine;

public class ITMUnit : GUIListItem {
	
	public int mdamdamdamdm;

	void Update()
	{
	}
}
