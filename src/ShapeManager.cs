/*
 * Static queries over all enabled ShapeBehaviours in ShapeBehaviour.shapeList. The counts sum fire
 * fronts, points, shapes or non-flammable shapes. GetClosestLine finds the nearest line point
 * across every shape and can skip non-flammable shapes for user input.
 */
using UnityEngine;

public static class ShapeManager
{
    public static int NumberOfBurningPoints
    {
        get
        {
            int numberOfPoints = 0;
            // Sums fire fronts over all enabled shapes.
            foreach (var p in ShapeBehaviour.shapeList)
                numberOfPoints += p.NumberOfBurningPoints;

            return numberOfPoints;
        }
    }

    public static int NumberOfPoints
    {
        get
        {
            int numberOfPoints = 0;
            foreach (var p in ShapeBehaviour.shapeList)
                numberOfPoints += p.NumberOfPoints;

            return numberOfPoints;
        }
    }

    public static int NumberOfShapes
    {
        get
        {
            return ShapeBehaviour.shapeList.Count;
        }
    }

    public static int NumberOfNonFlammableShapes
    {
        get
        {
            int numberOfNonFlammableShapes = 0;

            foreach (var shape in ShapeBehaviour.shapeList)
                if (shape.nonFlammable)
                    numberOfNonFlammableShapes++;

            return numberOfNonFlammableShapes;
        }
    }

    public static LinePoint GetClosestLine(Vector2 pos, bool isUserInput = false)
    {
        LinePoint  minLine = null;
        float minDist = float.MaxValue;

        foreach (var shape in ShapeBehaviour.shapeList)
        {
            // Non-flammable shapes are skipped only for user input; a fire spreading from within
            // still finds them.
            bool nonFlammable = shape.nonFlammable && isUserInput;

            if (nonFlammable)
                continue;

            var linePoint = shape.GetClosestLine(pos);
            if(linePoint != null)
            {
                // Compared as squared world distance, since LinePoint.pos is in world space once
                // its owner is set.
                var dist = (linePoint.pos - pos).sqrMagnitude;
                if(dist < minDist)
                {
                    minLine = linePoint;
                    minDist = dist;
                }
            }
        }

        return minLine;
    }
}
