public static class BuildingId
{
	/// <summary>
	/// The crystal shop's definition id, compared with PUnit.id.
	/// </summary>
	public const int ARTSHOP = (int)ID.ArtLab;
}
