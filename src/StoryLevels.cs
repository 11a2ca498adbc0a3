/// <summary>
/// The story levels, each with its missions; Create gives a fresh, uncleared set.
/// </summary>
public static class StoryLevels {

	/// <summary>
	/// Builds thirty levels numbered 0 to 29, each stored in the array slot that matches its
	/// number, so levels[i].level equals i. Every level has exactly one mission. Each call
	/// allocates new objects, so clearing a mission in one returned set never shows up in another,
	/// and a caller that wants to keep progress must hold on to its own set.
	/// </summary>
	public static StoryLevel[] Create ()
	{
		// To add a level, append a line with the next number; a gap or a reordered line would
		// break the index-equals-level rule. Missions start uncleared because isClear is a bool
		// that defaults to false, and nothing here sets it.
		return new StoryLevel[] {
			new StoryLevel { level = 0, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 1, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 2, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 3, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 4, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 5, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 6, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 7, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 8, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 9, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 10, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 11, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 12, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 13, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 14, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 15, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 16, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 17, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 18, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 19, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 20, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 21, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 22, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 23, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 24, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 25, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 26, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 27, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 28, missionList = new Mission[] { new Mission() } },
			new StoryLevel { level = 29, missionList = new Mission[] { new Mission() } },
		};
	}
}
