// Stand-in for NGUI's UIRect (NGUI UI library): the common base of widgets and panels.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public Transform cachedTransform { get { return transform; } }

	public GameObject cachedGameObject { get { return gameObject; } }

	/// <summary>
	/// The nearest rectangle (widget or panel) above this one in the hierarchy, or null.
	/// </summary>
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect rect = t.GetComponent<UIRect>();
				if (rect != null) return rect;
			}
			return null;
		}
	}

	public abstract float alpha { get; set; }
}
