// Stand-in for the Path Creator asset's core (namespace PathCreation), written to run the game headless.
// Here a BezierPath is just its anchor points, joined by straight lines (no curve handles).
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public class BezierPath
    {
        // The anchor points in the path's own space, already flattened for the path's space.
        internal readonly List<Vector3> points = new List<Vector3>();
        internal readonly bool isClosed;
        internal readonly PathSpace space;

        // A path through the transforms' world positions, in their order.
        public BezierPath(IEnumerable<Transform> transforms, bool isClosed = false, PathSpace space = PathSpace.xy)
            : this(PositionsOf(transforms), isClosed, space)
        {
        }

        // A path through the given points, in their order.
        public BezierPath(IEnumerable<Vector3> points, bool isClosed = false, PathSpace space = PathSpace.xy)
        {
            this.isClosed = isClosed;
            this.space = space;
            foreach (Vector3 point in points)
            {
                this.points.Add(Flatten(point, space));
            }
        }

        private static IEnumerable<Vector3> PositionsOf(IEnumerable<Transform> transforms)
        {
            foreach (Transform transform in transforms)
            {
                yield return transform.position;
            }
        }

        private static Vector3 Flatten(Vector3 point, PathSpace space)
        {
            switch (space)
            {
                case PathSpace.xy: return new Vector3(point.x, point.y, 0f);
                case PathSpace.xz: return new Vector3(point.x, 0f, point.z);
                default: return point;
            }
        }
    }
}
