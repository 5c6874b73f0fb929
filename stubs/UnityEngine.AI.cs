// Stand-in for Unity's UnityEngine.AI navigation (NavMeshAgent, NavMesh, NavMeshPath, and NavMeshSurface from the NavMeshComponents package): agents walk in a straight line, there is no mesh.
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance = 0,
        HighQualityObstacleAvoidance = 4
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    /// <summary>
    /// Each frame raises onPreUpdate, then moves every enabled, not stopped agent that is active in
    /// the hierarchy toward its destination.
    /// </summary>
    public static class NavMesh
    {
        public delegate void OnNavMeshPreUpdate();

        public static OnNavMeshPreUpdate onPreUpdate;

        private static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();

        static NavMesh()
        {
            EnginePlayer.OnFrame += OnFrame;
        }

        internal static void Register(NavMeshAgent agent)
        {
            if (!agents.Contains(agent)) agents.Add(agent);
        }

        private static void OnFrame()
        {
            if (onPreUpdate != null) onPreUpdate();

            agents.RemoveAll(agent => agent == null);
            foreach (NavMeshAgent agent in agents.ToArray())
            {
                if (agent == null) continue;
                agent.Tick(Time.deltaTime);
            }
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float radius = 0.5f;
        public int agentTypeID;
        public bool updateRotation = true;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

        private bool m_IsStopped;
        private Vector3 m_Destination;
        private bool m_HasPath;

        public bool isStopped
        {
            get { return m_IsStopped; }
            set { m_IsStopped = value; NavMesh.Register(this); }
        }

        public Vector3 destination
        {
            get { return m_Destination; }
        }

        public bool SetDestination(Vector3 target)
        {
            NavMesh.Register(this);
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        /// <summary>Moves the agent at once and clears its path.</summary>
        public bool Warp(Vector3 newPosition)
        {
            NavMesh.Register(this);
            transform.position = newPosition;
            m_HasPath = false;
            return true;
        }

        /// <summary>The straight line: the corners are the agent's position and the target.</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new Vector3[] { transform.position, targetPosition };
            return true;
        }

        internal void Tick(float deltaTime)
        {
            if (!m_HasPath || m_IsStopped || !enabled || !gameObject.activeInHierarchy) return;

            Vector3 position = transform.position;
            float dx = m_Destination.x - position.x;
            float dy = m_Destination.y - position.y;
            float dz = m_Destination.z - position.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            float step = speed * deltaTime;

            if (updateRotation && (dx != 0f || dz != 0f))
            {
                float yaw = (float)(Math.Atan2(dx, dz) * 180.0 / Math.PI);
                transform.rotation = Quaternion.Euler(0f, yaw, 0f);
            }

            if (distance <= step || distance <= 0f)
            {
                transform.position = m_Destination;
                m_HasPath = false;
                return;
            }

            float fraction = step / distance;
            transform.position = new Vector3(position.x + dx * fraction, position.y + dy * fraction, position.z + dz * fraction);
        }
    }

    /// <summary>From the NavMeshComponents package: the surface the scene's agents walk on.</summary>
    public class NavMeshSurface : Behaviour
    {
        public int agentTypeID;
    }
}
