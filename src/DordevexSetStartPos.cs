/*
 * After waitTime seconds of scaled time, sets this object's world height to 0 while keeping its x
 * and z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DordevexSetStartPos : MonoBehaviour
{
    public float waitTime = 2;

    private void Start()
    {
        StartCoroutine(SetHeight());
    }

    IEnumerator SetHeight()
    {
        yield return new WaitForSeconds(waitTime);
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }
}
