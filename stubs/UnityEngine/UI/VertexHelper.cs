// Stand-in for the Unity engine (UGUI): UnityEngine.UI.VertexHelper, the vertex and triangle lists a graphic's mesh is built in.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public partial class VertexHelper : IDisposable
    {
        private readonly List<UIVertex> m_Vertices = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        private static readonly Vector3 s_DefaultNormal = new Vector3(0, 0, -1);
        private static readonly Vector4 s_DefaultTangent = new Vector4(1, 0, 0, -1);

        public void Clear()
        {
            m_Vertices.Clear();
            m_Indices.Clear();
        }

        public int currentVertCount
        {
            get { return m_Vertices.Count; }
        }

        public int currentIndexCount
        {
            get { return m_Indices.Count; }
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = m_Vertices[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            m_Vertices[i] = vertex;
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            UIVertex vertex = new UIVertex();
            vertex.position = position;
            vertex.color = color;
            vertex.uv0 = uv0;
            vertex.normal = s_DefaultNormal;
            vertex.tangent = s_DefaultTangent;
            m_Vertices.Add(vertex);
        }

        public void AddVert(UIVertex v)
        {
            m_Vertices.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            m_Indices.Add(idx0);
            m_Indices.Add(idx1);
            m_Indices.Add(idx2);
        }

        /// <summary>The triangles as a flat list, three vertices per triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null)
            {
                return;
            }
            stream.Clear();
            for (int i = 0; i < m_Indices.Count; i++)
            {
                stream.Add(m_Vertices[m_Indices[i]]);
            }
        }

        /// <summary>
        /// This stub writes only positions, the first uv channel and the triangles. Unity's
        /// FillMesh first clears the mesh and throws at 65000 vertices or more. It also writes
        /// colors, the other uv channels, normals and tangents.
        /// </summary>
        public void FillMesh(Mesh mesh)
        {
            Vector3[] positions = new Vector3[m_Vertices.Count];
            Vector2[] uvs = new Vector2[m_Vertices.Count];
            for (int i = 0; i < m_Vertices.Count; i++)
            {
                positions[i] = m_Vertices[i].position;
                uvs[i] = new Vector2(m_Vertices[i].uv0.x, m_Vertices[i].uv0.y);
            }
            mesh.vertices = positions;
            mesh.uv = uvs;
            mesh.triangles = m_Indices.ToArray();
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>Copies of the lists, for Graphic to keep the last built mesh.</summary>
        internal void CopyTo(List<UIVertex> vertices, List<int> indices)
        {
            vertices.Clear();
            vertices.AddRange(m_Vertices);
            indices.Clear();
            indices.AddRange(m_Indices);
        }
    }
}
