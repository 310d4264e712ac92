/*
 * An empty behaviour whose enabled flag the tests read to tell whether a player can move.
 */
using UnityEngine;

public class PlayerMovementNoCamera : MonoBehaviour
{
}
