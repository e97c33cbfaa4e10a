/// <summary>
/// Declares no members, so only zero, its default, or a cast value can be held.
/// </summary>
public enum Category
{
}
