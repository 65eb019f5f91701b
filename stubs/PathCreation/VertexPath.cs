// Stand-in for the Path Creator asset's core (namespace PathCreation), written to run the game headless.
// A VertexPath is the polyline through its BezierPath's points (closed paths run back to the first
// point). Distances are measured along it, from the first point.
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public class VertexPath
    {
        // The total length of the path.
        public readonly float length;

        private readonly Vector3[] vertices;
        // distances[i] is the distance along the path from the start to vertices[i].
        private readonly float[] distances;

        // maxAngleError and minVertexDst only matter for curves; straight segments need no sampling.
        public VertexPath(BezierPath bezierPath, float maxAngleError = 0.3f, float minVertexDst = 0)
        {
            List<Vector3> points = new List<Vector3>(bezierPath.points);
            if (bezierPath.isClosed && points.Count > 1)
            {
                points.Add(points[0]);
            }

            vertices = points.ToArray();
            distances = new float[vertices.Length];
            for (int i = 1; i < vertices.Length; i++)
            {
                distances[i] = distances[i - 1] + Vector3.Distance(vertices[i - 1], vertices[i]);
            }
            length = vertices.Length > 0 ? distances[vertices.Length - 1] : 0f;
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (vertices.Length == 0) return Vector3.zero;
            if (length <= 0f) return vertices[0];

            float along = DistanceOnPath(dst, endOfPathInstruction);
            int segment = SegmentAt(along);
            float segmentLength = distances[segment + 1] - distances[segment];
            float t = (along - distances[segment]) / segmentLength;
            return Vector3.Lerp(vertices[segment], vertices[segment + 1], t);
        }

        // Faces along the segment at that distance (in the path's forward direction), with y up.
        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            if (length <= 0f) return Quaternion.identity;

            int segment = SegmentAt(DistanceOnPath(dst, endOfPathInstruction));
            return Quaternion.LookRotation(vertices[segment + 1] - vertices[segment]);
        }

        // The distance along the path of the path's point nearest to the given point (in the same space).
        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            if (vertices.Length < 2) return 0f;

            float bestDistance = 0f;
            float bestSqr = float.MaxValue;
            for (int i = 0; i < vertices.Length - 1; i++)
            {
                Vector3 start = vertices[i];
                Vector3 segment = vertices[i + 1] - start;
                float segmentSqr = segment.sqrMagnitude;
                float t = segmentSqr > 0f ? Mathf.Clamp01(Vector3.Dot(worldPoint - start, segment) / segmentSqr) : 0f;
                Vector3 nearest = start + segment * t;
                float sqr = (worldPoint - nearest).sqrMagnitude;
                if (sqr < bestSqr)
                {
                    bestSqr = sqr;
                    bestDistance = distances[i] + (distances[i + 1] - distances[i]) * t;
                }
            }
            return bestDistance;
        }

        // Maps any distance onto [0, length] as the instruction says.
        private float DistanceOnPath(float dst, EndOfPathInstruction endOfPathInstruction)
        {
            switch (endOfPathInstruction)
            {
                case EndOfPathInstruction.Loop: return Mathf.Repeat(dst, length);
                case EndOfPathInstruction.Reverse: return Mathf.PingPong(dst, length);
                default: return Mathf.Clamp(dst, 0f, length);
            }
        }

        // The index of the first segment of non-zero length that reaches the distance
        // (needs length > 0; the distance is in [0, length]).
        private int SegmentAt(float along)
        {
            for (int i = 0; i < vertices.Length - 1; i++)
            {
                if (distances[i + 1] > distances[i] && along <= distances[i + 1]) return i;
            }
            // Only rounding gets here: use the last segment of non-zero length.
            for (int i = vertices.Length - 2; i > 0; i--)
            {
                if (distances[i + 1] > distances[i]) return i;
            }
            return 0;
        }
    }
}
