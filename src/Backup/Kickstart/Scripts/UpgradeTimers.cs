/*
 * Maps integer keys to the UTC end times of running upgrades, saved as "key:ticks," entries that
 * Parse reads back, skipping the trailing comma. A key stays pending after its time passes until
 * Finish or FinishDue removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public sealed class UpgradeTimers
{
	private readonly Dictionary<int, DateTime> until = new Dictionary<int, DateTime>();

	public bool IsPending(int key)
	{
		return until.ContainsKey(key);
	}

	public TimeSpan Remaining(int key)
	{
		DateTime end;
		if (!until.TryGetValue(key, out end)) return TimeSpan.Zero;
		TimeSpan left = end - DateTime.UtcNow;
		// Clamped so an overdue timer reads zero.
		return left > TimeSpan.Zero ? left : TimeSpan.Zero;
	}

	public bool Finish(int key)
	{
		return until.Remove(key);
	}

	public List<int> FinishDue()
	{
		DateTime now = DateTime.UtcNow;
		// Keys are collected first because a dictionary cannot change while it is being
		// enumerated.
		List<int> due = until.Where(kv => kv.Value <= now).Select(kv => kv.Key).ToList();
		foreach (int key in due) until.Remove(key);
		return due;
	}

	public override string ToString()
	{
		var sb = new StringBuilder();
		foreach (var kv in until) sb.Append(kv.Key).Append(':').Append(kv.Value.Ticks).Append(',');
		return sb.ToString();
	}

	public void Parse(string data)
	{
		until.Clear();
		foreach (string entry in data.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = entry.Split(':');
			until[int.Parse(kv[0])] = new DateTime(long.Parse(kv[1]), DateTimeKind.Utc);
		}
	}
}
