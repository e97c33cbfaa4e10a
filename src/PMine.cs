/*
 * Saved mine state; capacity and gather time read per-level MineData arrays at index level minus
 * one.
 */
using ProtoBuf;

[ProtoContract]
public class PMine : PBuilding {
    [ProtoMember(1)] public ResourceType type;
    [ProtoMember(2)] public int resourceAmount;
    [ProtoMember(3)] public double finishTimestamp;
    
    public int currentCapacity {
        get { return level > 0 ? ((data as MineData).capacity[level - 1]):(1); }
    }
    
    public float gatherTime {
        // A rate of 120 per hour gives 30 seconds per unit; level 0 uses the first rate.
        get { return level > 0 ? 3600f / (data as MineData).resourceRate[level - 1]:3600f / (data as MineData).resourceRate[0]; }
    }

    public void QueueScan()
    {
        Production.MineQueueScan(this);
    }
}
