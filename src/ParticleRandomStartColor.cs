using UnityEngine;

/// <summary>
/// Bursts its particle system in a random start colour.
/// </summary>
public class ParticleRandomStartColor : MonoBehaviour
{
	[SerializeField]
	private int count = 30;

	public void Emit()
	{
		particleSystem.startColor = new Color(Random.value, Random.value, Random.value, 1f);
		particleSystem.Emit(count);
	}
}
