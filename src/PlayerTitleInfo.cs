/*
 * Loads the player-title table into PlayerTitleInfo objects, each with an integer ID, a name and
 * two integer columns, and looks rows up by any column. PlayerTitleInfoManager is a lazily created
 * singleton. Init reads a fixed path through InitDataInfo and the inherited ReaderData into a
 * private list. getPlayerTitleInfo returns one matching row and getPlayerTitleInfoList returns all
 * of them, both scanning in table order.
 */
using System.Collections.Generic;


public class PlayerTitleInfo {

	public int ID;
	public string Name;
	public int Number;
	public int Level;


	public PlayerTitleInfo()
	{
		ID = 0;
		Name = null;
		Number = 0;
		Level = 0;
	}
}


public class PlayerTitleInfoManager : TxtDataReader {

	public enum PlayerTitleInfoType{
		ID,
		Name,
		Number,
		Level,
	}

	private List<PlayerTitleInfo> dataList = new List<PlayerTitleInfo>();

	private static PlayerTitleInfoManager instance = null;

	public static PlayerTitleInfoManager GetInstance()
	{
		if(instance == null)
		{
			instance = new PlayerTitleInfoManager();
		}
		return instance;
	}

	public void Init()
	{
		// Calls through the static instance, so GetInstance must already have run.
		instance.InitDataInfo("!/assets/Table/PlayerTitleInfo.data");
	}

	/// <summary>
	/// Columns 0, 2 and 3 are parsed with int.Parse and throw FormatException when not integers;
	/// rows append on every call.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			PlayerTitleInfo data = new PlayerTitleInfo();
			data.ID = int.Parse(listTemp[i][0]);
			data.Name = listTemp[i][1];
			data.Number = int.Parse(listTemp[i][2]);
			data.Level = int.Parse(listTemp[i][3]);
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// Integer columns parse the key's text, so 5 and "5" behave alike. Name needs an exact,
	/// case-sensitive match. The last matching row is returned; null when none match.
	/// </summary>
	public PlayerTitleInfo getPlayerTitleInfo<T>(T id, PlayerTitleInfoType type = PlayerTitleInfoType.ID)
	{
		PlayerTitleInfo results = null;
		foreach(PlayerTitleInfo data in dataList)
		{
			switch (type)
			{
				case PlayerTitleInfoType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case PlayerTitleInfoType.Name:
					if(id.ToString() == data.Name)
					{
						results = data;
					}
					break;
				case PlayerTitleInfoType.Number:
					if(int.Parse(id.ToString()) == data.Number)
					{
						results = data;
					}
					break;
				case PlayerTitleInfoType.Level:
					if(int.Parse(id.ToString()) == data.Level)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}

	/// <summary>
	/// Gathers every match in table order; for example, Level 3 returns all rows whose Level is 3.
	/// Returns an empty list when none match.
	/// </summary>
	public List<PlayerTitleInfo> getPlayerTitleInfoList<T>(T id, PlayerTitleInfoType type = PlayerTitleInfoType.ID)
	{
		List<PlayerTitleInfo> results = new List<PlayerTitleInfo>();
		foreach(PlayerTitleInfo data in dataList)
		{
			switch (type)
			{
				case PlayerTitleInfoType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results.Add(data);
					}
					break;
				case PlayerTitleInfoType.Name:
					if(id.ToString() == data.Name)
					{
						results.Add(data);
					}
					break;
				case PlayerTitleInfoType.Number:
					if(int.Parse(id.ToString()) == data.Number)
					{
						results.Add(data);
					}
					break;
				case PlayerTitleInfoType.Level:
					if(int.Parse(id.ToString()) == data.Level)
					{
						results.Add(data);
					}
					break;
			}
		}
		return results;
	}


}
