// Stand-in for UnityEngine's Matrix4x4 (column vectors, M * v), kept as the transposed System.Numerics matrix.
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Matrix4x4, no element fields, indexer or inverse exist here, only the members
    /// below.
    /// </summary>
    public struct Matrix4x4
    {
        private N.Matrix4x4 n;

        private Matrix4x4(N.Matrix4x4 n)
        {
            this.n = n;
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4(N.Matrix4x4.CreateScale(s.x, s.y, s.z)
                * N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.x, q.y, q.z, q.w))
                * N.Matrix4x4.CreateTranslation(pos.x, pos.y, pos.z));
        }

        public static Matrix4x4 Scale(Vector3 s)
        {
            return new Matrix4x4(N.Matrix4x4.CreateScale(s.x, s.y, s.z));
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            return new Matrix4x4(b.n * a.n);
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            var r = N.Vector4.Transform(new N.Vector4(p.x, p.y, p.z, 1f), n);
            float w = 1f / r.W;
            return new Vector3(r.X * w, r.Y * w, r.Z * w);
        }

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            var r = N.Vector3.Transform(new N.Vector3(p.x, p.y, p.z), n);
            return new Vector3(r.X, r.Y, r.Z);
        }
    }
}
