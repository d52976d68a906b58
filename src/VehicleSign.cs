/*
 * Price sign above a vehicle. The text property reads and writes a TextMesh. Hide either
 * deactivates the sign at once, or plays a squash, restore and rise animation and then deactivates
 * it.
 */
using UnityEngine;
using System.Collections;

public class VehicleSign : MonoBehaviour
{
	[SerializeField] private TextMesh _textMesh;

	public string text
	{
		get { return _textMesh.text; }
		set { _textMesh.text = value; }
	}

	public void Hide(bool isImmediate)
	{
		// A sign that is already inactive is left alone.
		if (!gameObject.activeSelf) return;

		if (isImmediate)
		{
			gameObject.SetActive(false);
		}
		else
		{
			StartCoroutine(DoHide());
		}
	}

	private IEnumerator DoHide()
	{
		Vector3 scale = transform.localScale;
		// The height is set to an absolute 0.5 rather than scaled from its current value.
		Vector3 squashedScale = new Vector3(scale.x, 0.5f, scale.z);
		
		Go.to(transform, 0.5f, new GoTweenConfig().setEaseType(GoEaseType.CubicIn).scale(squashedScale));
		
		yield return new WaitForSeconds(0.5f);

		Go.to(transform, 0.3f, new GoTweenConfig().setEaseType(GoEaseType.CubicIn).scale(scale));
		
		Vector3 raisedPosition = transform.localPosition;
		raisedPosition.y += 20f;
		
		// The rise starts from the position at the halfway point and runs alongside the scale
		// restore, and the sign is deactivated one second later.
		Go.to(transform, 1f, new GoTweenConfig().localPosition(raisedPosition).setEaseType(GoEaseType.CubicOut));
		
		yield return new WaitForSeconds(1f);
		
		gameObject.SetActive(false);
	}
}
