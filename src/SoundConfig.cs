public class SoundConfig {

	public int ID;
	public string soundName;


	public SoundConfig()
	{
		ID = 0;
		soundName = null;
	}


	/// <summary>
	/// Values start at 0 and are written out, so each name keeps its number when others are added
	/// or removed.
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
