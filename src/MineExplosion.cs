/*
 * Expanding blast whose sphere collider grows from 0 to maxRange over duration seconds of
 * TimerController time. It deals explosionDamage to each Enemy it collides with, and the object is
 * destroyed once timer exceeds duration.
 */
using UnityEngine;

public class MineExplosion : MonoBehaviour {
    public float timer, duration, maxRange = 200, explosionDamage = 200;
    public SphereCollider col;

    // Use this for initialization
    public virtual void  Start ()
    {
    }
    
    // Update is called once per frame
    public virtual void  Update ()
    {
        timer += TimerController.deltaTime;
        if (timer > duration)
            Destroy(gameObject);
        // Radius follows elapsed fraction: with maxRange 200 and duration 0.5, timer 0.25 gives
        // radius 100.
        col.radius = Mathf.Lerp(0, maxRange, timer/duration);    
    }
     
    public virtual void  OnCollisionEnter ( Collision other  ){
        if (other.gameObject.CompareTag("Enemy")) {
            var enemy = other.gameObject.GetComponent(typeof(Enemy)) as Enemy;
            enemy.Hurt(explosionDamage, HurtType.Explosion,  WeaponType.None);
        }
    }
}
