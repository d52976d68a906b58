/*
 * Drives the PeekABoo level through touches. Host drags and taps, or raw touches set on
 * EngineHost, move covers and press objects. Tests check each cover's IsPeeked flag and position,
 * the princess model's parent and scale, coins and logged animations. Cover(n) finds "Cover" + n,
 * so the covers are numbered from 1.
 */
using UnityEngine;
using Xunit;

public class PeekABooTests : GameTest
{
	static PeekABooPartController Cover(int n) { return GameObject.Find("Cover" + n).GetComponent<PeekABooPartController>(); }
	static Transform Model { get { return GameObject.Find("PrincessModel").transform; } }

	[Fact]
	public void PullingEachCoverAsidePaysOnceAndTheCharacterAppearsBehindTheLast()
	{
		Start("PeekABoo", 2);

		Host.Drag("Cover1", "Cloud1", 0.5f);
		Run(1);
		Assert.True(Cover(1).IsPeeked);
		int paid = Coins;
		// The first cover pulled aside is expected to pay between 2 and 6 coins.
		Assert.InRange(paid, 2, 6);

		Host.Drag("Cover2", "Cloud2", 0.5f);
		Run(1);
		// After two covers, the model sits under the third cover's hiding position at zero scale;
		// the third pull grows it to full scale.
		Assert.Same(Cover(3).hidingPos, Model.parent);
		Assert.Equal(0f, Model.localScale.x);

		Host.Drag("Cover3", "Cloud3", 0.5f);
		Run(1);
		Assert.Equal(1f, Model.localScale.x, 2);
		Assert.False(PeekABooController.Instance.IsDone);
		Run(1.2f);

		Assert.True(PeekABooController.Instance.IsDone);
		Assert.True(Coins > paid);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AShortPullFollowsTheFingerCountsNothingAndTheCoverBouncesBackUnderItsMovedParent()
	{
		Start("PeekABoo", 2);
		// The PeekABoo root is moved first, so the cover's follow and return positions are checked
		// within its moved parent.
		GameObject.Find("PeekABoo").transform.position = new Vector3(1, 0.5f, 0);
		Vector3 rest = Cover(1).transform.position;
		GameObject near = new GameObject("Near");
		near.transform.position = rest + new Vector3(0, 2, 0);

		// A touch is held on the cover for 0.1 s, moved 2 units up for one frame, then released by
		// an empty SetTouches. The cover follows the finger, then bounces back with no peek and no
		// coin.
		EngineHost.SetTouches(new Touch { fingerId = 0, position = Host.ScreenPoint(Cover(1).gameObject) });
		Run(0.1f);
		EngineHost.SetTouches(new Touch { fingerId = 0, position = Host.ScreenPoint(near) });
		EngineHost.Frame();
		Assert.Equal(rest.y + 2, Cover(1).transform.position.y, 1);
		EngineHost.SetTouches();
		Run(1);

		Assert.False(Cover(1).IsPeeked);
		Assert.Equal(rest, Cover(1).transform.position);
		Assert.Equal(0, Coins);
	}

	[Fact]
	public void AQuickTapSendsOnClickAndALongPressDoesNot()
	{
		Start("PeekABoo", 2);

		Host.Tap("Toybox");
		Assert.Contains("animation ToyboxOpen", EngineHost.Lines);
		Run(1);

		EngineHost.Lines.Clear();
		// The touch is held for 0.5 s before release, which counts as a long press, so no open
		// animation should be logged.
		EngineHost.SetTouches(new Touch { fingerId = 0, position = Host.ScreenPoint(GameObject.Find("Toybox")) });
		Run(0.5f);
		EngineHost.SetTouches();
		Run(0.1f);
		Assert.DoesNotContain("animation ToyboxOpen", EngineHost.Lines);
	}

	[Fact]
	public void NoTouchIsHandledWhileInputIsCaptured()
	{
		Start("PeekABoo", 2);
		Vector3 rest = Cover(1).transform.position;

		// Capture is turned on before any input, so both the drag and the tap below are expected
		// to be ignored.
		CInput.SetInputCaptureEnabled(true);
		Host.Drag("Cover1", "Cloud1", 0.5f);
		Host.Tap("Toybox");

		Assert.Equal(rest, Cover(1).transform.position);
		Assert.False(Cover(1).IsPeeked);
		Assert.DoesNotContain("animation ToyboxOpen", EngineHost.Lines);
	}
}
