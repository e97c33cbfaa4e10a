/*
 * Keeps a fixed row of fifteen crystal slots saved as one protobuf array. Both the count and
 * packing first force the array to exactly fifteen slots, which also moves every crystal to the
 * front.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class Bag
{
    public const int artLimit = 15;
    [ProtoMember(1)] public PArt[] art;

    public int crystalCount
    {
        get
        {
            if (art == null || art.Length!=artLimit) fixSize(); 
            int t = 0;
            for (int i = 0; i < art.Length; i++)
                if (art[i] != null) t++;
            return t;
        }
    }
    
    /// <summary>
    /// Takes the given slot if it is free, else the first empty one; returns false if place is 15
    /// or more or no slot is empty.
    /// </summary>
    public bool packCrystal(PArt crystal, int place = -1)
    {        
		if(art == null || art.Length!=artLimit) fixSize();
        if (place >= artLimit) return false;
        if (place >= 0)
            if (art[place] == null)
            {
                art[place] = crystal;
                return true;
            }
        for (int i = 0; i < art.Length; i++)
        {
            if (art[i] == null)
            {
                art[i] = crystal;
                return true;
            }
        }
        return false;
    }

    private void fixSize()
	{
		List<PArt> d= new List<PArt>();
		if(art!=null)
		{
			for(int i = 0;i<art.Length && i<artLimit;i++)
				if(art[i]!=null) d.Add(art[i]);
		}
        while (d.Count < artLimit)
            d.Add(null);
		art = d.ToArray();
    }
}
