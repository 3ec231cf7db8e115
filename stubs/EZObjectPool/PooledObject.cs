// Stand-in for the EZObjectPool plug-in: the marker component that every pool member carries.
using UnityEngine;

public class PooledObject : MonoBehaviour
{
}
