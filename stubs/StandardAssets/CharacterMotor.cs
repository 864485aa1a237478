// Stand-in for the Standard Assets' CharacterMotor: moves its object by the Horizontal and Vertical
// axes, in units, along the way it faces. No gravity, no collisions.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    void Update ()
    {
        transform.position += transform.rotation * new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
    }
}
