/*
 * Holds inspector-assigned fire and explosion objects; it has no behaviour of its own.
 */
using UnityEngine;

public class Effects : MonoBehaviour
{
    public GameObject fire;
    public GameObject explosion;
}
