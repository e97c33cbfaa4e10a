using UnityEngine;

public static class GamePricing 
{
	const float tokenMult=12;
	const float shardMult=35;
	/// <summary>
	/// Base resources are priced per unit fraction, e.g. 24 gold units per gem before the power
	/// curve.
	/// </summary>
	const float goldMult=1/24f;
	const float woodMult=1/20f;
	const float stoneMult=1/16f;
	const float ironMult=1/12f;
	
	const float resCounter = 0.9f;
	
	//when below a certain time, the price pretty much EQUALS the time.
	//therefore, the /75 thing.
	const float timeDiv = 75;
	const float timeCounter = 1.25f;
	
	/// <summary>
	///Calculates the current price of any resource.
	/// </summary>
	/// <param name='amount'>
	///Resource amount to measure.
	/// </param>
	public static float resPrice(ResourceType type, int amount)
	{
		if(amount <= 0 || type == ResourceType.None)
			return 0;
		
		if(type == ResourceType.Gem)
			return amount;
		if(type == ResourceType.Token)
			return amount * tokenMult;
		if(type == ResourceType.Shard)
				return amount * shardMult;
		
		
		// Equals amount raised to 0.9, so bulk buys cost less per unit; 1000 gold gives about 501,
		// times 1/24 is about 21.
		float calc = Mathf.Exp( resCounter * Mathf.Log(amount) );
		
		if(type == ResourceType.Gold)
			return calc * goldMult;
		if(type == ResourceType.Wood)
			return calc * woodMult;
		if(type == ResourceType.Stone)
			return calc * stoneMult;
		
		return calc * ironMult;
	}
	
	/// <summary>
	///Calculates the current price of speeding up time.
	/// </summary>
	/// <param name='time'>
	///Time to speed up.
	/// </param>
	public static float speedUpPrice(float time)
	{
		if(time <= 0)
			return 0;
		
		// Price is (time/75)^1.25, e.g. 750 s gives 10^1.25, about 17.8.
		return Mathf.Exp( timeCounter * Mathf.Log(time/timeDiv) );
		
	}
	
	public static int randomUnlockPrice {
		get {
			// Grows by 75 per unlocked episode, starting at 50.
			return 50 + Player.unlockedEpisode * 75;
		}
	}
}
