/*
 * Plays the click sound and opens the shared info dialog filled with the rules text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpButton : MonoBehaviour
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
        Debug.Log("HelpButton");
        Global.PlayMusic("btnClick");
        // GameObject.Find skips inactive objects, so the dialog must be activated before its title
        // and content texts can be found.
        Global.InfoDialog.SetActive(true);
        GameObject.Find("InfoTitleText").GetComponent<Text>().text = "规则";
        GameObject.Find("InfoContentText").GetComponent<Text>().text = "选择一对相同蛋糕的卡片连接起来\n\n连接路径在避开其他同蛋糕的卡片\n\n连接路径不超过两次转弯则消除此对卡片";
    }
}
