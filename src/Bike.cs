/*
 * Reads the bike table into Bike objects and serves lookups on any of its twelve columns.
 * BikeManager is a lazily built singleton. Init passes a fixed path to InitDataInfo, which
 * converts each string row from the inherited ReaderData into typed fields and appends it to
 * dataList. getBike returns one row and getBikeList returns all rows whose chosen column equals
 * the key, both by a linear scan. Nothing is found until Init has run.
 */
using System.Collections.Generic;


public class Bike {

	public int ID;
	public string spineName;
	public string bikeName;
	public string getWay;
	public string description;
	public int level;
	public int currency;
	public int cost;
	public float speed;
	public float power;
	public float oil;
	public float weight;


	public Bike()
	{
		ID = 0;
		spineName = null;
		bikeName = null;
		getWay = null;
		description = null;
		level = 0;
		currency = 0;
		cost = 0;
		speed = 0;
		power = 0;
		oil = 0;
		weight = 0;
	}
}


public class BikeManager : TxtDataReader {

	/// <summary>
	/// Selects the compared column; order follows the row's columns, ID at index 0 through weight
	/// at index 11.
	/// </summary>
	public enum BikeType{
		ID,
		spineName,
		bikeName,
		getWay,
		description,
		level,
		currency,
		cost,
		speed,
		power,
		oil,
		weight,
	}

	private List<Bike> dataList = new List<Bike>();

	private static BikeManager instance = null;

	public static BikeManager GetInstance()
	{
		if(instance == null)
		{
			instance = new BikeManager();
		}
		return instance;
	}

	public void Init()
	{
		// Uses the static instance, so GetInstance must be called before Init or a
		// NullReferenceException follows.
		instance.InitDataInfo("!/assets/Table/Bike.data");
	}

	/// <summary>
	/// Columns 0 and 5–7 go through int.Parse and columns 8–11 through float.Parse, both under the
	/// current culture. An unparsable cell throws FormatException and stops the load, leaving the
	/// earlier rows already added. Rows are appended, so calling this twice doubles the list.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			Bike data = new Bike();
			data.ID = int.Parse(listTemp[i][0]);
			data.spineName = listTemp[i][1];
			data.bikeName = listTemp[i][2];
			data.getWay = listTemp[i][3];
			data.description = listTemp[i][4];
			data.level = int.Parse(listTemp[i][5]);
			data.currency = int.Parse(listTemp[i][6]);
			data.cost = int.Parse(listTemp[i][7]);
			data.speed = float.Parse(listTemp[i][8]);
			data.power = float.Parse(listTemp[i][9]);
			data.oil = float.Parse(listTemp[i][10]);
			data.weight = float.Parse(listTemp[i][11]);
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// For numeric columns the key's ToString text is parsed back to the column's type, so
	/// getBike(3) and getBike("3") match the same ID, while a non-numeric key there throws. Text
	/// columns compare case-sensitively. With no break, the last matching row is kept; null if
	/// none.
	/// </summary>
	public Bike getBike<T>(T id, BikeType type = BikeType.ID)
	{
		Bike results = null;
		foreach(Bike data in dataList)
		{
			switch (type)
			{
				case BikeType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case BikeType.spineName:
					if(id.ToString() == data.spineName)
					{
						results = data;
					}
					break;
				case BikeType.bikeName:
					if(id.ToString() == data.bikeName)
					{
						results = data;
					}
					break;
				case BikeType.getWay:
					if(id.ToString() == data.getWay)
					{
						results = data;
					}
					break;
				case BikeType.description:
					if(id.ToString() == data.description)
					{
						results = data;
					}
					break;
				case BikeType.level:
					if(int.Parse(id.ToString()) == data.level)
					{
						results = data;
					}
					break;
				case BikeType.currency:
					if(int.Parse(id.ToString()) == data.currency)
					{
						results = data;
					}
					break;
				case BikeType.cost:
					if(int.Parse(id.ToString()) == data.cost)
					{
						results = data;
					}
					break;
				// Float columns use exact equality after parsing, so the key must parse to the
				// very float stored: a key of 1.5 matches a cell of 1.5 but 1.50001 does not.
				case BikeType.speed:
					if(float.Parse(id.ToString()) == data.speed)
					{
						results = data;
					}
					break;
				case BikeType.power:
					if(float.Parse(id.ToString()) == data.power)
					{
						results = data;
					}
					break;
				case BikeType.oil:
					if(float.Parse(id.ToString()) == data.oil)
					{
						results = data;
					}
					break;
				case BikeType.weight:
					if(float.Parse(id.ToString()) == data.weight)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}

	/// <summary>
	/// Matches per column like getBike but keeps every hit in table order; for example,
	/// getBikeList(2, BikeType.level) returns each bike with level 2. Returns an empty list when
	/// none match.
	/// </summary>
	public List<Bike> getBikeList<T>(T id, BikeType type = BikeType.ID)
	{
		List<Bike> results = new List<Bike>();
		foreach(Bike data in dataList)
		{
			switch (type)
			{
				case BikeType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results.Add(data);
					}
					break;
				case BikeType.spineName:
					if(id.ToString() == data.spineName)
					{
						results.Add(data);
					}
					break;
				case BikeType.bikeName:
					if(id.ToString() == data.bikeName)
					{
						results.Add(data);
					}
					break;
				case BikeType.getWay:
					if(id.ToString() == data.getWay)
					{
						results.Add(data);
					}
					break;
				case BikeType.description:
					if(id.ToString() == data.description)
					{
						results.Add(data);
					}
					break;
				case BikeType.level:
					if(int.Parse(id.ToString()) == data.level)
					{
						results.Add(data);
					}
					break;
				case BikeType.currency:
					if(int.Parse(id.ToString()) == data.currency)
					{
						results.Add(data);
					}
					break;
				case BikeType.cost:
					if(int.Parse(id.ToString()) == data.cost)
					{
						results.Add(data);
					}
					break;
				case BikeType.speed:
					if(float.Parse(id.ToString()) == data.speed)
					{
						results.Add(data);
					}
					break;
				case BikeType.power:
					if(float.Parse(id.ToString()) == data.power)
					{
						results.Add(data);
					}
					break;
				case BikeType.oil:
					if(float.Parse(id.ToString()) == data.oil)
					{
						results.Add(data);
					}
					break;
				case BikeType.weight:
					if(float.Parse(id.ToString()) == data.weight)
					{
						results.Add(data);
					}
					break;
			}
		}
		return results;
	}


}
