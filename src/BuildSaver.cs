/*
 * Declares an empty MonoBehaviour: a component with no fields or behaviour.
 */
using UnityEngine;

public class BuildSaver : MonoBehaviour {
}
