/*
 * Holds three Chartboost enums; CBLevelType starts at 1, so CURRENT_AREA is 2 and
 * OTHER_NONSEQUENTIAL is 5.
 */
namespace ChartboostSDK {

	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
	
	public enum CBLevelType {
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}
	
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
}
