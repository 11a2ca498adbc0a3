using UnityEngine;

/// <summary>
/// Keeps the run's score, coins, kill chain and damage dealt.
/// </summary>
[System.Serializable]
public class ScoreManager : MonoBehaviour
{
	static ScoreManager instance;
	public static ScoreManager Instance()
	{
		if (instance == null)
			instance = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;
		return instance;
	}

	public int score;
	public int coins;
	public int chain;
	public float damage;

	public virtual void Damage(float _damage, HurtType _type)
	{
		damage += _damage;
	}

	/// <summary>
	/// A kill adds the enemy's score and coins and lengthens the chain.
	/// </summary>
	public virtual void Kill(int _score, int _coins)
	{
		score += _score;
		coins += _coins;
		chain++;
	}

	public virtual void ResetChain()
	{
		chain = 0;
	}
}
