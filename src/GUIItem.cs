/// <summary>
/// An entry of a GUIItemList; the widgets the windows fill derive from it.
/// </summary>
public class GUIItem : GUIListItem
{
}
