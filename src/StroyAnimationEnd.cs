/*
 * Ends the story animation: AnimationFinsih asks CameraFade to slide and then invoke, by method
 * name, either GotoTutorial or GotoReadyMenu on this object. It picks the tutorial when the first
 * tutorial flag in Database equals 1.
 */
using UnityEngine;

public class StroyAnimationEnd : MonoBehaviour{
    
    public virtual void  AnimationFinsih ()
    {
        var db = Database.Instance();
        if(db.tutorials[0] == 1)
             CameraFade.Instance().SlideTo(gameObject, "GotoTutorial");
        else
             CameraFade.Instance().SlideTo(gameObject, "GotoReadyMenu");
    }
    
    public virtual void  GotoTutorial ()
    {
        var db = Database.Instance();
        // curShip is set before GameStart is called, and the tutorial check runs after it.
        db.player.curShip = 100000;
        GameManager.Instance().GameStart();    
        TutorialManager.Instance().CheckTutorialGameplay();        
    }
    
    public virtual void  GotoReadyMenu ()
    {
        CameraController.Instance().MoveToMenu(UIMenu.Base);
        InputManager.Instance().ClearBackFunction();
        gameObject.SetActive(false);
        MenuSystem.Instance().infoMenu.ShowMenu();
        MenuSystem.Instance().readyMenu.ShowMenu();
        
    }
}
