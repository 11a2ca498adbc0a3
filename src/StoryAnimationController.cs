/*
 * Coroutine that plays a scripted intro cutscene by switching prop objects on and off and starting
 * named animation clips at fixed delays. It must be started with StartCoroutine. It first moves
 * the camera here and hides every prop except catBody1, so each run starts from the same state.
 * The waits add up to 22.5 seconds, and the run ends with a camera shake, the explosion clip and
 * the title menu being hidden.
 */
using UnityEngine;
using System.Collections;

public class StoryAnimationController : MonoBehaviour {
    public GameObject catBody1, catBody2, catBody3, catBody3_2, king2, enemy2_2, enemy3, ufo, boom;
    
    public virtual IEnumerator  PlayStroy (){
        var cc = CameraController.Instance();
        var am = AudioManager.Instance();
        
        CameraController.Instance().MoveToTarget(transform.position);
        gameObject.SetActive(true);
        catBody1.SetActive(true);
        catBody2.SetActive(false);
        catBody3.SetActive(false);
        catBody3_2.SetActive(false);
        king2.SetActive(false);
        enemy2_2.SetActive(false);
        enemy3.SetActive(false);
        ufo.SetActive(false);
        boom.SetActive(false);
        catBody1.GetComponent<Animation>().Play("cat_cut1-3");
        // WaitForSeconds uses scaled time, so the cutscene stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(2f);

        ufo.SetActive(true);
        ufo.GetComponent<Animation>().Play("UFO_cut2");
        yield return new WaitForSeconds(5f);

        king2.SetActive(true);
        king2.GetComponent<Animation>().Play("king_cut3");
        yield return new WaitForSeconds(5.5f);

        // Each cut uses its own cat object, so the previous one is hidden as the next is shown and
        // played.
        catBody1.SetActive(false);
        catBody2.SetActive(true);
        king2.SetActive(false);
        am.PlaySFX(am.beatClip);
        CameraController.Instance().ShakeCamera(2f, 0.5f);
        catBody2.GetComponent<Animation>().Play("cat_cut4");

        yield return new WaitForSeconds(2f);
        catBody2.SetActive(false);
        catBody3.SetActive(true);
        enemy2_2.SetActive(true);
        catBody3.GetComponent<Animation>().Play("cat_cut5");
        enemy2_2.GetComponent<Animation>().Play("enemy_cut5");
        yield return new WaitForSeconds(1f);

        enemy3.SetActive(true);
        enemy3.GetComponent<Animation>().Play("enemy_cut6");
        yield return new WaitForSeconds(1f);

        catBody3.SetActive(false);
        catBody3_2.SetActive(true);
        catBody3_2.GetComponent<Animation>().Play("cat_cut6");
        yield return new WaitForSeconds(6f);

        catBody3_2.SetActive(false);
        boom.SetActive(true);      
        CameraController.Instance().ShakeCamera(5f, 3f);
        boom.GetComponent<Animation>().Play("storyboom_cut7");
        // The coroutine returns without waiting for the boom clip, so the title menu is hidden
        // while the clip is still playing.
        MenuSystem.Instance().titleMenu.HideMenu();
        
    }
}
