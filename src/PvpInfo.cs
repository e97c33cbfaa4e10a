using ProtoBuf;

/// <summary>
/// Another player as a PvP opponent; a negative elo marks an island the player has lost.
/// </summary>
[ProtoContract]
public class PvpInfo
{
	[ProtoMember(1)] public string udid;
	[ProtoMember(2)] public int elo;
	[ProtoMember(3)] public string name;
	[ProtoMember(4)] public int avatar;
}
