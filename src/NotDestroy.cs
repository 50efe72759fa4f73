using UnityEngine;

/// <summary>
/// Keeps this object alive when a new scene is loaded.
/// </summary>
public class NotDestroy : MonoBehaviour
{
	// Use this for initialization
	private void Start()
    {
		Object.DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	private void Update()
    {
	}
}
