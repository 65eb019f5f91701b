/*
 * Rebuilds prefab copies along the path whenever the base tool reports an update. Old children of
 * holder are destroyed, then a copy is placed every spacing units from the start, using the path's
 * point and rotation there.
 */
namespace PathCreation.Examples
{
    using PathCreation;
    using UnityEngine;

    // Instantiates a prefab at a regular interval along the path
    [ExecuteInEditMode]
    public class PathPlacer : PathSceneTool
    {
        public GameObject prefab;
        public GameObject holder;

        public float spacing = 3;
        const float minSpacing = .1f;

        public PathPlacer()
        {
        }

        void Generate()
        {
            if (pathCreator != null && prefab != null && holder != null)
            {
                DestroyObjects();

                VertexPath path = pathCreator.path;

                // Clamping to 0.1 keeps the loop finite when spacing is zero or negative. Example:
                // length 10 and spacing 3 place copies at 0, 3, 6 and 9.
                spacing = Mathf.Max(minSpacing, spacing);
                float dst = 0;

                while (dst < path.length)
                {
                    Vector3 point = path.GetPointAtDistance(dst);
                    Quaternion rot = path.GetRotationAtDistance(dst);
                    Instantiate(prefab, point, rot, holder.transform);

                    dst += spacing;
                }
            }
        }

        void DestroyObjects()
        {
            int numChildren = holder.transform.childCount;
            // Going from the last child down keeps the indices valid while children are destroyed.
            for (int i = numChildren - 1; i >= 0; i--)
            {
                DestroyImmediate(holder.transform.GetChild(i).gameObject, false);
            }
        }

        protected override void PathUpdated()
        {
            if (pathCreator != null)
            {
                Generate();
            }
        }
    }
}
