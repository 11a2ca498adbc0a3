/*
 * Awake plays a full-screen movie that input can cancel, then loads the Loading scene.
 */
using UnityEngine;

[System.Serializable]
public class PlayMovieForBralaRix : MonoBehaviour
{
    public virtual void Awake ()
    {
        Handheld.PlayFullScreenMovie("tencentTVshow.mp4", Color.white, FullScreenMovieControlMode.CancelOnInput);
		Application.LoadLevel("Loading");
    }
    
    // Update is called once per frame
    public virtual void Update ()
    {
    
    }
}
