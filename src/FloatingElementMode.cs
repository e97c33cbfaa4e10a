/// <summary>
/// Two placements for a floating element: WorldSpace is 0 and the default, ScreenSpace is 1.
/// </summary>
public enum FloatingElementMode
{
	WorldSpace,
	ScreenSpace
}
