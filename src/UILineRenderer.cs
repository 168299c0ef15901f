/*
 * Builds a thick polyline mesh for a UI canvas from points, with one four-vertex quad per segment
 * whose corners sit width away on each side of the line. UpdateWrite must be called after points
 * change; it sets the vertices and the material on the CanvasRenderer.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(CanvasRenderer))]
[ExecuteInEditMode]
public class UILineRenderer : MonoBehaviour {
	public Material material;
	public Color32 color = new Color32(255,255,255,255);
	[Range(0.001f,100f)]
	public float width = 10f;
	public List<Vector2> points;
	
	public void UpdateWrite() {
		CanvasRenderer renderer = GetComponent<CanvasRenderer>();
		
		List<UIVertex> vertices = new List<UIVertex>();
		
		var vertex = new UIVertex();
		vertex.color = color;
		for(int i = 0; i < points.Count - 1; i++) {
			Vector2 sp = points[i];
			Vector2 ep = points[i+1];
			Vector2? spPrev = i-1 < 0 ? null : (Vector2?)points[i-1];
			Vector2? epNext = i+2 > points.Count - 1 ? null : (Vector2?)points[i+2];

			// End normals use the neighbouring points, so joined segments share their corner
			// direction; fewer than two points produce no vertices.
			var vert0 = CalcNormal(spPrev,sp,ep);
			var vert1 = CalcNormal(sp,ep,epNext);
			
			vertex.position = sp - vert0 * width;
			vertex.uv0 = new Vector2(0,0);
			vertices.Add(vertex);
			
			vertex.position = ep - vert1 * width;
			vertex.uv0 = new Vector2(1,0);
			vertices.Add(vertex);
			
			vertex.position = ep + vert1 * width;
			vertex.uv0 = new Vector2(1,1);
			vertices.Add(vertex);
			
			vertex.position = sp + vert0 * width;
			vertex.uv0 = new Vector2(0,1);
			vertices.Add(vertex);
		}
		
		renderer.SetVertices(vertices);
		renderer.SetMaterial(material,Texture2D.whiteTexture);
	}
	
	private Vector2 CalcNormal(Vector2? prev,Vector2 current,Vector2? next) {
		Vector2 result = Vector2.zero;
		
		if(prev != null){
			result += (Vector2)prev - current;
		}
		if(next != null){
			result += current - (Vector2)next;
		}
		// Rotating the summed direction by 90 degrees gives the side offset: from (0,0) with next
		// point (10,0), the sum (-10,0) becomes (0,-1).
		result = new Vector2(-result.y, result.x).normalized;
		return result;
	}
}
