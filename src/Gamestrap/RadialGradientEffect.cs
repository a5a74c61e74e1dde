/*
 * Tints UI vertices toward centerColor by their distance from centerPosition. The tint is full at
 * the centre and fades to no change at radius or beyond.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
	[AddComponentMenu("UI/Gamestrap UI/Directional Gradient")]
	public class RadialGradientEffect : GamestrapEffect
	{
		public Vector2 centerPosition;

		public Color centerColor = Color.white;

		public float radius;

		public void OnDrawGizmos()
		{
			Gizmos.DrawSphere(base.transform.position + (Vector3)this.centerPosition, 2f);
		}

		public override void ModifyVerticesWrapper(List<UIVertex> vertexList)
		{
			if (!base.IsActive() || vertexList.Count < 4)
			{
				return;
			}
			// A zero radius is replaced with 1 and kept, which avoids dividing by zero below.
			if (this.radius == 0f)
			{
				this.radius = 1f;
			}
			for (int i = 0; i < vertexList.Count; i++)
			{
				UIVertex uivertex = vertexList[i];
				// With radius 100, a vertex 50 units away gets half centerColor and half white.
				// That is multiplied into its existing colour.
				uivertex.color = (Color)uivertex.color * Color.Lerp(this.centerColor, Color.white, Mathf.Clamp01(((Vector2)uivertex.position - this.centerPosition).magnitude / this.radius));
				vertexList[i] = uivertex;
			}
		}
	}
}
