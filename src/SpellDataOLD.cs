/// <summary>
/// Older spell table; Player still has a field of this type, nothing reads it.
/// </summary>
public class SpellDataOLD
{
}
