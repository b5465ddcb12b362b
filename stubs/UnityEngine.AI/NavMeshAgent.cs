// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine): no path solver. The agent walks in a straight line
// toward its destination at `speed`, one step each frame, and stops within stoppingDistance.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private static readonly List<NavMeshAgent> moving = new List<NavMeshAgent>();

        private Vector3 _destination;
        private bool _hasPath;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 velocity { get; set; }

        private bool isStopped;

        // Straight-line distance; with no path it reads 0, as Unity's does once a path is done.
        public float remainingDistance =>
            _hasPath && transform != null ? Vector3.Distance(transform.position, _destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            _hasPath = true;
            if (!moving.Contains(this))
                moving.Add(this);
            // The player loop may have been reset since the last subscription; subscribe once.
            StandIn.Player.OnUpdate -= StepAll;
            StandIn.Player.OnUpdate += StepAll;
            return true;
        }

        public void ResetPath()
        {
            _hasPath = false;
            velocity = Vector3.zero;
        }

        // Unity's old pause and resume of the agent's movement.
        [System.Obsolete("Set isStopped to true instead.")]
        public void Stop() => isStopped = true;

        [System.Obsolete("Set isStopped to false instead.")]
        public void Resume() => isStopped = false;

        private static void StepAll()
        {
            foreach (NavMeshAgent agent in moving.ToArray())
            {
                if (agent == null || agent.transform == null)
                {
                    moving.Remove(agent);
                    continue;
                }
                agent.Step(Time.deltaTime);
            }
        }

        private void Step(float dt)
        {
            if (!_hasPath || !enabled || !gameObject.activeInHierarchy || isStopped || dt <= 0f)
            {
                if (!_hasPath) velocity = Vector3.zero;
                return;
            }

            Vector3 pos = transform.position;
            Vector3 toGoal = _destination - pos;
            float distance = toGoal.magnitude;
            if (distance <= stoppingDistance || distance < 1e-4f)
            {
                velocity = Vector3.zero;
                return;
            }

            float step = Mathf.Min(speed * dt, distance - stoppingDistance);
            Vector3 dir = toGoal / distance;
            transform.position = pos + dir * step;
            if (dir.x != 0f || dir.z != 0f)
                transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
            velocity = dir * (step / dt);
        }
    }
}
