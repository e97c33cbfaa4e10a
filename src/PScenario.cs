using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// The PExploreScenario tag must stay fixed for saved scenarios to load.
/// </summary>
[ProtoContract][ProtoInclude(10, typeof(PExploreScenario))]
public class PScenario : PData
{
    [ProtoMember(1)] public string sceneName;

    // PPlayer's map holds scenarios by value, so the copy read from the item list leaves the registry.
    public override void OnLoad()
    {
        base.OnLoad();
        Remove();
    }
}

[ProtoContract]
public class PExploreScenario: PScenario
{
    [ProtoMember(1)] public Vector3 playerPos;
    [ProtoMember(2)] public Vector3 sidekickPos;
    /// <summary>
    /// -256 serves as the not-started value; written even when 0, so step 0 survives the load.
    /// </summary>
    [ProtoMember(3, IsRequired = true)] public int sceneStep = -256;
    [ProtoMember(4)] public List<bool> enemies = new List<bool>();
    [ProtoMember(5)] public List<bool> looted = new List<bool>();
    [ProtoMember(6)] public List<AltarState> roads = new List<AltarState>();
    /// <summary>
    /// The seed and the gen fields let the same island be generated again on load.
    /// </summary>
    [ProtoMember(7)] public int seed;
    [ProtoMember(8)] public int genEp;
    [ProtoMember(9)] public int genStep;
    [ProtoMember(10)] public List<bool> buildings = new List<bool>();
}
