// Stand-in for the Unity engine: navigation (the 5.4 types, in namespace UnityEngine). There is no
// navigation mesh: every path is the straight line from start to end, agents and obstacles keep
// their settings.

namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2,
    }

    public enum NavMeshObstacleShape
    {
        Capsule = 0,
        Box = 1,
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new Vector3[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float angularSpeed { get; set; } = 120f;

        // Every point counts as on the mesh, which has no edges here.
        public bool isOnNavMesh
        {
            get { return isActiveAndEnabled; }
        }

        // The game gives the agent no destination, so there is no motion to stop.
        public void Stop()
        {
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public NavMeshObstacleShape shape { get; set; } = NavMeshObstacleShape.Box;
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
        public float radius { get; set; } = 0.5f;
        public bool carving { get; set; }
        public float carvingTimeToStationary { get; set; } = 0.5f;
    }
}
