using UnityEngine;

public class carScript : MonoBehaviour
{
    public WheelCollider wheelRR;
    public WheelCollider wheelRL;
    public int enginePower;
    bool go;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A single Space press latches `go`. Nothing shown clears it, so torque stays applied from
        // then on.
        if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.Space))
        {
            go = true;
        }

        if (go)
        {
            // Only the two rear wheel colliders are driven, both with the same torque.
            wheelRR.motorTorque = enginePower;
            wheelRL.motorTorque = enginePower;
        }

        
    }
}
