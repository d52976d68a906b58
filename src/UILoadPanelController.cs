/*
 * Drives the loading screen. It can first wait for an OBB download, then plays a short logo intro
 * and loads the Main scene additively, lighting coin sprites as progress grows. Once UIManager
 * exists, it destroys its own root.
 */
using UnityEngine;
using System.Collections;

public class UILoadPanelController : MonoBehaviour {
	
	[SerializeField]
	private UISprite[] coinSprites;

	[SerializeField]
	private UISprite legoLogo;

	[SerializeField]
	private UISprite juniorsLogo;

	[SerializeField]
	private Camera myCam;
	
	[SerializeField]
	private bool downloadObbFile = false;
	
	private Vector3 legoLogoPosition = Vector3.zero;
	
	void Awake() {
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		foreach (var coinSprite in coinSprites) {
			coinSprite.enabled = false;
		}
		juniorsLogo.enabled = false;
		
		legoLogoPosition = legoLogo.transform.localPosition;
		// The first logo starts at the local origin and later slides to the layout position stored
		// here.
		legoLogo.transform.localPosition = Vector3.zero;
	}
	
	void Start() {
		StartCoroutine(CoShowLoadScreen());
	}
	
	private IEnumerator CoShowLoadScreen() {
		if (downloadObbFile) {
			yield return null;
			ObbDownloader.Download();
			while (!ObbDownloader.IsLoaded) {
				yield return null;
			}
			if (ObbDownloader.Error != null) {
				// On a download error the coroutine ends and the loading screen stays up.
				yield break;
			}
			yield return null;
		}
		
		yield return new WaitForSeconds(0.5f);
		Go.to(legoLogo.transform, 0.4f, new GoTweenConfig()
			.localPosition(legoLogoPosition)
			.setEaseType(GoEaseType.SineOut)
		);
		
		yield return new WaitForSeconds(0.2f);
		juniorsLogo.enabled = true;
		
		yield return new WaitForSeconds(0.8f);
		legoLogo.transform.localPosition = legoLogoPosition;
		Go.killAllTweensWithTarget(legoLogo);
		
		var ao = Application.LoadLevelAdditiveAsync("Main");
		while (!ao.isDone) {
			float pct = ao.progress;
			for (int i = 0; i < coinSprites.Length; i++) {
				// Coin i lights once i is below progress times the coin count; with 5 coins and
				// progress 0.5, coins 0 to 2 are on.
				if (i < pct * coinSprites.Length) {
					coinSprites[i].enabled = true;
				}
			}
			
			yield return null;
		}
		while (UIManager.Instance == null) {
			yield return null;
		}
		
		Destroy(transform.root.gameObject);
	}
}
