// Stand-in for NGUI's UIToggle (NGUI UI library): an on/off switch.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	[SerializeField]
	bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set { mIsActive = value; }
	}
}
