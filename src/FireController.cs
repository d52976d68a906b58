/*
 * Holds a row of fires and maps a 0..1 aim position onto them: 0 is the first fire, 1 the last,
 * with the rest evenly spaced between. The helicopter uses it to find where to aim, whether a
 * burning fire is in front, and when every fire is out.
 */
using UnityEngine;

public class FireController : MonoBehaviour
{
	#region members
	
	[SerializeField] private Transform _pivot;
	[SerializeField] private Transform _cameraPivot;
	
	[SerializeField] private Fire[] fires = new Fire[0];
	
	#endregion
	
	#region properties
	
	public Transform Pivot
	{ 
		 get { return _pivot; }
	}
	
	public Transform CameraPivot
	{ 
		 get { return _cameraPivot; }
	}
	
	#endregion
	
	#region public methods
	
	public Vector3 GetFirePosition (float position)
	{
		// With 3 fires the step is 0.5, so position 0.7 gives index 1.4, which rounds to fire 1.
		float valueStep = 1 / (float) (fires.Length - 1);
		
		float index = position / valueStep;
		
		int roundedIndex = Mathf.RoundToInt (index);
		
		roundedIndex = Mathf.Clamp (roundedIndex, 0, fires.Length-1);
		
		return fires[roundedIndex].Target.position;
	}
	
	public bool IsDone ()
	{
		for (int i = 0; i < fires.Length; i++) 
		{
			if (fires[i].IsOut == false)
				return false;
		}
	
		return true;
	}
	
	public bool IsInfrontOfFire (float position)
	{
		float valueStep = 1 / (float) (fires.Length - 1);
		
		float index = position / valueStep;
		
		for (int i = 0; i < fires.Length; i++)
		{
			// A fire counts only while it still burns and the index lies within half a step of it;
			// the first such fire wins.
			float absDifference = Mathf.Abs (index - i);
		
			if (fires[i].IsOut == false && absDifference < 0.5f)
				return true;
		}
		
		return false;
	}
	
	public Vector3 GetTargetPosition (float position)
	{
		float valueStep = 1 / (float) (fires.Length - 1);
		
		float index = position / valueStep;
		
		for (int i = 0; i < fires.Length; i++)
		{
			float absDifference = Mathf.Abs (index - i);
		
			if (fires[i].IsOut == false && absDifference < 0.5f)
				return fires[i].Target.position;
		}
		
		return Vector3.zero;
	}
	
	#endregion
}
