/*
 * Builds and caches meshes that hold one triangle for each cell of a width×height grid, split into
 * meshes of at most 21666 triangles. GetMeshes returns the cached static array while every mesh
 * still exists and the cell count is unchanged; otherwise Cleanup destroys the old meshes and
 * GetMesh builds new ones. All three vertices of a triangle share one position in the -1..1 range.
 * uv marks the corner as (0,0), (1,0) or (0,1), and uv2 holds the cell's normalized grid
 * coordinates.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
internal class Triangles{
	static Mesh[] meshes = null;

	static int currentTris;

	static bool HasMeshes() {
		if (meshes == null)
			return false;
		
		for (int i = 0; i < meshes.Length; i++) {
			if (null == meshes[i])
				return false;
		}
		
		return true;
	}
	
	static void Cleanup() {
		if (meshes == null) 
			return;
		
		for (int i = 0; i < meshes.Length; i++) {
			if (null != meshes[i]) {
				GameObject.DestroyImmediate(meshes[i]);
				meshes[i] = null;
			}
		}
		meshes = null;
	}

	static Mesh[] GetMeshes(int totalWidth, int totalHeight) {
		if (HasMeshes() && currentTris == (totalWidth * totalHeight))
			return meshes;
		
		// 21666 triangles × 3 vertices = 64998 vertices, which is under the 65535 limit of 16-bit
		// mesh indices.
		int maxTrisPerMesh = 21666;
		int totalTris = totalWidth * totalHeight;
		currentTris = totalTris;
		// For example, 640×480 gives 307200 triangles / 21666 ≈ 14.18, so 15 meshes.
		int meshCount = Mathf.CeilToInt(1.0f * totalTris / (1.0f * maxTrisPerMesh));
		
		Cleanup();
		meshes = new Mesh[meshCount];

		int tris = 0;
		int meshIndex = 0;
		
		for (tris = 0; tris < totalTris; ) {			
			// Every mesh gets 21666 triangles except the last, which takes the remainder: 307200 −
			// 14×21666 = 3876.
			int thisMeshTrisCount = Mathf.FloorToInt(Mathf.Clamp(totalTris - tris, 0, maxTrisPerMesh));
		
			meshes[meshIndex] = GetMesh(thisMeshTrisCount, tris, totalWidth, totalHeight);
			meshIndex++;
			
			tris += maxTrisPerMesh;
		}
		
		return meshes;
	}

	static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight) {
		Mesh m = new Mesh();
		// DontSave keeps these meshes out of saved scenes, so only Cleanup frees them.
		m.hideFlags = HideFlags.DontSave;
		
		Vector3[] vertices = new Vector3[triCount*3];
		Vector2[] uvs = new Vector2[triCount*3];
		Vector2[] uv2s = new Vector2[triCount*3];
		int[] triangles = new int[triCount*3];
		
		for (int i = 0; i < triCount; i++) {
			int i3 = i*3;
			int index = triOffset + i;
			
			// The column is index % width and the row is index / width (integer division). With
			// width 640 and height 480, index 1000 gives x = 360/640 = 0.5625 and y = 1/480.
			float x = Mathf.Floor(index % totalWidth) / totalWidth;
			float y = Mathf.Floor(index / totalWidth) / totalHeight;
			
			Vector3 v = new Vector3((x * 2) - 1, (y * 2) - 1, 1.0f);
			vertices[i3] = v;
			vertices[i3 + 1] = v;
			vertices[i3 + 2] = v;
			
			uvs[i3] = new Vector2(0.0f, 0.0f);
			uvs[i3 + 1] = new Vector2(1.0f, 0.0f);
			uvs[i3 + 2] = new Vector2(0.0f, 1.0f);
			
			uv2s[i3] = new Vector2(x, y);
			uv2s[i3 + 1] = new Vector2(x, y);
			uv2s[i3 + 2] = new Vector2(x, y);
			
			triangles[i3] = i3;
			triangles[i3 + 1] = i3 + 1;
			triangles[i3 + 2] = i3 + 2;
		}
		
		m.vertices = vertices;
		m.triangles = triangles;
		m.uv = uvs;
		m.uv2 = uv2s;
		return m;
	}
}
}
