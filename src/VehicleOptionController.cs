/*
 * Represents one selectable vehicle in the selector scene. Init darkens locked vehicles and puts
 * the price on their sign, and a click hands the vehicle and its data to the selector. During a
 * purchase, each coin hit shrinks and darkens the vehicle, and the final hit assembles and reveals
 * it. The renderer list gathered in Init is reused by every later color change, so Init must run
 * before coin hits or the reveal.
 */
using UnityEngine;

public class VehicleOptionController : MonoBehaviour
{
	[SerializeField] private GameObject vehicleObj;
	[SerializeField] private GameObject vehicleShadowObj;
	[SerializeField] private VehicleSign sign;

	private LSVehicleData data;
	private Renderer[] renderers;

	public GameObject VehicleObj
	{
		get { return vehicleObj; }
	}

	public GameObject VehicleShadowObj
	{
		get { return vehicleShadowObj; }
	}
	
	public void Init(LSVehicleData vehicleData)
	{
		data = vehicleData;
		renderers = vehicleObj.GetComponentsInChildren<Renderer>();
		
		if (!data.IsUnlocked)
		{
			for (int i = 0; i < renderers.Length; i++)
			{
				// Locked vehicles are tinted dark grey, while unlocked ones keep their colors and
				// lose the price sign at once.
				renderers[i].material.color = new Color(0.2f, 0.2f, 0.2f, 1f);
			}
		}
		else
		{
			sign.Hide(isImmediate: true);
		}

		sign.text = vehicleData.Price.ToString();
	}

	public void ShowBuildableVehicle()
	{
		sign.Hide(isImmediate: false);

		// Assemble vehicle
		vehicleObj.GetComponent<StructureController>().Init();
		vehicleShadowObj.SetActive(false);
        SetColor(Color.white);
		Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.UnlockVehicle);
		Go.to(VehicleSelectorController.Instance.CameraTransform, 0.5f, new GoTweenConfig().shake(Vector3.one * 0.7f, GoShakeType.Position, 1, false));

		// Pop the vehicle
		Go.killAllTweensWithTarget(transform);
		// Other tweens on the vehicle, including those from coin hits, are killed first so the
		// bounce back to full size runs on its own.
		Go.to(transform, 0.8f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BounceOut));

		UnlockVehicleParticleController particle = Singleton<PoolManager>.Instance.GetPoolable<UnlockVehicleParticleController>();
		particle.transform.position = transform.position;
		particle.Init();
	}
	
	private void OnClick()
	{
		VehicleSelectorController.Instance.SelectVehicle(transform, data);
	}

	private void OnCoinHit(float pct)
	{
		// pct is the share of coins that have landed, and values above 1 are ignored; at 0.5 the
		// scale drops to 0.8 and the tint sits halfway from dark grey to black.
		if (pct > 1f) return;
		
		Go.killAllTweensWithTarget(transform);
		transform.localScale = Vector3.one * (1f - pct * 0.4f);
		Go.to(transform, 0.2f, new GoTweenConfig().scale(0.05f, true));
		Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.CoinPickup);
		
		SetColor(Color.Lerp(new Color(0.2f, 0.2f, 0.2f), Color.black, pct));

		// Only an exact 1 assembles and reveals the vehicle.
		if (pct == 1f)
		{
			ShowBuildableVehicle();
		}else {
			Singleton<SoundEffectManager>.Instance.PlaySoundEffect(SoundEffectID.CoinPickup);
		}
	}
	
	private void SetColor(Color color)
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			renderers[i].material.color = color;
		}
	}
}
