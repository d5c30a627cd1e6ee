using System;

public class oneSignalService {
	// Seconds since 1970-01-01 UTC; offer expiry times ("discount_time", "multiPurcashe_time") use it.
	public static long ConvertToUnixTime(DateTime date){
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (long)(date.ToUniversalTime() - epoch).TotalSeconds;
	}
}
