/*
 * Turns holding the Rewired "Cast" button into a cast power value and a cast distance. Update
 * watches player 0: a press announces StartCast through the ootii message dispatcher and cancels
 * any pending reset, and a release announces StopCast, hides the energy bar and schedules
 * ResetCast two seconds later. While the button is held, FixedUpdate fills the bar. On every
 * physics step it also places CastParent along its local Z axis in proportion to the bar value and
 * mirrors that value into pwrVal. ResetCast zeroes the bar, which pulls CastParent back to the
 * origin on the next step.
 */
using com.ootii.Messages;
using Rewired;
using UnityEngine;

public class DordevexPowerMeter : MonoBehaviour
{
    public bool DoLog;
    public GameObject CastParent;
    public GameObject CastTarget;
    public int BarSpeed = 2;

    private float maxDistance;

    public EnergyBar _energyBarToolkitBar;
    public float pwrVal;

    public Vector3 _newPos;

    private Player player;
    private bool Casted;
    private bool CastStarted;
    private bool CastStopped;

    void Awake()
    {
        // Takes whichever EnergyBar the scene search finds first.
        _energyBarToolkitBar = FindObjectOfType<EnergyBar>();
        player = ReInput.players.GetPlayer(0);

    }

    // Use this for initialization
    void Start()
    {
        _energyBarToolkitBar.gameObject.SetActive(false);
        CastParent.transform.localPosition = Vector3.zero;
        if (DoLog) Debug.Log("Energy Bar Enabled");
        // A full bar maps to 30 units of forward distance.
        maxDistance = 30;
    }

    // Update is called once per frame
    void Update()
    {
       
            if (player.GetButtonDown("Cast"))
            {
                if (DoLog) Debug.Log("<<< Begin Casting >>>");
                MessageDispatcher.SendMessage("StartCast");
                // Cancels a reset pending from the previous release, so it can't zero the bar in
                // the middle of a new charge.
                CancelInvoke("ResetCast");
                CastStarted = true;
            }

            if (player.GetButtonUp("Cast"))
            {
                CastStarted = false;
                if (DoLog) Debug.Log("<<< Casting >>>");
                MessageDispatcher.SendMessage("StopCast");
                Casted = true;

                _energyBarToolkitBar.gameObject.SetActive(false);

                CastStopped = true;
                Invoke("ResetCast", 2f);

            }
        }

    void FixedUpdate()
    {
        if (CastStarted)
        {
            if (!_energyBarToolkitBar.gameObject.activeSelf) _energyBarToolkitBar.gameObject.SetActive(true);
            // The bar cycles rather than stopping: a value of 100 drops to 0 before the add, so
            // with BarSpeed 2 it goes 98, 100, 2, 4.
            if (_energyBarToolkitBar.valueCurrent >= 100) _energyBarToolkitBar.valueCurrent = 0;
            _energyBarToolkitBar.valueCurrent += BarSpeed;
        }

        // A bar value of 50 out of 100 gives half of 30, so CastParent sits 15 units ahead.
        var newDistance = Mathf.Lerp(0, maxDistance, (_energyBarToolkitBar.valueCurrent) / 100f);
        _newPos = new Vector3(0, 0, newDistance);
        CastParent.transform.localPosition = _newPos;
        
        pwrVal = (_energyBarToolkitBar.valueCurrent);
    }


    void ResetCast()
    {
        if (DoLog) Debug.Log("Resetting Casting");
        CastStarted = false;
        CastStopped = false;
        _energyBarToolkitBar.valueCurrent = 0;
    }
}
