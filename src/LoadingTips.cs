/*
 * Loads the loading-tips table, an integer ID and one text column per row, and looks tips up by
 * either column. LoadingTipsManager is a lazily made singleton. Init fills its list through
 * InitDataInfo and the inherited ReaderData, after which getLoadingTips returns one match and
 * getLoadingTipsList returns all of them.
 */
using System.Collections.Generic;


public class LoadingTips {

	public int ID;
	public string LoadingTipsDes;


	public LoadingTips()
	{
		ID = 0;
		LoadingTipsDes = null;
	}
}


public class LoadingTipsManager : TxtDataReader {

	public enum LoadingTipsType{
		ID,
		LoadingTipsDes,
	}

	private List<LoadingTips> dataList = new List<LoadingTips>();

	private static LoadingTipsManager instance = null;

	public static LoadingTipsManager GetInstance()
	{
		if(instance == null)
		{
			instance = new LoadingTipsManager();
		}
		return instance;
	}

	public void Init()
	{
		// Relies on the static instance, so GetInstance must have been called.
		instance.InitDataInfo("!/assets/Table/LoadingTips.data");
	}

	/// <summary>
	/// A non-integer in column 0 throws FormatException; rows are appended on every call.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			LoadingTips data = new LoadingTips();
			data.ID = int.Parse(listTemp[i][0]);
			data.LoadingTipsDes = listTemp[i][1];
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// ID keys go through int.Parse of their text, and text keys must match exactly. The last match
	/// wins; null if none.
	/// </summary>
	public LoadingTips getLoadingTips<T>(T id, LoadingTipsType type = LoadingTipsType.ID)
	{
		LoadingTips results = null;
		foreach(LoadingTips data in dataList)
		{
			switch (type)
			{
				case LoadingTipsType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case LoadingTipsType.LoadingTipsDes:
					if(id.ToString() == data.LoadingTipsDes)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}

	/// <summary>
	/// Collects all matches in table order; returns an empty list when none match.
	/// </summary>
	public List<LoadingTips> getLoadingTipsList<T>(T id, LoadingTipsType type = LoadingTipsType.ID)
	{
		List<LoadingTips> results = new List<LoadingTips>();
		foreach(LoadingTips data in dataList)
		{
			switch (type)
			{
				case LoadingTipsType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results.Add(data);
					}
					break;
				case LoadingTipsType.LoadingTipsDes:
					if(id.ToString() == data.LoadingTipsDes)
					{
						results.Add(data);
					}
					break;
			}
		}
		return results;
	}


}
