/*
 * Enemy turret that periodically shoots pooled bullets at a player standing to its left. Start
 * pre-creates a fixed pool of inactive Bullet objects. Update scans for the player every frame,
 * accumulates TimerController.deltaTime, and calls Fire once per interval when a target exists.
 * Fire aims the turret with random spread and recycles the first bullet whose alive flag is false.
 * OnDestroy flags live bullets with toDestroy and destroys idle ones.
 */
using UnityEngine;

public class EnemyMachineGun : MonoBehaviour {
    /// <summary>
    /// Time accumulated toward the next shot; it is reduced by interval rather than zeroed, so
    /// leftover time carries into the next cycle.
    /// </summary>
    float toggle;
    float interval = .2f;
    GameObject target;
    float fireRange = 900;
    int bulletPoolSize = 5;
    Bullet[] bulletPool;
    float damage = 5;
    float bulletSpeed = 2000;
    public GameObject bulletObj;
    
    public virtual void  SetInterval ( float _interval  ){
        interval = _interval;
    }
    public virtual void  SetDamage ( float _damage  ){
        damage = _damage;        
    }
    public virtual void  Start (){
        bulletPool = new Bullet[bulletPoolSize];
        for(var i = 0; i < bulletPool.Length; i++) {
            var b = Instantiate(bulletObj, transform.position, transform.rotation) as GameObject;
            bulletPool[i] = b.GetComponent(typeof(Bullet)) as Bullet;
            b.SetActive(false);
        }
    }
    
    public virtual void  Update (){
        target = null;
        var colliders = Physics.OverlapSphere(transform.position, fireRange);
        foreach(Collider col in colliders){
            if(col.CompareTag("Player")){
                // A player counts only when its x is smaller than the turret's, i.e. it is to the
                // left; the loop stops at the first player either way.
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
            if(bulletPool[i].alive) bulletPool[i].toDestroy = true;
            else if(bulletPool[i] != null) 
                Destroy(bulletPool[i].gameObject);
        }
    }
    
    public virtual void  Fire ( GameObject _target  ){
        // Adds a random integer offset from -50 to 49 on x and y before aiming.
        var targetPos = target.transform.position + new Vector3(Random.Range(-50, 50), Random.Range(-50, 50), 0);
        var dirTargetPos = targetPos - transform.position;
        // Vector3.Angle returns an unsigned 0 to 180 angle from up, so the sign of z is chosen
        // from the x direction, and a target on the right gives a negative z.
        var targetAngle = Vector3.Angle(dirTargetPos, Vector3.up);
        if(dirTargetPos.x > 0){
            transform.eulerAngles = transform.eulerAngles.GetChangeVector(z: (-targetAngle));
        }else{
            transform.eulerAngles = transform.eulerAngles.GetChangeVector(z: targetAngle);   
        }
        // If every pooled bullet is still alive, no shot is fired this cycle.
        for(var i = 0; i < bulletPool.Length; i++) {
            if(!bulletPool[i].alive){
                bulletPool[i].Reset(transform);
                bulletPool[i].flag = WeaponFlag.Enemy;
                bulletPool[i].damage = (int) damage;
                bulletPool[i].speed = bulletSpeed;
                if(target != null)
                    bulletPool[i].target = target.gameObject;
                break;
            }
        }        
    }
}
