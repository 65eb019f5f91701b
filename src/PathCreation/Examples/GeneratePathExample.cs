namespace PathCreation.Examples
{
    using PathCreation;
    using UnityEngine;

    // Example of how to create a pathCreation.VertexPath at runtime
    // and make an object follow the path.
    [RequireComponent(typeof(TrailRenderer))]
    public class GeneratePathExample : MonoBehaviour
    {
        public Transform[] waypoints;
        /// <summary>
        /// Speed in world units per second along the path.
        /// </summary>
        public float speed = 8f;

        /// <summary>
        /// Accumulated distance. It is never reset; the closed path maps it back onto the loop.
        /// </summary>
        float dstTravelled;

        VertexPath path;

        /// <summary>
        /// With an empty waypoints array the path stays null, so Update never moves the object.
        /// </summary>
        void Start()
        {
            // Ensure there's enough input data
            if (waypoints.Length > 0)
            {
                // Create a closed pathCreation.BezierPath from the waypoints.
                BezierPath bezierPath = new BezierPath(waypoints, true, PathSpace.xyz);

                // Create a pathCreation.VertexPath from the bezier path.
                path = new VertexPath(bezierPath, 0.3f, 0);
            }
        }


        void Update()
        {
            // Begin following the path when the waypoints have been set
            if (path != null)
            {
                // Move along the distance travelled since the last frame
                dstTravelled += speed * Time.deltaTime;

                // Set the position to match the point at the distance.
                // When the distance exceeds the length of the path it loops to the start of the path.
                transform.position = path.GetPointAtDistance(dstTravelled);
            }
        }
    }
}
