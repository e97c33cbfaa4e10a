/*
 * Saved building base; ProtoInclude tags pick the subtype when reading, so each tag must stay with
 * its type.
 */
using ProtoBuf;

[ProtoContract, ProtoInclude(40, typeof(PMageTower)), ProtoInclude(20, typeof(PLab)), ProtoInclude(30, typeof(PCastle)), ProtoInclude(50, typeof(PMine)), ProtoInclude(60, typeof(PStore)),ProtoInclude(70, typeof(PHeroCamp)), ProtoInclude(10, typeof(PBarrack))]
public class PBuilding : PUniqueUnit
{
	[ProtoMember(1)]
	public double upgradeTimestamp;
	
	public void UpgradeBuildingScan()
	{
		Production.UpgradeBuildingScan(this);
	}
}
