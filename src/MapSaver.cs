/*
 * Holds inspector references to a heroes object and an array of maps.
 */
using UnityEngine;

public class MapSaver : MonoBehaviour {
	public GameObject heroes;
	public GameObject [] maps;
}
