using System;
using System.Collections;
using UnityEngine;

namespace Jalsaro
{
    /// <summary>
    /// Runs a routine on its owner and tells whether it was ever started and whether it still runs.
    /// </summary>
    public class CoroutineTracker
    {
        private readonly MonoBehaviour owner;

        public bool CalledBefore { get; private set; }
        public bool Executing { get; private set; }

        public CoroutineTracker(MonoBehaviour owner)
        {
            this.owner = owner;
        }

        public void Start(IEnumerator routine, Action onDone = null)
        {
            CalledBefore = true;
            Executing = true;
            owner.StartCoroutine(Run(routine, onDone));
        }

        private IEnumerator Run(IEnumerator routine, Action onDone)
        {
            yield return routine;
            Executing = false;
            if (onDone != null)
                onDone();
        }
    }
}
