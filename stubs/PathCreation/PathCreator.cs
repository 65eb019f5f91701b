// Stand-in for the Path Creator asset's core (namespace PathCreation), written to run the game headless.
// A PathCreator's path runs through its serialized points, in the path's own space: callers add
// pathCreator.transform.position themselves. A prefab gives the points as
// "fields": { "points": [[x,y,z], ...], "isClosed": false }.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        // The path's points, in order, relative to the creator's position.
        public List<Vector3> points = new List<Vector3>();
        // When true the path runs from the last point back to the first.
        public bool isClosed;

        // Raised after bezierPath is set and path rebuilt.
        public event Action pathUpdated;

        private VertexPath builtPath;

        // The polyline through points, built on first use.
        public VertexPath path
        {
            get
            {
                if (builtPath == null)
                {
                    builtPath = new VertexPath(bezierPath);
                }
                return builtPath;
            }
        }

        // The points as a BezierPath. Setting it replaces points and isClosed, rebuilds path and raises
        // pathUpdated.
        public BezierPath bezierPath
        {
            get
            {
                return new BezierPath(points ?? new List<Vector3>(), isClosed, PathSpace.xyz);
            }
            set
            {
                points = new List<Vector3>(value.points);
                isClosed = value.isClosed;
                builtPath = new VertexPath(value);
                if (pathUpdated != null)
                {
                    pathUpdated();
                }
            }
        }
    }
}
