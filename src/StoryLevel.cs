/// <summary>
/// A level number with its missions, as StoryLevels.Create builds it.
/// </summary>
[System.Serializable]
public class StoryLevel {

	public int level;
	public Mission[] missionList;
}
