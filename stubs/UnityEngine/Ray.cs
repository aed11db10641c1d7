// Stand-in for the Unity engine (UnityEngine.Ray, Plane).
namespace UnityEngine
{
    public struct Ray
    {
        Vector3 mOrigin;
        Vector3 mDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            mOrigin = origin;
            mDirection = direction.normalized;
        }

        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }

        public override string ToString() { return string.Format("Origin: {0}, Dir: {1}", mOrigin, mDirection); }
    }

    public struct Plane
    {
        Vector3 mNormal;
        float mDistance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            mNormal = inNormal.normalized;
            mDistance = -Vector3.Dot(mNormal, inPoint);
        }

        public Plane(Vector3 inNormal, float d)
        {
            mNormal = inNormal.normalized;
            mDistance = d;
        }

        public Vector3 normal { get { return mNormal; } set { mNormal = value; } }
        public float distance { get { return mDistance; } set { mDistance = value; } }

        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, mNormal);
            float ndot = -Vector3.Dot(ray.origin, mNormal) - mDistance;
            if (Mathf.Abs(vdot) < 1E-6f)
            {
                enter = 0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0f;
        }
    }
}
