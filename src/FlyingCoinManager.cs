/*
 * Launches pooled flying coins for collecting and spending. Each Collect overload spawns one coin
 * per unit, and each coin adds a single coin. The coins are staggered in time and aimed at a point
 * near the top right of the coin camera's view. Spend runs CoSpend, which releases batches of
 * spending coins from that corner toward a target transform and keeps IsDone false until the last
 * batch is sent.
 */
using UnityEngine;
using System.Collections;

public class FlyingCoinManager : Singleton<FlyingCoinManager> {
	[SerializeField]
	private Camera coinCamera;
	private bool isDone = true;

	#region Accessors 
	public Camera CoinCamera{
		get{return coinCamera;}
	}

	public bool IsDone{
		get{return isDone;}
	}
	#endregion

	public void Collect(int amount, Transform startingTransform, Camera currentCamera, bool playSoundOnHit){
		Vector3 endPosCoinCamera = GetCornerOfScreen();
		// Coins launch 0.1 seconds apart, so 5 coins start at 0, 0.1, 0.2, 0.3 and 0.4 seconds.
		for(int i = 0; i < amount; i++){
			//Find the max pct the tally will add
			float delay = i * 0.1f;
			FlyingCoinController flyingCoin = Singleton<PoolManager>.Instance.GetPoolable<FlyingCoinController>();
			flyingCoin.Init(startingTransform, endPosCoinCamera, delay, currentCamera, 1, (float)amount/i, playSoundOnHit);
		}
	}
	
	public void Collect(int amount, Vector3 startingPoint, Camera currentCamera, bool playSoundOnHit){
		Vector3 endPosCoinCamera = GetCornerOfScreen();
		for(int i = 0; i < amount; i++){
			//Find the max pct the tally will add
			float delay = i * 0.1f;
			FlyingCoinController flyingCoin = Singleton<PoolManager>.Instance.GetPoolable<FlyingCoinController>();
			flyingCoin.Init(startingPoint, endPosCoinCamera, delay, currentCamera, 1, (float)amount/i, playSoundOnHit);
		}
	}
	
	/// <summary>
	/// Spreads launches evenly over the duration, so duration 2 with amount 4 gives delays of 0,
	/// 0.5, 1 and 1.5. Each coin starts at a random point within radius of startingPoint.
	/// </summary>
	public void Collect(int amount, Vector3 startingPoint, Camera currentCamera, float duration, float radius, bool playSoundOnHit){
		Vector3 endPosCoinCamera = GetCornerOfScreen();
		for(int i = 0; i < amount; i++){
			//Find the max pct the tally will add
			float delay = (duration/amount) * i;
			FlyingCoinController flyingCoin = Singleton<PoolManager>.Instance.GetPoolable<FlyingCoinController>();
			Vector3 startingPos = startingPoint + Random.insideUnitSphere * radius;
			flyingCoin.Init(startingPos, endPosCoinCamera, delay, currentCamera, 1, (float)amount/i, playSoundOnHit);
		}
	}

	public void Spend(int amount, Transform endingTransform, Camera currentCamera){
		StartCoroutine(CoSpend(amount, endingTransform, currentCamera));
	}

	/// <summary>
	/// Converts the pixel 35 from the right edge and 40 from the top into the world point 16 units
	/// in front of the coin camera.
	/// </summary>
	private Vector3 GetCornerOfScreen(){
		return coinCamera.ScreenToWorldPoint(new Vector3(Screen.width-35, Screen.height-40, 16));
	}

	private IEnumerator CoSpend(int amount, Transform endingTransform, Camera currentCamera){
		isDone = false;
		int index = 0;
		//We can't have more than 50 released at a time
		int step = Mathf.Max(1, Mathf.RoundToInt(amount/50.0f));
		int totalAmount = amount;
		while(amount > 0){
			//We can't have at most 50 coins streaming at any given time
			if(amount >= step){
				// pct rises toward 1 as the remainder shrinks. With 130, the first launch sends 1
				// - 127/130, about 0.02.
				Singleton<PoolManager>.Instance.GetPoolable<FlyingCoinController>().Init(GetCornerOfScreen(), endingTransform, 0, currentCamera, -step, 1- ((amount - step)/(float)totalAmount), false);
			}else{
				// The last partial batch carries whatever is left and always reports pct 1.
				Singleton<PoolManager>.Instance.GetPoolable<FlyingCoinController>().Init(GetCornerOfScreen(), endingTransform, 0, currentCamera, -amount, 1, false);
			}
			//Update the loop
			amount -= step;
			// The gaps between launches shrink by 0.02 seconds per batch, from 0.2 down to a floor
			// of 0.05 reached at the ninth gap.
			yield return new WaitForSeconds(Mathf.Max(0.2f - (index * 0.02f), 0.05f));
			index++;
		}

		isDone = true;
	}
}
