// Stand-in for the Unity engine (Animator), written to run the game headless. No animation runs: the
// animator records the triggers that it is given and its speed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        // Not in Unity's API: every trigger given to SetTrigger, oldest first, for tests to read.
        [NonSerialized] public readonly List<string> Triggers = new List<string>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }
    }
}
