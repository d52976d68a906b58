/*
 * Covers the UIManager's panel changes and several UI controllers in Main: the coin counter, the
 * screen wipe, the sliding panel's forced hide and the colour overlay. Tutorial and Sliding fetch
 * panels by exact type through UI.Get, which returns null for the base UIPanelController type.
 */
using UnityEngine;
using Xunit;

public class UITests : GameTest
{
	static UIManager UI { get { return UIManager.Instance; } }
	static UIPanelController Tutorial { get { return UI.Get<UIVehicleSelectorTutorialController>(); } }
	static UIPanelController Sliding { get { return UI.Get<UISlidingActivityPanelController>(); } }

	[Fact]
	public void PanelsChangeOneAtATimeHidingTheOldHideablePanelAndGetMatchesTheExactType()
	{
		Start("Main", 2);
		Assert.Same(Tutorial, UI.CurrentPanel);
		Assert.Null(UI.Get<UIPanelController>());

		// The second change is issued while the first is still running and is dropped, so Sliding
		// stays current and the tutorial is hidden.
		UIManager.ChangePanel(Sliding);
		UIManager.ChangePanel(Tutorial);
		Run(0.5f);

		Assert.Same(Sliding, UI.CurrentPanel);
		Assert.False(Tutorial.gameObject.activeSelf);
		// The map panel is expected to stay active through the change.
		Assert.True(UI.Get<UIMapPanelController>().gameObject.activeSelf);

		Host.Tap("PanelButton");
		Run(1);
		Assert.Same(Tutorial, UI.CurrentPanel);
		Assert.False(Sliding.gameObject.activeSelf);
	}

	[Fact]
	public void TheCoinCounterShowsTheBalanceAndPopsOutAgainAfterItsTime()
	{
		Start("Main", 2);
		Transform counter = UICoinCounterController.Instance.transform;
		Vector3 origin = new Vector3(560, 320, 0);
		// At rest, the counter sits 150 units above its on-screen origin (560, 320).
		Assert.Equal(origin + new Vector3(0, 150, 0), counter.localPosition);

		GeneralDataManager.Instance.AddCoins(1234);
		UICoinCounterController.Instance.Show(true);
		Run(0.5f);
		// The balance is shown with a thousands separator, and the counter is back at the origin.
		Assert.Equal("1,234", GameObject.Find("CoinLabel").GetComponent<UILabel>().text);
		Assert.Equal(origin, counter.localPosition);
		Assert.True(counter.GetComponent<UIPopInTweenController>().IsOnScreen);

		// About two seconds after showing, the counter leaves; 0.5 s later it is back 150 units
		// up.
		Run(2);
		Assert.False(counter.GetComponent<UIPopInTweenController>().IsOnScreen);
		Run(0.5f);
		Assert.Equal(origin + new Vector3(0, 150, 0), counter.localPosition);
	}

	[Fact]
	public void TheScreenWipeClosesAndOpensAndReenablesTheMapButton()
	{
		PlayerPrefs.SetInt("mapButton_unlocked", 1);
		Start("Main", 2);
		UIScreenWipeController wipe = UIScreenWipeController.Instance;
		UITexture texture = GameObject.Find("ScreenWipe").GetComponent<UITexture>();
		Collider mapButton = GameObject.Find("MapButton").GetComponent<Collider>();
		Assert.True(wipe.IsOpen);
		Assert.True(mapButton.enabled);

		wipe.Close();
		// Closing disables the map button's collider at once and shrinks the wipe's uvRect to
		// zero. Opening enables the collider again only after the wipe has finished opening, not
		// at 0.25 s.
		Assert.False(mapButton.enabled);
		Run(1);
		Assert.False(wipe.IsOpen);
		Assert.Equal(new Rect(0, 0, 0, 0), texture.uvRect);

		wipe.Open();
		Run(0.25f);
		Assert.False(mapButton.enabled);
		Run(0.5f);
		Assert.Equal(new Rect(0, 0, 1, 1), texture.uvRect);
		Assert.True(mapButton.enabled);
	}

	[Fact]
	public void ASliderPlacedOnScreenIsForceHiddenWithItsPanel()
	{
		Start("Main", 2);
		UISlidingActivityPanelController panel = UI.Get<UISlidingActivityPanelController>();
		panel.gameObject.SetActive(true);
		GameObject onScreen = new GameObject("OnScreenSlider");
		onScreen.AddComponent<UIPopInTweenController>();
		// The private "slider" field is replaced by a new slider with a pop-in tween, standing for
		// one already on screen; ForceHide must still deactivate the panel.
		panel.Set("slider", onScreen.AddComponent<UISlider>());

		panel.ForceHide();
		Run(1);

		Assert.False(panel.gameObject.activeSelf);
	}

	[Fact]
	public void AnInstantColourStopsAFadeStillRunning()
	{
		Start("Main", 2);
		UITexture texture = GameObject.Find("ColorTexture").GetComponent<UITexture>();

		UIColorOverlayController.Instance.Fade(Color.black, 1);
		Run(0.3f);
		// A zero-time fade to clear is issued during a one-second fade to black. After that fade's
		// time has passed, the colour must be clear and the texture disabled.
		UIColorOverlayController.Instance.Fade(Color.clear, 0);
		Run(1);

		Assert.Equal(Color.clear, texture.color);
		Assert.False(texture.enabled);
	}
}
