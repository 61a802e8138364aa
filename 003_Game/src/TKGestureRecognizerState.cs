using UnityEngine;

public enum TKGestureRecognizerState
{
	Possible,				// waiting for input
	Began,					// all requirements are met, not yet fired
	FailedOrEnded,			// failed/end
	RecognizedAndStillRecognizing,  // needed for continuous gestures like pan and pinch
	Recognized,				// same as Ended, gesture recognized, possibly do something (useally only used by Tap and Long Press as they do not care about anything after they are recognized)
}
