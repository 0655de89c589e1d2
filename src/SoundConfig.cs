/*
 * Loads the sound table, an integer ID and a sound name per row, into SoundConfig objects and
 * finds one by either column. SoundConfigManager is a lazily created singleton. Init reads a fixed
 * path through InitDataInfo and the inherited ReaderData, and getSoundConfig scans the loaded list
 * in order. Lookups return null until Init has run.
 */
using System.Collections.Generic;

public class SoundConfig {

	public int ID;
	public string soundName;


	public SoundConfig()
	{
		ID = 0;
		soundName = null;
	}


	/// <summary>
	/// Explicit values run from 0 to 32 with no gaps, so casting any member to int stays in that
	/// range.
	/// </summary>
	public enum SoundConfigRowType{
		logoIn = 0,
		startChange = 1,
		dragDown = 2,
		dragStop = 3,
		dragUp = 4,
		selectStage = 5,
		common1 = 6,
		common2 = 7,
		disable = 8,
		useMotor = 9,
		readyStart = 10,
		excite = 11,
		getDiamond = 12,
		arrive = 13,
		showLevel = 14,
		line = 15,
		eraser = 16,
		moveLine = 17,
		newRecord = 18,
		cool = 19,
		good = 20,
		great = 21,
		perfect = 22,
		refuel = 23,
		getKey = 24,
		wallBroken = 25,
		wind = 26,
		lost = 27,
		pause = 28,
		cloud = 29,
		getMotor = 30,
		getLevel = 31,
		getMoney = 32,
	}
}


public class SoundConfigManager : TxtDataReader {

	public enum SoundConfigType{
		ID,
		soundName,
	}

	private List<SoundConfig> dataList = new List<SoundConfig>();

	private static SoundConfigManager instance = null;

	public static SoundConfigManager GetInstance()
	{
		if(instance == null)
		{
			instance = new SoundConfigManager();
		}
		return instance;
	}

	public void Init()
	{
		// Uses the static instance, so GetInstance must be called first.
		instance.InitDataInfo("!/assets/Table/SoundConfig.data");
	}

	/// <summary>
	/// Column 0 goes through int.Parse and throws FormatException when it isn't an integer; each
	/// call appends.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			SoundConfig data = new SoundConfig();
			data.ID = int.Parse(listTemp[i][0]);
			data.soundName = listTemp[i][1];
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// An ID key's text must parse as int, and soundName needs an exact, case-sensitive match. The
	/// last matching row wins; null if none match.
	/// </summary>
	public SoundConfig getSoundConfig<T>(T id, SoundConfigType type = SoundConfigType.ID)
	{
		SoundConfig results = null;
		foreach(SoundConfig data in dataList)
		{
			switch (type)
			{
				case SoundConfigType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case SoundConfigType.soundName:
					if(id.ToString() == data.soundName)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}
}
