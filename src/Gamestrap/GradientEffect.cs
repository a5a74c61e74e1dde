using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
	[AddComponentMenu("UI/Gamestrap UI/Gradient")]
	public class GradientEffect : GamestrapEffect
	{
		public Color top = Color.white;

		public Color bottom = Color.white;

		public override void ModifyVerticesWrapper(List<UIVertex> vertexList)
		{
			if (!base.IsActive() || vertexList.Count < 4)
			{
				return;
			}
			// For a single quad, vertices 1 to 3 take top and 0, 4 and 5 take bottom. The colour
			// is replaced rather than multiplied.
			if (vertexList.Count == 6)
			{
				base.SetVertexColor(vertexList, 0, this.bottom);
				base.SetVertexColor(vertexList, 1, this.top);
				base.SetVertexColor(vertexList, 2, this.top);
				base.SetVertexColor(vertexList, 3, this.top);
				base.SetVertexColor(vertexList, 4, this.bottom);
				base.SetVertexColor(vertexList, 5, this.bottom);
				return;
			}
			// Otherwise colour follows height, from the top colour at the highest vertex's y to the
			// bottom colour at the lowest vertex's y. Halfway gives an even mix, multiplied into
			// the existing colour.
			float highestY = vertexList[0].position.y;
			float lowestY = vertexList[0].position.y;
			for (int j = 1; j < vertexList.Count; j++)
			{
				highestY = Mathf.Max(highestY, vertexList[j].position.y);
				lowestY = Mathf.Min(lowestY, vertexList[j].position.y);
			}
			float topToBottom = lowestY - highestY;
			for (int i = 0; i < vertexList.Count; i++)
			{
				UIVertex uivertex = vertexList[i];
				uivertex.color = (Color)uivertex.color * Color.Lerp(this.top, this.bottom, (uivertex.position.y - highestY) / topToBottom);
				vertexList[i] = uivertex;
			}
		}
	}
}
