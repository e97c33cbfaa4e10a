/*
 * Helpers for replacing one GameObject's contents with a copy of another, and for marking nodes of
 * the active A* grid graph. copyObjects clones the source, then copies component data through
 * copyComponents, which falls back to reflection in copyPropsFields. It then moves the clone's
 * children onto the target and destroys the clone. Both ApplyNavArea overloads fetch the grid
 * nodes inside the bounds, update them and hand the pooled list back.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class Utils {
    // function to copy GameObject src to GameObject dst  
    // check if dst has some component and  
    // copy all fields and properties of each from src   
    public static void copyObjects(GameObject to, GameObject from) {
        // Works on a clone so its children can be moved without touching the source; the clone
        // takes the target's position first, because the Transform copy below covers only rotation
        // and scale.
        from = Object.Instantiate(from) as GameObject;
        from.transform.position = to.transform.position;
        copyComponents(to, from);

        // Children are collected into lists before being destroyed or reparented, since changing
        // the hierarchy while iterating a transform would skip some.
        List<Transform> oldChildren = new List<Transform>();
        foreach (Transform child in to.transform) {
            oldChildren.Add(child);
        }
        foreach (Transform child in oldChildren) {
            Object.DestroyImmediate(child.gameObject);
        }

        List<Transform> newChildren = new List<Transform>();
        foreach (Transform child in from.transform) {
            newChildren.Add(child);
        }
        foreach (Transform child in newChildren) {
            child.parent = to.transform;
        }

        // Instantiate appends "(Clone)" to the name, so it is stripped before the name is given to
        // the target.
        to.name = from.name.Replace("(Clone)", string.Empty);
        Object.DestroyImmediate(from);
    }

    /// <summary>
    /// Pairs each target component with the first unclaimed source component of exactly the same
    /// type; checkedFrom stops one source component from matching two targets, so two BoxColliders
    /// on each side pair up in order.
    /// </summary>
    public static void copyComponents(GameObject to, GameObject from) {
        // The target stays inactive while its components are removed, added and overwritten, and
        // is reactivated at the end.
        to.SetActive(false);
        var fromComponents = from.GetComponents<Component>();
        var toComponents = to.GetComponents<Component>();

        List<Component> checkedFrom = new List<Component>();
        foreach (var toComponent in toComponents) {
            bool found = false;
            foreach (Component fromComponent in fromComponents) {
                if (!checkedFrom.Contains(fromComponent)) {
                    if (toComponent.GetType() == fromComponent.GetType()) {
                        checkedFrom.Add(fromComponent);

                        if (fromComponent is Transform) {
                            var from_rot = fromComponent as Transform;
                            var to_rot = toComponent as Transform;
                            to_rot.rotation = from_rot.rotation;
                            to_rot.localScale = from_rot.localScale;
                        } else
                        if (fromComponent is SpriteRenderer) {
                            var from_spr = fromComponent as SpriteRenderer;
                            var to_spr = toComponent as SpriteRenderer;
                            to_spr.sprite = from_spr.sprite;
                        } else
                        if (fromComponent is BoxCollider) {
                            var from_bc = fromComponent as BoxCollider;
                            var to_bc = toComponent as BoxCollider;
                            to_bc.center = from_bc.center;
                            to_bc.size = from_bc.size;
                            to_bc.isTrigger = from_bc.isTrigger;
                        } else
                        if (fromComponent is Animation) {
                            var from_anim = fromComponent as Animation;
                            var to_anim = toComponent as Animation;
                            // Clips already on the target are removed first so it ends up with
                            // exactly the source's clip set; they are gathered first, as removing
                            // while walking the states would skip some.
                            List<AnimationClip> oldClips = new List<AnimationClip>();
                            foreach (AnimationState state in to_anim) {
                                oldClips.Add(state.clip);
                            }
                            foreach (AnimationClip clip in oldClips) {
                                to_anim.RemoveClip(clip);
                            }
                            foreach (AnimationState state in from_anim)
                                to_anim.AddClip(state.clip, state.clip.name);

                            to_anim.playAutomatically = from_anim.playAutomatically;
                            to_anim.animatePhysics = from_anim.animatePhysics;
                            to_anim.cullingType = from_anim.cullingType;
                        } else {
                            copyPropsFields(toComponent, fromComponent);
                        }

                        found = true;
                        break;
                    }
                }
            }
            // Target components with no match are destroyed, except MonoBehaviours, which are kept
            // as they are.
            if (!found) {
                if (!(toComponent as MonoBehaviour)) {
                    Object.DestroyImmediate(toComponent);
                }
            }
        }

        // Source components left unclaimed are added to the target and filled by reflection.
        foreach (Component fromComponent in fromComponents) {
            if (!checkedFrom.Contains(fromComponent)) {
                var type = fromComponent.GetType();
                var comp = to.AddComponent(type);
                copyPropsFields(comp, fromComponent);
            }
        }

        to.SetActive(true);
    }

    /// <summary>
    /// Copies every public field and every public read-write property, using the source's type to
    /// look them up, so toObj must be of that type or derive from it.
    /// </summary>
    public static void copyPropsFields(object toObj, object fromObj) {
        System.Type type = fromObj.GetType();
        var fieldsObj = type.GetFields();
        foreach (var fieldObj in fieldsObj) {
            fieldObj.SetValue(toObj, fieldObj.GetValue(fromObj));
        }
        var propertiesObj = type.GetProperties();
        foreach (var propertyObj in propertiesObj) {
            if (propertyObj.CanWrite && propertyObj.CanRead) {
                propertyObj.SetValue(toObj, propertyObj.GetValue(fromObj, null), null);
            }
        }
    }

    /// <summary>
    /// Sets walkability, penalty and occupying unit on every node inside the bounds; a null unit
    /// clears the occupant.
    /// </summary>
    public static void ApplyNavArea(Bounds bounds, bool walkable, int penalty = 0, Unit unit = null) {
        if (AstarPath.active == null) return;
        var grid = AstarPath.active.astarData.gridGraph;
        List<Pathfinding.GraphNode> nodes = grid.GetNodesInArea(bounds);
        if (nodes == null) return;
        foreach (var node in nodes) {
            node.Walkable = walkable;
            node.Penalty = (uint)penalty;
            node.unit = unit;
        }
        // GetNodesInArea hands out a pooled list, so it goes back to ListPool after use.
        Pathfinding.Util.ListPool<Pathfinding.GraphNode>.Release(nodes);
    }
 
    /// <summary>
    /// Claims the nodes for a unit without changing walkability. It returns true if any node
    /// already had a unit, even though that unit is overwritten.
    /// </summary>
    public static bool ApplyNavArea(Bounds bounds, Unit unit = null) {
        if (AstarPath.active == null) return false;
        bool enemies = false;
        var grid = AstarPath.active.astarData.gridGraph;

        List<Pathfinding.GraphNode> nodes = grid.GetNodesInArea(bounds);
        if (nodes == null) return false;
        foreach (var node in nodes) {
            if (node.unit != null) enemies = true;
            node.unit = unit;
        }
        Pathfinding.Util.ListPool<Pathfinding.GraphNode>.Release(nodes);
        return enemies;
    }


}//end class
