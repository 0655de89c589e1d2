/*
 * Loads the dialogue table into Dialogue objects, each an integer ID with two text columns, and
 * finds an entry by ID or by exact text. DialogueManager is a lazily created singleton whose Init
 * fills its list from a fixed path through the inherited ReaderData. getDialogue then scans that
 * list in order. Lookups return null until Init has run.
 */
using System.Collections.Generic;


public class Dialogue {

	public int ID;
	public string contentName;
	public string content;


	public Dialogue()
	{
		ID = 0;
		contentName = null;
		content = null;
	}


	/// <summary>
	/// Explicit values run from 1 to 64 with no gaps, so casting any member to int gives a number
	/// in that range.
	/// </summary>
	public enum DialogueRowType{
		teach1 = 1,
		teach2 = 2,
		teach3 = 3,
		teach4 = 4,
		teach5 = 5,
		teach6 = 6,
		teach7 = 7,
		teach8 = 8,
		teach9 = 9,
		licheng = 10,
		shoujimengxiang = 11,
		guoshanche = 12,
		daozhezou = 13,
		tiaoyue = 14,
		eraser = 15,
		move = 16,
		pause = 17,
		xunhuishi = 18,
		fen = 19,
		defen = 20,
		xindexunzhao = 21,
		shiyongzhong = 22,
		shiyong = 23,
		goumai = 24,
		kaiqi = 25,
		shouquliwu = 26,
		buyCarTip = 27,
		kaiqizige = 28,
		jiesuoxindaoju = 29,
		goumaihuode = 30,
		mianfei = 31,
		shangdian = 32,
		rmb1 = 33,
		rmb3 = 34,
		rmb6 = 35,
		rmb18 = 36,
		rmb328 = 37,
		goumaiweichenggong = 38,
		dianjikongbai = 39,
		suipianbuzu = 40,
		dianjichufa = 41,
		dianjirenyiquyu = 42,
		lichengicon = 43,
		shoujimengxiangicon = 44,
		guoshancheicon = 45,
		daozhezouicon = 46,
		tiaoyueicon = 47,
		xinzengshouhuo = 48,
		paihangbang = 49,
		youxizanting = 50,
		yinyuekaiguan = 51,
		shengxiaokaiguan = 52,
		jingtoukaiguan = 53,
		jixu = 54,
		fanhuizhucaidan = 55,
		chongxintiaozhan = 56,
		lishidefen = 57,
		goumaicheliang = 58,
		zongfen = 59,
		jinbititle = 60,
		meirijiangli = 61,
		mingrizailai = 62,
		guankanshipin = 63,
		kanguanggao = 64,
	}
}


public class DialogueManager : TxtDataReader {

	public enum DialogueType{
		ID,
		contentName,
		content,
	}

	private List<Dialogue> dataList = new List<Dialogue>();

	private static DialogueManager instance = null;

	public static DialogueManager GetInstance()
	{
		if(instance == null)
		{
			instance = new DialogueManager();
		}
		return instance;
	}

	public void Init()
	{
		// Works through the static instance, so GetInstance must run before Init.
		instance.InitDataInfo("!/assets/Table/Dialogue.data");
	}

	/// <summary>
	/// Only the ID column is parsed; the two text columns are stored as read. Repeated calls append
	/// duplicate rows.
	/// </summary>
	public void InitDataInfo(string path) {
		List<List<string>> listTemp = ReaderData (path, true);
		for(int i=0; i<listTemp.Count; i++)
		{
			Dialogue data = new Dialogue();
			data.ID = int.Parse(listTemp[i][0]);
			data.contentName = listTemp[i][1];
			data.content = listTemp[i][2];
			dataList.Add(data);
		}
		listTemp.Clear ();
	}

	/// <summary>
	/// With DialogueType.ID the key's text must parse as an int, so 12 and "12" both work. Text
	/// columns need an exact, case-sensitive match. The last match wins; null when nothing matches.
	/// </summary>
	public Dialogue getDialogue<T>(T id, DialogueType type = DialogueType.ID)
	{
		Dialogue results = null;
		foreach(Dialogue data in dataList)
		{
			switch (type)
			{
				case DialogueType.ID:
					if(int.Parse(id.ToString()) == data.ID)
					{
						results = data;
					}
					break;
				case DialogueType.contentName:
					if(id.ToString() == data.contentName)
					{
						results = data;
					}
					break;
				case DialogueType.content:
					if(id.ToString() == data.content)
					{
						results = data;
					}
					break;
			}
		}
		return results;
	}


}
