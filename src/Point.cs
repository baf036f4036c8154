/*
 * A Point is a graph vertex that holds its own list node and its attached lines. It also remembers
 * its previous position, which gives the direction a fire front is moving. A randomised timer
 * decides when a burning point emits particles. PointPair carries the two fronts made when a line
 * is set on fire.
 */
using System.Collections.Generic;
using UnityEngine;

public class Point
{
    public LinkedListNode<Point> node;
    public const float emitTime = 0.05f; // can be global
    public bool burning;
    public List<Line> lines = new List<Line>();
    /// <summary>
    /// Position before the last Pos assignment; used to find the direction of movement.
    /// </summary>
    public Vector2 oldPos { get; private set; }
    public bool removedFromBurningPoints;

    private Vector2 pos = Vector2.zero;

    public Vector2 Pos
    {
        get { return pos; }
        set
        {
            oldPos = pos;
            pos = value;
        }
    }

    public bool WasRemoved
    {
        get { return node.List == null; }
    }

    public float timer = emitTime;

    public bool IsEmitionTime(float deltaTime)
    {
        // Each call takes off between 1 and 2 times deltaTime; at 0.016 s per frame, 0.05 runs out
        // after 2 to 4 frames.
        timer -= deltaTime + deltaTime * Random.value;

        if(timer < 0f)
        {
            timer = emitTime;
            return true;
        }
        return false;
    }

    public void Inherit(Point p)
    {
        // A branch point keeps its parent's emission timer.
        timer = p.timer;
    }
}

public class PointPair
{
    public Point p1;
    public Point p2;

    public PointPair(Point p1, Point p2)
    {
        this.p1 = p1; this.p2 = p2;
    }
}
