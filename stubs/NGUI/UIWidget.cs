// Stand-in for NGUI's UIWidget (NGUI UI library): a coloured rectangle of a given size.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField]
	protected Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField]
	protected int mWidth = 100;
	[SerializeField]
	protected int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}
}
