using UnityEngine;

// Sits on UnlockScene's spawn: shows the unlocked chopper, still, to the unlock movement.
public class UnlockHeliSpawnerScript : MonoBehaviour
{
	// The chopper prefabs in ChopperType order, as HeliSpawnerScript loads them.
	private static string[] m_prefabNames = { "HeliBeginnerPrefab", "HeliChinookBeginnerPrefab", "HeliProPrefab", "HeliUfoPrefab", "HeliAttackPrefab", "HeliSuperProPrefab" };

	/// <summary>
	/// Invalid means no unlock is pending, so nothing is spawned.
	/// </summary>
	public void loadChopper(ChopperHandler.ChopperType type)
	{
		if (type == ChopperHandler.ChopperType.Invalid)
		{
			return;
		}

		// The index is (int)type, so a type beyond the array throws.
		GameObject heli = (GameObject)Object.Instantiate(Resources.Load(m_prefabNames[(int)type]), transform.position, transform.rotation);

		// On show only: no flying, no falling.
		HeliController heliController = heli.GetComponent<HeliController>();
		heliController.enabled = false;
		heli.rigidbody.useGravity = false;

		// The scene must contain an object named ChopperMovementObject.
		ChopperUnlockMovementScript movementScript = GameObject.Find("ChopperMovementObject").GetComponent<ChopperUnlockMovementScript>();
		movementScript.setChopper(heli, transform.position);
	}
}
