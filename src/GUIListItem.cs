/*
 * List entry component that GUIList collects and clones; it carries one string.
 */
using UnityEngine;

public class GUIListItem : MonoBehaviour {
	public string mdamda;
}
