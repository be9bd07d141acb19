/*
 * A chapter mission with a goal type and amount, whose progress and completion change through
 * Update and are saved for every chapter in one SecurePrefs string.
 */
using System;
using System.Linq;
using System.Text;

public sealed class DWMission
{
	private const string PREFS_KEY = "missions";

	public readonly int ID;
	public readonly MissionType type;
	public readonly int amount;
	public readonly int descriptionID;
	private readonly int reward;

	public int progress { get; private set; }
	public bool completed { get; private set; }

	public DWMission(int id, MissionType type, int amount, int descriptionID, int reward)
	{
		this.ID = id;
		this.type = type;
		this.amount = amount;
		this.descriptionID = descriptionID;
		this.reward = reward;
	}

	public static DWMission GetMissionById(int id)
	{
		return DWChapters.GetAllChapters().SelectMany(ch => ch.missions).FirstOrDefault(m => m.ID == id);
	}

	public bool Update(int coins, int kills, float time, bool won)
	{
		if (completed) return false;
		switch (type)
		{
			// Longest run time so far, truncated to whole seconds.
			case MissionType.TimeMin: progress = Math.Max(progress, (int)time); break;
			case MissionType.TimeBelow:
				// Records the best winning time, rounded up: a first win in 95.3 s gives 96, and a
				// later 90.2 s gives 91.
				if (won && (progress == 0 || time < progress)) progress = (int)Math.Ceiling(time);
				break;
			case MissionType.Kills: progress = Math.Max(progress, kills); break;
			case MissionType.Coins: progress = Math.Max(progress, coins); break;
			// Chapter totals add each run's count.
			case MissionType.KillsTotalChapter: progress += kills; break;
			case MissionType.CoinsTotalChapter: progress += coins; break;
		}
		// TimeBelow completes when the run is won and the best time is at most amount; other types
		// complete when progress reaches amount.
		completed = type == MissionType.TimeBelow ? won && progress <= amount : progress >= amount;
		// The coin reward is paid once, since a completed mission returns at the top.
		if (completed) PlayerInfo.AddCoins(reward);
		return completed;
	}

	public static void SaveMissions()
	{
		var sb = new StringBuilder();
		foreach (DWChapter chapter in DWChapters.GetAllChapters())
		{
			foreach (DWMission m in chapter.missions)
			{
				// Entries look like "12:40:0;", and untouched missions are left out.
				if (m.progress != 0 || m.completed) sb.Append(m.ID).Append(':').Append(m.progress).Append(':').Append(m.completed.ToBit()).Append(';');
			}
		}
		SecurePrefs.SetString(PREFS_KEY, sb.ToString());
	}

	public static void LoadMissions()
	{
		var saved = SecurePrefs.GetString(PREFS_KEY, string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
			.Select(e => e.Split(':')).GroupBy(p => int.Parse(p[0])).ToDictionary(g => g.Key, g => g.Last());
		foreach (DWChapter chapter in DWChapters.GetAllChapters())
		{
			foreach (DWMission m in chapter.missions)
			{
				string[] p;
				bool found = saved.TryGetValue(m.ID, out p);
				m.progress = found ? int.Parse(p[1]) : 0;
				m.completed = found && p[2] == "1";
			}
		}
	}
}
