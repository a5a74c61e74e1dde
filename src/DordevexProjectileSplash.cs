/*
 * Compares the object's height with surfaceLevel every frame. It spawns one splash when the object
 * enters the water, and it switches the Rigidbody between underwater and normal drag. The splash
 * is either instantiated directly or spawned from the PoolManager pool named "Other". didSplash
 * blocks further splashes until the object climbs distanceFromSurface above the surface, so
 * bobbing at the waterline doesn't spawn more.
 */
using UnityEngine;

using PathologicalGames;

public class DordevexProjectileSplash : MonoBehaviour
{
    public bool UsePoolManager = false;

    public GameObject splash;
    public float surfaceLevel;
    public float distanceFromSurface = 2f;
    public bool UseUnderwaterDrag = true;
    public float verticalPosition;
    

    private Vector3 splashPos;
    private bool didSplash;
    public bool inWater = false;
    private Quaternion splashRot = Quaternion.identity;
    private float startDrag;
    private float startAngularDrag;
    public float DragAmount = 8;

    private Rigidbody rigidbody;

    private void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
        // Keeps the drag values set at start, which are restored whenever the object is at or
        // above the surface.
        startDrag = rigidbody.drag;
        startAngularDrag = rigidbody.angularDrag;
    }

    // Update is called once per frame
    void Update()
    {
        verticalPosition = transform.position.y;
        if (!didSplash && verticalPosition <= surfaceLevel)
        {
            // The splash is placed at surface height below the object, not at the object's current
            // depth.
            splashPos = new Vector3(transform.position.x, surfaceLevel, transform.position.z);

            DoSplash();
            didSplash = true;
        }
        if (verticalPosition <= surfaceLevel)
        {
            inWater = true;
            if(UseUnderwaterDrag) UnderwaterDrag();
        }

        // At exactly surfaceLevel both checks pass and this one runs last, so the object ends the
        // frame out of water with normal drag.
        if (verticalPosition >= surfaceLevel)
        {
            inWater = false;
            if(UseUnderwaterDrag) NormalDrag();
        }

        if (verticalPosition >= surfaceLevel + distanceFromSurface)
        {
            didSplash = false;
        }
    }

    void UnderwaterDrag()
    {
        rigidbody.angularDrag = DragAmount;
        rigidbody.drag = DragAmount;
    }

    void NormalDrag()
    {
        rigidbody.angularDrag = startAngularDrag;
        rigidbody.drag = startDrag;
    }

    void DoSplash()
    {
        if (!UsePoolManager)
        {
            Instantiate(splash, splashPos, splashRot);
        }
        else {

            PoolManager.Pools["Other"].Spawn(splash.transform, splashPos, splashRot);
        }
    }
}
