/// <summary>
/// The order matters: IslandGrid takes values below 2 as x sides and even values as negative
/// sides, and loops from xNeg to zPos.
/// </summary>
public enum AttachSide
{
	xNeg,
	xPos,
	zNeg,
	zPos
}
