/*
 * Maintains a static, shuffled list of every AutoTarget in the scene. Callers get from it the
 * nearest intact target, a random target, or the next target in shuffled order. Any target's
 * Awake, or the context menu, rebuilds the list, shuffles it twice and recomputes each target's
 * connected peers, joined by a clear capsule. DestroyTarget flags a target so that FindClosest
 * passes it over. Editor gizmos draw each connection green when a line cast is clear and red when
 * it hits something.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class AutoTarget : MonoBehaviour
{
    /// <summary>
    /// 0 while the target stands and 1 after DestroyTarget; only FindClosest reads it.
    /// </summary>
    public int destroyed;

    /// <summary>
    /// Peers reachable from this target, rebuilt from scratch by RecalculateConnectedTargets.
    /// </summary>
    public Array connected;

    public static Array targets;

    public static float kLineOfSightCapsuleRadius;

    /// <summary>
    /// Starts at -1 so the first MoveTarget returns index 0. FindRandom also writes it.
    /// </summary>
    private static int lastTargetIndex;

    public AutoTarget()
    {
        this.destroyed = 0;
        this.connected = new Array();
        return;
    }

    public static void DestroyTarget(AutoTarget a_target)
    {
        // Only the flag changes: the target stays in the list and can still be returned by
        // FindRandom or MoveTarget.
        a_target.destroyed = 1;
        return;
    }

    public static AutoTarget FindClosest(Vector3 pos)
    {
        AutoTarget closest = null;
        // Candidates at 100000 units or beyond never win. Example: targets at 40 and 20 units,
        // with the nearer one destroyed, return the one at 40. The result is null if none
        // qualifies.
        float minDistance = 100000f;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoTarget.targets);
        while (enumerator.MoveNext())
        {
            AutoTarget current = (AutoTarget)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTarget));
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

    public static AutoTarget FindRandom()
    {
        AutoTarget.lastTargetIndex = UnityEngine.Random.Range(0, AutoTarget.targets.length);
        return (AutoTarget)RuntimeServices.Coerce(AutoTarget.targets[AutoTarget.lastTargetIndex], typeof(AutoTarget));
    }

    public static AutoTarget MoveTarget()
    {
        checked
        {
            AutoTarget.lastTargetIndex++;
            // Wraparound resets the cursor and reshuffles. With 4 targets and the cursor at 3, the
            // next call returns index 0 of a new order.
            if (AutoTarget.lastTargetIndex >= AutoTarget.targets.length)
            {
                AutoTarget.lastTargetIndex = 0;
                AutoTarget.RandomizeTargets();
                AutoTarget.RandomizeTargets();
            }
            return (AutoTarget)RuntimeServices.Coerce(AutoTarget.targets[AutoTarget.lastTargetIndex], typeof(AutoTarget));
        }
    }

    public static void RandomizeTargets()
    {
        checked
        {
            for (int i = 0; i < AutoTarget.targets.length; i++)
            {
                // Each slot trades places with a random slot over the whole list, itself included.
                int swapIndex = UnityEngine.Random.Range(0, AutoTarget.targets.length);
                AutoTarget temp = (AutoTarget)RuntimeServices.Coerce(AutoTarget.targets[i], typeof(AutoTarget));
                AutoTarget.targets[i] = AutoTarget.targets[swapIndex];
                AutoTarget.targets[swapIndex] = temp;
            }
            return;
        }
    }

    public static void RebuildTargetList()
    {
        // Takes a fresh snapshot of all active targets and replaces the shared array before the
        // two shuffles.
        AutoTarget.targets = new Array(UnityEngine.Object.FindObjectsOfType(typeof(AutoTarget)));
        AutoTarget.RandomizeTargets();
        AutoTarget.RandomizeTargets();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoTarget.targets);
        while (enumerator.MoveNext())
        {
            AutoTarget current = (AutoTarget)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTarget));
            // Connections depend on the finished list, so they are computed only after it is
            // rebuilt and shuffled.
            current.RecalculateConnectedTargets();
            UnityRuntimeServices.Update(enumerator, current);
        }
        return;
    }

    public void Main()
    {
        return;
    }

    [ContextMenu("Update Targets")]
    public void UpdateTargets()
    {
        AutoTarget.RebuildTargetList();
        return;
    }

    public void Awake()
    {
        // Every target's Awake rebuilds the shared list and the connections of all targets.
        AutoTarget.RebuildTargetList();
        return;
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawIcon(base.transform.position, "Target.tif");
        return;
    }

    public void OnDrawGizmosSelected()
    {
        // Rebuilds first when the shared list is empty.
        if (AutoTarget.targets.length == 0)
        {
            AutoTarget.RebuildTargetList();
        }
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.connected);
        while (enumerator.MoveNext())
        {
            AutoTarget current = (AutoTarget)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTarget));
            // The line cast picks the colour: clear is green and blocked is red.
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

    public void RecalculateConnectedTargets()
    {
        this.connected = new Array();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoTarget.targets);
        while (enumerator.MoveNext())
        {
            AutoTarget current = (AutoTarget)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTarget));
            // A peer is connected only if no collider overlaps the capsule between the two
            // positions, whose radius is kLineOfSightCapsuleRadius.
            if (current != this)
            {
                if (!Physics.CheckCapsule(base.transform.position, current.transform.position, AutoTarget.kLineOfSightCapsuleRadius))
                {
                    this.connected.Add(current);
                    UnityRuntimeServices.Update(enumerator, current);
                }
            }
        }
        return;
    }

    static AutoTarget()
    {
        AutoTarget.targets = new Array();
        AutoTarget.kLineOfSightCapsuleRadius = 0.25f;
        AutoTarget.lastTargetIndex = -1;
        return;
    }
}
