/*
 * Pools bullet objects for registered generators. In Start the pool is sized to the sum of the
 * generators' m_maximumNumberOfConcurrentBullets and filled with inactive copies of the
 * PlayerBulletObject resource. Each Update first returns deactivated bullets to the free list. It
 * then launches one bullet for every generator whose m_fire flag is set, recycling the oldest
 * active bullet when none are free.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a game object with its DamageScript, as stored by registerDamageableGO.
/// </summary>
public class DamageableObject {
    public DamageableObject(GameObject damageableGO, DamageScript damageScript) {
        m_damageableGO = damageableGO;
        m_damageScript = damageScript;
    }
    public GameObject m_damageableGO;
    public DamageScript m_damageScript;
}

public class BulletSystemScript : MonoBehaviour {
    public static BulletSystemScript m_instance = null;

    private List< BulletGeneratorScript > m_masterGeneratorList;

    private Object m_playerBulletSourceObject;

    private List< GameObject > m_freeList;
    private List< GameObject > m_activeList;

    void Awake () {
        m_instance = this;
        m_masterGeneratorList = new List<BulletGeneratorScript>();
        m_playerBulletSourceObject = Resources.Load("PlayerBulletObject");
        m_damageableList = new List<DamageableObject>();
    }

    /// <summary>
    /// Capacity is summed once, so generators that register after Start add no bullets. For
    /// example, limits of 1, 2 and 2 give five pooled bullets.
    /// </summary>
    void Start () {
        // calc maxbullets
        int totalBullets = 0;
        foreach ( BulletGeneratorScript bulletGenerator in m_masterGeneratorList ) {
            totalBullets += bulletGenerator.m_maximumNumberOfConcurrentBullets;
        }

        m_freeList = new List<GameObject>(totalBullets);
        m_activeList = new List<GameObject>(totalBullets);

        // spawn that many
        for ( int i = 0; i < totalBullets; i++ ) {
            GameObject instance = (GameObject)Instantiate( m_playerBulletSourceObject );
            instance.transform.parent = transform;
            // Every pooled instance starts inactive, parented under this object.
            instance.SetActive(false);
            m_freeList.Add(instance);
        }
    }


    /// frees 'lost' objects .... aka those offscreen
    void freeInactiveObjects() {
        List< GameObject > reclaimed = new List<GameObject>();
        foreach ( GameObject go in m_activeList ) {
            // A bullet is reclaimed only after something else has deactivated it.
            if ( false == go.activeSelf ) {
                reclaimed.Add( go );
            }
        }
        // Removal happens in a second loop because a List cannot be modified while foreach
        // enumerates it.
        foreach ( GameObject go in reclaimed ) {
            m_freeList.Add( go );
            m_activeList.Remove( go );
        }
    }

    void generateNewBullets() {
        foreach ( BulletGeneratorScript bulletGenerator in m_masterGeneratorList ) {
            if ( bulletGenerator.m_fire ) {
                GameObject go = null;
                if ( m_freeList.Count > 0 ) {
                    go = m_freeList[0];
                    m_freeList.Remove( go );
                    m_activeList.Add( go );
                } 
                // With no free bullet, the front (oldest) active one is reused and moved to the
                // back, which keeps the active list in launch order.
                if ( go == null && m_activeList.Count > 0 ) {
                    go = m_activeList[0];
                    m_activeList.Remove( go );
                    m_activeList.Add( go );
                }
                if ( go ) {
                    go.SetActive(true);
                    // onSpawn re-arms BulletScript's damage flag. SendMessage's default options
                    // expect a receiver.
                    go.SendMessage("onSpawn");
                    go.rigidbody.useGravity = bulletGenerator.m_spawnWithGravityEnabled;
                    go.transform.position = bulletGenerator.m_spawnGO.transform.position;
                    go.rigidbody.velocity = bulletGenerator.m_spawnGO.transform.forward*bulletGenerator.m_bulletSpawnSpeed;
                    // m_fire is cleared only when a bullet was launched, so with an empty pool the
                    // request stays set.
                    bulletGenerator.m_fire = false;
                }
            }
        }
        
    }

    void Update () {
        // Reclaiming first lets bullets deactivated since the last frame be reused in this same
        // Update.
        freeInactiveObjects();
        generateNewBullets();
    }

    public void registerBulletGenerator( BulletGeneratorScript generator ) {
        m_masterGeneratorList.Add(generator );
    }
    public void registerDamageableGO( GameObject damageableGO, DamageScript damageScript ) {
        DamageableObject tmp = new DamageableObject( damageableGO, damageScript );
        m_damageableList.Add( tmp );
    }
    public void notifyBulletHit( GameObject hitGO, BulletDescription m_bulletDescription  ) {
        foreach ( DamageableObject dObj in m_damageableList ) {
            if ( dObj.m_damageableGO == hitGO ) {

            }
        }
    }

    private List< DamageableObject > m_damageableList;
}
