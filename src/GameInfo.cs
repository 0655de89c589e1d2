/*
 * Static accessors over PlayerPrefs for saved progress and settings. Each Get/Set pair shares one
 * key, and each getter returns a fixed default when the key is absent. That default is an empty
 * string for the bike, outfit and time strings, 0 for purchase flags, scores and clip counts, and
 * 1 for levels, gift day, tutorial step and the on/off toggles.
 */
using UnityEngine;

public class GameInfo
{

    public static string EncryptKey="YOUR_ENCRYPT_KEY";
    /// <summary>
    /// Public and writable from anywhere; starts at 1.
    /// </summary>
    public static int sceneStartLevel =1;

	/// <summary>
	/// An empty string means no bike is chosen; ChangeBike then leaves its skeleton as it is.
	/// </summary>
	public static string GetBikeInfo(){
		return PlayerPrefs.GetString ("currentBike",string.Empty);
	}
	public static void SetBikeInfo(string value){
		// Set only stores the value; writing it to disk depends on PlayerPrefs.Save or a normal
		// quit.
		PlayerPrefs.SetString("currentBike",value);
	}
	/// <summary>
	/// The caller supplies the whole key, so bike and outfit flags must not reuse any other key
	/// used here.
	/// </summary>
	public static int GetIsBuyBike(string key){
		return PlayerPrefs.GetInt(key,0);
	}
	public static void SetIsBuyBike(string key,int value){
		PlayerPrefs.SetInt(key,value);
	}
	public static string GetFashionInfo(){
		return PlayerPrefs.GetString ("currentFashion",string.Empty);
	}
	public static void SetFashionInfo(string value){
		PlayerPrefs.SetString("currentFashion",value);
	}
	public static int GetIsBuyFashion(string key){
		return PlayerPrefs.GetInt(key,0);
	}
	public static void SetIsBuyFashion(string key,int value){
		PlayerPrefs.SetInt(key,value);
	}

	public static int GetGameScore(int level){
		// The key is the prefix plus the decimal level, e.g. level 3 reads "GameScoreLevel3"; clip
		// counts use the same scheme.
		return PlayerPrefs.GetInt("GameScoreLevel"+level,0);
	}
	public static void SetGameScore(int level,int value){
		PlayerPrefs.SetInt("GameScoreLevel"+level,value);
	}
	public static int GetClipsNum(int level){
		return PlayerPrefs.GetInt("ClipsNumLevel"+level,0);
	}
	public static void SetClipsNum(int level,int value){
		PlayerPrefs.SetInt("ClipsNumLevel"+level,value);
	}
	public static void SetGameClips(int value){
		PlayerPrefs.SetInt("GameClip",value);
	}
	public static int GetGameClips(){
		return PlayerPrefs.GetInt("GameClip",11111111);
	}
	public static void SetCurrentLevel(int value){
		PlayerPrefs.SetInt("currentLevel",value);
	}
	public static int GetCurrentLevel(){
		return PlayerPrefs.GetInt("currentLevel",1);
	}
	public static void SetTitleLevel(int value){
		PlayerPrefs.SetInt("titleLevel",value);
	}
	public static int GetTitleLevel(){
		return PlayerPrefs.GetInt("titleLevel",1);
	}
    public static void SetCurGiftDay(int value)
    {
        PlayerPrefs.SetInt("curGiftDay", value);
    }
    public static int GetCurGiftDay()
    {
        return PlayerPrefs.GetInt("curGiftDay", 1);
    }
    public static void SetMusicOn(int value){
		PlayerPrefs.SetInt ("musicOn", value);
	}
	public static int GetMusicOn(){
		return PlayerPrefs.GetInt ("musicOn",1);
	}
	public static void SetSoundOn(int value){
		PlayerPrefs.SetInt ("soundOn", value);
	}
	public static int GetSoundOn(){
		return PlayerPrefs.GetInt ("soundOn",1);
	}
    public static void SetCameraOn(int value){
        PlayerPrefs.SetInt("cameraOn", value);
    }
    public static int GetCameraOn(){
        return PlayerPrefs.GetInt("cameraOn", 1);
    }
	/// <summary>
	/// Times are stored as strings; their parsing and format are left to callers.
	/// </summary>
	public static void SetVideoShopTime(string value){
		PlayerPrefs.SetString ("VideoShopTime", value);
	}
	public static string GetVideoShopTime(){
		return PlayerPrefs.GetString ("VideoShopTime",string.Empty);
	}
	public static void SetTeachStep(int value){
		PlayerPrefs.SetInt ("teachStep", value);
	}
	public static int GetTeachStep(){
		return PlayerPrefs.GetInt ("teachStep",1);
	}
	public static void SetRewardTime(string value){
		PlayerPrefs.SetString ("RewardTime", value);
	}
	public static string GetRewardTime(){
		return PlayerPrefs.GetString ("RewardTime",string.Empty);
	}
}
