using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// What a battle brings home: fallen unit stacks, resources and stars.
/// </summary>
[ProtoContract]
public class SwagInfo
{
	[ProtoMember(1)] public List<PUnitStack> casulates;
	[ProtoMember(2)] public Dictionary<ResourceType, float> resources;
	[ProtoMember(3)] public int stars;
}
