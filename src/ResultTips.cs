/*
 * Loads the result-tips table, an integer ID and one text column per row, and looks entries up by
 * either column. ResultTipsManager is a lazily made singleton. Init fills its list through
 * InitDataInfo and the inherited ReaderData, after which getResultTips returns one match and
 * getResultTipsList returns every match.
 */
using System.Collections.Generic;


public class ResultTips {

	public int ID;
	public string RuslutTipsDes;


	public ResultTips()
	{
		ID = 0;
		RuslutTipsDes = null;
	}
}


public class ResultTipsManager : TxtDataReader {

	public enum ResultTipsType{
		ID,
		RuslutTipsDes,
	}

	private List<ResultTips> dataList = new List<ResultTips>();

	private static ResultTipsManager instance = null;

	public static ResultTipsManager GetInstance()
	{
		if(instance == null)
		{
			instance = new ResultTipsManager();
		}
		return instance;
	}

	public void Init()
	{
		// Goes through the static instance, so GetInstance must be called before this.
		instance.InitDataInfo("!/assets/Table/ResultTips.data");
	}

	/// <summary>
	/// Column 0 must be an integer or int.Parse throws; repeated calls append duplicates.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			ResultTips data = new ResultTips();
			data.ID = int.Parse(listTemp[i][0]);
			data.RuslutTipsDes = listTemp[i][1];
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// ID keys are parsed from their text, and the text column needs an exact match. The last match
	/// wins; null when none match.
	/// </summary>
	public ResultTips getResultTips<T>(T id, ResultTipsType type = ResultTipsType.ID)
	{
		ResultTips results = null;
		foreach(ResultTips data in dataList)
		{
			switch (type)
			{
				case ResultTipsType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case ResultTipsType.RuslutTipsDes:
					if(id.ToString() == data.RuslutTipsDes)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}

	/// <summary>
	/// Returns all matches in table order, or an empty list.
	/// </summary>
	public List<ResultTips> getResultTipsList<T>(T id, ResultTipsType type = ResultTipsType.ID)
	{
		List<ResultTips> results = new List<ResultTips>();
		foreach(ResultTips data in dataList)
		{
			switch (type)
			{
				case ResultTipsType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results.Add(data);
					}
					break;
				case ResultTipsType.RuslutTipsDes:
					if(id.ToString() == data.RuslutTipsDes)
					{
						results.Add(data);
					}
					break;
			}
		}
		return results;
	}


}
