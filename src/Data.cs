/*
 * Base for static records in the Item registry, each keyed by an integer ID; lookups scan every
 * registered Data item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable] public class Data : Item {
    [HideInInspector] public int ID;
    [HideInInspector] public int maxLevel = 1;

    public static int GetNewID() {
        List<Data> datas = Item.GetAll<Data>();
        int max = 0;
        for (int count = datas.Count, i = 0; i < count; i++) {
            if (datas[i].ID > max) {
                max = datas[i].ID;
            }
        }
        // One above the largest ID, so an empty registry yields 1.
        max++;
        return max;
    }

    public static Data GetByID(int ID) {
        return Item.GetAll<Data>().Find(x => x.ID == ID);
    }

    public int getID() {
        return ID;
    }

    public virtual int getMaxLevel() {
        return maxLevel;
    }
}
