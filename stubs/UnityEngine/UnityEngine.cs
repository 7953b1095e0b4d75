// A plain stand-in for the Unity engine, not the engine: only the members the game's scripts use.
// What a device or the engine supplies at run time (input, screen, time, platform) is settable static state,
// set by the host as the engine would.
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour {
	}
	
	public class SerializeFieldAttribute : System.Attribute {
	}
	
	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute( string lHeader ) {
		}
	}
	
	public struct Vector2 {
		public float x;
		public float y;
		
		public Vector2( float lX, float lY ) {
			x = lX;
			y = lY;
		}
		
		public static float Distance( Vector2 lA, Vector2 lB ) {
			return (float)System.Math.Sqrt( (lA.x - lB.x) * (lA.x - lB.x) + (lA.y - lB.y) * (lA.y - lB.y) );
		}
		
		/// <summary>
		/// A zero vector gives NaN here, while Unity's Normalize sets a near-zero vector to zero.
		/// </summary>
		public void Normalize() {
			float lLength = Distance( this, new Vector2( 0.0f, 0.0f ) );
			x /= lLength;
			y /= lLength;
		}
		
		public static implicit operator Vector2( Vector3 lV ) {
			return new Vector2( lV.x, lV.y );
		}
		
		public static implicit operator Vector3( Vector2 lV ) {
			return new Vector3( lV.x, lV.y, 0.0f );
		}
	}
	
	public struct Vector3 {
		public static readonly Vector3 zero = new Vector3( 0.0f, 0.0f, 0.0f );
		public static readonly Vector3 forward = new Vector3( 0.0f, 0.0f, 1.0f );
		
		public float x;
		public float y;
		public float z;
		
		public Vector3( float lX, float lY, float lZ ) {
			x = lX;
			y = lY;
			z = lZ;
		}
		
		public static Vector3 operator -( Vector3 lA, Vector3 lB ) {
			return new Vector3( lA.x - lB.x, lA.y - lB.y, lA.z - lB.z );
		}
		
		public static Vector3 Lerp( Vector3 lA, Vector3 lB, float lT ) {
			return new Vector3( Mathf.Lerp( lA.x, lB.x, lT ), Mathf.Lerp( lA.y, lB.y, lT ), Mathf.Lerp( lA.z, lB.z, lT ) );
		}
	}
	
	public struct Quaternion {
	}
	
	public static class Mathf {
		public static float Clamp( float lValue, float lMin, float lMax ) {
			return lValue < lMin ? lMin : (lValue > lMax ? lMax : lValue);
		}
		
		public static float Clamp01( float lValue ) {
			return Clamp( lValue, 0.0f, 1.0f );
		}
		
		public static float Lerp( float lA, float lB, float lT ) {
			return lA + (lB - lA) * Clamp01( lT );
		}
		
		public static float InverseLerp( float lA, float lB, float lValue ) {
			return Clamp01( (lValue - lA) / (lB - lA) );
		}
		
		public static int Max( int lA, int lB ) {
			return lA > lB ? lA : lB;
		}
		
		public static int Min( int lA, int lB ) {
			return lA < lB ? lA : lB;
		}
	}
	
	public struct Keyframe {
		public float time;
		public float value;
		
		public Keyframe( float lTime, float lValue ) {
			time = lTime;
			value = lValue;
		}
	}
	
	// keys in time order; Evaluate interpolates linearly between them and holds the end values beyond
	public class AnimationCurve {
		Keyframe[] m_Keys;
		
		public AnimationCurve( params Keyframe[] lKeys ) {
			m_Keys = lKeys;
		}
		
		/// <summary>
		/// Values are linear between keys here, while Unity interpolates with the keys' tangents,
		/// which are zero for keys built from a time and a value.
		/// </summary>
		public float Evaluate( float lTime ) {
			int lIndex = 0;
			while ( lIndex < m_Keys.Length - 1 && m_Keys[lIndex + 1].time < lTime ) {
				lIndex++;
			}
			if ( lIndex == m_Keys.Length - 1 ) {
				return m_Keys[lIndex].value;
			}
			return Mathf.Lerp( m_Keys[lIndex].value, m_Keys[lIndex + 1].value, Mathf.InverseLerp( m_Keys[lIndex].time, m_Keys[lIndex + 1].time, lTime ) );
		}
	}
	
	public enum TouchPhase {
		Began,
		Moved,
		Ended,
		Canceled
	}
	
	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}
	
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static bool[] mouseButtons = new bool[3];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		
		public static bool GetMouseButton( int lButton ) {
			return mouseButtons[lButton];
		}
		
		/// <summary>
		/// An unset axis gives 0 here, while Unity throws for an axis name that is not set up.
		/// </summary>
		public static float GetAxis( string lName ) {
			float lValue;
			return axes.TryGetValue( lName, out lValue ) ? lValue : 0.0f;
		}
	}
	
	public static class Screen {
		public static int width;
		public static int height;
	}
	
	/// <summary>
	/// Here deltaTime is not scaled by timeScale and no field advances by itself, unlike in Unity.
	/// </summary>
	public static class Time {
		public static float timeScale = 1.0f;
		public static float timeSinceLevelLoad;
		public static float deltaTime;
	}
	
	public static class Application {
		public static bool isMobilePlatform;
	}
	
	public class GameObject {
		public int layer;
	}
	
	public class Collider {
		public GameObject gameObject = new GameObject();
	}
	
	public struct RaycastHit {
		public Collider collider;
	}
	
	// the physics world: the host places what a cast hits this frame
	public static class Physics {
		public static RaycastHit[] hits = new RaycastHit[0];
		
		/// <summary>
		/// Every argument is ignored.
		/// </summary>
		public static RaycastHit[] SphereCastAll( Vector3 lOrigin, float lRadius, Vector3 lDirection, float lMaxDistance ) {
			return hits;
		}
	}
}
