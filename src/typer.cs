/*
 * Ad network choices, with None as zero, the default value.
 */
using UnityEngine;
using ChartboostSDK;

public enum typer{
	None,
	UnityAd,
	ChartBoost,
	Vungle,
}
