/*
 * A debug panel that binds buttons to cheats on game singletons and is only active when
 * DebugMgr.IsOn is set. The three cheatBtns entries mark the first mission of story levels 0–9,
 * 10–19 and 20–29 cleared, and the first also resets every tutorial flag to zero. cheatBtn grants
 * resources and items, clearLevel sets every weapon and ship to bought at level 0, and addLevel
 * raises each by one level.
 */
using UnityEngine;

[System.Serializable]
public class TestManager : MonoBehaviour
{
	public CustomButton cheatBtn;
	public CustomButton[] cheatBtns;
	public CustomButton clearLevel;
	public CustomButton addLevel;
	public CustomButton tutorialSkip;
	
	// Use this for initialization
    public virtual void Start ()
    {
		Database database = Database.Instance();
		
        // Needs at least three entries in cheatBtns and story levels up to index 29, or indexing
        // throws when the buttons are pressed.
        cheatBtns[0].releaseFunc = () => {
			for(int i = 0; i < 10; i++) {
				EnemyManager.Instance().GetStoryLevel(i).missionList[0].SetClear(true);
			}
			for(int i = 0; i < database.tutorials.Length; i++) {
				database.tutorials[i] = 0;
			}
		};

		cheatBtns[1].releaseFunc = () => {
			for(int i = 10; i < 20; i++) {
				EnemyManager.Instance().GetStoryLevel(i).missionList[0].SetClear(true);
			}
		};
		
		cheatBtns[2].releaseFunc = () => {
			for(int i = 20; i < 30; i++) {
				EnemyManager.Instance().GetStoryLevel(i).missionList[0].SetClear(true);
			}
		};
		
		cheatBtn.releaseFunc = Cheat;
		
		clearLevel.releaseFunc = ClearLevel;
		
		addLevel.releaseFunc = AddLevel;
		
		// This runs after all bindings are set, so they are in place whenever the panel is shown.
		gameObject.SetActive(DebugMgr.IsOn);
    }

    // Update is called once per frame
    public virtual void Update ()
    {

    }
	
	public virtual void Cheat ()
	{
		AudioManager audioManager = AudioManager.Instance();
		Database database = Database.Instance();
		audioManager.PlaySound(audioManager.upgradeClip);
	    database.AddFish(1000);
		database.AddLevelExp(10000);
		database.AddStamina(100);
		MissionManager.Instance();
		database.Save();
		
		WatchVideoManager.Instance().ResetLimit();
		
		// Each press adds one of every item listed in the database to the bag.
		for(int i = 0; i < database.itemInfos.Length; i++)
			ItemManager.Instance().AddItemToBag(database.itemInfos[i].item);
			
	}
	
	public virtual void ClearLevel ()
	{
		WeaponManager weaponManager = WeaponManager.Instance();
		Database database = Database.Instance();
		for (int i = 0; i < weaponManager.weapons.Length; i++)
		{
			weaponManager.weapons[i].itemState = ItemState.Bought;
			weaponManager.weapons[i].SetLevel(0);
		}
		
		for (int i = 0; i < database.ships.Length; i++)
		{
			database.ships[i].itemState = ItemState.Bought;
			database.ships[i].SetLevel(0);
		}
	}
	
	public virtual void AddLevel ()
	{	
		WeaponManager weaponManager = WeaponManager.Instance();
		Database database = Database.Instance();
		
		for (int i = 0; i < weaponManager.weapons.Length; i++)
		{
			weaponManager.weapons[i].itemState = ItemState.Bought;
			weaponManager.weapons[i].Levelup();
		}
		
		for (int i = 0; i < database.ships.Length; i++)
		{
			database.ships[i].itemState = ItemState.Bought;
			database.ships[i].Levelup();
		}
	}
}
