/*
 * Shared enums for the mobile layer: banner placement, leaderboard time span and scope, connection
 * state, per-platform ad engines, and Windows Phone 8 purchases and dialog results.
 */
using UnityEngine;

/////////////////////////////////////////////////////////
/// AD SECTION
/////////////////////////////////////////////////////////
	///IOS

public enum iAdGravity {
	TOP,
	BOTTOM
}



public enum UM_TimeSpan{
	TODAY,
	WEEK,
	ALL_TIME
}


public enum UM_CollectionType{
	FRIENDS,
	GLOBAL
}

/// <summary>
/// UNDEFINED is first, so an unset field reads as UNDEFINED rather than a real state.
/// </summary>
public enum UM_ConnectionState{
	UNDEFINED,
	CONNECTING,
	CONNECTED,
	DISCONNECTED
}


/////////////////////////////////////////////////////////
/// AD SECTION
/////////////////////////////////////////////////////////
	///IOS
public enum UM_IOSAdEngineOprions{
	iAdAppNetwork,
	GoogleMobileAd
}


/////////////////////////////////////////////////////////
	///WP8
public enum UM_WP8AdEngineOprions{
	GoogleMobileAd
}
/////////////////////////////////////////////////////////
/// PURCHASES section
/////////////////////////////////////////////////////////
	///WP8
public enum WP8PurchaseProductType {
	Consumable,
	Durable	
}

/// <summary>
/// Result codes for a purchase attempt, returned apart from the product type.
/// </summary>
public enum WP8PurchaseCodes{
	SUCCSES,
	CANCELED,
	ERROR,
	PURCHASED
}
//WP8 purchases end


/////////////////////////////////////////////////////////
/// MESSAGES SECTION
/////////////////////////////////////////////////////////
public enum WP8DialogResult{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
//WP8 messages end
