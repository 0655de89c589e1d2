/*
 * Loads a table whose rows have eight columns into ActionConfig objects and answers lookups over
 * them. ActionConfigManager is a lazily created singleton. GetInstance makes the one instance, and
 * Init passes a fixed table path to InitDataInfo. InitDataInfo takes the rows of strings from the
 * inherited ReaderData and appends one object per row to a private list. getActionConfig and
 * getActionConfigList then scan that list in order, matching a key against the column chosen by
 * ActionConfigType, so lookups find nothing until Init has run.
 */
using System.Collections.Generic;


/// <summary>
/// One table row: ID is parsed to int, and every other field holds its column's text unchanged.
/// </summary>
public class ActionConfig {

	public int ID;
	public string level;
	public string stand;
	public string run;
	public string back;
	public string spurt;
	public string jump;
	public string hang;


	public ActionConfig()
	{
		ID = 0;
		level = null;
		stand = null;
		run = null;
		back = null;
		spurt = null;
		jump = null;
		hang = null;
	}
}


public class ActionConfigManager : TxtDataReader {

	/// <summary>
	/// Picks the column a lookup compares against; members follow the row's column order, ID at
	/// index 0 through hang at index 7.
	/// </summary>
	public enum ActionConfigType{
		ID,
		level,
		stand,
		run,
		back,
		spurt,
		jump,
		hang,
	}

	private List<ActionConfig> dataList = new List<ActionConfig>();

	private static ActionConfigManager instance = null;

	public static ActionConfigManager GetInstance()
	{
		if(instance == null)
		{
			instance = new ActionConfigManager();
		}
		return instance;
	}

	/// <summary>
	/// Calls through the static instance rather than this, so GetInstance must have run first or
	/// this throws a NullReferenceException.
	/// </summary>
	public void Init()
	{
		instance.InitDataInfo("!/assets/Table/ActionConfig.data");
	}

	/// <summary>
	/// Appends rather than replaces, so a second call adds every row again. A non-integer in column
	/// 0 throws FormatException, and a row with fewer than eight columns throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			ActionConfig data = new ActionConfig();
			data.ID = int.Parse(listTemp[i][0]);
			data.level = listTemp[i][1];
			data.stand = listTemp[i][2];
			data.run = listTemp[i][3];
			data.back = listTemp[i][4];
			data.spurt = listTemp[i][5];
			data.jump = listTemp[i][6];
			data.hang = listTemp[i][7];
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// The key is turned to text with ToString, so 7 and "7" find the same ID, while a non-numeric
	/// key with type ID throws. Text columns need an exact, case-sensitive match. The loop never
	/// breaks, so with duplicate keys the last matching row wins; no match gives null.
	/// </summary>
	public ActionConfig getActionConfig<T>(T id, ActionConfigType type = ActionConfigType.ID)
	{
		ActionConfig results = null;
		foreach(ActionConfig data in dataList)
		{
			switch (type)
			{
				case ActionConfigType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case ActionConfigType.level:
					if(id.ToString() == data.level)
					{
						results = data;
					}
					break;
				case ActionConfigType.stand:
					if(id.ToString() == data.stand)
					{
						results = data;
					}
					break;
				case ActionConfigType.run:
					if(id.ToString() == data.run)
					{
						results = data;
					}
					break;
				case ActionConfigType.back:
					if(id.ToString() == data.back)
					{
						results = data;
					}
					break;
				case ActionConfigType.spurt:
					if(id.ToString() == data.spurt)
					{
						results = data;
					}
					break;
				case ActionConfigType.jump:
					if(id.ToString() == data.jump)
					{
						results = data;
					}
					break;
				case ActionConfigType.hang:
					if(id.ToString() == data.hang)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}

	/// <summary>
	/// Matches like getActionConfig but keeps every hit in table order, and returns an empty list
	/// rather than null when nothing matches.
	/// </summary>
	public List<ActionConfig> getActionConfigList<T>(T id, ActionConfigType type = ActionConfigType.ID)
	{
		List<ActionConfig> results = new List<ActionConfig>();
		foreach(ActionConfig data in dataList)
		{
			switch (type)
			{
				case ActionConfigType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results.Add(data);
					}
					break;
				case ActionConfigType.level:
					if(id.ToString() == data.level)
					{
						results.Add(data);
					}
					break;
				case ActionConfigType.stand:
					if(id.ToString() == data.stand)
					{
						results.Add(data);
					}
					break;
				case ActionConfigType.run:
					if(id.ToString() == data.run)
					{
						results.Add(data);
					}
					break;
				case ActionConfigType.back:
					if(id.ToString() == data.back)
					{
						results.Add(data);
					}
					break;
				case ActionConfigType.spurt:
					if(id.ToString() == data.spurt)
					{
						results.Add(data);
					}
					break;
				case ActionConfigType.jump:
					if(id.ToString() == data.jump)
					{
						results.Add(data);
					}
					break;
				case ActionConfigType.hang:
					if(id.ToString() == data.hang)
					{
						results.Add(data);
					}
					break;
			}
		}
		return results;
	}


}
