/*
 * Loads the camera table, three integer columns per row, into CameraConfig objects and finds a row
 * by any of those columns. The singleton's Init reads a fixed path through the inherited
 * ReaderData and appends the parsed rows. getCameraConfig then scans them in order.
 */
using System.Collections.Generic;


public class CameraConfig {

	public int ID;
	public int level;
	public int cameraType;


	public CameraConfig()
	{
		ID = 0;
		level = 0;
		cameraType = 0;
	}
}


public class CameraConfigManager : TxtDataReader {

	public enum CameraConfigType{
		ID,
		level,
		cameraType,
	}

	private List<CameraConfig> dataList = new List<CameraConfig>();

	private static CameraConfigManager instance = null;

	public static CameraConfigManager GetInstance()
	{
		if(instance == null)
		{
			instance = new CameraConfigManager();
		}
		return instance;
	}

	public void Init()
	{
		// Goes through the static instance, so GetInstance must be called first.
		instance.InitDataInfo("!/assets/Table/CameraConfig.data");
	}

	/// <summary>
	/// Every column goes through int.Parse, so a non-integer cell throws FormatException; each call
	/// appends.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			CameraConfig data = new CameraConfig();
			data.ID = int.Parse(listTemp[i][0]);
			data.level = int.Parse(listTemp[i][1]);
			data.cameraType = int.Parse(listTemp[i][2]);
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// All columns are integers, so the key's text must parse as int or this throws; the last
	/// matching row wins, and null comes back when none match.
	/// </summary>
	public CameraConfig getCameraConfig<T>(T id, CameraConfigType type = CameraConfigType.ID)
	{
		CameraConfig results = null;
		foreach(CameraConfig data in dataList)
		{
			switch (type)
			{
				case CameraConfigType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case CameraConfigType.level:
					if(int.Parse(id.ToString()) == data.level)
					{
						results = data;
					}
					break;
				case CameraConfigType.cameraType:
					if(int.Parse(id.ToString()) == data.cameraType)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}


}
