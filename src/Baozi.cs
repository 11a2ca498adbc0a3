using UnityEngine;

/// <summary>
/// Pooled shot of the Baozi cat: a Bullet that flies to its target and hurts it on arrival.
/// </summary>
[System.Serializable]
public class Baozi : Bullet
{
}
