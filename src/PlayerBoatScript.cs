/*
 * Adds nothing to BoatScript; it only gives the player's boat its own type.
 */
using UnityEngine;

public class PlayerBoatScript : BoatScript
{
}
