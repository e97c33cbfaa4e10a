using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Used as a pooling system for floating elements of the same type. Consist
/// of a number of Floatings and a reference of them.
/// </summary>
public class FloatingGroup 
{
    public Transform prefab;
    public List<FloatingElement> list = new List<FloatingElement>();
    /// <summary>
    /// Maps each bound object to its element, so one object holds at most one element of this type.
    /// </summary>
    public Dictionary<MonoBehaviour, FloatingElement> binds = 
        new Dictionary<MonoBehaviour, FloatingElement>();

    public FloatingGroup(Transform prefab)
    {
        this.prefab = prefab;
    }   
}
