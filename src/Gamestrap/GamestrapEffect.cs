/*
 * Base for UI mesh effects. ModifyMesh expands the mesh into a list with three vertices per
 * triangle and lets the subclass edit that list in place. It then rebuilds the mesh from the
 * edited list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
	public abstract class GamestrapEffect : BaseMeshEffect
	{
		public override void ModifyMesh(VertexHelper vh)
		{
			if (!base.IsActive())
			{
				return;
			}
			List<UIVertex> vertexList = new List<UIVertex>();
			vh.GetUIVertexStream(vertexList);
			this.ModifyVerticesWrapper(vertexList);
			vh.Clear();
			vh.AddUIVertexTriangleStream(vertexList);
		}

		public abstract void ModifyVerticesWrapper(List<UIVertex> vertexList);

		public void SetVertexColor(List<UIVertex> vertexList, int index, Color color)
		{
			// UIVertex is a struct, so the changed copy must be written back into the list.
			UIVertex uivertex = vertexList[index];
			uivertex.color = color;
			vertexList[index] = uivertex;
		}
	}
}
