/*
 * Serializable container grouping an array of background objects as one field.
 */
using UnityEngine;

[System.Serializable]
public class Background {
    public GameObject[] bg;
}
