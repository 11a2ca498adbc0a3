using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path drawn as nodes; CustomPath follows it relative to offset.
/// </summary>
[System.Serializable]
public class CollisionLine : MonoBehaviour
{
	public List<Vector3> nodes = new List<Vector3>();
	public Vector3 offset;
}
