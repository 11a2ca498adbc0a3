/*
 * Keeps an armor pool as a cap and a current value. The current value starts at zero, so isOn
 * stays false until Set gives it a positive amount.
 */
using UnityEngine;

[System.Serializable]
public class Armor
{
	private float max;
	private float value;		
	
	public Armor ()
	{
		this.max = 1;
	}
	
	public virtual bool isOn ()
	{
		if(value > 0.0)
			return true;
		else
			return false;
	}
	
	public virtual void SetMax (float _value)
	{
		max = _value;
	}
	
	public virtual void Set (float _value)
	{
		value = _value;
	}
	
	public virtual float GetMax ()
	{
		return max;
	}
	
	public virtual float Get ()
	{
		return value;
	}
	
	public virtual void Hurt (float _value)
	{	
		// There is no lower bound, so damage can take the value below zero, which turns isOn
		// false.
		value -= _value;
	}
}
