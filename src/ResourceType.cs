/// <summary>
/// The numbers are stored in saves (gamedataserializer.cs); int resource arrays put type i at
/// index i-1.
/// </summary>
public enum ResourceType
{
	None = 0,
	Wood = 1,
	Stone = 2,
	Iron = 3,
	Gold = 4,
	Gem = 5,
	Token = 6,
	RatingTD = 7,
	RatingPvP = 8,
	Essence = 9,
	Shard = 10
}
