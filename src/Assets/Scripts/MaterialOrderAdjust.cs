/*
 * Shifts the render queue of this object's material by m_adjustAmount once, in Awake, to change
 * its draw order.
 */
using UnityEngine;
 
#region MaterialOrderAdjust
public class MaterialOrderAdjust : MonoBehaviour
{
	#region Members
	
	public int	m_adjustAmount;
 
	#endregion
	
	//--------------------------------------
	#region Methods
	
	// MonoBehaviour Methods
	
	void Awake()
	{
      renderer.material.renderQueue += m_adjustAmount;
	}

	#endregion
}
#endregion
