using UnityEngine;
using System.Collections.Generic;

public class DordevexFishFinderSonar : MonoBehaviour
{
    public bool InUse = true;											// Whether the fish finder is being used
	public bool UpdateOnlyWhenMoved = true;								// Whether to update every frame or when the player is moving
	public bool DoLog = false;											// Whether to log along the way
	public bool IsOwned;												// Whether the player has purchased the Fish Finder as an addon
	RaycastHit hit;														// Used for the Raycast hit info
	public float WaterDepth;											// The distance between the transform and the hit info
	public float NewDepth;												// The converted depth. 3.28084f is to convert meters to feet
	public LayerMask LakebedLayer;                                           // Layer that will be scanned
	public LayerMask OtherLayers;											// All the other layers
	public float MultiRaySpacing = 1f;                                           // How far apart each Raycast will be
	int NumberOfRays;													// How many of them will be
	public int ScanDistance = 4;												// How many Rays infront and behind this GameObject
	int negativeNum;													// Used for backward distances
	int positiveNum;													// Used for forward distances
	public int BoatRayPosition = 5;										// The ray position attached to the boat. Used by the player
	public List<Vector2> LakeBedDepths = new List<Vector2>();				// Lake bed depths, used by the player
	public List<Vector3> RayPosList = new List<Vector3>();				// All the lines' positions, used by the player
	public List<Vector2> AreaDepths = new List<Vector2>();				// Area depths, used by the player
	Vector3 OldPos;														// Used to see if this gameobject has moved
    public DordevexFishFinderReceiver Receiver;											// Used to send depths to the player's fish finder
    public DordevexShowHideFishFinder FishFinder;

    void Start ()
    {
		IsOwned = SIS.DBManager.isPurchased ("FishFinder"); 				// Get the SIS db information
        FishFinder = FindObjectOfType<DordevexShowHideFishFinder>(); 
        ConnectToReceiver(); 												// Locate the Fish Finder receiver script
    }

	/// <summary>
	/// Connects to fish finder receiver. Use if the player respawns and the reciever is lost
	/// </summary>
	public void ConnectToReceiver ()
    {
        Receiver = FindObjectOfType<DordevexFishFinderReceiver>();
    }

    void CalculateRayDistances ()
    {
        NumberOfRays = (ScanDistance * 2) + 1;											// Calculate how many rays will be generated
        negativeNum = 4;																// Starts at 4
        positiveNum = 1;																// Starts at 1
        RayPosList = new List<Vector3> ();												// Reset the ray list

        for (int i = 0; i <= ScanDistance; i++)											// calculate the rays behind the gameobject
        {
            Vector3 pos = transform.position + -transform.forward * negativeNum;        // This gets their position
            RayPosList.Add(pos);                                                        // Add them to the list
            negativeNum--;															
        }

        RayPosList.Add (transform.position);											// Adds the Center Ray

        for (int i = 0; i <= ScanDistance; i++)											// Repeat but for the forwards Rays
        {
            Vector3 pos = transform.position + transform.forward * positiveNum;
            RayPosList.Add(pos);
            positiveNum++;
        }
    }
	
	void Update() 
	{
		if (InUse && IsOwned) 																// If the fish finder is in use and owned
		{
			if (Receiver == null)															// Check to see if the receiver is null
			{
				ConnectToReceiver ();														// Connect to it is it is null
			}

			FishFinder.Show ();																// Show the fish finder

			if (transform.position != OldPos || !UpdateOnlyWhenMoved)						// if the position of this script's transform has changed and if it's set to only update when moved
			{
				CalculateRayDistances ();													// Calculate the ray distances
                LakeBedDepths = new List<Vector2>();										// Reset the lake bed list ready to refill with the new information
                AreaDepths = new List<Vector2>();											// Reset the area list ready to refill with the new information

                for (int i = 0; i < RayPosList.Count; i++)									// Go through all the Ray positions
				{
					if (Physics.Raycast(RayPosList[i], -Vector3.up, out hit, 100f, LakebedLayer))	// Send out a Raycast to find the lakebed. Up to 100 metres deep is supported
					{
						if (DoLog)
						{
							Debug.DrawRay(RayPosList[i], transform.TransformDirection(-Vector3.up) * hit.distance, Color.yellow);	// For testing. Draws a ray from the RayPosition down
						}

                        WaterDepth = hit.distance * 3.28084f;										// Convert the depth it's hit from metres to feet

						string FeetNumberRounded = WaterDepth.ToString("F1");						// Round to one decimal place
						
						float.TryParse(FeetNumberRounded, out NewDepth);							// Convert back into a float

                        Vector2 LakeBedDepthPosition = new Vector2(i, -NewDepth);                   // Make a new Vector2 for setting the depth. The X is the ray position and the Y is water depth. It's a negative Y as the line graph is upside down
						LakeBedDepths.Add(LakeBedDepthPosition);                                 	// Add it to the list
					}
					else																						// If no hit was made. So there is no lakebed
					{
						Vector2 LakeBedDepthPosition = new Vector2(i, 0f);                          // Add a 0 for no depth
						LakeBedDepths.Add(LakeBedDepthPosition);
					}

                    // Repeat these actions but for all other layers

                    if (Physics.Raycast(RayPosList[i], -Vector3.up, out hit, 100f, OtherLayers))
					{
						if (hit.collider.tag == "Fish" || hit.collider.tag == "Weed Area" || hit.collider.tag == "Gravel Area" || hit.collider.tag == "Silt Area")
						{
                            if (DoLog)
                            {
                                Debug.DrawRay(RayPosList[i], transform.TransformDirection(-Vector3.up) * hit.distance, Color.green);
                            }

							WaterDepth = hit.distance * 3.28084f;
							string FeetNumberRounded = WaterDepth.ToString("F1");
							float.TryParse(FeetNumberRounded, out NewDepth);

                            Vector2 AreaDepthPosition = new Vector2(i, -NewDepth);
                            AreaDepths.Add(AreaDepthPosition);
						}
					}
					else
					{
						Vector2 AreaDepthPosition = new Vector2(i, -30f);
						AreaDepths.Add(AreaDepthPosition);
					}
				}

                if (Receiver != null)
                {
                    // Now we've calculate all the Raycasts. Send the lakebed info to the player's fish finder
                    Receiver.ConvertAndDisplayDepth(LakeBedDepths[BoatRayPosition - 1].y);				// Send the X and Y position of the boats Ray Position
																										// This is shown underneath the player's Fish finder

                    Receiver.UpdateDepthDisplay(LakeBedDepths.ToArray (), AreaDepths.ToArray());		// Send all the lines depth and area information
                }
				
			}
			OldPos = transform.position;															// Update this so we can check if the boat moved or not
		} 
		else 																					// If the Fish Finder is not owned or not being used
		{
			FishFinder.Hide();																	// Hide the fish finder
		}
    }
}
