using UnityEngine;
using UnityEngine.UI;

public class InfoButton : MonoBehaviour
{
	// Use this for initialization
	private void Start()
    {
	}
	
	// Update is called once per frame
	private void Update()
    {
	}

    /// <summary>
    /// Opens the info dialog with the about text.
    /// </summary>
    public void OnClick() {
        Debug.Log("HelpButton");
        Global.PlayMusic("btnClick");
        // The dialog must be active before its child texts can be found.
        Global.InfoDialog.SetActive(true);
        GameObject.Find("InfoTitleText").GetComponent<Text>().text = "关于";
        GameObject.Find("InfoContentText").GetComponent<Text>().text = "eltator@2017\n\n#1";
    }
}
