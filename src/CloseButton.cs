using UnityEngine;

/// <summary>
/// Hides the shared info dialog opened by the help and about buttons.
/// </summary>
public class CloseButton : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
	}
	
	// Update is called once per frame
	private void Update()
    {
	}

    public void OnClick()
    {
        Debug.Log("CloseButton");
        Global.PlayMusic("btnClick");
        Global.InfoDialog.SetActive(false);
    }
}
