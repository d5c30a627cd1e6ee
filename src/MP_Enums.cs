/*
 * Int-backed enums for music player playback state, shuffle mode and repeat mode; in shuffle and
 * repeat, Default is zero and distinct from Off or None.
 */
using UnityEngine;


/////////////////////////////////////////////////////////
	/// Playback
public enum MP_MusicPlaybackState : int {
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
}
/////////////////////////////////////////////////////////
/// Shuffle
public enum MP_MusicShuffleMode : int {
	Default,
	Off,
	Songs,
	Albums,
}

/////////////////////////////////////////////////////////
/// Repeat
public enum MP_MusicRepeatMode : int {
	Default,
	None,
	One,
	All,
}
