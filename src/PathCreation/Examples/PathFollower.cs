namespace PathCreation.Examples
{
    using PathCreation;
    using UnityEngine;

    // Moves an object along the path at a constant speed.
    public class PathFollower : MonoBehaviour
    {
        public PathCreator pathCreator;
        public EndOfPathInstruction endOfPathInstruction;

        /// <summary>
        /// Speed in world units per second. Distance is never reset, so endOfPathInstruction
        /// decides what happens past the end.
        /// </summary>
        public float speed = 5;
        float distanceTravelled;

        /// <summary>
        /// Subscription happens only if pathCreator is set at Start. Assigning it later never
        /// subscribes.
        /// </summary>
        void Start()
        {
            if (pathCreator != null)
            {
                // Subscribed to the path updated calls:
                pathCreator.pathUpdated += OnPathChanged;
            }
        }

        /// <summary>
        /// Unsubscribing stops the creator from calling into a destroyed follower.
        /// </summary>
        void OnDestroy()
        {
            if (pathCreator != null)
            {
                pathCreator.pathUpdated -= OnPathChanged;
            }
        }

        void Update()
        {
            if (pathCreator != null)
            {
                distanceTravelled += speed * Time.deltaTime;
                // The creator's position is added to the path point. OnPathChanged subtracts it
                // before the closest-distance lookup to match.
                transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, endOfPathInstruction) + pathCreator.transform.position;
                transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, endOfPathInstruction);
            }
        }

        // If the path changes during the game, update the distance travelled so that the follower's position on the new path
        // is as close as possible to its position on the old path
        void OnPathChanged()
        {
            distanceTravelled = pathCreator.path.GetClosestDistanceAlongPath(transform.position - pathCreator.transform.position);
        }
    }
}
