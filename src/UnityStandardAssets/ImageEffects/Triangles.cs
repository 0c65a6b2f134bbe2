/*
 * Builds and caches meshes holding one triangle per cell of a width-by-height grid. The grid is
 * split into meshes of at most 21666 triangles. Each triangle has three identical vertices at its
 * cell's position mapped to -1..1, corner UVs (0,0), (1,0), (0,1), and the cell's 0..1 position in
 * uv2.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Internally used to create triangles.
	/// </summary>
	class Triangles
	{
		/// <summary>
		/// Triangle count the cached meshes were built for; GetMeshes reuses them only when this
		/// matches width × height.
		/// </summary>
		private static int currentTris = 0;
		private static Mesh[] meshes;

		private static bool HasMeshes()
		{
			if (meshes == null)
				return false;
			for (int i = 0; i < meshes.Length; i++)
				if (meshes[i] == null)
					return false;
			return true;
		}

		/// <summary>
		/// Destroys each mesh and nulls the array, so the next GetMeshes call rebuilds.
		/// </summary>
		private static void Cleanup()
		{
			if (meshes == null)
				return;
			for (int i = 0; i < meshes.Length; i++)
			{
				if (meshes[i] != null)
				{
					Object.DestroyImmediate(meshes[i]);
					meshes[i] = null;
				}
			}
			meshes = null;
		}

		private static Mesh[] GetMeshes(int totalWidth, int totalHeight)
		{
			if (HasMeshes() && currentTris == totalWidth * totalHeight)
				return meshes;

			// 21666 × 3 = 64998 vertices, which stays under the 65535 limit of 16-bit mesh
			// indices.
			int maxTris = 21666;

			int tris = totalWidth * totalHeight;
			// Example: 200 × 200 = 40000 triangles gives 2 meshes, of 21666 and 18334 triangles.
			int meshCount = Mathf.CeilToInt((1.0f * tris) / (1.0f * maxTris));

			currentTris = tris;

			meshes = new Mesh[meshCount];

			int i = 0;
			int j = 0;
			for (i = 0; i < tris; i += maxTris)
			{
				int meshSize = Mathf.FloorToInt(Mathf.Clamp(tris - i, 0, maxTris));
				meshes[j] = GetMesh(meshSize, i, totalWidth, totalHeight);
				j++;
			}
			return meshes;
		}

		private static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight)
		{
			var mesh = new Mesh();
			mesh.hideFlags = HideFlags.DontSave;

			var verts = new Vector3[triCount * 3];
			var uvs = new Vector2[triCount * 3];
			var uv2s = new Vector2[triCount * 3];
			var indices = new int[triCount * 3];

			for (int i = 0; i < triCount; i++)
			{
				int baseIdx = i * 3;
				int triIdx = (triOffset + i);

				// With width 4, triIdx 6 lands in column 2 and row 1, so x = 0.5 and y = 1 /
				// totalHeight.
				float x = Mathf.Floor(triIdx % totalWidth) / totalWidth;
				float y = Mathf.Floor(triIdx / totalWidth) / totalHeight;

				// All three vertices share this point, so each triangle has zero area.
				var v = new Vector3(x * 2 - 1, y * 2 - 1, 1.0f);

				verts[baseIdx + 0] = v;
				verts[baseIdx + 1] = v;
				verts[baseIdx + 2] = v;


				uvs[baseIdx + 0] = new Vector2(0.0f, 0.0f);
				uvs[baseIdx + 1] = new Vector2(1.0f, 0.0f);
				uvs[baseIdx + 2] = new Vector2(0.0f, 1.0f);


				uv2s[baseIdx + 0] = new Vector2(x, y);
				uv2s[baseIdx + 1] = new Vector2(x, y);
				uv2s[baseIdx + 2] = new Vector2(x, y);


				indices[baseIdx + 0] = (baseIdx + 0);
				indices[baseIdx + 1] = (baseIdx + 1);
				indices[baseIdx + 2] = (baseIdx + 2);
			}

			mesh.vertices = verts;
			mesh.triangles = indices;
			mesh.uv = uvs;
			mesh.uv2 = uv2s;
			return mesh;
		}
	}
}
