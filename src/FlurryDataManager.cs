using UnityEngine;
using System;

public class FlurryDataManager : IDataManager
{
	#region members
	
	private static FlurryDataManager instance;
	
	private string androidKey = "YOUR_FLURRY_API_KEY";

	#endregion
	
	#region properties
	
	public static FlurryDataManager Instance
	{
		get 
		{
			return instance;
		}
	}
	
	#endregion
	
	#region unity monos

	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		if (this.Equals(instance))
			instance = null;
	}

	#endregion

	#region methods

	public override void Init()
	{
		#if UNITY_ANDROID && !UNITY_EDITOR
		FlurryAndroid.onStartSession (androidKey, false, false);
		#endif
	}

    public override void Save()
    {
	}

	#endregion
}
