/*
 * Declares a component type with no members or behaviour.
 */
using UnityEngine;
using System.Xml.Serialization;

public class StructureDataManager : MonoBehaviour
{
}
