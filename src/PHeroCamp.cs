/*
 * Saved hero camp holding its hero by reference; queue scans go to Production.
 */
using ProtoBuf;

[ProtoContract]
public class PHeroCamp : PBuilding
{
    [ProtoMember(1,AsReference=true)]
	public PHero hero;
    
    public void QueueScan()
    {
        Production.QueueScan(this);
    }
}
