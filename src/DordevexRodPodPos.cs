/*
 * Holds scene references to the bobbin and alarm line points of three rods, one field per rod, for
 * other components to read; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;
using com.ootii.Messages;

public class DordevexRodPodPos : MonoBehaviour
{
    [Title("Bobbin Line Points")]
    public GameObject Rod1BobbinGameObject;
    public GameObject Rod2BobbinGameObject;
    public GameObject Rod3BobbinGameObject;

    [Title("Alarm Line Points")]
    public GameObject Rod1AlarmGameObject;
    public GameObject Rod2AlarmGameObject;
    public GameObject Rod3AlarmGameObject;
}
