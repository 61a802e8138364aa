// Stand-in for the Unity engine: the navigation agent and its path. There is no baked navigation mesh,
// so the ground counts as open and flat: a path goes straight from the agent to the target.
namespace UnityEngine
{
    public partial class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];

        public void ClearCorners() { corners = new Vector3[0]; }
    }

    public partial class NavMeshAgent : Behaviour
    {
        public bool autoRepath = true, autoBraking = true, updatePosition = true, updateRotation = true;
        public float stoppingDistance, radius = 0.5f, speed = 3.5f, height = 2f, baseOffset, acceleration = 8f, angularSpeed = 120f;
        public int walkableMask = -1;
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            destination = target;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!isActiveAndEnabled || path == null) return false;
            path.corners = new Vector3[] { transform.position, targetPosition };
            return true;
        }
    }
}
