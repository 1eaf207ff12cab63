using UnityEngine;

/// <summary>
/// The elevator body. Its SliderJoint2D carries the connected body along; ElevatorSensor clears it at the top.
/// </summary>
public class Elevator : MonoBehaviour
{
    public void ConnectTo(Rigidbody2D body)
    {
        GetComponent<SliderJoint2D>().connectedBody = body;
    }
}
