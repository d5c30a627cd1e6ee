using UnityEngine;

namespace ChartboostSDK
	{
		/// Describes different types of progression events.
		public enum CBLevelType
		{
			/// <summary>
			/// Values start at one, so zero is not a defined level type; keep these numbers fixed
			/// when adding members.
			/// </summary>
			HIGHEST_LEVEL_REACHED = 1,
			CURRENT_AREA = 2,
			CHARACTER_LEVEL = 3,
			OTHER_SEQUENTIAL = 4,
			OTHER_NONSEQUENTIAL = 5
		};

		/// Describes in-HUD click behaviours.
		public enum CBClickError
		{
			/// Chartboost has failed to parse the supplied URI.
			UriInvalid,
			/// The URI scheme is unrecognised by Chartboost, or some prerequisite for following the URI was unmet.
			UriUnrecognized,
			/// User failed age gate.
			AgeGateFailure,
			/// The SDK triggered an invalid operation internally. Please contact support@chartboost.com for assistance.
			Internal
		};

		public enum CBStatusBarBehavior
		{
			/// <summary>
			/// Implicit values run zero to two in this order; appending keeps existing stored
			/// values valid.
			/// </summary>
			Ignore , RespectButtons , Respect
		};
	}
