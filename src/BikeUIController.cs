/*
 * Drives a bike-and-outfit selection screen. Each tapped item previews on the player and sets the
 * shared green/yellow button to Use, Buy or Lock. Three paged lists per mode (ids 1–6, 7–12,
 * 13–18) are scanned each time a mode opens, to mark the equipped item and the bought and locked
 * states from GameInfo. Clicks all route through one handler that keeps several gates: a shake in
 * progress, a pending player change, the modal buy-fail panel and tutorial steps 6–8. Purchases
 * deduct the stored clip count and write it back to GameInfo. Start needs the container transforms
 * that OnEnable fills in, so OnEnable must run first.
 */
using UnityEngine;

public class BikeUIController : BaseUIController
{
	/// <summary>
	/// Preview target: clicks call ChangeMotor/ChangeFashion on it, and its onChangeEnd event is
	/// what re-enables clicking after isCanClick was cleared.
	/// </summary>
	public ChangeMan currentPlayer;
	public GameObject StagePanel;
	public GameObject sharePanel;
	/// <summary>
	/// The enabled state of this panel's BoxCollider doubles as a modal flag: while it is on, the
	/// click handler ignores everything except a click on the panel itself.
	/// </summary>
	public GameObject buyFailPanel;

	/// <summary>
	/// Found in OnEnable on first enable; Start and every list scan depend on them being set
	/// already.
	/// </summary>
	private Transform bikeContainerTrans;
	private Transform fashionContainerTrans;

	/// <summary>
	/// One page each of the bike and outfit lists. Only one per mode is active at a time, chosen by
	/// pageNo.
	/// </summary>
	private GameObject selectBikeList;
	private GameObject selectBikeList2;
	private GameObject selectBikeList3;
	private GameObject selectFashinList;
	private GameObject selectFashinList2;
	private GameObject selectFashinList3;

	/// <summary>
	/// The item last clicked, or the equipped item after a list scan. Its name carries the
	/// two-digit id read back with Substring(6,2).
	/// </summary>
	private GameObject clickMotorGo;
	/// <summary>
	/// Non-null while a locked item's overlay shake is playing; every click is dropped until
	/// NullCheckHuiGo clears it.
	/// </summary>
	private GameObject checkHuiGo;

	private UILabel useBtLabel;
	private UILabel unUseBtLabel;

	private UILabel bottleNum;
	private UILabel pageLabel;

	private UISprite useBtSp;

	private BikeManager mBikeMg;
	private FashionManager mFashionMg;

	/// <summary>
	/// Local copy of the clip balance, reloaded from GameInfo in Start and OnEnable. Purchases
	/// subtract from it and then write it back.
	/// </summary>
	private int totalNum;
	/// <summary>
	/// Zero-based page index (0..2) for the active list. The "n/3" label shows pageNo+1.
	/// </summary>
	private int pageNo;
	/// <summary>
	/// Name of the bike or outfit last previewed; one slot is shared by both modes. A null value
	/// makes the next item click always request a change, because Equals(null) is false.
	/// </summary>
	private string preSpineName;
	/// <summary>
	/// Set only by CheckHaveBuyMotor/CheckHaveBuyFashion; the UseButton branch switches on it.
	/// </summary>
	private UseType mUseType; 
	private MotorOrFashion mMotorOrFashion;

	/// <summary>
	/// False between a ChangeMotor/ChangeFashion request and currentPlayer's onChangeEnd callback.
	/// </summary>
	private bool isCanClick;
	/// <summary>
	/// Turns true when the tutorial's id-2 item is clicked during steps 6/7; this allows the
	/// UseButton afterwards and blocks a second item click.
	/// </summary>
	private bool isTeachClick;

    /// <summary>
    /// Unity runs OnEnable before Start on the first enable, so bikeContainerTrans and
    /// fashionContainerTrans are already set here, while clickMotorGo is still null then.
    /// </summary>
    void Start(){
		isCanClick = true;
		currentPlayer.onChangeEnd += OnChangeEnd;

		//初始化显示默认第一页
		pageNo = 0;
		PreLoadFashionMotorRes(0);

		// The page lists must be resolved before InitBikeListInfo and before any paging, because
		// those index them directly.
		selectBikeList = bikeContainerTrans.FindChild("SelectBikeList").gameObject;
		selectBikeList2 = bikeContainerTrans.FindChild("SelectBikeList2").gameObject;
		selectBikeList3 = bikeContainerTrans.FindChild("SelectBikeList3").gameObject;
		selectFashinList = fashionContainerTrans.FindChild("SelectFashionList").gameObject;
		selectFashinList2 = fashionContainerTrans.FindChild("SelectFashionList2").gameObject;
		selectFashinList3 = fashionContainerTrans.FindChild("SelectFashionList3").gameObject;

		mBikeMg = BikeManager.GetInstance();
		mFashionMg = FashionManager.GetInstance();

		// The same value is reloaded in OnEnable, which keeps the balance fresh on every reopen.
		totalNum = GameInfo.GetGameClips();

		GameObject backBt =transform.FindChild("BackButton").gameObject;
		AddUIClickListener(backBt);

		GameObject useBt = transform.FindChild("GreenButton_mui").FindChild("UseButton").gameObject;
		AddUIClickListener(useBt);
		useBtLabel = useBt.GetComponent<UILabel>();

		useBtSp = transform.FindChild("GreenButton_mui").FindChild("Sp_button").GetComponent<UISprite>();

		unUseBtLabel = transform.FindChild("YellowButton_mui").FindChild("UseButton").GetComponent<UILabel>();

		pageLabel = transform.FindChild("Lb_pageNum").GetComponent<UILabel>();
		
		GameObject leftBt = transform.FindChild("Arrow").FindChild("Left").gameObject;
		GameObject rightBt = transform.FindChild("Arrow").FindChild("Right").gameObject;
		AddUIClickListener(leftBt);
		AddUIClickListener(rightBt);

		AddUIClickListener(transform.FindChild("MotoBt").gameObject);
		AddUIClickListener(transform.FindChild("FashionBt").gameObject);

		// Registers the panel itself so a click on it reaches OnUIClickHandler as "BuyFail_Panel"
		// and closes it.
		AddUIClickListener(buyFailPanel,false);

		buyFailPanel.transform.FindChild("lb").GetComponent<UILabel>().text = DialogueManager.
			GetInstance().getDialogue<int>(40,DialogueManager.DialogueType.ID).content;

		//初始化摩托车列表信息
		InitBikeListInfo();

		// The mode is set after the scan; InitBikeListInfo does not read it.
		mMotorOrFashion = MotorOrFashion.Motor;

		//保存点击时之前选中的摩托车
		preSpineName = GameInfo.GetBikeInfo();

		//驾驶引导
		if(GameInfo.GetTeachStep() == 6 || GameInfo.GetTeachStep() == 7){
			// Child 1 of the first bike list is item id 2 (index 1 + base id 1), the only item the
			// click handler accepts during tutorial steps 6 and 7.
			GameObject teachSelectPanel = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
			GameObject teach = Instantiate(teachSelectPanel);
			teach.transform.parent = selectBikeList.transform.GetChild(1);
			teach.transform.localPosition = Vector3.zero;
			teach.transform.localScale = Vector3.one;
			teach.name = "TeachSelectPanel";
			teach.SetActive(true);

			teach.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0.6f;
		}
    }

	/// <summary>
	/// Clones a template under parent at zero offset and unit scale, keeping the template's name so
	/// later FindChild("lv")/("huang") lookups find the copy.
	/// </summary>
	void SetBikeItemInfo(Transform parent,GameObject copy){
		GameObject go = Instantiate(copy);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.name = copy.name;
	}

	/// <summary>
	/// Runs on every reopen, always starting in bike mode with the bike container shown. It clears
	/// preSpineName so the first click on any item requests a preview change.
	/// </summary>
	void OnEnable(){
		preSpineName = null;

		// The transforms are looked up once and cached; later enables reuse them.
		if(bikeContainerTrans == null){
			bikeContainerTrans = transform.FindChild("BikeContainer");
		}
		if(fashionContainerTrans == null){
			fashionContainerTrans = transform.FindChild("FashionContainer");
		}

		bikeContainerTrans.gameObject.SetActive(true);
		fashionContainerTrans.gameObject.SetActive(false);

		// Leaving from the outfit list leaves clickMotorGo on an outfit, so it is put back on the
		// equipped bike.
		if(mMotorOrFashion == MotorOrFashion.Fashion){
			InitBikeListInfo();
		}
		mMotorOrFashion = MotorOrFashion.Motor;

		// The balance label is re-read from GameInfo every time the screen opens, so spending done
		// elsewhere shows up.
		bottleNum = sharePanel.transform.FindChild("Bottle").FindChild("Label").GetComponent<UILabel>();
		bottleNum.text = GameInfo.GetGameClips().ToString();
		totalNum = GameInfo.GetGameClips();

		PlayTweenGroup(gameObject);

		//显示已经选中的按钮状态
		if(clickMotorGo){
			// On the first enable clickMotorGo is null, so this block, which needs mBikeMg from
			// Start, is skipped. After that it refreshes the button for the remembered item; a
			// name like "Sprite07" yields id 7.
			int id = int.Parse(clickMotorGo.name.Substring(6,2));
			Bike bike = mBikeMg.getBike<int>(id,BikeManager.BikeType.ID);
			CheckHaveBuyMotor(bike);
			HideFixIcon();
		}

		SceneController.GetInstance().PreGo = gameObject;
	}

	//初始化摩托车列表检测信息
	void InitBikeListInfo(){
		// Templates for the unselected (lv) and selected (huang) overlays, cloned into every item
		// that does not have them yet.
		GameObject lv = bikeContainerTrans.FindChild("TweenGroup").FindChild("lv").gameObject;
		GameObject huang = bikeContainerTrans.FindChild("TweenGroup").FindChild("huang").gameObject;
		
		// Page j starts at base id 1, 7 or 13. Child i maps to id i+base, so the third child (i=2)
		// of the second list is bike 9.
		for(int j=0;j<3;j++){
			Transform containerTrans = null;
			int bikeId = 1;
			if(j==0){
				containerTrans = selectBikeList.transform;
				bikeId = 1;
			}else if(j==1){
				containerTrans = selectBikeList2.transform;
				bikeId = 7;
			}else if(j==2){
				containerTrans = selectBikeList3.transform;
				bikeId = 13;
			}

			// The loop bound is the child count, so the number of items per page comes from the
			// scene, not from the base ids.
			for(int i=0;i<containerTrans.childCount;i++){
				Bike mBike = mBikeMg.getBike<int>(i+bikeId,BikeManager.BikeType.ID);

				Transform mTran = containerTrans.GetChild(i).FindChild("Go_bike");

				//向Boomute_UnitSelectPrefab下添加状态预设
				if(mTran.FindChild("lv") == null){
					// The FindChild("lv") check above makes this run only on the first scan;
					// repeat calls reuse the copies already made.
					SetBikeItemInfo(mTran,lv);
					SetBikeItemInfo(mTran,huang);
				}

				//找到按钮
				Transform childTrans = containerTrans.GetChild(i);

				//初始化默认选中的摩托车
				if(mBike.spineName.Equals(GameInfo.GetBikeInfo())){
					// Hides the green overlay and shows the yellow one on the equipped bike, then
					// SetMotorForUse re-saves the same name and plays Check2Fix on it.
					childTrans.FindChild("Go_bike").FindChild("lv").GetComponent<UIWidget>().alpha= 0;
					childTrans.FindChild("Go_bike").FindChild("huang").GetComponent<UIWidget>().alpha = 1;

					SetMotorForUse(childTrans , mBike.spineName);

					clickMotorGo = childTrans.gameObject;

					CheckHaveBuyMotor(mBike);
					// Across the file, a nonzero local y of "huang" is read as "this item is the
					// one in use". The button then gets dialogue 22 on a black sprite in place of
					// the Use text set just above.
					if(clickMotorGo.transform.FindChild("Go_bike").FindChild("huang").localPosition.y!=0){
						useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(22,DialogueManager.DialogueType.ID).content;
						useBtSp.color = Color.black;
					}
				}

				// Called on every scan, including repeat scans from ShowMotorUI and OnEnable.
				AddUIClickListener(childTrans.gameObject);

				//初始化Lock状态:根据状态显示或者隐藏锁状态 
				if(GameInfo.GetIsBuyBike(mBike.spineName) == 1){
					childTrans.FindChild("hui").gameObject.SetActive(false);
				}else{
					childTrans.FindChild("hui").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Mirrors InitBikeListInfo for outfits. It reads the equipped name from GetFashionInfo and
	/// ownership from GetIsBuyFashion, and leaves clickMotorGo on the equipped outfit.
	/// </summary>
	void InitFashionListInfo(){
		// The overlay templates come from the bike container's TweenGroup, so both modes share the
		// same lv/huang prefabs.
		GameObject lv = bikeContainerTrans.FindChild("TweenGroup").FindChild("lv").gameObject;
		GameObject huang = bikeContainerTrans.FindChild("TweenGroup").FindChild("huang").gameObject;
		
		for(int j=0;j<3;j++){
			Transform containerTrans = null;
			int fashionId = 1;
			if(j==0){
				containerTrans = selectFashinList.transform;
				fashionId = 1;
			}else if(j==1){
				containerTrans = selectFashinList2.transform;
				fashionId = 7;
			}else if(j==2){
				containerTrans = selectFashinList3.transform;
				fashionId = 13;
			}
			
			for(int i=0;i<containerTrans.childCount;i++){
				Fashion mFashion = mFashionMg.getFashion<int>(i+fashionId,FashionManager.FashionType.ID);
				
				Transform mTran = containerTrans.GetChild(i).FindChild("Go_bike");
				
				//向Boomute_UnitSelectPrefab下添加状态预设
				if(mTran.FindChild("lv") == null){
					SetBikeItemInfo(mTran,lv);
					SetBikeItemInfo(mTran,huang);
				}
				
				//找到按钮
				Transform childTrans = containerTrans.GetChild(i);
				
				//初始化默认选中的摩托车
				if(mFashion.fashionName.Equals(GameInfo.GetFashionInfo())){
					childTrans.FindChild("Go_bike").FindChild("lv").GetComponent<UIWidget>().alpha= 0;
					childTrans.FindChild("Go_bike").FindChild("huang").GetComponent<UIWidget>().alpha = 1;
					
					SetFashionForUse(childTrans , mFashion.fashionName);
					
					clickMotorGo = childTrans.gameObject;
					
					CheckHaveBuyFashion(mFashion);
					if(clickMotorGo.transform.FindChild("Go_bike").FindChild("huang").localPosition.y!=0){
						useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(22,DialogueManager.DialogueType.ID).content;
						useBtSp.color = Color.black;
					}
				}
				
				AddUIClickListener(childTrans.gameObject);
				
				//初始化Lock状态:根据状态显示或者隐藏锁状态 
				if(GameInfo.GetIsBuyFashion(mFashion.fashionName) == 1){
					childTrans.FindChild("hui").gameObject.SetActive(false);
				}else{
					childTrans.FindChild("hui").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Second half of the locked-item shake: 0.2 s after the forward tween this plays it back, and
	/// 0.2 s later NullCheckHuiGo reopens clicks. Input is blocked for about 0.4 s in total.
	/// </summary>
	void PlayReverseTween(){
		PlayReverseTweenGroup(checkHuiGo,1);
		Invoke("NullCheckHuiGo",0.2f);
	}

	/// <summary>
	/// Clears the shake gate; until then OnUIClickHandler returns on its first check.
	/// </summary>
	void NullCheckHuiGo(){
		checkHuiGo = null;
	}

	/// <summary>
	/// Subscribed in Start to currentPlayer.onChangeEnd; it lifts the isCanClick gate that an item
	/// click set.
	/// </summary>
	void OnChangeEnd(){
		isCanClick = true;
	}

	/// <summary>
	/// Single entry point for every registered button. Objects are told apart by name:
	/// "Sprite"+two-digit id for list items, plus fixed names for the other buttons. The early
	/// returns keep a running shake, a pending change or the modal fail panel from letting other
	/// actions through.
	/// </summary>
	protected override void OnUIClickHandler(GameObject go){
		if(checkHuiGo != null){
			return;
		}

		if(!isCanClick){
			return;
		}

		//购买界面所有点击都是无效的捕获All Panel
		if(buyFailPanel.GetComponent<BoxCollider>().enabled == true){
			// Closing the panel falls through to the name checks, but "BuyFail_Panel" matches none
			// of them, so nothing else happens on that click.
			if(go.name == "BuyFail_Panel"){
				PlayTweenGroup(buyFailPanel,1);
				buyFailPanel.GetComponent<BoxCollider>().enabled = false;
			}else{
				return;
			}
		}

		// Only names longer than six characters are cut to their first six; a name exactly
		// "Sprite" becomes empty and is not treated as an item.
		string name = go.name.Length > 6 ? go.name.Substring(0,6) : string .Empty;
		if(name == "Sprite"){
			//引导来判断编号为02的摩托车按钮
			int id = int.Parse(go.name.Substring(6,2));
			// At step 8 the tutorial has moved on to the back button, so list items are frozen.
			if(GameInfo.GetTeachStep() == 8){
				return;
			}
			// During steps 6–7 only bike 02 is clickable, and only once. The tutorial marker then
			// moves from the item to the Use button.
			if(GameInfo.GetTeachStep() == 6 || GameInfo.GetTeachStep() == 7 ){
				if(id != 2){
					return;
				}
				if(isTeachClick){
					return;
				}
				isTeachClick = true;

				// The marker removed here is the one Start parented under item id 2, which is the
				// only go that reaches this line.
				Destroy(go.transform.FindChild("TeachSelectPanel").gameObject);
				GameObject teachSelectPanel = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
				GameObject teach = Instantiate(teachSelectPanel);
				teach.transform.parent = transform.FindChild("GreenButton_mui").FindChild("UseButton");
				teach.transform.localPosition = Vector3.zero;
				teach.transform.localScale = Vector3.one;
				teach.name = "TeachSelectPanel";
				teach.SetActive(true);
				
				teach.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 1f;
			}

			//每次为了保险起见hide掉
			HideFixIcon();

			//还原点击之前选中的摩托车状态
			if(clickMotorGo.transform.FindChild("Go_bike").FindChild("huang").localPosition.y == 0 && !clickMotorGo.transform.FindChild("hui").gameObject.activeSelf){
				// Deselects the previous item only if it is neither equipped (huang y nonzero) nor
				// locked (hui active); equipped and locked items keep their look.
				PlayTweenGroup(clickMotorGo,(int)AnimationType.Check2Uncheck);
			}
			//将当前点击的摩托车状态
			if(go.transform.FindChild("Go_bike").FindChild("huang").localPosition.y == 0 && !go.transform.FindChild("hui").gameObject.activeSelf)
			{
				// Same rule for the new item: only an unequipped, unlocked item plays the select
				// tween.
				PlayTweenGroup(go,(int)AnimationType.Uncheck2Check);
			}

			// A locked item shakes its lock overlay and plays the disabled sound, but the preview
			// and button update below still run.
			if(go.transform.FindChild("hui").gameObject.activeSelf){
				PlayForwardTweenGroup(go.transform.FindChild("hui").gameObject,1);
				Invoke("PlayReverseTween",0.2f);
				checkHuiGo = go.transform.FindChild("hui").gameObject;

				//禁用播放声音
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.disable);
			}else
				AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.useMotor);
				
			// The preview change is requested only when the name differs from the last one.
			// isCanClick stays false until currentPlayer reports onChangeEnd, and ChangeMotor gets
			// both the new and the previous name.
			if(MotorOrFashion.Motor == mMotorOrFashion){
				Bike mBike = mBikeMg.getBike<int>(id,BikeManager.BikeType.ID);

				if(!mBike.spineName.Equals(preSpineName)){
					isCanClick = false;
					currentPlayer.ChangeMotor(mBike.spineName,preSpineName);
				}

				//检查是否解锁
				CheckHaveBuyMotor(mBike);

				// Recorded after the change request so the next click compares against this item.
				preSpineName = mBike.spineName;
			}else{
				Fashion mFashion = mFashionMg.getFashion<int>(id,FashionManager.FashionType.ID);
				
				if(!mFashion.fashionName.Equals(preSpineName)){
					isCanClick = false;
					currentPlayer.ChangeFashion(mFashion.fashionName,preSpineName);
				}
				
				//检查是否解锁
				CheckHaveBuyFashion(mFashion);
				
				preSpineName = mFashion.fashionName;
			}

			//为了正常运行切换
			if(go.transform.FindChild("Go_bike").FindChild("huang").localPosition.y != 0){
				// Runs after CheckHaveBuy*, which has just written the Use text; for the equipped
				// item that text is replaced by dialogue 22 on a black sprite.
				useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(22,DialogueManager.DialogueType.ID).content;
				useBtSp.color = Color.black;
			}

			// Updated only now, after the code above has used it as the previous item.
			clickMotorGo = go;

			//动态添加禁用状态
			if(mUseType == UseType.Lock){
				// The "jinyong" child marks the selected item as locked by level. HideFixIcon
				// clears it on all items before the next selection.
				go.transform.FindChild("jinyong").gameObject.SetActive(true);
			}else{
				go.transform.FindChild("jinyong").gameObject.SetActive(false);
			}
		}else if(go.name == "BackButton"){
			// Leaving is blocked during steps 6–7 but allowed at step 8, when the tutorial marker
			// sits on this button.
			if(GameInfo.GetTeachStep() == 6 || GameInfo.GetTeachStep() == 7){
				return;
			}
			// Hides this screen, shows the stage panel and snaps the player back with
			// ChangeMotorQuick, which drops any unbought preview.
			gameObject.SetActive(false);
			StagePanel.SetActive(true);
			currentPlayer.ChangeMotorQuick();
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}else if(go.name == "UseButton"){
			// At step 8 the Use button is inert. At steps 6–7 it works only after the id-2 item
			// has been clicked.
			if(GameInfo.GetTeachStep() == 8){
				return;
			}
			if(GameInfo.GetTeachStep() == 6 || GameInfo.GetTeachStep() == 7){
				if(!isTeachClick){
					return;
				}
			}
			//根据状态显示隐藏相应的页面
			int id = int.Parse(clickMotorGo.name.Substring(6,2));
			// Acts on clickMotorGo, not on go (the button), with the action picked from mUseType
			// as set by the last CheckHaveBuy* call.
			if(MotorOrFashion.Motor == mMotorOrFashion){
				Bike cBike = mBikeMg.getBike<int>(id,BikeManager.BikeType.ID);
				
				switch(mUseType){
				case UseType.Use:
					// At tutorial step 7 the bike is equipped without the "not already equipped"
					// check. The step then moves to 8 and the marker goes to the back button.
					if(GameInfo.GetTeachStep() == 7){
						ResetMotorState();
						SetMotorForUse(clickMotorGo.transform,cBike.spineName);
						useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(22,DialogueManager.DialogueType.ID).content;
						useBtSp.color = Color.black;
						currentPlayer.PlayUseEffect();
						AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
						GameInfo.SetTeachStep(8);
						
						// go is the UseButton here, so this destroys the marker that the item
						// click parented under it.
						Destroy(go.transform.FindChild("TeachSelectPanel").gameObject);
						GameObject teachSelectPanel = Resources.Load<GameObject>("Prefabs/TeachSelectPanel");
						GameObject teach = Instantiate(teachSelectPanel);
						teach.transform.parent = transform.FindChild("BackButton");
						teach.transform.localPosition = Vector3.zero;
						teach.transform.localScale = Vector3.one;
						teach.name = "TeachSelectPanel";
						teach.SetActive(true);
						
						teach.transform.GetChild(0).GetComponent<ParticleSystem>().startSize = 0.6f;
					}
					else{
						//只能点击未激活的
						if(clickMotorGo.transform.FindChild("Go_bike").FindChild("huang").localPosition.y == 0){
							// Clears the fixed state on every equipped item on all pages, then
							// fixes only this one, so exactly one item stays marked as in use.
							ResetMotorState();
							SetMotorForUse(clickMotorGo.transform,cBike.spineName);
							useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(22,DialogueManager.DialogueType.ID).content;
							useBtSp.color = Color.black;
							currentPlayer.PlayUseEffect();
							AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
						}
					}

					break;
				case UseType.Buy:
					// Step 6 unlocks the tutorial bike for free and moves to step 7.
					// CheckHaveBuyMotor then returns Use, because the bike is now bought, so the
					// next press takes the Use branch.
					if(GameInfo.GetTeachStep() == 6){
						GameInfo.SetTeachStep(7);

						//增加引导解锁摩托车
						GameInfo.SetIsBuyBike(cBike.spineName,1);

						//根据状态设置委状态
						UpdateBikeState();

						//检查是否解锁
						CheckHaveBuyMotor(cBike);

						PlayTweenGroup(clickMotorGo,(int)AnimationType.Uncheck2Check);
						currentPlayer.PlayBuyEffect();
						AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.getMotor);
					}
					else if(totalNum >= cBike.cost){
						// The balance is persisted and the label re-read from GameInfo. Example:
						// 500 clips and a cost of 300 leave 200. A cost of 600 would fail the
						// check and open the fail panel.
						totalNum -= cBike.cost;
						GameInfo.SetGameClips(totalNum);
						bottleNum.text = GameInfo.GetGameClips().ToString();

						//增加解锁摩托车
						GameInfo.SetIsBuyBike(cBike.spineName , 1);

						//根据状态设置委状态
						UpdateBikeState();

						//检查是否解除摩托车
						CheckHaveBuyMotor(cBike);
						PlayTweenGroup(clickMotorGo,(int)AnimationType.Uncheck2Check);
						currentPlayer.PlayBuyEffect();
						AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.getMotor);
					}else{
						// Enabling the collider turns on the modal gate at the top of
						// OnUIClickHandler until the panel itself is clicked.
						buyFailPanel.SetActive(true);
						buyFailPanel.GetComponent<BoxCollider>().enabled = true;
						PlayTweenGroup(buyFailPanel,0);
					}

					break;
				// Locked items do nothing here; the yellow button already shows the level needed.
				case UseType.Lock:
					break;
				}
			}else{
				Fashion cFashion = mFashionMg.getFashion<int>(id,FashionManager.FashionType.ID);
				switch(mUseType){
				case UseType.Use:
					//只能点击未激活的
					if(clickMotorGo.transform.FindChild("Go_bike").FindChild("huang").localPosition.y == 0){
						// Outfits have no tutorial case: equipping follows the same reset-then-fix
						// order as bikes and applies only to an outfit not already in use.
						ResetFashionState();
						SetFashionForUse(clickMotorGo.transform,cFashion.fashionName);
						useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(22,DialogueManager.DialogueType.ID).content;
						useBtSp.color = Color.black;
						currentPlayer.PlayUseEffect();
						AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
					}
					break;
				case UseType.Buy:
					// Uses the same balance and the same fail-panel path as bike purchases.
					if(totalNum >= cFashion.cost){
						totalNum -= cFashion.cost;
						GameInfo.SetGameClips(totalNum);
						bottleNum.text = GameInfo.GetGameClips().ToString();

						//增加解锁时装
						GameInfo.SetIsBuyFashion(cFashion.fashionName , 1);
						
						//根据状态设置委状态
						UpdateFashionState();
						
						//检查是否解除时装
						CheckHaveBuyFashion(cFashion);
						PlayTweenGroup(clickMotorGo,(int)AnimationType.Uncheck2Check);
						currentPlayer.PlayBuyEffect();
						AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.getMotor);
					}else{
						buyFailPanel.SetActive(true);
						buyFailPanel.GetComponent<BoxCollider>().enabled = true;
						PlayTweenGroup(buyFailPanel,0);
					}
					break;
				case UseType.Lock:
					break;
				}
			}

			// Plays for every UseButton press that passes the guards, whatever the outcome.
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}else if(go.name == "Left"){
			//引导
			if(GameInfo.GetTeachStep() >= 6 && GameInfo.GetTeachStep() <= 8){
				// Paging is disabled for the whole tutorial range 6–8.
				return;
			}
			// Pages 1 and 2 step back one page; on page 0 the page stays the same and only the
			// preload and sound run.
			if(pageNo == 1){
				pageLabel.text = "1/3";
				pageNo --;

				if(MotorOrFashion.Motor == mMotorOrFashion){
					selectBikeList.SetActive(true);
					selectBikeList2.SetActive(false);
					selectBikeList3.SetActive(false);
				}else{
					selectFashinList.SetActive(true);
					selectFashinList2.SetActive(false);
					selectFashinList3.SetActive(false);
				}
			}
			else if(pageNo == 2){
				pageLabel.text = "2/3";
				pageNo --;

				if(MotorOrFashion.Motor == mMotorOrFashion){
					selectBikeList.SetActive(false);
					selectBikeList2.SetActive(true);
					selectBikeList3.SetActive(false);
				}else{
					selectFashinList.SetActive(false);
					selectFashinList2.SetActive(true);
					selectFashinList3.SetActive(false);
				}
			}

			//预加载使用动态加载资源
			PreLoadFashionMotorRes(pageNo);

			// Plays even when the page did not change.
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}else if(go.name == "Right"){
			if(GameInfo.GetTeachStep() >= 6 && GameInfo.GetTeachStep() <= 8){
				return;
			}
			// Pages 0 and 1 step forward; on page 2 the page stays the same.
			if(pageNo == 0){
				pageLabel.text = "2/3";
				pageNo ++;

				if(MotorOrFashion.Motor == mMotorOrFashion){
					selectBikeList.SetActive(false);
					selectBikeList2.SetActive(true);
					selectBikeList3.SetActive(false);
				}else{
					selectFashinList.SetActive(false);
					selectFashinList2.SetActive(true);
					selectFashinList3.SetActive(false);
				}
			}else if(pageNo == 1){
				pageLabel.text = "3/3";
				pageNo ++;

				if(MotorOrFashion.Motor == mMotorOrFashion){
					selectBikeList.SetActive(false);
					selectBikeList2.SetActive(false);
					selectBikeList3.SetActive(true);
				}else{
					selectFashinList.SetActive(false);
					selectFashinList2.SetActive(false);
					selectFashinList3.SetActive(true);
				}
			}

			//预加载使用动态加载资源
			PreLoadFashionMotorRes(pageNo);

			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}else if(go.name == "MotoBt"){
			// Switching mode is also blocked during tutorial steps 6–8; both mode buttons always
			// open on the first page.
			if(GameInfo.GetTeachStep() >= 6 && GameInfo.GetTeachStep() <= 8){
				return;
			}
			ShowMotorUI(0);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}else if(go.name == "FashionBt"){
			if(GameInfo.GetTeachStep() >= 6 && GameInfo.GetTeachStep() <= 8){
				return;
			}
			ShowFashionUI(0);
			AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.common2);
		}
	}

	/// <summary>
	/// Loads Spine skeleton data by name for a group of ids and discards the returned asset; only
	/// the load itself is wanted. Page values other than 1, 2 or 3 load nothing.
	/// </summary>
	void PreLoadFashionMotorRes(int page){
		//预加载
		if(page == 1){
			// Argument 1 covers bikes and outfits 1–6, and argument 2 covers 7–12.
			for(int i=0;i<6;i++){
				//摩托车加载
				Resources.Load<SkeletonDataAsset>("SpineResource/Bike/"+mBikeMg.getBike<int>(i+1,BikeManager.BikeType.ID).bikeName+"_SkeletonData");
				//时装
				Resources.Load<SkeletonDataAsset>("SpineResource/Man/"+mFashionMg.getFashion<int>(i+1,FashionManager.FashionType.ID).fashionName+"_SkeletonData");
			}
		}else if(page == 2){
			for(int i=6;i<12;i++){
				//摩托车加载
				Resources.Load<SkeletonDataAsset>("SpineResource/Bike/"+mBikeMg.getBike<int>(i+1,BikeManager.BikeType.ID).bikeName+"_SkeletonData");
				//时装
				Resources.Load<SkeletonDataAsset>("SpineResource/Man/"+mFashionMg.getFashion<int>(i+1,FashionManager.FashionType.ID).fashionName+"_SkeletonData");
			}
		}else if(page == 3){
			// Argument 3 covers bikes 13–17 and outfits 13–14 only.
			for(int i=12;i<17;i++){
				//摩托车加载
				Resources.Load<SkeletonDataAsset>("SpineResource/Bike/"+mBikeMg.getBike<int>(i+1,BikeManager.BikeType.ID).bikeName+"_SkeletonData");
			}
			for(int i=12;i<14;i++){
				//时装
				Resources.Load<SkeletonDataAsset>("SpineResource/Man/"+mFashionMg.getFashion<int>(i+1,FashionManager.FashionType.ID).fashionName+"_SkeletonData");
			}
		}
	}

	/// <summary>
	/// Switches to bike mode on the given page (0..2; other values leave the page state as it was).
	/// It rescans the lists so the equipped bike is fixed and clickMotorGo points to it, and snaps
	/// the player back with ChangeMotorQuick.
	/// </summary>
	public void ShowMotorUI(int page){
		switch(page){
		case 0:
			pageLabel.text = "1/3";
			pageNo = 0;
			selectBikeList.SetActive(true);
			selectBikeList2.SetActive(false);
			selectBikeList3.SetActive(false);
			break;
		case 1:
			pageLabel.text = "2/3";
			pageNo = 1;
			selectBikeList.SetActive(false);
			selectBikeList2.SetActive(true);
			selectBikeList3.SetActive(false);
			break;
		case 2:
			pageLabel.text = "3/3";
			pageNo = 2;
			selectBikeList.SetActive(false);
			selectBikeList2.SetActive(false);
			selectBikeList3.SetActive(true);
			break;
		}
		
		//预加载结算动态资源
		PreLoadFashionMotorRes(page);
		
		bikeContainerTrans.gameObject.SetActive(true);
		fashionContainerTrans.gameObject.SetActive(false);
		
		//初始化摩托车/时装列表信息
		InitBikeListInfo();
		
		//设置默认状态
		currentPlayer.ChangeMotorQuick();
		// Cleared so the first click after switching always requests a preview change.
		preSpineName = null;

		PlayTweenGroup(gameObject);

		// Set last; the steps above do not depend on the mode.
		mMotorOrFashion = MotorOrFashion.Motor;
	}

	/// <summary>
	/// Outfit counterpart of ShowMotorUI. Its scan leaves clickMotorGo on the equipped outfit,
	/// which is why OnEnable rescans the bike list when the screen was left in this mode.
	/// </summary>
	public void ShowFashionUI(int page){
		switch(page){
		case 0:
			pageLabel.text = "1/3";
			pageNo = 0;
			selectFashinList.SetActive(true);
			selectFashinList2.SetActive(false);
			selectFashinList3.SetActive(false);
			break;
		case 1:
			pageLabel.text = "2/3";
			pageNo = 1;
			selectFashinList.SetActive(false);
			selectFashinList2.SetActive(true);
			selectFashinList3.SetActive(false);
			break;
		case 2:
			pageLabel.text = "3/3";
			pageNo = 2;
			selectFashinList.SetActive(false);
			selectFashinList2.SetActive(false);
			selectFashinList3.SetActive(true);
			break;
		}

		//预加载结算动态资源
		PreLoadFashionMotorRes(page);

		bikeContainerTrans.gameObject.SetActive(false);
		fashionContainerTrans.gameObject.SetActive(true);

		//初始化摩托车/时装列表信息
		InitFashionListInfo();

		//设置默认状态
		currentPlayer.ChangeMotorQuick();
		preSpineName = null;

		PlayTweenGroup(gameObject);

		mMotorOrFashion = MotorOrFashion.Fashion;
	}

	//检查是否解锁摩托车并显示状态
	UseType CheckHaveBuyMotor(Bike mBike){
		// The tutorial case comes first, so bike 2 at step 6 reads as Buy with dialogue 26 and no
		// price, whatever it costs or whether it is owned.
		if(GameInfo.GetTeachStep() == 6 && mBike.ID == 2){
			//根据当前使用摩托车显示按键状态
			useBtLabel.transform.parent.gameObject.SetActive(true);
			unUseBtLabel.transform.parent.gameObject.SetActive(false);
			useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(26,DialogueManager.DialogueType.ID).content;
			useBtSp.color = Color.white;
			useBtLabel.transform.FindChild("Sp_diamond").gameObject.SetActive(false);
			mUseType = UseType.Buy;
			return UseType.Buy;
		}
		else if(GameInfo.GetIsBuyBike(mBike.spineName) == 1){
			//根据当前使用摩托车显示按键状态
			useBtLabel.transform.parent.gameObject.SetActive(true);
			unUseBtLabel.transform.parent.gameObject.SetActive(false);
			useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(23,DialogueManager.DialogueType.ID).content;
			useBtSp.color = Color.white;
			useBtLabel.transform.FindChild("Sp_diamond").gameObject.SetActive(false);
			mUseType = UseType.Use;
			return UseType.Use;
		}else if(GameInfo.GetTitleLevel() >= mBike.level){
			//根据当前使用摩托车显示按键状态
			useBtLabel.transform.parent.gameObject.SetActive(true);
			unUseBtLabel.transform.parent.gameObject.SetActive(false);
			useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(24,DialogueManager.DialogueType.ID).content;
			useBtSp.color = Color.white;
			useBtLabel.transform.FindChild("Sp_diamond").gameObject.SetActive(true);
			// Buy is offered once the title level reaches the bike's level, with the cost shown on
			// the diamond price label.
			useBtLabel.transform.FindChild("Sp_diamond").FindChild("Sp_price").GetComponent<UILabel>().text = string.Empty+mBike.cost;
			mUseType = UseType.Buy;
			return UseType.Buy;
		}else{
			useBtLabel.transform.parent.gameObject.SetActive(false);
			unUseBtLabel.transform.parent.gameObject.SetActive(true);
			unUseBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(25,DialogueManager.DialogueType.ID).content;
			// Locked case: the yellow button replaces the green one and shows a level icon named
			// from the bike level. A level-3 bike with title level 2 shows "Cm_HZico_3".
			unUseBtLabel.transform.parent.FindChild("Sp_icon").GetComponent<UISprite>().spriteName = "Cm_HZico_"+mBike.level;
			mUseType = UseType.Lock;
			return UseType.Lock;
		}

	}

	/// <summary>
	/// Same order as CheckHaveBuyMotor without the tutorial case: owned gives Use, level reached
	/// gives Buy with price, otherwise Lock. Callers here ignore the return value and read
	/// mUseType.
	/// </summary>
	UseType CheckHaveBuyFashion(Fashion mFashion){
		if(GameInfo.GetIsBuyFashion(mFashion.fashionName) == 1){
			//根据当前使用时装显示按键状态
			useBtLabel.transform.parent.gameObject.SetActive(true);
			unUseBtLabel.transform.parent.gameObject.SetActive(false);
			useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(23,DialogueManager.DialogueType.ID).content;
			useBtSp.color = Color.white;
			useBtLabel.transform.FindChild("Sp_diamond").gameObject.SetActive(false);
			mUseType = UseType.Use;
			return UseType.Use;
		}else if(GameInfo.GetTitleLevel() >= mFashion.level){
			//根据当前使用时装显示按键状态
			useBtLabel.transform.parent.gameObject.SetActive(true);
			unUseBtLabel.transform.parent.gameObject.SetActive(false);
			useBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(24,DialogueManager.DialogueType.ID).content;
			useBtSp.color = Color.white;
			useBtLabel.transform.FindChild("Sp_diamond").gameObject.SetActive(true);
			useBtLabel.transform.FindChild("Sp_diamond").FindChild("Sp_price").GetComponent<UILabel>().text = string.Empty+mFashion.cost;
			mUseType = UseType.Buy;
			return UseType.Buy;
		}else{
			useBtLabel.transform.parent.gameObject.SetActive(false);
			unUseBtLabel.transform.parent.gameObject.SetActive(true);
			unUseBtLabel.text = DialogueManager.GetInstance().getDialogue<int>(25,DialogueManager.DialogueType.ID).content;
			unUseBtLabel.transform.parent.FindChild("Sp_icon").GetComponent<UISprite>().spriteName = "Cm_HZico_"+mFashion.level;
			mUseType = UseType.Lock;
			return UseType.Lock;
		}
	}

	/// <summary>
	/// Cleans every item on all three pages of the current mode only: restores unit scale and hides
	/// the lock-reason marker. Tweens are stopped only on items not in use, so the equipped item
	/// keeps its fixed animation.
	/// </summary>
	void HideFixIcon(){
		if(MotorOrFashion.Motor == mMotorOrFashion){
			for(int j=0;j<3;j++){
				Transform containerTrans = null;
				if(j==0){
					containerTrans = selectBikeList.transform;
				}else if(j==1){
					containerTrans = selectBikeList2.transform;
				}else if(j==2){
					containerTrans = selectBikeList3.transform;
				}
				for(int i=0;i<containerTrans.childCount;i++){
					Transform childTrfrm =containerTrans.GetChild(i);
					// Scale is reset before tweens are stopped, so a tween halted mid-way does not
					// leave the item scaled.
					childTrfrm.localScale = Vector3.one;
					if(childTrfrm.FindChild("Go_bike").FindChild("huang").localPosition.y == 0){
						StopTweenGroup(childTrfrm.gameObject);
					}
					childTrfrm.FindChild("jinyong").gameObject.SetActive(false);
				}
			}
		}else{
			for(int j=0;j<3;j++){
				Transform containerTrans = null;
				if(j==0){
					containerTrans = selectFashinList.transform;
				}else if(j==1){
					containerTrans = selectFashinList2.transform;
				}else if(j==2){
					containerTrans = selectFashinList3.transform;
				}
				for(int i=0;i<containerTrans.childCount;i++){
					Transform childTrfrm =containerTrans.GetChild(i);
					childTrfrm.localScale = Vector3.one;
					if(childTrfrm.FindChild("Go_bike").FindChild("huang").localPosition.y == 0){
						StopTweenGroup(childTrfrm.gameObject);
					}
					childTrfrm.FindChild("jinyong").gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Persists the choice immediately through GameInfo.SetBikeInfo, then plays the fixed-state
	/// tween on the item.
	/// </summary>
	void SetMotorForUse(Transform trans,string spineName){
		//激活使用的摩托车
		GameInfo.SetBikeInfo(spineName);
		
		//播放填充动画
		PlayTweenGroup(trans.gameObject,(int)AnimationType.Check2Fix);
	}

	void SetFashionForUse(Transform trans , string fashionName){
		//激活使用的时装
		GameInfo.SetFashionInfo(fashionName);
		
		//播放填充动画
		PlayTweenGroup(trans.gameObject,(int)AnimationType.Check2Fix);
	}

	//重置摩托车的状态
	void ResetMotorState(){			
		//还原状态
		for(int j=0;j<3;j++){
			// Scans all three pages, not only the visible one, because the equipped item can sit
			// on any page.
			Transform containerTrans = null;
			if(j==0){
				containerTrans = selectBikeList.transform;
			}else if(j==1){
				containerTrans = selectBikeList2.transform;
			}else if(j==2){
				containerTrans = selectBikeList3.transform;
			}
			for(int i=0;i<containerTrans.childCount;i++){
				Transform cbTrans = containerTrans.GetChild(i);
				// Every item marked in use (nonzero huang y) plays Fix2Uncheck. Callers run this
				// before SetMotorForUse so only the new choice ends fixed.
				if(cbTrans.FindChild("Go_bike").FindChild("huang").localPosition.y != 0){
					PlayTweenGroup(cbTrans.gameObject,(int)AnimationType.Fix2Uncheck);
				}
			}
		}
	}

	//重置时装的状态
	void ResetFashionState(){			
		//还原状态
		for(int j=0;j<3;j++){
			// Outfit counterpart of ResetMotorState, with the same all-pages scan and the same
			// huang-y test.
			Transform containerTrans = null;
			if(j==0){
				containerTrans = selectFashinList.transform;
			}else if(j==1){
				containerTrans = selectFashinList2.transform;
			}else if(j==2){
				containerTrans = selectFashinList3.transform;
			}
			for(int i=0;i<containerTrans.childCount;i++){
				Transform cbTrans = containerTrans.GetChild(i);
				if(cbTrans.FindChild("Go_bike").FindChild("huang").localPosition.y != 0){
					PlayTweenGroup(cbTrans.gameObject,(int)AnimationType.Fix2Uncheck);
				}
			}
		}
	}

	//更新摩托车的状态：根据GameInfo中的状态
	void UpdateBikeState(){
		// Re-applies the lock overlays after a purchase, with the same base-id mapping as
		// InitBikeListInfo (page j, child i gives id i+1, i+7 or i+13).
		for(int j=0;j<3;j++){
			Transform containerTrans = null;
			int bikeId = 1;
			if(j==0){
				containerTrans = selectBikeList.transform;
				bikeId = 1;
			}else if(j==1){
				containerTrans = selectBikeList2.transform;
				bikeId = 7;
			}else if(j==2){
				containerTrans = selectBikeList3.transform;
				bikeId = 13;
			}	
			for(int i=0;i<containerTrans.childCount;i++){
				
				//根据GameInfo中获取摩托车状态
				//初始化Lock状态:根据状态显示或者隐藏锁状态 
				Bike mBike = mBikeMg.getBike<int>(i+bikeId,BikeManager.BikeType.ID);
				
				Transform cbTrans = containerTrans.GetChild(i);
				if(GameInfo.GetIsBuyBike(mBike.spineName) == 1){
					cbTrans.FindChild("hui").gameObject.SetActive(false);
				}else{
					cbTrans.FindChild("hui").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Outfit counterpart of UpdateBikeState; it reads ownership from GetIsBuyFashion.
	/// </summary>
	void UpdateFashionState(){
		for(int j=0;j<3;j++){
			Transform containerTrans = null;
			int fashionId = 1;
			if(j==0){
				containerTrans = selectFashinList.transform;
				fashionId = 1;
			}else if(j==1){
				containerTrans = selectFashinList2.transform;
				fashionId = 7;
			}else if(j==2){
				containerTrans = selectFashinList3.transform;
				fashionId = 13;
			}	
			for(int i=0;i<containerTrans.childCount;i++){
				
				//根据GameInfo中获取时装状态
				//初始化Lock状态:根据状态显示或者隐藏锁状态 
				Fashion mFashion = mFashionMg.getFashion<int>(i+fashionId,FashionManager.FashionType.ID);
				
				Transform cbTrans = containerTrans.GetChild(i);
				if(GameInfo.GetIsBuyFashion(mFashion.fashionName) == 1){
					cbTrans.FindChild("hui").gameObject.SetActive(false);
				}else{
					cbTrans.FindChild("hui").gameObject.SetActive(true);
				}
			}
		}
	}

    // Update is called once per frame
    void Update()
    {
    
    }

	/// <summary>
	/// Kept in mUseType; selects what the UseButton does for the current item.
	/// </summary>
	public enum UseType{
		Use,
		Buy,
		Lock
	}

	/// <summary>
	/// Current mode of the screen; it decides which lists paging and HideFixIcon touch and which
	/// manager an item id is looked up in.
	/// </summary>
	public enum MotorOrFashion{
		Motor,
		Fashion
	}

	/// <summary>
	/// These values are cast to int and passed as the group argument of PlayTweenGroup on list
	/// items.
	/// </summary>
	public enum AnimationType{
		Check2Fix = 20,
		Fix2Uncheck = 21,
		Uncheck2Check = 22,
		Check2Uncheck = 23
	}
}
