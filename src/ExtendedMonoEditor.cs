/*
 * An empty MonoBehaviour subclass that serves as a base type and adds nothing.
 */
using UnityEngine;

public class ExtendedMonoEditor : MonoBehaviour
{
}
