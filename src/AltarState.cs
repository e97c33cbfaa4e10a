/// <summary>
/// The numbers are stored in saves (gamedataserializer.cs).
/// </summary>
public enum AltarState
{
	empty = 0,
	off = 1,
	on = 2
}
