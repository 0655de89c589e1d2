/*
 * Loading screen that starts loading SceneController's scene one second after Start and shows a
 * tip. The tip is random (integer Random.Range gives 1 to 12) unless the tutorial step fixes it.
 * The percentage shown advances at most one point per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
	public UILabel percentLb;

	private UIProgressBar progressBar;

	private AsyncOperation async;

	private int progress;

	private int preProgress;

	public UILabel loadingTipsLabel;

	private bool isWait = true;

	private void Start()
	{
		progressBar = transform.FindChild("loading_prograss").GetComponent<UIProgressBar>();
		progressBar.value = 0f;
		percentLb.text = "0%";
		Invoke("ChangeScene", 1f);
		int tipId = Random.Range(1, 13);
		if (GameInfo.GetTeachStep() == 2)
		{
			tipId = 1;
		}
		else if (GameInfo.GetTeachStep() == 3)
		{
			tipId = 2;
		}
		LoadingTips loadingTips = LoadingTipsManager.GetInstance().getLoadingTips<int>(tipId, LoadingTipsManager.LoadingTipsType.ID);
		loadingTipsLabel.text = loadingTips.LoadingTipsDes;
		AudioManager.GetInstance().PlaySound(SoundConfig.SoundConfigRowType.selectStage);
	}

	private void ChangeScene()
	{
		StartCoroutine(loadScene());
	}

	private void GoToNext()
	{
		if (async != null)
		{
			async.allowSceneActivation = true;
		}
	}

	private IEnumerator loadScene()
	{
		async = SceneManager.LoadSceneAsync(SceneController.GetInstance().SceneLevel);
		// With activation held back, Unity's reported progress stops at 0.9 until GoToNext allows
		// it.
		async.allowSceneActivation = false;
		while (isWait)
		{
			yield return new WaitForEndOfFrame();
		}
		async.allowSceneActivation = true;
	}

	private void Update()
	{
		if (async != null)
		{
			preProgress = (int)(async.progress * 100f);
		}
		// progress climbs one per frame before the load reports, while behind the real value, and
		// past 88; held progress caps at 90, so the last rule carries 90 to 100, which triggers
		// GoToNext.
		if (preProgress == 0)
		{
			progress++;
		}
		else if (progress < preProgress)
		{
			progress++;
		}
		else if (progress > 88)
		{
			progress++;
		}
		if (progress > 99)
		{
			GoToNext();
		}
		progress = Mathf.Clamp(progress, 0, 100);
		percentLb.text = progress + "%";
		progressBar.value = (float)progress / 100f;
	}
}
