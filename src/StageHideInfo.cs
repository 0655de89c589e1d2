/*
 * Reads the stage-hide table into StageHideInfo rows. GetInstance creates the one manager on first
 * use, and Init must follow it, since Init works through the static instance; each Init reads the
 * table again and appends its rows to those already held.
 */
using System.Collections.Generic;


/// <summary>
/// One stage-hide row. Only the ID column is kept.
/// </summary>
public class StageHideInfo {

	public int ID;


	public StageHideInfo()
	{
		ID = 0;
	}
}


public class StageHideInfoManager : TxtDataReader {

	public enum StageHideInfoType{
		ID,
	}

	private List<StageHideInfo> dataList = new List<StageHideInfo>();

	private static StageHideInfoManager instance = null;

	public static StageHideInfoManager GetInstance()
	{
		if(instance == null)
		{
			instance = new StageHideInfoManager();
		}
		return instance;
	}

	public void Init()
	{
		instance.InitDataInfo("!/assets/Table/StageHideInfo.data");
	}

	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			StageHideInfo data = new StageHideInfo();
			// The first cell must be an integer; int.Parse throws on anything else.
			data.ID = int.Parse(listTemp[i][0]);
			dataList.Add(data);
		}
		listTemp.Clear ();
	}
}
