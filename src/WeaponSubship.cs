/*
 * A Weapon-type subship that sets up its BarrageLauncherController in Start and swaps its sprite
 * as the launcher reports rest, ready and fire. Locking and unlocking the weapon also hides and
 * shows the launcher's GameObject after the base class does its part.
 */
using UnityEngine;

[System.Serializable]
public class WeaponSubship : Subship
{
    // Editor References
    public BarrageLauncherController barrageLauncherController;

    public exSprite sprite;
    public exSprite readySprite;
    public exSprite restSprite;

    // Variables
    float WEAPON_INTERVAL = 20; // 쿨타임
    float FIRE_INTERVAL = 1; // 다음 컨테이너 쿨타임
    /// <summary>
    /// Cast to int in Start and used as an index, so barrageObjs needs at least five entries.
    /// </summary>
    float WEAPON_LEVEL = 4;

    // Use this for initialization
    public override void Awake()
    {
        base.Awake();
        // Set after base.Awake returns, so this is the value left in place.
        type = SubshipType.Weapon;
    }

    public override void Start()
    {
        barrageLauncherController.loadInterval = WEAPON_INTERVAL;
        barrageLauncherController.explosionDamage = 5;
        barrageLauncherController.barrageCountMax = 10;
        barrageLauncherController.barrage = barrageLauncherController.barrageObjs[(int)WEAPON_LEVEL];
        barrageLauncherController.restFunc = Rest;		        // Use rest in the parent
        barrageLauncherController.readyFunc = Ready;			// Use ready in the parent
        barrageLauncherController.fireFunc = Fire;		    // Use fire in the parent
    }

    protected override void LockWeapon()
    {
        base.LockWeapon();
        barrageLauncherController.gameObject.SetActive(false);
    }

    protected override void UnlockWeapon()
    {
        base.UnlockWeapon();
        barrageLauncherController.gameObject.SetActive(true);
    }

    public override void Rest()
    {
        sprite.SetSprite(restSprite.atlas, restSprite.index, true);
    }

    public override void Ready()
    {
        sprite.SetSprite(readySprite.atlas, readySprite.index, true);
    }

    public override void Fire()
    {
        // Uses the ready sprite, so firing looks the same as Ready.
        sprite.SetSprite(readySprite.atlas, readySprite.index, true); 
    }
}
