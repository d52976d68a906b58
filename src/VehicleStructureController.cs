/*
 * Empty component with no behavior; adding it only marks a GameObject.
 */
using UnityEngine;

public class VehicleStructureController : MonoBehaviour 
{
}
