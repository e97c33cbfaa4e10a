using UnityEngine;

/// <summary>
/// A list item that can be dragged and dropped on: it passes the GUI's drag start, drag end and
/// drop messages to its handlers. A drop reaches the target before the source hears of its drag
/// end.
/// </summary>
public class DraggableGUIItem : GUIItem
{
	public delegate void EventHandler(DraggableGUIItem item);

	[HideInInspector]
	public int index;

	private EventHandler onDragStart, onDragEnd, onDrop;

	public void Set(int index, EventHandler dragStartFunc, EventHandler dragEndFunc, EventHandler dropFunc)
	{
		this.index = index;
		onDragStart = dragStartFunc;
		onDragEnd = dragEndFunc;
		onDrop = dropFunc;
	}

	public void OnDragStart()
	{
		if (onDragStart != null)
			onDragStart(this);
	}

	public void OnDragEnd()
	{
		if (onDragEnd != null)
			onDragEnd(this);
	}

	/// <summary>
	/// Sent to the item the dragged one is released on.
	/// </summary>
	public void OnDrop(GameObject dragged)
	{
		if (onDrop != null)
			onDrop(this);
	}
}
