/*
 * Lays out fishing gear at a chosen peg and clears it away again. setUpGear spawns the essential
 * objects and each enabled tackle item from a named pool, at offsets relative to the peg. It can
 * also scatter random underwater props around a named camera, then shows the setup panel, records
 * the peg in the session details and sends GearSetUp. DoPackAway sends DestroyAllLines, despawns
 * everything in the pool, destroys the props, clears the peg name and sends GearPackedAway. Start
 * must find the session details object before either of these runs.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using SIS;

public class spawnGear : MonoBehaviour
{

    public bool TestFloatRod;
    public GameObject SetupPanel;

    public string poolName;
    public bool[] itemOwned;

    public DordevexTackleItem[] TackleItems;
    public Vector3[] offsets;
    public Vector3[] rotOffsetEulas;
    private int itemNumber = -1;
    private Quaternion rot;
    private Vector3 pos;

    public bool UseSimpleIapSystem = true;

    public GameObject[] essentialObjects;
    public Vector3[] essentialPositions;
    public Vector3[] essentialRotationEulas;
    /// <summary>
    /// A running index shared by essentialObjects, essentialPositions and essentialRotationEulas,
    /// so the three arrays must line up. It is advanced before each essential and reset to -1 by
    /// DoPackAway.
    /// </summary>
    private int essItemNumber = -1;
    private Quaternion essRot;
    private Vector3 essPos;

    [Header("Underwater Objects")]
    public bool SpawnUnderwaterObjects = true;
    public DordevexSpawnableItem[] UnderwaterObjects;
    public float UnderwaterRadius = 5f;
    /// <summary>
    /// Props are spawned around the scene object with exactly this name; if none is found, no props
    /// spawn and an error is logged.
    /// </summary>
    public string UnderwaterCameraName = "Underwater Camera";
    public LayerMask TerrainLayer;

    /// <summary>
    /// Filled by SpawnUnderwaterItems and destroyed entry by entry in DoPackAway; it stays null
    /// until the first underwater spawn.
    /// </summary>
    private List<GameObject> SpawnedUnderwaterObjects;
    private RaycastHit hit;

    private DordevexEquipmentSelection EquipmentSelection;
    private DordevexSessionDetails SessionDetails;

    [Header("Confirmation Message Details")]
    public string title = "Are you sure?";
    public string bodyText = "Are you sure you want to leave this peg?";
    public string[] m_buttonsArray = new[] { "Yes", "No" };

    void Start()
    {
        EquipmentSelection = FindObjectOfType<DordevexEquipmentSelection>();
        SessionDetails = FindObjectOfType<DordevexSessionDetails>();

        // Without the IAP system, ownership comes from the saved bool array, with entries 6 to 9
        // forced to owned, so that array needs at least ten entries.
        if (!UseSimpleIapSystem)
        {
            itemOwned = PlayerPrefsX.GetBoolArray("Items Owned");
            itemOwned[6] = true;
            itemOwned[7] = true;
            itemOwned[8] = true;
            itemOwned[9] = true;
        }
        else
        {
            if (!DBManager.GetInstance())
            {
                Debug.LogError("Error: No DBManager in scene");
            }
        }

    }

    public void setUpGear(GameObject pegObject)
    {
        spawnEssentials(pegObject);


        for (int i = 0; i < TackleItems.Length; i ++)
        {
            if (TackleItems[i].SpawnItem) 
            {
                pos = pegObject.transform.TransformPoint(TackleItems[i].Offset);
                Vector3 rodRotEula = TackleItems[i].RotationOffset;
                // Rotation adds the item's euler offset to the peg's euler angles, so an offset of
                // (0, 90, 0) on a peg at yaw 30 gives yaw 120. TransformPoint places the position
                // offset in the peg's own space.
                rodRotEula = rodRotEula + pegObject.transform.rotation.eulerAngles;
                rot = Quaternion.Euler(rodRotEula);

                PathologicalGames.PoolManager.Pools[poolName].Spawn(TackleItems[i].Prefab.transform, pos, rot);
            }
        }
        if (SpawnUnderwaterObjects)
        {
            SpawnUnderwaterItems();
        }

        if (SetupPanel != null)
        {
            SetupPanel.SetActive(true);
        }

        pegDetails pegInfo = pegObject.GetComponent<pegDetails>();
        if (pegInfo != null)
        {
            // Stored as the number, a dash and the name, for example 3 - Reeds.
            SessionDetails.currentPeg = string.Format("{0} - {1}", pegInfo.pegNumber, pegInfo.pegName);
        }
        
        com.ootii.Messages.MessageDispatcher.SendMessage("GearSetUp");
    }

    public void packAwayGear()
    {
        DoPackAway();
    }

    /// <summary>
    /// Packs away only when the pressed button's text equals the first entry of m_buttonsArray,
    /// which is Yes by default.
    /// </summary>
    private void MultipleButtonsAlertClosed(string _buttonPressed)
    {
        if (_buttonPressed == m_buttonsArray[0])
        {
            DoPackAway();
        }
    }
    private void DoPackAway()
    {
        com.ootii.Messages.MessageDispatcher.SendMessage("DestroyAllLines");
        // Despawns every instance this pool has spawned, covering both the essentials and the
        // tackle from setUpGear.
        PathologicalGames.PoolManager.Pools[poolName].DespawnAll();
        essItemNumber = -1;
        itemNumber = -1;

        if (SpawnedUnderwaterObjects != null)
        {
            for (int i = 0; i < SpawnedUnderwaterObjects.Count; i ++)
            {
                Destroy(SpawnedUnderwaterObjects[i]);
            }
        }

        SessionDetails.currentPeg = string.Empty;
        com.ootii.Messages.MessageDispatcher.SendMessage("GearPackedAway");
    }

    void spawnEssentials(GameObject pegObject)
    {
        foreach (GameObject essential in essentialObjects)
        {
            essItemNumber++;
            // Null entries are skipped but still use up an index, so positions and rotations stay
            // aligned with their objects.
            if (essential != null)
            {
                essPos = pegObject.transform.TransformPoint(essentialPositions[essItemNumber]);
                Vector3 essRotEula = essentialRotationEulas[essItemNumber];
                essRotEula = essRotEula + pegObject.transform.rotation.eulerAngles;
                essRot = Quaternion.Euler(essRotEula);
                PathologicalGames.PoolManager.Pools[poolName].Spawn(essential.transform, essPos, essRot);
            }
        }
    }

    void SpawnUnderwaterItems()
    {
        GameObject UnderwaterCamera = GameObject.Find(UnderwaterCameraName);
        // The list is replaced on every call, so only props from the latest call are tracked for
        // DoPackAway.
        SpawnedUnderwaterObjects = new List<GameObject>();

        if (UnderwaterCamera != null)
        {
            for (int i = 0; i < UnderwaterObjects.Length; i ++)
            {
                if (UnderwaterObjects[i].SpawnThis)
                {
                    for (int j = 0; j < UnderwaterObjects[i].NumberToSpawn; j++)
                    {
                        Quaternion randomQuat = Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
                        // Each prop starts at a random point within UnderwaterRadius of the
                        // camera, with a random yaw.
                        GameObject spawnedObj = Instantiate(UnderwaterObjects[i].Item, Random.insideUnitSphere * UnderwaterRadius + UnderwaterCamera.transform.position, randomQuat);
                        // Raising the prop to height 100 lets the 200-unit downward ray reach
                        // terrain as low as height -100.
                        spawnedObj.transform.position = new Vector3(spawnedObj.transform.position.x, 100f, spawnedObj.transform.position.z);
                        // The uniform scale is drawn between MinMaxSize.x and MinMaxSize.y.
                        float randomSize = Random.Range(UnderwaterObjects[i].MinMaxSize.x, UnderwaterObjects[i].MinMaxSize.y);
                        spawnedObj.transform.localScale = new Vector3(randomSize, randomSize, randomSize);

                        // On a TerrainLayer hit, the prop drops to the hit point and is tracked;
                        // otherwise it is destroyed at once.
                        if (Physics.Raycast(spawnedObj.transform.position, -Vector3.up, out hit, 200f, TerrainLayer))
                        {
                            spawnedObj.transform.position = new Vector3(spawnedObj.transform.position.x, hit.point.y, spawnedObj.transform.position.z);
                            SpawnedUnderwaterObjects.Add(spawnedObj);
                        }
                        else
                        {
                            Debug.Log("No Ground layer found. Destroying object: " + spawnedObj.name);
                            Destroy(spawnedObj);
                        }

                    }
                }            
            }
        }
        else
        {
            Debug.LogError("No underwater camera found!");
        }
    }
}
