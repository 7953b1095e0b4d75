/*
 * Each Awake stores its object as Instance and replaces the last one; before any Awake, Instance
 * is null.
 */
using UnityEngine;


public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T> {
	
	static T m_Instance = null;
	
	public static T Instance {
		get { return m_Instance; }
	}
	
	public virtual void Awake() {
		m_Instance = (T)this;
	}
}
