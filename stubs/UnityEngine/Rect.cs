// Stand-in for the Unity engine (UnityEngine.Rect).
using System;

namespace UnityEngine
{
    public struct Rect : IEquatable<Rect>
    {
        float mX, mY, mWidth, mHeight;

        public Rect(float x, float y, float width, float height)
        {
            mX = x;
            mY = y;
            mWidth = width;
            mHeight = height;
        }

        public float x { get { return mX; } set { mX = value; } }
        public float y { get { return mY; } set { mY = value; } }
        public float width { get { return mWidth; } set { mWidth = value; } }
        public float height { get { return mHeight; } set { mHeight = value; } }
        public Vector2 position { get { return new Vector2(mX, mY); } set { mX = value.x; mY = value.y; } }
        public Vector2 size { get { return new Vector2(mWidth, mHeight); } set { mWidth = value.x; mHeight = value.y; } }
        /// <summary>
        /// Read-only in this stub; Unity's Rect.center also has a setter, which moves the rect so
        /// that its middle lands on the given point while its size stays the same.
        /// </summary>
        public Vector2 center { get { return new Vector2(mX + mWidth / 2f, mY + mHeight / 2f); } }

        public float xMin { get { return mX; } set { float old = xMax; mX = value; mWidth = old - mX; } }
        public float yMin { get { return mY; } set { float old = yMax; mY = value; mHeight = old - mY; } }
        public float xMax { get { return mX + mWidth; } set { mWidth = value - mX; } }
        public float yMax { get { return mY + mHeight; } set { mHeight = value - mY; } }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }

        public bool Contains(Vector3 point) { return Contains((Vector2)point); }

        public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
        public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }

        public bool Equals(Rect o) { return mX.Equals(o.mX) && mY.Equals(o.mY) && mWidth.Equals(o.mWidth) && mHeight.Equals(o.mHeight); }
        public override bool Equals(object other) { return other is Rect && Equals((Rect)other); }
        public override int GetHashCode() { return mX.GetHashCode() ^ (mWidth.GetHashCode() << 2) ^ (mY.GetHashCode() >> 2) ^ (mHeight.GetHashCode() >> 1); }
        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", mX, mY, mWidth, mHeight); }
    }
}
