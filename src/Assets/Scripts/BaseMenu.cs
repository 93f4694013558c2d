using UnityEngine;

// The base of every menu: its menu system calls Initialise once, Enter and Exit as the menu
// comes and goes, Update each frame while it is current and Draw on each repaint.
public class BaseMenu : Object
{
	// Seconds since Enter.
	protected float m_baseTimer = 0.0f;
	// The menu's fade-in, 0 to 1 over the first third of a second after Enter.
	protected float m_baseAlpha = 0.0f;

	public virtual void Initialise()
	{
	}

	public virtual void Enter()
	{
		m_baseTimer = 0.0f;
		m_baseAlpha = 0.0f;
	}

	public virtual void Exit()
	{
	}

	// Returns the next menu: this one to stay.
	public virtual BaseMenu Update(float timeDelta)
	{
		m_baseTimer += timeDelta;
		m_baseAlpha = Mathf.Clamp01(m_baseTimer * 3.0f);

		return this;
	}

	public virtual void Draw()
	{
	}
}
