/*
 * Defines a rig as an editor-created asset holding its display text, hook size, stock settings and
 * two UI image references. It also holds two sets of 0 to 100 ratings, one per lakebed type and
 * one per bait or hold type. The Odin box groups and Required checks only shape the inspector, and
 * nothing in this type reads or combines the values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;
using com.ootii.Messages;

[CreateAssetMenu(fileName = "Rig", menuName = "Dordevex/Rig Data")]
public class DordevexRigData : ScriptableObject
{
	[BoxGroup("Details")]
	[Required("A rig needs a name!", InfoMessageType.Error)]
	public string Name;
	[BoxGroup("Details")]
	[Required("A rig needs a description!", InfoMessageType.Error)]
	public string Description;
	[BoxGroup("Details")]
	public int HookSize;
	[BoxGroup("Details")]
	public int Quantity;
	[BoxGroup("Details")]
	public bool NeverRunsOut;
	[BoxGroup("Details")]
	public Image SmallImage;
	[BoxGroup("Details")]
	public Image LargeImage;

	/// <summary>
	/// Range limits only the inspector slider; a value assigned from code is not clamped, so
	/// readers should not assume the 0 to 100 bound holds at run time.
	/// </summary>
	[BoxGroup("Lakebed Effectiveness")]
	[Range(0, 100)]
	public float Gravel;
	[BoxGroup("Lakebed Effectiveness")]
	[Range(0, 100)]
	public float Cover;
	[BoxGroup("Lakebed Effectiveness")]
	[Range(0, 100)]
	public float Weed;
	[BoxGroup("Lakebed Effectiveness")]
	[Range(0, 100)]
	public float Silt;
	[BoxGroup("Lakebed Effectiveness")]
	[Range(0, 100)]
	public float Mud;

	[BoxGroup("Rig Effectiveness")]
	[Range(0, 100)]
	public float HookHold;
	[BoxGroup("Rig Effectiveness")]
	[Range(0, 100)]
	public float Popup;
	[BoxGroup("Rig Effectiveness")]
	[Range(0, 100)]
	public float BottomBait;
	[BoxGroup("Rig Effectiveness")]
	[Range(0, 100)]
	public float Floating;
	[BoxGroup("Rig Effectiveness")]
	[Range(0, 100)]
	public float Wafter;
	[BoxGroup("Rig Effectiveness")]
	[Range(0, 100)]
	public float Deadbait;
}
