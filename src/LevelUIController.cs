/*
 * Shows the player's titles in two row groups, "Level" and "Level2" (the second offset by 4), and
 * lets the player buy only the next title with the game's clip count. A row named "levelN" opens
 * ConfirmPanel. Its green button calls ConfirmTitleInfo, which deducts the price and raises the
 * title level, then plays an effect. After fxDuration, WaitConfirmEffect shows chengHaoPanel
 * listing the bikes and fashions the new level grants. isHide records whether the row list is
 * covered, and OnUIClickHandler uses it to choose how to read a click. Tutorial steps 5 and 6
 * block or redirect several of these paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelUIController : BaseUIController
{
	public GameObject StagePanel;
	public GameObject manGo;
	public GameObject sharePanel;
	public GameObject ConfirmPanel;
	public GameObject chengHaoPanel;
	public GameObject buyFailPanel;
	/// <summary>
	/// Effect root found in Start. It is shown and played on purchase and hidden again when the
	/// reward panel closes.
	/// </summary>
	private Transform getTitleFxTrans;
	/// <summary>
	/// Seconds between starting the purchase effect and WaitConfirmEffect swapping ConfirmPanel for
	/// chengHaoPanel.
	/// </summary>
	public float fxDuration = 0.4f;
	
	/// <summary>
	/// Clip-count label, looked up in OnEnable and rewritten after each successful purchase in
	/// ConfirmTitleInfo.
	/// </summary>
	private UILabel bottleNum;
	private Transform levelTrans;
	private Transform level2Trans;
	
	/// <summary>
	/// True while ConfirmPanel or chengHaoPanel covers the rows; then OnUIClickHandler only reacts
	/// to reward items named "Sprite0…".
	/// </summary>
	private bool isHide = false;
	/// <summary>
	/// Starts false and is set false again on each purchase, then true 3 seconds later, so
	/// OnClickChengHao ignores clicks until the reward has been shown for a while.
	/// </summary>
	private bool isCanTouch;
		
	/// <summary>
	/// Number parsed from the last clicked "levelN" row. After a purchase it no longer equals title
	/// level + 1, so OnClickConfirm ignores further confirm clicks.
	/// </summary>
	private int levelNo;
	void Start()
	{
		getTitleFxTrans = transform.FindChild("fx_ui_getTitle");
		
		chengHaoPanel.GetComponent<UIEventListener>().onClick += OnClickChengHao;
		ConfirmPanel.transform.FindChild("GreenButton_mui").GetComponent<UIEventListener>().onClick += OnClickConfirm;
		ConfirmPanel.transform.FindChild("YellowButton_mui").GetComponent<UIEventListener>().onClick += OnClickConfirm;
		
		chengHaoPanel.transform.FindChild("ChengHao_lb").FindChild("Getlb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue(29, DialogueManager.DialogueType.ID).content;
		ConfirmPanel.transform.FindChild("GreenButton_mui").FindChild("UseButton").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue(30, DialogueManager.DialogueType.ID).content;
		GameObject backBtnGo = transform.FindChild("BackButton").gameObject;
		AddUIClickListener(backBtnGo,true);
		
		levelTrans = transform.FindChild("Level");
		level2Trans = transform.FindChild("Level2");
		
		// With the default startIndex 0, Level's child i maps to title ID i+1. Level2 passes 4, so
		// its first child maps to title ID 5.
		ConfigTitleInfo(levelTrans);
		ConfigTitleInfo(level2Trans,4);
		
		//配置购买钻石提示文本
		buyFailPanel.transform.FindChild("lb").GetComponent<UILabel>().text = DialogueManager.GetInstance().getDialogue(40, DialogueManager.DialogueType.ID).content;
		//配置购买钻石点击事件
		UIEventListener.Get(buyFailPanel).onClick += OnClickBuyFail;
		// At tutorial step 5 a TeachSelectPanel marker is placed on Level's second child. Clicking
		// that row later destroys the marker by name.
		if(GameInfo.GetTeachStep() == 5)
		{
			GameObject refer = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
			GameObject teachPanel = GameObject.Instantiate(refer);
			teachPanel.transform.parent = levelTrans.GetChild(1);
			teachPanel.transform.localPosition = Vector3.zero;
			teachPanel.transform.localScale = Vector3.one;
			teachPanel.name = "TeachSelectPanel";
			teachPanel.SetActive(true);
			teachPanel.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1f;
		}
	}
	
	/// <summary>
	/// First-time setup of names, states and price. It only activates markers and never clears
	/// them, so later refreshes go through ConfigTitleState.
	/// </summary>
	private void ConfigTitleInfo(Transform list,int startIndex = 0)
	{
		for(int i=0;i<list.childCount;i++)
		{
			Transform t = list.GetChild(i);
			AddUIClickListener(t.gameObject,true);
			PlayerTitleInfo info = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(i+startIndex+1,PlayerTitleInfoManager.PlayerTitleInfoType.ID);
			UILabel lb = t.FindChild("Lb_des").GetComponent<UILabel>();
			lb.text = info.Name;
			
			// Example with title level 3: indexes 0 and 1 get Sp_locked, index 2 gets Sp_current,
			// index 3 gets Sp_unLock with its price, and index 4 and above get Sp_unLock with the
			// price block hidden.
			if(i+startIndex < GameInfo.GetTitleLevel()-1)
			{
				t.FindChild("Sp_locked").gameObject.SetActive(true);
			}
			else if(i+startIndex == GameInfo.GetTitleLevel()-1)
			{
				t.FindChild("Sp_current").gameObject.SetActive(true);
			}
			else
			{
				if(i+startIndex == GameInfo.GetTitleLevel())
				{
					UILabel lbPrice = t.FindChild("Sp_unLock").FindChild("Sp_dec").FindChild("Sp_diamond").FindChild("Sp_price").GetComponent<UILabel>();
					lbPrice.text = info.Number+string.Empty;
				}
				else
				{
					t.FindChild("Sp_unLock").FindChild("Sp_dec").gameObject.SetActive(false);
				}
				t.FindChild("Sp_unLock").gameObject.SetActive(true);
			}
			
			t.FindChild("Lb_des").GetComponent<UILabel>().text = info.Name;
		}
	}
	
	/// <summary>
	/// Same state rules as ConfigTitleInfo, but it first deactivates all three markers and
	/// re-activates the price block. This lets it run again after the title level changes.
	/// </summary>
	private void ConfigTitleState(Transform list,int startIndex = 0)
	{
		for(int i=0;i<list.childCount;i++)
		{
			Transform t = list.GetChild(i);
			
			t.FindChild("Sp_locked").gameObject.SetActive(false);
			t.FindChild("Sp_current").gameObject.SetActive(false);
			t.FindChild("Sp_unLock").gameObject.SetActive(false);
			
			if(i+startIndex < GameInfo.GetTitleLevel()-1)
			{
				t.FindChild("Sp_locked").gameObject.SetActive(true);
			}
			else if(i+startIndex == GameInfo.GetTitleLevel()-1)
			{
				t.FindChild("Sp_current").gameObject.SetActive(true);
			}
			else
			{
				if(i+startIndex == GameInfo.GetTitleLevel())
				{
					UILabel lbPrice = t.FindChild("Sp_unLock").FindChild("Sp_dec").FindChild("Sp_diamond").FindChild("Sp_price").GetComponent<UILabel>();
					lbPrice.text = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(i + startIndex + 1, PlayerTitleInfoManager.PlayerTitleInfoType.ID).Number + string.Empty;
					t.FindChild("Sp_unLock").FindChild("Sp_dec").gameObject.SetActive(true);
				}
				else
				{
					t.FindChild("Sp_unLock").FindChild("Sp_dec").gameObject.SetActive(false);
				}
				t.FindChild("Sp_unLock").gameObject.SetActive(true);
			}
		}
	}
	
	private void OnEnable()
	{	
		// OnEnable runs before Start on the first activation, so the label is found here and ready
		// before any purchase.
		bottleNum = sharePanel.transform.FindChild("Bottle").GetComponentInChildren<UILabel>();
		bottleNum.text = GameInfo.GetGameClips().ToString();
		
		// Tween group 0 is used as the show animation here and for the other panels below; group 1
		// is played when buyFailPanel closes.
		PlayTweenGroup(gameObject,0);
	}
	
	private void OnClickBuyFail(GameObject go)
	{
		if(go.name == "BuyFail_Panel")
		{
			// Disabling the collider closes the prompt and re-allows confirm clicks, since
			// OnClickConfirm treats an enabled collider as the prompt being open.
			PlayTweenGroup(buyFailPanel,1);
			buyFailPanel.GetComponent<BoxCollider>().enabled = false;
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}
	}
	
	private void OnClickChengHao(GameObject go)
	{
		// 抗连击
		if(!isCanTouch)
			return;
		if(go.name == "ChengHao_Panel")
		{
			// Closing the reward panel moves the tutorial from step 5 to 6. ShowBgInfo then adds
			// the back-button marker for step 6.
			if(GameInfo.GetTeachStep() == 5)
			{
				GameInfo.SetTeachStep(6);
			}
			chengHaoPanel.SetActive(false);
			ShowBgInfo();
			// The rows are re-evaluated because ConfirmTitleInfo has already raised the title
			// level.
			ConfigTitleState(levelTrans);
			ConfigTitleState(level2Trans,4);
			isHide = false;
			getTitleFxTrans.gameObject.SetActive(false);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}
	}
	
	private void OnClickConfirm(GameObject go)
	{
		// An enabled collider on buyFailPanel marks the "not enough currency" prompt as open, and
		// confirm clicks are ignored until it is dismissed; once the title is bought they are
		// ignored until the title panel takes over.
		if(buyFailPanel.GetComponent<BoxCollider>().enabled || levelNo != GameInfo.GetTitleLevel()+1)
		{
			return;	
		}
		if(go.name == "YellowButton_mui")
		{
			// During tutorial step 5 the player cannot back out with the yellow button and must
			// buy.
			if(GameInfo.GetTeachStep() == 5)
			{
				return;
			}
			ConfirmPanel.SetActive(false);
			ShowBgInfo();
			isHide = false;
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}
		else if(go.name == "GreenButton_mui")
		{
			//不够钱则提示去买
			if(ConfirmTitleInfo())
			{
				isCanTouch = false;
				Invoke(delegate{isCanTouch = true;},3f);
				
				// This must follow ConfirmTitleInfo, because the reward lists are read for the
				// title level it just stored.
				SetGetMotorFashionInfo();
				getTitleFxTrans.gameObject.SetActive(true);
				ParticleSystem[] ps = getTitleFxTrans.GetComponentsInChildren<ParticleSystem>();
				foreach(ParticleSystem p in ps)
				{
					p.Play();
				}
				// The grid stays off while old items are destroyed and clones are added.
				// WaitConfirmEffect re-enables it after fxDuration, once Unity's deferred Destroy
				// has removed the old children.
				chengHaoPanel.transform.FindChild("GetItem").GetComponent<MUIGrid>().enabled = false;
				Invoke(WaitConfirmEffect,fxDuration);
				PlayTweenGroup(getTitleFxTrans.gameObject,0);
				if(GameInfo.GetTeachStep() == 5)
				{
					Destroy(ConfirmPanel.transform.FindChild("GreenButton_mui").FindChild("TeachSelectPanel").gameObject);	
				}
			}
			else
			{
				buyFailPanel.SetActive(true);
				buyFailPanel.GetComponent<BoxCollider>().enabled = true;
				PlayTweenGroup(buyFailPanel,0);
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the reward grid from the template child "Sprite01". Bikes come first and use sprite
	/// "CM_moto"+ID; fashions follow and use the bare ID as sprite name. Example: 2 bikes and 1
	/// fashion give Sprite01 and Sprite02 for bikes and Sprite03 for the fashion. If both lists are
	/// empty, Sprite01 keeps its previous sprite.
	/// </summary>
	private void SetGetMotorFashionInfo()
	{
		Transform getItem = chengHaoPanel.transform.FindChild("GetItem");
		// Destroy is deferred to the end of the frame, so childCount stays stable while this loop
		// runs.
		for(int i=0;i<getItem.childCount;i++)
		{
			if(getItem.GetChild(i).name != "Sprite01")
			{
				Destroy(getItem.GetChild(i).gameObject);
			}
		}
		GameObject itemObj = getItem.FindChild("Sprite01").gameObject;
		List<Bike> bikeList = BikeManager.GetInstance().getBikeList(GameInfo.GetTitleLevel(),BikeManager.BikeType.level);
		for(int i=0;i<bikeList.Count;i++)
		{
			Bike b = bikeList[i];
			if(i == 0)
			{
				itemObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "CM_moto"+b.ID;
				AddUIClickListener(itemObj,true);
				continue;
			}
			GameObject g = GameObject.Instantiate(itemObj);
			g.transform.parent = chengHaoPanel.transform.FindChild("GetItem");
			g.transform.localPosition = Vector3.zero;
			g.transform.localScale = Vector3.one;
			g.name = "Sprite0"+(i+1);
			g.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "CM_moto"+b.ID;
			AddUIClickListener(g,true);
		}
		
		List<Fashion> fashionList = FashionManager.GetInstance().getFashionList(GameInfo.GetTitleLevel(), FashionManager.FashionType.level);
		for (int i = 0; i < fashionList.Count; i++)
		{
			Fashion f = fashionList[i];
			// The template is reused for the first fashion only when no bike already claimed it.
			if (i == 0 && bikeList.Count == 0)
			{
				itemObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "" + f.ID;
				AddUIClickListener(itemObj,true);
				continue;
			}
			GameObject g = GameObject.Instantiate(itemObj);
			g.transform.parent = chengHaoPanel.transform.FindChild("GetItem");
			g.transform.localPosition = Vector3.zero;
			g.transform.localScale = Vector3.one;
			g.name = "Sprite0"+(bikeList.Count+i+1);
			g.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "" + f.ID;
			AddUIClickListener(g,true);	
		}
	}
	
	
	private void WaitConfirmEffect()
	{
				ConfirmPanel.SetActive(false);
				chengHaoPanel.SetActive(true);
				chengHaoPanel.transform.FindChild("GetItem").GetComponent<MUIGrid>().enabled = true;
				PlayTweenGroup(chengHaoPanel.transform.FindChild("ChengHao_lb").gameObject,0);
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.getLevel);
	}
	
	protected override void OnUIClickHandler (GameObject go)
	{
		if(isHide)
		{
			// Names longer than 7 characters, such as "Sprite01", pass this check; shorter names
			// never match the prefix.
			string prefix = go.name.Length>7?go.name.Substring(0,7):string.Empty;
			if(prefix == "Sprite0")
			{
				// Reward items can only be opened once the tutorial step is 0.
				if(GameInfo.GetTeachStep() != 0 )
				{
					return;
				}
				string title = go.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName;
				StagePanel.GetComponent<StageUIController>().UpdatePlayerTitle();
				GameObject bikePanelGo = transform.parent.FindChild("SelectBikePanel").gameObject;
				bikePanelGo.SetActive(true);
				manGo.SetActive(true);
				
				if(title.Contains("CM_moto"))
				{
					// Substring(7) strips "CM_moto", and the ID is grouped in sixes. For example
					// "CM_moto14" gives (14-1)/6 = 2. Fashion IDs on the else branch are grouped
					// the same way.
					int index = (int.Parse(title.Substring(7))-1)/6;
					// The bike panel call and this panel's deactivation are scheduled with zero
					// delay rather than run inline.
					Invoke(delegate{
						bikePanelGo.GetComponent<BikeUIController>().ShowMotorUI(index);
						gameObject.SetActive(false);}
						,0);
				}
				else
				{
					int index = (int.Parse(title)-1)/6;
					Invoke(delegate{
						bikePanelGo.GetComponent<BikeUIController>().ShowFashionUI(index);
						gameObject.SetActive(false);
					},0);
				}
				
				chengHaoPanel.SetActive(false);
				ShowBgInfo();
				ConfigTitleState(levelTrans);
				ConfigTitleState(level2Trans,4);
				isHide = false;
				getTitleFxTrans.gameObject.SetActive(false);
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}
		}
		else
		{		
			//判断谁点击
			string prefix = go.name.Length>5?go.name.Substring(0,5):string.Empty;
			if(go.name == "BackButton")
			{
				if(GameInfo.GetTeachStep() == 5)
				{
					return;
				}
				// At step 6 the back-button marker added by ShowBgInfo is removed when the player
				// leaves.
				if(GameInfo.GetTeachStep() == 6)
				{
					Destroy(transform.FindChild("BackButton").FindChild("TeachSelectPanel").gameObject);
				}
				gameObject.SetActive(false);
				SceneController.GetInstance().PreGo.SetActive(true);
				StagePanel.GetComponent<StageUIController>().UpdatePlayerTitle();
				manGo.SetActive(true);
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
			}
			else if(prefix == "level")
			{
				levelNo = int.Parse(go.name.Substring(5));
				int titleLevel = GameInfo.GetTitleLevel();
				
				//可以购买这个层级的称号
				if(levelNo == titleLevel+1)
				{
					PlayerTitleInfo tInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(levelNo,PlayerTitleInfoManager.PlayerTitleInfoType.ID);
					int price = tInfo.Number;
					ConfirmPanel.SetActive(true);
					
					UISprite iconSp = ConfirmPanel.transform.FindChild("Texture").FindChild("Sp_icon").GetComponent<UISprite>();
					iconSp.spriteName = "Cm_HZico_"+levelNo;
					ConfirmPanel.transform.FindChild("GreenButton_mui").FindChild("Label01").GetComponent<UILabel>().text = price + string.Empty;
					ConfirmPanel.transform.FindChild("go_info02").FindChild("Label").GetComponent<UILabel>().text = tInfo.Name+DialogueManager.GetInstance().getDialogue(18, DialogueManager.DialogueType.ID).content;
					PlayTweenGroup(ConfirmPanel,0);
					HideBgInfo();
					isHide = true;
					if(GameInfo.GetTeachStep() == 5)
					{
						Destroy(go.transform.FindChild("TeachSelectPanel").gameObject);
						// After the row's marker is removed, ShowTeach moves it to the green
						// button half a second later.
						Invoke("ShowTeach",0.5f);
					}
					AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
				}
				else
				{
					Debug.Log("已经购买或还不可开启此称号");
					AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.disable);
				}
			}
		}
	}
	
	private void ShowTeach()
	{
		GameObject refer = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
		GameObject teachPanel = GameObject.Instantiate(refer);
		teachPanel.transform.parent = ConfirmPanel.transform.FindChild("GreenButton_mui");
		teachPanel.transform.localPosition = Vector3.zero;
		teachPanel.transform.localScale = Vector3.one;
		teachPanel.name = "TeachSelectPanel";
		teachPanel.SetActive(true);
		teachPanel.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1f;
	}
	
	/// <summary>
	/// Hides the rows, back button, background and share panel while a confirm or reward panel is
	/// up. ShowBgInfo undoes this.
	/// </summary>
	private void HideBgInfo()
	{
		levelTrans.gameObject.SetActive(false);
		level2Trans.gameObject.SetActive(false);
		transform.FindChild("BackButton").gameObject.SetActive(false);
		transform.FindChild("Bg").gameObject.SetActive(false);
		sharePanel.SetActive(false);
	}
	
	private void ShowBgInfo()
	{
		levelTrans.gameObject.SetActive(true);
		level2Trans.gameObject.SetActive(true);
		transform.FindChild("BackButton").gameObject.SetActive(true);
		transform.FindChild("Bg").gameObject.SetActive(true);
		sharePanel.SetActive(true);
		
		//称号界面教学
		if(GameInfo.GetTeachStep() == 6 && transform.FindChild("BackButton").FindChild("TeachSelectPanel") == null)
		{
			GameObject refer = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
			GameObject teachPanel = GameObject.Instantiate(refer);
			teachPanel.transform.parent = transform.FindChild("BackButton");
			teachPanel.transform.localPosition = Vector3.zero;
			teachPanel.transform.localScale = Vector3.one;
			teachPanel.name = "TeachSelectPanel";
			teachPanel.SetActive(true);
			teachPanel.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0.6f;
		}
	}
	
	/// <summary>
	/// Returns true only when the clip count covers the price of title levelNo; otherwise nothing
	/// changes. Example: 50 clips and a price of 30 leave 20, and a price of exactly 50 is also
	/// accepted. On success it stores the new title level and fills chengHaoPanel's name label and
	/// icon "Cm_HZico_"+levelNo.
	/// </summary>
	private bool ConfirmTitleInfo()
	{
		bool isSucc = false;
		PlayerTitleInfo tInfo = PlayerTitleInfoManager.GetInstance().getPlayerTitleInfo(levelNo,PlayerTitleInfoManager.PlayerTitleInfoType.ID);
		int price = tInfo.Number;
		if(GameInfo.GetGameClips() - price >= 0)
		{
			GameInfo.SetTitleLevel(levelNo);
			GameInfo.SetGameClips(GameInfo.GetGameClips()-price);
			bottleNum.text = GameInfo.GetGameClips().ToString();
			//确认称号
			UILabel lb = chengHaoPanel.transform.FindChild("ChengHao_lb").FindChild("Sp_light").FindChild("ChengHao_lb").GetComponent<UILabel>();
			lb.text = tInfo.Name+DialogueManager.GetInstance().getDialogue(18, DialogueManager.DialogueType.ID).content;
			UISprite chSp = chengHaoPanel.transform.FindChild("ChengHaoBG").FindChild("Sp_icon").GetComponent<UISprite>();
			chSp.spriteName = "Cm_HZico_"+levelNo;
			isSucc = true;
		}
		return isSucc;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
