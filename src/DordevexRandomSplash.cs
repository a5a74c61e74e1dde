/*
 * Lets a caller roll for a splash. When RandFuncs.Sample on SplashOdds returns 1, a random splash
 * prefab spawns at height 0 below this object, using the object's rotation.
 */
using UnityEngine;

public class DordevexRandomSplash : MonoBehaviour
{
    public bool DoLog = false;

    public GameObject[] SplashGameObjects;
    public float[] SplashOdds = new float[] { 1f, 0.5f };



    public void PossibleSplash()
    {

        if (DoLog) Debug.Log("Thinking about making a Splash!");
        var i = RandFuncs.Sample(SplashOdds);

        if (i == 1)
        {
            DoSplash();
        }

    }

    void DoSplash()
    {
        if (DoLog) Debug.Log("Did Splash!");

        var pos = transform.position;
        var newpos = new Vector3(pos.x, 0, transform.position.z);

        int i = RandFuncs.RndRange(0, SplashGameObjects.Length);
        Instantiate(SplashGameObjects[i],newpos , transform.rotation);

    }
}
