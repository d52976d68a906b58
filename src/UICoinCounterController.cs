/*
 * Shows the coin total from GeneralDataManager in a label and pops the coin icon when the total
 * has changed since it was last shown. It can also hide itself after defaultShowTime seconds.
 * CoShow is started by name so that StopCoroutine in Show and Hide can cancel a pending hide.
 */
using UnityEngine;
using System.Collections;

/**
 * one gold coin counter
 */
public class UICoinCounterController : MonoBehaviour {
	private static UICoinCounterController instance;
	
	[SerializeField] private int defaultShowTime;
	
	[SerializeField] private UILabel lbl;
	[SerializeField] private UISprite sprite;
	
	private bool autoHide;
	
	private int numCoins;
	private Vector3 defaultScale;
	
	private UIPopInTweenController popInTweenController;
	
	public static UICoinCounterController Instance { get { return instance; } }
	
	// Use this for initialization
	void Awake() {
		instance = this;
		popInTweenController = GetComponent<UIPopInTweenController>();
	}
	
	void Start() {
		numCoins = GeneralDataManager.Instance.NumCoins;
		// The "n0" format adds group separators and no decimals; for example, 12345 becomes 12,345
		// under an English culture.
		lbl.text = numCoins.ToString("n0");
		
		defaultScale = sprite.transform.localScale;
	}
	
	void OnDestroy() {
		if (this.Equals(instance)) {
			instance = null;
		}
	}
	
	public void Show(bool autoHide) {
		StopCoroutine("CoShow");
		
		this.autoHide = autoHide;
		StartCoroutine("CoShow");
	}
	
	public void Hide() {
		StopCoroutine("CoShow");
		popInTweenController.Hide();
	}
	
	private IEnumerator CoShow() {
		if (numCoins != GeneralDataManager.Instance.NumCoins) {
			// The icon jumps to 1.2 times its scale and tweens back over 0.15 s.
			sprite.transform.localScale = defaultScale * 1.2f;
			Go.killAllTweensWithTarget(sprite.transform);
			Go.to(sprite.transform, 0.15f, new GoTweenConfig()
				.scale(defaultScale)
			);
		}
		
		numCoins = GeneralDataManager.Instance.NumCoins;
		lbl.text = numCoins.ToString("n0");
		
		if (!popInTweenController.IsOnScreen) {
			popInTweenController.Show();
		}
		
		if (autoHide) {
			yield return new WaitForSeconds(defaultShowTime);
			popInTweenController.Hide();
		}
	}
}
