/*
 * Saved placed unit with instance ID, scene and position; on save, an attached live Unit first
 * writes its own state.
 */
using System;
using ProtoBuf;
using UnityEngine;

[ProtoContract][ProtoInclude(10, typeof(PBuilding))]
public class PUniqueUnit : PUnit
{
    [NonSerialized] public Unit unit;
    [ProtoMember(1)] public int instanceID;
    [ProtoMember(2)] public string sceneName;
    [ProtoMember(3)] public Vector3 pos;

    public override void OnSave()
    {
        base.OnSave();
        if(unit)
            unit.saveProfile();
    }
}
