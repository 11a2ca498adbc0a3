/*
 * Enemy launcher that fires pooled Missle objects at a player on its left, using the same
 * scan-and-timer pattern as the machine gun but with a one-second default interval and a pool size
 * set in the inspector. SetToggle lets callers preload the timer so the first firing check comes
 * sooner. Fire spawns an optional glow effect and plays the launch sound only when a free missile
 * exists.
 */
using UnityEngine;

public class EnemyMissileLauncher : MonoBehaviour {
    float toggle;
    float interval = 1;
    GameObject target;
    float fireRange = 900;
    /// <summary>
    /// Read once in Start; changing it later does not resize the pool.
    /// </summary>
    public int bulletPoolSize = 2;
    Missle[] bulletPool;
    float damage = 5;
    float bulletSpeed = 2000;
    public GameObject bulletObj;
    public GameObject fireGlow;
    public AudioClip missileLaunchClip;
    
    public virtual void  SetDamage ( float _damage  ){
        damage = _damage;
        
    }
    
    /// <summary>
    /// Preloads the accumulator: with interval 1, a toggle of 0.7 makes the first firing check
    /// happen after 0.3 seconds.
    /// </summary>
    public virtual void  SetToggle ( float _toggle  ){
        toggle = _toggle;
    }
    
    public virtual void  SetInterval ( float _interval  ){
        interval = _interval;
    }
    
    public virtual void  Start (){
        bulletPool = new Missle[bulletPoolSize];
        for(var i = 0; i < bulletPool.Length; i++) {
            var b = Instantiate(bulletObj, transform.position, transform.rotation) as GameObject;
            bulletPool[i] = b.GetComponent(typeof(Missle)) as Missle;
            b.SetActive(false);
        }
    }
    
    public virtual void  Update (){
        target = null;
        var colliders = Physics.OverlapSphere(transform.position, fireRange);
        foreach(Collider col in colliders){
            if(col.CompareTag("Player")){
                if((transform.position - col.transform.position).x > 0)
                    target = col.gameObject;                
                break;
            }
        }
        toggle += TimerController.deltaTime;
        if(toggle >= interval){
            toggle -= interval;
            if(target != null)
                Fire(target);
        }
    }
    
    public virtual void  OnDestroy (){
        if(bulletPool == null) return;
        for(var i = 0; i < bulletPool.Length; i++) {
            // Missle keeps its alive flag on ent; live missiles are marked toDestroy instead of
            // being destroyed at once.
            if(bulletPool[i].ent.alive) bulletPool[i].toDestroy = true;
            else if(bulletPool[i] != null) 
                Destroy(bulletPool[i].gameObject);
        }
    }
    
    public virtual void  Fire ( GameObject _target  ){
        // Vertical spread is twice the horizontal: x ranges from -50 to 49 and y from -100 to 99.
        var targetPos = target.transform.position + new Vector3(Random.Range(-50, 50), Random.Range(-100, 100), 0);
        var dirTargetPos = targetPos - transform.position;
        var targetAngle = Vector3.Angle(dirTargetPos, Vector3.up);
        if(dirTargetPos.x > 0){
            transform.eulerAngles = transform.eulerAngles.GetChangeVector(z: (-targetAngle));
        }else{
            transform.eulerAngles = transform.eulerAngles.GetChangeVector(z: targetAngle);   
        }
        for(var i = 0; i < bulletPool.Length; i++) {
            if(!bulletPool[i].ent.alive){
                if(fireGlow != null)
                    Instantiate(fireGlow, transform.position, Quaternion.identity);
                AudioManager.Instance().PlaySFX(missileLaunchClip);
                bulletPool[i].Reset(transform);
                // The missile receives the target's transform through SetTarget after Reset has
                // placed it at the launcher.
                bulletPool[i].SetTarget(_target.transform);
                bulletPool[i].flag = WeaponFlag.Enemy;
                bulletPool[i].damage = damage;
                break;
            }
        }    
    }
}
