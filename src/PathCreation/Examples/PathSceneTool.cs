namespace PathCreation.Examples
{
    using PathCreation;
    using System;
    using UnityEngine;

    // Base class for creating tools that exist in the scene. Provides events for setup, update, and destruction
    [ExecuteInEditMode]
    public abstract class PathSceneTool : MonoBehaviour
    {
        public event Action onDestroyed;

        public PathCreator pathCreator;
        public bool autoUpdate = true;

        protected VertexPath path
        {
            get
            {
                // Requires pathCreator to be assigned.
                return pathCreator.path;
            }
        }

        /// <summary>
        /// Lets outside code force a rebuild without a path change.
        /// </summary>
        public void TriggerUpdate()
        {
            PathUpdated();
        }

        protected abstract void PathUpdated();

        /// <summary>
        /// Overrides should call base so that onDestroyed still fires.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (onDestroyed != null)
            {
                onDestroyed();
            }
        }
    }
}
