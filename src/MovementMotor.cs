/*
 * An empty component with no fields or methods in this file.
 */
using UnityEngine;

public class MovementMotor : MonoBehaviour
{
}
