/*
 * Adds a reflection below UI geometry. Each original vertex is appended unchanged to the end of
 * the list. Its slot is overwritten with a copy flipped about the lowest y, scaled, skewed, offset
 * and tinted from top to bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
	[AddComponentMenu("UI/Gamestrap UI/Mirror")]
	public class MirrorEffect : GamestrapEffect
	{
		public float scale = 1f;

		public float skew;

		public Vector2 offset = Vector2.zero;

		public Color top = Color.white;

		public Color bottom = Color.white;

		public override void ModifyVerticesWrapper(List<UIVertex> vertexList)
		{
			if (!base.IsActive())
			{
				return;
			}
			this.ApplyMirror(vertexList, 0, vertexList.Count);
		}

		public void ApplyMirror(List<UIVertex> verts, int start, int end)
		{
			UIVertex uivertex;
			// Reserves room for the doubled list up front, so the Adds below do not trigger
			// repeated reallocations.
			int neededCapacity = verts.Count * 2;
			if (verts.Capacity < neededCapacity)
			{
				verts.Capacity = neededCapacity;
			}
			float lowestY = verts.Min((UIVertex t) => t.position.y);
			float highestY = verts.Max((UIVertex t) => t.position.y);
			float height = highestY - lowestY;
			// end is fixed by the caller, so the copies appended here are not visited again.
			for (int i = start; i < end; i++)
			{
				uivertex = verts[i];
				verts.Add(uivertex);
				uivertex.color = (Color)uivertex.color * Color.Lerp(this.top, this.bottom, (uivertex.position.y - lowestY) / height);
				Vector3 position = uivertex.position;
				// This reflects about the lowest y. With lowest 0, highest 100, y 50 and scale 1,
				// the new y is -50, x shifts by half of skew, and the colour is an even mix.
				position.y = lowestY - (position.y - lowestY) * this.scale;
				position.x = Mathf.Lerp(position.x, position.x + this.skew, (uivertex.position.y - lowestY) / height);
				position += (Vector3)this.offset;
				uivertex.position = position;
				verts[i] = uivertex;
			}
		}
	}
}
