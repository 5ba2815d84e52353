/*
 * Keeps a scene-wide, shuffled registry of ammo dumps in the static AmmoDumps array and answers
 * three queries on it: the nearest intact dump, a random dump, or the next dump in shuffled order.
 * Each dump's Awake, or the context menu, rebuilds the whole registry from the scene and shuffles
 * it twice. It then has every dump recompute its connected list of other dumps joined by a clear
 * capsule. Damage marks a dump destroyed, and only FindClosest takes that into account. Editor
 * gizmos draw the connections green or red from a line cast.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class AutoAmmoDump : MonoBehaviour
{
    /// <summary>
    /// Acts as a flag: 0 while intact and 1 once ApplyDamage has run. FindClosest skips any dump
    /// whose value is not 0.
    /// </summary>
    public int destroyed;

    /// <summary>
    /// Other dumps reachable from this one, filled by RecalculateConnectedAmmoDumps. That method
    /// replaces it with a new array each time.
    /// </summary>
    public Array connected;

    /// <summary>
    /// Shared by every instance and replaced with a new array by each RebuildAmmoDumpList.
    /// </summary>
    public static Array AmmoDumps;

    public static float kLineOfSightCapsuleRadius;

    /// <summary>
    /// Cursor into AmmoDumps shared by FindRandom and MoveAmmoDump, so a random pick sets where the
    /// sequential walk resumes.
    /// </summary>
    private static int lastAmmoDumpIndex;

    public AutoAmmoDump()
    {
        this.destroyed = 0;
        this.connected = new Array();
        return;
    }

    public static AutoAmmoDump FindClosest(Vector3 pos)
    {
        AutoAmmoDump closest = null;
        // Dumps 100000 units or farther away are never chosen, and with no intact dump in range
        // the result is null. Example: a destroyed dump at 30 and an intact one at 50 return the
        // one at 50.
        float minDistance = 100000f;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoAmmoDump.AmmoDumps);
        while (enumerator.MoveNext())
        {
            AutoAmmoDump current = (AutoAmmoDump)RuntimeServices.Coerce(enumerator.Current, typeof(AutoAmmoDump));
            float distance = Vector3.Distance(current.transform.position, pos);
            UnityRuntimeServices.Update(enumerator, current);
            if (distance >= minDistance || current.destroyed != 0)
            {
                continue;
            }
            minDistance = distance;
            closest = current;
            UnityRuntimeServices.Update(enumerator, current);
        }
        return closest;
    }

    public static AutoAmmoDump FindRandom()
    {
        AutoAmmoDump.lastAmmoDumpIndex = UnityEngine.Random.Range(0, AutoAmmoDump.AmmoDumps.length);
        return (AutoAmmoDump)RuntimeServices.Coerce(AutoAmmoDump.AmmoDumps[AutoAmmoDump.lastAmmoDumpIndex], typeof(AutoAmmoDump));
    }

    public static AutoAmmoDump MoveAmmoDump()
    {
        checked
        {
            AutoAmmoDump.lastAmmoDumpIndex++;
            // Running past the end wraps the cursor to 0 and reshuffles. With 3 dumps, calls
            // return indices 0, 1 and 2, then index 0 of a new order.
            if (AutoAmmoDump.lastAmmoDumpIndex >= AutoAmmoDump.AmmoDumps.length)
            {
                AutoAmmoDump.lastAmmoDumpIndex = 0;
                AutoAmmoDump.RandomizeAmmoDumps();
                AutoAmmoDump.RandomizeAmmoDumps();
            }
            return (AutoAmmoDump)RuntimeServices.Coerce(AutoAmmoDump.AmmoDumps[AutoAmmoDump.lastAmmoDumpIndex], typeof(AutoAmmoDump));
        }
    }

    public static void RandomizeAmmoDumps()
    {
        checked
        {
            for (int i = 0; i < AutoAmmoDump.AmmoDumps.length; i++)
            {
                // Each slot swaps with a slot chosen over the whole range, possibly itself,
                // shuffling the shared array in place.
                int swapIndex = UnityEngine.Random.Range(0, AutoAmmoDump.AmmoDumps.length);
                AutoAmmoDump temp = (AutoAmmoDump)RuntimeServices.Coerce(AutoAmmoDump.AmmoDumps[i], typeof(AutoAmmoDump));
                AutoAmmoDump.AmmoDumps[i] = AutoAmmoDump.AmmoDumps[swapIndex];
                AutoAmmoDump.AmmoDumps[swapIndex] = temp;
            }
            return;
        }
    }

    public static void RebuildAmmoDumpList()
    {
        // Collects every active AutoAmmoDump in the scene and replaces the shared array before
        // shuffling.
        AutoAmmoDump.AmmoDumps = new Array(UnityEngine.Object.FindObjectsOfType(typeof(AutoAmmoDump)));
        AutoAmmoDump.RandomizeAmmoDumps();
        AutoAmmoDump.RandomizeAmmoDumps();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoAmmoDump.AmmoDumps);
        while (enumerator.MoveNext())
        {
            AutoAmmoDump current = (AutoAmmoDump)RuntimeServices.Coerce(enumerator.Current, typeof(AutoAmmoDump));
            // Connections are computed against the complete new list, so this runs only after the
            // list is built.
            current.RecalculateConnectedAmmoDumps();
            UnityRuntimeServices.Update(enumerator, current);
        }
        return;
    }

    public void Main()
    {
        return;
    }

    [ContextMenu("Update AmmoDumps")]
    public void UpdateAmmoDumps()
    {
        AutoAmmoDump.RebuildAmmoDumpList();
        return;
    }

    public void Awake()
    {
        // Each dump's Awake rebuilds the whole shared list and every dump's connections, not just
        // its own.
        AutoAmmoDump.RebuildAmmoDumpList();
        return;
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawIcon(base.transform.position, "Target.tif");
        return;
    }

    public void OnDrawGizmosSelected()
    {
        // An empty shared list triggers a rebuild before the connections are drawn.
        if (AutoAmmoDump.AmmoDumps.length == 0)
        {
            AutoAmmoDump.RebuildAmmoDumpList();
        }
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.connected);
        while (enumerator.MoveNext())
        {
            AutoAmmoDump current = (AutoAmmoDump)RuntimeServices.Coerce(enumerator.Current, typeof(AutoAmmoDump));
            // Green means a line between the two positions hits no collider; red means it does.
            if (!Physics.Linecast(base.transform.position, current.transform.position))
            {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(base.transform.position, current.transform.position);
                UnityRuntimeServices.Update(enumerator, current);
            }
            else
            {
                Gizmos.color = Color.red;
                Gizmos.DrawLine(base.transform.position, current.transform.position);
                UnityRuntimeServices.Update(enumerator, current);
            }
        }
        return;
    }

    public void RecalculateConnectedAmmoDumps()
    {
        this.connected = new Array();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoAmmoDump.AmmoDumps);
        while (enumerator.MoveNext())
        {
            AutoAmmoDump current = (AutoAmmoDump)RuntimeServices.Coerce(enumerator.Current, typeof(AutoAmmoDump));
            // Skips itself. Another dump joins connected only when no collider overlaps a capsule
            // of radius kLineOfSightCapsuleRadius between the two positions.
            if (current != this)
            {
                if (!Physics.CheckCapsule(base.transform.position, current.transform.position, AutoAmmoDump.kLineOfSightCapsuleRadius))
                {
                    this.connected.Add(current);
                    UnityRuntimeServices.Update(enumerator, current);
                }
            }
        }
        return;
    }

    public void ApplyDamage(float damage)
    {
        // The damage amount is ignored, so any call marks the dump destroyed.
        this.destroyed = 1;
        return;
    }

    static AutoAmmoDump()
    {
        AutoAmmoDump.AmmoDumps = new Array();
        AutoAmmoDump.kLineOfSightCapsuleRadius = 0.25f;
        // -1 makes the first MoveAmmoDump increment the cursor to 0.
        AutoAmmoDump.lastAmmoDumpIndex = -1;
        return;
    }
}
