/*
 * Populates the scene with pooled fish at start-up. Awake collects every spawn point, and Start
 * seeds the random generator and calls DoSpawn if any points exist. DoSpawn spawns each enabled
 * species' AmountToSpawn from the named pool at random points with random headings. Species in
 * DLCSpecies are spawned the same way when the store reports the RiverPack purchase or
 * BypassDLCCheck is set.
 */
using UnityEngine;
using PathologicalGames;



public class SpawnFish : MonoBehaviour {

    public bool DoLog;
    public bool BypassDLCCheck;

    [Header("Settings")]
    public string poolName = "Fish";

    public DordevexFishSchool[] Species;
    public DordevexFishSchool[] DLCSpecies;

    private bool canSpawn = true;
    private DordevexSpawnPoint[] SpawnPoints;
    private DordevexRandomWeather randomWeather;




    void Awake() {

        // Finding no spawn points only logs an error; Start then skips spawning, since
        // GetRandomSpawnPoint would index an empty array.
        SpawnPoints = FindObjectsOfType<DordevexSpawnPoint>();
        if (SpawnPoints == null || SpawnPoints.Length == 0)
        {
            Debug.LogError("Error: No Spawnpoints found, are they in your scene?");
        }

        randomWeather = FindObjectOfType<DordevexRandomWeather>();

    }


	// Use this for initialization
	void Start () {
        System.DateTime startTime = System.DateTime.Now;
        // The seed is clock seconds plus minutes, taken from two separate Now reads, so it lies
        // between 0 and 118. At 10:34:56 it is 56 + 34 = 90.
        UnityEngine.Random.InitState(startTime.Second + System.DateTime.Now.Minute);

        if (SpawnPoints != null && SpawnPoints.Length > 0) {
            DoSpawn();
        }
     
	}






    Vector3 GetRandomSpawnPoint()
    {
        if (canSpawn)
        {
            // The integer Range excludes its upper bound, so the index stays within SpawnPoints.
            int randIndex = UnityEngine.Random.Range(0, SpawnPoints.Length);
            return SpawnPoints[randIndex].gameObject.transform.position;
        }
        return Vector3.zero;
    }



    void DoSpawn()
    {
        for (int speciesIndex = 0; speciesIndex < Species.Length; speciesIndex++)
        {
            if (Species[speciesIndex].Enabled == false)
            {
                continue;
            }

            //Stores the original spawn amount for debug logging in the while loops below.
            int spawnAmount = Species[speciesIndex].AmountToSpawn;

            // The loop counts the species' AmountToSpawn down to zero, using up the configured
            // count; spawnAmount keeps the original value for the log. Each fish gets a random yaw
            // from 0 to 360 degrees.
            while (Species[speciesIndex].AmountToSpawn > 0)
            {
                Quaternion spawnRotation = Quaternion.Euler(0f, UnityEngine.Random.Range(0f, 360f), 0f);
                Transform spawnedFish = PoolManager.Pools[poolName].Spawn(Species[speciesIndex].SpeciesPrefab.transform, GetRandomSpawnPoint(), spawnRotation);

                Species[speciesIndex].AmountToSpawn -= 1;
            }


            if (DoLog)
            {
                Debug.Log(string.Format("Finished Spawning {0} {1}.", spawnAmount, Species[speciesIndex].SpeciesPrefab.name));
            }

        }


        //Do DLC Species
        if (SIS.DBManager.isPurchased("RiverPack") || BypassDLCCheck == true)
        {

            if (DoLog)
            {
                Debug.Log("River DLC purchased, spawning additional species");
            }

            // DLC species follow the same rules as above: disabled entries are skipped and
            // AmountToSpawn is used up.
            for (int dlcIndex = 0; dlcIndex < DLCSpecies.Length; dlcIndex++)
            {
                if (DLCSpecies[dlcIndex].Enabled == false)
                {
                    continue;
                }

                int spawnAmount = DLCSpecies[dlcIndex].AmountToSpawn;
           
                while (DLCSpecies[dlcIndex].AmountToSpawn > 0)
                {
                    Quaternion spawnRotation = Quaternion.Euler(0f, UnityEngine.Random.Range(0f, 360f), 0f);
                    Transform spawnedFish = PoolManager.Pools[poolName].Spawn(DLCSpecies[dlcIndex].SpeciesPrefab.transform, GetRandomSpawnPoint(), spawnRotation);

                    DLCSpecies[dlcIndex].AmountToSpawn -= 1;
                }


                if (DoLog)
                {
                    Debug.Log(string.Format("Finished Spawning {0} {1}.", spawnAmount , DLCSpecies[dlcIndex].SpeciesPrefab.name));
                }

            }


        }

    }

}
