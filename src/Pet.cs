/*
 * Loads the pet table into Pet objects, each with an integer ID, one text column and three integer
 * columns, and finds a row by any column. PetManager is a lazily created singleton. Init loads a
 * fixed path through InitDataInfo and the inherited ReaderData, and getPet scans the loaded list.
 */
using System.Collections.Generic;


public class Pet {

	public int ID;
	public string bikeName;
	public int level;
	public int currency;
	public int cost;


	public Pet()
	{
		ID = 0;
		bikeName = null;
		level = 0;
		currency = 0;
		cost = 0;
	}
}


public class PetManager : TxtDataReader {

	public enum PetType{
		ID,
		bikeName,
		level,
		currency,
		cost,
	}

	private List<Pet> dataList = new List<Pet>();

	private static PetManager instance = null;

	public static PetManager GetInstance()
	{
		if(instance == null)
		{
			instance = new PetManager();
		}
		return instance;
	}

	public void Init()
	{
		// Uses the static instance, so GetInstance must come first.
		instance.InitDataInfo("!/assets/Table/Pet.data");
	}

	/// <summary>
	/// Columns 0, 2, 3 and 4 go through int.Parse, so a non-integer cell throws FormatException;
	/// each call appends.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			Pet data = new Pet();
			data.ID = int.Parse(listTemp[i][0]);
			data.bikeName = listTemp[i][1];
			data.level = int.Parse(listTemp[i][2]);
			data.currency = int.Parse(listTemp[i][3]);
			data.cost = int.Parse(listTemp[i][4]);
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// Only bikeName is compared as text; every other column parses the key's text as int and
	/// throws if it isn't one. The last match wins, or null.
	/// </summary>
	public Pet getPet<T>(T id, PetType type = PetType.ID)
	{
		Pet results = null;
		foreach(Pet data in dataList)
		{
			switch (type)
			{
				case PetType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case PetType.bikeName:
					if(id.ToString() == data.bikeName)
					{
						results = data;
					}
					break;
				case PetType.level:
					if(int.Parse(id.ToString()) == data.level)
					{
						results = data;
					}
					break;
				case PetType.currency:
					if(int.Parse(id.ToString()) == data.currency)
					{
						results = data;
					}
					break;
				case PetType.cost:
					if(int.Parse(id.ToString()) == data.cost)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}


}
