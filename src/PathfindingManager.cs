/*
 * Holds pathfinding points; each PathfindingChildBase records a Transform together with its index
 * and PathfindingType.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathfindingManager
{
    public List<PathfindingChildBase> PathfindingChilds;

    public Transform transform;

    public void LoadPathfindings()
    {

    }
}
public class PathfindingChildBase
{
    public Transform transform;
    public Vector3 position;
    public int index;
    public PathfindingType type;

    /// <summary>
    /// position is copied once here as a Vector3 value, so later movement of transform does not
    /// change it.
    /// </summary>
    public PathfindingChildBase(Transform transform, int index, PathfindingType type)
    {
        this.transform = transform;
        this.position = transform.position;

        this.index = index;
        this.type = type;
    }
}
