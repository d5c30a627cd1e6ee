/*
 * Serializable car entry: its Transform, details, current price and default price kept side by
 * side.
 */
using UnityEngine;

[System.Serializable]
public struct carList{

	[SerializeField]public prefList detail;
	[SerializeField]
	public Transform Car;	
	[SerializeField]
	public int price;
	[SerializeField]
	public int defaultPrice;

}
