/*
 * Puts Unity's built-in UI Shadow effect under its own menu entry, adding no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
	[AddComponentMenu("UI/Gamestrap UI/Shadow")]
	public class ShadowEffect : Shadow
	{
	}
}
