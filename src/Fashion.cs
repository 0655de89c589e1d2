/*
 * Loads the fashion table into Fashion objects, each with an integer ID, a name and two integer
 * columns, and serves lookups on them. FashionManager is a lazily made singleton. Init fills its
 * list through InitDataInfo and the inherited ReaderData, and then getFashion or getFashionList
 * scan that list for rows whose chosen column equals the key.
 */
using System.Collections.Generic;


public class Fashion {

	public int ID;
	public string fashionName;
	public int level;
	public int cost;


	public Fashion()
	{
		ID = 0;
		fashionName = null;
		level = 0;
		cost = 0;
	}
}


public class FashionManager : TxtDataReader {

	public enum FashionType{
		ID,
		fashionName,
		level,
		cost,
	}

	private List<Fashion> dataList = new List<Fashion>();

	private static FashionManager instance = null;

	public static FashionManager GetInstance()
	{
		if(instance == null)
		{
			instance = new FashionManager();
		}
		return instance;
	}

	public void Init()
	{
		// Goes through the static instance, so GetInstance must be called first.
		instance.InitDataInfo("!/assets/Table/Fashion.data");
	}

	/// <summary>
	/// Columns 0, 2 and 3 must be integers or int.Parse throws FormatException; each call appends
	/// rows.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			Fashion data = new Fashion();
			data.ID = int.Parse(listTemp[i][0]);
			data.fashionName = listTemp[i][1];
			data.level = int.Parse(listTemp[i][2]);
			data.cost = int.Parse(listTemp[i][3]);
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// Integer columns parse the key's text, so a non-numeric key throws there. The scan never
	/// stops early, so the last match is returned, or null.
	/// </summary>
	public Fashion getFashion<T>(T id, FashionType type = FashionType.ID)
	{
		Fashion results = null;
		foreach(Fashion data in dataList)
		{
			switch (type)
			{
				case FashionType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case FashionType.fashionName:
					if(id.ToString() == data.fashionName)
					{
						results = data;
					}
					break;
				case FashionType.level:
					if(int.Parse(id.ToString()) == data.level)
					{
						results = data;
					}
					break;
				case FashionType.cost:
					if(int.Parse(id.ToString()) == data.cost)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}

	/// <summary>
	/// Returns every match in table order; for example, getFashionList(100, FashionType.cost) gives
	/// all rows costing 100. Returns an empty list if none match.
	/// </summary>
	public List<Fashion> getFashionList<T>(T id, FashionType type = FashionType.ID)
	{
		List<Fashion> results = new List<Fashion>();
		foreach(Fashion data in dataList)
		{
			switch (type)
			{
				case FashionType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results.Add(data);
					}
					break;
				case FashionType.fashionName:
					if(id.ToString() == data.fashionName)
					{
						results.Add(data);
					}
					break;
				case FashionType.level:
					if(int.Parse(id.ToString()) == data.level)
					{
						results.Add(data);
					}
					break;
				case FashionType.cost:
					if(int.Parse(id.ToString()) == data.cost)
					{
						results.Add(data);
					}
					break;
			}
		}
		return results;
	}


}
