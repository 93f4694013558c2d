/*
 * Spawns the player's vehicle when the scene starts. It asks the SuperCore singleton to process
 * its mode and then picks a prefab from Resources by the chosen chopper index. It creates the
 * prefab at the object tagged "Spawn" and keeps it in a static field for getHeli. In preview mode
 * it turns off the vehicle's controller and physics so it stays still.
 */
using UnityEngine;

public class HeliSpawnerScript : MonoBehaviour
{
    private SuperCore m_superCore;

    /// <summary>
    /// Static, so getHeli returns the most recently spawned vehicle from any script without a
    /// reference to this component.
    /// </summary>
    static GameObject m_heli = null;

    // Use this for initialization
    void Start()
    {
        m_superCore = SuperCore.instance();
        // Runs before the chosen chopper and preview mode are read below.
        m_superCore.processMode();

        GameObject spawnObject = GameObject.FindGameObjectWithTag("Spawn");
        Object resourceHeli = null;

        // Indices 0 to 5 each select one prefab; index 5 is listed before 3 but the mapping is by
        // value, not order.
        switch (m_superCore.getChosenChopper())
        {
        case 0:
            resourceHeli = Resources.Load("HeliBeginnerPrefab");
            break;

        case 1:
            resourceHeli = Resources.Load("HeliChinookBeginnerPrefab");
            break;

        case 2:
            resourceHeli = Resources.Load("HeliProPrefab");
            break;

        case 5:
            resourceHeli = Resources.Load("HeliSuperProPrefab");
            break;

        case 3:
            resourceHeli = Resources.Load("HeliUfoPrefab");
            break;

        case 4:
            resourceHeli = Resources.Load("HeliAttackPrefab");
            break;

        default:
            break;
        }

        m_heli = (GameObject)(Object.Instantiate(resourceHeli, spawnObject.transform.position, spawnObject.transform.rotation));

        if (m_superCore.isPreviewMode() && m_heli != null)
        {
            HeliController heliController = m_heli.GetComponent("HeliController") as HeliController;
            heliController.enabled = false;
            // Gravity off and kinematic together leave the vehicle in place at the spawn point.
            m_heli.rigidbody.useGravity = false;
            m_heli.rigidbody.isKinematic = true;
        }
    }

    public static GameObject getHeli()
    {
        return (m_heli);
    }
}
