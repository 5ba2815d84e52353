/*
 * Builds a waypoint graph for trucks from every AutoTruckWayPoint in the scene. Each waypoint's
 * Awake, or the context menu, refreshes the static truckwaypoints list. It then links every
 * waypoint to its nearest and second-nearest neighbours within 800 units. FindClosest returns the
 * waypoint nearest a given position. Editor gizmos draw each link green when a line cast between
 * its ends is clear and red when it is blocked. The list keeps the order FindObjectsOfType returns
 * and is not shuffled.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class AutoTruckWayPoint : MonoBehaviour
{
    /// <summary>
    /// Holds at most two neighbours, nearest first, set by RecalculateConnectedTruckWaypoints.
    /// </summary>
    public Array connected;

    public static Array truckwaypoints;

    public static float kLineOfSightCapsuleRadius;

    public AutoTruckWayPoint()
    {
        this.connected = new Array();
        return;
    }

    public static AutoTruckWayPoint FindClosest(Vector3 pos)
    {
        AutoTruckWayPoint closest = null;
        // Waypoints 10000 units or farther away are ignored, and the result is null if the list is
        // empty or none is in range. Example: waypoints at 120 and 45 return the one at 45.
        float minDistance = 10000f;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoTruckWayPoint.truckwaypoints);
        while (enumerator.MoveNext())
        {
            AutoTruckWayPoint current = (AutoTruckWayPoint)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTruckWayPoint));
            float distance = Vector3.Distance(current.transform.position, pos);
            UnityRuntimeServices.Update(enumerator, current);
            if (distance >= minDistance)
            {
                continue;
            }
            minDistance = distance;
            closest = current;
            UnityRuntimeServices.Update(enumerator, current);
        }
        return closest;
    }

    [ContextMenu("Update Truck Waypoints")]
    public void UpdateTruckWaypoints()
    {
        this.RebuildTruckWaypointList();
        return;
    }

    public void Awake()
    {
        this.RebuildTruckWaypointList();
        return;
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawIcon(base.transform.position, "Waypoint.tif");
        return;
    }

    public void OnDrawGizmosSelected()
    {
        // Rebuilds first when the shared list is empty, so there are connections to draw.
        if (AutoTruckWayPoint.truckwaypoints.length == 0)
        {
            this.RebuildTruckWaypointList();
        }
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.connected);
        while (enumerator.MoveNext())
        {
            AutoTruckWayPoint current = (AutoTruckWayPoint)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTruckWayPoint));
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

    public void RebuildTruckWaypointList()
    {
        // Replaces the shared list before any links are computed, because FindNext searches this
        // list.
        AutoTruckWayPoint.truckwaypoints = new Array(UnityEngine.Object.FindObjectsOfType(typeof(AutoTruckWayPoint)));
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoTruckWayPoint.truckwaypoints);
        while (enumerator.MoveNext())
        {
            AutoTruckWayPoint current = (AutoTruckWayPoint)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTruckWayPoint));
            current.RecalculateConnectedTruckWaypoints();
            UnityRuntimeServices.Update(enumerator, current);
        }
        return;
    }

    public void RecalculateConnectedTruckWaypoints()
    {
        this.connected = new Array();
        // A null excludePoint excludes nothing. Unity's bool conversion of nextPoint is false when
        // none was found, so the second search runs only after a first neighbour exists.
        AutoTruckWayPoint nextPoint = this.FindNext(this, null);
        if (nextPoint)
        {
            this.connected.Add(nextPoint);
            // Excluding the first neighbour yields the second nearest. Example: waypoints 100 and
            // 300 away give connected = [the 100 one, the 300 one]; one at 900 would be out of
            // range.
            nextPoint = this.FindNext(this, nextPoint);
            if (nextPoint)
            {
                this.connected.Add(nextPoint);
            }
        }
        return;
    }

    public AutoTruckWayPoint FindNext(AutoTruckWayPoint fromPoint, AutoTruckWayPoint excludePoint)
    {
        Vector3 fromPosition = fromPoint.transform.position;
        AutoTruckWayPoint nearest = null;
        // Only waypoints strictly under 800 units from fromPoint can be returned; otherwise the
        // result is null.
        float minDistance = 800f;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AutoTruckWayPoint.truckwaypoints);
        while (enumerator.MoveNext())
        {
            AutoTruckWayPoint current = (AutoTruckWayPoint)RuntimeServices.Coerce(enumerator.Current, typeof(AutoTruckWayPoint));
            // Skips the origin and the excluded point. Distance is measured from fromPoint, which
            // need not be this instance.
            if (current != fromPoint && current != excludePoint)
            {
                float distance = Vector3.Distance(current.transform.position, fromPosition);
                UnityRuntimeServices.Update(enumerator, current);
                if (distance >= minDistance)
                {
                    continue;
                }
                minDistance = distance;
                nearest = current;
                UnityRuntimeServices.Update(enumerator, current);
            }
        }
        return nearest;
    }

    public void Main()
    {
        return;
    }

    static AutoTruckWayPoint()
    {
        AutoTruckWayPoint.truckwaypoints = new Array();
        AutoTruckWayPoint.kLineOfSightCapsuleRadius = 0.25f;
        return;
    }
}
