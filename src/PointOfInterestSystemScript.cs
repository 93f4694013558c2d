using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves this transform to follow registered points of interest. manualUpdate must be called by its
/// owner, and the last instance to wake becomes m_instance.
/// </summary>
public class PointOfInterestSystemScript : MonoBehaviour
{
	private List<GameObject> m_pointsOfInterest;

	private float m_timer;
	private int m_previousNumberOfPointsOfInterest;
	private Vector3 m_blendedPosition;

	public float m_blendToMultiInertia = 1.0f;
	public float m_blendToSingleInertia = 1.2f;

	public float m_timeToLockToSinglePoint = 0.6f;

	#region SINGLE
	
	public static PointOfInterestSystemScript m_instance = null;
	
	#endregion //SINGLE	

	private void Awake()
	{        
		m_pointsOfInterest = new List<GameObject>(10);

		m_instance = this;

		m_timer = -1;
	}

	public void manualUpdate()
	{
		int currentPointsCount = m_pointsOfInterest.Count;

		// change of points of interest
		if(m_previousNumberOfPointsOfInterest != currentPointsCount)
		{
			// From no points to some, it snaps at once instead of blending.
			if(m_previousNumberOfPointsOfInterest == 0)
			{
				// gone from 0 to any other amount - possible for it to move a long way to the point of interest

				// instant transition - its unmounted anyhow
				m_blendedPosition = m_pointsOfInterest[0].transform.position;
				transform.position = m_blendedPosition;
			}
			else
			{
				// fixed timer to get to POI
				m_timer = m_timeToLockToSinglePoint;

				if(currentPointsCount == 1)
				{

				}
				else if(currentPointsCount == 2)
				{
					// multi point transition start point - this position
					m_blendedPosition = transform.position;
				}
			}
		}
		
		// update previous
		m_previousNumberOfPointsOfInterest = currentPointsCount;

		// nothing to follow
		if(currentPointsCount == 0)
		{
			// Leaving early prevents indexing into an empty list below.
			return;
		}

		// calculate multi-point position
		Vector3 multiPointPosition = new Vector3(0, 0, 0);
		if(currentPointsCount > 0)
		{
			foreach(GameObject p in m_pointsOfInterest)
			{
				multiPointPosition += p.transform.position;
			}

			multiPointPosition = multiPointPosition / currentPointsCount;
		}

		Vector3 singlePointPosition = m_pointsOfInterest[0].transform.position;

		if(currentPointsCount == 1)
		{
			// slide to position - single
			m_blendedPosition = GlobalUtilityScript.MoveTowardsValue(multiPointPosition, m_blendedPosition, Time.deltaTime, m_blendToSingleInertia);

			// single specific intro
			if(m_timer < 0)
			{
				// standard
				transform.position = singlePointPosition;
			}
			else
			{
				float c = Mathf.Clamp01(1 - m_timer / m_timeToLockToSinglePoint);
				transform.position = Vector3.Lerp(m_blendedPosition, singlePointPosition, c);
				m_timer -= Time.deltaTime;
			}
		}
		else
		{
			// slide to position - multi
			m_blendedPosition = GlobalUtilityScript.MoveTowardsValue(multiPointPosition, m_blendedPosition, Time.deltaTime, m_blendToMultiInertia);

			// standard for multiple
			if(m_timer < 0)
			{
				// standard fixed point between all interest points
				transform.position = m_blendedPosition;
			}
			else
			{
				// single to multi specific intro
				transform.position = m_blendedPosition;
				m_timer -= Time.deltaTime;
			}
		}
	}

	public void registerPointOfInterest(GameObject pointOfInterest)
	{
		m_pointsOfInterest.Add(pointOfInterest);
	}

	public void deregisterPointOfInterest(GameObject pointOfInterest)
	{
		// Removes only the first match. A point registered twice counts double in the average and
		// must be deregistered twice.
		m_pointsOfInterest.Remove(pointOfInterest);
	}

	/// <summary>
	/// Returns the farthest point strictly in front of referencePoint along direction, or null if
	/// none. It compares squared distances, and starting at -1 lets a point at zero distance
	/// qualify.
	/// </summary>
	public GameObject getMostDistantPOI(Vector3 referencePoint, Vector3 direction)
	{
		float distance = -1;
		GameObject mostDistantPOI = null;

		foreach(GameObject p in m_pointsOfInterest)
		{
			Vector3 position = p.transform.position;
			
			Vector3 diff = position - referencePoint;

			// must be in the requested direction
			float dot = Vector3.Dot(diff, direction);
			if(dot > 0)
			{
				float sqrDist = diff.sqrMagnitude;
				
				if(sqrDist > distance)
				{
					distance = sqrDist;
					mostDistantPOI = p;
				}
			}
		}

		return mostDistantPOI;
	}
}
