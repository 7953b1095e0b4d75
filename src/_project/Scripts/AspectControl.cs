using UnityEngine;


public class AspectControl : SingletonMonoBehaviour<AspectControl> {
	
	// 0 on a 4:3 screen, 1 on a 16:9 one, in either orientation
	public float AspectDelta {
		get {
			// 1024x768 in either orientation gives 4/3 and 0; 1920x1080 gives 1
			float lAspect = (float)Mathf.Max( Screen.width, Screen.height ) / Mathf.Min( Screen.width, Screen.height );
			return Mathf.InverseLerp( 4.0f / 3.0f, 16.0f / 9.0f, lAspect );
		}
	}
}
